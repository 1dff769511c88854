using UnityEngine;
using UnityEngine.Advertisements;

using System;

public class IAS_Analytics
{
	string SWH;
	string DID;
	string PID;
	string BID;
	string AVR;
	string SLA;

	public IAS_Analytics()
	{
		UnityEngine.Random.InitState ((int)System.DateTime.Now.Ticks);

		if (!UnityEngine.PlayerPrefs.HasKey ("DeviceID")) {
			DID = UnityEngine.Random.Range (int.MinValue, int.MaxValue).ToString ();
			PlayerPrefs.SetString ("DeviceID", DID);
		} else {
			DID = WWW.EscapeURL (PlayerPrefs.GetString ("DeviceID", string.Empty));
		}

		SWH = Screen.width + "x" + Screen.height;

		PID = WWW.EscapeURL ("UA-TRACKING-ID");
		BID = WWW.EscapeURL (IAS_Manager.Instance.BundleID);
		AVR = WWW.EscapeURL (IAS_Manager.Instance.AppVersion);

		SLA = Application.systemLanguage.ToString ().ToLower ();
	}

	public void LogEvent(string C, string A, string L = null, int V = 0)
	{
		C = WWW.EscapeURL (C);
		A = WWW.EscapeURL (A);
		L = WWW.EscapeURL (L);

		string url = "http://www.google-analytics.com/collect?v=1&ul=" + SLA + "&t=event" +
			"&sr=" + SWH + "&an=" + BID + "&tid=" + PID + "&aid=" + BID +
			"&cid=" + DID + "&av=" + AVR + "&ec=" + C + "&ea=" + A + "&ev=" + V + "&el=" + L;

		IAS_Manager.Instance.ProcessRequest (url);
	}

	public void LogError(string D, bool F = false)
	{
		D = WWW.EscapeURL (D);

		string url = "http://www.google-analytics.com/collect?v=1&ul=" + SLA + "&t=exception" +
			"&sr=" + SWH + "&an=" + BID + "&tid=" + PID + "&aid=" + BID +
			"&cid=" + DID + "&av=" + AVR + "&exd=" + D + "&exf=" + ((F == true) ? 1 : 0);

		IAS_Manager.Instance.ProcessRequest (url);
	}
}
