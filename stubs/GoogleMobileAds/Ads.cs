// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), not the real ad service: ads load at once and print a line when shown.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd {
		/// <summary>
		/// Whether the service has an ad to give; a test may set it to false.
		/// </summary>
		public static bool filled = true;
		private readonly string adUnitId;
		private bool loaded;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = filled;
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			Console.WriteLine("Interstitial ad shown: " + adUnitId);
			loaded = false;
		}

		public void Destroy() {
			loaded = false;
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class BannerView {
		private readonly string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
		}

		public void Show() {
			Console.WriteLine("Banner ad shown: " + adUnitId);
		}

		public void Hide() {
			Console.WriteLine("Banner ad hidden: " + adUnitId);
		}

		public void Destroy() {
			Console.WriteLine("Banner ad destroyed: " + adUnitId);
		}
	}
}
