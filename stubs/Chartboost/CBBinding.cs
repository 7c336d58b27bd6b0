// Stand-in for the Chartboost ad service's binding, an ad service: it shows no ads. It remembers which
// locations were asked to cache, from one init to the next; no impression is ever on screen.
using System.Collections.Generic;

namespace Chartboost {
	public class CBBinding {
		static List<string> cached = new List<string>();
		// Stand-in only: an ad on screen. No ad shows, so only a test sets it.
		public static bool impressionVisible;

		public static void init() {
			cached.Clear();
		}

		public static void cacheInterstitial(string location) {
			cached.Add(location);
		}

		public static bool hasCachedInterstitial(string location) {
			return cached.Contains(location);
		}

		public static bool isImpressionVisible() {
			return impressionVisible;
		}
	}
}
