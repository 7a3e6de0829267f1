// Stand-in for the Facebook SDK's FB: no sign-in here, so the player is not logged in unless a test sets a user; a feed post is logged and answered on a later frame.
using System.Collections.Generic;
using UnityEngine;

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text { get; internal set; }

	public string Error { get; internal set; }
}

public static class FB
{
	static string s_UserId;

	static int s_Posts;

	public static string AppId { get; set; } = "0";

	public static bool IsLoggedIn
	{
		get { return s_UserId != null; }
	}

	public static string UserId
	{
		get { return s_UserId ?? ""; }
	}

	// For a test's own call only: the player logged in as this user id (null: logged out).
	public static void SetSignedInUser(string userId)
	{
		s_UserId = userId;
	}

	// Posts to the logged-in player's feed; fails when no one is logged in.
	public static void Feed(string to = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
	{
		FBResult result = new FBResult();
		if (s_UserId == null)
			result.Error = "not logged in";
		else
			result.Text = "{\"id\":\"" + s_UserId + "_" + ++s_Posts + "\"}";
		Debug.Log("[facebook] feed " + link + " \"" + linkName + "\" \"" + linkCaption + "\" " + picture + ": " + (result.Error ?? result.Text));
		if (callback != null)
			DeviceLoop.Post(() => callback(result));
	}
}
