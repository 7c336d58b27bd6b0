/*
 * Loads the scene named sceneName on click, but ignores the click while a Chartboost ad impression
 * is visible.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {

	public string sceneName = string.Empty;
	// Use this for initialization
	void Start () {
	}

	void OnClick()
	{
		if(!Chartboost.CBBinding.isImpressionVisible()) {
			Application.LoadLevel(sceneName);
		}
	}
}
