// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): each placement is ready once initialized unless noFill holds it; an ad that is ready plays to the end, any other fails.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static HashSet<string> noFill = new HashSet<string> ();
		static bool initialized;

		public static bool isSupported => true;

		public static void Initialize (string gameId, bool testMode) {
			initialized = true;
		}

		public static bool IsReady (string placementId = "video") {
			return initialized && !noFill.Contains (placementId);
		}

		public static void Show (string placementId, ShowOptions options) {
			var result = IsReady (placementId) ? ShowResult.Finished : ShowResult.Failed;
			Player.Later (() => options.resultCallback?.Invoke (result));
		}
	}
}
