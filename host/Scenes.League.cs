// The league and ranking screens (League3D, Ranking3D), and the scene manager's reward popups.
using UnityEngine;

public static partial class Scenes
{
	// The script's UI fields of those names (labels, sprites), made under the given panel.
	static void Under(MonoBehaviour script, Transform panel, params string[] fields)
	{
		foreach (string name in fields)
		{
			// Type.GetField(string) finds only public fields, so each name must be a public field
			// of the script's own type; an unknown name gives null here and the SetValue below
			// then throws a NullReferenceException.
			System.Reflection.FieldInfo f = script.GetType().GetField(name);
			// The child object takes the field's name and gets a component of the field's declared
			// type, so a UILabel field named TimesLeft gets a UILabel on a child called TimesLeft;
			// every field named must therefore have a Component type.
			f.SetValue(script, New(name, panel).AddComponent(f.FieldType));
		}
	}

	/// <summary>
	/// Adds a tween of type T switched off, so it does not run until something enables it, and
	/// returns it for callers that keep it in a field.
	/// </summary>
	static T Tweened<T>(GameObject go) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.enabled = false;
		return tween;
	}

	/// <summary>
	/// Builds the league screen under a root made by New with false, fills LeagueMgr's fields in
	/// the setup callback, then wires the buttons that read those fields, and activates the root
	/// only once all of that is done.
	/// </summary>
	static void League3D()
	{
		GameObject root = New("League3D", null, false);
		LeagueMgr league = Add<LeagueMgr>(root, m =>
		{
			Transform t = root.transform;
			m.League = New("League", t).AddComponent<UIToggle>();
			m.HallOfFrame = New("HallOfFrame", t).AddComponent<UIToggle>();
			// Giving both toggles group 1 makes them a radio pair: turning one on turns the other
			// off, and startsActive makes League the one that is on at start.
			m.League.group = m.HallOfFrame.group = 1;
			m.League.startsActive = true;
			Under(m, t, "Image", "LeaguePoints", "PercentLbl", "TimesLeft");
			// The tier ladder: a step per league of the table, each with its up button.
			GameObject ladder = New("Tiers", t);
			// The array's length alone sets how many tiers are built; each tier sits 120 units
			// right of the one before, so Tier0 is at x 0 and Tier5 at x 600.
			m.UpBtns = new GameObject[6];
			for (int i = 0; i < m.UpBtns.Length; i++)
			{
				GameObject tier = New("Tier" + i, ladder.transform);
				tier.transform.localPosition = new Vector3(i * 120f, 0f, 0f);
				// The same up-button object goes into both UpBtns[i] and the tier's LeagueUpMark,
				// so both refer to one object; every up button calls OnClickUp on the manager.
				m.UpBtns[i] = Button(tier.transform, "Up", m, "OnClickUp").gameObject;
				tier.AddComponent<LeagueUpMark>().UpButton = m.UpBtns[i];
			}
			m.MyLevel = New("MyLevel", ladder.transform, false);
			m.NextObjs = New("NextObjs", t, false);
			// These fields are made under NextObjs, so they show and hide with it rather than with
			// the root.
			Under(m, m.NextObjs.transform, "NextLeagueMinPoint", "PointCheck", "NextLeaguePercent", "PercentCheck");
			m.TrainerInfo = New("TrainerInfo", t, false);
			Under(m, m.TrainerInfo.transform, "TrainerLbl");
			GameObject wins = New("Wins", t);
			Under(m, wins.transform, "Lbl_1st", "WinCount_1", "NPCWinCount_1", "Lbl_2nd", "WinCount_2", "NPCWinCount_2", "Lbl_3rd", "WinCount_3", "NPCWinCount_3");
			GameObject hall = New("HallOfFame", t);
			Under(m, hall.transform, "Lbl_UserHonorCount", "Lbl_Noseason");
			m.HallOfFrameGrid = New("HallOfFrameGrid", hall.transform);
			m.HallOfFrameGrid.AddComponent<UIGrid>();
			// Each hall-of-fame item holds three parallel arrays of three: entry i of the images,
			// the nicknames and the countries belongs to the same place.
			m.HallOfFrameItem = Prefab<LeagueItemData>("HallOfFameItem", d =>
			{
				d._spr_Images = Many<UISprite>(d.transform, "Image", 3);
				d._lbl_nicknames = Many<UILabel>(d.transform, "Nickname", 3);
				d._spr_Country = Many<UISprite>(d.transform, "Country", 3);
			}).gameObject;
			// The promotion popup is built hidden; its Close button calls OnCloseUp on the
			// manager, not on the popup.
			m.LeagueupPopup = Child<LeagueUpPopup>(t, "LeagueupPopup", null, false).gameObject;
			Button(m.LeagueupPopup.transform, "Close", m, "OnCloseUp");
			// The reward table: a row per league from Rookie to Diamond.
			m.LeagueRewardPopup = New("LeagueRewardPopup", t);
			m.RewardPopup = Child<GEAnim>(m.LeagueRewardPopup.transform, "RewardPopup");
			// Field names join tier and column, so the Gold row's columns become GoldGoldLbl,
			// GoldRCashLbl, GoldMinLeaguePointLbl and so on: 25 fields in all, each of which must
			// exist on LeagueMgr or Under throws.
			foreach (string tier in new[] { "Rookie", "Bronze", "Silver", "Gold", "Diamond" })
			{
				Transform row = New(tier, m.RewardPopup.transform).transform;
				foreach (string column in new[] { "GoldLbl", "RCashLbl", "MinLeaguePointLbl", "MinLeagueRateLbl", "SkillTimeLbl" })
					Under(m, row, tier + column);
			}
			// Close sits on RewardPopup, not on its LeagueRewardPopup parent, and calls
			// LeagueRewardPopupClose on the manager.
			Button(m.RewardPopup.transform, "Close", m, "LeagueRewardPopupClose");
			m.Reward = Button(t, "Reward", m, "OnClickReward").gameObject;
		});
		Transform r = root.transform;
		// league.League and league.HallOfFrame must already be set by the setup callback when
		// these run; the tab buttons go on the toggles' own objects.
		Button(league.League.gameObject, league, "OnClickLeague");
		Button(league.HallOfFrame.gameObject, league, "OnClickHall");
		// Handler names are built as OnClick plus the button name, so Back calls OnClickBack;
		// renaming a button means renaming its handler too.
		foreach (string b in new[] { "Back", "Ranking", "Config" })
			Button(r, b, league, "OnClick" + b);
		root.SetActive(true);
	}

	static void Ranking3D()
	{
		GameObject root = New("Ranking3D", null, false);
		RankingMgr ranking = Add<RankingMgr>(root, m =>
		{
			Transform t = root.transform;
			m.Goods = Goods();
			Under(m, t, "TimesLeft");
			// A tab per list; each list is a grid in a scroll view on its page, the player's own row
			// goes on the page above the scroll view.
			Transform tabs = New("Tabs", t).transform;
			Transform pages = New("Pages", t).transform;
			// The order of names fixes which toggle and grid land in which field below (index 3,
			// Killed, goes to OutTG and KilledGrid; index 4, RunDist, to DistanceTG and
			// RunDistGrid), so a new tab needs a name here and its two assignments there.
			string[] names = { "League", "Gold", "Attack", "Killed", "RunDist", "Hell", "Mission" };
			UIToggle[] toggles = new UIToggle[names.Length];
			GameObject[] grids = new GameObject[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				toggles[i] = New(names[i], tabs).AddComponent<UIToggle>();
				// Group 2 makes the seven tabs exclusive; all of them call the same OnClickTap, so
				// the handler has to tell the tabs apart by their state.
				toggles[i].group = 2;
				Button(toggles[i].gameObject, m, "OnClickTap");
				// Each list ends up as Pages/<name>/Scroll/<name>Grid, for example
				// Pages/Gold/Scroll/GoldGrid.
				GameObject scroll = New("Scroll", New(names[i], pages).transform);
				scroll.AddComponent<UIScrollView>();
				grids[i] = New(names[i] + "Grid", scroll.transform);
				// A vertical grid stacks the rows in one column for the scroll view.
				grids[i].AddComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
			}
			m.LeagueTG = toggles[0];
			m.GoldTG = toggles[1];
			m.AttackTG = toggles[2];
			m.OutTG = toggles[3];
			m.DistanceTG = toggles[4];
			m.HellTG = toggles[5];
			m.MissionTG = toggles[6];
			m.LeagueGrid = grids[0];
			m.GoldGrid = grids[1];
			m.AttackGrid = grids[2];
			m.KilledGrid = grids[3];
			m.RunDistGrid = grids[4];
			m.HellGrid = grids[5];
			m.MissionGrid = grids[6];
			// One row prefab serves all seven grids.
			m.RankItem = Prefab<RankingItemData>("RankItem").gameObject;
			m.m_GoogleLeaderboard = Button(t, "Leaderboard", m, "OnClickLeaderboard").gameObject;
		});
		foreach (string b in new[] { "Back", "Config" })
			Button(root.transform, b, ranking, "OnClick" + b);
		root.SetActive(true);
	}

	// A reward panel of the reveal, with the "Model" part that a refund hides.
	static GameObject RewardPanel(Transform parent, string name)
	{
		// Panels start hidden; callers reach the Model child with transform.Find("Model"), so that
		// name has to stay as it is.
		GameObject panel = New(name, parent, false);
		New("Model", panel.transform);
		return panel;
	}

	// The early-reward reveal (hidden): tap the sign to open it, then close it or take an exit to the
	// shop or the member screen (an exit closes it too).
	static EarlyRewardMgr RewardReveal(Transform parent)
	{
		// The setup callback fills every field that the button wiring after it reads
		// (OpenCollider, ItemReward, NameTagReward, StarGradeReward), and the last argument builds
		// the window hidden.
		EarlyRewardMgr reveal = Child<EarlyRewardMgr>(parent, "EarlyRewardWindow", e =>
		{
			Transform t = e.transform;
			e.OpenCollider = New("Open", t).AddComponent<BoxCollider>();
			Under(e, e.OpenCollider.transform, "RSignSp", "OpenLbl");
			// Both tweens on the sign are added switched off and are not stored, so whatever plays
			// them has to find them on the sprite's object.
			Tweened<TweenPosition>(e.RSignSp.gameObject);
			Tweened<TweenScale>(e.RSignSp.gameObject);
			e.GetText = Tweened<TweenPosition>(New("GetText", t, false));
			e.LevelUpSp = New("LevelUpSp", t, false);
			Tweened<TweenPosition>(e.LevelUpSp);

			e.CharacterReward = RewardPanel(t, "CharacterReward");
			e.MakeCharacterObj = New("Character", e.CharacterReward.transform.Find("Model")).AddComponent<MakeCharacter>();
			Under(e, e.CharacterReward.transform, "CharacterNameLbl");

			e.ItemReward = RewardPanel(t, "ItemReward");
			// OneItem and MultipleItem share the ItemReward's Model: the first holds a single
			// item's icon, name and count, the second a grid for rows from the EarlyRewardItem
			// prefab.
			e.OneItem = New("OneItem", e.ItemReward.transform.Find("Model"));
			Under(e, e.OneItem.transform, "OneItemIconSp", "OneItemNameLbl", "OneItemCountLbl");
			e.MultipleItem = New("MultipleItem", e.ItemReward.transform.Find("Model"));
			e.MultipleItemGrid = New("MultipleItemGrid", e.MultipleItem.transform);
			e.MultipleItemGrid.AddComponent<UIGrid>();
			e.EarlyRewardItem = Prefab<EarlyRewardItemData>("EarlyRewardItem").gameObject;

			e.StarGradeReward = RewardPanel(t, "StarGradeReward");
			Transform star = e.StarGradeReward.transform.Find("Model");
			Under(e, star, "CharacterIconSp", "StarCharacterNameLbl", "PreACMaxLbl", "AfterACMaxLbl", "PreACChargeLbl", "AfterACChargeLbl");
			// Five star sprites, each of which gets its own switched-off TweenScale below.
			e.Stars = Many<UISprite>(New("Stars", star).transform, "Star", 5);
			foreach (UISprite s in e.Stars)
				Tweened<TweenScale>(s.gameObject);

			e.NameTagReward = RewardPanel(t, "NameTagReward");
			Under(e, e.NameTagReward.transform.Find("Model"), "NameCharacterIconSp", "NameCharacterNameLbl", "NameTagSp", "NameTagNameLbl", "PreHPLbl", "AfterHPLbl");
			// NameTagSp exists only once the Under call above has set it, so this line must stay
			// after it; the same holds for SkillIconSp below.
			Tweened<TweenScale>(e.NameTagSp.gameObject);

			e.SkillReward = RewardPanel(t, "SkillReward");
			Under(e, e.SkillReward.transform.Find("Model"), "SkillCharacterIconSp", "SkillCharacterNameLbl", "SkillIconSp", "SkillEffectSp", "SkillLevelLbl", "SkillDeslLbl", "SkillPreVallLbl", "SkillAfterVallLbl");
			Tweened<TweenScale>(e.SkillIconSp.gameObject);

			// Unlike the other panels, the refund panel is made without a Model child, and its
			// fields go straight under it.
			e.RefundReward = New("RefundReward", t, false);
			Under(e, e.RefundReward.transform, "RewardIconSp", "RefundValueLbl");
		}, false);
		Button(reveal.OpenCollider.gameObject, reveal, "OnClickOpen");
		// The inner call makes a Shop button that calls OnClickItem and returns it; the outer call
		// adds OnClickClose to that same object, so one tap does both. The two Member buttons
		// below work the same way.
		Button(Button(reveal.ItemReward.transform, "Shop", reveal, "OnClickItem").gameObject, reveal, "OnClickClose");
		Button(Button(reveal.NameTagReward.transform, "Member", reveal, "OnClickNameTag").gameObject, reveal, "OnClickClose");
		Button(Button(reveal.StarGradeReward.transform, "Member", reveal, "OnClickStarGrade").gameObject, reveal, "OnClickClose");
		// This Close button sits on the window itself rather than on any one panel.
		Button(reveal.transform, "Close", reveal, "OnClickClose");
		return reveal;
	}

	// The scene manager's popups over every lobby screen: the early-reward reveal, the league
	// promotion and the close of the trainer level-up (made in Lasting).
	static void RewardPopups(SceneMgr sm)
	{
		Transform root = sm.transform;
		sm.EarlyRewardWindow = RewardReveal(root);

		MainLeagueUpPopup up = Child<MainLeagueUpPopup>(root, "LeagueRankUp", null, false);
		Button(up.transform, "OK", up, "OnClickOK");
		Button(up.FaceBookButton, up, "OnClickFacebookShare");
		sm.LeagueRankUp = up;

		// TrainerLevelUp must already exist on the scene manager when this runs, or this line
		// throws.
		Button(sm.TrainerLevelUp.transform, "Close", sm, "CloseTrainerLevelUp");
	}
}
