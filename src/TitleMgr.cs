using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GALBENO.PACKET;

/// <summary>
/// The title scene (Title3D), the game's first: waits for the patch, checks the version and the meta
/// tables, then registers a new player (nickname and starting characters) or logs in with the stored
/// user_id and password, sends the push key and gets the user data, after which NetProtoGame moves on
/// to the lobby.
/// </summary>
public class TitleMgr : SceneBase
{
	public static TitleMgr instance = null;

	// The new player's window: the nickname field, the starting characters and the start button.
	public GameObject RegisterWindow;
	public UILabel NickNameLbl;
	public UILabel ErrorTextLbl;
	public UIGrid CostumeGrid;
	public GameObject CostumeItem;
	public UILabel SelectCountLbl;

	// A new player picks this many starting characters, one per deck place.
	private const int StartCharacterCount = 3;
	// The sender id the push service registers this app under.
	private const string PushSenderId = "push-sender";

	private List<StartCostumeData> CostumeItems = new List<StartCostumeData>();
	private List<int> SelectCharacters = new List<int>();

	void Awake()
	{
		instance = this;
		m_Scene = eScene.Title3D;
		m_Awake();

		// The game starts here, so until a scene change this is the current scene.
		sceneManager.CurrentScene = eScene.Title3D;

		RegisterWindow.SetActive(false);
		ErrorTextLbl.text = string.Empty;
	}

	IEnumerator Start()
	{
		// The patch step (RMMgrPatch: the language pack on a first start, then the packages) is done
		// when it has marked its last step; after it SceneMgr loads every character model that the
		// lobby shows, counting each in ModelCount.
		while (AdsSystem.s_patchTime < 2 || RMMgrPatch.Instance.IsAdjustLangpack || sceneManager.ModelCount < sceneManager.Models.Length)
		{
			yield return null;
		}
		CheckMetaVersion();
	}

	/// <summary>
	/// Asks the server for the version and the table versions; NetProtoGame fetches the newer tables
	/// and reads the others from the cache. Called again after a server change.
	/// </summary>
	public void CheckMetaVersion()
	{
		LoadingCircle.instance.Show();
		// The wait polls the tables' flags, so it goes on after a retried version check too, whose
		// answer calls nothing back (NetProtoGame.ReTryRequest).
		StopCoroutine("WaitMetaTables");
		StartCoroutine("WaitMetaTables");
		NetManager.Instance.netproto.VersionCheckReq(() => { });
	}

	IEnumerator WaitMetaTables()
	{
		while (!IsMetaComplete())
		{
			yield return null;
		}
		// Every table is stored now: the cache holds this build's (8) tables, so the next start reads
		// those whose version is current (NetProtoGame.SendVersionCheckReq tests "Version" against 8).
		EncryptedPlayerPrefs.SetInt("Version", 8);
		LoadingCircle.instance.Close();

		if (EncryptedPlayerPrefs.HasKey("user_id"))
		{
			Login();
		}
		else
		{
			OpenRegisterWindow();
		}
	}

	bool IsMetaComplete()
	{
		GlobalData data = GlobalData.instance;
		return data.MetaSystemComplete && data.MetaCharacterComplete && data.MetaStoreComplete && data.MetaUnlimitComplete
			&& data.MetaMissionComplete && data.MetaSkillComplete && data.MetaContentsComplete;
	}

	#region Register
	/// <summary>
	/// The starting characters are each character's first costume.
	/// </summary>
	void OpenRegisterWindow()
	{
		List<MTB_CHAR_MST> characters = MetaData.instance.mMetaCharacterData.meta_char_list;

		if (CostumeItems.Count == 0)
		{
			for (int i = 0; i < characters.Count; i++)
			{
				GameObject go = Instantiate(CostumeItem) as GameObject;
				go.transform.parent = CostumeGrid.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				go.name = characters[i].cha_base_costume_idx.ToString();
				go.SetActive(true);

				StartCostumeData item = go.GetComponent<StartCostumeData>();
				item.SetCostumeItemData(characters[i].cha_base_costume_idx);
				CostumeItems.Add(item);
			}
			CostumeGrid.Reposition();
		}

		SelectCountLbl.text = string.Format("{0}/{1}", SelectCharacters.Count, StartCharacterCount);
		RegisterWindow.SetActive(true);
	}

	/// <summary>
	/// A starting character was tapped: it is picked, or let go if it was picked.
	/// </summary>
	public void OnClickCharacter(int idx)
	{
		StartCostumeData item = CostumeItems.Find(p => p.CostumeIndex == idx);

		if (SelectCharacters.Contains(idx))
		{
			SelectCharacters.Remove(idx);
			item.SelectOff();
		}
		else if (SelectCharacters.Count < StartCharacterCount)
		{
			SelectCharacters.Add(idx);
			item.SelectOn();
		}
		SelectCountLbl.text = string.Format("{0}/{1}", SelectCharacters.Count, StartCharacterCount);
	}

	/// <summary>
	/// Registers with the typed nickname and the picked characters. A nickname that is empty or holds
	/// a word of the forbidden list gets the nickname message, and nothing is sent.
	/// </summary>
	public void OnClickStart()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);

		string nickname = NickNameLbl.text.Trim();
		if (string.IsNullOrEmpty(nickname) || StringWordCheck.WordCheck(nickname))
		{
			ErrorTextLbl.text = StringUtil.GetString(10);
			return;
		}
		if (SelectCharacters.Count < StartCharacterCount)
		{
			return;
		}

		ErrorTextLbl.text = string.Empty;
		LoadingCircle.instance.Show();
		NetManager.Instance.netproto.RegisterReq(nickname, new List<int>(SelectCharacters), RegisterProcess);
	}

	/// <summary>
	/// Registered: the id and password are stored, so the new player logs in with them.
	/// </summary>
	public void RegisterProcess()
	{
		RegisterWindow.SetActive(false);
		Login();
	}
	#endregion

	#region Login
	void Login()
	{
		LoadingCircle.instance.Show();
		NetManager.Instance.netproto.LoginReq(EncryptedPlayerPrefs.GetString("user_id"), EncryptedPlayerPrefs.GetString("password"), LoginProcess);
	}

	/// <summary>
	/// Logged in: the device's push key goes to the server.
	/// </summary>
	public void LoginProcess()
	{
		Util.GCM.Register((string key) =>
		{
			NetManager.Instance.netproto.RegisterPuskKeyReq(key, RegisterPuskKeyProcess);
		}, PushSenderId);
	}

	/// <summary>
	/// The push key is kept: the user data follows, and with it the move to the lobby.
	/// </summary>
	public void RegisterPuskKeyProcess()
	{
		NetManager.Instance.netproto.GetUserDataReq(() =>
		{
			Debug.Log("User data: " + UserData.instance.UserInfo.user.nickname);
		});
	}
	#endregion
}
