/*
 * Events that carry a value go through Send, which wraps the single key and value in a one-entry
 * dictionary. The others pass an empty dictionary to Analytics.CustomEvent directly.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Each method sends an analytics custom event of its own name, with its argument.
/// </summary>
public class UnityCustomEvents : MonoBehaviour {

	private void Send(string eventName, string key, object value) {
		Analytics.CustomEvent(eventName, new Dictionary<string, object> { { key, value } });
	}

	/// <summary>
	/// An event without a value still passes an empty dictionary, not null.
	/// </summary>
	public void TitleScreen_TapArcadeMode() {
		Analytics.CustomEvent("TitleScreen_TapArcadeMode", new Dictionary<string, object>());
	}

	/// <summary>
	/// The bool or int argument is boxed into the dictionary as an object. EndlessMode_Lose and the
	/// Retry event both send their number under the same key, "score".
	/// </summary>
	public void TitleScreen_EndlessMode(bool locked) {
		Send("TitleScreen_EndlessMode", "locked", locked);
	}

	public void TitleScreen_PurchaseEndlessModePopUp(bool buy) {
		Send("TitleScreen_PurchaseEndlessModePopUp", "buy", buy);
	}

	public void Options_MoreGames() {
		Analytics.CustomEvent("Options_MoreGames", new Dictionary<string, object>());
	}

	public void Options_RateUs() {
		Analytics.CustomEvent("Options_RateUs", new Dictionary<string, object>());
	}

	public void EndlessMode_Start() {
		Analytics.CustomEvent("EndlessMode_Start", new Dictionary<string, object>());
	}

	public void EndlessMode_Lose(int score) {
		Send("EndlessMode_Lose", "score", score);
	}

	public void EndlessModeCompleteScreen_Retry(int score) {
		Send("EndlessModeCompleteScreen_Retry", "score", score);
	}

	public void EndlessModeCompleteScreen_NoAds() {
		Analytics.CustomEvent("EndlessModeCompleteScreen_NoAds", new Dictionary<string, object>());
	}

	public void EndlessModeCompleteScreen_RateUs() {
		Analytics.CustomEvent("EndlessModeCompleteScreen_RateUs", new Dictionary<string, object>());
	}
}
