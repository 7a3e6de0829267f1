// The settings scenes: Setting3D (sound, vibration, sign-in, the way to the button layout) and Config3D (the button layout).
using UnityEngine;

public static partial class Scenes
{
	static void Setting3D()
	{
		GameObject root = New("Setting3D", null, false);
		SettingMgr setting = Add<SettingMgr>(root, s =>
		{
			Transform t = root.transform;
			s.MusicLbl = Label(Button(t, "Music", s, "OnClickMusic").transform, "MusicLbl");
			s.SoundLbl = Label(Button(t, "Sound", s, "OnClickSound").transform, "SoundLbl");
			s.VibrationLbl = Label(Button(t, "Vibration", s, "OnClickVibration").transform, "VibrationLbl");
			s.GoogleLbl = Label(Button(t, "Google", s, "OnClickGoogle").transform, "GoogleLbl");
			s.FacebookLbl = Label(Button(t, "Facebook", s, "OnClickFacebook").transform, "FacebookLbl");
			ConnectPopup(s, t);
		});
		Button(root.transform, "ButtonConfig", setting, "OnClickButtonConfig");
		Button(root.transform, "Back", setting, "OnClickBack");
		root.SetActive(true);
	}

	// Nine slots, three by three, a swipe apart (a third of the screen's height); each slot's area takes the drop
	// into its "Pos". The four buttons are dragged between them.
	static void Config3D()
	{
		GameObject root = New("Config3D", null, false);
		Transform t = root.transform;
		float step = Screen.height / 3f;
		GameObject[] pos = new GameObject[9];
		Transform slots = New("Slots", t).transform;
		for (int i = 0; i < pos.Length; i++)
		{
			GameObject slot = New("Slot" + i, slots);
			slot.transform.localPosition = new Vector3((i % 3 - 1) * step, (1 - i / 3) * step, 0f);
			slot.AddComponent<BoxCollider>().size = new Vector3(step * 0.8f, step * 0.8f, 1f);
			pos[i] = New("Pos", slot.transform);
		}
		GameObject[] buttons = new GameObject[4];
		string[] names = { "BackJump", "Dash", "Item", "Attack" };
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i] = New(names[i], t);
			buttons[i].AddComponent<BoxCollider>().size = new Vector3(step * 0.5f, step * 0.5f, 1f);
			buttons[i].AddComponent<UIDragDropItem>();
		}
		ButtonConfigMgr config = Add<ButtonConfigMgr>(root, c =>
		{
			c.DragDropRoot = New("DragDropRoot", t);
			c.BtnPos = pos;
			c.BackJumpButton = buttons[0];
			c.DashButton = buttons[1];
			c.ItemButton = buttons[2];
			c.AttackButton = buttons[3];
			c.CancelButton = New("Cancel", t);
			c.OKButton = New("OK", t);
		});
		Button(config.CancelButton, config, "OnClickCancle");
		Button(config.OKButton, config, "OnClickOK");
		root.SetActive(true);
	}
}
