/*
 * Shows a Unity Ads video only when one is ready; otherwise nothing happens.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour {

	public void ShowSimpleVideoAd() {
		if (Advertisement.IsReady()) {
			Advertisement.Show();
		}
	}
}
