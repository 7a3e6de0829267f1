using UnityEngine;

/// <summary>
/// Data of the game rather than of the player: the versions of the cached meta tables and whether
/// each table is loaded, the sign-in state, and the store prices the device reports.
/// </summary>
public class GlobalData
{
	private static GlobalData _instance = null;
	public static GlobalData instance
	{
		get
		{
			if (_instance == null)
				_instance = new GlobalData();
			return _instance;
		}
	}

	// The version of each meta table in the cache (persistentDataPath/MetaData). Kept in the prefs
	// so that the next start compares the server's versions with what is stored.
	public int MetaSystemVersion { get { return EncryptedPlayerPrefs.GetInt("MetaSystemVersion"); } set { EncryptedPlayerPrefs.SetInt("MetaSystemVersion", value); } }
	public int MetaCharacterVersion { get { return EncryptedPlayerPrefs.GetInt("MetaCharacterVersion"); } set { EncryptedPlayerPrefs.SetInt("MetaCharacterVersion", value); } }
	public int MetaStoreVersion { get { return EncryptedPlayerPrefs.GetInt("MetaStoreVersion"); } set { EncryptedPlayerPrefs.SetInt("MetaStoreVersion", value); } }
	public int MetaUnlimitVersion { get { return EncryptedPlayerPrefs.GetInt("MetaUnlimitVersion"); } set { EncryptedPlayerPrefs.SetInt("MetaUnlimitVersion", value); } }
	public int MetaMissionVersion { get { return EncryptedPlayerPrefs.GetInt("MetaMissionVersion"); } set { EncryptedPlayerPrefs.SetInt("MetaMissionVersion", value); } }
	public int MetaSkillVersion { get { return EncryptedPlayerPrefs.GetInt("MetaSkillVersion"); } set { EncryptedPlayerPrefs.SetInt("MetaSkillVersion", value); } }
	public int MetaContentsVersion { get { return EncryptedPlayerPrefs.GetInt("MetaContentsVersion"); } set { EncryptedPlayerPrefs.SetInt("MetaContentsVersion", value); } }

	// Set when a table is in MetaData, downloaded or read from the cache.
	public bool MetaSystemComplete;
	public bool MetaCharacterComplete;
	public bool MetaStoreComplete;
	public bool MetaUnlimitComplete;
	public bool MetaMissionComplete;
	public bool MetaSkillComplete;
	public bool MetaContentsComplete;

	public bool isGoogleLogin;
	public bool isFacebookLogin;
	public string FaceBookName = string.Empty;

	// Local prices of the store products, as SceneMgr.ReceiveProductPrice gets them from the store.
	public string rcash_001_cost = string.Empty;
	public string rcash_002_cost = string.Empty;
	public string rcash_003_cost = string.Empty;
	public string rcash_004_cost = string.Empty;
	public string rcash_005_cost = string.Empty;
	public string rcash_006_cost = string.Empty;
	public string rcash_007_cost = string.Empty;
	public string cospack_001_cost = string.Empty;
	public string cospack_002_cost = string.Empty;
	public string cospack_003_cost = string.Empty;
	public string cospack_004_cost = string.Empty;
	public string cospack_005_cost = string.Empty;
	public string cospack_006_cost = string.Empty;
	public string cospack_007_cost = string.Empty;
	public string cospack_008_cost = string.Empty;
	public string nametag_001_cost = string.Empty;
}
