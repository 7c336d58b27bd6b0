/*
 * Browses the suits from SuitData.GetSuits with next and previous arrows. For each suit it shows
 * the texture, stat bars and lock state, and whether that suit is in use. ShowSuit does all
 * display work and records the index, while OnClick moves one step in direction and stops at
 * either end. currentIndex and displayedSuit are static, so every NextSuit instance, including
 * both arrow buttons, shares one position.
 */
using UnityEngine;

public class NextSuit : MonoBehaviour {
	
	public GameObject body;
	public GameObject suitInstance;
	public GameObject nextButton;
	public GameObject previousButton;
	public static int currentIndex = 0;
	public int direction;
	/// <summary>
	/// Set when the class is first used, so the first suit is displayed before any Start runs.
	/// </summary>
	public static SuitData displayedSuit = SuitData.GetSuits()[0];
	
	public GameObject useButton;
	public GameObject useButtonLabelProxy;
	public GameObject useButtonBackgroundProxy;
	public GameObject activeButton;
	
	public UILabel useButtonLabel;
	public UISlicedSprite useButtonBackground;
	
	public GameObject unlockText;
	public UILabel unlockTextLabel;

	public GameObject speedBar;
	public GameObject liftBar;

	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// disable previous button
		previousButton.SetActive(false);
		
		// The speed bar is maxSpeed / 200 and the lift bar maxSpeed / 220, e.g. 115 gives 0.575
		// and about 0.52, and a 200-speed suit fills the speed bar.
		speedBar.GetComponent<UISlider>().sliderValue = displayedSuit.maxSpeed / 200.0f;
		liftBar.GetComponent<UISlider>().sliderValue = displayedSuit.maxSpeed / 220.0f;

		useButtonLabel = useButton.GetComponentInChildren<UILabel>();
		useButtonBackground = useButton.GetComponentInChildren<UISlicedSprite>();
		
		unlockTextLabel = unlockText.GetComponent<UILabel>();
		
		// GameInformation.GetSuit is the suit in use; the Use button appears only for other suits.
		if(GameInformation.GetSuit() != null && displayedSuit.name == GameInformation.GetSuit().name){
			activeButton.SetActive(true);
			useButton.SetActive(false);
		}else{
			activeButton.SetActive(false);
			useButton.SetActive(true);
		}
		
		// Repeats this setup for the first suit and resets currentIndex to 0.
		ShowSuit(0);
	}
	
	public void ShowSuit(int index){
		// The proxies replace the child lookups made in Start, so ShowSuit sets every label it
		// uses even when LoadWindow calls it directly.
		useButtonLabel = useButtonLabelProxy.GetComponent<UILabel>();
		useButtonBackground = useButtonBackgroundProxy.GetComponent<UISlicedSprite>();
		
		unlockTextLabel = unlockText.GetComponent<UILabel>();
		unlockTextLabel.text = string.Empty;
		SuitData[] suits = SuitData.GetSuits();
		// index must lie between 0 and suits.Length - 1; OnClick keeps it in that range.
		displayedSuit = suits[index];
		
		speedBar.GetComponent<UISlider>().sliderValue = displayedSuit.maxSpeed / 200.0f;
		liftBar.GetComponent<UISlider>().sliderValue = displayedSuit.maxSpeed / 220.0f;
		
		if(displayedSuit.name == GameInformation.GetSuit().name){
			activeButton.SetActive(true);
			useButton.SetActive(false);
		}else{
			activeButton.SetActive(false);
			useButton.SetActive(true);
		}
		
		// Lock state is read from PlayerPrefs; the hint names the level whose terrain name matches
		// unlockedWithLevel.
		if(SuitData.IsLocked(displayedSuit.name)){
			LevelData levelData = LevelData.GetLevel(displayedSuit.unlockedWithLevel);
			unlockTextLabel.text = "Unlocked along with: \r\n" + levelData.friendlyName;
			useButtonLabel.text = "LOCKED";
			Utility.deactivateWidget(useButtonBackground);
		}else{
			unlockTextLabel.text = string.Empty;
			useButtonLabel.text = "Use";
			Utility.activateWidget(useButtonBackground);
		}
		// Needs a texture named exactly like the suit in a Resources folder.
		suitInstance.renderer.material.mainTexture = (Texture)Resources.Load(displayedSuit.name);
		
		// hide stuff
		if(index == 0){
			previousButton.SetActive(false);
		}else{
			previousButton.SetActive(true);
		}
		if(index == suits.Length - 1){
			nextButton.SetActive(false);
		}else{
			nextButton.SetActive(true);
		}
		
		
		// Recorded after the display is updated; OnClick reads it for the next step.
		currentIndex = index;
	}
	
	
	
	void OnClick(){
		
		SuitData[] suits = SuitData.GetSuits();
		
		if(direction < 0 && currentIndex == 0){
			return;	
		}
		
		if(direction > 0 && currentIndex == suits.Length-1){
			return;	
		}
		
		ShowSuit(currentIndex + direction);
	}

}
