/*
 * Prints a message and quits the application when its object is clicked.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour {
	
	void OnClick()
	{
		MonoBehaviour.print("Quitting..");
		Application.Quit();
	}
}
