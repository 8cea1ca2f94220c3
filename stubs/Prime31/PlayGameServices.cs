// Stand-in for the Prime31 Play Game Services Android plug-in (sign-in, leaderboards,
// achievements). A local player signs in; silent sign-in works only once a first sign-in has
// happened in this process. Best scores and unlocked achievements are kept in memory and printed
// when the game shows them. Answers come on a later frame, as from Google Play.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum GPGToastPlacement
	{
		Top
	}

	public static class PlayGameServices
	{
		/// The id the local player signs in with.
		public const string localPlayerId = "local-player";

		static bool signedIn;
		static bool signedInBefore;
		static Dictionary<string, long> bestScores = new Dictionary<string, long>();
		static List<string> achievements = new List<string>();

		/// The best score submitted to each leaderboard while signed in.
		public static IReadOnlyDictionary<string, long> bestScoresByLeaderboard { get { return bestScores; } }
		/// The ids of the unlocked achievements, in the order they were unlocked.
		public static IReadOnlyList<string> unlockedAchievements { get { return achievements; } }

		// The client id and flags only matter to Google Play.
		public static void init(string clientId, bool option1, bool option2, bool option3)
		{
		}

		// No toasts are drawn here.
		public static void setToastSettings(GPGToastPlacement placement)
		{
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		// The player picks the local account: signed in on the next frame.
		public static void authenticate()
		{
			Host.Post(SignIn);
		}

		public static void attemptSilentAuthentication()
		{
			Host.Post(() =>
			{
				if (signedInBefore) SignIn();
				else GPGManager.RaiseAuthenticationFailed("no account has signed in yet");
			});
		}

		static void SignIn()
		{
			signedIn = true;
			signedInBefore = true;
			Host.Print("[play games] signed in as " + localPlayerId);
			GPGManager.RaiseAuthenticationSucceeded(localPlayerId);
		}

		public static void showLeaderboards()
		{
			string line = "[play games] leaderboards:";
			if (bestScores.Count == 0) line += " no scores";
			foreach (KeyValuePair<string, long> entry in bestScores) line += " " + entry.Key + "=" + entry.Value;
			Host.Print(line);
		}

		public static void showAchievements()
		{
			string line = "[play games] achievements:";
			if (achievements.Count == 0) line += " none unlocked";
			foreach (string id in achievements) line += " " + id;
			Host.Print(line);
		}

		public static void submitScore(string leaderboardId, long score, string tag)
		{
			if (!signedIn)
			{
				GPGManager.PostSubmitScoreFailed(leaderboardId, "not signed in");
				return;
			}
			long best;
			bool newBest = !bestScores.TryGetValue(leaderboardId, out best) || score > best;
			if (newBest) bestScores[leaderboardId] = score;
			Dictionary<string, object> result = new Dictionary<string, object>();
			result["score"] = score;
			result["newBest"] = newBest;
			GPGManager.PostSubmitScoreSucceeded(leaderboardId, result);
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			if (achievements.Contains(achievementId)) return;
			achievements.Add(achievementId);
			if (showsCompletionNotification) Host.Print("[play games] achievement unlocked: " + achievementId);
		}

		/// Signs out, forgets the first sign-in, the scores, the achievements and the events'
		/// subscribers, for a fresh session in the same process.
		public static void Reset()
		{
			signedIn = false;
			signedInBefore = false;
			bestScores.Clear();
			achievements.Clear();
			GPGManager.Clear();
		}
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		// Never raised here: nothing signs the player out (the pragma quiets "never used").
#pragma warning disable CS0414
		public static event Action userSignedOutEvent;
#pragma warning restore CS0414
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static event Action<string, string> submitScoreFailedEvent;

		// Only this class may raise or clear its events, so the plug-in goes through these.
		internal static void RaiseAuthenticationSucceeded(string playerId)
		{
			if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId);
		}

		internal static void RaiseAuthenticationFailed(string error)
		{
			if (authenticationFailedEvent != null) authenticationFailedEvent(error);
		}

		internal static void PostSubmitScoreSucceeded(string leaderboardId, Dictionary<string, object> result)
		{
			Host.Post(() => { if (submitScoreSucceededEvent != null) submitScoreSucceededEvent(leaderboardId, result); });
		}

		internal static void PostSubmitScoreFailed(string leaderboardId, string error)
		{
			Host.Post(() => { if (submitScoreFailedEvent != null) submitScoreFailedEvent(leaderboardId, error); });
		}

		internal static void Clear()
		{
			authenticationSucceededEvent = null;
			authenticationFailedEvent = null;
			userSignedOutEvent = null;
			submitScoreSucceededEvent = null;
			submitScoreFailedEvent = null;
		}
	}
}
