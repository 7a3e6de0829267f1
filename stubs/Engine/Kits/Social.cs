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
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}

	// The engine's own platform. Sign-in fails unless a test sets SignInAvailable.
	public class Local : ISocialPlatform
	{
		public static bool SignInAvailable;

		readonly LocalUser m_User = new LocalUser();

		public ILocalUser localUser
		{
			get { return m_User; }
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
