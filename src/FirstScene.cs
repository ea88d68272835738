using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FirstScene : MonoBehaviour
{

	public Button goButton;

	void Awake ()
	{
		// Replaces any button set in the inspector with the object named "Button".
		goButton = GameObject.Find ("Button").GetComponent<Button> ();
	}

	// Use this for initialization
	void Start ()
	{	

	}

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// The scene name has to match a scene in the build.
	/// </summary>
	public void onStartClicked ()
	{
		SceneManager.LoadScene ("InstructionPage");
	}
}
