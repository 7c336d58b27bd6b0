/*
 * Handles clicks on a control-sensitivity button by highlighting only that button's background and
 * saving its level to PlayerPrefs.
 */
using UInput = UnityEngine.Input;
using UnityEngine;

public class ChangeControlSetting : MonoBehaviour
{
	public GameObject sourceButton; // This is the low, medium, or high button
	public GameObject sourceButtonBackground;
	public GameObject lowButtonBackground;
	public GameObject mediumButtonBackground;
	public GameObject highButtonBackground;
	
	public int setValue = 2; // Low 1, medium 2, high 3
	
	private void OnClick()
	{
		Utility.deactivateWidget(lowButtonBackground.GetComponent<UISlicedSprite>());
		Utility.deactivateWidget(mediumButtonBackground.GetComponent<UISlicedSprite>());
		Utility.deactivateWidget(highButtonBackground.GetComponent<UISlicedSprite>());
		// Activation runs last, so a source background among the three ends up highlighted.
		Utility.activateWidget(sourceButtonBackground.GetComponent<UISlicedSprite>());
		
		// Stored as 1, 2 or 3 under ControlSensitivity.
		PlayerPrefs.SetInt("ControlSensitivity", setValue);
	}
}
