/*
 * Defines the six wingsuits and stores each one's lock flag in PlayerPrefs under
 * "Suit_<name>_Locked". GetSuits rebuilds the fixed list on every call, so the instances carry no
 * saved state. Lock state is read and written only through IsLocked, Lock and Unlock.
 */
using UnityEngine;

public class SuitData{
	public static string defaultSuitName = "black_red_yellow";
	public string name = string.Empty;
	public int maxSpeed = 115;
	public bool locked;
	/// <summary>
	/// A LevelData terrain name such as "Level3"; Unlock.CourseComplete frees the suit when a
	/// course on that level unlocks.
	/// </summary>
	public string unlockedWithLevel;
	public bool defaultLocked;
	
	public SuitData(string name, int maxSpeed, bool defaultLocked, string unlockedWithLevel){
		this.name = name;
		this.maxSpeed = maxSpeed;
		this.unlockedWithLevel = unlockedWithLevel;
		this.defaultLocked = defaultLocked;
	}
	
	/// <summary>
	/// Array order sets the browsing order in NextSuit.
	/// </summary>
	public static SuitData[] GetSuits(){
		SuitData[] suits = new SuitData[6];
		suits[0] = new SuitData ("black_red_yellow", 115, false, string.Empty);
		suits[1] = new SuitData ("black_white", 130, true, "Level3");	
		suits[2] = new SuitData ("black_pink_purple", 130, true, "Level3");
		suits[3] = new SuitData ("black_red_modified", 140, true, "Level2");
		suits[4] = new SuitData ("wingsuit_dDo_d", 160, true, "Level4");
		suits[5] = new SuitData ("camouflage", 200, true, "Level5");
		return suits;
	}
	
	public static bool IsLocked(string suitName){
		SuitData defaultSuit = null;
		foreach(SuitData suit in GetSuits()){
			if(suitName == suit.name){
				defaultSuit = suit;
				break;	
			}	
		}
		// With nothing stored, defaultLocked.ToString() gives "True" or "False". bool.Parse reads
		// that case-insensitively, as it does the "true"/"false" written by Lock and Unlock.
		bool isLocked = bool.Parse(PlayerPrefs.GetString("Suit_" + suitName + "_Locked", defaultSuit.defaultLocked.ToString()));
		return isLocked;
	}
	
	public static void Lock(string suitName){
		PlayerPrefs.SetString("Suit_" + suitName + "_Locked", "true");
	}
	
	public static void Unlock(string suitName){
		PlayerPrefs.SetString("Suit_" + suitName + "_Locked", "false");	
	}
	
	public static SuitData GetDefault(){
		return GetByName(defaultSuitName);
	}
	
	public static SuitData GetByName(string name){
		foreach(SuitData suit in SuitData.GetSuits()){	
			if(suit.name == name){
				return suit;
			}
		}
		// Null when no suit has that name.
		return null;
	}
}
