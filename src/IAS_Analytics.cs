/*
 * Builds Google Analytics collect URLs for events and exceptions and passes them to
 * IAS_Manager.ProcessRequest. The constructor gathers the shared fields once (device id,
 * resolution, language, bundle id and version), reading IAS_Manager.Instance, which must exist at
 * construction time.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using System;

public class IAS_Analytics
{
	string screenResolution;
	string deviceId;
	string trackingId;
	string bundleId;
	string appVersion;
	string language;

	public IAS_Analytics()
	{
		// Reseeds the global UnityEngine.Random from clock ticks, which affects every other user
		// of it.
		UnityEngine.Random.InitState ((int)System.DateTime.Now.Ticks);

		// A new id is a random int saved to PlayerPrefs so later runs reuse it; only a reused id
		// passes through EscapeURL.
		if (!UnityEngine.PlayerPrefs.HasKey ("DeviceID")) {
			deviceId = UnityEngine.Random.Range (int.MinValue, int.MaxValue).ToString ();
			PlayerPrefs.SetString ("DeviceID", deviceId);
		} else {
			deviceId = WWW.EscapeURL (PlayerPrefs.GetString ("DeviceID", string.Empty));
		}

		screenResolution = Screen.width + "x" + Screen.height;

		trackingId = WWW.EscapeURL ("UA-TRACKING-ID");
		bundleId = WWW.EscapeURL (IAS_Manager.Instance.BundleID);
		appVersion = WWW.EscapeURL (IAS_Manager.Instance.AppVersion);

		language = Application.systemLanguage.ToString ().ToLower ();
	}

	public void LogEvent(string category, string action, string label = null, int value = 0)
	{
		category = WWW.EscapeURL (category);
		action = WWW.EscapeURL (action);
		label = WWW.EscapeURL (label);

		string url = "http://www.google-analytics.com/collect?v=1&ul=" + language + "&t=event" +
			"&sr=" + screenResolution + "&an=" + bundleId + "&tid=" + trackingId + "&aid=" + bundleId +
			"&cid=" + deviceId + "&av=" + appVersion + "&ec=" + category + "&ea=" + action + "&ev=" + value + "&el=" + label;

		IAS_Manager.Instance.ProcessRequest (url);
	}

	public void LogError(string description, bool fatal = false)
	{
		description = WWW.EscapeURL (description);

		string url = "http://www.google-analytics.com/collect?v=1&ul=" + language + "&t=exception" +
			"&sr=" + screenResolution + "&an=" + bundleId + "&tid=" + trackingId + "&aid=" + bundleId +
			"&cid=" + deviceId + "&av=" + appVersion + "&exd=" + description + "&exf=" + (fatal ? 1 : 0);

		IAS_Manager.Instance.ProcessRequest (url);
	}
}
