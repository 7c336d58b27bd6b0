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
	}
}
