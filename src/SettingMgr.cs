using UnityEngine;
using GALBENO.PACKET;
using GooglePlayGames;

/// <summary>
/// The settings scene (Setting3D): music, sound and vibration on or off, the button layout screen,
/// and the Google/Facebook sign-in with the choice between this account and the one the sign-in
/// belongs to.
/// </summary>
public class SettingMgr : PlatformSceneBase
{
	public static SettingMgr instance = null;

	public UILabel MusicLbl;
	public UILabel SoundLbl;
	public UILabel VibrationLbl;
	public UILabel GoogleLbl;
	public UILabel FacebookLbl;

	void Awake()
	{
		instance = this;
		m_Scene = eScene.Setting3D;
		m_Awake();

		ConnectPopup.SetActive(false);
	}

	void OnEnable()
	{
		SetOptionLabels();
	}

	void SetOptionLabels()
	{
		MusicLbl.text = SoundPlayer.musicVolume > 0f ? "On" : "Off";
		SoundLbl.text = SoundPlayer.soundVolume > 0f ? "On" : "Off";
		VibrationLbl.text = PlayerPrefs.GetInt("rm_set_vibration") == 1 ? "On" : "Off";
		GoogleLbl.text = GlobalData.instance.isGoogleLogin ? "On" : "Off";
		FacebookLbl.text = GlobalData.instance.isFacebookLogin ? "On" : "Off";
	}

	public void OnClickMusic()
	{
		ClickSound();
		SoundPlayer.musicVolume = SoundPlayer.musicVolume > 0f ? 0f : 1f;
		SetOptionLabels();
	}

	public void OnClickSound()
	{
		SoundPlayer.soundVolume = SoundPlayer.soundVolume > 0f ? 0f : 1f;
		ClickSound();
		SetOptionLabels();
	}

	// A hit in the run vibrates the device while this is 1.
	public void OnClickVibration()
	{
		ClickSound();
		PlayerPrefs.SetInt("rm_set_vibration", PlayerPrefs.GetInt("rm_set_vibration") == 1 ? 0 : 1);
		SetOptionLabels();
	}

	public void OnClickButtonConfig()
	{
		ClickSound();
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Config3D);
	}

	public void OnClickBack()
	{
		ClickSound();
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Main3D);
	}

	protected override void ShowPlatformState()
	{
		SetOptionLabels();
	}
}
