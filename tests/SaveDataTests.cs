/*
 * Saves level progress and suit locks through PlayerPrefs and reads them back to check what is
 * stored.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests : Fresh {
	[Fact]
	public void LevelLineReadsBackWithItsFourCourses() {
		LevelData saved = LevelData.GetLevel("Level3");
		saved.easyCourse.bestScore = 12345;
		saved.easyCourse.bestGateCount = 7;
		saved.Save();

		// The level is stored under its display name, not its terrain name, and the string
		// constructor parses it back with the saved bests and the default unlock rules intact.
		LevelData level = new LevelData(PlayerPrefs.GetString("Level_The Terraces"));
		Assert.Equal("Level3", level.terrainName);
		Assert.Equal(160, level.timeBase);
		Assert.Equal("FreeFly", level.freeStyleCourse.courseName);
		Assert.Equal(12345, level.easyCourse.bestScore);
		Assert.Equal(7, level.easyCourse.bestGateCount);
		Assert.Equal(370000, level.mediumCourse.unlockedScore);
		Assert.Equal(8, level.mediumCourse.unlockedGates);
		Assert.True(level.hardCourse.locked);
		Assert.Equal("2", level.hardCourse.unlockedByCourse);
		Assert.Equal(21, level.hardCourse.gateCount);
	}

	[Fact]
	public void SuitLockStateComesFromDefaultsThenPlayerPrefs() {
		// The defaults decide a suit's lock state first, and Unlock and Lock then override it per
		// suit.
		Assert.False(SuitData.IsLocked("black_red_yellow"));
		Assert.True(SuitData.IsLocked("camouflage"));
		SuitData.Unlock("camouflage");
		Assert.False(SuitData.IsLocked("camouflage"));
		SuitData.Lock("camouflage");
		Assert.True(SuitData.IsLocked("camouflage"));
	}
}
