/*
 * Switches the menu to another window on click. It activates and deactivates the configured
 * objects, refreshes the suit browser, and sets the footer and level arrows. It also returns the
 * view camera and NextLevel's shared index to their starting state.
 */
using UnityEngine;

public class LoadWindow : MonoBehaviour {
	public GameObject[] windowActivate;
	public GameObject[] windowClose;
	public GameObject viewCamera;
	public GameObject footerWindow;
	public bool showFooter = true;
	public GameObject nextButton;
	public GameObject previousButton;
	public GameObject suitNextButton;
	public GameObject suitPreviousButton;
	public bool showNextButtons;
	public Vector3 viewCameraStartPosition;
	// Use this for initialization
	void Start () {
		viewCamera = GameObject.Find("View Camera");
		// The position is captured once, so each OnClick undoes the camera pans made by NextLevel.
		viewCameraStartPosition = viewCamera.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		foreach(GameObject window in windowActivate){
			window.SetActive(true);
		}
		// Only logs the unlock-all purchase state; nothing below depends on it.
		if(AndroidPurchases.HasPurchased(GameInformation.UNLOCK_ALL_ID)){
			Debug.Log("Has unlocked all");		
		}else{
			Debug.Log("Has not unlocked all");		
		}
		
		if(suitNextButton != null){
			NextSuit suitScroll;
			// Whichever suit arrow is active supplies the NextSuit component, and ShowSuit(0)
			// resets the browser to the first suit.
			if(suitNextButton.activeSelf){
				suitScroll = suitNextButton.GetComponent<NextSuit>();
			}else{
				suitScroll = suitPreviousButton.GetComponent<NextSuit>();
			}
			suitScroll.ShowSuit(0);
		}
		footerWindow.SetActive(showFooter);
		nextButton.SetActive(showNextButtons);
		// Previous is hidden because the view returns to the first level, matching levelIndex 1
		// below.
		previousButton.SetActive(false);
		// Closing runs after activating, so an object listed in both arrays ends inactive.
		foreach(GameObject window in windowClose){
			window.SetActive(false);
		}
		viewCamera.transform.position = viewCameraStartPosition;
		NextLevel.levelIndex = 1;
	}
}
