using UnityEngine;

/// <summary>
/// The game's log: passes to the engine's Debug. Initialize turns the plain logs and warnings on
/// for a debug build and off otherwise; errors always go out.
/// </summary>
public static class RMDebug
{
	private static bool s_Enabled = true;

	public static void Initialize()
	{
		s_Enabled = Debug.isDebugBuild;
	}

	public static void Log(object message)
	{
		if (s_Enabled)
		{
			Debug.Log(message);
		}
	}

	public static void LogWarning(object message)
	{
		if (s_Enabled)
		{
			Debug.LogWarning(message);
		}
	}

	public static void LogError(object message)
	{
		Debug.LogError(message);
	}

	public static void LogErrorFormat(string format, params object[] args)
	{
		Debug.LogErrorFormat(format, args);
	}
}
