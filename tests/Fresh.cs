using System.Collections.Generic;
using Chartboost;
using UnityEngine;
using Xunit;

// All engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared scene, empty PlayerPrefs, nothing bought or held, and a clock past
// the game's timeouts.
public abstract class Fresh {
	// The text pops seen by Steps, in order.
	protected static List<string> pops = new List<string>();

	protected Fresh() {
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		AndroidPurchases.testPurchases.Clear();
		CBBinding.impressionVisible = false;
		UICamera.inputHasFocus = false;
		Application.loadedLevelName = null;
		Application.quitRequested = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Time.timeScale = 1;
		Input.SetMouseButton(0, false);
		Input.acceleration = Vector3.zero;
		Input.touches = new Touch[0];
		Input.SetAxis("Vertical", 0);
		Input.SetAxis("Horizontal", 0);
		foreach (KeyCode key in new KeyCode[] { KeyCode.Return, KeyCode.Space, KeyCode.LeftShift }) {
			Input.SetKey(key, false);
		}
		Engine.Step();
		while (Time.time < 30) {
			Engine.Step();
		}
		pops.Clear();
	}

	protected static LevelSelectView Menu() {
		Scenes.MenuScene();
		Engine.Step();
		return LevelSelectView.Instance;
	}

	// The menu row of a level ("Practice Mountain" first) and course ("Freestyle", "Easy", "Medium", "Hard").
	protected static Transform Row(LevelSelectView view, int level, string course) {
		return view.levelSelects[level].transform.FindChild(course);
	}

	protected static string Text(Transform parent, string child) {
		return parent.FindChild(child).GetComponent<UILabel>().text;
	}

	// The game scene of a course, as calibration starts it, after its first frame.
	protected static GlideController Fly(string levelName) {
		GameInformation.LoadLevel(levelName);
		GameInformation.StartGame();
		pops.Clear();
		Scenes.GameScene();
		Steps(1);
		return GameObject.Find("Player").GetComponent<GlideController>();
	}

	protected static void Steps(int frames) {
		for (int i = 0; i < frames; i++) {
			Engine.Step();
			GameObject pop = GameObject.Find("PopText" + (pops.Count + 1));
			while (pop != null) {
				pops.Add(pop.guiText.text);
				pop = GameObject.Find("PopText" + (pops.Count + 1));
			}
		}
	}

	protected static SmoothFollow Follow() {
		return GameObject.Find("Main Camera").GetComponent<SmoothFollow>();
	}
}
