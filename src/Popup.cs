/*
 * Holds a popup's texts and target URL; GoUrl opens that URL and then hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoBehaviour {

	public Text mainText;
	public Text btnText;
	public string goUrl;

	public void GoUrl () {
		Application.OpenURL (goUrl);
		gameObject.SetActive (false);
	}
}
