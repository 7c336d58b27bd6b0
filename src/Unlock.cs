/*
 * Applies a finished run to saved progress. It reloads every level and suit and unlocks each
 * course whose prerequisite is the course just finished and whose score and gate thresholds are
 * met. It then saves the affected level and frees any suit tied to that level. The returned
 * strings are display text describing what was unlocked, while UnlockAll clears every lock without
 * checks.
 */
using UnityEngine;

/// <summary>
/// Unlock.
/// Deals with unlocking levels/courses/suits.
/// </summary>
public static class Unlock{
	/// <summary>
	/// A course qualifies when its unlockedByLevel equals currentLevel.terrainName, its
	/// unlockedByCourse equals currentCourse.courseName, unlockedScore &lt;= score and
	/// unlockedGates &lt;= gatesHit, and it is still locked. Thresholds are inclusive, so a score
	/// equal to unlockedScore passes. The first result holds "&lt;friendly name&gt; -
	/// &lt;difficulty&gt;" lines joined by "\r\n"; the second is "New suit!" or empty.
	/// </summary>
	public static string[] CourseComplete(LevelData currentLevel, CourseData currentCourse, int score, int gatesHit){
		string unlockCourseResult = string.Empty;
		string unlockSuitResult = string.Empty;
		// Reloaded from PlayerPrefs, so the lock flags checked here are the saved ones, not those
		// on currentLevel or currentCourse.
		LevelData[] allLevels = LevelData.GetLevels();
		SuitData[] allSuits = SuitData.GetSuits();
		
		// iterate over each level
		foreach(LevelData level in allLevels){
			
			// if they just finished freestyle, enough points, and the course is locked
			if(level.freeStyleCourse != null && level.freeStyleCourse.unlockedByLevel == currentLevel.terrainName 
				&& level.freeStyleCourse.unlockedByCourse == currentCourse.courseName && level.freeStyleCourse.unlockedScore <= score 
				&& level.freeStyleCourse.unlockedGates <= gatesHit && level.freeStyleCourse.locked)
			{
				level.freeStyleCourse.locked = false;
				// Saved immediately, so a level with several courses unlocked in one call is
				// written once per course.
				level.Save();
				if(unlockCourseResult.Length > 0){
					unlockCourseResult += "\r\n";
				}
				unlockCourseResult += level.friendlyName+" - Freestyle";
				foreach(SuitData suit in allSuits){
					// IsLocked reads saved state, so a suit freed earlier is not reported again.
					if(suit.unlockedWithLevel == level.terrainName && SuitData.IsLocked(suit.name)){
						SuitData.Unlock(suit.name);
						// Assigned rather than appended, so several new suits still give one "New
						// suit!".
						unlockSuitResult = "New suit!";
					}
				}
				
			}
			
			// if they just finished easy, enough points, and the course is locked
			if(level.easyCourse != null && level.easyCourse.unlockedByLevel == currentLevel.terrainName 
				&& level.easyCourse.unlockedByCourse == currentCourse.courseName && level.easyCourse.unlockedScore <= score 
				&& level.easyCourse.unlockedGates <= gatesHit && level.easyCourse.locked){
				level.easyCourse.locked = false;
				level.Save();
				if(unlockCourseResult.Length > 0){
					unlockCourseResult += "\r\n";
				}
				unlockCourseResult += level.friendlyName+" - Easy";
				foreach(SuitData suit in allSuits){
					if(suit.unlockedWithLevel == level.terrainName && SuitData.IsLocked(suit.name) ){
						SuitData.Unlock(suit.name);
						unlockSuitResult = "New suit!";
					}
				}
				
			}
			
			// if they just finished medium, enough points, and the course is locked
			if(level.mediumCourse != null && level.mediumCourse.unlockedByLevel == currentLevel.terrainName 
				&& level.mediumCourse.unlockedByCourse == currentCourse.courseName && level.mediumCourse.unlockedScore <= score 
				&& level.mediumCourse.unlockedGates <= gatesHit && level.mediumCourse.locked){
				level.mediumCourse.locked = false;
				level.Save();
				if(unlockCourseResult.Length > 0){
					unlockCourseResult += "\r\n";
				}
				unlockCourseResult += level.friendlyName+" - Medium";
				foreach(SuitData suit in allSuits){
					if(suit.unlockedWithLevel == level.terrainName && SuitData.IsLocked(suit.name) ){
						SuitData.Unlock(suit.name);
						unlockSuitResult = "New suit!";
					}
				}
			}else{
				// Each log line shows both values of one condition, so the values can be compared
				// to see which check failed.
				Debug.Log("Could not unlock: "+level.friendlyName+" - Medium");
				if(level.mediumCourse == null){
					Debug.Log("It was null");
				}else{
					Debug.Log(level.mediumCourse.unlockedByLevel + " != " + currentLevel.terrainName);
					Debug.Log(level.mediumCourse.unlockedByCourse + " != " + currentCourse.courseName);
					Debug.Log(level.mediumCourse.unlockedScore +" > "+ score);
					Debug.Log(level.mediumCourse.unlockedGates +" > "+ gatesHit);
					Debug.Log(level.mediumCourse.locked);
				}
			}
			
			// if they just finished hard, enough points, and the course is locked
			if(level.hardCourse != null && level.hardCourse.unlockedByLevel == currentLevel.terrainName 
				&& level.hardCourse.unlockedByCourse == currentCourse.courseName && level.hardCourse.unlockedScore <= score 
				&& level.hardCourse.unlockedGates <= gatesHit && level.hardCourse.locked){
				level.hardCourse.locked = false;
				level.Save();
				if(unlockCourseResult.Length > 0){
					unlockCourseResult += "\r\n";
				}
				unlockCourseResult += level.friendlyName+" - Hard";
				foreach(SuitData suit in allSuits){
					if(suit.unlockedWithLevel == level.terrainName && SuitData.IsLocked(suit.name) ){
						SuitData.Unlock(suit.name);
						unlockSuitResult = "New suit!";
					}
				}	
			}
		}
		
		return new string[]{unlockCourseResult, unlockSuitResult};		
	}
	
	/// <summary>
	/// Unlocks every course and suit.
	/// </summary>
	public static void UnlockAll(){
		// These are new objects built from PlayerPrefs, so the changes below persist only through
		// level.Save().
		LevelData[] allLevels = LevelData.GetLevels();
		SuitData[] allSuits = SuitData.GetSuits();
		foreach(LevelData level in allLevels){
			if(level.freeStyleCourse != null){
				level.freeStyleCourse.locked = false;
			}
			if(level.easyCourse != null){
				level.easyCourse.locked = false;
			}
			if(level.mediumCourse != null){
				level.mediumCourse.locked = false;
			}
			if(level.hardCourse != null){
				level.hardCourse.locked = false;
			}
			Debug.Log("Unlocked Level: "+level.friendlyName);
			level.Save();
		}
		// Writes "false" for every suit, including ones that start unlocked.
		foreach(SuitData suit in allSuits){
			SuitData.Unlock(suit.name);
		}
	}
}
