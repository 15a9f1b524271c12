/*
 * Drives the options panel: music and sound-effect toggles saved as 1 or 0 in PlayerPrefs, links
 * and purchase restore through the GameManager, and the return to the main menu. Awake activates
 * one object of each on/off pair from the saved settings and caches the camera's music source,
 * which the music toggles play and stop.
 */
using UnityEngine;

public class OptionsButtons : MonoBehaviour {
	
	public GameObject mainMenu;
	public GameObject musicOn;
	public GameObject musicOff;
	public GameObject sfxOn;
	public GameObject sfxOff;

	private AudioSource music;
	private ScreenManager sm;
	private GameObject gameManager;
	private UnityCustomEvents customEvents;
	private Purchaser purchaser;
	private OpenURLManager openURL;
	
	private void Awake() {
		sm = GameObject.Find("ScreenManager").GetComponent<ScreenManager>();
		gameManager = GameObject.Find("GameManager");
		customEvents = gameManager.GetComponent<UnityCustomEvents>();
		purchaser = gameManager.GetComponent<Purchaser>();
		openURL = gameManager.GetComponent<OpenURLManager>();
		
		// Only one object of each pair is activated here; neither is deactivated.
		if (PlayerPrefs.GetInt("music") == 1) {
			musicOn.SetActive(true);
		} else {
			musicOff.SetActive(true);
		}
		if (PlayerPrefs.GetInt("sfx") == 1) {
			sfxOn.SetActive(true);
		} else {
			sfxOff.SetActive(true);
		}
		music = Camera.main.GetComponent<AudioSource>();
	}
	
	private void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape swaps panels at once, without the fade that the MainMenu button uses.
			MyMainMenu();
		}
	}
	
	public void MainMenu() {
		sm.FadeOutIn(0.0f);
		Invoke("MyMainMenu", sm.duration);
	}
	
	private void MyMainMenu() {
		mainMenu.SetActive(true);
		gameObject.SetActive(false);
	}
	
	public void TurnMusicOn() {
		PlayerPrefs.SetInt("music", 1);
		music.Play();
		musicOff.SetActive(false);
		musicOn.SetActive(true);
	}
	
	public void TurnMusicOff() {
		PlayerPrefs.SetInt("music", 0);
		music.Stop();
		musicOn.SetActive(false);
		musicOff.SetActive(true);
	}
	
	/// <summary>
	/// Only the preference and icons change; no sound is played or stopped here.
	/// </summary>
	public void TurnSfxOn() {
		PlayerPrefs.SetInt("sfx", 1);
		sfxOff.SetActive(false);
		sfxOn.SetActive(true);
	}
	
	public void TurnSfxOff() {
		PlayerPrefs.SetInt("sfx", 0);
		sfxOn.SetActive(false);
		sfxOff.SetActive(true);
	}
	
	public void MoreGames() {
		customEvents.Options_MoreGames();
		openURL.MoreGames();
	}
	
	public void RateUs() {
		customEvents.Options_RateUs();
		openURL.RateUs();
	}

	public void RestorePurchases() {
		purchaser.RestorePurchases();
	}
}
