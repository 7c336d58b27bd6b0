/*
 * Prepares the calibration screen by locking landscape, keeping the display awake and describing
 * the selected course's game mode. Each frame it tries once to cache an interstitial ad unless the
 * no-ads purchase exists. A tap then records the device tilt as the neutral pitch and roll and
 * starts the game.
 */
using System;
using Chartboost;
using UnityEngine;

public class Calibration : MonoBehaviour
{
	private bool triedToCacheAd = false;
	
	public GameObject gameModeText;
	
	private void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// Keeps the screen on while the player holds the device steady.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		bool isFreestyle = false;
		string difficultyconverted = "Easy";
		// Any course name other than FreeFly, 2 or 3 is shown as Gates at Easy difficulty.
		if(GameInformation.currentCourse.courseName == "FreeFly")
			isFreestyle = true;
		
		if (GameInformation.currentCourse.courseName == "2")
			difficultyconverted = "Medium";
		else if (GameInformation.currentCourse.courseName == "3")
			difficultyconverted = "Hard";
		
		if(!isFreestyle)
			gameModeText.GetComponent<UILabel>().text = "Game mode: Gates - " + difficultyconverted + 
				"\r\nHit as many gates as possible as close to the cliff as you can before hitting the transparent green gate which is the finish line.";
		else
			gameModeText.GetComponent<UILabel>().text = "Game mode: Freestyle\r\n" + 
				"Score as many points as you can before hitting the transparent green gate which is the finish line. There is no set path - find the one which scores the most!";
	}
	
	private void Update()
	{
		// The flag is set before the attempt, so a throw or purchase check still allows only one
		// try per screen.
		if (CBBinding.hasCachedInterstitial("default") == false && triedToCacheAd == false)
		{
			this.triedToCacheAd = true;
			try
			{
				if (AndroidPurchases.HasPurchased(GameInformation.NO_ADS_ID) == false)
				{
					CBBinding.cacheInterstitial("default");
				}
				else
				{
					Debug.Log("User has purchased NoAds");
				}
			}
			catch (Exception ex)
			{
				print("Failed cache of ad: " + ex.Message);
			}
		}
		
		// && binds first: a touch ending or the mouse button being held starts the game.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButton(0))
		{
			// Current accelerometer Z and X become the zero points for pitch and roll.
			GameInformation.pitchOffset = Input.acceleration.z;
			GameInformation.rollOffset = Input.acceleration.x;
			
			GameInformation.StartGame();
		}
	}
}
