// The endless run's screen inside InGame (UI Root/Infinity): the challenge panel, the distance,
// the challenge's success and announcement banners with their reward slots, and the revival window.
using UnityEngine;

public static partial class Scenes
{
	// A banner that slides in from the left (UIInfinityMgr plays it forward and parks it at -1000).
	static TweenPosition Banner(Transform parent, string name)
	{
		TweenPosition tween = New(name, parent).AddComponent<TweenPosition>();
		tween.enabled = false;
		tween.duration = 0.5f;
		tween.from = new Vector3(-1000f, -400f, 0f);
		tween.to = new Vector3(0f, -400f, 0f);
		tween.transform.localPosition = tween.from;
		return tween;
	}

	// A banner's three reward slots, hidden until ChallengeInit shows as many as the rewards.
	static T[] RewardSlots<T>(Transform parent, string name) where T : Component
	{
		T[] slots = new T[3];
		for (int i = 0; i < 3; i++)
			slots[i] = Child<T>(parent, name + i, null, false);
		return slots;
	}

	static void InfinityUI(UIInfinityMgr m)
	{
		Transform t = m.transform;
		m.DistanceLbl = Label(t, "DistanceLbl");
		m.Challenge = New("Challenge", t);
		Transform c = m.Challenge.transform;
		m.ChallengeLevelLbl = Label(c, "ChallengeLevelLbl", "Level 1");
		m.MissionIcon = Widget<UISprite>(c, "MissionIcon");
		m.MissionProgress = Widget<UISlider>(c, "MissionProgress");
		m.ProgressBarSp = Widget<UISprite>(m.MissionProgress.transform, "ProgressBarSp");
		m.MissionCurrentLbl = Label(c, "MissionCurrentLbl");
		m.ProgressInfo = New("ProgressInfo", c);
		m.MissoinCompletionLbl = Label(m.ProgressInfo.transform, "MissoinCompletionLbl");
		m.CompletionIconSp = Widget<UISprite>(c, "CompletionIconSp");
		m.CompletionIconSp.spriteName = "IngameMissionClear";
		m.RPointLbl = Label(c, "RPointLbl", "0");
		m.LeaguePointLbl = Label(c, "LeaguePointLbl", "0");
		m.ChallengeSuccess = Banner(t, "ChallengeSuccess");
		m.SuccessCheck = New("SuccessCheck", m.ChallengeSuccess.transform).AddComponent<TweenScale>();
		m.SuccessCheck.enabled = false;
		m.SuccessReward = RewardSlots<SuccessRewardSet>(m.ChallengeSuccess.transform, "SuccessReward");
		m.ChallengeMSG = Banner(t, "ChallengeMSG");
		m.ChallengeLbl = Label(m.ChallengeMSG.transform, "ChallengeLbl");
		m.Reward = RewardSlots<RewardSet>(m.ChallengeMSG.transform, "Reward");

		m.RevivalWindow = New("RevivalWindow", t, false);
		Transform w = m.RevivalWindow.transform;
		m.RevivalProgress = Widget<UIProgressBar>(w, "RevivalProgress");
		m.RevivalCostLbl = Label(w, "RevivalCostLbl");
		m.HaveRCashLbl = Label(w, "HaveRCashLbl");
		m.RevivalBtn = Button(w, "RevivalBtn", m, "OnClickRevival").gameObject;
		m.RevivalBtnCostLbl = Label(m.RevivalBtn.transform, "RevivalBtnCostLbl");
		m.ViewADBtn = Button(w, "ViewADBtn", m, "OnClickAdBtn").gameObject;
		Button(w, "Skip", m, "OnClickSkipRevival");
	}
}
