/*
 * Holds the bundle ID and version; ProcessRequest starts a WWW request for the URL and discards
 * it, so no reply is read.
 */
using UnityEngine;

public class IAS_Manager : MonoBehaviour {

	public string BundleID;
	public string AppVersion;

	public static IAS_Manager Instance;

	void Awake () {
		Instance = this;
	}

	public void ProcessRequest (string url) {
		new WWW (url);
	}
}
