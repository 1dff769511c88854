// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): ready once initialized unless noFill is set; every ad plays to the end.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool noFill;
		static bool initialized;

		public static bool isSupported => true;

		public static void Initialize (string gameId, bool testMode) {
			initialized = true;
		}

		public static bool IsReady () {
			return initialized && !noFill;
		}

		public static void Show (string placementId, ShowOptions options) {
			Player.Later (() => options.resultCallback?.Invoke (ShowResult.Finished));
		}
	}
}
