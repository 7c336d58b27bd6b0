// The start: plays one course from the menu to the finish and back. It does the engine's part (builds
// each scene that the game asks for, runs the frames, taps and clicks) and prints what the screens show.
using System;
using UnityEngine;

public static class Program {
	// Ten simulated minutes.
	const int MaxFrames = 30000;

	public static int Main(string[] args) {
		string course = args.Length > 0 ? args[0] : "Level4_1";
		Show("Menu");
		PrintMenu();
		LevelSelect pick = FindCourse(course);
		if (pick == null) {
			Console.WriteLine("No course " + course);
			return 1;
		}
		Console.WriteLine("> " + course);
		pick.gameObject.SendMessage("OnClick");
		if (Application.loadedLevelName == "Menu") {
			Console.WriteLine(GameObject.Find("Tooltip").GetComponent<UILabel>().text);
			return 0;
		}

		Show(Application.loadedLevelName);
		Console.WriteLine(GameObject.Find("GameModeText").GetComponent<UILabel>().text);
		Console.WriteLine("> tap");
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);

		Show(Application.loadedLevelName);
		Fly();
		Show(Application.loadedLevelName);
		PrintMenu();
		return 0;
	}

	// Ends the scene, builds the one asked for and runs its first frame.
	static void Show(string sceneName) {
		Engine.Clear();
		Application.loadedLevelName = sceneName;
		Console.WriteLine("== " + sceneName);
		Scenes.Build(sceneName);
		Engine.Step();
	}

	// Flies with no input until the game asks for another scene: the HUD once a simulated second, and
	// each text pop as it appears.
	static void Fly() {
		int pops = 0;
		for (int frame = 1; frame <= MaxFrames && Application.loadedLevelName == "Game"; frame++) {
			Engine.Step();
			GameObject pop = GameObject.Find("PopText" + (pops + 1));
			while (pop != null) {
				Console.WriteLine("   " + pop.guiText.text);
				pops++;
				pop = GameObject.Find("PopText" + (pops + 1));
			}
			if (frame % 50 == 0) {
				Console.WriteLine(Hud("TextFlightTime") + "  " + Hud("TextSpeed") + "  " + Hud("TextProximity") + "  score " + Hud("TextScore") + "  " + Hud("TextGates"));
			}
		}
	}

	static string Hud(string name) {
		return GameObject.Find(name).guiText.text;
	}

	// Each level's title, then each course's score (or "Locked!" or "No Score") and gates.
	static void PrintMenu() {
		foreach (GameObject level in LevelSelectView.Instance.levelSelects) {
			Console.WriteLine(Label(level.transform, "Title").text);
			foreach (string row in Scenes.CourseRows) {
				Transform course = level.transform.FindChild(row);
				if (Label(course, "Title").alpha == 0) {
					continue;
				}
				UILabel gates = Label(course, "Gates");
				Console.WriteLine("  " + row + ": " + Label(course, "Score").text + (gates.alpha > 0 ? "  gates " + gates.text : string.Empty));
			}
		}
	}

	static UILabel Label(Transform parent, string name) {
		return parent.FindChild(name).GetComponent<UILabel>();
	}

	static LevelSelect FindCourse(string levelName) {
		foreach (GameObject level in LevelSelectView.Instance.levelSelects) {
			foreach (string row in Scenes.CourseRows) {
				LevelSelect course = level.transform.FindChild(row).GetComponent<LevelSelect>();
				if (course.levelName == levelName) {
					return course;
				}
			}
		}
		return null;
	}
}
