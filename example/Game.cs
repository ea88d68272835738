// The example, the game's start: it does the host's part, building in code the four scenes that
// Unity's scene files would hold, wiring their buttons, and playing typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes and plays commands: wait SECONDS, tap TAG, click NAME.
/// </summary>
public static class Game
{
	/// <summary>
	/// Board's recipe steps in order, and the ingredients' tags.
	/// </summary>
	public static readonly string[] tags = { "egg", "oliveoil", "garlic", "mushroom", "spinach", "carrot", "choppedchives" };

	static void Main ()
	{
		Console.WriteLine (Begin ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine (Run (line));
		}
	}

	/// <summary>
	/// Registers the scenes, loads the title and tells it.
	/// </summary>
	public static string Begin ()
	{
		Player.scenes ["FirstScene"] = () => AddButton ("Button", AddScript<FirstScene> ().onStartClicked);
		Player.scenes ["InstructionPage"] = () => AddScript<InstructionsPage> ().ingredientPanels = tags.Select (t => new GameObject (t + "Panel")).ToArray ();
		Player.scenes ["Menu"] = () => {
			MainMenu menu = AddScript<MainMenu> ();
			menu.ramenButton = AddButton ("ramenButton", menu.onRamenClicked);
		};
		Player.scenes ["BoardScene"] = () => {
			new GameObject ("TimeText").AddComponent<Text> ();
			Board board = AddSprite ("Board", 10f).AddComponent<Board> ();
			AddSprite ("FinalPic", 1f);
			AddButton ("retryButton", board.onRetryClicked);
			AddButton ("newGameButton", board.onNewGameClicked);
			board.counterTexts = tags.Select (t => new GameObject (t + "Counter").AddComponent<Text> ()).ToArray ();
			board.ingredients = tags.Select (AddPrefab).ToArray ();
			board.foodSprite = new Sprite { name = "ramen" };
		};
		Player.Load ("FirstScene");
		return Show ();
	}

	/// <summary>
	/// Plays one command, then tells the scene.
	/// </summary>
	public static string Run (string command)
	{
		string[] words = command.Split (' ');
		if (words [0] == "wait") {
			for (int i = (int)Math.Round (double.Parse (words [1], CultureInfo.InvariantCulture) / 0.02); i > 0; i--) {
				Player.Frame (0.02f);
			}
			return Show ();
		}
		if (words [0] == "tap") {
			GameObject food = Player.objects.Find (o => o.CompareTag (words [1]));
			if (food) {
				Input.Tap (food.transform.position);
			}
		} else if (words [0] == "click") {
			GameObject.Find (words [1])?.GetComponent<Button> ()?.onClick ();
		}
		Player.Frame (0.02f);
		return Show ();
	}

	/// <summary>
	/// The loaded scene's name, then each active object with its text, its position if it can be
	/// tapped, and its sprite's name and scale.
	/// </summary>
	public static string Show ()
	{
		string line = Player.loaded + ":";
		foreach (GameObject o in Player.objects.Where (o => o.activeSelf)) {
			Text text = o.GetComponent<Text> ();
			SpriteRenderer renderer = o.GetComponent<SpriteRenderer> ();
			Vector3 p = o.transform.position;
			line += " " + o.name;
			line += text ? " \"" + text.text + "\"" : "";
			line += o.GetComponent<Collider> () ? FormattableString.Invariant ($" at {p.x},{p.y}") : "";
			line += renderer && renderer.sprite ? FormattableString.Invariant ($" [{renderer.sprite.name} {o.transform.localScale.x:0.##}]") : "";
			line += ";";
		}
		return line;
	}

	static T AddScript<T> () where T : MonoBehaviour, new ()
	{
		return new GameObject (typeof (T).Name).AddComponent<T> ();
	}

	static Button AddButton (string name, Action click)
	{
		Button button = new GameObject (name).AddComponent<Button> ();
		button.onClick = click;
		return button;
	}

	static GameObject AddSprite (string name, float scale)
	{
		GameObject o = new GameObject (name);
		o.transform.localScale = new Vector3 (scale, scale, 1f);
		o.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = name.ToLower () };
		return o;
	}

	/// <summary>
	/// An ingredient kept outside the scene.
	/// </summary>
	static GameObject AddPrefab (string tag)
	{
		GameObject o = AddSprite (tag, 1f);
		o.tag = tag;
		o.AddComponent<Collider> ();
		Player.objects.Remove (o);
		return o;
	}
}
