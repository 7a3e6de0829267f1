using UnityEngine;

/// <summary>
/// The name-plate textures of every character, four in a row per character, one per name-tag grade:
/// character i uses m_NamePlateTexture[i * 4] to [i * 4 + 3]. It sits on SceneMgr's object.
/// </summary>
public class NamePlateTexture : MonoBehaviour
{
	public static NamePlateTexture instance;

	public Texture2D[] m_NamePlateTexture;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}
}
