/*
 * Runs a timed tapping round on a square grid of cells centred on the board. One coroutine
 * repeatedly places one copy of each ingredient prefab on distinct random cells, keeps them for a
 * fixed interval, then destroys the batch. Update raycasts each click and counts hits on objects
 * tagged with the current ingredient, moving through the tag list as each required count is
 * reached. A second coroutine counts down the remaining time. Finishing the list plays a win
 * animation, while running out of time shows only the retry button, and m_bLevelOver then stops
 * taps and both loops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Board : MonoBehaviour
{
	/// <summary>
	/// Cells per side; with 5, integer division gives cell offsets from -2 to 2 around the board
	/// center.
	/// </summary>
	private int numDevisions = 5;

	private float instantiateInterval = 1f;

	private float finalTime = 60f;

	private bool m_bWaitOver = true;

	private GameObject boardObject;

	private GameObject finalPic;

	private Button retrybutton;

	private Button newGamebutton;

	private GameObject retrybuttonObject;

	private GameObject newGamebuttonObject;

	private Vector2 boardCenter;

	private int[] takenPos = new int[2];

	private List<int[]> takenPositions = new List<int[]> ();

	private List<GameObject> instantiatedObjects = new List<GameObject> ();

	public GameObject[] ingredients;

	public Text[] counterTexts;

	public Sprite foodSprite;

	private Dictionary<string,int> currentIngredients = new Dictionary<string,int> ();

	/// <summary>
	/// Taps required per ingredient, matched by index to ramenIndexTags and counterTexts; for
	/// example, index 2 needs 4 taps on objects tagged "garlic".
	/// </summary>
	private int[] ramenIngredientThresholds = {
		2,
		1,
		4,
		4,
		3,
		1,
		2
	};

	private string[] ramenIndexTags = {
		"egg",
		"oliveoil",
		"garlic",
		"mushroom",
		"spinach",
		"carrot",
		"choppedchives"
	};

	private float boardWidth;

	private float unitSize;

	private System.Random random;

	private float time;

	private bool timeOver;

	private int currentIngredientIndex;

	private int tapCounter;

	private bool m_bLevelOver;

	private Text tText;

	// Use this for initialization
	void Awake ()
	{
		tText = GameObject.Find ("TimeText").GetComponent<Text> ();
		boardObject = GameObject.Find ("Board");
		finalPic = GameObject.Find ("FinalPic");
		boardCenter = new Vector2 (boardObject.transform.position.x, boardObject.transform.position.y);
		// extents is half the renderer's size, so it is doubled; a board 10 units wide gives cells
		// 2 units wide.
		boardWidth = 2 * boardObject.GetComponent<Renderer> ().bounds.extents.x;

		random = new System.Random ();
		unitSize = boardWidth / numDevisions;

		retrybuttonObject = GameObject.Find ("retryButton");
		newGamebuttonObject = GameObject.Find ("newGameButton");

		retrybutton = retrybuttonObject.GetComponent<Button> ();
		newGamebutton = newGamebuttonObject.GetComponent<Button> ();

		retrybuttonObject.SetActive (false);
		newGamebuttonObject.SetActive (false);


		for (int i = 0; i < ingredients.Length; i++) {

			ingredients [i].transform.localScale = new Vector3 (unitSize, unitSize, 1f);

		}
	}

	void Start ()
	{
		finalPic.SetActive (false);
		StartCoroutine (IngredientInstantiator ());
		StartCoroutine (TimeCoroutine ());

		SetTexts (0);
			

	}

	void Update ()
	{
		if (!timeOver) {

			if (!m_bLevelOver && Input.GetMouseButtonDown (0)) {
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

				if (Physics.Raycast (ray, out hit) && hit.collider) {
					// m_bWaitOver stays false until the spawner's next cycle, so at most one tap
					// counts per batch of ingredients.
					if (m_bWaitOver && hit.collider.gameObject.CompareTag (ramenIndexTags [currentIngredientIndex])) {
						tapCounter++;
						SetTexts (currentIngredientIndex);
						m_bWaitOver = false;

						// On reaching the threshold the counter resets and the next ingredient's
						// text shows "0/n", while earlier texts keep their final values because
						// SetTexts only rewrites the current and later entries.
						if (tapCounter >= ramenIngredientThresholds [currentIngredientIndex]) {
							tapCounter = 0;
							currentIngredientIndex++;
							if (currentIngredientIndex < ramenIndexTags.Length) {//if not ended
								SetTexts (currentIngredientIndex);

							} else {////ended count FINAL STEP 
								FinalStep (true);
							}

						}
					}
				}
			}
		} else {

			// Runs on every frame once time is over, so FinalStep(false) is called repeatedly.
			// After a win, TimeCoroutine exits before timeOver can be set, so this branch is not
			// reached.
			FinalStep (false);
		}
	}

	IEnumerator IngredientInstantiator ()
	{
		while (!m_bLevelOver) {
			foreach (GameObject x in ingredients) {
				bool positionNotTaken = false;
				// Retries random cells until a free one is found, so the ingredients array must
				// hold no more prefabs than the grid has cells (25), or this loop never ends.
				while (!positionNotTaken) {
					// Integer Random.Range excludes its maximum, so this yields -2 to 2 inclusive.
					int xRand = UnityEngine.Random.Range (-numDevisions / 2, numDevisions / 2 + 1);
					int yRand = UnityEngine.Random.Range (-numDevisions / 2, numDevisions / 2 + 1);
					int[] pos = { xRand, yRand };
					positionNotTaken = !postionTaken (pos);

					if (positionNotTaken) {
						takenPositions.Add (pos);
						float xLocation = boardCenter.x + (xRand) * unitSize;
						float yLocation = boardCenter.y + (yRand) * unitSize;

						GameObject ingredient = Instantiate (x, new Vector3 (xLocation, yLocation, 0f), Quaternion.identity) as GameObject;

						instantiatedObjects.Add (ingredient);
					}

				}



			}
			//wait
			yield return new WaitForSeconds (instantiateInterval);
			//destroy
			m_bWaitOver = true;
			// The whole batch is destroyed after each interval, and both lists are cleared so the
			// next cycle starts with every cell free.
			foreach (GameObject x in instantiatedObjects) {
				Destroy (x);
			}



			instantiatedObjects.Clear ();
			takenPositions.Clear ();
			if (timeOver) {
				break;
			}
		}


	}

	IEnumerator TimeCoroutine ()
	{
		Time.timeScale = 1.0f;
		while (!m_bLevelOver) {
			time += Time.deltaTime;
			float backwardTime = System.Math.Max (0f, finalTime - time);
			// Shows the remaining time as minutes:seconds.hundredths; for example, 75.37 seconds
			// left becomes "01:15.37".
			tText.text = string.Format ("t = {0:D2}:{1:D2}.{2:D2} ", ((int)backwardTime) / 60, ((int)backwardTime) % 60, (int)((backwardTime % 1) * 100));

			// timeOver is read by Update and by the spawner, which stops after its current
			// interval.
			if (time > finalTime) {
				timeOver = true;
				break;
			}
			yield return null;
		}
	}

	IEnumerator FinalAnimation ()
	{
		float size = 0f;
		float speed = 0.05f;
		finalPic.SetActive (true);
		Color puffcolor = finalPic.GetComponentInChildren<SpriteRenderer> ().color;
		Color initialColor = puffcolor;
		yield return null;

		int finalSize = 10;

		// Grows from 0 to 10 at 0.05 per frame (200 frames) while the alpha fades as (10 - size) /
		// 10; at size 5 the alpha is 0.5.
		while (size < finalSize) {
			size += speed;

			finalPic.transform.localScale = new Vector3 (size, size, 0f);
			puffcolor.a = (finalSize - size) / finalSize;
			finalPic.GetComponentInChildren<SpriteRenderer> ().color = puffcolor;
			yield return null;
		}

		// Second phase swaps in foodSprite, restores the original color and grows at twice the
		// speed (100 frames) before both buttons appear.
		size = 0f;
		speed *= 2;
		finalPic.GetComponentInChildren<SpriteRenderer> ().sprite = foodSprite;
		finalPic.transform.localScale = new Vector3 (size, size, 0f);
		finalPic.GetComponentInChildren<SpriteRenderer> ().color = initialColor;

		while (size < finalSize) {
			size += speed;
			finalPic.transform.localScale = new Vector3 (size, size, 0f);
			yield return null;
		}

		retrybuttonObject.SetActive (true);
		newGamebuttonObject.SetActive (true);


	}

	bool postionTaken (int[] pos)
	{
		bool taken = false;
		foreach (int[] x in takenPositions) {
			// taken is overwritten on every pass, so the break is what keeps a match true.
			taken = (pos [0] == x [0] && pos [1] == x [1]);

			if (taken) {
				break;
			}
		}
		return taken;
	}

	void SetTexts (int currnetPos)
	{
		for (int i = 0; i < counterTexts.Length; i++) {

			if (i == currnetPos) {
				counterTexts [i].text = string.Format ("{0}/{1}", tapCounter, ramenIngredientThresholds [i]);
			} else if (i > currnetPos) {
				counterTexts [i].text = string.Empty;
			}

		}
	}

	public void onRetryClicked ()
	{
		SceneManager.LoadScene ("BoardScene");
	}

	public void onNewGameClicked ()
	{
		SceneManager.LoadScene ("Menu");
	}

	/// <summary>
	/// Setting m_bLevelOver ends the spawner and timer loops at their next check and blocks further
	/// taps.
	/// </summary>
	void FinalStep (bool won)
	{
		if (won) {
			StartCoroutine (FinalAnimation ());
		} else {
			retrybuttonObject.SetActive (true);
		}

		m_bLevelOver = true;
	}
}
