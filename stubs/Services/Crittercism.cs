// Stand-in for the Crittercism crash reporter on Android: handled exceptions are logged.
using System;
using UnityEngine;

public static class CrittercismAndroid
{
	public static void LogHandledException(Exception e)
	{
		Debug.Log("[crittercism] handled exception: " + e);
	}
}
