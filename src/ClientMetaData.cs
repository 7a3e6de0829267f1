using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

/// <summary>
/// The client's own tables, shipped with the game under Resources/ClientMeta (one JSON file per
/// table, {"bsonList": [rows]}): UI strings, image and map names, effects, sounds, in-game items,
/// endless challenges, test costumes and the Google Play achievements.
/// </summary>
public class ClientMetaData
{
	private const string TablePath = "ClientMeta/";

	private static ClientMetaData _instance = null;
	public static ClientMetaData Instance
	{
		get
		{
			if (_instance == null)
				_instance = new ClientMetaData();
			return _instance;
		}
	}

	public MTB_LOCAL_STRING MTB_LOCAL_STRING_DATA = new MTB_LOCAL_STRING();
	public MTB_RESOURCE_IMAGE MTB_RESOURCE_IMAGE_DATA = new MTB_RESOURCE_IMAGE();
	public MTB_MAP_PACK MTB_MAP_PACK_DATA = new MTB_MAP_PACK();
	public MTB_MAP_LOADING_CLIENT MTB_MAP_LOADING_DATA = new MTB_MAP_LOADING_CLIENT();
	public MTB_INGAME_ITEM_CLIENT MTB_INGAME_ITEM_DATA = new MTB_INGAME_ITEM_CLIENT();
	public MTB_MST_CHALLENGE MTB_MST_CHALLENGE_DATA = new MTB_MST_CHALLENGE();
	public MTB_MST_COSTUME MTB_MST_COSTUME_DATA = new MTB_MST_COSTUME();
	private MTB_GOOGLE_MST MTB_GOOGLE_MST_DATA = null;

	// The keyed tables, by string_key, resourc_key, effect_key and sound_key.
	public Dictionary<int, LocalString> MTB_LOCAL_STRING_DIC = new Dictionary<int, LocalString>();
	public Dictionary<int, ResourceName> MTB_RESOURCE_IMAGE_DIC = new Dictionary<int, ResourceName>();
	public Dictionary<int, EffectData> MTB_LOCAL_EFFECT_DIC = new Dictionary<int, EffectData>();
	public Dictionary<int, SoundData> MTB_LOCAL_SOUND_DIC = new Dictionary<int, SoundData>();

	private bool m_isLoaded = false;

	/// <summary>
	/// Loads every table. Tables already loaded stay as they are unless isReload is set.
	/// </summary>
	public void ClientMetaDataLoadAll(bool isReload)
	{
		if (m_isLoaded && !isReload)
			return;

		MTB_LOCAL_STRING_DATA = Load<MTB_LOCAL_STRING>("MTB_LOCAL_STRING");
		MTB_RESOURCE_IMAGE_DATA = Load<MTB_RESOURCE_IMAGE>("MTB_RESOURCE_IMAGE");
		MTB_MAP_PACK_DATA = Load<MTB_MAP_PACK>("MTB_MAP_PACK");
		MTB_MAP_LOADING_DATA = Load<MTB_MAP_LOADING_CLIENT>("MTB_MAP_LOADING");
		MTB_MAP_LOADING_DATA.SetData();
		MTB_INGAME_ITEM_DATA = Load<MTB_INGAME_ITEM_CLIENT>("MTB_INGAME_ITEM");
		MTB_MST_CHALLENGE_DATA = Load<MTB_MST_CHALLENGE>("MTB_MST_CHALLENGE");
		MTB_MST_COSTUME_DATA = Load<MTB_MST_COSTUME>("MTB_MST_COSTUME");
		MTB_GOOGLE_MST_DATA = null;

		MTB_LOCAL_STRING_DIC.Clear();
		foreach (LocalString row in MTB_LOCAL_STRING_DATA.bsonList)
			MTB_LOCAL_STRING_DIC[row.string_key] = row;

		MTB_RESOURCE_IMAGE_DIC.Clear();
		foreach (ResourceName row in MTB_RESOURCE_IMAGE_DATA.bsonList)
			MTB_RESOURCE_IMAGE_DIC[row.resourc_key] = row;

		MTB_LOCAL_EFFECT_DIC.Clear();
		foreach (EffectData row in Load<MTB_LOCAL_EFFECT>("MTB_LOCAL_EFFECT").bsonList)
			MTB_LOCAL_EFFECT_DIC[row.effect_key] = row;

		MTB_LOCAL_SOUND_DIC.Clear();
		foreach (SoundData row in Load<MTB_LOCAL_SOUND>("MTB_LOCAL_SOUND").bsonList)
			MTB_LOCAL_SOUND_DIC[row.sound_key] = row;

		m_isLoaded = true;
		RMDebug.Log("ClientMetaData loaded : " + MTB_LOCAL_STRING_DIC.Count + " strings");
	}

	/// <summary>
	/// The Google Play achievement table, read the first time it is asked for.
	/// </summary>
	public MTB_GOOGLE_MST GET_MTB_GOOGLE_MST()
	{
		if (MTB_GOOGLE_MST_DATA == null)
			MTB_GOOGLE_MST_DATA = Load<MTB_GOOGLE_MST>("MTB_GOOGLE_MST");
		return MTB_GOOGLE_MST_DATA;
	}

	/// <summary>
	/// Reads one table; a missing file gives a table without rows (and the loader's error log).
	/// </summary>
	private T Load<T>(string name)
	{
		byte[] bytes = ResourceLoader.Instance.LoadByteFromResources(TablePath + name);
		T table = default(T);
		if (bytes != null)
			table = JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes));
		if (table == null)
			table = JsonConvert.DeserializeObject<T>("{\"bsonList\":[]}");
		return table;
	}
}
