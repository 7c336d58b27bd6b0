/*
 * Calls Unlock directly to check which course and suit a finished run opens, and that unlocking
 * everything opens every course and suit.
 */
using Xunit;

public class ProgressionTests : Fresh {
	static string[] Complete(string terrain, string course, int score, int gates) {
		LevelData level = LevelData.GetLevel(terrain);
		// Course "1" maps to the easy course, and any other name maps to medium.
		CourseData done = course == "1" ? level.easyCourse : level.mediumCourse;
		return Unlock.CourseComplete(level, done, score, gates);
	}

	[Fact]
	public void CourseUnlocksWhenLevelCourseScoreAndGatesAreMet() {
		// One point short leaves the medium course locked and returns two empty messages.
		Assert.Equal(new string[] { "", "" }, Complete("Level4", "1", 199999, 5));
		Assert.True(LevelData.GetLevel("Level4").mediumCourse.locked);

		// Reaching 200000 with five gates opens the medium course and this level's suit only.
		Assert.Equal(new string[] { "Practice Mountain - Medium", "New suit!" }, Complete("Level4", "1", 200000, 5));
		Assert.False(LevelData.GetLevel("Level4").mediumCourse.locked);
		Assert.False(SuitData.IsLocked("wingsuit_dDo_d"));
		Assert.True(SuitData.IsLocked("camouflage"));

		// The level's suit is already open, so the next unlock brings no new suit.
		Assert.Equal(new string[] { "Practice Mountain - Hard", "" }, Complete("Level4", "2", 400000, 10));
	}

	[Fact]
	public void UnlockAllOpensEveryCourseAndSuit() {
		Unlock.UnlockAll();
		foreach (LevelData level in LevelData.GetLevels()) {
			foreach (CourseData course in new CourseData[] { level.freeStyleCourse, level.easyCourse, level.mediumCourse, level.hardCourse }) {
				// A level can lack some courses; those are null and are skipped.
				Assert.True(course == null || !course.locked);
			}
		}
		foreach (SuitData suit in SuitData.GetSuits()) {
			Assert.False(SuitData.IsLocked(suit.name));
		}
	}
}
