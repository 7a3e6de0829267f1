using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// One package of the patch server on its way in: the download or the cache read, its progress and
/// error callbacks, and its bundle once it is in.
/// </summary>
public class RemotePackageRequest
{
	public string _packageUrl;

	public int _hash;

	public AssetBundle _bundle;

	Action<float> m_OnProgress;

	Action m_OnError;

	readonly List<Action<Object>> m_OnGet = new List<Action<Object>>();

	bool m_Got;

	Object m_MainAsset;

	public RemotePackageRequest OnDownloadProgress(Action<float> onProgress)
	{
		m_OnProgress += onProgress;
		return this;
	}

	public RemotePackageRequest OnError(Action onError)
	{
		m_OnError += onError;
		return this;
	}

	// Hands the package's main asset to the callback once the package is read (GetRemotePackage).
	public void Get<T>(Action<T> callback) where T : Object
	{
		Action<Object> give = (Object asset) => callback(asset as T);
		if (m_Got)
			give(m_MainAsset);
		else
			m_OnGet.Add(give);
	}

	public void GetRemotePackage(Object mainAsset, Object[] assets)
	{
		m_Got = true;
		m_MainAsset = mainAsset;
		foreach (Action<Object> give in m_OnGet.ToArray())
			give(mainAsset);
		m_OnGet.Clear();
	}

	internal void Progress(float p)
	{
		if (m_OnProgress != null)
			m_OnProgress(p);
	}

	internal void Fail()
	{
		if (m_OnError != null)
			m_OnError();
	}
}

/// <summary>
/// Fetches the patch server's packages into a cache under persistentDataPath and reads them from
/// there. The server is the GAME_PATCH setting (an address on this machine); with none set there is
/// nothing to patch.
/// </summary>
public static class RemotePackageManager
{
	public static string ServerUrl
	{
		get
		{
			string url = Environment.GetEnvironmentVariable("GAME_PATCH");
			return string.IsNullOrEmpty(url) ? string.Empty : url.TrimEnd('/');
		}
	}

	// A cached package is kept under its name and version.
	static string CacheFile(string package, string var)
	{
		return Path.Combine(Application.persistentDataPath, "Patch", package.Replace('/', '_') + "." + (var ?? "0"));
	}

	static RemotePackageRequest NewRequest(string package, string var)
	{
		RemotePackageRequest req = new RemotePackageRequest();
		req._packageUrl = ServerUrl + "/" + package;
		int.TryParse(var, out req._hash);
		return req;
	}

	// Downloads the package into the cache.
	public static RemotePackageRequest Load(string package, string var)
	{
		RemotePackageRequest req = NewRequest(package, var);
		RMMgrPatch.Instance.StartCoroutine(Download(req, CacheFile(package, var)));
		return req;
	}

	// Progress 1 when the package is in the cache at this version (and size, when given), the error
	// callback when it is not.
	public static RemotePackageRequest CheckInCache(string package, float fSize, string var)
	{
		RemotePackageRequest req = NewRequest(package, var);
		RMMgrPatch.Instance.StartCoroutine(Check(req, CacheFile(package, var), fSize, false));
		return req;
	}

	// As CheckInCache, and reads the cached package into its bundle.
	public static RemotePackageRequest CheckInCache2(string package, float fSize, string var)
	{
		RemotePackageRequest req = NewRequest(package, var);
		RMMgrPatch.Instance.StartCoroutine(Check(req, CacheFile(package, var), fSize, true));
		return req;
	}

	static IEnumerator Download(RemotePackageRequest req, string file)
	{
		WWW www = new WWW(req._packageUrl);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogWarning("RemotePackage " + req._packageUrl + " : " + www.error);
			req.Fail();
			yield break;
		}
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, www.bytes);
		req._bundle = www.assetBundle;
		req.Progress(1f);
	}

	static IEnumerator Check(RemotePackageRequest req, string file, float fSize, bool read)
	{
		// The caller sets its callbacks on the request first.
		yield return null;
		if (!File.Exists(file) || (fSize > 0f && new FileInfo(file).Length != (long)fSize))
		{
			req.Fail();
			yield break;
		}
		if (read)
		{
			req._bundle = AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(file));
			req._bundle.name = Path.GetFileName(file);
		}
		req.Progress(1f);
	}
}
