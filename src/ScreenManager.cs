using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// One per scene, found by name: fades its full-screen image in at scene start and out before a
/// scene change. Waits and fades run on unscaled time, so a paused scene can still be left.
/// </summary>
public class ScreenManager : MonoBehaviour {

	public float duration;

	private Image screen;

	void Awake() {
		screen = GetComponent<Image>();
	}

	void Start() {
		screen.CrossFadeAlpha(0.0f, duration, true);
	}

	public void LoadScene(float delay, string scene) {
		StartCoroutine(FadeOut(delay, scene));
	}

	public void FadeOutIn(float delay) {
		StartCoroutine(FadeOut(delay, null));
	}

	/// <summary>
	/// After the delay, fades out over duration, then loads the scene, or with none fades back in.
	/// </summary>
	private IEnumerator FadeOut(float delay, string scene) {
		yield return new WaitForSecondsRealtime(delay);
		screen.CrossFadeAlpha(1.0f, duration, true);
		yield return new WaitForSecondsRealtime(duration);
		if (scene != null) {
			SceneManager.LoadScene(scene);
		} else {
			screen.CrossFadeAlpha(0.0f, duration, true);
		}
	}
}
