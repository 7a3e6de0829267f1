/*
 * Tags the scene as eScene.InGame before calling the inherited m_Awake.
 */
using UnityEngine;

public class InGameMgr : SceneBase {
	void Awake() 
	{
		m_Scene = eScene.InGame;

		m_Awake();
	}
}
