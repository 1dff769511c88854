// Stand-in for the AppLovin SDK: ready after InitializeSdk and a load unless noFill is set; events go by SendMessage to the listener's object.
using UnityEngine;

public static class AppLovin {
	public static bool noFill;
	static bool initialized, interstitial, rewarded, banner;
	static string listener;

	/// <summary>
	/// The key is ignored here, unlike the real SDK.
	/// </summary>
	public static void SetSdkKey (string key) {
	}

	public static void InitializeSdk () {
		initialized = true;
	}

	public static void SetUnityAdListener (string gameObjectName) {
		listener = gameObjectName;
	}

	public static void SetRewardedVideoUsername (string username) {
	}

	public static void PreloadInterstitial (string placement = null) {
		interstitial = initialized && !noFill;
	}

	public static bool HasPreloadedInterstitial () {
		return interstitial;
	}

	public static void ShowInterstitial () {
		interstitial = false;
		Debug.Log ("AppLovin interstitial shown");
	}

	public static void LoadRewardedInterstitial (string zoneId = null) {
		rewarded = initialized && !noFill;
	}

	public static bool IsIncentInterstitialReady () {
		return rewarded;
	}

	/// <summary>
	/// No video plays here: the approval and hidden events just follow one frame later.
	/// </summary>
	public static void ShowRewardedInterstitial () {
		rewarded = false;
		Send ("REWARDAPPROVEDINFO");
		Send ("HIDDENREWARDED");
	}

	static void Send (string ev) {
		Player.Later (() => GameObject.Find (listener).SendMessage ("onAppLovinEventReceived", ev));
	}

	public static void ShowAd (float x, float y) {
		banner = true;
		Debug.Log ("AppLovin banner shown at the " + (y == -40000F ? "top" : "bottom"));
	}

	public static void HideAd () {
		if (banner)
			Debug.Log ("AppLovin banner hidden");
		banner = false;
	}
}
