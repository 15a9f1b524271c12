/*
 * Plays a sprite animation for endless mode being unlocked, then swaps to the unlocked panel; it
 * also sets the unlock state to 2 on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndlessUnlocking : MonoBehaviour {
	
	public GameObject endlessUnlocked;
	public Sprite[] sprites;
	public float rate;
	
	private int i = 0;

	void Start () {
		PlayerPrefs.SetInt("endlessUnlocked", 2);
		InvokeRepeating("Switch", 0.5f, rate);
	}
	
	private void Switch() {
		// With n sprites, the call after the last frame swaps panels; e.g. 4 sprites swap on the
		// fifth call.
		if (i >= sprites.Length) {
			endlessUnlocked.SetActive(true);
			gameObject.SetActive(false);
		} else {
			GetComponent<Image>().sprite = sprites[i];
			i++;
		}
	}
}
