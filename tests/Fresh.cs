using UnityEngine;
using Xunit;

// All engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared scene, empty PlayerPrefs and nothing bought.
public abstract class Fresh {
	protected Fresh() {
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		AndroidPurchases.testPurchases.Clear();
		Application.loadedLevelName = null;
		Input.SetMouseButton(0, false);
		Input.acceleration = Vector3.zero;
		Engine.Step();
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
		Scenes.GameScene();
		Engine.Step();
		return GameObject.Find("Player").GetComponent<GlideController>();
	}

	protected static void Steps(int frames) {
		for (int i = 0; i < frames; i++) {
			Engine.Step();
		}
	}
}
