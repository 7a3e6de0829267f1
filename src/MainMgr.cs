using UnityEngine;
using System.Collections.Generic;
using System.IO;
using GALBENO.PACKET;
using GooglePlayGames;

/// <summary>
/// The lobby (Main3D): the player's league and deck, the currency bar, the daily reward, the deck
/// choice, the items for a mission, the mission choice that starts a mission run, the way to the
/// endless mode and the other screens, and the Google/Facebook sign-in.
/// </summary>
public class MainMgr : PlatformSceneBase
{
	public static MainMgr instance = null;

	// League and name.
	public UILabel NicknameLbl;
	public UISprite LeagueSp;
	public UILabel LeaguePointLbl;
	public UILabel RankingLbl;

	// The mission panel: the list of missions, then the chosen one with its theme and start button.
	public GameObject MissionObjs;
	public UIGrid MissionGrid;
	public GameObject MissionItem;
	public GameObject MissionInfo;
	public UILabel MissionNameLbl;
	public UILabel MissionExplainLbl;
	public UILabel ThemeNameLbl;

	// Items picked for the mission, and the quick-pick icon (an InstanceItemData) of each item by item index.
	public List<int> UseItemList = new List<int>();
	public GameObject[] InGameItems;

	// Daily reward.
	public GameObject DailyWindow;
	public UIGrid DailyGrid;
	public GameObject DailyItem;
	public GameObject DailyReceiveButton;

	// Deck choice: a row per owned costume (icon sprite, button, child "Select" sprite).
	public GameObject DeckWindow;
	public UIGrid DeckGrid;
	public GameObject DeckItem;
	public UILabel DeckCountLbl;

	// Sign-in and the choice between this account and the one the sign-in belongs to.
	public GameObject GoogleButton;
	public GameObject FacebookButton;

	public NotPlayRewardPopup NotPlayReward;

	private static GoodsMgr goodsinstance;
	public GameObject Goods;

	private int SelectMissionIdx = -1;
	private int SelectThemeIdx = 0;
	private List<DailyItemData> DailyItems = new List<DailyItemData>();
	private List<int> NewDeck = new List<int>();


	// The deck has three places: centre, left and right of the lobby stage.
	private const int DeckCount = 3;

	void Awake()
	{
		instance = this;
		m_Scene = eScene.Main3D;
		m_Awake();

		goodsinstance = FindObjectOfType(typeof(GoodsMgr)) as GoodsMgr;
		if (!goodsinstance)
		{
			Instantiate(Goods);
		}

		// The panels and popups start closed.
		MissionObjs.SetActive(false);
		MissionInfo.SetActive(false);
		DailyWindow.SetActive(false);
		DeckWindow.SetActive(false);
		ConnectPopup.SetActive(false);

		SelectThemeIdx = FirstOpenTheme();
		// The items picked for the last mission that are still owned stay picked; their icons start checked.
		UseItemList = UserData.instance.MissionUseItemList.FindAll(HasItem);
	}

	void OnEnable()
	{
		SceneMgr sceneMgr = SingleObject<SceneMgr>.instance;

		if (SoundPlayer._outBgm == null)
		{
			float delay;
			SoundPlayer._outBgm = SoundPlayer.Instance.PlaySound("BGM/outgame_main_bgm", true, 1, transform.position, out delay);
			SoundPlayer._outBgm.volume = SoundPlayer.musicVolume * delay;
		}

		if (sceneMgr.GetLoadingWindow())
		{
			sceneMgr.SetLoadingWindow(false);
		}

		AchievementProcess.Instance.Load();
		SetLeagueInfo();
		ShowPlatformState();

		// Back from a mission run, the mission list is open again.
		if (sceneMgr.isMissionDirect)
		{
			sceneMgr.isMissionDirect = false;
			MissionObjs.SetActive(true);
			SetMissionList();
		}

		if (sceneMgr.BeforeScene.Equals(eScene.Title3D))
		{
			sceneMgr.OnOpenNoticePage();

			if (UserData.instance.UserLeagueRanking.npc_reward != null && UserData.instance.UserLeagueRanking.npc_reward.play_count > 0)
			{
				NotPlayReward.gameObject.SetActive(true);
				NotPlayReward.SetNotPlayRewardPopup();
			}

			if (!UserData.instance.UserInfo.user.daily_check.is_check)
			{
				OnClickDaily();
			}
		}

		// After the login or a run the league may have changed.
		if (sceneMgr.BeforeScene.Equals(eScene.Title3D) || sceneMgr.BeforeScene.Equals(eScene.InGame))
		{
			UserData.instance.TrainnerRewardCheck();
			sceneMgr.ShowRankUpPopup();
		}
	}

	void OpenPopup(GameObject popup)
	{
		popup.SetActive(true);
		SingleObject<SceneMgr>.instance.isPopupOpen = true;
		SingleObject<SceneMgr>.instance.CurPopup = popup;
	}

	void ClosePopup(GameObject popup)
	{
		popup.SetActive(false);
		SingleObject<SceneMgr>.instance.isPopupOpen = false;
	}

	// A row of a list: a copy of the template under the grid, named after its index.
	GameObject AddRow(GameObject template, UIGrid grid, int idx)
	{
		GameObject go = Instantiate(template) as GameObject;
		go.transform.parent = grid.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		go.name = idx.ToString();
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// The player's name, league grade, league points and ranking.
	/// </summary>
	public void SetLeagueInfo()
	{
		PacketLeague league = UserData.instance.UserLeagueRanking.league;

		NicknameLbl.text = UserData.instance.UserInfo.user.nickname;
		LeagueSp.spriteName = "MainGrade" + string.Format("{0:D2}", (int)league.league_type);
		LeaguePointLbl.text = string.Format("{0:#,###0}", league.league_point);
		RankingLbl.text = string.Format("{0:#,###0}", league.ranking);
	}

	/// <summary>
	/// The runner of a run as the game shows and sends it: the player with the current deck.
	/// </summary>
	public static MissionUser GetRunUser()
	{
		MissionUser user = new MissionUser();
		user.user_id = UserData.instance.get_userid();
		user.nickname = UserData.instance.UserInfo.user.nickname;
		user.country = EncryptedPlayerPrefs.GetString("country");
		user.league = UserData.instance.UserLeagueRanking.league.league_type;
		user.deck_list = UserData.instance.UserInfo.user.user_deck_list;
		return user;
	}

	/// <summary>
	/// The first theme that is open, by its index in the theme table.
	/// </summary>
	public static int FirstOpenTheme()
	{
		int idx = MetaData.instance.mMetaSystemData.meta_thema_list.FindIndex(p => p.theme_open == 1);
		return idx < 0 ? 0 : idx;
	}

	#region Mission
	public void OnClickMission()
	{
		ClickSound();
		MissionObjs.SetActive(true);
		MissionInfo.SetActive(false);
		SetMissionList();
	}

	// The mission list is filled once from the mission table.
	void SetMissionList()
	{
		if (MissionGrid.transform.childCount > 0)
		{
			return;
		}

		List<MTB_MISSION_MST> missions = MetaData.instance.mMetaMissionData.meta_mission_list;
		for (int i = 0; i < missions.Count; i++)
		{
			int idx = missions[i].mission_idx;
			AddRow(MissionItem, MissionGrid, idx).GetComponent<MissionItemData>().SetMissionItemData(idx);
		}
		MissionGrid.Reposition();
	}

	public void OnClickMissionBack()
	{
		ClickSound();
		if (MissionInfo.activeSelf)
		{
			MissionInfo.SetActive(false);
			return;
		}
		MissionObjs.SetActive(false);
	}

	/// <summary>
	/// A mission from the list: its name and text, with the chosen theme, wait for the start.
	/// </summary>
	public void OnClickMissionItem(int missionidx)
	{
		ClickSound();
		MTB_MISSION_MST mission = MetaData.instance.mMetaMissionData.meta_mission_list.Find(p => p.mission_idx.Equals(missionidx));

		SelectMissionIdx = missionidx;
		MissionNameLbl.text = StringUtil.GetString(mission.mission_name_pack_v);
		MissionExplainLbl.text = StringUtil.GetString(mission.mission_explain_pack_v);
		SetThemeName();
		MissionInfo.SetActive(true);
	}

	/// <summary>
	/// A theme button (a ThemeItemData with a UIButton) was tapped.
	/// </summary>
	public void OnClickTheme()
	{
		ClickSound();
		SelectThemeIdx = UIButton.current.GetComponent<ThemeItemData>().ThemeIdx;
		SetThemeName();
	}

	void SetThemeName()
	{
		ThemeNameLbl.text = StringUtil.GetString(MetaData.instance.mMetaSystemData.meta_thema_list[SelectThemeIdx].theme_name_pack_v);
	}

	/// <summary>
	/// Starts the chosen mission with the deck and the picked items. The mission index is the mission's
	/// game method (the mission maps are kept by it).
	/// </summary>
	public void OnClickMissionStart()
	{
		if (SelectMissionIdx < 0)
		{
			return;
		}
		SoundPlayer.Instance.PlaySound("ui_button_effect_06", 1f, transform.position, 0f);

		List<int> deck = UserData.instance.UserInfo.user.user_deck_list.ConvertAll(p => p.costume_id);
		List<int> items = new List<int>(UseItemList);

		GameConnector.Instance.GameInfo.GameType = eGameType.MissionMode;
		GameConnector.Instance.GameInfo.ThemeType = (eTheme)SelectThemeIdx;
		GameConnector.Instance.GameInfo.MissionDataIdx = SelectMissionIdx;
		GameConnector.Instance.GameInfo.CharacterType = deck;
		GameConnector.Instance.GameInfo.UseItemList = items;
		GameConnector.Instance.mStageInfo.MethdType = (eGAME_METHOD)SelectMissionIdx;
		GameConnector.Instance.MissionRunUserInfo.User = GetRunUser();
		GameConnector.Instance.mCharacterInfo = CharacterUtil.GetRunCharacterInfo(deck[0]);
		UserData.instance.MissionUseItemList = new List<int>(items);

		// Kept for the first real mission after the tutorial.
		TutorialMgr tutorial = SingleObject<TutorialMgr>.instance;
		tutorial.mydeck = new List<int>(deck);
		tutorial.useitems = new List<int>(items);
		tutorial.missionid = SelectMissionIdx;
		tutorial.MissionThemeId = SelectThemeIdx;

		LoadingCircle.instance.Show();
		NetManager.Instance.netproto.MissionStartReq(deck, items, SelectMissionIdx, SelectThemeIdx, MissionStartProcess);
	}

	/// <summary>
	/// The server gave the two rivals and took the run's shoes: on to matching.
	/// </summary>
	public void MissionStartProcess()
	{
		GameConnector.Instance.MissionRunUserInfo.NPC1 = UserData.instance.NPCList[0];
		GameConnector.Instance.MissionRunUserInfo.NPC2 = UserData.instance.NPCList[1];
		GameConnector.Instance.GameInfo.RShoesEffect = CharacterUtil.GetStatEffectValue();
		GoodsMgr.instance.SetGoodsInfo();

		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Matching3D);
	}
	#endregion

	#region Items
	// At least one of the item is owned.
	public static bool HasItem(int itemIdx)
	{
		return UserData.instance.UserInfo.user.item_list.Exists(p => p.item_id.Equals(itemIdx) && p.cnt > 0);
	}
	#endregion

	#region Other screens
	public void OnClickInfinity()
	{
		ClickSound();
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Infinity3D);
	}

	public void OnClickMember()
	{
		ClickSound();
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Member3D);
	}

	public void OnClickShop()
	{
		ClickSound();
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Shop3D);
	}

	public void OnClickLeague()
	{
		ClickSound();
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.League3D);
	}

	public void OnClickRanking()
	{
		ClickSound();
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Ranking3D);
	}

	public void OnClickMailbox()
	{
		ClickSound();
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Mailbox3D);
	}

	public void OnClickAchievement()
	{
		ClickSound();
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Achievement3D);
	}

	public void OnClickSetting()
	{
		ClickSound();
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Setting3D);
	}
	#endregion

	#region Daily reward
	/// <summary>
	/// The attendance rewards, those already taken marked, and the button to take today's.
	/// </summary>
	public void OnClickDaily()
	{
		AttendInfo check = UserData.instance.UserInfo.user.daily_check;
		List<MTB_ATTENDANCE_REWARD> rewards = MetaData.instance.mMetaContentsData.meta_attend_list;

		if (DailyItems.Count == 0)
		{
			for (int i = 0; i < rewards.Count; i++)
			{
				DailyItems.Add(AddRow(DailyItem, DailyGrid, rewards[i].attend_day).GetComponent<DailyItemData>());
			}
			DailyGrid.Reposition();
		}

		for (int i = 0; i < DailyItems.Count; i++)
		{
			DailyItems[i].SetDailyItemData(rewards[i], i < check.daily_count);
		}
		DailyReceiveButton.SetActive(!check.is_check);
		OpenPopup(DailyWindow);
	}

	public void OnClickDailyReceive()
	{
		ClickSound();
		if (UserData.instance.UserInfo.user.daily_check.is_check)
		{
			return;
		}
		LoadingCircle.instance.Show();
		NetManager.Instance.netproto.DailyRewardReq(DailyRewardProcess);
	}

	/// <summary>
	/// Today's reward was given (the currency bar is already refreshed): it is marked taken.
	/// </summary>
	public void DailyRewardProcess()
	{
		AttendInfo check = UserData.instance.UserInfo.user.daily_check;

		if (check.daily_count < DailyItems.Count)
		{
			DailyItems[check.daily_count].ShowReceiveEffect();
		}
		check.daily_count++;
		check.is_check = true;
		DailyReceiveButton.SetActive(false);
	}

	public void OnClickDailyClose()
	{
		ClickSound();
		ClosePopup(DailyWindow);
	}
	#endregion

	#region Deck
	/// <summary>
	/// The owned costumes; the first three tapped make the new deck, in the order tapped.
	/// </summary>
	public void OnClickDeck()
	{
		ClickSound();
		NewDeck.Clear();

		for (int i = DeckGrid.transform.childCount - 1; i >= 0; i--)
		{
			GameObject old = DeckGrid.transform.GetChild(i).gameObject;
			old.SetActive(false);
			Destroy(old);
		}

		foreach (PacketCharacter character in UserData.instance.UserInfo.user.character_list)
		{
			foreach (PacketCostume costume in character.costume_list)
			{
				int idx = costume.costume_id;
				GameObject go = AddRow(DeckItem, DeckGrid, idx);
				go.GetComponent<UISprite>().spriteName = "CharPic" + string.Format("{0:D4}", idx);
				go.transform.Find("Select").GetComponent<UISprite>().enabled = false;
				EventDelegate.Set(go.GetComponent<UIButton>().onClick, () => OnClickDeckCostume(go, idx));
			}
		}
		DeckGrid.Reposition();
		DeckCountLbl.text = string.Format("{0}/{1}", NewDeck.Count, DeckCount);
		OpenPopup(DeckWindow);
	}

	void OnClickDeckCostume(GameObject item, int idx)
	{
		ClickSound();
		UISprite select = item.transform.Find("Select").GetComponent<UISprite>();

		if (NewDeck.Contains(idx))
		{
			NewDeck.Remove(idx);
			select.enabled = false;
		}
		else if (NewDeck.Count < DeckCount)
		{
			NewDeck.Add(idx);
			select.enabled = true;
		}
		DeckCountLbl.text = string.Format("{0}/{1}", NewDeck.Count, DeckCount);
	}

	public void OnClickDeckOK()
	{
		if (NewDeck.Count < DeckCount)
		{
			return;
		}
		ClickSound();
		LoadingCircle.instance.Show();
		NetManager.Instance.netproto.SetDeckReq(new List<int>(NewDeck), SetDeckProcess);
	}

	public void OnClickDeckClose()
	{
		ClickSound();
		ClosePopup(DeckWindow);
	}

	/// <summary>
	/// The server kept the new deck: the lobby stage shows it.
	/// </summary>
	public void SetDeckProcess()
	{
		List<PacketDeck> deck = UserData.instance.UserInfo.user.user_deck_list;

		MainBGMgr.instance.ChangeMainCharacter(CenterState.Center, deck[0].costume_id);
		MainBGMgr.instance.ChangeMainCharacter(CenterState.Left, deck[1].costume_id);
		MainBGMgr.instance.ChangeMainCharacter(CenterState.Right, deck[2].costume_id);
		ClosePopup(DeckWindow);
	}
	#endregion

	#region Reports
	/// <summary>
	/// Sends the error log that the network errors wrote (Util.ErrorlogToFile), if there is one.
	/// </summary>
	public void checkAndSendErrorLog()
	{
		string path = Application.persistentDataPath + "/errorLog/error.txt";
		if (!File.Exists(path))
		{
			return;
		}

		string log = File.ReadAllText(path);
		if (string.IsNullOrEmpty(log))
		{
			return;
		}
		NetManager.Instance.netproto.BugReportReq("errorLog", log, BugReportProcess);
	}

	/// <summary>
	/// The log reached the server: it is not sent again.
	/// </summary>
	public void BugReportProcess()
	{
		string path = Application.persistentDataPath + "/errorLog/error.txt";
		if (File.Exists(path))
		{
			File.Delete(path);
		}
	}
	#endregion

	#region Platform sign-in
	protected override void ShowPlatformState()
	{
		GoogleButton.SetActive(!GlobalData.instance.isGoogleLogin);
		FacebookButton.SetActive(!GlobalData.instance.isFacebookLogin);
	}

	protected override void OpenConnectPopup()
	{
		OpenPopup(ConnectPopup);
	}

	protected override void HideConnectPopup()
	{
		ClosePopup(ConnectPopup);
	}
	#endregion
}
