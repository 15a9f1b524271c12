/*
 * ShowCrossPromotion activates the held panel, which must be assigned first.
 */
using UnityEngine;

public class MyCrossPromotion : MonoBehaviour {

	public GameObject panel;

	public void ShowCrossPromotion() {
		panel.SetActive(true);
	}
}
