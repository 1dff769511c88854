// Stand-in for the Google Mobile Ads plug-in and its AdMob_Manager script: interstitials fill unless noFill is set;
// the banner fails to load (no network), so Start hands its place to AdsManager.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Top, Bottom }
}

public class AdMob_Manager : MonoBehaviour {
	public static AdMob_Manager Instance;
	public bool BannerIsVisible;
	public bool IntIsReady;
	public bool noFill;

	void Awake () {
		Instance = this;
	}

	void Start () {
		AdsManager.Instance.FailedAdmobBannerReplace (AdPosition.Bottom);
	}

	public void LoadInterstitial (bool a, bool b) {
		IntIsReady = !noFill;
	}

	public void ShowInterstitial (bool a) {
		IntIsReady = false;
		Debug.Log ("AdMob interstitial shown");
	}
}
