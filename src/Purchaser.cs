using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys and restores the endless unlock and no-ads through the store; an unpaid answer only logs.
/// </summary>
public class Purchaser : MonoBehaviour {

	public string endlessProductId = "YOUR_UNLOCK_ENDLESS_PRODUCT_ID";
	public string noAdsProductId = "YOUR_NO_ADS_PRODUCT_ID";

	public void BuyUnlockEndless() {
		Store.Buy(endlessProductId, (bool paid) => Bought(endlessProductId, paid));
	}

	public void BuyNoAds() {
		Store.Buy(noAdsProductId, (bool paid) => Bought(noAdsProductId, paid));
	}

	public void RestorePurchases() {
		Store.Restore((string[] products) => {
			Debug.Log("restored purchases: " + products.Length);
			foreach (string product in products) {
				Bought(product, true);
			}
		});
	}

	/// <summary>
	/// A paid endless unlock plays the unlocking panel on the reloaded menu; paid no-ads removes
	/// the ads at once.
	/// </summary>
	private void Bought(string product, bool paid) {
		if (!paid) {
			Debug.Log("purchase not paid: " + product);
		} else if (product == endlessProductId) {
			PlayerPrefs.SetInt("endlessUnlocked", 1);
			GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScene(0.0f, "1MainMenu");
		} else if (product == noAdsProductId) {
			PlayerPrefs.SetInt("noAds", 1);
			GetComponent<AdmobManager>().DestroyAds();
		}
	}
}
