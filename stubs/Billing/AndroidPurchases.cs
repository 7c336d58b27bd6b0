// Stand-in for the Android in-app billing wrapper, a billing service. It answers unpaid: nothing counts as
// bought unless a test records the purchase itself.
using System.Collections.Generic;

public class AndroidPurchases {
	// Test-only: the purchases a test records for itself. No game, start or example code writes it.
	public static List<string> testPurchases = new List<string>();

	public static void Load() {
	}

	public static bool HasPurchased(string productId) {
		return testPurchases.Contains(productId);
	}

	public static void StopInAppBilling() {
	}
}
