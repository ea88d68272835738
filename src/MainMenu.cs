using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
	public Button ramenButton;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Loads the board scene directly, skipping the instruction page.
	/// </summary>
	public void onRamenClicked ()
	{
		SceneManager.LoadScene ("BoardScene");
	}
}
