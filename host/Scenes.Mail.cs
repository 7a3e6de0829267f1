// The mailbox (Mailbox3D) and the achievements (Achievement3D): the objects that MailboxMgr and
// AchievementMgr look up by name when they start.
using UnityEngine;

public static partial class Scenes
{
	// A reward icon with its amount: "Icon" and "Text".
	static GameObject RewardIcon(Transform parent, string name)
	{
		GameObject item = New(name, parent);
		New("Icon", item.transform).AddComponent<UISprite>();
		Label(item.transform, "Text");
		return item;
	}

	// A list: "Scroll View" with its "UIGrid".
	static Transform List(Transform parent)
	{
		UIScrollView scroll = New("Scroll View", parent).AddComponent<UIScrollView>();
		return New("UIGrid", scroll.transform).AddComponent<UIGrid>().transform;
	}

	// The claim-all button, its blind shown while there is nothing to claim.
	static void GetAllButton(Transform menu, MonoBehaviour target)
	{
		GameObject all = New("GetAllButton", menu);
		all.AddComponent<BoxCollider>();
		New("Blind", all.transform).AddComponent<UISprite>();
		Button(all, target, "OnClickOkAll");
	}

	// The claim-all result: the rewards taken, and its close button.
	static void AllRewardPanel(Transform parent, MonoBehaviour target)
	{
		GameObject panel = New("AllRewardPanel", parent);
		RewardIcon(List(panel.transform), "Item");
		Button(panel.transform, "Close", target, "OnClickRewardsClose");
	}

	static void Mailbox3D()
	{
		GameObject root = New("Mailbox3D", null, false);
		Transform r = root.transform;
		MailboxMgr mgr = Add<MailboxMgr>(root);
		Button(r, "Back", mgr, "OnClickBack");
		Transform menu = New("MenuPanel", r).transform;
		Label(menu, "NoMailText", "You have no mail.");
		GetAllButton(menu, mgr);
		// The row template: a tap opens the mail.
		MaillboxData mail = Child<MaillboxData>(List(New("ContentGroup", r).transform), "Mail", m =>
		{
			New("Icon", m.transform).AddComponent<UISprite>();
			New("Background", m.transform).AddComponent<UISprite>();
			m.NameLbl = Label(m.transform, "Name");
		});
		Button(mail.gameObject, mail, "MailBoxOpen");
		// The opened mail: its text and rewards; taking them closes it.
		GameObject box = New("BoxPanel", r);
		box.AddComponent<UIPanel>();
		Label(box.transform, "BoxText");
		for (int i = 1; i <= 3; i++)
			RewardIcon(box.transform, "Item" + i);
		Button(box.transform, "Receive", mgr, "OnClickMessageBoxClose");
		AllRewardPanel(r, mgr);
		root.SetActive(true);
	}

	// A tab of the achievement screen: "Label", and "Checked/Label (1)" shown while it is the open one.
	static GameObject Tab(Transform parent, string name, AchievementMgr mgr)
	{
		GameObject tab = New(name, parent);
		Label(tab.transform, "Label");
		Label(New("Checked", tab.transform).transform, "Label (1)");
		Button(tab, mgr, "OnClickTap");
		return tab;
	}

	// Opens a tab's content and closes the other's.
	static void OpenTab(GameObject tab, GameObject content, GameObject other, GameObject otherContent)
	{
		content.SetActive(true);
		tab.transform.Find("Checked").gameObject.SetActive(true);
		otherContent.SetActive(false);
		other.transform.Find("Checked").gameObject.SetActive(false);
	}

	static void Achievement3D()
	{
		GameObject root = New("Achievement3D", null, false);
		Transform r = root.transform;
		AchievementMgr mgr = Add<AchievementMgr>(root);
		Button(r, "Back", mgr, "OnClickBack");
		GameObject today = New("RTodayContent", r);
		GameObject result = New("RResultContent", r);
		GameObject todayTab = Tab(r, "RToday", mgr);
		GameObject resultTab = Tab(r, "RResult", mgr);
		Button(todayTab, () => OpenTab(todayTab, today, resultTab, result));
		Button(resultTab, () => OpenTab(resultTab, result, todayTab, today));
		// The row template, kept in the daily list: a claim button, or the progress under "Count".
		Transform grid = List(today.transform);
		List(result.transform);
		AchievementData row = Child<AchievementData>(grid, "Result", null, false);
		Transform t = row.transform;
		row.gameObject.AddComponent<UIDragScrollView>();
		New("Background", t).AddComponent<UISprite>();
		New("Icon", t).AddComponent<UISprite>();
		Label(t, "IconText");
		Label(t, "Name");
		Label(t, "Text");
		Label(New("Count", t).transform, "Text");
		Button(t, "PlusBtn", row, "OnClickReceive");
		Transform menu = New("MenuPanel", r).transform;
		GetAllButton(menu, mgr);
		Button(menu, "Google", mgr, "OnClickShowAchievementUI");
		AllRewardPanel(r, mgr);
		root.SetActive(true);
		// The daily tab is the one open at first.
		OpenTab(todayTab, today, resultTab, result);
	}
}
