// The scenes, as the host builds them: for each scene name, the few lines that create its objects and
// add the project's components to them (the engine's scene files are not written). A script's
// serialised fields of engine or UI-kit types get placeholders (Cloner.Placeholders), named as the
// field, unless the lines below set them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// A scene is built by the method of its name (the scene builders are split over Scenes.*.cs).
	public static bool Build(string name)
	{
		System.Reflection.MethodInfo build = typeof(Scenes).GetMethod(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, Type.EmptyTypes, null);
		if (build == null)
			return false;
		build.Invoke(null, null);
		return true;
	}

	// A prefab with the project's component on it, its fields given placeholders.
	public static T Prefab<T>(string name, Action<T> setup = null) where T : Component
	{
		GameObject go = Runtime.NewAsset(name);
		T c = go.AddComponent<T>();
		if (setup != null)
			setup(c);
		Cloner.Placeholders(c);
		return c;
	}

	public static GameObject New(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.layer = parent.gameObject.layer;
			go.transform.SetParent(parent, false);
		}
		go.SetActive(active);
		return go;
	}

	// The project's component on an object: setup sets its fields as the scene would, then the other
	// serialised fields get placeholders, then it wakes (if the object is active).
	public static T Add<T>(GameObject go, Action<T> setup = null) where T : Component
	{
		bool active = go.activeSelf;
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (setup != null)
			setup(c);
		Cloner.Placeholders(c);
		go.SetActive(active);
		return c;
	}

	public static T Child<T>(Transform parent, string name, Action<T> setup = null, bool active = true) where T : Component
	{
		GameObject go = New(name, parent, false);
		T c = Add(go, setup);
		go.SetActive(active);
		return c;
	}

	public static UILabel Label(Transform parent, string name, string text = "")
	{
		UILabel label = New(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	// A button on the object that calls the script's method, as the scene wires it.
	public static UIButton Button(GameObject go, MonoBehaviour target, string method)
	{
		UIButton button = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(target, method));
		return button;
	}

	public static UIButton Button(GameObject go, EventDelegate.Callback call)
	{
		UIButton button = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(call));
		return button;
	}

	public static UIButton Button(Transform parent, string name, MonoBehaviour target, string method)
	{
		return Button(New(name, parent), target, method);
	}

	// A UI event trigger with its caption label.
	public static UIEventTrigger Trigger(Transform parent, string name)
	{
		GameObject go = New(name, parent);
		Label(go.transform, "Label");
		return go.AddComponent<UIEventTrigger>();
	}

	static T[] Many<T>(Transform parent, string name, int count) where T : Component
	{
		T[] all = new T[count];
		for (int i = 0; i < count; i++)
			all[i] = New(name + i, parent).AddComponent<T>();
		return all;
	}

	// The patch downloader and the scene manager with its lasting popups: made once, kept across
	// scene loads.
	static void Lasting()
	{
		if (GameObject.Find("Downloader") == null)
		{
			GameObject dl = New("Downloader");
			UI_Patch ui = Child<UI_Patch>(dl.transform, "UI_Patch");
			ui.LangSelectPopUp.SetActive(false);
			foreach (string lang in new[] { "en", "ko" })
			{
				GameObject b = New(lang, ui.LangSelectPopUp.transform);
				Button(b, () => ui.onClickLanguage(b, lang));
			}
			Add<RMMgrPatch>(dl, p => p._ui = ui);
			Add<WebViewClient>(dl);
			Add<Ads_Admob>(dl);
		}
		if (UnityEngine.Object.FindObjectOfType<SceneMgr>() != null)
			return;
		GameObject root = New("SceneMgr", null, false);
		Add<NamePlateTexture>(root, n => n.m_NamePlateTexture = Plates());
		LoadingCircle circle = Child<LoadingCircle>(root.transform, "LoadingCircle");
		AlarmWindow alarm = Child<AlarmWindow>(root.transform, "AlarmWindow");
		Button(alarm.gameObject, alarm, "OnClickClose");
		Child<FadeEffect>(root.transform, "FadeEffect");
		Child<MsgPopupWindow>(root.transform, "MsgPopupWindow", m => { m.ConfirmBtn = Trigger(m.transform, "ConfirmBtn"); m.CancelBtn = Trigger(m.transform, "CancelBtn"); });
		Child<MsgPopupWindow1>(root.transform, "MsgPopupWindow1", m => { m.ConfirmBtn = Trigger(m.transform, "ConfirmBtn"); m.CancelBtn = Trigger(m.transform, "CancelBtn"); });
		SceneMgr sm = Add<SceneMgr>(root, s =>
		{
			s.Loading = circle;
			s.NoticePopup = Child<UI_Notice>(root.transform, "NoticePopup", n => n.Today = Label(n.transform, "Today"), false).gameObject;
			s.QuitWindow = New("QuitWindow", root.transform, false);
			s.TrainerLevelUp = New("TrainerLevelUp", root.transform, false);
			s.TrainerDesLbl = Label(s.TrainerLevelUp.transform, "TrainerDesLbl");
			s.LoadingWindow = New("LoadingWindow", root.transform, false);
		});
		UnityEngine.Object.DestroyImmediate(sm.CurPopup);
		sm.CurPopup = null;
		Transform notice = sm.NoticePopup.transform;
		Button(notice, "Close", sm, "CloseNoticePanel");
		// The "not again today" label is on its button.
		Button(notice.GetComponent<UI_Notice>().Today.gameObject, sm, "CloseNoticePanelToday");
		Button(notice, "Back", sm, "OnClickPageBack");
		Button(notice, "Home", sm, "OnHomeBtn");
		Button(sm.QuitWindow.transform, "Quit", sm, "OnClickQuit");
		Button(sm.QuitWindow.transform, "Cancel", sm, "OnClickCancel");
		RewardPopups(sm);
		root.SetActive(true);
	}

	static Texture2D[] Plates()
	{
		Texture2D[] plates = new Texture2D[4 * 22];
		for (int i = 0; i < plates.Length; i++)
			plates[i] = new Texture2D { name = "NamePlate" + i };
		return plates;
	}

	static void Title3D()
	{
		Lasting();
		GameObject root = New("Title3D", null, false);
		Add<TitleMgr>(root, t =>
		{
			t.RegisterWindow = New("RegisterWindow", root.transform);
			Transform w = t.RegisterWindow.transform;
			t.NickNameLbl = Label(New("NickInput", w).transform, "NickNameLbl");
			t.ErrorTextLbl = Label(w, "ErrorTextLbl");
			t.SelectCountLbl = Label(w, "SelectCountLbl");
			t.CostumeGrid = New("CostumeGrid", w).AddComponent<UIGrid>();
			StartCostumeData item = Child<StartCostumeData>(w, "CostumeItem", null, false);
			Button(item.gameObject, item, "OnClickItem");
			t.CostumeItem = item.gameObject;
			Button(w, "StartButton", t, "OnClickStart");
		});
		root.SetActive(true);
	}
}
