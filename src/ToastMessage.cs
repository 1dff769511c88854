/*
 * Shows a message for duration seconds. Hide only hides the text if it still shows the same
 * message, so an older timer does not cut a newer toast short.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ToastMessage : MonoBehaviour {

	public Text text;
	public float duration = 3f;

	public static ToastMessage Instance;

	void Awake () {
		Instance = this;
	}

	public void showToastOnUiThread (string message) {
		text.text = message;
		text.gameObject.SetActive (true);
		StartCoroutine (Hide (message));
	}

	IEnumerator Hide (string message) {
		yield return new WaitForSeconds (duration);
		if (text.text == message) {
			text.gameObject.SetActive (false);
		}
	}
}
