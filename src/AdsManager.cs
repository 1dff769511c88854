/*
 * Sets up Unity Ads and, on Android only, AdColony and AppLovin, then shows an ad from whichever
 * network reports one ready. Readiness checks walk the AdSource or AdRewarded enum in declaration
 * order, so earlier members take priority, and some checks start a load as a side effect. AdColony
 * ads arrive by callback and are cached in _ad and _adReward, which are cleared when shown and
 * then requested again. A completed rewarded video credits rewardPerVideo through
 * GameManager.ShowResult, whether it is reported by the Unity Ads result callback, the AdColony
 * reward callback or an AppLovin event string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AdColony;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

	public GameObject videoOfferBtn;
	public Text videoOfferBtnTxt;

	/// <summary>
	/// Assigned in Awake, so it is null until this component has woken; GameManager reaches ads
	/// through it.
	/// </summary>
	public static AdsManager Instance;

	//unity
	private string gameId = "UNITY_ADS_GAME_ID";
	/// <summary>
	/// Used for both the rewarded Unity readiness check and the rewarded Show, while the Unity
	/// interstitial path shows the fixed "video" placement.
	/// </summary>
	public string placementId = "rewardedVideo";

	/// <summary>
	/// Cached AdColony ads, filled by OnRequestInterstitial and matched by zone; null means
	/// AdColony has nothing ready for that kind.
	/// </summary>
	private InterstitialAd _ad;
	private InterstitialAd _adReward;

	private int rewardPerVideo = 55;


	/// <summary>
	/// Index 0 is the interstitial zone and index 1 the rewarded zone, and every callback routes
	/// ads by these indices, so the order matters.
	/// </summary>
	private string[] zoneIds = new string[] { "ADCOLONY_ZONE_ID_INTERSTITIAL", "ADCOLONY_ZONE_ID_REWARDED" };
	private string adColonyAppId =  "ADCOLONY_APP_ID";


	private string SDK_KEY = "APPLOVIN_SDK_KEY";

	void Awake () {
		Instance = this;
		// Stays hidden until CheckForReward finds a ready rewarded ad.
		videoOfferBtn.SetActive(false);
		//UNITY
		if (Advertisement.isSupported) {
			Advertisement.Initialize (gameId, true);
		}

		// On other platforms the AdColony callbacks are never registered, so _ad and _adReward
		// stay null and AdColony never reports ready.
		if (Application.platform == RuntimePlatform.Android) {
			//ADCOLONY
			Ads.Configure(adColonyAppId, null, zoneIds);
			// The OnConfigurationCompleted handler registered here issues the first AdColony
			// requests for both zones.
			RegisterForAdsCallbacks();

			//APPLOVIN
			AppLovin.SetSdkKey(SDK_KEY);
			AppLovin.InitializeSdk();
			// The listener is registered by this GameObject's name; the event strings are handled
			// in onAppLovinEventReceived.
			AppLovin.SetUnityAdListener(gameObject.name);
			AppLovin.SetRewardedVideoUsername("user666");

			AppLovin.PreloadInterstitial(null);
			AppLovin.LoadRewardedInterstitial(null);
		}


		// With 55 this shows "+55".
		videoOfferBtnTxt.text = "+"+rewardPerVideo.ToString();

		StartCoroutine (CheckForReward ());

		StartCoroutine(CheckForAdmobBaner());
	}

	/// <summary>
	/// Polls once a second and hides the AppLovin banner, which FailedAdmobBannerReplace may have
	/// shown, whenever the AdMob banner is visible.
	/// </summary>
	IEnumerator CheckForAdmobBaner(){
		yield return new WaitForEndOfFrame ();
		while(true){
			if (AdMob_Manager. Instance.BannerIsVisible) {
				Debug.Log ("Stopped AppLovin banner");
				AppLovin.HideAd ();
			}
			yield return new WaitForSeconds (1f);
		}
	}

	/// <summary>
	/// Polls every 2 seconds and calls SetActive only when the state changes. isReward may also
	/// start an AppLovin rewarded load.
	/// </summary>
	IEnumerator CheckForReward(){
		yield return new WaitForEndOfFrame ();
		while (true) {
			if (isReward ()) {
				if (!videoOfferBtn.activeSelf) {
					videoOfferBtn.SetActive (true);
				}
			} else {
				if (videoOfferBtn.activeSelf) {
					videoOfferBtn.SetActive (false);
				}
			}
			yield return new WaitForSeconds (2f);
		}
	}

	void RequestAd() {
		Ads.RequestInterstitialAd(zoneIds[0], null);
	}

	/// <summary>
	/// The rewarded request turns off AdColony's pre- and post-popups.
	/// </summary>
	void RequestAdReward() {
		AdOptions options = new AdOptions();
		options.ShowPrePopup = false;
		options.ShowPostPopup = false;

		Ads.RequestInterstitialAd(zoneIds[1], options);
	}

	void RegisterForAdsCallbacks() {
		// Ad Availability Callbacks
		Ads.OnConfigurationCompleted +=(zones) =>{
			RequestAd();

			RequestAdReward();

		};

		// Ads from zones other than the two in zoneIds are ignored.
		Ads.OnRequestInterstitial += (ad) =>
		{
			// Save a reference to the ad so it can be manually presented later.
			if(ad.ZoneId == zoneIds[0])
				_ad = ad;
			else if(ad.ZoneId == zoneIds[1])
				_adReward = ad;

		};

		Ads.OnExpiring += (ad) =>
		{
			// Request a new ad if ad is expiring.
			if(ad.ZoneId == zoneIds[0])
				RequestAd();
			else if(ad.ZoneId == zoneIds[1])
				RequestAdReward();

		};

		// Video Reward Callbacks
		Ads.OnRewardGranted += (zoneId, success, name, amount) =>
		{
			// Success maps to Finished, which pays rewardPerVideo; failure maps to Skipped, which
			// pays nothing. The zone's own name and amount are not used.
			if(success) {
				AdCallbackhandler(ShowResult.Finished);
			} else {
				AdCallbackhandler(ShowResult.Skipped);
			}
		};
	}


	void Update () {
		
	}



	/// <summary>
	/// Tries Unity, then AdColony, then AppLovin and shows the first one that is ready; does
	/// nothing if none is ready.
	/// </summary>
	public void PlayVideoOffer()
	{
		foreach (AdRewarded adType in Enum.GetValues(typeof(AdRewarded)))
		{
			if (isRewardedReady(adType))
			{
				ShowRewardVideoByType(adType);
				return;
			}
		}
	}

	/// <summary>
	/// The check can start AdMob or AppLovin loads as a side effect.
	/// </summary>
	public bool isAdAvailable()
	{
		foreach (AdSource adType in Enum.GetValues(typeof(AdSource)))
		{
			if (isAdReady(adType))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Priority is AdMob, AppLovin, Unity, then AdColony, following AdSource order.
	/// </summary>
	public void ShowInterstitial()
	{
		foreach (AdSource adType in Enum.GetValues(typeof(AdSource)))
		{
			if (isAdReady(adType))
			{
				ShowAd(adType);
				return;
			}
		}
	}


	/// <summary>
	/// Only Finished pays. Passing 55 to ShowResult adds satoshi, because only -1 grants a spin.
	/// </summary>
	void AdCallbackhandler(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			GameManager.Instance.ShowResult(rewardPerVideo);
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}

	void ShowAd(AdSource adType)
	{
		switch (adType)
		{
		case AdSource.Admob:
			AdMob_Manager.Instance.ShowInterstitial(false);
			break;
		case AdSource.AppLovinInterstitial:
			if (AppLovin.HasPreloadedInterstitial())
			{
				AppLovin.ShowInterstitial ();
			}
			break;
		case AdSource.UNITY:
			ShowOptions options = new ShowOptions();
			Advertisement.Show("video", options);
			break;
		case AdSource.AdColony:
			// The cached ad is shown once, dropped, and replaced by a new request, so the next ad
			// arrives later through OnRequestInterstitial.
			if (_ad != null)
			{
				Ads.ShowAd(_ad);
			}
			_ad = null;

			RequestAd();
			break;
		}
	}

	bool isAdReady(AdSource adType)
	{
		var result = false;

		switch (adType)
		{
		case AdSource.Admob:
			// The result is read right after the load call, so it is true only if the ad is
			// available at that point.
			if (!AdMob_Manager.Instance.IntIsReady)
			{
				AdMob_Manager.Instance.LoadInterstitial(false, false);
			}
			result = AdMob_Manager.Instance.IntIsReady;
			break;
		case AdSource.AppLovinInterstitial:
			if (!AppLovin.HasPreloadedInterstitial())
			{
				AppLovin.PreloadInterstitial();
			}
			result = AppLovin.HasPreloadedInterstitial();
			break;
		case AdSource.UNITY:
			result = Advertisement.IsReady();
			break;
		case AdSource.AdColony:
			result = _ad != null;
			break;
		default:
			result = false;
			break;
		}

		return result;
	}


	/// <summary>
	/// Only the Unity path wires AdCallbackhandler here. AdColony rewards come through
	/// OnRewardGranted and AppLovin rewards through onAppLovinEventReceived.
	/// </summary>
	void ShowRewardVideoByType(AdRewarded adType)
	{
		switch (adType)
		{
		case AdRewarded.Unity:
			ShowOptions options = new ShowOptions();
			options.resultCallback = AdCallbackhandler;
			Advertisement.Show(placementId, options);
			break;
		case AdRewarded.AdColony:
			if (_adReward != null)
			{
				Ads.ShowAd(_adReward);
			}
			_adReward = null;

			RequestAdReward();
			break;
		case AdRewarded.AppLovin:
			if (AppLovin.IsIncentInterstitialReady())
			{
				AppLovin.ShowRewardedInterstitial();
			}
			break;
		}
	}

	/// <summary>
	/// Uses the same order and checks as PlayVideoOffer, so the offer button is visible exactly
	/// when a poll finds something PlayVideoOffer could show.
	/// </summary>
	bool isReward()
	{
		foreach (AdRewarded adType in Enum.GetValues(typeof(AdRewarded)))
		{
			if (isRewardedReady(adType))
			{
				return true;
			}
		}

		return false;
	}

	bool isRewardedReady(AdRewarded adType)
	{
		var result = false;

		switch (adType)
		{
		case AdRewarded.Unity:
			result = Advertisement.IsReady(placementId);
			break;
		case AdRewarded.AdColony:
			result = _adReward != null;
			break;
		case AdRewarded.AppLovin:
			if (!AppLovin.IsIncentInterstitialReady())
			{
				AppLovin.LoadRewardedInterstitial();
			}
			result = AppLovin.IsIncentInterstitialReady();
			break;
		default:
			result = false;
			break;
		}

		return result;
	}

	#region interface

	// sets ad position between Applving and Admob ad
	public void FailedAdmobBannerReplace(GoogleMobileAds.Api.AdPosition pos)
	{
		// Top gets -40000F as the second argument and every other position gets -50000F; both
		// values are passed to AppLovin.ShowAd unchanged.
		switch (pos)
		{
		case GoogleMobileAds.Api.AdPosition.Top:
			AppLovin.ShowAd(-10000F, -40000F);
			break;
		default:
			AppLovin.ShowAd(-10000F, -50000F);
			break;
		}
	}

	/// <summary>
	/// Matches with Contains in branch order, so the first substring found decides the branch. Only
	/// REWARDAPPROVEDINFO pays, and HIDDENREWARDED preloads the next rewarded ad.
	/// </summary>
	void onAppLovinEventReceived(string ev)
	{
		if (ev.Contains("REWARDAPPROVEDINFO"))
		{
			AdCallbackhandler(ShowResult.Finished);
		}
		else if (ev.Contains("LOADEDREWARDED"))
		{
		}
		else if (ev.Contains("LOADREWARDEDFAILED"))
		{
		}
		else if (ev.Contains("HIDDENREWARDED"))
		{
			// The rewarded video ad view was hidden. Preload the next ad.
			AppLovin.LoadRewardedInterstitial();
		}
		else if (ev.Contains("LOADBANNERFAILED"))
		{
		}
	}
	#endregion



	/// <summary>
	/// Declaration order is the priority order for rewarded videos.
	/// </summary>
	private enum AdRewarded
	{
		Unity = 0,
		AdColony = 1,
		AppLovin = 2,
	}

	/// <summary>
	/// Declaration order is the priority order for interstitials.
	/// </summary>
	private enum AdSource
	{
		Admob = 0,
		AppLovinInterstitial = 1,
		UNITY = 2,
		AdColony = 3,
	}
}
