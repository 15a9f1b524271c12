// Stand-in for the Unity engine's service front-ends (Social, UnityEngine.SocialPlatforms, UnityEngine.Analytics, UnityEngine.Advertisements), not the real services: calls go to the active platform or are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore {
		string userID { get; }
		long value { get; }
		string formattedValue { get; }
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}
}

namespace UnityEngine {

	/// <summary>
	/// Routes each call to the active platform.
	/// </summary>
	public static class Social {
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser {
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ShowLeaderboardUI() {
			Active.ShowLeaderboardUI();
		}

		public static void ShowAchievementsUI() {
			Active.ShowAchievementsUI();
		}
	}
}

namespace UnityEngine.Analytics {

	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Console.WriteLine("Analytics: " + customEventName + string.Concat(eventData.Select(p => " " + p.Key + "=" + p.Value)));
		}
	}
}

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		/// <summary>
		/// Always ready here, and Show only prints a line, unlike Unity Ads, where IsReady is false
		/// until an ad has loaded and Show plays it.
		/// </summary>
		public static bool IsReady() {
			return true;
		}

		public static void Show() {
			Console.WriteLine("Video ad shown");
		}
	}
}
