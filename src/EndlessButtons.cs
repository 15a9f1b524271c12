/*
 * Activates one of three endless-mode panels from the stored unlock state: 0 locked, 1 just
 * unlocked, anything else unlocked.
 */
using UnityEngine;

public class EndlessButtons : MonoBehaviour {
	
	public GameObject endlessUnlocked;
	public GameObject endlessUnlocking;
	public GameObject endlessLocked;
	
	private GameManager manager;
	private UserPlayerPrefs userPrefs;
	
	void Start () {
		manager = GameObject.Find("GameManager").GetComponent<GameManager>();
		userPrefs = manager.GetUserPlayerPrefs();
		
		switch(userPrefs.GetEndlessUnlocked()) {
		case 0:
			endlessLocked.SetActive(true);
			break;
		case 1:
			endlessUnlocking.SetActive(true);
			// State 1 is moved to 2 at once, so the unlocking panel appears on this visit only.
			userPrefs.SetEndlessUnlocked(2);
			break;
		default:
			endlessUnlocked.SetActive(true);
			break;
		}
	}
}
