// Stand-in for the Google Play Games plugin (outside code, not available here): the user signs in
// at once, scores and achievements are kept in memory and logged instead of being sent.
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance;

		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public Dictionary<string, double> achievements = new Dictionary<string, double>();

		LocalUser user = new LocalUser();

		class LocalUser : ILocalUser
		{
			public bool signedIn;

			public bool authenticated { get { return signedIn; } }

			/// <summary>
			/// Sign-in succeeds at once and always reports true here, while the real plugin asks
			/// the Play Games service and can fail or be cancelled.
			/// </summary>
			public void Authenticate(System.Action<bool> callback)
			{
				signedIn = true;
				Debug.Log("PlayGames: user signed in");
				if (callback != null)
					callback(true);
			}
		}

		PlayGamesPlatform()
		{
		}

		public static void InitializeInstance(PlayGamesClientConfiguration config)
		{
			if (Instance != null)
			{
				Debug.LogWarning("PlayGames: already initialised");
				return;
			}
			Instance = new PlayGamesPlatform();
			Debug.Log("PlayGames: initialised");
		}

		public static PlayGamesPlatform Activate()
		{
			if (Instance == null)
				Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			Debug.Log("PlayGames: activated");
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void SignOut()
		{
			user.signedIn = false;
			Debug.Log("PlayGames: user signed out");
		}

		/// <summary>
		/// Scores stay in memory, keeping the highest per board, and are only logged; the real
		/// plugin sends them to the Play Games service.
		/// </summary>
		public void ReportScore(long score, string board, System.Action<bool> callback)
		{
			bool ok = user.signedIn;
			if (ok)
			{
				long best;
				if (!scores.TryGetValue(board, out best) || score > best)
					scores[board] = score;
				Debug.Log("PlayGames: score " + score + " reported to " + board + " (best " + scores[board] + ")");
			}
			else
			{
				Debug.LogWarning("PlayGames: not signed in, score " + score + " for " + board + " not reported");
			}
			if (callback != null)
				callback(ok);
		}

		public void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
		{
			bool ok = user.signedIn;
			if (ok)
			{
				double old;
				if (!achievements.TryGetValue(achievementID, out old) || progress > old)
					achievements[achievementID] = progress;
				Debug.Log("PlayGames: achievement " + achievementID + " at " + achievements[achievementID]);
			}
			else
			{
				Debug.LogWarning("PlayGames: not signed in, progress for " + achievementID + " not reported");
			}
			if (callback != null)
				callback(ok);
		}

		public void ShowAchievementsUI()
		{
			StringBuilder sb = new StringBuilder("PlayGames: achievements UI");
			foreach (KeyValuePair<string, double> pair in achievements)
				sb.Append("\n  ").Append(pair.Key).Append(": ").Append(pair.Value);
			if (achievements.Count == 0)
				sb.Append(" (none yet)");
			Debug.Log(sb.ToString());
		}

		public void ShowLeaderboardUI()
		{
			StringBuilder sb = new StringBuilder("PlayGames: leaderboard UI");
			foreach (KeyValuePair<string, long> pair in scores)
				sb.Append("\n  ").Append(pair.Key).Append(": ").Append(pair.Value);
			if (scores.Count == 0)
				sb.Append(" (no scores yet)");
			Debug.Log(sb.ToString());
		}
	}
}
