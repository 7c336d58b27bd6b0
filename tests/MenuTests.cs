/*
 * Builds menu pieces by hand or through Scenes.MenuScene, clicks them with SendMessage("OnClick")
 * and checks the static state they share: NextLevel.levelIndex, NextSuit.currentIndex and
 * displayedSuit, PlayerPrefs keys and purchases. Several tests then call Engine.Clear and start
 * Calibration or a flight with Fly. This shows that a choice made in the menu survives the cleared
 * scene and reaches the game.
 */
using Chartboost;
using UnityEngine;
using Xunit;

public class MenuTests : Fresh {
	// The suits window's arrows, each a NextSuit sharing the suit, bars and buttons; the next arrow is returned.
	static NextSuit SuitView() {
		GameObject previous = new GameObject("SuitPrevious"), next = new GameObject("SuitNext");
		GameObject use = new GameObject("Use"), label = new GameObject("UseLabel"), background = new GameObject("UseBackground");
		label.AddComponent<UILabel>().transform.parent = use.transform;
		background.AddComponent<UISlicedSprite>().transform.parent = use.transform;
		GameObject unlockText = new GameObject("UnlockText"), suit = new GameObject("SuitModel");
		unlockText.AddComponent<UILabel>();
		suit.AddComponent<Renderer>();
		GameObject speedBar = new GameObject("SpeedBar"), liftBar = new GameObject("LiftBar"), active = new GameObject("Active");
		speedBar.AddComponent<UISlider>();
		liftBar.AddComponent<UISlider>();
		NextSuit[] arrows = { previous.AddComponent<NextSuit>(), next.AddComponent<NextSuit>() };
		foreach (NextSuit arrow in arrows) {
			arrow.suitInstance = suit;
			arrow.previousButton = previous;
			arrow.nextButton = next;
			arrow.useButton = use;
			arrow.useButtonLabelProxy = label;
			arrow.useButtonBackgroundProxy = background;
			arrow.activeButton = active;
			arrow.unlockText = unlockText;
			arrow.speedBar = speedBar;
			arrow.liftBar = liftBar;
			arrow.direction = arrow.gameObject == next ? 1 : -1;
		}
		return arrows[1];
	}

	/// <summary>
	/// Each click pans the shared camera by panDistance, here 10, and the carousel test reads that
	/// off the camera's x position.
	/// </summary>
	static NextLevel Arrow(string name, int direction, GameObject camera) {
		NextLevel arrow = new GameObject(name).AddComponent<NextLevel>();
		arrow.direction = direction;
		arrow.panDistance = 10;
		arrow.camera = camera;
		return arrow;
	}

	[Fact]
	public void LevelCarouselStepsToEachEndAndPansTheCamera() {
		GameObject camera = new GameObject("View Camera");
		NextLevel next = Arrow("Next", 1, camera), previous = Arrow("Previous", -1, camera);
		next.nextButton = previous.nextButton = next.gameObject;
		next.previousButton = previous.previousButton = previous.gameObject;
		// Starting at index 1, four clicks reach 5, the end where the next arrow hides, and the
		// camera moves 4 × 10 = 40.
		NextLevel.levelIndex = 1;
		for (int i = 0; i < 4; i++) {
			next.gameObject.SendMessage("OnClick");
		}
		Assert.Equal(5, NextLevel.levelIndex);
		Assert.False(next.gameObject.activeSelf);
		Assert.True(previous.gameObject.activeSelf);
		Assert.Equal(40f, camera.transform.localPosition.x);
		// Four clicks back return to the first end, where the previous arrow hides and the camera
		// is back at 0.
		for (int i = 0; i < 4; i++) {
			previous.gameObject.SendMessage("OnClick");
		}
		Assert.False(previous.gameObject.activeSelf);
		Assert.True(next.gameObject.activeSelf);
		Assert.Equal(0f, camera.transform.localPosition.x);
	}

	[Fact]
	public void WindowSwitchOpensClosesAndResetsCameraLevelAndSuit() {
		LevelSelectView view = Menu();
		NextSuit suits = SuitView();
		LoadWindow load = new GameObject("SuitsTab").AddComponent<LoadWindow>();
		load.windowActivate = new GameObject[] { view.suitsWindow };
		load.windowClose = new GameObject[] { view.homeWindow };
		load.footerWindow = view.footerWindow;
		load.showFooter = false;
		load.nextButton = new GameObject("LevelNext");
		load.previousButton = new GameObject("LevelPrevious");
		load.suitNextButton = suits.nextButton;
		load.suitPreviousButton = suits.previousButton;
		Engine.Step();
		// The suit index, camera and level index are each moved off their defaults first, so the
		// tab click's reset can be seen.
		suits.gameObject.SendMessage("OnClick");
		GameObject camera = GameObject.Find("View Camera");
		camera.transform.position = new Vector3(30, 0, 0);
		NextLevel.levelIndex = 4;

		load.gameObject.SendMessage("OnClick");
		Assert.True(view.suitsWindow.activeSelf);
		Assert.False(view.homeWindow.activeSelf);
		Assert.False(view.footerWindow.activeSelf);
		Assert.False(load.nextButton.activeSelf);
		Assert.False(load.previousButton.activeSelf);
		Assert.Equal(0f, camera.transform.position.x);
		Assert.Equal(1, NextLevel.levelIndex);
		Assert.Equal(0, NextSuit.currentIndex);
		Assert.Equal(SuitData.defaultSuitName, NextSuit.displayedSuit.name);
	}

	[Fact]
	public void SuitsBrowseShowLocksAndTheChosenOneFlies() {
		NextSuit next = SuitView();
		ChangeSuit change = next.useButton.AddComponent<ChangeSuit>();
		change.useButton = next.useButton;
		change.activeButton = next.activeButton;
		// The first frame shows the default suit at index 0, with no previous arrow and the active
		// marker shown, because nothing else has been chosen.
		Engine.Step();
		Assert.False(next.previousButton.activeSelf);
		Assert.True(next.activeButton.activeSelf);

		next.gameObject.SendMessage("OnClick");
		Assert.Equal("black_white", NextSuit.displayedSuit.name);
		// The speed bar shows the suit's top speed over 200, and black_white flies at 130, as the
		// flight at the end confirms.
		Assert.Equal(130 / 200f, next.speedBar.GetComponent<UISlider>().sliderValue);
		Assert.Equal("Unlocked along with: \r\nThe Terraces", next.unlockText.GetComponent<UILabel>().text);
		Assert.Equal("LOCKED", next.useButtonLabelProxy.GetComponent<UILabel>().text);
		Assert.Equal("black_white", next.suitInstance.renderer.material.mainTexture.name);
		// Use on a locked suit stores nothing, so CurrentSuit stays empty.
		next.useButton.SendMessage("OnClick");
		Assert.Equal(string.Empty, PlayerPrefs.GetString("CurrentSuit"));

		// After the unlock, stepping back and forward redraws the suit, and its label turns to
		// Use.
		SuitData.Unlock("black_white");
		next.previousButton.SendMessage("OnClick");
		next.gameObject.SendMessage("OnClick");
		Assert.Equal("Use", next.useButtonLabelProxy.GetComponent<UILabel>().text);
		// Choosing the suit saves its name, shows the active marker and hides Use.
		next.useButton.SendMessage("OnClick");
		Assert.Equal("black_white", PlayerPrefs.GetString("CurrentSuit"));
		Assert.True(next.activeButton.activeSelf);
		Assert.False(next.useButton.activeSelf);

		// The saved suit survives the cleared scene, so the flight takes its speed and its
		// texture.
		Engine.Clear();
		GlideController glide = Fly("Level4_1");
		Assert.Equal(130, glide.maxSpeed);
		Assert.Equal("black_white", glide.suitInstance.renderer.material.mainTexture.name);
	}

	[Fact]
	public void SettingButtonsSaveTheMenuLightsThemAndTheFlightUsesThem() {
		LevelSelectView view = Menu();
		view.settingsWindow.SetActive(true);
		GameObject[] quality = view.qualityButtons, sensitivity = view.sensitivityButtons;
		// setValue is the level each button stores: 1 for low quality and 3 for high sensitivity.
		ChangeQualitySetting low = quality[0].AddComponent<ChangeQualitySetting>();
		low.setValue = 1;
		low.sourceButtonBackground = quality[0];
		low.lowButtonBackground = quality[0];
		low.mediumButtonBackground = quality[1];
		low.highButtonBackground = quality[2];
		ChangeControlSetting high = sensitivity[2].AddComponent<ChangeControlSetting>();
		high.setValue = 3;
		high.sourceButtonBackground = sensitivity[2];
		high.lowButtonBackground = sensitivity[0];
		high.mediumButtonBackground = sensitivity[1];
		high.highButtonBackground = sensitivity[2];
		quality[0].SendMessage("OnClick");
		sensitivity[2].SendMessage("OnClick");
		Assert.Equal(1, PlayerPrefs.GetInt("GraphicsQuality"));
		Assert.Equal(3, PlayerPrefs.GetInt("ControlSensitivity"));
		// A green channel of 1 marks the lit button, and the other buttons are dimmed.
		Assert.Equal(1f, quality[0].GetComponent<UISlicedSprite>().color.g);
		Assert.NotEqual(1f, quality[1].GetComponent<UISlicedSprite>().color.g);

		// A fresh menu reads the saved values back and lights the same buttons.
		Engine.Clear();
		view = Menu();
		Assert.Equal(1f, view.qualityButtons[0].GetComponent<UISlicedSprite>().color.g);
		Assert.NotEqual(1f, view.qualityButtons[1].GetComponent<UISlicedSprite>().color.g);
		Assert.Equal(1f, view.sensitivityButtons[2].GetComponent<UISlicedSprite>().color.g);

		Engine.Clear();
		GlideController glide = Fly("Level4_1");
		// Sensitivity 3 gives a pitch damping of 0.1 × 1.5.
		Assert.Equal(0.1f * 1.5f, glide.pitchDamping);
		// Quality 1 turns off detail objects and shadows and raises the heightmap pixel error to
		// 200.
		Terrain terrain = GameObject.Find("Terrain_Level4(Clone)").GetComponent<Terrain>();
		Assert.Equal(0f, terrain.detailObjectDistance);
		Assert.Equal(200f, terrain.heightmapPixelError);
		Assert.False(terrain.castShadows);
	}

	[Fact]
	public void UnlockAllPurchaseHidesItsButtonAndOpensEveryCourse() {
		LevelSelectView view = Menu();
		GameObject before = view.levelSelects[0];
		// The purchase is recorded in the test purchase list, and Refresh reads it from there.
		AndroidPurchases.testPurchases.Add(GameInformation.UNLOCK_ALL_ID);
		view.Refresh();
		Assert.False(view.unlockAllButton.activeSelf);
		Assert.True(view.removeAdsButton.activeSelf);
		// A refresh after a purchase rebuilds the entries in place of the old ones.
		Assert.True(before == null);
		// There is one entry per level, and no course row in any of them shows "Locked!".
		Assert.Equal(LevelData.GetLevels().Length, view.levelSelects.Count);
		foreach (GameObject level in view.levelSelects) {
			foreach (string course in Scenes.CourseRows) {
				Assert.NotEqual("Locked!", Text(level.transform.FindChild(course), "Score"));
			}
		}
		// The purchase also opens suits that are locked by default.
		Assert.False(SuitData.IsLocked("camouflage"));
	}

	[Fact]
	public void CalibrationCachesAnAdUnlessNoAdsIsBought() {
		// With no-ads bought, three calibration frames cache no interstitial, and once the
		// purchase is gone the same scene caches the default one; the second half does not call
		// LoadLevel again.
		AndroidPurchases.testPurchases.Add(GameInformation.NO_ADS_ID);
		CBBinding.init();
		GameInformation.LoadLevel("Level4_1");
		Scenes.CalibrationScene();
		Steps(3);
		Assert.False(CBBinding.hasCachedInterstitial("default"));

		Engine.Clear();
		AndroidPurchases.testPurchases.Clear();
		Scenes.CalibrationScene();
		Steps(3);
		Assert.True(CBBinding.hasCachedInterstitial("default"));
	}
}
