// The member scene: Member3D (characters and costumes, name-tag and star-grade upgrades, skill level-ups).
using System;
using UnityEngine;

public static partial class Scenes
{
	// A skill popup (SkillInfoPopup serves the level-up, the locked and the finished one); only the
	// level-up one has the upgrade button.
	static GameObject SkillPopup(Transform parent, string name, bool upgrade)
	{
		SkillInfoPopup popup = Child<SkillInfoPopup>(parent, name, p =>
		{
			p.Popup = p.gameObject.AddComponent<GEAnim>();
			if (!upgrade)
				p.Upgrade = New("Upgrade", p.transform, false);
		});
		Button(popup.Upgrade, popup, "OnClickSkillUpgrade");
		Button(popup.Cancel, popup, "CloseSkillInfoPopup");
		return popup.gameObject;
	}

	// A button with its price: the money icon and the amount.
	static GameObject PriceButton(Transform parent, string name, MonoBehaviour target, string method, out UISprite icon, out UILabel price, string iconName, string priceName)
	{
		GameObject button = Button(parent, name, target, method).gameObject;
		icon = New(iconName, button.transform).AddComponent<UISprite>();
		price = Label(button.transform, priceName);
		return button;
	}

	static void Member3D()
	{
		GameObject root = New("Member3D", null, false);
		Transform t = root.transform;
		MemberMgr member = Add<MemberMgr>(root, m =>
		{
			m.Goods = Goods();

			// The character list: a scroll view (springing, centred on a child) over the items, which
			// MemberMgr lays out 130 apart after two spacers, so the first character (x 260) stands at
			// the view's centre where OnClickInit springs it (-164.206).
			GameObject view = New("ScrollView", t);
			view.transform.localPosition = new Vector3(-164.206f, 0f, 0f);
			view.AddComponent<UIScrollView>();
			SpringPanel spring = view.AddComponent<SpringPanel>();
			spring.target = view.transform.localPosition;
			spring.enabled = false;
			GameObject list = New("Characters", view.transform);
			list.transform.localPosition = new Vector3(-260f, 0f, 0f);
			m.SelectMemeberScrollView = list.AddComponent<UICenterOnChild>();
			m.ScrollCharacterItemParent = list;
			m.ScrollCharacterTemp = Runtime.NewAsset("Temp");
			m.ScrollCharacterItem = Runtime.NewAsset("ScrollCharacterItem");
			New("Character", m.ScrollCharacterItem.transform).AddComponent<MakeCharacter>();
			New("Alarm", m.ScrollCharacterItem.transform).AddComponent<UISprite>();

			// The characters on stage, 131 apart, moved along a spline as one (a slot is about 0.018652
			// of it, MemberMgr.Update).
			GameObject stage = New("Stage", t);
			Spline spline = New("Spline", stage.transform).AddComponent<Spline>();
			New("Node0", spline.transform).transform.position = Vector3.zero;
			New("Node1", spline.transform).transform.position = new Vector3(-131f / 0.018652f, 0f, 0f);
			m.BGCharacterItemParent = New("BGCharacters", stage.transform);
			m.SelectCharacter = Add<SplineAnimator>(m.BGCharacterItemParent, a => { a.spline = spline; a.speed = 0f; });
			m.BGCharacterItem = Runtime.NewAsset("BGCharacterItem");
			GameObject character = New("Character", New("Area", m.BGCharacterItem.transform).transform);
			character.AddComponent<TweenRotation>().enabled = false;
			character.AddComponent<MakeCharacter>();

			m.StarGrade = Many<UISprite>(New("StarGrade", t).transform, "Star", 5);
			m.InfoStar = Many<UISprite>(New("InfoStar", t).transform, "Star", 5);

			// The tabs: name tag, star grade, skills.
			m.NameTagTg = New("NameTagTg", t).AddComponent<UIToggle>();
			m.StarGradeTg = New("StarGradeTg", t).AddComponent<UIToggle>();
			m.SkillTg = New("SkillTg", t).AddComponent<UIToggle>();
			foreach (UIToggle tab in new[] { m.NameTagTg, m.StarGradeTg, m.SkillTg })
			{
				tab.group = 1;
				Button(tab.gameObject, m, "OnClickTap");
			}
			m.NameTagTg.startsActive = true;

			m.BuyCostumeBtn = PriceButton(t, "BuyCostumeBtn", m, "OnClickBuyCostume", out m.BuyCostumeSp, out m.BuyCostumeLbl, "BuyCostumeSp", "BuyCostumeLbl");
			m.NameGradeUpBtn = PriceButton(t, "NameGradeUpBtn", m, "OnClickNameGradeUp", out m.NameUpgradeSp, out m.NameUpgradeLbl, "NameUpgradeSp", "NameUpgradeLbl");
			m.StarGradeUpBtn = PriceButton(t, "StarGradeUpBtn", m, "OnClickStarGradeUp", out m.StarUpgradeSp, out m.StarUpgradeLbl, "StarUpgradeSp", "StarUpgradeLbl");

			m.CharacterSkill1 = Child<SkillItem>(t, "CharacterSkill1");
			m.CharacterSkill2 = Child<SkillItem>(t, "CharacterSkill2");
			Button(m.CharacterSkill1.gameObject, m.CharacterSkill1, "OnClickSkillItem");
			Button(m.CharacterSkill2.gameObject, m.CharacterSkill2, "OnClickSkillItem");

			// The costumes of the centred character, in a scroll view.
			m.CostumeGrid = New("CostumeGrid", New("CostumeScroll", t).transform);
			m.CostumeGrid.transform.parent.gameObject.AddComponent<UIScrollView>();
			m.CostumeGrid.AddComponent<UIGrid>();
			CostumeItemData item = Prefab<CostumeItemData>("CostumeItem", c =>
			{
				c.NotOwned = New("NotOwned", c.transform);
				c.CostIconSp = New("CostIconSp", c.NotOwned.transform).AddComponent<UISprite>();
				c.CostLbl = Label(c.NotOwned.transform, "CostLbl");
			});
			item.gameObject.AddComponent<UIToggle>().activeSprite = New("Selected", item.transform).AddComponent<UISprite>();
			Button(item.gameObject, item, "OnClickItem");
			m.CostumeItem = item.gameObject;

			// The popups; those that hide themselves when they wake start active.
			ConfirmPopup confirm = Child<ConfirmPopup>(t, "ConfirmPopup", c =>
			{
				c.StarGradeInfo = New("StarGradeInfo", c.transform);
				c.Stars = Many<UISprite>(c.StarGradeInfo.transform, "Star", 5);
				foreach (UISprite star in c.Stars)
					star.gameObject.AddComponent<TweenAlpha>().enabled = false;
			});
			Button(confirm.transform, "Confirm", confirm, "OnClickConfirm");
			Button(confirm.transform, "Cancel", confirm, "OnClickCancel");
			m.ConfirmPopUp = confirm;
			NameGradeUpPopup nameUp = Child<NameGradeUpPopup>(t, "NameGradeUpPopup", n => n.Popup = n.gameObject.AddComponent<GEAnim>());
			Button(nameUp.transform, "Close", nameUp, "CloseNameGradeUpPopup");
			m.NameGradeUpPopup = nameUp.gameObject;
			StarGradeUpPopup starUp = Child<StarGradeUpPopup>(t, "StarGradeUpPopup", s => s.Stars = Many<UISprite>(New("Stars", s.transform).transform, "Star", 5), false);
			Button(starUp.transform, "Close", starUp, "OnClickClose");
			m.StarGradeUpPopup = starUp.gameObject;
			m.SkillInfoPopup = SkillPopup(t, "SkillInfoPopup", true);
			m.NotSkillInfoPopup = SkillPopup(t, "NotSkillInfoPopup", false);
			m.FinishSkillInfoPopup = SkillPopup(t, "FinishSkillInfoPopup", false);
		});
		// The arrows step the character list by one (MemberMgr.MoveScroll).
		Button(New("Prev", t), () => member.MoveScroll(true, 126f));
		Button(New("Next", t), () => member.MoveScroll(false, 126f));
		Button(t, "Init", member, "OnClickInit");
		Button(t, "Back", member, "OnClickBack");
		root.SetActive(true);
	}
}
