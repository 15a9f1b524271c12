/*
 * Connects to Google Play Games for leaderboards and achievements. Awake activates the Play Games
 * platform so the Social API calls go to it. Start signs the user in; on success it uploads the
 * local highscores and fetches the player's own leaderboard entries. Remote scores higher than the
 * local ones replace them in PlayerPrefs, the arcade result can also mark endless mode as
 * unlocking, and after any change the main menu scene is reloaded to show the new values.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GameServicesManager : MonoBehaviour {

	private string arcadeLeaderboardID;
	private string endlessLeaderboardID;
	
	private GameManager manager;
	
	void Awake() {
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration .Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = false;
		PlayGamesPlatform.Activate();
	 	
		arcadeLeaderboardID = "YOUR_ARCADE_LEADERBOARD_ID";
		endlessLeaderboardID = "YOUR_ENDLESS_LEADERBOARD_ID";
	}
	
	void Start() {
		manager = GameObject.Find("GameManager").GetComponent<GameManager>();
		
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				PostLocalScores();
				GetScores();
			}
		});
	}
	
	private void GetScores() {
		// Captured by both callbacks; only the arcade callback checks it and triggers the reload.
		bool toBeReloaded = false;
		// PlayerCentered with a row count of 1 requests only the signed-in player's own entry.
		PlayGamesPlatform.Instance.LoadScores(
			endlessLeaderboardID,
			LeaderboardStart.PlayerCentered,
			1,
			LeaderboardCollection.Public,
			LeaderboardTimeSpan.AllTime,
		  	(LeaderboardScoreData data) => {
				Debug.Log (data.Valid);
				Debug.Log (data.Id);
				Debug.Log (data.PlayerScore);
				Debug.Log(data.PlayerScore?.userID);
				Debug.Log(data.PlayerScore?.formattedValue);
				// The remote value only ever raises a local score, never lowers it.
				if (data.PlayerScore != null && data.PlayerScore.value > PlayerPrefs.GetInt("endless")) {
					PlayerPrefs.SetInt("endless", (int)data.PlayerScore.value);
					toBeReloaded = true;
				}
		});
		PlayGamesPlatform.Instance.LoadScores(
			arcadeLeaderboardID,
			LeaderboardStart.PlayerCentered,
			1,
			LeaderboardCollection.Public,
			LeaderboardTimeSpan.AllTime,
		  	(LeaderboardScoreData data) => {
				Debug.Log (data.Valid);
				Debug.Log (data.Id);
				Debug.Log (data.PlayerScore);
				Debug.Log(data.PlayerScore?.userID);
				Debug.Log(data.PlayerScore?.formattedValue);
				if (data.PlayerScore != null && data.PlayerScore.value > PlayerPrefs.GetInt("arcade")) {
					PlayerPrefs.SetInt("arcade", (int)data.PlayerScore.value + 1);
					toBeReloaded = true;
				}
				// An arcade score above 10 moves a locked endless mode (0) to state 1, which the
				// main menu shows as the unlocking animation.
				if ((PlayerPrefs.GetInt("arcade") > 10) && PlayerPrefs.GetInt("endlessUnlocked") == 0) {
					PlayerPrefs.SetInt("endlessUnlocked", 1);
					toBeReloaded = true;
				}
				if (toBeReloaded) {
					GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScene(0.0f, "1MainMenu");
				}
		});
	}
	
	public void PostArcadeScore(int score) {
		if (Social.localUser.authenticated) {
			Social.ReportScore(score, arcadeLeaderboardID, (bool success) => {
			});
		}
	}
	
	public void PostEndlessScore(int score) {
		if (Social.localUser.authenticated) {
			Social.ReportScore(score, endlessLeaderboardID, (bool success) => {
			});
		}
	}
	
	public void OpenLeaderboards() {
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI();
		} else {
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					PostLocalScores();
					Social.ShowLeaderboardUI();
				}
			});
		}
	}
	
	public void PostAchievement(string id) {
		if (Social.localUser.authenticated) {
			// Progress of 100 reports the achievement as fully completed.
			Social.ReportProgress(id, 100.0f, (bool success) => {
			});
		}
	}
	
	public void OpenAchievements() {
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI();
		} else {
			Social.localUser.Authenticate((bool success) => {
				PostLocalScores();
                Social.ShowAchievementsUI();
			});
		}
	}
	
	/// <summary>
	/// Reads highscores through the GameManager, so it needs manager to have been set in Start.
	/// </summary>
	private void PostLocalScores() {
		PostArcadeScore(manager.GetUserPlayerPrefs().GetArcadeHighscore());
		PostEndlessScore(manager.GetUserPlayerPrefs().GetEndlessHighscore());
	}
}
