/*
 * Each method opens one of the four public address fields through Application.OpenURL, so changing
 * a field changes where that action leads.
 */
using UnityEngine;

public class OpenURLManager : MonoBehaviour {

	public string facebookUrl = "YOUR_FACEBOOK_PAGE_URL";
	public string twitterUrl = "YOUR_TWITTER_PAGE_URL";
	public string moreGamesUrl = "YOUR_MORE_GAMES_URL";
	public string rateUsUrl = "YOUR_STORE_PAGE_URL";

	public void Facebook() {
		Application.OpenURL(facebookUrl);
	}

	public void Twitter() {
		Application.OpenURL(twitterUrl);
	}

	public void MoreGames() {
		Application.OpenURL(moreGamesUrl);
	}

	public void RateUs() {
		Application.OpenURL(rateUsUrl);
	}
}
