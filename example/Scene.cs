/*
 * Builds the game's objects through Player and renders their state as one line of text. The
 * constructor passes Build to Player.Load, which clears the object list, runs Build and only then
 * sends Awake and Start. So every field the scripts are given is set before they run. ToString
 * reads the same objects back: screen, satoshi, cards, countdown and any overlays.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene {

	public GameObject welcomeScreen, gameScreen, adLoadScreen, inGame, noSpinsMenu, videoOfferBtn;
	public Text satoshiCounter, counter, toast, videoOfferBtnTxt;
	public Image[] spinsIndicators = new Image[5];
	public Popup popup;
	public Spinner spinner;

	public Scene () {
		Player.Load (Build);
	}

	void Build () {
		var pool = Make<PoolManager> ("ParticlesPool");
		pool.prefab = new GameObject ("Particles");
		pool.prefab.AddComponent<ParticleEmitter> ();
		pool.prefab.SetActive (false);
		Make<ToastMessage> ("Toast").text = toast = Make<Text> ("ToastText");
		toast.gameObject.SetActive (false);
		spinner = Make<Spinner> ("Spinner");
		// The spinner picks one entry at random; the tests expect -1 to grant a card instead of
		// satoshi.
		spinner.rewards = new[] { 5, 10, 25, 50, 100, -1 };
		popup = Make<Popup> ("Popup");
		popup.mainText = Make<Text> ("PopupText");
		popup.btnText = Make<Text> ("PopupButtonText");
		popup.gameObject.SetActive (false);
		var iasManager = Make<IAS_Manager> ("IAS_Manager");
		iasManager.BundleID = "com.example.satoshicards";
		iasManager.AppVersion = "1.0";

		var gameManager = Make<GameManager> ("GameManager");
		gameManager.welcomeScreen = welcomeScreen = new GameObject ("WelcomeScreen");
		gameManager.gameScreen = gameScreen = new GameObject ("GameScreen");
		gameManager.adLoadScreen = adLoadScreen = new GameObject ("AdLoadScreen");
		// Hidden at start; whether it is active alone decides the "ad loading" note.
		adLoadScreen.SetActive (false);
		gameManager.preGame = new GameObject ("PreGame");
		gameManager.inGame = inGame = new GameObject ("InGame");
		gameManager.noSpinsMenu = noSpinsMenu = new GameObject ("NoSpinsMenu");
		noSpinsMenu.SetActive (false);
		for (var i = 0; i < spinsIndicators.Length; i++)
			spinsIndicators [i] = Make<Image> ("Card" + i);
		gameManager.spinsIndicators = spinsIndicators;
		gameManager.satoshiCounter = satoshiCounter = Make<Text> ("SatoshiCounter");
		gameManager.particlesPool = pool;
		gameManager.popup = popup;

		Make<FreeSpinManager> ("FreeSpinManager").counter = counter = Make<Text> ("FreeSpinCounter");
		Make<AdMob_Manager> ("AdMob_Manager");
		var adsManager = Make<AdsManager> ("AdsManager");
		adsManager.videoOfferBtn = videoOfferBtn = new GameObject ("VideoOfferButton");
		adsManager.videoOfferBtnTxt = videoOfferBtnTxt = Make<Text> ("VideoOfferButtonText");
	}

	static T Make<T> (string name) where T : Component, new() {
		return new GameObject (name).AddComponent<T> ();
	}

	public override string ToString () {
		// The welcome check wins over the in-game one. Each card shows as # only when its alpha is
		// exactly 1, so three lit cards of five print ###--.
		var screen = (welcomeScreen.activeSelf ? "welcome" : inGame.activeSelf ? "game, card in play" : "game")
			+ " | " + satoshiCounter.text + " satoshi | cards "
			+ string.Concat (spinsIndicators.Select (card => card.color.a == 1f ? "#" : "-"));
		if (!string.IsNullOrEmpty (counter.text))
			screen += " | next card in " + counter.text;
		if (videoOfferBtn.activeSelf)
			screen += " | video " + videoOfferBtnTxt.text;
		if (adLoadScreen.activeSelf)
			screen += " | ad loading";
		if (noSpinsMenu.activeSelf)
			screen += " | no cards left [ok]";
		if (toast.gameObject.activeSelf)
			screen += " | " + toast.text;
		if (popup.gameObject.activeSelf)
			screen += " | popup: " + popup.mainText.text + " [" + popup.btnText.text + "]";
		// Scans emitters on every object, including the inactive prefab and pooled copies, so one
		// with emit set anywhere adds "particles".
		if (Object.FindObjectsOfType<ParticleEmitter> ().Any (p => p.emit))
			screen += " | particles";
		return screen;
	}
}
