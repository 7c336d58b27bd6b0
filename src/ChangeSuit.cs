/*
 * On click, equips the suit currently shown by NextSuit by storing its name and swapping the use
 * button for the active marker.
 */
using UInput = UnityEngine.Input;
using UnityEngine;

public class ChangeSuit : MonoBehaviour
{
	public GameObject useButton;
	public GameObject activeButton;
	
	private void OnClick()
	{
		// A locked suit leaves buttons and prefs unchanged.
		if (SuitData.IsLocked(NextSuit.displayedSuit.name) == false)
		{
			useButton.SetActive(false);
			activeButton.SetActive(true);
			
			PlayerPrefs.SetString("CurrentSuit", NextSuit.displayedSuit.name);
		}
	}
}
