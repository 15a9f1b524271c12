/*
 * Handles the main-menu buttons: scene loads with analytics events, panel swaps to options or the
 * endless unlock screen, leaderboards, social links, and Escape to quit. Awake caches the
 * references, and Start uses them to hide the banner and switch from the gameplay soundtrack to
 * the menu music.
 */
using UnityEngine;

public class MainMenuButtons : MonoBehaviour {
		
	public GameObject options;
	public GameObject unlockEndless;
	
	private ScreenManager sm;
	private AdmobManager admobManager;
	private GameManager manager;
	private GameServicesManager gameServices;
	private UnityCustomEvents customEvents;
	private OpenURLManager openUrl;
	
	private void Awake() {
		sm = GameObject.Find("ScreenManager").GetComponent<ScreenManager>();
		manager = GameObject.Find("GameManager").GetComponent<GameManager>();
		admobManager = manager.GetAdmobManager();
		gameServices = manager.GetGameServicesManager();
		customEvents = manager.GetUnityCustomEvents();
		openUrl = manager.GetOpenUrlManager();		
	}
	
	void Start() {
		admobManager.SetBannerVisible(false);
		// Stops the soundtrack on the persistent GameManager; the camera's menu track plays only
		// if music is set to 1.
		manager.GetComponent<AudioSource>().Stop();
		if (PlayerPrefs.GetInt("music") == 1) Camera.main.GetComponent<AudioSource>().Play();
	}
	
	public void LoadScene(string scn) {
		if (scn == "2Arcade") {
			customEvents.TitleScreen_TapArcadeMode();
		} else if (scn == "3Endless") {
			customEvents.TitleScreen_EndlessMode(false);
		}

		sm.LoadScene(0.0f, scn);
	}

	public void Options() {
		sm.FadeOutIn(0.0f);
		// The panel swap waits for the screen fade's duration; Invoke takes the method name as a
		// string, so it must keep matching MyOptions.
		Invoke("MyOptions", sm.duration);
	}
	
	private void MyOptions() {
		options.SetActive(true);
		gameObject.SetActive(false);
	}
	
	public void UnlockEndless() {
		sm.FadeOutIn(0.0f);
		Invoke("MyUnlockEndless", sm.duration);
	}
	
	private void MyUnlockEndless() {
		customEvents.TitleScreen_EndlessMode(true);
		unlockEndless.SetActive(true);
		gameObject.SetActive(false);
	}
	
	public void OpenLeaderboards() {
		gameServices.OpenLeaderboards();
	}
	
	public void OpenFacebookUrl() {
		openUrl.Facebook();
	}
	
	public void OpenTwitterUrl() {
		openUrl.Twitter();
	}
	
	private void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
