/*
 * Shows AdMob banner and interstitial ads unless the player's no-ads flag is set. SetBannerVisible
 * and ShowInterstitial check that flag again before acting. Start finds the GameManager object by
 * name, builds one request and starts loading both ads; that request is reused for each later
 * interstitial reload.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour {
	
	private InterstitialAd interstitial;
	private BannerView banner;
	private AdRequest request;
	private GameManager manager;
	
	private string interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	private string bannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
	
	/// <summary>
	/// Counts ShowInterstitial calls since the last interstitial that was actually shown.
	/// </summary>
	private int interstitialCalls = 0;
	
	void Start() {
		manager = GameObject.Find("GameManager").GetComponent<GameManager>();
		if (!manager.GetUserPlayerPrefs().isNoAdsEnabled()) {
			request = new AdRequest.Builder().Build();
			interstitial = new InterstitialAd(interstitialAdUnitId);
			interstitial.LoadAd(request);
			banner = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
			banner.LoadAd(request);
		}
	}
	
	public void SetBannerVisible(bool isVisible) {
		if (banner != null && !manager.GetUserPlayerPrefs().isNoAdsEnabled()) {
			if (isVisible) banner.Show();
			else banner.Hide();
		}
	}
	
	public void ShowInterstitial() {
		if (!manager.GetUserPlayerPrefs().isNoAdsEnabled()) {
			interstitialCalls++;
			// A player whose arcade highscore is above 10 sees an ad every second call; any other
			// player sees one every third call (highscore 5 shows on the third). If no ad has
			// loaded yet, the counter is not reset, so the next call that finds a loaded ad shows
			// it.
			if ((manager.GetUserPlayerPrefs().GetArcadeHighscore() > 10 && interstitialCalls >= 2) || interstitialCalls >= 3) {
				if (interstitial.IsLoaded()) {
				    interstitial.Show();
					// Each interstitial object is used once: after showing, it is destroyed, and a
					// new one is created and loaded for next time.
					interstitial.Destroy();
					interstitial = null;
				    interstitial = new InterstitialAd(interstitialAdUnitId);
					interstitial.LoadAd(request);
					interstitialCalls = 0;
				}
			}
		}
	}
	
	public void DestroyAds() {
		if (interstitial != null) {
			interstitial.Destroy();
		}
		if (banner != null) {
			banner.Destroy();
		}
	}
}
