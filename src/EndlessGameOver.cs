/*
 * Runs the end-of-run flow. After a configured delay, it either offers one revive per run, when
 * the play counter in userPrefs reaches the configured number, or goes straight to the score
 * screen. Yes shows a video ad and calls EndlessCharacter.Revive. No logs the loss, shows an
 * interstitial, fades the screen and then shows the score screen. The remaining public methods
 * serve the score-screen buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EndlessGameOver : MonoBehaviour {
	/// <summary>
	/// Set once an offer has been shown, so a second death in the same run always goes to No.
	/// </summary>
	private bool revived;

	public GameObject revive;
	public GameObject scoreScreen;
	public RectTransform gui;

	public GameObject character;

	public Text bestScore;
	public Text score;
	private int scoreVal;

	private ScreenManager screenManager;
	private GameManager manager;
	private AdmobManager admob;
	private UnityCustomEvents customEvents;
	private GameServicesManager gameServices;
	private ConfigPlayerPrefs configPrefs;
	private UserPlayerPrefs userPrefs;
	private MyCrossPromotion crossPromotion;

	void Awake() {
		screenManager = GameObject.Find ("ScreenManager").GetComponent<ScreenManager> ();
		manager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		admob = manager.GetAdmobManager ();
		customEvents = manager.GetUnityCustomEvents ();
		gameServices = manager.GetGameServicesManager ();
		configPrefs = manager.GetConfigPlayerPrefs ();
		userPrefs = manager.GetUserPlayerPrefs ();
		crossPromotion = manager.GetMyCrossPromotion ();
	}

	void Start () {

	}

	/// <summary>
	/// Called by the character on each death, with the score it reached.
	/// </summary>
	public void Revive(int reached) {
		scoreVal = reached;
		score.text = scoreVal.ToString ();
		StartCoroutine (ShowRevive(configPrefs.GetReviveScreenDelay()));
	}

	IEnumerator ShowRevive(float delay) {
		yield return new WaitForSeconds (delay);
		admob.SetBannerVisible (false);
		if (!revived) {
			// When the counter returned by AddToRevive reaches the configured number of plays, it
			// is reset and the offer is shown with time frozen.
			if (userPrefs.AddToRevive () >= configPrefs.GetNumberOfPlaysForRevive()) {
				userPrefs.ResetRevive();
				Time.timeScale = 0;
				revive.SetActive (true);
				revived = true;
			} else {
				No ();
			}
		} else {
			No();
		}
	}

	public void Yes() {
		manager.GetComponent<UnityAds>().ShowSimpleVideoAd();
		revive.SetActive (false);
		character.GetComponent<EndlessCharacter> ().Revive ();
	}

	public void No() {	
		customEvents.EndlessMode_Lose (scoreVal);
		admob.ShowInterstitial ();
		// Time is restored before Invoke, because Invoke uses scaled time and would never fire at
		// timeScale 0.
		Time.timeScale = 1;
		screenManager.FadeOutIn (0);
		// Waits for the fade duration so the score screen appears behind the fade.
		Invoke ("MyNo", screenManager.duration);
	}

	private void MyNo() {
		ScoreScreen ();
		revive.SetActive (false);
	}

	public void LoadScene(string scene) {
		// The retry event is sent only when the endless scene is reloaded.
		if (scene == "3Endless") {
			customEvents.EndlessModeCompleteScreen_Retry (scoreVal);
		}
		screenManager.LoadScene (0, scene);
	}

	private void ScoreScreen() {
		bestScore.text = PlayerPrefs.GetInt ("endless").ToString ();
		scoreScreen.SetActive (true);
		crossPromotion.ShowCrossPromotion ();
	}

	public void NoAds() {
		// The purchase is started only while the "noAds" flag is 0.
		if (PlayerPrefs.GetInt("noAds") == 0) {
			customEvents.EndlessModeCompleteScreen_NoAds();
			GameObject.Find ("GameManager").GetComponent<Purchaser>().BuyNoAds();
		}
	}

	public void RateUs() {
		customEvents.EndlessModeCompleteScreen_RateUs ();
		manager.GetComponent<OpenURLManager> ().RateUs ();
	}

	public void OpenLeaderboards() {
		gameServices.OpenLeaderboards ();
	}

}
