using UnityEngine;
using System.Collections.Generic;
using GALBENO.PACKET;

/// <summary>
/// The endless-mode lobby (Infinity3D): the runner (one owned costume), the theme, normal or hell
/// mode, the items for the run, and the start that sends UnlimitStartReq and goes to loading.
/// </summary>
public class InfinityMgr : SceneBase
{
	public static InfinityMgr instance = null;

	// The runner: its model, name and the buttons that go through the owned costumes.
	public MakeCharacter Character;
	public UILabel CharacterNameLbl;
	public UILabel ThemeNameLbl;
	public UILabel HellModeLbl;

	// Items picked for the run, and the quick-pick icon (an InstanceItemData) of each item by item index.
	public List<int> UseItemList = new List<int>();
	public GameObject[] InGameItems;

	private static GoodsMgr goodsinstance;
	public GameObject Goods;

	private List<int> Costumes = new List<int>();
	private int CostumeIdx = 0;
	private int SelectThemeIdx = 0;

	void Awake()
	{
		instance = this;
		m_Scene = eScene.Infinity3D;
		m_Awake();

		goodsinstance = FindObjectOfType(typeof(GoodsMgr)) as GoodsMgr;
		if (!goodsinstance)
		{
			Instantiate(Goods);
		}

		SelectThemeIdx = MainMgr.FirstOpenTheme();
		// The items picked for the last run that are still owned stay picked; their icons start checked.
		UseItemList = UserData.instance.RunUseItemList.FindAll(MainMgr.HasItem);
	}

	void OnEnable()
	{
		if (SingleObject<SceneMgr>.instance.GetLoadingWindow())
		{
			SingleObject<SceneMgr>.instance.SetLoadingWindow(false);
		}

		// The owned costumes; the last runner chosen comes first, else the deck's leader.
		Costumes.Clear();
		foreach (PacketCharacter character in UserData.instance.UserInfo.user.character_list)
		{
			foreach (PacketCostume costume in character.costume_list)
			{
				Costumes.Add(costume.costume_id);
			}
		}

		int last = UserData.instance.UserInfo.user.user_deck_list[0].costume_id;
		if (EncryptedPlayerPrefs.HasKey("InfinityCostumeIndex") && Costumes.Contains(EncryptedPlayerPrefs.GetInt("InfinityCostumeIndex")))
		{
			last = EncryptedPlayerPrefs.GetInt("InfinityCostumeIndex");
		}
		CostumeIdx = Mathf.Max(0, Costumes.IndexOf(last));

		SetCharacter();
		SetThemeName();
		SetHellMode();
	}

	void ClickSound()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
	}

	void SetCharacter()
	{
		int costume = Costumes[CostumeIdx];
		Character.MakeCharacterModel(costume);
		CharacterNameLbl.text = CharacterUtil.GetCostumeName(costume);
	}

	void SetThemeName()
	{
		ThemeNameLbl.text = StringUtil.GetString(MetaData.instance.mMetaSystemData.meta_thema_list[SelectThemeIdx].theme_name_pack_v);
	}

	void SetHellMode()
	{
		HellModeLbl.text = UserData.isInfinityHellMode ? "On" : "Off";
	}

	public void OnClickNextCharacter()
	{
		ClickSound();
		CostumeIdx = (CostumeIdx + 1) % Costumes.Count;
		SetCharacter();
	}

	public void OnClickPrevCharacter()
	{
		ClickSound();
		CostumeIdx = (CostumeIdx + Costumes.Count - 1) % Costumes.Count;
		SetCharacter();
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

	public void OnClickHellMode()
	{
		ClickSound();
		UserData.isInfinityHellMode = !UserData.isInfinityHellMode;
		SetHellMode();
	}

	/// <summary>
	/// Starts an endless run with the chosen runner, theme and items.
	/// </summary>
	public void OnClickStart()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_06", 1f, transform.position, 0f);

		int costume = Costumes[CostumeIdx];
		int character = CharacterUtil.GetCharacterIndex(costume);
		List<int> items = new List<int>(UseItemList);
		EncryptedPlayerPrefs.SetInt("InfinityCostumeIndex", costume);

		GameConnector.Instance.GameInfo.GameType = eGameType.InfinityMode;
		GameConnector.Instance.GameInfo.ThemeType = (eTheme)SelectThemeIdx;
		GameConnector.Instance.GameInfo.CharacterType = new List<int>() { costume };
		GameConnector.Instance.GameInfo.UseItemList = items;
		GameConnector.Instance.mStageInfo.MethdType = eGAME_METHOD.INFINITY;
		GameConnector.Instance.MissionRunUserInfo.User = MainMgr.GetRunUser();
		GameConnector.Instance.MissionRunUserInfo.User.deck_list = CharacterUtil.GetRunDeck(costume);
		GameConnector.Instance.mCharacterInfo = CharacterUtil.GetRunCharacterInfo(costume);
		UserData.instance.RunUseItemList = new List<int>(items);

		// Kept for the first real run after the tutorial.
		TutorialMgr tutorial = SingleObject<TutorialMgr>.instance;
		tutorial.CharacterIndex = character;
		tutorial.CostumeIndex = costume;
		tutorial.UserItemList = new List<int>(items);
		tutorial.InfinityThemeId = SelectThemeIdx;

		LoadingCircle.instance.Show();
		NetManager.Instance.netproto.UnlimitStartReq(character, costume, items, SelectThemeIdx, () =>
		{
			SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Loading3D);
		});
	}

	/// <summary>
	/// The back button and key: back to the lobby.
	/// </summary>
	public void OnClickBack()
	{
		ClickSound();
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Main3D);
	}

	/// <summary>
	/// Puts an object and all below it on the named layer (e.g. a model shown by a UI camera).
	/// </summary>
	public static void ChangeLayersRecursively(Transform trans, string name)
	{
		CharacterUtil.ChangeLayersRecursively(trans, name);
	}
}
