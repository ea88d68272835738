/*
 * Tests play the example through Game.Begin and Game.Run, reading either the text Show returns or
 * the Text components of named objects. Player's objects, scenes, routines and time are static, so
 * each test first rebuilds the scenes with Begin or Load. A wait of N seconds is N/0.02 frames,
 * each 0.02 seconds long.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A test a job, played through the example's scenes, then the rules they rest on; one class, so
/// that they run one at a time on the shared engine.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Load runs only Awake, so the one frame of this wait runs Start and the first Update, and the
	/// returned text shows the scene as it first appears.
	/// </summary>
	static string Open (string scene)
	{
		Game.Begin ();
		Player.Load (scene);
		return Game.Run ("wait 0.02");
	}

	static string Text (string name)
	{
		// Find sees only active objects, so this throws if the named object is inactive, missing,
		// or has no Text.
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	static GameObject[] Spawned ()
	{
		// Prefabs are taken out of the scene when they are built, so the objects with a collider
		// here are only the copies placed by Instantiate, in the order they were made.
		return Player.objects.Where (o => o.GetComponent<Collider> () != null).ToArray ();
	}

	/// <summary>
	/// Taps the recipe in order, a step each wave.
	/// </summary>
	static void Win ()
	{
		Open ("BoardScene");
		// These are indexes into tags: two eggs, one oil, four garlic, four mushroom, three
		// spinach, one carrot and two chives, so 17 taps, each after fifty frames.
		foreach (int i in new[] { 0, 0, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 5, 6, 6 }) {
			Game.Run ("wait 1");
			Game.Run ("tap " + Game.tags [i]);
		}
	}

	[Fact]
	public void StartButtonOpensInstructions ()
	{
		Assert.StartsWith ("FirstScene:", Game.Begin ());
		Assert.StartsWith ("InstructionPage:", Game.Run ("click Button"));
	}

	[Fact]
	public void InstructionsBlinkThenOpenBoard ()
	{
		Game.Begin ();
		Game.Run ("click Button");
		// 1.1 seconds rounds to 55 frames, and the next second adds 50 more.
		string odd = Game.Run ("wait 1.1"), even = Game.Run ("wait 1");
		Assert.DoesNotContain ("oliveoilPanel", odd);
		Assert.DoesNotContain ("spinachPanel", odd);
		Assert.Contains ("oliveoilPanel; garlicPanel; mushroomPanel; spinachPanel", even);
		Assert.StartsWith ("InstructionPage:", Game.Run ("wait 2.7"));
		Assert.StartsWith ("BoardScene:", Game.Run ("wait 0.3"));
	}

	[Fact]
	public void RamenButtonOpensBoard ()
	{
		Assert.StartsWith ("Menu:", Open ("Menu"));
		Assert.StartsWith ("BoardScene:", Game.Run ("click ramenButton"));
	}

	[Fact]
	public void EachWaveSpreadsTheIngredientsOnTheGrid ()
	{
		Open ("BoardScene");
		float[] cells = { -4f, -2f, 0f, 2f, 4f };
		GameObject[] last = { };
		for (int wave = 0; wave < 3; wave++, Game.Run ("wait 1")) {
			GameObject[] food = Spawned ();
			Assert.Equal (Game.tags, food.Select (o => o.tag));
			Assert.Empty (food.Intersect (last));
			// There are seven ingredients on seven distinct cells, and every coordinate is one of
			// the five values in cells.
			Assert.Equal (7, food.Select (o => o.transform.position).Distinct ().Count ());
			Assert.All (food, o => Assert.Equal (2f, o.transform.localScale.y));
			Assert.Subset (cells.ToHashSet (), food.SelectMany (o => new[] { o.transform.position.x, o.transform.position.y }).ToHashSet ());
			last = food;
		}
	}

	[Fact]
	public void TapsCountInRecipeOrder ()
	{
		Open ("BoardScene");
		Game.Run ("tap egg");
		Assert.Equal ("1/2", Text ("eggCounter"));
		Game.Run ("wait 1");
		Game.Run ("tap egg");
		Assert.Equal ("", Text ("garlicCounter"));
		Game.Run ("wait 1");
		Game.Run ("tap oliveoil");
		Assert.Equal ("2/2 1/1 0/4", Text ("eggCounter") + " " + Text ("oliveoilCounter") + " " + Text ("garlicCounter"));
	}

	[Fact]
	public void TapsOutOfTurnCountNothing ()
	{
		Open ("BoardScene");
		Game.Run ("tap garlic");
		Game.Run ("tap egg");
		Game.Run ("tap egg");
		Assert.Equal ("1/2", Text ("eggCounter"));
		// 61 seconds is 3050 frames, which runs past the one-minute countdown.
		Game.Run ("wait 61");
		// The last wave is gone by the time-out here, so an egg is put where a wave would put it.
		Object.Instantiate (GameObject.Find ("Board").GetComponent<Board> ().ingredients [0], new Vector3 (), Quaternion.identity);
		Game.Run ("tap egg");
		Assert.Equal ("1/2", Text ("eggCounter"));
	}

	[Fact]
	public void SeventeenthTapWinsWithTheDish ()
	{
		Win ();
		string time = Text ("TimeText");
		Game.Run ("wait 1");
		SpriteRenderer pic = GameObject.Find ("FinalPic").GetComponent<SpriteRenderer> ();
		Assert.InRange (pic.color.a, 0.1f, 0.9f);
		Assert.Empty (Spawned ());
		Game.Run ("wait 6");
		Assert.Equal ("ramen", pic.sprite.name);
		Assert.Equal (10f, pic.gameObject.transform.localScale.x, 0.2f);
		Assert.NotNull (GameObject.Find ("newGameButton"));
		Assert.Equal (time, Text ("TimeText"));
	}

	[Fact]
	public void CountdownRunsOutAfterAMinute ()
	{
		// One 0.02 second frame has passed, so the count shows just under a minute.
		Assert.Contains ("TimeText \"t = 00:59.9", Open ("BoardScene"));
		Assert.Contains ("TimeText \"t = 00:00.", Game.Run ("wait 59.5"));
		Assert.Null (GameObject.Find ("retryButton"));
		Player.Frame (1f);
		Assert.Contains ("TimeText \"t = 00:00.00 \"", Game.Run ("wait 1"));
		Assert.NotNull (GameObject.Find ("retryButton"));
		Assert.Null (GameObject.Find ("newGameButton"));
		Assert.Empty (Spawned ());
	}

	[Fact]
	public void RetryAndNewGameStartAFreshRound ()
	{
		Win ();
		Game.Run ("wait 7");
		Assert.StartsWith ("Menu:", Game.Run ("click newGameButton"));
		Game.Run ("click ramenButton");
		Game.Run ("tap egg");
		Game.Run ("wait 61");
		// A scene asked for during the click replaces the loaded one at the start of the frame Run
		// plays next, so the returned text already shows the rebuilt board.
		Assert.Contains ("TimeText \"t = 00:59.9", Game.Run ("click retryButton"));
		Assert.Equal ("0/2", Text ("eggCounter"));
		Assert.Equal ("", Text ("oliveoilCounter"));
	}
}
