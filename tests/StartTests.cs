/*
 * Runs the start of the game end to end: the menu built from saved progress, clicks on a locked
 * and an open course, calibration, a full flight with no input, and a crash. These tests go
 * through the scenes and engine frames, so their frame counts and ranges depend on timing within
 * those frames.
 */
using UnityEngine;
using Xunit;

public class StartTests : Fresh {
	[Fact]
	public void MenuShowsRowsPerSavedProgressSettingsAndOffers() {
		LevelData saved = LevelData.GetLevel("Level4");
		saved.easyCourse.bestScore = 12345;
		saved.easyCourse.bestGateCount = 7;
		saved.Save();
		LevelSelectView view = Menu();

		Assert.Equal("Practice Mountain", Text(view.levelSelects[0].transform, "Title"));
		Assert.Equal("No Score", Text(Row(view, 0, "Freestyle"), "Score"));
		// Scores are shown with a thousands separator, and gates as the number hit over the course
		// total.
		Assert.Equal("12,345", Text(Row(view, 0, "Easy"), "Score"));
		Assert.Equal("7/8", Text(Row(view, 0, "Easy"), "Gates"));
		Assert.Equal("Locked!", Text(Row(view, 0, "Medium"), "Score"));
		Assert.Equal("Locked!", Text(Row(view, 0, "Hard"), "Score"));
		// Short Cut has a freestyle course only.
		Assert.Equal(0f, Row(view, 1, "Easy").FindChild("Title").GetComponent<UILabel>().alpha);

		// The default quality of 2 lights the middle button.
		Assert.Equal(1f, view.qualityButtons[1].GetComponent<UISlicedSprite>().color.g);
		Assert.NotEqual(1f, view.qualityButtons[0].GetComponent<UISlicedSprite>().color.g);
		Assert.True(view.removeAdsButton.activeSelf);
		Assert.True(view.unlockAllButton.activeSelf);
		Assert.False(view.settingsWindow.activeSelf);
	}

	[Fact]
	public void LockedCourseTellsWhatUnlocksItAndOpenOneLoadsCalibration() {
		LevelSelectView view = Menu();
		Row(view, 0, "Medium").gameObject.SendMessage("OnClick");
		// The tooltip gives the same 200,000 points and 5 gates that ProgressionTests shows
		// opening this course, and the click loads nothing.
		Assert.Equal("Must score at least 200,000 points and hit 5 out of 8 gates on Practice Mountain Easy to unlock!", GameObject.Find("Tooltip").GetComponent<UILabel>().text);
		Assert.Null(Application.loadedLevelName);

		Row(view, 0, "Easy").gameObject.SendMessage("OnClick");
		Assert.Equal("Calibration", Application.loadedLevelName);
		Assert.Equal("1", GameInformation.currentCourseName);
	}

	[Fact]
	public void CalibrationNamesTheCourseAndTapStoresTiltAndStarts() {
		// The course part of the name picks the mode text: "3" gives Hard and "FreeFly" gives
		// Freestyle.
		GameInformation.LoadLevel("Level4_3");
		Scenes.CalibrationScene();
		Engine.Step();
		Assert.StartsWith("Game mode: Gates - Hard\r\n", GameObject.Find("GameModeText").GetComponent<UILabel>().text);

		Engine.Clear();
		GameInformation.LoadLevel("Level4_FreeFly");
		Scenes.CalibrationScene();
		Engine.Step();
		Assert.StartsWith("Game mode: Freestyle\r\n", GameObject.Find("GameModeText").GetComponent<UILabel>().text);
		Assert.Equal("Calibration", Application.loadedLevelName);

		// A tap stores the current tilt, with z as the pitch offset and x as the roll offset, and
		// then loads the game.
		Input.acceleration = new Vector3(0.25f, 0, -0.5f);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Assert.Equal(-0.5f, GameInformation.pitchOffset);
		Assert.Equal(0.25f, GameInformation.rollOffset);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void FlightWithNoInputPassesTheGatesAndFinishes() {
		GlideController glide = Fly("Level4_1");
		// The 5000-frame cap ends the loop if the flight never leaves the game scene.
		for (int frames = 0; Application.loadedLevelName == "Game" && frames < 5000; frames++) {
			Steps(1);
		}
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(8, pops.FindAll(delegate (string pop) { return pop == "Gate Check!"; }).Count);
		Assert.Contains("Precision!", pops);
		Transform camera = GameObject.Find("Main Camera").transform, player = GameObject.Find("Player").transform;
		// At the end the camera trails 10 units behind the player and between 5 and 9 units above
		// it.
		Assert.InRange(player.position.z - camera.position.z, 9.9f, 10.1f);
		Assert.InRange(camera.position.y - player.position.y, 5f, 9f);
		Assert.Equal("Gates: 8/8", GameObject.Find("TextGates").guiText.text);
		Assert.EndsWith(" mph", GameObject.Find("TextSpeed").guiText.text);
		Assert.True(GameInformation.GetScore() > 8 * GameInformation.gateBonus);
		Assert.Equal(GameInformation.GetScore(), GameInformation.GetHighScore("Level4", "1"));
		Assert.Equal(8, GameInformation.GetGatesHit("Level4", "1"));
		// Setting the start 75.375 seconds back shows the time as minutes, seconds and two
		// decimals: 1:15.37.
		glide.gameStartTime = Time.time - 75.375f;
		glide.CalculateFlightTime();
		Assert.Equal("1:15.37", GameObject.Find("TextFlightTime").guiText.text);
	}

	[Fact]
	public void CrashEndsTheGameAfterThePauseAndSavesNothing() {
		GlideController glide = Fly("Level4_1");
		// A steep downward speed crashes the glider within 15 frames and the camera stops
		// following, and the menu loads between 90 and 110 frames later.
		glide.rigidbody.velocity = new Vector3(0, -200, 0);
		Steps(15);
		Assert.True(glide.gameOverTime > 0);
		Assert.False(Follow().shouldFollow);
		Steps(90);
		Assert.Equal("Game", Application.loadedLevelName);
		Steps(20);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(0, GameInformation.GetHighScore("Level4", "1"));
	}
}
