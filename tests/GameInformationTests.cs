/*
 * Calls the static GameInformation methods directly, without scenes, to check three things: how a
 * course name is split, how a finished or crashed run is scored and saved, and how settings fall
 * back to defaults. Fresh clears PlayerPrefs before each test, so saved bests start at zero and
 * courses start at their default locks.
 */
using UnityEngine;
using Xunit;

public class GameInformationTests : Fresh {
	[Fact]
	public void LoadLevelPicksLevelAndCourseAndAsksForCalibration() {
		// The name splits at the underscore into terrain "Level3" and course "2", and course "2"
		// maps to the medium course.
		GameInformation.LoadLevel("Level3_2");
		Assert.Equal("Level3", GameInformation.currentLevelName);
		Assert.Equal("2", GameInformation.currentCourseName);
		Assert.Same(GameInformation.currentLevel.mediumCourse, GameInformation.currentCourse);
		Assert.Equal("Calibration", Application.loadedLevelName);
	}

	[Fact]
	public void FinishedRunKeepsBestScoreAndGatesAndUnlocks() {
		GameInformation.LoadLevel("Level4_1");
		GameInformation.StartGame();
		Assert.Equal("Game", Application.loadedLevelName);
		// The base score plus the gate and score calls land exactly on 200000 with five gates,
		// which is the threshold that opens Level4's medium course.
		GameInformation.baseScore = 149995;
		for (int i = 0; i < 5; i++) {
			GameInformation.HitGate(null);
		}
		GameInformation.CalculateScore(50, 10);
		GameInformation.CalculateScore(100, 500);
		GameInformation.EndGame(true);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(200000, GameInformation.GetHighScore("Level4", "1"));
		Assert.Equal(5, GameInformation.GetGatesHit("Level4", "1"));
		Assert.False(LevelData.GetLevel("Level4").mediumCourse.locked);

		// A worse run leaves the bests as they were.
		GameInformation.LoadLevel("Level4_1");
		GameInformation.StartGame();
		GameInformation.DidTrick();
		// A single trick with no gates does not beat the saved run, so neither stored best
		// changes.
		GameInformation.EndGame(true);
		Assert.Equal(200000, GameInformation.GetHighScore("Level4", "1"));
		Assert.Equal(5, GameInformation.GetGatesHit("Level4", "1"));
	}

	[Fact]
	public void CrashSavesNothing() {
		GameInformation.LoadLevel("Level4_1");
		GameInformation.StartGame();
		GameInformation.baseScore = 300000;
		GameInformation.HitGate(null);
		// Passing false marks a crash, so nothing is saved and the medium course stays locked even
		// though the score is above the threshold.
		GameInformation.EndGame(false);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(0, GameInformation.GetHighScore("Level4", "1"));
		Assert.Equal(0, GameInformation.GetGatesHit("Level4", "1"));
		Assert.True(LevelData.GetLevel("Level4").mediumCourse.locked);
	}

	[Fact]
	public void SettingsAndSuitHaveDefaultsUntilChosen() {
		Assert.Equal(2, GameInformation.GetControlSensitivity());
		Assert.Equal(2, GameInformation.GetGraphicsQuality());
		Assert.Equal(SuitData.defaultSuitName, GameInformation.GetSuit().name);
		// Values stored under these keys replace the defaults, and camouflage's speed of 200 shows
		// that the chosen suit was read back.
		PlayerPrefs.SetInt("ControlSensitivity", 3);
		PlayerPrefs.SetInt("GraphicsQuality", 1);
		PlayerPrefs.SetString("CurrentSuit", "camouflage");
		Assert.Equal(3, GameInformation.GetControlSensitivity());
		Assert.Equal(1, GameInformation.GetGraphicsQuality());
		Assert.Equal(200, GameInformation.GetSuit().maxSpeed);
	}
}
