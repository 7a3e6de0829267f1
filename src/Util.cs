/*
 * Static helpers for a Unity game, grouped by task: appending to a local error log, driving an
 * in-scene web view, mapping the system language to a short code, vector and curve math, spawning
 * characters, items and effects from PoolManager pools with Resources fallbacks, timing and
 * blinking coroutines, encrypted XML save and load, typed binary writes, Android Java calls, FTP
 * log upload and GCM registration. Apart from the FTP settings, the methods keep no state of their
 * own. Each call looks up scene objects and singletons such as InGameManager, ClientMetaData and
 * PoolManager at the time it runs. The methods that return IEnumerator do nothing until they are
 * iterated, normally through StartCoroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using System.Xml.Serialization;
using System.Xml.Linq;
using System.IO;
using System.Text;
using System.Security;
using System.Security.Cryptography;

using MiniJSON;

using PathologicalGames;
using GALBENO.PACKET;

using System.Net;

/// <summary>
/// Every member is static except an empty constructor. The only shared state is the pair of static
/// readonly FTP settings, which are read from environment variables once.
/// </summary>
public class Util
{
	public Util()
	{
	}

	/// <summary>
	/// Creates the errorLog folder under persistentDataPath if it is missing. It then appends one
	/// line to error.txt, creating the file on first use. If the file cannot be opened, the error
	/// is logged to the console and the message is dropped.
	/// </summary>
	static public void ErrorlogToFile(string logmsg)
	{
		string dirPath = Application.persistentDataPath + "/" + "errorLog";
		string fullPath = dirPath + "/" + "error.txt";
		
		if (Directory.Exists(dirPath) == false)
		{
			Directory.CreateDirectory(dirPath);			
		}
		
		FileStream fs = null;
		try
		{
			if (File.Exists(fullPath) == false)
			{
				fs = new FileStream(fullPath, FileMode.Create);
				if (fs == null)
					return;
			}
			else
			{
				fs = File.Open(fullPath, FileMode.Append);
				if (fs == null)
					return;
			}
		}
		catch(System.Exception e)
		{
			Debug.LogError("Error = " + e.Message);
			return;
		}
		
		// 2MB
		if (fs.Length > 2048000)
		{
			// Once the file is over 2,048,000 bytes it is closed and reopened with
			// FileMode.Create. This empties the log instead of rotating it, so the new message
			// becomes its first line.
			fs.Close();
			try
			{
				fs = new FileStream(fullPath, FileMode.Create, FileAccess.Write);
			}
			catch (System.Exception e)
			{
				RMDebug.LogError("pvplog Error = " + e.Message);
				return;
			}
		}
		
		StreamWriter wr = new StreamWriter(fs);
		
		// Each line starts with a local timestamp in the same key=value style as the message, for
		// example "&date=20240101_09_05_30&" followed by logmsg, so the caller is expected to pass
		// its own "&key=value" pairs.
		string msg = string.Format("&date={0}&{1}",System.DateTime.Now.ToString("yyyyMMdd_HH_mm_ss") ,logmsg);
		
		wr.WriteLine(msg);
		wr.Close();
		
		fs.Close();
	}

	/// <summary>
	/// Parses response with MiniJSON and returns a dictionary holding at most the one requested
	/// field. If the field is absent the dictionary is empty. If the top level is not a JSON
	/// object, the "as" cast gives null and TryGetValue throws.
	/// </summary>
	static public Dictionary<string, string> DeserializeJSON(string response, string field)
	{
		Dictionary<string, object> dict = Json.Deserialize(response) as Dictionary<string, object>;
		object second;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		if (dict.TryGetValue(field, out second))
		{
			// An explicit cast, so a field whose JSON value is a number, object or null (rather
			// than a string) throws InvalidCastException.
			parameters[field] = (string)second;
		}
		return parameters;
	}
	
	/// <summary>
	/// Builds a relative Graph-style picture path, for example ("123", 50, null, "square") gives
	/// "/123/picture?g&amp;width=50&amp;type=square&amp;redirect=false". Null arguments are simply
	/// left out of the query.
	/// </summary>
	static public string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
	{
		string url = string.Format("/{0}/picture", facebookID);
		string query = width != null ? "&width=" + width.ToString() : "";
		query += height != null ? "&height=" + height.ToString() : "";
		query += type != null ? "&type=" + type : "";
		query += "&redirect=false";
		
		// The query always ends with "&redirect=false", so it is never empty and the "?g" prefix
		// is added on every call.
		if (query != "") url += ("?g" + query);
		return url;
	}

	/// <summary>
	/// The web view helpers below each find the scene object named "Downloader" on every call and
	/// forward to its WebViewClient. If the object or the component is missing, the call quietly
	/// does nothing. This overload opens the page inset by pixel margins, with a default of 150 at
	/// the bottom.
	/// </summary>
	static public void OpenUrl(string strUrl, int left = 0, int top = 0, int right = 0, int bottom = 150)
	{
		GameObject go = GameObject.Find("Downloader");
		if (go != null)
		{
			WebViewClient e = go.GetComponent<WebViewClient>();
			if (e != null)
				e.OpenUrlWithMargins(strUrl, left, top, right, bottom);
		}
	}

	static public void OpenUrl(string strUrl, Vector2 center, Vector2 scale)
	{
		GameObject go = GameObject.Find("Downloader");
		if (go != null)
		{
			WebViewClient e = go.GetComponent<WebViewClient>();
			if (e != null)
				e.OpenUrlWithPositionAndScale(strUrl, center, scale);
		}
	}

	static public void CloseUrl()
	{
		GameObject go = GameObject.Find("Downloader");
		if (go != null)
		{
			WebViewClient e = go.GetComponent<WebViewClient>();
			if (e != null)
				e.CloseUrl();
		}
	}

	static public void BackPage()
	{
		GameObject go = GameObject.Find("Downloader");
		if (go != null)
		{
			WebViewClient e = go.GetComponent<WebViewClient>();
			if (e != null)
				e.Back();
		}
	}
	
	/// <summary>
	/// Returns false when the Downloader object or its WebViewClient is missing, so a false result
	/// does not prove the web view component exists.
	/// </summary>
	static public bool IsOpendWebview()
	{
		GameObject go = GameObject.Find("Downloader");
		if (go != null)
		{
			WebViewClient e = go.GetComponent<WebViewClient>();
			if (e != null)
				return e.isOpened;
		}
		
		return false;
	}


	/// <summary>
	/// Unlisted languages fall back to "en", including ChineseTraditional, which getLocale2 maps to
	/// "zht". Korean returns "kr" here.
	/// </summary>
	static public string getLocale()
	{
		SystemLanguage lang = Application.systemLanguage;

		if( lang.Equals( SystemLanguage.Korean ) )
			return "kr";
		else if( lang.Equals( SystemLanguage.Chinese ) )
			return "zh";
		else if( lang.Equals( SystemLanguage.ChineseSimplified ) )
			return "zhs";
		else if( lang.Equals( SystemLanguage.Japanese ) )
			return "ja";
		else if( lang.Equals( SystemLanguage.French ) )
			return "fr";
		else if( lang.Equals( SystemLanguage.German ) )
			return "de";
		else if( lang.Equals( SystemLanguage.Italian ) )
			return "it";
		else if( lang.Equals( SystemLanguage.Arabic ) )
			return "ar";
		else if( lang.Equals( SystemLanguage.Indonesian ) )
			return "id";
		else if( lang.Equals( SystemLanguage.Thai ) )
			return "th";
		else if( lang.Equals( SystemLanguage.Portuguese ) )
			return "pt";
		else if( lang.Equals( SystemLanguage.Spanish ) )
			return "es";
		else if( lang.Equals( SystemLanguage.Russian ) )
			return "ru";
		else 
			return "en";
	}
	
	/// <summary>
	/// Covers more languages than getLocale and checks English explicitly. Any language not listed
	/// still falls back to "en".
	/// </summary>
	static public string getLocale2()
	{
		SystemLanguage lang = Application.systemLanguage;
		
		if( lang.Equals( SystemLanguage.Korean ) )
			return "kr";
		else if( lang.Equals( SystemLanguage.Chinese ) )
			return "zh";
		else if( lang.Equals( SystemLanguage.ChineseSimplified ) )
			return "zhs";
		else if( lang.Equals( SystemLanguage.ChineseTraditional ) )
			return "zht";
		else if( lang.Equals( SystemLanguage.English ) )
			return "en";
		else if( lang.Equals( SystemLanguage.Japanese ) )
			return "ja";
		else if( lang.Equals( SystemLanguage.French ) )
			return "fr";
		else if( lang.Equals( SystemLanguage.German ) )
			return "de";
		else if( lang.Equals( SystemLanguage.Italian ) )
			return "it";
		else if( lang.Equals( SystemLanguage.Vietnamese ) )
			return "vi";
		else if( lang.Equals( SystemLanguage.Indonesian ) )
			return "id";
		else if( lang.Equals( SystemLanguage.Thai ) )
			return "th";
		else if( lang.Equals( SystemLanguage.Spanish ) )
			return "es";
		else if( lang.Equals( SystemLanguage.Swedish ) )
			return "sv";
		else if( lang.Equals( SystemLanguage.Turkish ) )
			return "tr";
		else if( lang.Equals( SystemLanguage.Russian ) )
			return "ru";
		else if( lang.Equals( SystemLanguage.Hungarian ) )
			return "hu";
		else if( lang.Equals( SystemLanguage.Greek ) )
			return "el";
		else if( lang.Equals( SystemLanguage.Portuguese ) )
			return "pt";
		else if( lang.Equals( SystemLanguage.Polish ) )
			return "pl";
		else if( lang.Equals( SystemLanguage.Ukrainian ) )
			return "uk";
		else if( lang.Equals( SystemLanguage.Arabic ) )
			return "ar";
		else 
			return "en";
	}

	/// <summary>
	/// Writes into ret a copy of src with the last occurrence of removeStr taken out, for example
	/// ("a.b.c", ".") gives "a.bc". If removeStr is not found, ret receives src unchanged.
	/// </summary>
	static public void removeStringLast(string src, string removeStr, ref string ret)
	{
		int pos = src.LastIndexOf(removeStr);

		if( pos == -1)
		{
			ret = src;
			return;
		}

		int lastPos = src.Length;
		int len = removeStr.Length;

		// LastIndexOf only returns a match that fits inside src, so pos + len never exceeds
		// src.Length and this test holds whenever a match was found.
		if(lastPos - len >= pos)
		{
			ret = src.Remove(pos, len);
		}
	}
	
	/// <summary>
	/// A coroutine that slows or speeds up game time for a while, then sets timeScale back to 1,
	/// not to whatever value it held before.
	/// </summary>
	static public IEnumerator ITimeScale(float scale, float duration)
	{		
		float originalFixedDeltaTime = Time.fixedDeltaTime;
		float originalMaximumDeltaTime = Time.maximumDeltaTime;
		Time.timeScale = scale;
		// The physics step and the maximum frame delta are scaled by the same factor. At scale
		// 0.5, a 0.02 s fixed step becomes 0.01 s of game time, so physics still runs the same
		// number of steps per real second.
		Time.fixedDeltaTime = originalFixedDeltaTime * scale;
		Time.maximumDeltaTime = originalMaximumDeltaTime * scale;
		
		// WaitForSeconds counts scaled time, so the real wait is duration / scale. For example,
		// duration 1 at scale 0.5 lasts about 2 real seconds.
		yield return new WaitForSeconds(duration);
		
		Time.timeScale = 1f;
		// The step values are restored from the copies taken at the start, so a change made to
		// them by other code during the wait is overwritten.
		Time.fixedDeltaTime = originalFixedDeltaTime;
		Time.maximumDeltaTime = originalMaximumDeltaTime;
	}
	
	/// <summary>
	/// True when target lies within angle degrees of from.forward measured flat on the XZ plane,
	/// and its vertical offset is under maxHeight. Both comparisons are strict.
	/// </summary>
	static public bool IsInFov(Transform from, Transform target, float angle, float maxHeight)
	{
		Vector3 dir = target.position - from.position;
		
		float height = dir.y;
		// The height is checked on its own, so the Y part is removed before the angle is taken. A
		// target directly ahead but 3 units higher still gives an angle of 0.
		dir.y = 0;
		float abs = Mathf.Abs(Vector3.Angle(dir, from.forward));
		
		if (abs < angle)
		{
			if (Mathf.Abs(height) < maxHeight)
			{
				return true;
			}
			else
			{
				return false;
			}
			
		}	
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Quadratic Bezier curve (1-t)²·start + 2(1-t)t·control + t²·end. At t = 0.5 this is
	/// 0.25·start + 0.5·control + 0.25·end, so the curve moves toward the control point but does
	/// not pass through it.
	/// </summary>
	static public UnityEngine.Vector3 CalculateBezierPoint(float t, UnityEngine.Vector3 startPosition, UnityEngine.Vector3 endPosition, UnityEngine.Vector3 controlPoint)
	{
		float u = 1f - t;
		float t2u = u*u;
		UnityEngine.Vector3 p = t2u * startPosition;
		p = p + 2*u*t*controlPoint;
		p = p + t*t*endPosition;
		return p;
	}
	
	static public UnityEngine.Vector3 getSphereContactPoint(UnityEngine.Vector3 sp1, UnityEngine.Vector3 sp2, float sp1_radius)
	{
		// Steps sp1_radius from sp1 toward sp2, giving the point on the first sphere's surface
		// that faces the second. If the two centres are equal, normalized yields the zero vector
		// and the result is sp1.
		UnityEngine.Vector3 icp = sp1 + (sp2-sp1).normalized * (sp1_radius);
		return icp;
	}

	static public bool isPvpMode()
	{
		if( InGameManager.instance._Mode == eGAME_METHOD.TEAM )
		{
			return true;
		}
		return false;
	}
	

	
	/// <summary>
	/// Waits in unscaled real time, so it still finishes while Time.timeScale is 0. The outer
	/// while(true) runs exactly once because of the break.
	/// </summary>
	static public IEnumerator WaitForRealTime(float delay)
	{
		while(true)
		{
			float pauseEndTime = Time.realtimeSinceStartup + delay;
			while (Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
			break;
		}
	}
	
	
	/// <summary>
	/// Maps a character type to the prefab name used as a key in the "Char" pool. Several types
	/// share a prefab name. Any type not listed returns an empty string.
	/// </summary>
	static public string getCharStingFromID( eCharacterType id )
	{
		string str = string.Empty;
		
		switch(id)
		{
			case eCharacterType.YooJaeSeok_Original: //YooJaeSeok_Original:
				str = "You01";
				break;
			case eCharacterType.KimJongKuk_Original: //KimJongKuk_Original:
				str = "Kim01";
				break;
			case eCharacterType.LeeKwangSoo_Original: //LeeKwangSoo_Original:
				str = "Lee04";
				break;
			case eCharacterType.SongJiHyo_Original: //SongJiHyo_Original:
				str = "Song01";
				break;
			case eCharacterType.Gary_Original: //Gary_Original:
				str = "Kang02";
				break;
			case eCharacterType.HaHa_Original: //HaHa_Original:
				str = "Haha02";
				break;
			case eCharacterType.JiSeokJin_Original: //JiSeokJin_Original:
				str = "Ji03";
				break;
			case eCharacterType.YooJaeSeok_1: //YooJaeSeok_1:
				str = "You02";
				break;
			case eCharacterType.KimJongKuk_1: //KimJongKuk_1:
				str = "Kim02";
				break;
			case eCharacterType.LeeKwangSoo_1: //LeeKwangSoo_1:
				str = "Lee01";
				break;
			case eCharacterType.SongJiHyo_1: //SongJiHyo_1:
				str = "Song02";
				break;
			case eCharacterType.Gary_1: //Gary_1:
				str = "Kang02";
				break;
			case eCharacterType.HaHa_1: //HaHa_1:
				str = "Haha04";
				break;
			case eCharacterType.JiSeokJin_1: //JiSeokJin_1:
				str = "Ji04";
				break;
			case eCharacterType.YooJaeSeok_2: //YooJaeSeok_2:
				str = "You01";
				break;
			case eCharacterType.KimJongKuk_2: //KimJongKuk_2:
				str = "Kim03";
				break;
			case eCharacterType.LeeKwangSoo_2: //LeeKwangSoo_2:
				str = "Lee04";
				break;
			case eCharacterType.SongJiHyo_2: //SongJiHyo_2:
				str = "Song03";
				break;
			case eCharacterType.Gary_2: //Gary_2:
				str = "Kang02";
				break;
			case eCharacterType.HaHa_2: //HaHa_2:
				str = "Haha02";
				break;
			case eCharacterType.JiSeokJin_2:	//JiSeokJin_2:
				str = "Ji03";
				break;
			case eCharacterType.YooJaeSeok_3:	//YooJaeSeok_3:
				str = "You02";
				break;
			case eCharacterType.KimJongKuk_3:	//KimJongKuk_3:
				str = "Kim03";
				break;
			case eCharacterType.LeeKwangSoo_3:	//LeeKwangSoo_3:
				str = "Lee04";
				break;
			case eCharacterType.SongJiHyo_3:	//SongJiHyo_3:
				str = "Song03";
				break;
			case eCharacterType.Gary_3:	//Gary_3:
				str = "Kang02";
				break;
			case eCharacterType.HaHa_3:	//HaHa_3:
				str = "Haha04";
				break;
			case eCharacterType.JiSeokJin_3:	//JiSeokJin_3:
				str = "Ji04";
				break;
		}
		
		
		return str;
	}
	
	/// <summary>
	/// Maps an item id to its prefab name in the "Items" pool. Id 1002 and any unlisted id both
	/// return an empty string.
	/// </summary>
	static public string getItemStingFromID( int id )
	{
		string str = string.Empty;
		
		switch(id)
		{
		case 1000: 
			str = "Clock";
			break;
		case 1001: 
			str = "HealingPotion";
			break;
		case 1002:
			str = string.Empty;
			break;
		case 1004:
			str = "PowerPotion";
			break;
		case 1100:
			str = "GoldbarSmall";
			break;
		case 1101:
			str = "GoldbarBig";
			break;
		case 1103:
			str = "Magnet";
			break;
		case 4000:
			str = "DashBoots";
			break;
		case 4001:
			str = "WaterBomb";
			break;
		case 4002:
			str = "Oilcan";
			break;
		case 9999:
			str = "Runningshoes";
			break;	
		}
		
		
		return str;
	}
	
	/// <summary>
	/// True only when a game mode exists and is an RMMode_Boss or a subclass of it.
	/// </summary>
	static public bool isBossMode()
	{
		if( InGameManager.instance.GameMode == null )
			return false;
		else if( (InGameManager.instance.GameMode as RMMode_Boss) == null )
			return false;
		else
			return true;
	}
	
	/// <summary>
	/// Delegates to the boss mode's canControl. It returns false when the current mode is missing
	/// or is not a boss mode.
	/// </summary>
	static public bool isBossMode_CanControl()
	{
		if( InGameManager.instance.GameMode == null )
			return false;
		else if( (InGameManager.instance.GameMode as RMMode_Boss) != null )
		{
			return (InGameManager.instance.GameMode as RMMode_Boss).canControl();
		}
		
		return false;
	}
	
	/// <summary>
	/// Switches a player between manual and automatic control. Without a PlayerController it
	/// returns false and changes nothing. Otherwise it returns true.
	/// </summary>
	static public bool SetAutoPlay(GameObject player, bool auto)
	{
		PlayerController control = player.GetComponent<PlayerController>();
		if( control == null )
			return false;

		AutoCotrol autoCon = player.GetComponent<AutoCotrol>();
		
		if( auto == true )
		{
			if( autoCon == null )
				autoCon = player.AddComponent<AutoCotrol>();

			control.AutoPlay = true;
			autoCon.enabled = true;			
		}
		else
		{
			control.AutoPlay = false;
			// The component is disabled first because Destroy only takes effect at the end of the
			// frame. Disabling stops it from running any more updates in the meantime.
			if( autoCon != null )
				autoCon.enabled = false;			
			
			if( autoCon != null )
				UnityEngine.Object.Destroy(autoCon);			
		}
		return true;
	}
	
	/// <summary>
	/// Spawns a named "Items" pool prefab on the ground, distance units ahead of the player along
	/// player.Forward. This version places it flat just above the road surface.
	/// </summary>
	static public void generateStripItemOnRoad(RunPlayer player, string name, float distance)
	{
		RaycastHit hit;
		PathologicalGames.SpawnPool pool = PoolManager.Pools["Items"];
		
		Vector3 horizonPos = player.CharactorPos.position + (player.Forward * distance);
		// The ground is searched by a vertical line from 10 above to 10 below the point ahead. If
		// there is no Ground-layer collider inside that 20-unit span, nothing is spawned.
		Vector3 startPoint = new Vector3(horizonPos.x, horizonPos.y+10f, horizonPos.z);
		Vector3 endPoint = new Vector3(horizonPos.x, horizonPos.y-10f, horizonPos.z);
		
		bool isIntersected = Physics.Linecast(startPoint,endPoint, out hit, 1 << LayerMask.NameToLayer("Ground"));
		
		if( isIntersected == true )
		{
			// The item is lifted 0.1 above the hit point. It is parented to the player's current
			// waypoint so it stays with that road segment.
			Transform tr = pool.Spawn( pool.prefabs[name], hit.point + new Vector3(0f,0.1f,0f), Quaternion.identity );
			tr.gameObject.SetActive(true);
			tr.parent = player.wayPoint.gameObject.transform;
			// Adds a -90° turn about X on top of the waypoint's rotation, which lays the prefab
			// flat along the road.
			tr.transform.rotation = player.wayPoint.gameObject.transform.rotation * Quaternion.Euler(-90f, 0f, 0f);
		}
	}
	
	/// <summary>
	/// Same ground search as generateStripItemOnRoad. The item is raised 0.7 above the hit point
	/// and keeps an identity world rotation even after it is parented to the waypoint.
	/// </summary>
	static public void generateItemOnRoad(RunPlayer player, string name, float distance)
	{
		RaycastHit hit;
		PathologicalGames.SpawnPool pool = PoolManager.Pools["Items"];
		
		Vector3 horizonPos = player.CharactorPos.position + (player.Forward * distance);
		Vector3 startPoint = new Vector3(horizonPos.x, horizonPos.y+10f, horizonPos.z);
		Vector3 endPoint = new Vector3(horizonPos.x, horizonPos.y-10f, horizonPos.z);
		
		bool isIntersected = Physics.Linecast(startPoint,endPoint, out hit, 1 << LayerMask.NameToLayer("Ground"));
		
		if( isIntersected == true )
		{
			Transform t = pool.Spawn( pool.prefabs[name], hit.point + new Vector3(0f,0.7f,0f), Quaternion.identity );
			t.parent = player.wayPoint.gameObject.transform;
			t.transform.rotation = Quaternion.identity;
			t.gameObject.SetActive(true);			
		}
	}
	
	/// <summary>
	/// Spawns and activates a character from the "Char" pool, using getCharStingFromID to turn the
	/// type into a prefab key. The caller is responsible for despawning it through the pool.
	/// </summary>
	static public GameObject CharSpawner( eCharacterType charType, Vector3 pos, Quaternion rot )
	{
		SpawnPool Pool = PoolManager.Pools["Char"];
		Transform char_ = Pool.Spawn(Pool.prefabs[getCharStingFromID(charType)] , pos, rot);
		char_.gameObject.SetActive(true);		
		return char_.gameObject;
	}
	
	static public GameObject CharSpawner( string strName, Vector3 pos, Quaternion rot )
	{
		SpawnPool Pool = PoolManager.Pools["Char"];
		Transform char_ = Pool.Spawn(Pool.prefabs[strName] , pos, rot);
		char_.gameObject.SetActive(true);		
		return char_.gameObject;
	}
	
	static public GameObject CharSpawner2( eCharacters charType, Vector3 pos, Quaternion rot )
	{
		// Goes from costume index to image id to resource name, using two metadata tables. If no
		// costume matches, List.Find returns null and reading cos_image throws.
		int sheetIdx = MetaData.instance.mMetaCharacterData.meta_costume_list.Find(p=>p.costume_idx.Equals((int)charType)).cos_image;
		string strName = ClientMetaData.Instance.MTB_RESOURCE_IMAGE_DIC[sheetIdx].resource_name;
		return CharSpawner2(strName, pos, rot);
	}

	/// <summary>
	/// Returns a fresh, unpooled instance placed at pos and rot. The caller must destroy it.
	/// </summary>
	static public GameObject CharSpawner2( string strName, Vector3 pos, Quaternion rot )
	{
		GameObject inst = null;
		
		// inst is set only if RMMgrResources runs the callback before Load returns. The Get call
		// inside uses the lower-cased "char/<name>.char" bundle path. The empty if-block exists
		// only to make the call.
		if (inst == null && RMMgrResources.Instance.Load<GameObject>("char/" + strName.ToLower() + ".char", strName, 0, (p, id) => {
			inst = RMMgrResources.Instance.Get<GameObject>("char/" + strName.ToLower() + ".char", strName);
			return;
		}))
		{
		}
		
		// If the bundle path produced nothing, the prefab is loaded from Resources instead. Either
		// way, the loaded asset is cloned, so the shared asset itself is never moved.
		if (inst == null)
		{
			inst = UnityEngine.Object.Instantiate(Resources.Load("get_rid_of/char/" + strName)) as GameObject;
		}
		else
		{
			inst = GameObject.Instantiate(inst) as GameObject;
		}
		
		inst.transform.position = pos;
		inst.transform.rotation = rot;
		
		return inst;
	}
	
	/// <summary>
	/// Every step runs on the first MoveNext. The final yield only hands control back once. A
	/// pooled effect is despawned after despawnTime. Otherwise a Resources copy is created and
	/// destroyed on its own timer.
	/// </summary>
	static public IEnumerator IEffectSpawner(string strEffect, Vector3 pos, Quaternion rot, float despawnTime = 1.0f)
	{
		SpawnPool pool;
		
		pool = PoolManager.Pools["Effect"];
		if( pool.prefabs.ContainsKey(strEffect) == true)
		{
			Transform t_ = pool.Spawn( pool.prefabs[strEffect], pos, rot );
			
			t_.gameObject.SetActive(true);
			
			// Schedules the return to the pool, so the caller must not keep the Transform after
			// despawnTime.
			pool.Despawn( t_, despawnTime );
		}
		else
		{
			// In the non-pooled path despawnTime is ignored. The copy lives for the particle
			// system's duration, or for 2 seconds if there is no particle system.
			GameObject obj = UnityEngine.Object.Instantiate(ResourceLoader.Instance.LoadObjectFromResources("Effect/" + strEffect)) as GameObject;
			
			if (obj == null)
				yield break;
			
			obj.transform.position = pos;
			obj.transform.rotation = rot;
			
			obj.gameObject.SetActive(true);
			
			ParticleSystem am = obj.gameObject.GetComponent<ParticleSystem>();
			
			if (am != null)
			{
				// Stopping before playing restarts the effect from the beginning, including any
				// child systems.
				am.Stop(true);
				am.Play(true);
				UnityEngine.Object.Destroy(obj, am.duration);
			}
			else
			{
				UnityEngine.Object.Destroy(obj, 2f);
			}
		}
		
		yield return null;
	}

	/// <summary>
	/// Looks the effect up by id in MTB_LOCAL_EFFECT_DIC. The record's string_value is the prefab
	/// name. An unknown id does nothing and plays no sound.
	/// </summary>
	static public IEnumerator IEffectSpawner(int effID, Vector3 pos, Quaternion rot, float despawnTime = 1.0f, bool playSound = true)
	{
		if (ClientMetaData.Instance.MTB_LOCAL_EFFECT_DIC.ContainsKey(effID))
		{
			var EffData = ClientMetaData.Instance.MTB_LOCAL_EFFECT_DIC[effID];

			// A sound is played at the effect position only when playSound is set and the record
			// has a positive sound_id.
			if (playSound == true && EffData.sound_id > 0)
			{
				SoundPlayer.Instance.PlaySound(EffData.sound_id, 1.0f, pos);
			}

			SpawnPool pool;
			
			pool = PoolManager.Pools["Effect"];
			if( pool.prefabs.ContainsKey(EffData.string_value) == true)
			{
				Transform t_ = pool.Spawn( pool.prefabs[EffData.string_value], pos, rot );

				if(t_ != null && t_.gameObject != null)
				{
					
					t_.gameObject.SetActive(true);
					
					pool.Despawn( t_, despawnTime );
				}
			}
			else
			{
				GameObject obj = UnityEngine.Object.Instantiate(ResourceLoader.Instance.LoadObjectFromResources("Effect/" + EffData.string_value)) as GameObject;
				
				if (obj != null)
				{
					obj.transform.position = pos;
					obj.transform.rotation = rot;
					
					obj.gameObject.SetActive(true);
					
					ParticleSystem am = obj.gameObject.GetComponent<ParticleSystem>();
					
					if (am != null)
					{
						am.Stop(true);
						am.Play(true);
						UnityEngine.Object.Destroy(obj, am.duration);
					}
					else
					{
						UnityEngine.Object.Destroy(obj, 2f);
					}
				}
			}
			
		}
		
		yield return null;
	}

	/// <summary>
	/// Nothing is despawned or destroyed here. The caller owns the returned instance and gets null
	/// for an unknown effID or a failed load.
	/// </summary>
	static public Transform EffectSpawn(int effID, Vector3 pos, Quaternion rot, bool playSound = true)
	{
		if (ClientMetaData.Instance.MTB_LOCAL_EFFECT_DIC.ContainsKey(effID))
		{
			var EffData = ClientMetaData.Instance.MTB_LOCAL_EFFECT_DIC[effID];
			
			if (playSound == true && EffData.sound_id > 0)
			{
				SoundPlayer.Instance.PlaySound(EffData.sound_id, 1.0f, pos);
			}
			
			SpawnPool pool;
			
			pool = PoolManager.Pools["Effect"];
			if( pool.prefabs.ContainsKey(EffData.string_value) == true)
			{
				// If the pool returns no instance, control falls through to the final return null.
				// The Resources path is not tried in that case.
				Transform t_ = pool.Spawn( pool.prefabs[EffData.string_value], pos, rot );
				
				if(t_ != null && t_.gameObject != null)
				{
					
					t_.gameObject.SetActive(true);

					return t_;
				}
			}
			else
			{
				GameObject obj = UnityEngine.Object.Instantiate(ResourceLoader.Instance.LoadObjectFromResources("Effect/" + EffData.string_value)) as GameObject;
				
				if (obj != null)
				{
					obj.transform.position = pos;
					obj.transform.rotation = rot;

					obj.gameObject.SetActive(true);
					
					ParticleSystem am = obj.gameObject.GetComponent<ParticleSystem>();
					
					if (am != null)
					{
						// The effect is restarted, but no Destroy delay is set, unlike
						// IEffectSpawner.
						am.Stop(true);
						am.Play(true);
					}

					return obj.transform;
				}
			}
		}

		return null;
	}
	
	/// <summary>
	/// Spawns a named "Items" prefab and tags it with the item id. It can also point a gourd
	/// manager at obj, and attach a location marker. Tr_ and the marker are not despawned here.
	/// </summary>
	static public IEnumerator IItemSpawner(string strName, int id, Vector3 pos, Quaternion rot, bool hasEffect = true, GameObject obj = null)
	{
		SpawnPool Pool = PoolManager.Pools["Items"];
		Transform tr_ = Pool.Spawn(Pool.prefabs[strName], pos, rot);
		if(tr_ != null && tr_.gameObject != null)
		{
			
			tr_.gameObject.SetActive(true);
			
			RMItem_Item item = tr_.gameObject.GetComponent<RMItem_Item>();
			if (item != null)
			{
				item._SubType = id;
			}
			
			RMItem_GourdManager itemGourd = tr_.gameObject.GetComponent<RMItem_GourdManager>();
			if (itemGourd != null)
			{
				itemGourd.SetLookTarget(obj);
			}
			
			if (hasEffect)
			{
				Pool = PoolManager.Pools["Effect"];
				// The EFX_Location marker is parented to the item so it moves with it.
				Transform tr = Pool.Spawn(Pool.prefabs["EFX_Location"], pos, rot);
				tr.parent = tr_;
			}
		}
		yield return null;
	}
	
	/// <summary>
	/// After delayedTime, toggles the renderers of target's direct children, then optionally
	/// destroys target. A null target ends at once. If target is destroyed during the delay, the
	/// blinking is skipped but the final step still runs.
	/// </summary>
	static public IEnumerator DoBlinks(float delayedTime, int numBlinks, float seconds, GameObject target, bool destroy)
	{
		if( target == null )
		{
			yield break;
		}
		
		yield return new WaitForSeconds(delayedTime);
		
		if(target)
		{
			Transform parent = target.transform;
			
			// Enumerating a Transform gives only its direct children, not grandchildren. The
			// children blink one after another, not all at the same time.
			foreach (Transform go in parent)
			{	
				if ( go )
				{
					if (go.GetComponent<SkinnedMeshRenderer>())
					{				    
						if ( go.GetComponent<SkinnedMeshRenderer>().enabled )
						{
							// The renderer is toggled numBlinks × 2 times, an even count, so it
							// ends as enabled as it started. With numBlinks 3 and seconds 0.1,
							// each child takes 0.6 s, so total time grows with the number of
							// children. Children whose renderer is already disabled are skipped.
							for (int i = 0; i < numBlinks * 2; i++)
							{
								go.GetComponent<SkinnedMeshRenderer>().enabled = !go.GetComponent<SkinnedMeshRenderer>().enabled;

								yield return new WaitForSeconds(seconds);
							}
						}
					}
					else if(go.GetComponent<Renderer>() != null )
					{
						if(go.GetComponent<Renderer>().enabled)
						{
							for (int i = 0; i < numBlinks * 2; i++)
							{
								go.GetComponent<Renderer>().enabled = !go.GetComponent<Renderer>().enabled;
								
								yield return new WaitForSeconds(seconds);
							}
						}
					}
				}
			}
		}
		
		yield return new WaitForEndOfFrame();
		
		if( destroy == true )
		{
			UnityEngine.Object.Destroy( target );
		}
	}
	
	/// <summary>
	/// Returns the first object whose name contains pName (case-sensitive) under the object found
	/// by name pRoot. The search includes the root itself but skips inactive children. If no object
	/// is named pRoot, Find returns null and the call throws.
	/// </summary>
	static public GameObject FindChildContains(string pRoot, string pName)
	{
		Transform[] allChildren = GameObject.Find(pRoot).GetComponentsInChildren<Transform>();
		
		foreach (Transform c in allChildren)
		{
			if ( c.gameObject.name.Contains( pName ) )
			{
				return c.gameObject;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Same search as the string overload, but starting from a given object.
	/// </summary>
	static public GameObject FindChildContains(GameObject pRoot, string pName)
	{
		Transform[] allChildren = pRoot.GetComponentsInChildren<Transform>();
		
		foreach (Transform c in allChildren)
		{
			if ( c.gameObject.name.Contains( pName ) )
			{
				return c.gameObject;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Yaw of v in degrees around the Y axis, in the range -180 to 180. The +Z direction gives 0
	/// and +X gives 90, for example (1, 0, 0) gives 90.
	/// </summary>
	static public float PosAngleofVector( Vector3 v )
	{
		float ang = Mathf.Atan2(v.x, v.z) * 180 / Mathf.PI;
		return ang;
	}
	
	/// <summary>
	/// Uniform Catmull-Rom spline through pts, which needs at least four points. The curve passes
	/// through pts[1] to pts[n-2], and each section uses four neighbouring points.
	/// </summary>
	static public Vector3 Interp(Vector3[] pts, float t) 
	{
		t = Mathf.Clamp (t, 0, 2f);
		int numSections = pts.Length - 3;
		// Finds which section t falls in and how far along it. For example, with 5 points there
		// are 2 sections. t = 0.75 gives t × 2 = 1.5, so currPt is 1 and u is 0.5, and the section
		// uses pts[1] to pts[4].
		int currPt = Mathf.Min(Mathf.FloorToInt( t * (float) numSections), numSections -1);
		float u = t * (float)numSections - (float)currPt;
		Vector3 a = pts[currPt];
		Vector3 b = pts[currPt+1];
		Vector3 c = pts[currPt+2];
		Vector3 d = pts[currPt+3];
		
		// At u = 0 this evaluates to b, and at u = 1 it evaluates to c, which is why consecutive
		// sections join without a gap.
		return .5f * (
			(-a + 3f*b-3f*c+d) * (u*u*u)
			+(2f*a -5f*b+4f*c-d) * (u*u) 
			+(-a+c)*u
			+ 2*b);
	}
	
	
	/// <summary>
	/// Reads a struct of structureObj's runtime type from bytearray, starting at byte offset
	/// position. The argument is used only for its type and size. A new boxed object is returned.
	/// </summary>
	static public object ByteArrayToStructure(byte[] bytearray, object structureObj, int position)
	{
		int rawsize = Marshal.SizeOf(structureObj);
		IntPtr buffer = Marshal.AllocHGlobal(rawsize);
		Marshal.Copy(bytearray, 0, buffer, rawsize);
		structureObj = Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytearray, position), structureObj.GetType());
		Marshal.FreeHGlobal(buffer);
		return structureObj;
	}
	
	/// <summary>
	/// Serializes obj as XML, encrypts it with key, and overwrites path. FileMode.Create truncates
	/// any existing file. LoadXmlFromEncryptFile reads it back and needs the same key and IV.
	/// </summary>
	static public void SerializeEncryptObject(string path, object obj, System.Type type, SymmetricAlgorithm key)
	{
		using (FileStream fs = System.IO.File.Open(path,FileMode.Create,FileAccess.Write, FileShare.None))
		{
			using (CryptoStream cs = new CryptoStream(fs, key.CreateEncryptor(), CryptoStreamMode.Write))
			{
				using (StreamWriter wr = new StreamWriter(cs, Encoding.UTF8))
				{
					try
					{
						XmlSerializerNamespaces names = new XmlSerializerNamespaces();
						// An empty prefix mapped to an empty namespace stops XmlSerializer from
						// adding the default xsi and xsd xmlns attributes to the root element.
						names.Add(string.Empty, string.Empty);
						XmlSerializer xs = new XmlSerializer(type);
						xs.Serialize(wr,obj, names);
					}
					catch (System.Exception e)
					{
						// A serialization error is only logged. The file is still created and may
						// be left empty or cut short.
						Debug.LogWarning(e.ToString());
					}
					finally
					{
						// The writer is closed before the crypto stream, so buffered text reaches
						// the cipher before the CryptoStream writes its final padded block on
						// close.
						wr.Close();
						cs.Close();
						fs.Close();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Converts pixels to density-independent units using a baseline of 160 dpi.
	/// </summary>
	static public int getPixelToDP(int x)
	{
		float dpi = Screen.dpi;   
		float _dpi = dpi/160;   
		// The density ratio is rounded to a whole number before dividing. For example, 480 dpi
		// gives a ratio of 3, so 300 px becomes 100. A 400 dpi screen (ratio 2.5) rounds to 2.
		int dp = System.Convert.ToInt32(x/System.Convert.ToInt32(_dpi)); 
		return dp;
	}
	
	/// <summary>
	/// Decrypts a file written by SerializeEncryptObject and returns its UTF-8 text. It returns an
	/// empty string if the file is missing or decryption fails, so an empty result can mean either
	/// problem.
	/// </summary>
	static public string LoadXmlFromEncryptFile(string _filePath, SymmetricAlgorithm key)
	{
		if (!System.IO.File.Exists(_filePath))
		{
			Debug.LogError(string.Format("File({0}) does not exists",_filePath));
			return string.Empty;
		}
		
		using (FileStream fs = System.IO.File.Open(_filePath, FileMode.Open))
		{
			using (CryptoStream cs = new CryptoStream(fs, key.CreateDecryptor(), CryptoStreamMode.Read))
			{
				using (StreamReader wr = new StreamReader(cs, Encoding.UTF8))
				{
					try
					{
						return wr.ReadToEnd();
					}
					catch (System.Exception e)
					{
						Debug.LogWarning(e.ToString());
					}
					finally
					{
						wr.Close();
						cs.Close();
						fs.Close();
					}
				}
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Calls a method on the current Unity Android activity and returns its result. Unlike the void
	/// overloads it does not check the platform, so callers must only use it on Android.
	/// </summary>
	static public T JavaCall<T>(string method, string param) 
	{
		using( AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
			return activity.Call<T>(method,param);
		}
	}
	
	/// <summary>
	/// Synchronous call on the calling thread. It does nothing on platforms other than Android. A
	/// call with exactly two strings binds to this overload, not the params overload.
	/// </summary>
	static public void JavaCall(string method, string param) 
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			using( AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				AndroidJavaObject activity = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
				activity.Call(method,param);
			}
		}
	}
	
	/// <summary>
	/// Queues the call onto the Android UI thread and returns before it runs. Only errors raised
	/// while setting up the queue are caught. An exception inside the queued call is not caught
	/// here.
	/// </summary>
	static public void JavaCall(string method, params object[] args) 
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) 
		{
			try
			{
				using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
					curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
					                                                          {
						curActivity.Call(method,args);
					}));
				}
			}
			catch(Exception e)
			{
				Debug.LogWarning(e.Message);
			}
		}
	}
	
	/// <summary>
	/// Writes value into binaryWriter using the fixed binary form for fieldType, and returns false
	/// if nothing was written. The matching reader must read the same types in the same order.
	/// </summary>
	static public bool WriteBinaryToFileStream(System.Type fieldType, object value, System.IO.BinaryWriter binaryWriter)
	{		
		// Every scalar branch converts value to a string and parses it back as fieldType. The
		// value has to be something that ToString turns into a parsable number or literal.
		string strValue = value.ToString();
		
		if (typeof(Vector3) == fieldType)
		{
			Vector3 v3 = (Vector3)value;
			// Vectors are written as their float components, x then y (then z), through recursion.
			// A Vector3 therefore takes 12 bytes. The return values of the component writes are
			// not checked.
			Util.WriteBinaryToFileStream(v3.x.GetType(), v3.x, binaryWriter);
			Util.WriteBinaryToFileStream(v3.y.GetType(), v3.y, binaryWriter);
			Util.WriteBinaryToFileStream(v3.z.GetType(), v3.z, binaryWriter);
		}		
		else if (typeof(Vector2) == fieldType)
		{
			Vector2 v2 = (Vector2)value;
			Util.WriteBinaryToFileStream(v2.x.GetType(), v2.x, binaryWriter);
			Util.WriteBinaryToFileStream(v2.y.GetType(), v2.y, binaryWriter);
		}
		else if (typeof(string) == fieldType)
		{
			// BinaryWriter writes a string with a length prefix. A null or empty string writes
			// nothing and returns false.
			if (!string.IsNullOrEmpty(strValue))
				binaryWriter.Write(strValue);
			else return false;
		}
		else if (typeof(bool) == fieldType)
		{
			bool boolValue = true;
			
			if (bool.TryParse(strValue, out boolValue))
				binaryWriter.Write(boolValue);
			else return false;
		}
		else if (typeof(char) == fieldType)
		{
			char charValue = '\0';
			
			if (char.TryParse(strValue, out charValue))
				binaryWriter.Write(charValue);
			else return false;
		}
		else if (typeof(byte) == fieldType)
		{
			byte byteValue = 0;
			
			if (byte.TryParse(strValue, out byteValue))
				binaryWriter.Write(byteValue);
			else return false;
		}
		else if (typeof(short) == fieldType)
		{
			short shortValue = 0;
			
			if (short.TryParse(strValue, out shortValue))
				binaryWriter.Write(shortValue);
			else return false;
		}
		else if (typeof(int) == fieldType)
		{
			int intValue = 0;
			
			if (int.TryParse(strValue, out intValue))
				binaryWriter.Write(intValue);
			else return false;
		}
		else if (typeof(long) == fieldType)
		{
			long longValue = 0L;
			
			if (long.TryParse(strValue, out longValue))
				binaryWriter.Write(longValue);
			else return false;
		}
		else if (typeof(ushort) == fieldType)
		{
			ushort ushortValue = 0;
			
			if (ushort.TryParse(strValue, out ushortValue))
				binaryWriter.Write(ushortValue);
			else return false;
		}
		else if (typeof(uint) == fieldType)
		{
			uint uintValue = 0;
			
			if (uint.TryParse(strValue, out uintValue))
				binaryWriter.Write(uintValue);
			else return false;
		}
		else if (typeof(ulong) == fieldType)
		{
			ulong ulongValue = 0L;
			
			if (ulong.TryParse(strValue, out ulongValue))
				binaryWriter.Write(ulongValue);
			else return false;
		}
		else if (typeof(float) == fieldType)
		{
			float floatValue = 0;
			
			if (float.TryParse(strValue, out floatValue))
				binaryWriter.Write(floatValue);
			else return false;
		}
		else if (typeof(double) == fieldType)
		{
			double doubleValue = 0;
			
			if (double.TryParse(strValue, out doubleValue))
				binaryWriter.Write(doubleValue);
			else return false;
		}
		else
		{
			// Any other type writes nothing, logs an error naming the type, and returns false.
			Debug.LogError("오류 : " + (fieldType).Name + "타입에 대한 타입 정보가 없음!");
			return false;
		}
		
		return true;
	}

	// The log server is a setting (GAME_FTP), this machine without it.
	static readonly string FtpHost = Environment.GetEnvironmentVariable("GAME_FTP") ?? "127.0.0.1";
	// Its account is a setting as well (GAME_FTP_USER, GAME_FTP_PASSWORD).
	static readonly NetworkCredential FtpCredential = new NetworkCredential(Environment.GetEnvironmentVariable("GAME_FTP_USER") ?? "FTP_USER", Environment.GetEnvironmentVariable("GAME_FTP_PASSWORD") ?? "FTP_PASSWORD");

	/// <summary>
	/// Asks the FTP server on port 20000 to create log/&lt;deviceUniqueIdentifier&gt;.
	/// WebExceptions are only logged, and the method returns true in every case where it returns.
	/// </summary>
	static public bool FTPMakedir()
	{
		try
		{
			// ftp://ip:port/%uploadpath%/%deviceid%/%filepath%
			FtpWebRequest request = (FtpWebRequest)FtpWebRequest.Create(new System.Uri(string.Format("ftp://{0}:20000/{1}/{2}", FtpHost, "log" , SystemInfo.deviceUniqueIdentifier)));
			request.Method = WebRequestMethods.Ftp.MakeDirectory;
			request.Credentials = FtpCredential;
			RMDebug.Log(" ** FTP auth");
			
			// The request is sent only when GetResponse is called. Creating the request does not
			// contact the server.
			FtpWebResponse response = (FtpWebResponse)request.GetResponse();
			RMDebug.Log(" ** FTP Status desc : " + response.StatusDescription);
			
			response.Close();
		}
		catch (System.Net.WebException e)
		{
			RMDebug.LogError(string.Format("ftpMakedir Error!! {0}", e.Message));
		}
		return true;
	}
	
	/// <summary>
	/// Uploads the local file src as log/&lt;deviceUniqueIdentifier&gt;/&lt;tar&gt;, inside the
	/// folder that FTPMakedir creates. Only WebExceptions are caught. A missing src still throws.
	/// </summary>
	static public bool FTPUpload(string src, string tar)
	{
		try
		{
			// ftp://ip:port/%uploadpath%/%deviceid%/%filepath%
			FtpWebRequest request = (FtpWebRequest)FtpWebRequest.Create(new System.Uri(string.Format("ftp://{0}:20000/{1}/{2}/{3}", FtpHost, "log", SystemInfo.deviceUniqueIdentifier, tar)));
			request.Method = WebRequestMethods.Ftp.UploadFile;
			request.Credentials = FtpCredential;
			
			using(FileStream fs = System.IO.File.OpenRead(src))
			{
				// The whole file is read into memory and sent in a single write, so memory use
				// grows with the file size.
				byte[] b = new byte[fs.Length];
				
				fs.Read(b, 0, b.Length);
				fs.Close();
				
				Stream reqStream = request.GetRequestStream();
				reqStream.Write(b, 0, b.Length);
				reqStream.Close();
				reqStream.Flush();
				
				RMDebug.Log("** Upload : " + src + " ,to, " + tar);
			}
		}
		catch (System.Net.WebException e)
		{
			RMDebug.LogError(string.Format("ftpMakedir Error!! {0}", e.Message));
		}
		return true;
	}
	
	/// <summary>
	/// Thin wrapper around an Android Java class that handles GCM registration.
	/// </summary>
	public class GCM
	{
		///
		/// The CLASS_NAME, which is the name of the Android Java class embedded 
		/// inside the Andoird plug-in file.
		///
		private const string CLASS_NAME = "com.cymeto.RunningMan3D.Gcm.AWSUnityGCMWrapper";
		
		///
		/// Registers with GCM, if not already registered.
		///
		///The delegate for when an Android registrationId is received.
		///The sender id for GCM.
		public static void Register(Action<string> OnRegisterCallback, params string[] senderId)
		{
			using (AndroidJavaClass plugin = new AndroidJavaClass(CLASS_NAME))
			{
				// Sender ids are joined with commas into one argument. The id returned by the Java
				// side is passed to the callback synchronously, before Register returns.
				string validate = string.Join(",", senderId);
				string regId = plugin.CallStatic<string>("register", validate);
				
				Debug.Log ("regId = " + regId);

				if (OnRegisterCallback != null)
				{
					OnRegisterCallback(regId);
				}
			}
		}
		
		///
		/// Removes the registration with GCM.
		///
		public static void Unregister()
		{
			// Only Unregister checks for Android. Register calls into Java on any platform.
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass plugin = new AndroidJavaClass(CLASS_NAME))
				{
					plugin.CallStatic("unregister");
				}
			}
		}
	}

}
