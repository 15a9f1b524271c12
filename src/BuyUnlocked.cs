/*
 * Backs the endless-mode purchase pop-up. Buying logs the choice and starts the unlock purchase,
 * declining logs the choice and loads the arcade scene, and Escape returns to the main menu panel.
 */
using UnityEngine;

public class BuyUnlocked : MonoBehaviour {

	public GameObject mainMenu;
	
	private UnityCustomEvents customEvents;
	
	private void Start() {
		customEvents = GameObject.Find("GameManager").GetComponent<UnityCustomEvents>();
	}
	
	public void Buy() {
		customEvents.TitleScreen_PurchaseEndlessModePopUp(true);
		GameObject.Find("GameManager").GetComponent<Purchaser>().BuyUnlockEndless();
	}

	public void Arcade() {
		customEvents.TitleScreen_PurchaseEndlessModePopUp(false);
		GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScene(0, "2Arcade");
	}

	private void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			mainMenu.SetActive(true);
			gameObject.SetActive(false);
		}
	}
}
