// The run's scenes: Matching3D (the rival runners, then loading), Loading3D (the slider while the run
// loads) and InGame (the run: its manager, map holder, pools, swipe input and its screen).
using PathologicalGames;
using UnityEngine;

public static partial class Scenes
{
	// A runner's side of the matching screen: the three slots its deck's models stand in.
	static GameObject[] Slots(Transform parent, string name)
	{
		Transform side = New(name, parent).transform;
		GameObject[] slots = new GameObject[3];
		for (int i = 0; i < 3; i++)
			slots[i] = New("Slot" + i, side);
		return slots;
	}

	static void Matching3D()
	{
		GameObject root = New("Matching3D", null, false);
		Add<MatchingMgr>(root, m =>
		{
			Transform t = root.transform;
			m.Goods = Goods();
			m.WaitLbl = Label(t, "WaitLbl");
			m.NPC1 = Slots(t, "NPC1");
			m.NPC1NicknameLbl = Label(m.NPC1[0].transform.parent, "NPC1NicknameLbl");
			m.User = Slots(t, "User");
			m.UserNicknameLbl = Label(m.User[0].transform.parent, "UserNicknameLbl");
			m.NPC2 = Slots(t, "NPC2");
			m.NPC2NicknameLbl = Label(m.NPC2[0].transform.parent, "NPC2NicknameLbl");
			m.PromotionIcon = New("PromotionIcon", t, false);
		});
		root.SetActive(true);
	}

	static void Loading3D()
	{
		GameObject root = New("Loading3D", null, false);
		Add<LoadingMgr>(root, l => l.slider = New("Slider", root.transform).AddComponent<UISlider>());
		root.SetActive(true);
	}

	// A camera move of the run (start, clear, knock-outs): a rig whose animation plays for its clip.
	static GameObject CameraRig(string name, float length)
	{
		GameObject rig = Runtime.NewAsset(name);
		Animation anim = rig.AddComponent<Animation>();
		anim.clip = new AnimationClip { name = name, length = length };
		return rig;
	}

	// A pool of the run with its prefabs, by name (the host's prefab of that name where there is one).
	static void Pool(Transform parent, string name, params string[] prefabs)
	{
		GameObject go = New(name, parent, false);
		SpawnPool pool = go.AddComponent<SpawnPool>();
		foreach (string p in prefabs)
			pool.prefabs[p] = ((Prefabs.Build(p, typeof(GameObject)) as GameObject) ?? Runtime.NewAsset(p)).transform;
		go.SetActive(true);
	}

	static T Widget<T>(Transform parent, string name) where T : Component
	{
		return New(name, parent).AddComponent<T>();
	}

	static QuizInfoData Card(Transform parent, string name)
	{
		return Child<QuizInfoData>(parent, name, q =>
		{
			q.Frame = New("Frame", q.transform);
			q.Frame.AddComponent<TweenRotation>().enabled = false;
			q.OKSp = Widget<UISprite>(q.transform, "OKSp");
			q.OKSp.gameObject.AddComponent<TweenScale>().enabled = false;
			q.KingSp = Widget<UISprite>(q.transform, "KingSp");
			q.KingSp.gameObject.AddComponent<TweenScale>().enabled = false;
		});
	}

	static void InGame()
	{
		GameObject game = New("Game", null, false);
		Transform g = game.transform;
		Add<RMMapManager>(game);
		Add<InGameManager>(game, m =>
		{
			m.m_CameraStart = CameraRig("CameraStart", 2f);
			m.m_CameraClear = CameraRig("CameraClear", 2f);
			m.m_CameraNameplateDie = CameraRig("CameraNameplateDie", 2f);
			m.m_CameraObstacleDie = CameraRig("CameraObstacleDie", 2f);
		});
		Add<CameraCinematic>(game);
		Add<InputSwipeControl>(game);
		Pool(g, "Items", "Small 1", "treasurechestObj3d", "Runningshoes", "Magnet", "item_jumping", "item_double", "item_slow", "item_bak", "Banana");
		Pool(g, "Effect", "EFX_Location");
		Pool(g, "Char");

		GameObject ui = New("UI Root", null, false);
		Transform u = ui.transform;
		New("Camera", u).AddComponent<Camera>();
		UICommonMgr common = Child<UICommonMgr>(u, "Common", c =>
		{
			Transform t = c.transform;
			c.BtnPos = new GameObject[9];
			for (int i = 0; i < 9; i++)
				c.BtnPos[i] = New("BtnPos" + i, t);
			c.GetItemSp = Widget<UISprite>(t, "GetItemSp");
			c.GetItemSp.gameObject.AddComponent<TweenAlpha>().enabled = false;
			c.ActionItemSp = Widget<UISprite>(New("ActionItem", t).transform, "ActionItemSp");
			c.Crash = New("Crash", t);
			c.Crash.AddComponent<UISprite>();
			c.PassiveAlarm = New("PassiveAlarm", t);
			c.PassiveAlarm.AddComponent<TweenPosition>().enabled = false;
			c.PassiveAlarm.AddComponent<TweenRotation>().enabled = false;
			c.PassiveAlarm.AddComponent<TweenScale>().enabled = false;
		});
		UIInfinityMgr infinity = Child<UIInfinityMgr>(u, "Infinity", InfinityUI, false);
		UIQuizMgr quiz = Child<UIQuizMgr>(u, "Quiz", q =>
		{
			q.User = Card(q.transform, "User");
			q.NPC1 = Card(q.transform, "NPC1");
			q.NPC2 = Card(q.transform, "NPC2");
			q.AnswerOKSp = Widget<UISprite>(q.transform, "AnswerOKSp");
			q.AnswerOKSp.gameObject.AddComponent<TweenAlpha>().enabled = false;
			q.AnswerFailSp = Widget<UISprite>(q.transform, "AnswerFailSp");
			q.AnswerFailSp.gameObject.AddComponent<TweenAlpha>().enabled = false;
			q.AnswerOKSp.spriteName = "QuizAnswerO";
			q.AnswerFailSp.spriteName = "QuizAnswerX";
			q.Question = New("Question", q.transform);
			q.QuestionLbl = Label(q.Question.transform, "QuestionLbl");
		});
		UITutorialMgr tutorial = TutorialLayer(u);
		InGameUIMgr mgr = Add<InGameUIMgr>(ui, m =>
		{
			m.Common = common;
			m.Infinity = infinity;
			m.Quiz = quiz;
			m.Tutorial = tutorial;
			m.ReadyTime = Label(New("Ready", u, false).transform, "ReadyTime");
			m.MissionDialog = Child<GEAnim>(u, "MissionDialog");
			m.MissionLbl = Label(m.MissionDialog.transform, "MissionLbl");
			m.PauseWindow = New("PauseWindow", u, false);
			m.ResultWindow = New("ResultWindow", u, false);
			Transform r = m.ResultWindow.transform;
			m.RankIconSp = Widget<UISprite>(r, "RankIconSp");
			m.RankEffectSp = Widget<UISprite>(r, "RankEffectSp");
			m.RankLbl = Label(r, "RankLbl");
			m.GoldLbl = Label(r, "GoldLbl");
			m.RPointLbl = Label(r, "RPointLbl");
			m.LeaguePointLbl = Label(r, "LeaguePointLbl");
			m.OtherLbl = Label(r, "OtherLbl");
			m.InfinityDistanceLbl = Label(r, "InfinityDistanceLbl");
			m.RankingLbl = Label(r, "RankingLbl");
			m.VariationRankingLbl = Label(r, "VariationRankingLbl");
			m.RankingUpObj = New("RankingUpObj", r, false);
			m.RankingUpObj.AddComponent<TweenAlpha>().enabled = false;
			m.RankingUpObj.AddComponent<TweenScale>().enabled = false;
			m.ReplayBtn = New("Replay", r);
			m.ReplayBtn.AddComponent<BoxCollider>();
			m.FacebookShareBtn = New("FacebookShare", r, false);
			m.LeagueUpMark = New("LeagueUpMark", r, false);
			m.CharacterSkillUpSp = Widget<UISprite>(r, "CharacterSkillUpSp");
			m.m_AutoButton = common.AutoButton;
			m.AutoBackgroundSp = Widget<UISprite>(common.AutoButton.transform, "AutoBackgroundSp");
			// The scene's look of the button, auto on: a mission run sets it by the trainer level, an
			// endless run (auto on for trainer levels 1 and 2) keeps it until the button is tapped.
			m.AutoBackgroundSp.spriteName = "IngameAuto01";
			m.BackJumpButton = common.BackJumpButton;
			m.DashButton = common.DashButton;
			m.ItemButton = common.ItemButton;
			m.AttackButton = common.AttackButton;
			m.BtnPos = common.BtnPos;
			m.EarlyRewardWindow = RewardReveal(u);
			m.TrainerLevelUpWindow = New("TrainerLevelUpWindow", u, false);
			m.TrainerDesLbl = Label(m.TrainerLevelUpWindow.transform, "TrainerDesLbl");
		});
		// The action buttons of the run's screen and the result window's exits.
		Transform cb = common.transform;
		foreach (string b in new[] { "BackJump", "Dash", "Item", "Attack", "Auto" })
		{
			GameObject button = cb.Find(b + "Button").gameObject;
			Button(button, mgr, "OnClick" + (b == "Item" ? "UseItem" : b));
			button.AddComponent<BoxCollider>();
			New("Background", button.transform);
			New("NoneBackground", button.transform, false);
		}
		ActionButtons(common, mgr);
		Button(u, "Pause", mgr, "OnClickPause");
		Button(mgr.PauseWindow.transform, "Resume", mgr, "OnClickResume");
		Button(mgr.PauseWindow.transform, "Exit", mgr, "OnClickExit");
		Transform rw = mgr.ResultWindow.transform;
		foreach (string b in new[] { "Exit", "Character", "NameTag", "StarGrade", "Item", "Ranking" })
			Button(rw, b, mgr, "OnClick" + b);
		Button(mgr.ReplayBtn, mgr, "OnClickReplay");
		// The first-play reward's way on from the run (the reveal itself is the lobby's, Scenes.League.cs).
		Button(mgr.EarlyRewardWindow.transform, "Exit", mgr.EarlyRewardWindow, "OnClickExit");
		// As a loaded scene's objects are all there before any Awake: the UI's Awake finds the
		// run's manager (InGameManager.instance) rather than making a second one.
		game.SetActive(true);
		ui.SetActive(true);
	}
}
