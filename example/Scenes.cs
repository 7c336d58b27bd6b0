// The engine's part: the scenes that GameInformation loads ("Menu", "Calibration" and "Game") and their
// assets, built in code with the objects, names and components that the game's scripts look for.
using System;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// The child names of each level row, in menu order; MenuScene names the template's rows with
	/// them and Program walks the rows through this array.
	/// </summary>
	public static string[] CourseRows = { "Freestyle", "Easy", "Medium", "Hard" };

	// The glide path that a flight with no input follows from the start, and the layout along it.
	const float StartHeight = 1000;
	/// <summary>
	/// The gap between the glide path and the top of the ground beneath it, taken where the path is
	/// lowest over each box.
	/// </summary>
	const float GroundBelowPath = 25;
	/// <summary>
	/// Length of each ground box along z and the stride between boxes, so the boxes meet end to
	/// end.
	/// </summary>
	const float StepLength = 50;
	/// <summary>
	/// Gates are spread from CourseStart over CourseLength, so the last gate sits before z 1650,
	/// and the finish at FinishAt lies beyond every course.
	/// </summary>
	const float CourseStart = 150;
	const float CourseLength = 1500;
	const float FinishAt = 1800;

	/// <summary>
	/// Any name other than Menu or Calibration builds the flight scene.
	/// </summary>
	public static void Build(string sceneName) {
		if (sceneName == "Menu") {
			MenuScene();
		} else if (sceneName == "Calibration") {
			CalibrationScene();
		} else {
			GameScene();
		}
	}

	public static void MenuScene() {
		// Every scene builder calls Assets first; Resources.Add replaces an entry of the same
		// name, so each build registers fresh assets.
		Assets();
		new GameObject("View Camera").AddComponent<Camera>();
		new GameObject("LevelView").tag = "LevelView";
		// The tooltip needs both components: UITooltip.ShowText writes into the UILabel on its own
		// object, and Program prints that label when a chosen course leaves the menu loaded.
		GameObject tooltip = new GameObject("Tooltip");
		tooltip.AddComponent<UILabel>();
		tooltip.AddComponent<UITooltip>();

		LevelSelectView view = new GameObject("LevelSelectView").AddComponent<LevelSelectView>();
		Transform root = view.transform;
		view.homeWindow = Make("HomeWindow", root);
		view.levelWindow = Make("LevelWindow", root);
		view.footerWindow = Make("FooterWindow", root);
		view.leaderBoardWindow = Make("LeaderBoardWindow", root);
		view.settingsWindow = Make("SettingsWindow", root);
		view.suitsWindow = Make("SuitsWindow", root);
		view.body = Make("Body", root);
		view.bodyHome = Make("BodyHome", root);
		// Both button sets hang under the settings window, each returned as low, medium, high.
		view.qualityButtons = SettingButtons("Quality", view.settingsWindow.transform);
		view.sensitivityButtons = SettingButtons("Sensitivity", view.settingsWindow.transform);
		view.unlockAllButton = Make("UnlockAllButton", view.homeWindow.transform);
		view.removeAdsButton = Make("RemoveAdsButton", view.homeWindow.transform);
		view.defaultHidden = new GameObject[] { view.leaderBoardWindow, view.settingsWindow, view.suitsWindow };

		// Laid out as LevelSelectView.createLevelSelection reads it.
		GameObject template = new GameObject("LevelSelectTemplate");
		Add<UILabel>("Title", template);
		Add<UITexture>("Background", template);
		foreach (string row in CourseRows) {
			GameObject course = Make(row, template.transform);
			course.AddComponent<LevelSelect>();
			Add<UILabel>("Title", course).text = row;
			Add<UILabel>("Score", course);
			Add<UILabel>("Gates", course);
			Add<UISlicedSprite>("Background", course);
		}
		// Resources.Add takes the template out of the scene, so it is only the asset of that name
		// and the view's field, not a live row.
		Resources.Add("LevelSelectTemplate", template);
		view.levelSelectTemplate = template;
	}

	// Low, medium and high.
	static GameObject[] SettingButtons(string setting, Transform parent) {
		return new GameObject[] {
			Add<UISlicedSprite>(setting + "Low", parent.gameObject).gameObject,
			Add<UISlicedSprite>(setting + "Medium", parent.gameObject).gameObject,
			Add<UISlicedSprite>(setting + "High", parent.gameObject).gameObject
		};
	}

	public static void CalibrationScene() {
		Assets();
		GameObject text = new GameObject("GameModeText");
		text.AddComponent<UILabel>();
		// Calibration gets the label object that Program prints after this scene's first frame.
		new GameObject("Calibration").AddComponent<Calibration>().gameModeText = text;
	}

	public static void GameScene() {
		Assets();
		GameObject camera = new GameObject("Main Camera");
		// Tagged so Camera.main finds this camera; the same object carries SmoothFollow, which
		// trails the player, and the Camera that GlideController holds.
		camera.tag = "MainCamera";
		SmoothFollow follow = camera.AddComponent<SmoothFollow>();

		GameObject player = new GameObject("Player");
		player.AddComponent<Rigidbody>().angularDrag = 2;
		player.AddComponent<BoxCollider>();
		player.AddComponent<AudioSource>();
		GlideController glide = player.AddComponent<GlideController>();
		glide.pitchDamping = 0.1f;
		glide.rollDamping = 0.1f;
		glide.camera = camera.AddComponent<Camera>();
		glide.suitInstance = Make("Suit", player.transform);
		glide.suitInstance.AddComponent<Renderer>();
		follow.target = player.transform;

		glide.pauseButton = new GameObject("PauseButton");
		glide.pauseButton.transform.position = new Vector3(0.95f, 0.9f, 0);
		// GetScreenRect places the rect at 0.95 of the screen width and 0.9 of its height plus the
		// inset, so the 64-pixel square is centred there: on a 1000-wide screen its left edge is
		// at 950 - 32 = 918.
		glide.pauseButton.AddComponent<GUITexture>().pixelInset = new Rect(-32, -32, 64, 64);

		GameObject character = Make("Character", player.transform);
		BodyControl body = character.AddComponent<BodyControl>();
		body.shoulderRight = Make("ShoulderRight", character.transform).transform;
		body.shoulderLeft = Make("ShoulderLeft", character.transform).transform;
		body.hipRight = Make("HipRight", character.transform).transform;
		body.hipLeft = Make("HipLeft", character.transform).transform;
		body.back = Make("Back", character.transform).transform;
		body.kneeRight = Make("KneeRight", character.transform).transform;
		body.kneeLeft = Make("KneeLeft", character.transform).transform;
		body.neck = Make("Neck", character.transform).transform;
		body.head = Make("Head", character.transform).transform;

		// One GUIText per HUD readout, found by name; Program reads five of them every 50 frames.
		foreach (string hud in new string[] { "TextScore", "TextSpeed", "TextFlightTime", "TextProximity", "TextProximityBonusLabel", "TextProximityBonusMultiplier", "TextProximityBonusScore", "TextGates" }) {
			new GameObject(hud).AddComponent<GUIText>();
		}
		new GameObject("Shadow");
		new GameObject("TextPop").AddComponent<TextPop>();
	}

	// The assets that the scripts load by name: the pop text, a texture per suit, and per level a menu
	// background and a terrain.
	public static void Assets() {
		// The prefab leaves the scene when stored, so it is never a live pop itself.
		GameObject pop = new GameObject("TextPopPrefab");
		pop.AddComponent<GUIText>();
		Resources.Add("TextPopPrefab", pop);
		// One texture per suit, named and keyed by the suit's name.
		foreach (SuitData suit in SuitData.GetSuits()) {
			Texture texture = new Texture();
			texture.name = suit.name;
			Resources.Add(suit.name, texture);
		}
		foreach (LevelData level in LevelData.GetLevels()) {
			// Spaces are dropped from the friendly name, so a two-word name gives one word after
			// Background_.
			Resources.Add("Background_" + level.friendlyName.Replace(" ", string.Empty), new Material());
			Resources.Add("Terrain_" + level.terrainName, Terrain(level));
		}
	}

	// One plain layout for every level: ground boxes under the glide path, each course's gates and one
	// precision marker across the path, and the finish beyond the courses.
	static GameObject Terrain(LevelData level) {
		GameObject terrain = new GameObject("Terrain_" + level.terrainName);
		terrain.AddComponent<Terrain>();
		Make("Terrain_" + level.terrainName + "_Start", terrain.transform).transform.position = new Vector3(0, StartHeight, 0);
		// z runs 0, 50, ..., 1950, giving 40 boxes that cover the run to z 2000, 200 past the
		// finish.
		for (float z = 0; z < FinishAt + 200; z += StepLength) {
			BoxCollider ground = Add<BoxCollider>("Ground", terrain);
			ground.gameObject.tag = "Terrain";
			ground.size = new Vector3(400, 20, StepLength);
			// Centred at the path's height at the box's far end minus 35, so the 20-high box tops
			// out 25 below it: for z 0, PathHeight(50) is 989, the centre 954 and the top 964.
			ground.transform.position = new Vector3(0, PathHeight(z + StepLength) - GroundBelowPath - 10, z + StepLength / 2);
		}
		// Course1 to Course3 follow easy, medium and hard; the freestyle course gets no gates
		// here.
		CourseData[] courses = { level.easyCourse, level.mediumCourse, level.hardCourse };
		for (int i = 0; i < courses.Length; i++) {
			GameObject course = Make("Course" + (i + 1), terrain.transform);
			course.tag = "Course";
			// A missing course still gets its Course object and a precision marker, just no gates.
			int gates = courses[i] == null ? 0 : courses[i].gateCount;
			// Math.Max keeps the division off zero. With 5 gates the spacing is 300: gates at 150,
			// 450, 750, 1050 and 1350, the precision marker at 300; with none, spacing is 1500 and
			// the marker sits at 900.
			float spacing = CourseLength / Math.Max(gates, 1);
			for (int gate = 0; gate < gates; gate++) {
				Trigger("Gate", course, CourseStart + gate * spacing, 60);
			}
			Trigger("Precision", course, CourseStart + spacing / 2, 60);
		}
		// The finish is 400 wide like the ground and hangs under the terrain, not under a course.
		Trigger("Finish", terrain, FinishAt, 400);
		return terrain;
	}

	/// <summary>
	/// Each trigger is a child named after its tag, a box across wide and high and 4 deep, centred
	/// on the glide path: the finish at z 1800 sits at height 1000 - 396 = 604.
	/// </summary>
	static void Trigger(string tag, GameObject parent, float z, float across) {
		BoxCollider trigger = Add<BoxCollider>(tag, parent);
		trigger.gameObject.tag = tag;
		trigger.isTrigger = true;
		trigger.size = new Vector3(across, across, 4);
		trigger.transform.position = new Vector3(0, PathHeight(z), z);
	}

	// The height of the glide with no input, measured along the run.
	static float PathHeight(float z) {
		// Falls 0.22 per unit along z: at z 150 the path is at 967, at 1500 at 670.
		return StartHeight - 0.22f * z;
	}

	static GameObject Make(string name, Transform parent) {
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		return made;
	}

	static T Add<T>(string name, GameObject parent) where T : Component {
		return Make(name, parent.transform).AddComponent<T>();
	}
}
