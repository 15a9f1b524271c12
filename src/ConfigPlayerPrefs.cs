/*
 * Keeps gameplay tuning values in PlayerPrefs as integers and exposes them through getters, some
 * of which rescale to floats. Start first applies a bundled text resource, then downloads a remote
 * file of the same format in a coroutine. Both go through SetValues, which writes only whitelisted
 * keys and accepts a file only if its version is newer than the stored one. Getters read
 * PlayerPrefs on every call, so a newly applied file takes effect at once; a key never written
 * reads as 0.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ConfigPlayerPrefs : MonoBehaviour {

	/// <summary>
	/// Keys ending in _x10, _x100 or _x1000 hold the value multiplied by that factor so it fits an
	/// integer; their getters divide it back.
	/// </summary>
	private const string powerUpPerCentChance = "powerUpPerCentChance";
	private const string reviveScreenDelay = "reviveScreenDelay";
	private const string characterFadeSpeed_x100 = "characterFadeSpeed_x100";
	private const string reviveDuration = "reviveDuration";
	private const string maxDifficultyLevel = "maxDifficultyLevel";
	private const string obstacleMovementMinDuration_x10 = "obstacleMovementMinDuration_x10";
	private const string obstacleMovementDurationDecreaseModifier_x1000 = "obstacleMovementDurationDecreaseModifier_x1000";
	private const string shockProjectileSpeed = "shockProjectileSpeed";
	private const string shockShootMinRate_x10 = "shockShootMinRate_x10";
	private const string shockShootRateDecreaseModifier_x1000 = "shockShootRateDecreaseModifier_x1000";
	private const string gapFadeSpeed = "gapFadeSpeed";
	private const string gapAlphaLimitPerCent = "gapAlphaLimitPerCent";
	private const string doubleObstacleMinLevel = "doubleObstacleMinLevel";
	private const string doubleObstacleLineMinLevel = "doubleObstacleLineMinLevel";
	private const string shockMinLevel = "shockMinLevel";
	private const string gapMinLevel = "gapMinLevel";
	private const string powerUpMinLevel = "powerUpMinLevel";
	private const string timerMinLevel = "timerMinLevel";
	private const string timerMinSeconds = "timerMinSeconds";
	private const string timerNumberOfLevelsIncrementation = "timerNumberOfLevelsIncrementation";
	private const string timerSecondsIncrementation = "timerSecondsIncrementation";
	private const string timerFadeIntensityPerCent = "timerFadeIntensityPerCent";
	private const string numberOfPlaysForRevive = "numberOfPlaysForRevive";
	private const string hackedRate_x100 = "hackedRate_x100";
	
	/// <summary>
	/// Whitelist checked by SetValues; a key absent here is ignored when loading, even if a getter
	/// reads it.
	/// </summary>
	private static readonly string[] configKeys = {
		powerUpPerCentChance, reviveScreenDelay, characterFadeSpeed_x100, reviveDuration,
		maxDifficultyLevel, obstacleMovementMinDuration_x10, obstacleMovementDurationDecreaseModifier_x1000,
		shockProjectileSpeed, shockShootMinRate_x10, shockShootRateDecreaseModifier_x1000,
		gapFadeSpeed, gapAlphaLimitPerCent, doubleObstacleMinLevel, doubleObstacleLineMinLevel,
		shockMinLevel, gapMinLevel, powerUpMinLevel, timerMinLevel, timerMinSeconds,
		timerNumberOfLevelsIncrementation, timerSecondsIncrementation, timerFadeIntensityPerCent,
		numberOfPlaysForRevive, hackedRate_x100
	};
	
	public string fileName = "properties";
	public string externalFile = "https://config.example/Dynamic%20Values/Android/Infiltrate_Android_Properties.txt";
	
	public int GetPowerUpPerCentChance() {
		return PlayerPrefs.GetInt(powerUpPerCentChance);
	}
	
	/// <summary>
	/// Stored as a whole number, so the returned float has no fractional part.
	/// </summary>
	public float GetReviveScreenDelay() {
		return PlayerPrefs.GetInt(reviveScreenDelay);
	}
	
	public float GetCharacterFadeSpeed() {
		// Example: a stored 150 gives 1.5.
		return (((float) PlayerPrefs.GetInt(characterFadeSpeed_x100)) / 100);
	}
	
	public float GetReviveDuration() {
		return PlayerPrefs.GetInt(reviveDuration);
	}
	
	public int GetMaxDifficultyLevel() {
		return PlayerPrefs.GetInt(maxDifficultyLevel);
	}
	
	public float GetObstacleMovementMinDuration() {
		return (((float) PlayerPrefs.GetInt(obstacleMovementMinDuration_x10) / 10));
	}
	
	public float GetObstacleMovementDurationDecreaseModifier() {
		// Example: a stored 25 gives 0.025.
		return (((float) PlayerPrefs.GetInt(obstacleMovementDurationDecreaseModifier_x1000) / 1000));
	}
	
	public float GetShockProjectileSpeed() {
		return PlayerPrefs.GetInt(shockProjectileSpeed);
	}
	
	public float GetShockShootMinRate() {
		return (((float) PlayerPrefs.GetInt(shockShootMinRate_x10)) / 10);
	}
	
	public float GetShockShootRateDecreaseModifier() {
		return (((float) PlayerPrefs.GetInt(shockShootRateDecreaseModifier_x1000)) / 1000);
	}
	
	public float GetGapFadeSpeed() {
		return PlayerPrefs.GetInt(gapFadeSpeed);
	}
	
	public float GetGapAlphaLimitPerCent() {
		return PlayerPrefs.GetInt(gapAlphaLimitPerCent);
	}
	
	public int GetDoubleObstacleMinLevel() {
		return PlayerPrefs.GetInt(doubleObstacleMinLevel);
	}
	
	public int GetDoubleObstacleLineMinLevel() {
		return PlayerPrefs.GetInt(doubleObstacleLineMinLevel);
	}
	
	public int GetShockMinLevel() {
		return PlayerPrefs.GetInt(shockMinLevel);
	}
	
	public int GetGapMinLevel() {
		return PlayerPrefs.GetInt(gapMinLevel);
	}
	
	public int GetPowerUpMinLevel() {
		return PlayerPrefs.GetInt(powerUpMinLevel);
	}
	
	public int GetTimerMinLevel() {
		return PlayerPrefs.GetInt(timerMinLevel);
	}
	
	public int GetTimerMinSeconds() {
		return PlayerPrefs.GetInt(timerMinSeconds);
	}
	
	public int GetTimerNumberOfLevelsIncrementation() {
		return PlayerPrefs.GetInt(timerNumberOfLevelsIncrementation);
	}
	
	public int GetTimerSecondsIncrementation() {
		return PlayerPrefs.GetInt(timerSecondsIncrementation);
	}
	
	public float GetTimerFadeIntensity() {
		// The percentage comes back as a fraction, e.g. 40 gives 0.4.
		return ((float) PlayerPrefs.GetInt(timerFadeIntensityPerCent) / 100f);
	}
	
	public int GetNumberOfPlaysForRevive() {
		return PlayerPrefs.GetInt(numberOfPlaysForRevive);
	}
	
	public float GetHackedRate() {
		return (((float) PlayerPrefs.GetInt(hackedRate_x100)) / 100);
	}
	
	void Start () {
		// A starting version of 0 lets any bundled or remote file with a version above 0 be
		// applied.
		if (!PlayerPrefs.HasKey("version")) {
			PlayerPrefs.SetInt("version", 0);
		}
		// Defaults are applied synchronously before the download starts, so the bundled values are
		// in place while the request is pending.
		SetFromDefault();
		StartCoroutine(SetFromExternal());
	}

	private void SetFromDefault() {
		TextAsset txt = (TextAsset) Resources.Load(fileName);
		SetValues(txt.text);
	}
	
	private IEnumerator SetFromExternal() {
		WWW www = new WWW(externalFile);
		
		// Suspends until the download finishes, then passes the body to SetValues the same way as
		// the bundled file.
		yield return www;
		
		Debug.Log(www.text);
		SetValues(www.text);
	}
	
	/// <summary>
	/// Parses one "key=value" line at a time with an integer value. A version line whose value is
	/// not above the stored version ends parsing, so every later line is dropped; a newer version
	/// is stored and parsing continues. Lines before the version line are not gated. Example:
	/// stored 3, file 3 writes nothing after the version line; file 4 sets version to 4 and
	/// overwrites the listed keys.
	/// </summary>
	private void SetValues(string properties) {
		StringReader reader = new StringReader(properties);
		
		string line;
		while ((line = reader.ReadLine()) != null) {
			
			string key = line.Split('=')[0];
			int value = System.Int32.Parse(line.Split('=')[1]);
			
			if (key == "version") {
				Debug.Log("current version: " + PlayerPrefs.GetInt("version") + "; available version: " + value);
			}
			if (key == "version" && value <= PlayerPrefs.GetInt("version")) {
				return;
			}
			// Keys other than version that are not in configKeys are skipped.
			if (key != "version" && System.Array.IndexOf(configKeys, key) < 0) {
				continue;
			}
			PlayerPrefs.SetInt(key, value);
		}
	}
}
