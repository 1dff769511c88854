/*
 * xUnit tests that rebuild the scene with chosen saved figures and drive it through the game's
 * managers and Player's frame clock. They then check the scene summary, the captured console log
 * and saved data. The cached GameData, PlayerPrefs, ad fill flags and player objects are static
 * and shared. So parallel runs are disabled, and Load resets what it can before each build.
 */
using System;
using System.IO;
using System.Linq;
using AdColony;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {

	GameData data = GameData.Get ();
	StringWriter log = new StringWriter ();
	Scene scene;

	/// <summary>
	/// Clears the ad fill flags and AdColony handlers an earlier test may have set, and captures
	/// console output in log. It also sets timeSpin to the current seconds count against a fixed
	/// reference minus secondsAgo, making the card timer look that much older.
	/// </summary>
	void Load (int spins, int bitcoins = 0, int secondsAgo = 0) {
		Advertisement.noFill.Clear ();
		Ads.noFill = AppLovin.noFill = false;
		Ads.OnConfigurationCompleted = null;
		Ads.OnRequestInterstitial = null;
		Ads.OnRewardGranted = null;
		Console.SetOut (log);
		data.spins = spins;
		data.bitcoins = bitcoins;
		data.timeSpin = (int)(DateTime.Now - new DateTime (2017, 5, 6)).TotalSeconds - secondsAgo;
		scene = new Scene ();
	}

	/// <summary>
	/// Advances in 0.1 s frames; a coroutine whose wait ends between frames resumes on the next
	/// frame.
	/// </summary>
	void Wait (float seconds) {
		for (var t = 0f; t < seconds; t += 0.1f)
			Player.Frame (0.1f);
	}

	[Fact]
	public void StartShowsSavedFiguresThenPlayAndBack () {
		Load (3, 110);
		Assert.StartsWith ("welcome | 110 satoshi | cards ###--", scene.ToString ());
		GameManager.Instance.GoInGame ();
		Assert.StartsWith ("game | 110", scene.ToString ());
		GameManager.Instance.GoWelcome ();
		Assert.StartsWith ("welcome", scene.ToString ());
	}

	[Fact]
	public void ClaimSpendsACardAndPaysTheReward () {
		Load (5, 10);
		scene.spinner.rewards = new[] { 7 };
		GameManager.Instance.GoInGame ();
		GameManager.Instance.TicketClaim ();
		Assert.Contains ("card in play", scene.ToString ());
		// Just past the spinner's 2 s wait: 10 + 7 = 17 satoshi, one card gone, and a 25:00
		// countdown, or 24:59 if a second ticked over.
		Wait (2.1f);
		Assert.Matches ("17 satoshi \\| cards ####- \\| next card in (25:00|24:59)", scene.ToString ());
		Assert.Contains ("You won 7 Satoshi | particles", scene.ToString ());
		Wait (1.1f);
		// Every emitter, the prefab included, is expected inactive again, with four in all.
		Assert.All (UnityEngine.Object.FindObjectsOfType<ParticleEmitter> (), p => Assert.False (p.gameObject.activeSelf));
		Assert.Equal (4, UnityEngine.Object.FindObjectsOfType<ParticleEmitter> ().Length);
		Assert.Equal ("17", PlayerPrefs.GetString ("bitcoins", null));
	}

	[Fact]
	public void MinusOneRewardGivesACard () {
		Load (2);
		scene.spinner.rewards = new[] { -1 };
		GameManager.Instance.TicketClaim ();
		Wait (2.1f);
		Assert.Contains ("cards ##---", scene.ToString ());
		Assert.Contains ("You won one more card", scene.ToString ());
	}

	[Fact]
	public void NoCardsOpensTheMenuAndSpendsNothing () {
		Load (0);
		GameManager.Instance.TicketClaim ();
		GameManager.Instance.Spin ();
		Assert.Contains ("no cards left", scene.ToString ());
		Assert.Equal (0, data.spins);
		data.spins = 1;
		GameManager.Instance.Spin ();
		Assert.Equal (0, data.spins);
	}

	[Fact]
	public void CardsEarnedWhileClosedAreCountedAtStartUpToFive () {
		// 51 minutes against the 25-minute interval gives two earned cards, 4 in total. One minute
		// of the next interval is spent, hence 24:00.
		Load (2, 0, 51 * 60);
		Wait (0.1f);
		Assert.Matches ("cards ####- \\| next card in (24:00|23:59)", scene.ToString ());
		// Three hours would earn seven cards, but the count is capped at five.
		Load (4, 0, 3 * 3600);
		Assert.Equal (5, data.spins);
	}

	[Fact]
	public void CountdownEndAddsACardAndRestarts () {
		Load (3, 0, 25 * 60);
		Wait (0.1f);
		Assert.Equal (4, data.spins);
		Wait (0.1f);
		Assert.Matches ("cards ####- \\| next card in (25:00|24:59)", scene.ToString ());
	}

	[Fact]
	public void ResumeCountsCardsAfterTheFirstPauseMessage () {
		Load (1);
		// Timer backdated by 30 minutes; a resume alone must not count it, only a pause followed
		// by a resume.
		data.timeSpin -= 30 * 60;
		Player.Pause (false);
		Assert.Equal (1, data.spins);
		Player.Pause (true);
		Player.Pause (false);
		Assert.Equal (2, data.spins);
	}

	[Fact]
	public void RewardedVideoPays55 () {
		Load (5);
		Wait (0.1f);
		Assert.Contains ("video +55", scene.ToString ());
		AdsManager.Instance.PlayVideoOffer ();
		Wait (0.1f);
		Assert.Contains ("55 satoshi", scene.ToString ());
		Assert.Contains ("You won 55 Satoshi", scene.ToString ());
	}

	[Fact]
	public void AdColonyPaysWhenUnityAdsHasNoFill () {
		Load (5);
		// Unity Ads has no fill for that placement, so AdColony's rewarded ad is expected to pay.
		Advertisement.noFill.Add ("rewardedVideo");
		Wait (0.2f);
		AdsManager.Instance.PlayVideoOffer ();
		Wait (0.1f);
		Assert.Contains ("AdColony ad shown in zone ADCOLONY_ZONE_ID_REWARDED", log.ToString ());
		Assert.Equal (55, data.bitcoins);
	}

	[Fact]
	public void AppLovinRewardEventPays () {
		Load (5);
		Advertisement.noFill.Add ("rewardedVideo");
		Ads.noFill = true;
		Wait (0.1f);
		AdsManager.Instance.PlayVideoOffer ();
		Wait (0.1f);
		Assert.Equal (55, data.bitcoins);
		Assert.True (AppLovin.IsIncentInterstitialReady ());
	}

	[Fact]
	public void ClaimShowsAnInterstitial () {
		Load (5);
		GameManager.Instance.TicketClaim ();
		Wait (0.1f);
		// Expected timeline: load screen after one frame, AdMob interstitial by about 2.1 s, load
		// screen gone by 3.7 s.
		Assert.Contains ("ad loading", scene.ToString ());
		Wait (2f);
		Assert.Contains ("AdMob interstitial shown", log.ToString ());
		Wait (1.6f);
		Assert.DoesNotContain ("ad loading", scene.ToString ());
	}

	[Fact]
	public void AppLovinBannerReplacesAdMobsAndHidesWhileItShows () {
		Load (5);
		// AdMob_Manager's Start hands the banner over, so AppLovin's bottom banner is up after
		// Load and must hide once AdMob's banner shows.
		Assert.Contains ("AppLovin banner shown at the bottom", log.ToString ());
		AdMob_Manager.Instance.BannerIsVisible = true;
		Wait (1.1f);
		Assert.Contains ("AppLovin banner hidden", log.ToString ());
	}

	[Fact]
	public void PopupOpensItsUrlAndCloses () {
		Load (5);
		GameManager.Instance.ShowPopup ("\"Big win\"", "\"Open\"", "\"https://example.com/x\"");
		Assert.Contains ("popup: Big win [Open]", scene.ToString ());
		scene.popup.GoUrl ();
		Assert.Contains ("OpenURL https://example.com/x", log.ToString ());
		Assert.DoesNotContain ("popup", scene.ToString ());
	}

	[Fact]
	public void AnalyticsSendsEventAndErrorHits () {
		Load (5);
		new IAS_Analytics ().LogEvent ("Game", "Claim ticket", "card", 5);
		new IAS_Analytics ().LogError ("Boom", true);
		// Keeps the analytics hits logged through WWW, the event first and the error second.
		var hits = log.ToString ().Split ('\n').Where (l => l.StartsWith ("GET http://www.google-analytics.com/collect?v=1&ul=english")).ToArray ();
		var device = "&cid=" + PlayerPrefs.GetString ("DeviceID", null) + "&";
		Assert.Contains ("&an=com.example.satoshicards&", hits [0]);
		Assert.Contains ("&av=1.0&ec=Game&ea=Claim+ticket&ev=5&el=card", hits [0]);
		Assert.Contains ("&exd=Boom&exf=1", hits [1]);
		Assert.All (hits, hit => Assert.Contains (device, hit));
	}
}
