/*
 * Makes the timesUp object blink by toggling its active state every hackedRate seconds, starting
 * at once.
 */
using UnityEngine;

public class TimesUp : MonoBehaviour {

	public GameObject timesUp;

	private GameManager manager;
	private ConfigPlayerPrefs configPrefs;
	private float hackedRate;
	
	// Use this for initialization
	void Start () {
		manager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		configPrefs = manager.GetConfigPlayerPrefs ();
		hackedRate = configPrefs.GetHackedRate();
		Debug.Log ("hackedRate: " + hackedRate);
		// A delay of 0 runs the first toggle immediately.
		InvokeRepeating ("TimesUpAct", 0, hackedRate);
	}
	
	private void TimesUpAct () {
		if (timesUp.activeSelf) {
			timesUp.SetActive(false);
		} else {
			timesUp.SetActive(true);
		}
	}
}
