/*
 * Tracks one remote package request. The three starter methods ask RemotePackageManager for it and
 * chain callbacks that set Status and drive RMMgrPatch's progress UI. Once a bundle exists, the
 * Load coroutines poll for it and hand assets to callbacks. LoadBundle fetches the bundle itself
 * and caches one named asset, and UnLoad releases the bundle.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class RMResourceInstance
{
	public enum EStatus
	{
		NONE = 0,
		DOWNLOADING,
		LOADING,
		COMPLETE,
		FAILED,

		MAX,
	}

	public enum EType
	{
		NONE = 0,
		MAP,
		CHAR,
		TABLE,
		FX,
		SOUND,
		UI,
		
		MAX,
	}
	
	[HideInInspector]
	public EStatus Status;
	protected EType _type;
	protected RemotePackageRequest _request;

	public delegate void onCheckInstance(RemotePackageRequest req);
	public onCheckInstance OnCheckInstance;

	public 										RMResourceInstance()
	{
		_type	= EType.NONE;
	}
	
	public 		EType							Type
	{
		get{	return _type;	}
	}
	
	public 		RemotePackageRequest			Request
	{
		get{	return _request;	}
	}
	
	protected 	string							_pakage = string.Empty;
	public		string							Pakage
	{
		get{	return _pakage;	}
	}

	public										void startDownload(string package, string var = null)
	{		
		Status		= EStatus.DOWNLOADING;

		_pakage		= package;
		_request	= null;
		// Replaces any earlier request. Status becomes COMPLETE only when OnProgress sees exactly
		// 1, and errors go to OnErrorDownload.
		_request	= RemotePackageManager.Load( package, var ).OnDownloadProgress(OnProgress).OnError(OnErrorDownload);
	}

	float _tot_progress;
	/// <summary>
	/// Unlike the other two starters it leaves Status unchanged, and its errors go through OnError,
	/// which only marks FAILED.
	/// </summary>
	public										void checkInCache(string package, float fSize, string var = null)
	{
		_pakage		= package;
		_request	= null;
		_request	= RemotePackageManager.CheckInCache( package, fSize, var ).OnDownloadProgress(OnCheck).OnError(OnError);
	}

	string						_dot = ".";
	void ReadyForRunning()
	{
		// Cycles the suffix through '.', '..', '...', '....', then empty, then '.' again; OnCheck2
		// shows it after the label.
		if( _dot.Length > 3)
		{
			_dot = string.Empty;
		}
		else
		{
			_dot += ".";
		}
	}

	void OnCheck(float p)
	{
		if (OnCheckInstance != null)
			OnCheckInstance (_request);
	}

	public										void checkInCache2(string package, float fSize, string var = null)
	{
		Status		= EStatus.LOADING;

		_pakage		= package;
		_request	= null;
		_request	= RemotePackageManager.CheckInCache2( package, fSize, var ).OnDownloadProgress(OnCheck2).OnError(OnError);
	}


	void OnCheck2(float p)
	{
		if(p.Equals(1f))
			Status = EStatus.COMPLETE;

		// Overall progress is finished files plus the current fraction: p 0.5 with 2 done out of 4
		// cached files gives (0.5 + 2) / 4 = 0.625.
		_tot_progress	= (p + Convert.ToSingle(RMMgrPatch.Instance.CurrentPatchCount)) / Convert.ToSingle(RMMgrPatch.Instance.getCachedFileCount());
		if (RMMgrPatch.Instance._ui != null)
		{
			RMMgrPatch.Instance._ui.setLabel("Ready For Running" + _dot, 30, null);
			RMMgrPatch.Instance._ui.setSlideValue1(_tot_progress);
		}	
	}
	
	void 										OnProgress(float p)
	{
		if(p.Equals(1f))
			Status = EStatus.COMPLETE;
		
		if (RMMgrPatch.Instance._ui != null)
		{
			if(RMMgrPatch.Instance.IsPaused == false)
				RMMgrPatch.Instance._ui.setLabel("DownLoading (" + _pakage + ")", 30, null);
			else
				RMMgrPatch.Instance._ui.setLabel("Please touch screen !!!", 30, null);
			RMMgrPatch.Instance._ui.setSlideValue1( Convert.ToSingle(RMMgrPatch.Instance.CurrentPatchCount) / Convert.ToSingle(RMMgrPatch.Instance.getPatchCount()));
			RMMgrPatch.Instance._ui.setSlideValue2(p);
		}
	}
	
	void OnErrorDownload()
	{
		Status = EStatus.FAILED;
		// Only download errors are also reported to RMMgrPatch, together with the failing request.
		RMMgrPatch.Instance.OnError(_request);
	}
	
	void OnError()
	{
		Status = EStatus.FAILED;
	}

	public 										System.Collections.IEnumerator Load<T>( Action<T> callback = null ) where T : Object
	{	
		// The callback is handed to the request first; the loop then yields one frame at a time
		// until a bundle is present.
		_request.Get<T>((T asset) =>
		{
			if(callback != null)
				callback((T)asset);
		} );

		while (_request._bundle == null)
		{
			yield return null;
		}

		_request.GetRemotePackage(_request._bundle.mainAsset, _request._bundle.LoadAllAssets());
	}

	/// <summary>
	/// Name-keyed cache filled by LoadBundle; once a name has an entry, later LoadBundle calls for
	/// it skip the download.
	/// </summary>
	[HideInInspector]
	public Dictionary<string, Object>			_dicObject	= new Dictionary<string, Object>();
	public 										System.Collections.IEnumerator Load<T>( string obj, Action<T> callback = null ) where T : Object
	{
		while (_request._bundle == null)
		{
			yield return null;
		}
		
		T asset = _request._bundle.LoadAsset<T>(obj);
		if(callback != null)
			callback(asset);
	}

	public IEnumerator LoadAsync<T>( string obj, Action<T> callback = null) where T : Object
	{
		while (_request._bundle == null)
		{
			yield return null;
		}

		AssetBundleRequest async = _request._bundle.LoadAssetAsync<T>(obj);
		
		yield return async;
		
		if (callback != null)
			callback(async.asset as T);
	}

	public 										System.Collections.IEnumerator LoadBundle<T>(string name) where T : Object
	{
		Object obj;

		if(_dicObject.TryGetValue(name, out obj) == true)
		{
			while(_dicObject.TryGetValue(name, out obj) == true && _request._bundle == null)
			{
				yield return null;
			}
		}
		else
		{
			// The URL and hash from the request let Unity reuse a cached copy of the bundle with
			// that hash instead of downloading it again.
			WWW www = WWW.LoadFromCacheOrDownload( _request._packageUrl, _request._hash );
			yield return www;
			
			AssetBundle assetBundle = new UnityEngine.AssetBundle();
			assetBundle = www.assetBundle;
			www.Dispose();

			_request._bundle = assetBundle;
			// A failed load is logged and nothing is cached, so the next call for this name tries
			// the download again.
			if (assetBundle == null)
			{
				Debug.LogError("AssetBundle is null. -> " + _request._packageUrl);
				yield break;
			}
			Object[] objs = assetBundle.LoadAllAssets();
			_request._bundle	= assetBundle;

			// The main asset wins when it has type T and the requested name; otherwise the first
			// asset with that name is stored, cast with as.
			if(assetBundle.mainAsset is T && assetBundle.mainAsset.name == name)
			{
				_dicObject.Add(name, assetBundle.mainAsset as T);
			}
			else
			{
				foreach(Object o in objs)
				{
					if(o.name == name)
					{
						_dicObject.Add(name, o as T);
						break;
					}
				}
			}
		}
	}

	public 										void UnLoad()
	{
		if(_request._bundle != null)
		{
			_request._bundle.Unload(true);
			_request._bundle = null;
		}
		// The unloaded assets go with the bundle, so the next LoadBundle fetches it again.
		_dicObject.Clear();
	}
}
