using UnityEngine;

/// <summary>
/// The player's own stored values: flags are on at 1, the endless unlock state is 0 locked,
/// 1 just unlocked and 2 unlocked.
/// </summary>
public class UserPlayerPrefs : MonoBehaviour {

	public bool isNoAdsEnabled() {
		return PlayerPrefs.GetInt("noAds") == 1;
	}

	public bool isMusicEnabled() {
		return PlayerPrefs.GetInt("music") == 1;
	}

	public bool isSfxEnabled() {
		return PlayerPrefs.GetInt("sfx") == 1;
	}

	public int GetArcadeHighscore() {
		return PlayerPrefs.GetInt("arcade");
	}

	public int GetEndlessHighscore() {
		return PlayerPrefs.GetInt("endless");
	}

	public void SetEndlessHighscore(int score) {
		PlayerPrefs.SetInt("endless", score);
	}

	public int GetEndlessUnlocked() {
		return PlayerPrefs.GetInt("endlessUnlocked");
	}

	public void SetEndlessUnlocked(int state) {
		PlayerPrefs.SetInt("endlessUnlocked", state);
	}

	/// <summary>
	/// Counts plays since the last revive offer and returns the new count.
	/// </summary>
	public int AddToRevive() {
		PlayerPrefs.SetInt("revive", PlayerPrefs.GetInt("revive") + 1);
		return PlayerPrefs.GetInt("revive");
	}

	public void ResetRevive() {
		PlayerPrefs.SetInt("revive", 0);
	}
}
