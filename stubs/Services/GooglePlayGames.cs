// Stand-in for the Google Play Games plug-in: no sign-in here, so the player is not signed in unless a test sets a user; reports are logged and called back on a later frame.
using System;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser
	{
		public bool authenticated
		{
			get { return PlayGamesPlatform.s_UserId != null; }
		}
	}

	public class PlayGamesPlatform
	{
		internal static string s_UserId;

		static readonly PlayGamesPlatform s_Instance = new PlayGamesPlatform();

		readonly PlayGamesLocalUser m_LocalUser = new PlayGamesLocalUser();

		public static PlayGamesPlatform Instance
		{
			get { return s_Instance; }
		}

		public PlayGamesLocalUser localUser
		{
			get { return m_LocalUser; }
		}

		// For a test's own call only: the player signed in as this user id (null: signed out).
		public static void SetSignedInUser(string userId)
		{
			s_UserId = userId;
		}

		public string GetUserId()
		{
			return s_UserId;
		}

		public string GetAccessToken()
		{
			return s_UserId == null ? null : "token-" + s_UserId;
		}

		// Succeeds only for a signed-in player.
		void Report(string what, Action<bool> callback)
		{
			bool success = s_UserId != null;
			Debug.Log("[playgames] " + what + (success ? "" : ": not signed in"));
			DeviceLoop.Post(() => callback?.Invoke(success));
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Report("achievement " + achievementID + " progress " + progress, callback);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Report("leaderboard " + board + " score " + score, callback);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("[playgames] show achievements" + (s_UserId != null ? "" : ": not signed in"));
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Debug.Log("[playgames] show leaderboard " + leaderboardId + (s_UserId != null ? "" : ": not signed in"));
		}
	}
}
