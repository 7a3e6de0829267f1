using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The game's assets by package and name, read through the engine's Resources and kept once read.
/// A package path names its folder: "char/kim01.char" holds "char/Kim01_Out".
/// </summary>
public class RMMgrResources
{
	static RMMgrResources s_Instance;

	readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

	public static RMMgrResources Instance
	{
		get
		{
			if (s_Instance == null)
				s_Instance = new RMMgrResources();
			return s_Instance;
		}
	}

	static string AssetPath(string path, string name)
	{
		int slash = path.LastIndexOf('/');
		return slash < 0 ? name : path.Substring(0, slash + 1) + name;
	}

	/// <summary>
	/// Calls onLoaded with the asset and the caller's index at once when the asset can be had, and
	/// returns whether it could. Nothing can be had before the patch step has ended; callers ask again.
	/// </summary>
	public bool Load<T>(string path, string name, int index, Action<T, int> onLoaded) where T : Object
	{
		if (!RMMgrPatch.Instance.IsDone)
			return false;
		T asset = Get<T>(path, name);
		if (asset == null)
			return false;
		if (onLoaded != null)
			onLoaded(asset, index);
		return true;
	}

	public T Get<T>(string path, string name) where T : Object
	{
		string file = AssetPath(path, name);
		string key = file + "|" + typeof(T).Name;
		Object asset;
		if (!m_Assets.TryGetValue(key, out asset) || asset == null)
		{
			asset = Resources.Load(file, typeof(T));
			if (asset == null)
			{
				Debug.LogWarning("RMMgrResources : no " + file);
				return null;
			}
			m_Assets[key] = asset;
		}
		return asset as T;
	}

	// A track theme's prefab, by theme name.
	public Object GetMap(string name)
	{
		return Get<GameObject>("map/" + name, name);
	}

	// A sound or its volume set-up ("Config/<sound>"), under Sound/.
	public T GetSound<T>(string path, string name) where T : Object
	{
		return Get<T>("Sound/" + path, name);
	}
}
