using UnityEngine;

/// <summary>
/// The loading screen between the lobby (or matching) and a run. It registers in SceneList[13] and
/// asks for the run scene; SceneMgr moves the slider while InGame loads, and the run hides this
/// screen once it has started.
/// </summary>
public class LoadingMgr : SceneBase
{
	public UISlider slider;

	void Awake()
	{
		m_Scene = eScene.Loading3D;
		m_Awake();

		slider.value = 0f;
	}

	void Start()
	{
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.InGame);
	}
}
