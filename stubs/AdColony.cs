// Stand-in for the AdColony SDK: fills every request unless noFill is set; an ad requested with AdOptions grants its reward when shown.
using System;
using UnityEngine;

namespace AdColony {

	public class AdOptions {
		public bool ShowPrePopup;
		public bool ShowPostPopup;
	}

	public class InterstitialAd {
		public string ZoneId;
		internal bool rewarded;
	}

	public static class Ads {
		public static bool noFill;
		public static Action<string[]> OnConfigurationCompleted;
		public static Action<InterstitialAd> OnRequestInterstitial;
		public static Action<InterstitialAd> OnExpiring;
		public static Action<string, bool, string, int> OnRewardGranted;

		public static void Configure (string appId, object appOptions, string[] zoneIds) {
			Player.Later (() => OnConfigurationCompleted?.Invoke (zoneIds));
		}

		public static void RequestInterstitialAd (string zoneId, AdOptions adOptions) {
			if (!noFill)
				Player.Later (() => OnRequestInterstitial?.Invoke (new InterstitialAd { ZoneId = zoneId, rewarded = adOptions != null }));
		}

		public static void ShowAd (InterstitialAd ad) {
			// The real SDK shows a full-screen ad; this stub only logs, then grants any reward a
			// frame later.
			Debug.Log ("AdColony ad shown in zone " + ad.ZoneId);
			if (ad.rewarded)
				Player.Later (() => OnRewardGranted?.Invoke (ad.ZoneId, true, null, 0));
		}
	}
}
