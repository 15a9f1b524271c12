/*
 * Fades the attached Text's alpha in or out over 0.3 seconds, ignoring time scale; Awake makes it
 * fully transparent at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour {
	
	private float duration = 0.3f;
	
	void Awake() {
		GetComponent<Text>().CrossFadeAlpha(0.0f, 0.0f, true);
	}
	
	public void FadeIn() {
		GetComponent<Text>().CrossFadeAlpha(1.0f, duration, true);
	} 
	
	public void FadeOut() {
		GetComponent<Text>().CrossFadeAlpha(0.0f, duration, true);
	} 
}
