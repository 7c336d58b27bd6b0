/*
 * Holds one terrain's metadata and up to four courses, and stores each level in PlayerPrefs as one
 * delimited string under "Level_" plus its friendly name. GetLevels reads five fixed keys and
 * parses any stored string through the string constructor. If a key is empty, it builds hard-coded
 * defaults and writes them back, so the first call seeds storage. Serialized and the string
 * constructor share one format: header fields separated by commas, then courses separated by '|'.
 * Each call returns newly built objects, so changes reach other callers only after Save writes
 * them.
 */
using UnityEngine;

public class LevelData {
	public string terrainName;
	public string friendlyName;
	public CourseData freeStyleCourse;
	public CourseData hardCourse;
	public CourseData mediumCourse;
	public CourseData easyCourse;
	/// <summary>
	/// Both constructors assign timeBase and locked, so these initial values are replaced on every
	/// construction.
	/// </summary>
	public int timeBase = 140000;
	public bool locked = true;
	
	/// <summary>
	/// Parses the format Serialized writes, e.g. "Level1,Short Cut,False,140|&lt;course&gt;". The
	/// first '|' segment is split on commas into terrain name, friendly name, locked and timeBase.
	/// Segments 1 to 4 become freestyle, easy, medium and hard by position, and missing trailing
	/// segments leave those courses null. Names must not contain ',' or '|'. Fewer than four header
	/// fields throws IndexOutOfRangeException, and malformed bool or int text makes Parse throw
	/// FormatException.
	/// </summary>
	public LevelData (string data) {
		string[] fullDataArray = data.Split(new char[]{'|'});
		string[] levelData = fullDataArray[0].Split(new char[]{','});
		terrainName = levelData[0];
		friendlyName = levelData[1];
		// bool.Parse ignores case, so the "True"/"False" text produced by concatenating a bool
		// reads back correctly.
		locked = bool.Parse(levelData[2]);
		timeBase = int.Parse(levelData[3]);
		if(fullDataArray.Length > 1){
			freeStyleCourse = new CourseData(fullDataArray[1]);
		}
		if(fullDataArray.Length > 2){
			easyCourse = new CourseData(fullDataArray[2]);
		}
		if(fullDataArray.Length > 3){
			mediumCourse = new CourseData(fullDataArray[3]);
		}
		if(fullDataArray.Length > 4){
			hardCourse = new CourseData(fullDataArray[4]);
		}
		
	}
	
	/// <summary>
	/// Builds a level with no courses; GetLevels assigns the course fields afterwards, before
	/// serializing.
	/// </summary>
	public LevelData (string terrainName, string friendlyName, bool locked, int timeBase) {
		this.terrainName = terrainName;
		this.friendlyName = friendlyName;
		this.locked = locked;
		this.timeBase = timeBase;
	}
	
	/// <summary>
	/// freeStyleCourse must be set, since it is serialized without a check. Null courses after it
	/// are skipped rather than left as empty segments. The string constructor therefore puts each
	/// course back in its own slot only when the set courses follow freestyle without gaps: easy,
	/// then medium, then hard.
	/// </summary>
	public string Serialized(){
		string details = terrainName + "," + friendlyName + "," + locked + "," + timeBase;
		details += "|" + freeStyleCourse.Serialized();
		if(easyCourse != null){
			details += "|" + easyCourse.Serialized();
		}
		if(mediumCourse != null){
			details += "|" + mediumCourse.Serialized();
		}
		if(hardCourse != null){
			details += "|" + hardCourse.Serialized();
		}
		return details;
	}
	
	/// <summary>
	/// The key uses friendlyName, matching the fixed keys GetLevels reads, so a changed
	/// friendlyName writes to a key GetLevels never loads.
	/// </summary>
	public void Save(){
		PlayerPrefs.SetString("Level_"+friendlyName, Serialized());
	}
	
	/// <summary>
	/// Matches on terrainName (e.g. "Level3"), not on the friendly name used as the storage key,
	/// and returns null when nothing matches. Each lookup goes through GetLevels, so it rereads
	/// PlayerPrefs and may seed defaults.
	/// </summary>
	public static LevelData GetLevel(string levelName){
		foreach(LevelData level in GetLevels()){
			if(level.terrainName == levelName){
				return level;	
			}
		}
		return null;
		
	}
	public static LevelData[] GetLevels(){
		LevelData level4 = null;
		LevelData level1 = null;
		LevelData level3 = null;
		LevelData level2 = null;
		LevelData level5 = null;
		
		
		
		// Keys are "Level_" plus each default friendly name, the same keys Save writes.
		string level4Data = PlayerPrefs.GetString("Level_Practice Mountain");
		string level1Data = PlayerPrefs.GetString("Level_Short Cut");
		string level3Data = PlayerPrefs.GetString("Level_The Terraces");
		string level2Data = PlayerPrefs.GetString("Level_Speed Demon");
		string level5Data = PlayerPrefs.GetString("Level_Snake River");
		Debug.Log("Loaded Level: " + level4Data);
		Debug.Log("Loaded Level: " + level1Data);
		Debug.Log("Loaded Level: " + level3Data);
		Debug.Log("Loaded Level: " + level2Data);
		Debug.Log("Loaded Level: " + level5Data);
		
		// Level 4
		if(level4Data == null || level4Data.Length == 0){
			// GetString returns an empty string for a missing key, so this branch runs only when
			// nothing is stored. Stored data wins over these defaults, so changing the values here
			// affects only players with no saved entry.
			level4 = new LevelData("Level4", "Practice Mountain", false, 140);
			level4.freeStyleCourse = new CourseData(
				0,
				"FreeFly",
				false,
				string.Empty,
				string.Empty,
				0,
				0
			);
			level4.easyCourse = new CourseData(
				8,
				"1",
				false,
				string.Empty,
				string.Empty,
				0,
				0
			);
			level4.mediumCourse = new CourseData(
				13,
				"2",
				true,
				"Level4",
				"1",
				200000,
				5
			);
			level4.hardCourse = new CourseData(
				15,
				"3",
				true,
				"Level4",
				"2",
				400000,
				10
			);
			PlayerPrefs.SetString("Level_" + level4.friendlyName, level4.Serialized());
		}else{
			// Parsing restores whatever lock states Unlock saved for this level.
			level4 = new LevelData(level4Data);
		}
		
		// Level 1
		if(level1Data == null || level1Data.Length == 0){
			// Only a freestyle course is set, so this level serializes with a single course
			// segment.
			level1 = new LevelData("Level1", "Short Cut", false, 140);
			level1.freeStyleCourse = new CourseData(
				0,
				"FreeFly",
				true,
				"Level4",
				"FreeFly",
				180000,
				0
			);
			PlayerPrefs.SetString("Level_" + level1.friendlyName, level1.Serialized());
		}else{
			level1 = new LevelData(level1Data);
		}
		
		
		// Level 3
		if(level3Data == null || level3Data.Length == 0){
			level3 = new LevelData("Level3", "The Terraces", false, 160);
			level3.freeStyleCourse = new CourseData(
				0,
				"FreeFly",
				true,
				"Level1",
				"FreeFly",
				800000,
				0
			);
			level3.easyCourse = new CourseData(
				10,
				"1",
				true,
				"Level3",
				"FreeFly",
				400000,
				0
			);
			level3.mediumCourse = new CourseData(
				13,
				"2",
				true,
				"Level3",
				"1",
				370000,
				8
			);
			level3.hardCourse = new CourseData(
				21,
				"3",
				true,
				"Level3",
				"2",
				680000,
				11
			);
			PlayerPrefs.SetString("Level_" + level3.friendlyName, level3.Serialized());
		}else{
			level3 = new LevelData(level3Data);
		}
		
		
		// Level 2
		if(level2Data == null || level2Data.Length == 0){
			level2 = new LevelData("Level2", "Speed Demon", false, 120);
			level2.freeStyleCourse = new CourseData(
				0,
				"FreeFly",
				true,
				"Level3",
				"2",
				400000,
				9
			);
			level2.easyCourse = new CourseData(
				8,
				"1",
				true,
				"Level2",
				"FreeFly",
				600000,
				0
			);
			level2.mediumCourse = new CourseData(
				9,
				"2",
				true,
				"Level2",
				"1",
				500000,
				7
			);
			level2.hardCourse = new CourseData(
				14,
				"3",
				true,
				"Level2",
				"2",
				450000,
				9
			);
			PlayerPrefs.SetString("Level_" + level2.friendlyName, level2.Serialized());
		}else{
			level2 = new LevelData(level2Data);
		}
		
		
		// Level 5
		if(level5Data == null || level5Data.Length == 0){
			level5 = new LevelData("Level5", "Snake River", false, 120);
			level5.freeStyleCourse = new CourseData(
				0,
				"FreeFly",
				true,
				"Level2",
				"2",
				450000,
				9
			);
			level5.easyCourse = new CourseData(
				9,
				"1",
				true,
				"Level5",
				"FreeFly",
				1000000,
				0
			);
			level5.mediumCourse = new CourseData(
				10,
				"2",
				true,
				"Level5",
				"1",
				700000,
				9
			);
			level5.hardCourse = new CourseData(
				15,
				"3",
				true,
				"Level5",
				"2",
				600000,
				10
			);
			PlayerPrefs.SetString("Level_" + level5.friendlyName, level5.Serialized());
		}else{
			level5 = new LevelData(level5Data);
		}
		
		// Order is Practice Mountain, Short Cut, The Terraces, Speed Demon, Snake River. NextLevel
		// compares its 1-based index with this length, and GetLevel and Unlock iterate in this
		// order.
		LevelData[] levels = new LevelData[5];
		levels[0] = level4;
		levels[1] = level1;
		levels[2] = level3;
		levels[3] = level2;
		levels[4] = level5;
		Debug.Log("Got levels");
		return levels;
	}
	
}
