/*
 * Drives the level-select menu. On start it forces landscape, tries to initialise ads, stacks the
 * leaderboard, settings and suits windows on the home window, lights the stored quality and
 * sensitivity buttons, builds the level list and hides the default-hidden objects. Refresh reloads
 * purchases to show or hide the store buttons and rebuilds one entry per level from a template.
 * createLevelSelection fills each entry's four course panels through setCourseLabels. The static
 * Instance is set only once Start has finished, and it is cleared together with billing on
 * destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectView : MonoBehaviour
{
	public GameObject levelSelectTemplate;
	public GameObject leaderBoardWindow;
	public GameObject settingsWindow;
	public GameObject suitsWindow;
	public GameObject levelWindow;
	public GameObject footerWindow;
	public GameObject homeWindow;
	public GameObject body;
	public GameObject bodyHome;
	public GameObject unlockAllButton;
	public GameObject removeAdsButton;
	public FacebookSDK facebookSDK;
	private LevelData[] levels;
	/// <summary>
	/// Null until Start completes and again after OnDestroy.
	/// </summary>
	public static LevelSelectView Instance;
	/// <summary>
	/// Entries made by createLevelSelection, which Refresh destroys and clears before rebuilding.
	/// </summary>
	public List<GameObject> levelSelects = new List<GameObject>();
	public int displayedLevel;
	/// <summary>
	/// Both button arrays are zero-based while the stored settings are one-based, so setting n
	/// lights button n-1.
	/// </summary>
	public GameObject[] qualityButtons;
	public GameObject[] sensitivityButtons;
	/// <summary>
	/// Deactivated at the end of Start, after the list is built.
	/// </summary>
	public GameObject[] defaultHidden;

	private void OnDestroy()
	{
		LevelSelectView.Instance = null;
		AndroidPurchases.StopInAppBilling();
	}

	private void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// Keeps the screen awake in menus.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// A failed ad initialisation is only logged, so the menu still builds.
		try
		{
			Chartboost.CBBinding.init();
		}
		catch (Exception ex)
		{
			MonoBehaviour.print("Could not init ads: " + ex.Message);
		}
		this.leaderBoardWindow.transform.position = this.homeWindow.transform.position;
		this.settingsWindow.transform.position = this.homeWindow.transform.position;
		this.suitsWindow.transform.position = this.homeWindow.transform.position;
		int qualityIndex = 0;
		while (qualityIndex < this.qualityButtons.Length)
		{
			// With a stored quality of 2 and three buttons, button 1 is activated and buttons 0
			// and 2 are deactivated. A value outside 1 to Length leaves every button deactivated.
			if (GameInformation.GetGraphicsQuality() - 1 == qualityIndex)
			{
				Utility.activateWidget(this.qualityButtons[qualityIndex].GetComponent<UISlicedSprite>());
			}
			else
			{
				Utility.deactivateWidget(this.qualityButtons[qualityIndex].GetComponent<UISlicedSprite>());
			}
			qualityIndex++;
		}
		for (int i = 0; i < this.sensitivityButtons.Length; i++)
		{
			if (GameInformation.GetControlSensitivity() - 1 == i)
			{
				Utility.activateWidget(this.sensitivityButtons[i].GetComponent<UISlicedSprite>());
			}
			else
			{
				Utility.deactivateWidget(this.sensitivityButtons[i].GetComponent<UISlicedSprite>());
			}
		}
		this.Refresh();
		for (int j = 0; j < this.defaultHidden.Length; j++)
		{
			this.defaultHidden[j].SetActive(false);
		}
		// Assigned last, so Instance is never seen before the list exists.
		LevelSelectView.Instance = this;
	}

	public void Refresh()
	{
		// Purchases are reloaded on every refresh so both store buttons follow the saved state.
		// UnlockAll runs before LevelData.GetLevels is read.
		AndroidPurchases.Load();
		if (AndroidPurchases.HasPurchased(GameInformation.NO_ADS_ID))
		{
			this.removeAdsButton.SetActive(false);
		}
		else
		{
			this.removeAdsButton.SetActive(true);
		}
		if (AndroidPurchases.HasPurchased(GameInformation.UNLOCK_ALL_ID))
		{
			this.unlockAllButton.SetActive(false);
			Unlock.UnlockAll();
		}
		else
		{
			this.unlockAllButton.SetActive(true);
		}
		// Earlier entries are destroyed first, so each call leaves one entry per level.
		for (int i = 0; i < this.levelSelects.Count; i++)
		{
			UnityEngine.Object.Destroy(this.levelSelects[i]);
		}
		this.levelSelects.Clear();
		this.levels = LevelData.GetLevels();
		// The array index becomes the display order, so entries are named LevelSelect0_,
		// LevelSelect1_ and so on.
		for (int i = 0; i < this.levels.Length; i++)
		{
			this.createLevelSelection(this.levels[i], i.ToString());
		}
	}

	private void Update()
	{
		// Turns half a degree every frame about this object's forward axis, so the spin speed
		// follows the frame rate.
		this.body.transform.Rotate(base.transform.forward, 0.5f);
	}

	public void createLevelSelection(LevelData level, string displayOrder)
	{
		// The template must hold Title, Background and Freestyle, Easy, Medium and Hard children,
		// each with Title, Score, Gates and Background. Otherwise FindChild yields null and the
		// GetComponent calls below throw.
		GameObject levelSelection = (GameObject)UnityEngine.Object.Instantiate(this.levelSelectTemplate);
		GameObject levelView = GameObject.FindGameObjectWithTag("LevelView");
		this.levelSelects.Add(levelSelection);
		// For friendly name "Snow Peak" at index 2, this gives LevelSelect2_SnowPeak, and the same
		// space-stripped name loads the material Background_SnowPeak.
		levelSelection.name = "LevelSelect" + displayOrder + "_" + level.friendlyName.Replace(" ", string.Empty);
		levelSelection.transform.parent = levelView.transform;
		// The scale is set after parenting, so it is relative to the LevelView object. Only the
		// world z is forced to 1, and x and y are kept.
		levelSelection.transform.localScale = new Vector3(0.9f, 1.94f, 0.97f);
		levelSelection.transform.position = new Vector3(levelSelection.transform.position.x, levelSelection.transform.position.y, 1f);
		UILabel titleLabel = levelSelection.transform.FindChild("Title").GetComponent<UILabel>();
		titleLabel.text = level.friendlyName;
		UITexture backgroundTexture = levelSelection.transform.FindChild("Background").GetComponent<UITexture>();
		// A missing resource leaves the texture with a null material.
		backgroundTexture.material = (Resources.Load("Background_" + level.friendlyName.Replace(" ", string.Empty)) as Material);
		UILabel freestyleTitle = levelSelection.transform.FindChild("Freestyle").FindChild("Title").GetComponent<UILabel>();
		UILabel freestyleScore = levelSelection.transform.FindChild("Freestyle").FindChild("Score").GetComponent<UILabel>();
		UILabel freestyleGates = levelSelection.transform.FindChild("Freestyle").FindChild("Gates").GetComponent<UILabel>();
		UIWidget freestyleBackground = levelSelection.transform.FindChild("Freestyle").FindChild("Background").GetComponent<UISlicedSprite>();
		LevelSelect freestyleSelect = levelSelection.transform.FindChild("Freestyle").GetComponent<LevelSelect>();
		UILabel easyTitle = levelSelection.transform.FindChild("Easy").FindChild("Title").GetComponent<UILabel>();
		UILabel easyScore = levelSelection.transform.FindChild("Easy").FindChild("Score").GetComponent<UILabel>();
		UILabel easyGates = levelSelection.transform.FindChild("Easy").FindChild("Gates").GetComponent<UILabel>();
		UIWidget easyBackground = levelSelection.transform.FindChild("Easy").FindChild("Background").GetComponent<UISlicedSprite>();
		LevelSelect easySelect = levelSelection.transform.FindChild("Easy").GetComponent<LevelSelect>();
		UILabel mediumTitle = levelSelection.transform.FindChild("Medium").FindChild("Title").GetComponent<UILabel>();
		UILabel mediumScore = levelSelection.transform.FindChild("Medium").FindChild("Score").GetComponent<UILabel>();
		UILabel mediumGates = levelSelection.transform.FindChild("Medium").FindChild("Gates").GetComponent<UILabel>();
		UIWidget mediumBackground = levelSelection.transform.FindChild("Medium").FindChild("Background").GetComponent<UISlicedSprite>();
		LevelSelect mediumSelect = levelSelection.transform.FindChild("Medium").GetComponent<LevelSelect>();
		UILabel hardTitle = levelSelection.transform.FindChild("Hard").FindChild("Title").GetComponent<UILabel>();
		UILabel hardScore = levelSelection.transform.FindChild("Hard").FindChild("Score").GetComponent<UILabel>();
		UILabel hardGates = levelSelection.transform.FindChild("Hard").FindChild("Gates").GetComponent<UILabel>();
		UIWidget hardBackground = levelSelection.transform.FindChild("Hard").FindChild("Background").GetComponent<UISlicedSprite>();
		LevelSelect hardSelect = levelSelection.transform.FindChild("Hard").GetComponent<LevelSelect>();
		// A null course hides its panel, and each other course gets one of three looks.
		this.setCourseLabels(level, level.freeStyleCourse, freestyleTitle, freestyleScore, freestyleGates, freestyleBackground, freestyleSelect);
		this.setCourseLabels(level, level.easyCourse, easyTitle, easyScore, easyGates, easyBackground, easySelect);
		this.setCourseLabels(level, level.mediumCourse, mediumTitle, mediumScore, mediumGates, mediumBackground, mediumSelect);
		this.setCourseLabels(level, level.hardCourse, hardTitle, hardScore, hardGates, hardBackground, hardSelect);
	}

	public void setCourseLabels(LevelData level, CourseData course, UILabel titleLabel, UILabel scoreLabel, UILabel gatesLabel, UIWidget background, LevelSelect levelSelect)
	{
		// A null course is hidden through zero alpha and its LevelSelect keeps the template's
		// values. Every other case gives the LevelSelect the level, the course and the name
		// terrainName_courseName.
		if (course == null)
		{
			scoreLabel.alpha = 0f;
			titleLabel.alpha = 0f;
			gatesLabel.alpha = 0f;
			background.alpha = 0f;
		}
		else if (course.locked)
		{
			scoreLabel.text = "Locked!";
			gatesLabel.text = string.Empty;
			// Only the alpha is zeroed, so the label keeps its RGB for when a score later shows
			// it.
			gatesLabel.color = new Color(gatesLabel.color.r, gatesLabel.color.g, gatesLabel.color.b, 0f);
			Utility.dimItem(scoreLabel);
			Utility.dimItem(titleLabel);
			Utility.dimItem(background);
			levelSelect.levelName = level.terrainName + "_" + course.courseName;
			levelSelect.level = level;
			levelSelect.course = course;
		}
		else if (GameInformation.GetHighScore(level.terrainName, course.courseName) == 0)
		{
			// A stored high score of zero counts as unplayed.
			scoreLabel.text = "No Score";
			gatesLabel.text = string.Empty;
			gatesLabel.color = new Color(gatesLabel.color.r, gatesLabel.color.g, gatesLabel.color.b, 0f);
			Utility.lightItem(scoreLabel);
			Utility.lightItem(titleLabel);
			Utility.lightItem(background);
			levelSelect.levelName = level.terrainName + "_" + course.courseName;
			levelSelect.level = level;
			levelSelect.course = course;
		}
		else
		{
			// The format 0,0 groups thousands with the culture's separator and pads to two digits:
			// 12345 shows as 12,345 and 7 as 07.
			scoreLabel.text = GameInformation.GetHighScore(level.terrainName, course.courseName).ToString("0,0");
			// Hitting 8 of 10 gates shows 8/10.
			gatesLabel.text = GameInformation.GetGatesHit(level.terrainName, course.courseName) + "/" + course.gateCount;
			gatesLabel.color = new Color(gatesLabel.color.r, gatesLabel.color.g, gatesLabel.color.b, 1f);
			Utility.lightItem(scoreLabel);
			Utility.lightItem(titleLabel);
			Utility.lightItem(background);
			levelSelect.levelName = level.terrainName + "_" + course.courseName;
			levelSelect.level = level;
			levelSelect.course = course;
		}
		if (course != null)
		{
			// Courses with no gates keep the gates label invisible even when a score exists.
			if (course.gateCount == 0)
			{
				gatesLabel.color = new Color(gatesLabel.color.r, gatesLabel.color.g, gatesLabel.color.b, 0f);
			}
		}
	}
}
