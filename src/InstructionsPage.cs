/*
 * Shows the instruction panels for five seconds, hiding panels 1 and 4 during odd whole seconds so
 * they blink, then loads the board scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class InstructionsPage : MonoBehaviour
{
	private float time;
	private float finalTime = 5f;
	public GameObject[] ingredientPanels;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (IngredientBlincker ());
	
	}

	IEnumerator IngredientBlincker ()
	{
		Time.timeScale = 1.0f;
		while (time < finalTime) {
			time += Time.deltaTime;

			// Truncates the elapsed time; for example, 1.4 seconds hides the panels and 2.1
			// seconds shows them again.
			if ((int)time % 2 == 1) {
				ingredientPanels [1].SetActive (false);
				ingredientPanels [4].SetActive (false);
			} else {
				ingredientPanels [1].SetActive (true);
				ingredientPanels [4].SetActive (true);
			}

			yield return null;
		}
		SceneManager.LoadScene ("BoardScene");
	}
}
