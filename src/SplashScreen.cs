/*
 * Loads the main menu scene after the configured delay plus ScreenManager's fade duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour {
	
	public float delay;
	
	private ScreenManager sm;
	
	private void Awake() {
		sm = GameObject.Find("ScreenManager").GetComponent<ScreenManager>();
	}
	
	private void Start() {
		sm.LoadScene(delay + sm.duration, "1MainMenu");
	}
}
