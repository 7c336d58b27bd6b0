/*
 * Handles a click on a course entry: an unlocked course loads the level named levelName, while a
 * locked one shows a tooltip describing the course's unlock requirement.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {
	public string levelName;
	public LevelData level;
	public CourseData course;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// not unlocked
		if(course.locked){
			// The "0,0" format inserts group separators, e.g. 200000 becomes "200,000".
			string tooltip = "Must score at least " + course.unlockedScore.ToString("0,0") + " points ";
			string courseName = "Freestyle";
			// unlockedByLevel holds a terrain name such as "Level4"; GetLevel returns null if no
			// level matches.
			LevelData unlockedByLevel = LevelData.GetLevel(course.unlockedByLevel);
			CourseData unlockedByCourse = null;
			// Codes "FreeFly", "1", "2" and "3" select the prerequisite level's four course slots.
			// Any other code keeps the name "Freestyle" and leaves the course null.
			switch(course.unlockedByCourse){
				case "FreeFly":
					courseName = "Freestyle";
					unlockedByCourse = unlockedByLevel.freeStyleCourse;
					break;
				case "1":
					courseName = "Easy";
					unlockedByCourse = unlockedByLevel.easyCourse;
					break;
				case "2":
					courseName = "Medium";
					unlockedByCourse = unlockedByLevel.mediumCourse;
					break;
				case "3":
					courseName = "Hard";
					unlockedByCourse = unlockedByLevel.hardCourse;
					break;
			}
			
			// The gate total shown is the prerequisite course's gateCount, not this course's.
			if(course.unlockedGates > 0){
				tooltip += "and hit " + course.unlockedGates + " out of " + unlockedByCourse.gateCount + " gates ";
			}
			tooltip += "on " + unlockedByLevel.friendlyName + " " + courseName + " to unlock!";
			UITooltip.ShowText(tooltip);
		}else{
			// unlocked
			GameInformation.LoadLevel(levelName);	
		}
	}
	
}
