using UnityEngine;

/// <summary>
/// Fades out and in at the configured speed per second; it kills only while its alpha is above
/// the configured limit, so a player can time a jump past it.
/// </summary>
public class Gap : MonoBehaviour {

	private float fadeSpeed;
	private float alphaLimit;
	private float alpha = 1;
	private bool stopped;

	void Start() {
		ConfigPlayerPrefs configPrefs = GameObject.Find("GameManager").GetComponent<GameManager>().GetConfigPlayerPrefs();
		fadeSpeed = configPrefs.GetGapFadeSpeed();
		alphaLimit = configPrefs.GetGapAlphaLimitPerCent() / 100;
	}

	void Update() {
		if (stopped) {
			return;
		}
		alpha -= fadeSpeed * Time.deltaTime;
		// Past either end the direction turns.
		if (alpha <= 0 || alpha >= 1) {
			alpha = alpha <= 0 ? 0 : 1;
			fadeSpeed = -fadeSpeed;
		}
		GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
		GetComponent<BoxCollider2D>().enabled = alpha > alphaLimit;
	}

	public void MyStop() {
		stopped = true;
	}
}
