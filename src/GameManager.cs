/*
 * Drives the screens and the spin flow, showing the satoshi balance and spin indicators from
 * GameData. TicketClaim spends a spin, starts Spinner and schedules an interstitial. EndSpinning
 * restores the pre-game view, credits the reward through ShowResult and plays a pooled particle
 * effect. AdsManager also pays video rewards through ShowResult.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public GameObject welcomeScreen;
	public GameObject gameScreen;
	public GameObject adLoadScreen;
	public GameObject preGame;
	public GameObject inGame;
	public Popup popup;

	public Image[] spinsIndicators;
	public Text satoshiCounter;

	public GameObject noSpinsMenu;

	public static GameManager Instance;

	private GameData data;

	public PoolManager particlesPool;


	/// <summary>
	/// True from TicketClaim until EndSpinning, and blocks new claims in between.
	/// </summary>
	public bool isShaking;

	private int nextReward;

	void Awake () 
	{
		Instance = this;
		data = GameData.Get ();
		ShowData ();
		GoWelcome ();
		particlesPool.Initialize (3);
		inGame.SetActive (false);
		preGame.SetActive (true);
	}

	public void ShowResult(int amount)
	{
		// -1 grants an extra spin instead of satoshi.
		if (amount == -1) {
			data.spins += 1;
			ToastMessage.Instance.showToastOnUiThread ("You won one more card");

		} else {
			data.bitcoins += amount;
			ToastMessage.Instance.showToastOnUiThread ("You won " + amount + " Satoshi");
		}
		data.save ();

		ShowData ();
	}

	public void GoInGame()
	{
		welcomeScreen.SetActive (false);
		gameScreen.SetActive (true);
	}

	public void GoWelcome()
	{
		welcomeScreen.SetActive (true);
		gameScreen.SetActive (false);
	}

	public void ShowData(){
		satoshiCounter.text = data.bitcoins.ToString ();

		// Only hides the no-spins menu; it is shown by Spin and TicketClaim.
		if (data.spins > 0) {
			noSpinsMenu.SetActive (false);
		}

		for (var i = 0; i < spinsIndicators.Length; i++) {
			var color = spinsIndicators [i].color;
			// With 3 spins, indicators 0–2 are opaque and the rest are about half transparent.
			if (i <= data.spins - 1) {
				color.a = 1f;
			} else {
				color.a = 0.49019608f;
			}
			spinsIndicators [i].color = color;
		}
	}

	public void Spin()
	{
		if (data.spins <= 0) {
			noSpinsMenu.SetActive (true);
			return;
		}
			
		// Must run before the decrement so that a count of 5 starts the regeneration timer.
		FreeSpinManager.Instance.SetupTimeForSpins ();
		data.spins--;
	}

	public void TicketClaim() {

		if (data.spins > 0 && !isShaking) {
			FreeSpinManager.Instance.SetupTimeForSpins ();
			data.spins--;

			data.save ();
			StartCoroutine (ShowInterstitialSwipe ());

			isShaking = true;

			inGame.SetActive (true);
			preGame.SetActive (false);
			Spinner.Instance.Spin ();

		} else if (data.spins <= 0 && !isShaking) {
			StartCoroutine (ShowInterstitialSwipe ());

			noSpinsMenu.SetActive (true);
		}
	}

	public void EndSpinning(int reward)
	{
		isShaking = false;
		inGame.SetActive (false);
		preGame.SetActive (true);
		ShowResult (reward);
		var particle = particlesPool.Pull ().GetComponent<ParticleEmitter> ();
		StartCoroutine (removeParticle (particle));
	}
		
	/// <summary>
	/// Shows the loading screen for 2 s before the interstitial and hides it 1.5 s after.
	/// </summary>
	IEnumerator ShowInterstitialSwipe(){
		yield return new WaitForEndOfFrame ();
		if (AdsManager.Instance.isAdAvailable ()) {
			adLoadScreen.SetActive (true);
			yield return new WaitForSeconds (2f);
		
			AdsManager.Instance.ShowInterstitial ();
			yield return new WaitForSeconds (1.5f);
			adLoadScreen.SetActive (false);
		}
		yield return null;
	}

	/// <summary>
	/// Emits for one second, then returns the object to the pool.
	/// </summary>
	IEnumerator removeParticle(ParticleEmitter particle)
	{
		yield return new WaitForEndOfFrame ();
		particle.emit = true;
		yield return new WaitForSeconds (1f);
		particle.emit = false;
		particlesPool.Push (particle.gameObject);
		yield return null;
	}

	public void ShowPopup(string mainText, string btnText, string goUrl) {
		popup.mainText.text = RemoveQuotes (mainText);
		popup.btnText.text = RemoveQuotes (btnText);
		popup.goUrl = RemoveQuotes (goUrl);

		popup.gameObject.SetActive (true);
	}

	/// <summary>
	/// Removes every double quote.
	/// </summary>
	private string RemoveQuotes(string a) {
		return a.Replace ("\"", string.Empty);
	}
}
