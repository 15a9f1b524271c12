// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi), not the real sign-in and leaderboard service: sign-in succeeds, the best reported score of each leaderboard and the achievements are kept in a file beside PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi {

	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration();
			}
		}
	}

	public enum LeaderboardStart { TopScores, PlayerCentered }

	public enum LeaderboardCollection { Public, Social }

	public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }

	public class LeaderboardScoreData {
		public bool Valid { get; internal set; }
		public string Id { get; internal set; }
		public IScore PlayerScore { get; internal set; }
	}
}

namespace GooglePlayGames {

	public class PlayGamesScore : IScore {
		public string userID { get; internal set; }
		public long value { get; internal set; }
		public string formattedValue { get; internal set; }

		public override string ToString() {
			return userID + ": " + formattedValue;
		}
	}

	public class PlayGamesLocalUser : ILocalUser {
		public bool authenticated { get; private set; }

		/// <summary>
		/// Sign-in here always succeeds at once, unlike Google Play Games, which asks its service
		/// and can report failure.
		/// </summary>
		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			callback(true);
		}
	}

	public class PlayGamesPlatform : ISocialPlatform {
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }
		private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		public ILocalUser localUser {
			get { return user; }
		}

		private static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "PlayGames.txt"); }
		}

		/// <summary>
		/// Kept lines, "leaderboard ID SCORE" and "achievement ID PROGRESS"; the highest of each ID
		/// counts.
		/// </summary>
		private static Dictionary<string, double> Kept() {
			var kept = new Dictionary<string, double>();
			foreach (string line in File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0]) {
				string key = line.Substring(0, line.LastIndexOf(' '));
				kept[key] = Math.Max(double.Parse(line.Substring(key.Length + 1)), kept.GetValueOrDefault(key));
			}
			return kept;
		}

		private static void Keep(string key, double value) {
			Dictionary<string, double> kept = Kept();
			kept[key] = Math.Max(value, kept.GetValueOrDefault(key));
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, kept.Select(p => p.Key + " " + p.Value));
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
			Instance = new PlayGamesPlatform();
		}

		public static void Activate() {
			Social.Active = Instance;
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			Keep("leaderboard " + board, score);
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Keep("achievement " + achievementID, progress);
			callback(true);
		}

		/// <summary>
		/// Answers the player's kept score, formatted for display, or no score when none was reported.
		/// </summary>
		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback) {
			double score;
			IScore player = Kept().TryGetValue("leaderboard " + leaderboardId, out score) ? new PlayGamesScore { userID = "player", value = (long)score, formattedValue = score.ToString("N0") } : null;
			callback(new LeaderboardScoreData { Valid = true, Id = leaderboardId, PlayerScore = player });
		}

		/// <summary>
		/// Only prints the kept entries to the console, where Play Games opens its own leaderboard
		/// screen.
		/// </summary>
		public void ShowLeaderboardUI() {
			Show("leaderboard");
		}

		public void ShowAchievementsUI() {
			Show("achievement");
		}

		private static void Show(string kind) {
			Console.WriteLine("Play Games " + kind + "s:" + string.Concat(Kept().Where(p => p.Key.StartsWith(kind + " ")).Select(p => " " + p.Key.Substring(kind.Length + 1) + "=" + p.Value)));
		}
	}
}
