using UnityEngine;
using GALBENO.PACKET;
using GooglePlayGames;

/// <summary>
/// A screen with the Google/Facebook sign-in (Main3D, Setting3D): the sign-in is sent to the server,
/// and when it belongs to another account the player chooses which account to keep.
/// </summary>
public abstract class PlatformSceneBase : SceneBase
{
	public GameObject ConnectPopup;
	public UILabel ThisAccountLbl;
	public UILabel OtherAccountLbl;

	private PlatformType ConnectPlatform = PlatformType.None;
	private string PlatformId = string.Empty;
	private string PlatformKey = string.Empty;
	private AppDataPlatFormLogin OtherAccount = null;

	protected void ClickSound()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
	}

	/// <summary>
	/// Shows which sign-ins are on.
	/// </summary>
	protected abstract void ShowPlatformState();

	protected virtual void OpenConnectPopup()
	{
		ConnectPopup.SetActive(true);
	}

	protected virtual void HideConnectPopup()
	{
		ConnectPopup.SetActive(false);
	}

	#region Platform sign-in
	public void OnClickGoogle()
	{
		ClickSound();
		if (GlobalData.instance.isGoogleLogin)
		{
			return;
		}
		if (!PlayGamesPlatform.Instance.localUser.authenticated)
		{
			Debug.Log("Google sign-in: not signed in");
			return;
		}
		PlatformLogin(PlatformType.Google, PlayGamesPlatform.Instance.GetUserId(), PlayGamesPlatform.Instance.GetAccessToken());
	}

	public void OnClickFacebook()
	{
		ClickSound();
		if (GlobalData.instance.isFacebookLogin)
		{
			return;
		}
		if (!FB.IsLoggedIn)
		{
			Debug.Log("Facebook sign-in: not logged in");
			return;
		}
		PlatformLogin(PlatformType.Facebook, FB.UserId, string.Empty);
	}

	void PlatformLogin(PlatformType type, string id, string key)
	{
		ConnectPlatform = type;
		PlatformId = id;
		PlatformKey = key;
		OtherAccount = null;
		NetManager.Instance.netproto.Platform = type;

		LoadingCircle.instance.Show();
		NetManager.Instance.netproto.PlatformLoginReq((ePLATFORM_TYPE)type, id, key, PlatformLoginDone());
	}

	// The end of the sign-in being connected: Google's or Facebook's.
	System.Action PlatformLoginDone()
	{
		if (ConnectPlatform.Equals(PlatformType.Google))
		{
			return PlatformLoginProcessGoogle;
		}
		return PlatformLoginProcessFacebook;
	}

	/// <summary>
	/// The sign-in belongs to another account: the player chooses which one to keep.
	/// </summary>
	public void SetConnectPopup(AppDataPlatFormLogin info)
	{
		if (info == null || string.IsNullOrEmpty(info.user_id) || info.user_id.Equals(UserData.instance.get_userid()))
		{
			return;
		}

		OtherAccount = info;
		ThisAccountLbl.text = string.Format("{0}\n{1:#,###0} / {2:#,###0}", UserData.instance.UserInfo.user.nickname, UserData.instance.UserInfo.user.money.gold_qty, UserData.instance.UserInfo.user.money.rcash_qty);
		OtherAccountLbl.text = string.Format("{0}\n{1:#,###0} / {2:#,###0}\n{3:yyyy-MM-dd}", info.nickname, info.gold, info.rcash, info.signup_date);
		OpenConnectPopup();
		SingleObject<SceneMgr>.instance.isNoBack = true;
	}

	/// <summary>
	/// Google is linked to this account (unless the account choice is still open).
	/// </summary>
	public void PlatformLoginProcessGoogle()
	{
		if (ConnectPopup.activeSelf)
		{
			return;
		}
		GlobalData.instance.isGoogleLogin = true;
		LeaderboardManager.SendLeaguePointToGoogleeaderboard();
		ShowPlatformState();
	}

	public void PlatformLoginProcessFacebook()
	{
		if (ConnectPopup.activeSelf)
		{
			return;
		}
		GlobalData.instance.isFacebookLogin = true;
		GlobalData.instance.FaceBookName = UserData.instance.UserInfo.user.nickname;
		ShowPlatformState();
	}

	/// <summary>
	/// Keeps this account: the sign-in is moved onto it.
	/// </summary>
	public void OnClickSelectThis()
	{
		ClickSound();
		CloseConnectPopup();
		LoadingCircle.instance.Show();
		NetManager.Instance.netproto.PlatformSelectReq((ePLATFORM_TYPE)ConnectPlatform, PlatformId, PlatformKey, UserData.instance.get_userid(), OtherAccount.user_id, false, PlatformLoginDone());
	}

	/// <summary>
	/// Takes the other account: the game starts again from the title with it.
	/// </summary>
	public void OnClickSelectOther()
	{
		ClickSound();
		LoadingCircle.instance.Show();
		NetManager.Instance.netproto.PlatformSelectReq((ePLATFORM_TYPE)ConnectPlatform, PlatformId, PlatformKey, OtherAccount.user_id, UserData.instance.get_userid(), true, PlatformSelectProcess);
	}

	/// <summary>
	/// The other account was chosen; its sign-in counts as done before the restart.
	/// </summary>
	public void PlatformSelectProcess()
	{
		CloseConnectPopup();
		if (ConnectPlatform.Equals(PlatformType.Google))
		{
			GlobalData.instance.isGoogleLogin = true;
		}
		else
		{
			GlobalData.instance.isFacebookLogin = true;
			GlobalData.instance.FaceBookName = OtherAccount.nickname;
		}
	}

	void CloseConnectPopup()
	{
		HideConnectPopup();
		SingleObject<SceneMgr>.instance.isNoBack = false;
	}
	#endregion
}
