// Stand-in for the engine's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): its own local platform, where no sign-in service can be had.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		// The platform in use: the engine's own unless a sign-in kit puts its own here.
		public static ISocialPlatform Active { get; set; } = new Local();

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportProgress(string achievementID, double progress, Action<bool> callback);

		void ReportScore(long score, string board, Action<bool> callback);

		void ShowAchievementsUI();

		void ShowLeaderboardUI();
	}

	// The engine's own platform. Sign-in fails unless a test sets SignInAvailable; a report is logged and
	// answers whether the user is signed in.
	public class Local : ISocialPlatform
	{
		public static bool SignInAvailable;

		readonly LocalUser m_User = new LocalUser();

		public ILocalUser localUser
		{
			get { return m_User; }
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("[social] report progress " + achievementID + " " + progress + (m_User.authenticated ? "" : " (not signed in)"));
			if (callback != null)
				callback(m_User.authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("[social] report score " + score + " to " + board + (m_User.authenticated ? "" : " (not signed in)"));
			if (callback != null)
				callback(m_User.authenticated);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("[social] show achievements");
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("[social] show leaderboard");
		}
	}

	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = Local.SignInAvailable;
			Debug.Log("[social] sign-in " + (authenticated ? "succeeded" : "failed: no sign-in service"));
			if (callback != null)
				callback(authenticated);
		}
	}
}
