using UnityEngine;

/// <summary>
/// The current run, the scoring rules and the saved bests, shared by every scene.
/// </summary>
public class GameInformation {
	public static string NO_ADS_ID = "noads";
	public static string UNLOCK_ALL_ID = "unlockall";
	
	// current run
	public static string currentLevelName;
	public static string currentCourseName;
	public static LevelData currentLevel;
	public static CourseData currentCourse;
	public static float pitchOffset;
	public static float rollOffset;
	public static bool isPaused;
	public static float totalTimeOfFlight;
	public static int baseScore;
	public static int gateBonusCount;
	static int proximityScore;
	
	// scoring settings
	public static int terminalVelocityBonus = 2500;
	public static int rollBonus = 5000;
	public static int closeCallBonus = 1000;
	public static int gateBonus = 10000;
	public static int precisionBonus = 5000;
	public static int proximityBonus = 10;
	public static float proximityBonusExtraModifier = 10f;
	public static int goodBonusCount = 2;
	public static int greatBonusCount = 4;
	public static int expertBonusCount = 6;
	public static int eliteBonusCount = 8;
	public static int goodBonusPoints = 5000;
	public static int greatBonusPoints = 10000;
	public static int expertBonusPoints = 20000;
	public static int eliteBonusPoints = 40000;
	
	/// <summary>
	/// levelName is the terrain and the course joined at the last '_', e.g. "Level4_1".
	/// </summary>
	public static void LoadLevel(string levelName){
		int split = levelName.LastIndexOf('_');
		currentLevelName = levelName.Substring(0, split);
		currentCourseName = levelName.Substring(split + 1);
		currentLevel = LevelData.GetLevel(currentLevelName);
		currentCourse = GetCourse(currentLevel, currentCourseName);
		Application.LoadLevel("Calibration");
	}
	
	public static void StartGame(){
		baseScore = 0;
		proximityScore = 0;
		gateBonusCount = 0;
		totalTimeOfFlight = 0;
		isPaused = false;
		// Pops of the last flight belong to the scene that is gone.
		TextPop.Reset();
		Application.LoadLevel("Game");
	}
	
	/// <summary>
	/// Called every physics step; anything within 100 scores more the closer and faster the flight.
	/// </summary>
	public static void CalculateScore(float proximity, float speed){
		if(proximity < 100){
			proximityScore += Mathf.RoundToInt(speed * (1 - proximity / 100));
		}
	}
	
	public static int GetScore(){
		return baseScore + proximityScore;
	}
	
	public static void DidTrick(){
		baseScore += rollBonus;
	}
	
	public static void HitGate(Collider gate){
		gateBonusCount++;
		baseScore += gateBonus;
	}
	
	public static void HitPrecision(Collider marker){
		baseScore += precisionBonus;
	}
	
	/// <summary>
	/// A finished course keeps its best score and gates and unlocks what they earn; a crash saves nothing.
	/// </summary>
	public static void EndGame(bool finished){
		if(finished){
			int score = GetScore();
			if(score > currentCourse.bestScore){
				currentCourse.bestScore = score;
			}
			if(gateBonusCount > currentCourse.bestGateCount){
				currentCourse.bestGateCount = gateBonusCount;
			}
			// Saved first: CourseComplete reloads the levels from PlayerPrefs.
			currentLevel.Save();
			string[] unlocked = Unlock.CourseComplete(currentLevel, currentCourse, score, gateBonusCount);
			Debug.Log("Unlocked: " + unlocked[0] + " " + unlocked[1]);
		}
		Application.LoadLevel("Menu");
	}
	
	public static SuitData GetSuit(){
		SuitData suit = SuitData.GetByName(PlayerPrefs.GetString("CurrentSuit"));
		if(suit == null){
			suit = SuitData.GetDefault();
		}
		return suit;
	}
	
	// Low 1, medium 2, high 3
	public static int GetControlSensitivity(){
		return PlayerPrefs.GetInt("ControlSensitivity", 2);
	}
	
	public static int GetGraphicsQuality(){
		return PlayerPrefs.GetInt("GraphicsQuality", 2);
	}
	
	public static int GetHighScore(string terrainName, string courseName){
		return GetCourse(LevelData.GetLevel(terrainName), courseName).bestScore;
	}
	
	public static int GetGatesHit(string terrainName, string courseName){
		return GetCourse(LevelData.GetLevel(terrainName), courseName).bestGateCount;
	}
	
	/// <summary>
	/// Course names are "FreeFly", "1", "2" and "3", for freestyle, easy, medium and hard.
	/// </summary>
	static CourseData GetCourse(LevelData level, string courseName){
		switch(courseName){
			case "FreeFly":
				return level.freeStyleCourse;
			case "1":
				return level.easyCourse;
			case "2":
				return level.mediumCourse;
			case "3":
				return level.hardCourse;
		}
		return null;
	}
}
