// The lobby scenes: Main3D (the lobby) and Infinity3D (the endless-mode lobby).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// The currency bar: a prefab the lobby screens instantiate when none is in the scene.
	static GameObject Goods()
	{
		// Each call makes a fresh prefab; Main3D, Infinity3D, Ranking3D and Shop3D each call it
		// once, so each manager holds its own currency bar with its own buy buttons.
		GoodsMgr goods = Prefab<GoodsMgr>("Goods");
		Button(goods.transform, "BuyR", goods, "OnClickBuyR");
		Button(goods.transform, "BuyGold", goods, "OnClickBuyGold");
		Button(goods.transform, "BuyShoes", goods, "OnClickBuyShoes");
		return goods.gameObject;
	}

	// The quick-pick icon of each item that the mode can use, by item index; a tap picks the item or
	// opens the shop's item tab.
	static GameObject[] ItemIcons(Transform parent, List<int> items)
	{
		// The array is indexed by item index and fixed at eight, so indices must be 0 to 7 (an 8
		// throws at the store below); slots of items the mode can't use stay null. For items {1,
		// 3}, only icons[1] and icons[3] are set.
		GameObject[] icons = new GameObject[8];
		foreach (int idx in items)
		{
			// The setup callback gives each icon its item index, so every icon carries the index
			// it stands for.
			InstanceItemData icon = Child<InstanceItemData>(parent, "Item" + idx, d => d.Index = idx);
			icon.CheckSp.spriteName = "ItemCheck";
			Button(icon.gameObject, icon, "OnClickItem");
			// A repeated index overwrites the earlier icon in this slot.
			icons[idx] = icon.gameObject;
		}
		return icons;
	}

	// The four theme buttons (a ThemeItemData each) that call the lobby's OnClickTheme.
	static void Themes(Transform parent, MonoBehaviour target)
	{
		for (int i = 0; i < 4; i++)
		{
			// A fresh copy per pass, so the callback captures this pass's value; the shared loop
			// variable would read 4 if the callback ran after the loop had ended.
			int idx = i;
			// Theme i gets ThemeIdx i, from 0 to 3; the object gets its collider and ThemeItemData
			// while inactive and is switched on before its button is wired.
			GameObject theme = New("Theme" + i, parent, false);
			theme.AddComponent<BoxCollider>();
			Add<ThemeItemData>(theme, d => d.ThemeIdx = idx);
			theme.SetActive(true);
			Button(theme, target, "OnClickTheme");
		}
	}

	// The choice between this account and the one a sign-in belongs to.
	static void ConnectPopup(PlatformSceneBase s, Transform parent)
	{
		// The popup and both labels go onto PlatformSceneBase fields, so any scene of that base
		// can use it; both choices call back into the scene.
		s.ConnectPopup = New("ConnectPopup", parent);
		s.ThisAccountLbl = Label(s.ConnectPopup.transform, "ThisAccountLbl");
		s.OtherAccountLbl = Label(s.ConnectPopup.transform, "OtherAccountLbl");
		Button(s.ConnectPopup.transform, "SelectThis", s, "OnClickSelectThis");
		Button(s.ConnectPopup.transform, "SelectOther", s, "OnClickSelectOther");
	}

	// The lobby's character stage: one closed spline through the three places (front, right, left),
	// which the three areas walk a third apart; MainBGMgr moves them, so they don't move by themselves.
	static Spline Track(Transform parent)
	{
		// autoClose joins Left back to Front, so the points form the loop Front, Right, Left;
		// their order decides the direction the areas go round.
		Spline spline = New("Track", parent).AddComponent<Spline>();
		spline.autoClose = true;
		// Front sits at z -1, nearer than the two sides at z 1, which stand 2 units to either
		// side.
		New("Front", spline.transform).transform.position = new Vector3(0f, 0f, -1f);
		New("Right", spline.transform).transform.position = new Vector3(2f, 0f, 1f);
		New("Left", spline.transform).transform.position = new Vector3(-2f, 0f, 1f);
		return spline;
	}

	// The five grade stars under a name label; MainBGMgr shows as many as the costume's grade.
	static UISprite[] Stars(Transform parent, string name)
	{
		// Every star gets the MainStar sprite; which ones show is left to MainBGMgr.
		UISprite[] stars = Many<UISprite>(New(name, parent).transform, "Star", 5);
		foreach (UISprite star in stars)
			star.spriteName = "MainStar";
		return stars;
	}

	// An area of the stage with the character on it.
	static SplineAnimator Area(Transform parent, string name, Spline track, float offset)
	{
		GameObject area = New(name, parent);
		GameObject character = New("Character", area.transform);
		// The character's rotation tween starts off.
		character.AddComponent<TweenRotation>().enabled = false;
		character.AddComponent<MakeCharacter>();
		// A speed of 0 keeps the animator from moving the area by itself; the Loop wrap mode lets
		// positions past the track's end wrap round to its start.
		return Add<SplineAnimator>(area, a => { a.spline = track; a.offSet = offset; a.speed = 0f; a.wrapMode = WrapMode.Loop; });
	}

	static void Main3D()
	{
		GameObject root = New("Main3D", null, false);
		MainMgr main = Add<MainMgr>(root, m =>
		{
			Transform t = root.transform;
			m.Goods = Goods();
			m.MissionObjs = New("MissionObjs", t);
			m.MissionGrid = New("MissionGrid", m.MissionObjs.transform).AddComponent<UIGrid>();
			// The mission row is a hidden template, and its tap handler is on the item itself, not
			// on MainMgr.
			MissionItemData mission = Child<MissionItemData>(m.MissionObjs.transform, "MissionItem", null, false);
			Button(mission.gameObject, mission, "OnClickMission");
			m.MissionItem = mission.gameObject;
			m.MissionInfo = New("MissionInfo", m.MissionObjs.transform);
			m.MissionNameLbl = Label(m.MissionInfo.transform, "MissionNameLbl");
			m.MissionExplainLbl = Label(m.MissionInfo.transform, "MissionExplainLbl");
			m.ThemeNameLbl = Label(m.MissionInfo.transform, "ThemeNameLbl");
			Themes(m.MissionInfo.transform, m);
			Button(m.MissionInfo.transform, "MissionStart", m, "OnClickMissionStart");
			Button(m.MissionObjs.transform, "MissionBack", m, "OnClickMissionBack");
			// ConvertAll turns each mission instance into its item index, so the icons are those
			// the mission mode uses; MetaData.instance must hold the mission data before Main3D
			// runs.
			m.InGameItems = ItemIcons(New("Items", t).transform, MetaData.instance.mMetaMissionData.meta_mission_instance_list.ConvertAll(p => p.item_idx));
			m.DailyWindow = New("DailyWindow", t);
			m.DailyGrid = New("DailyGrid", m.DailyWindow.transform).AddComponent<UIGrid>();
			DailyItemData daily = Child<DailyItemData>(m.DailyWindow.transform, "DailyItem", null, false);
			daily.ReceiveMarkSp.spriteName = "DailyCheck";
			// The receive mark's two tweens start off.
			daily.ReceiveMarkSp.gameObject.AddComponent<TweenPosition>().enabled = false;
			daily.ReceiveMarkSp.gameObject.AddComponent<TweenScale>().enabled = false;
			m.DailyItem = daily.gameObject;
			m.DailyReceiveButton = Button(m.DailyWindow.transform, "DailyReceive", m, "OnClickDailyReceive").gameObject;
			Button(m.DailyWindow.transform, "DailyClose", m, "OnClickDailyClose");
			m.DeckWindow = New("DeckWindow", t);
			m.DeckGrid = New("DeckGrid", m.DeckWindow.transform).AddComponent<UIGrid>();
			// DeckItem is a hidden template row: a sprite, a UIButton and a Select sprite child.
			m.DeckItem = New("DeckItem", m.DeckWindow.transform, false);
			m.DeckItem.AddComponent<UISprite>();
			m.DeckItem.AddComponent<UIButton>();
			New("Select", m.DeckItem.transform).AddComponent<UISprite>().spriteName = "DeckSelect";
			m.DeckCountLbl = Label(m.DeckWindow.transform, "DeckCountLbl");
			Button(m.DeckWindow.transform, "DeckOK", m, "OnClickDeckOK");
			Button(m.DeckWindow.transform, "DeckClose", m, "OnClickDeckClose");
			m.GoogleButton = Button(t, "Google", m, "OnClickGoogle").gameObject;
			m.FacebookButton = Button(t, "Facebook", m, "OnClickFacebook").gameObject;
			ConnectPopup(m, t);
			m.NotPlayReward = Child<NotPlayRewardPopup>(t, "NotPlayReward", null, false);
			Button(m.NotPlayReward.transform, "Close", m.NotPlayReward, "CloseNotPlayRewardPopup");
		});
		Transform r = root.transform;
		// Each button calls OnClick plus its name on MainMgr; for example, Daily calls
		// OnClickDaily.
		foreach (string screen in new[] { "Mission", "Infinity", "Member", "Shop", "League", "Ranking", "Mailbox", "Achievement", "Setting", "Daily", "Deck" })
			Button(r, screen, main, "OnClick" + screen);
		SceneMgr sm = SingleObject<SceneMgr>.instance;
		// The Event button calls the SceneMgr singleton rather than MainMgr, so that singleton
		// must exist before Main3D is built.
		Button(r, "Event", sm, "OnOpenEventPage");
		// The stage is built inactive and is switched on only once its MainBGMgr fields and the
		// scroll are in place.
		GameObject stage = New("Stage", r, false);
		Add<MainBGMgr>(stage, b =>
		{
			Spline track = Track(stage.transform);
			// Centre starts at 0, right a third along and left two thirds along, which matches the
			// loop order Front, Right, Left.
			b.LeftArea = Area(stage.transform, "LeftArea", track, 2f / 3f);
			b.CenterArea = Area(stage.transform, "CenterArea", track, 0f);
			b.RightArea = Area(stage.transform, "RightArea", track, 1f / 3f);
			b.LeftCharStar = Stars(stage.transform, "LeftCharStar");
			b.CenterCharStar = Stars(stage.transform, "CenterCharStar");
			b.RightCharStar = Stars(stage.transform, "RightCharStar");
		});
		New("Scroll", stage.transform).AddComponent<MainBGScroll>();
		stage.SetActive(true);
		root.SetActive(true);
	}

	static void Infinity3D()
	{
		GameObject root = New("Infinity3D", null, false);
		InfinityMgr inf = Add<InfinityMgr>(root, m =>
		{
			Transform t = root.transform;
			m.Goods = Goods();
			m.Character = New("Character", t).AddComponent<MakeCharacter>();
			// This is the same icon builder as the lobby's, but it is fed by the endless mode's
			// item list, so MetaData must hold its unlimit data by now.
			m.InGameItems = ItemIcons(New("Items", t).transform, MetaData.instance.mMetaUnlimitData.meta_unlimit_instance_list.ConvertAll(p => p.item_idx));
		});
		Transform r = root.transform;
		foreach (string b in new[] { "NextCharacter", "PrevCharacter", "HellMode", "Start", "Back" })
			Button(r, b, inf, "OnClick" + b);
		// The theme buttons call OnClickTheme on InfinityMgr here, not on MainMgr.
		Themes(r, inf);
		root.SetActive(true);
	}
}
