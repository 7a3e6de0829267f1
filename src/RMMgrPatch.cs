using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The patch step at the start, on the "Downloader" object that stays across scenes: reads the
/// patch list from the patch server, lets the player choose a language pack on the first start,
/// downloads the packages that are not in the cache and reads them all from there. With no patch
/// server set or no list there is nothing to download, and the step ends at once.
/// </summary>
public class RMMgrPatch : MonoBehaviour
{
	// The pages of the lobby's event and notice buttons.
	public static class PatchConfigures
	{
		public static string EventURL = string.Empty;

		public static string NoticeURL = string.Empty;
	}

	class PatchPackage
	{
		public string Name;

		public int Version;

		public float Size;
	}

	// The patch server's patchlist.json. Language packs are the packages named "lang/<language>".
	class PatchList
	{
		public string EventURL;

		public string NoticeURL;

		public List<PatchPackage> Packages = new List<PatchPackage>();
	}

	static RMMgrPatch s_Instance;

	public UI_Patch _ui;

	// Set while a language pack comes in.
	public bool IsAdjustLangpack;

	// Set while the app is in the background.
	public bool IsPaused;

	// Packages done in the current phase (download, then read from the cache).
	public int CurrentPatchCount;

	// Set once the patch step has ended: the game's assets can be had from then on.
	public bool IsDone
	{
		get;
		private set;
	}

	PatchList m_List = new PatchList();

	int m_PatchCount;

	int m_CachedCount;

	public static RMMgrPatch Instance
	{
		get
		{
			if (s_Instance == null)
				new GameObject("Downloader").AddComponent<RMMgrPatch>();
			return s_Instance;
		}
	}

	void Awake()
	{
		if (s_Instance != null && s_Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		s_Instance = this;
		DontDestroyOnLoad(gameObject);
		AdsSystem.s_patchTime = 0;
	}

	void Start()
	{
		StartCoroutine(Patch());
	}

	void OnApplicationPause(bool pause)
	{
		IsPaused = pause;
	}

	public int getPatchCount()
	{
		return m_PatchCount;
	}

	public int getCachedFileCount()
	{
		return m_CachedCount;
	}

	// A package that failed to download is left out; the game goes on with what it ships.
	public void OnError(RemotePackageRequest req)
	{
		Debug.LogError("Patch download failed : " + req._packageUrl);
		if (_ui != null)
			_ui.setLabel("DownLoad Failed", 30, null);
	}

	IEnumerator Patch()
	{
		string server = RemotePackageManager.ServerUrl;
		if (!string.IsNullOrEmpty(server))
		{
			WWW www = new WWW(server + "/patchlist.json");
			yield return www;
			if (string.IsNullOrEmpty(www.error))
				m_List = JsonConvert.DeserializeObject<PatchList>(www.text) ?? new PatchList();
			else
				Debug.Log("No patch list : " + www.error);
		}
		// Pages the list doesn't name come from the GAME_EVENT_URL and GAME_NOTICE_URL settings.
		PatchConfigures.EventURL = m_List.EventURL ?? Environment.GetEnvironmentVariable("GAME_EVENT_URL") ?? string.Empty;
		PatchConfigures.NoticeURL = m_List.NoticeURL ?? Environment.GetEnvironmentVariable("GAME_NOTICE_URL") ?? string.Empty;
		AdsSystem.s_patchTime = 1;

		// On the first start the player chooses the language; StartDownloadLangPack keeps the choice.
		if (_ui != null)
		{
			_ui.LangSelectPopUp.SetActive(string.IsNullOrEmpty(PlayerPrefs.GetString("rm_selected_locale")));
			while (string.IsNullOrEmpty(PlayerPrefs.GetString("rm_selected_locale")))
				yield return null;
		}

		List<PatchPackage> packages = m_List.Packages.FindAll(p => !p.Name.StartsWith("lang/"));
		List<PatchPackage> download = new List<PatchPackage>();
		foreach (PatchPackage p in packages)
		{
			bool cached = false;
			RMResourceInstance check = new RMResourceInstance();
			check.OnCheckInstance = (RemotePackageRequest req) => cached = true;
			check.checkInCache(p.Name, p.Size, p.Version.ToString());
			while (!cached && check.Status != RMResourceInstance.EStatus.FAILED)
				yield return null;
			if (!cached)
				download.Add(p);
		}

		m_PatchCount = download.Count;
		CurrentPatchCount = 0;
		foreach (PatchPackage p in download)
		{
			RMResourceInstance inst = new RMResourceInstance();
			inst.startDownload(p.Name, p.Version.ToString());
			while (inst.Status == RMResourceInstance.EStatus.DOWNLOADING)
				yield return null;
			CurrentPatchCount++;
		}

		m_CachedCount = packages.Count;
		CurrentPatchCount = 0;
		foreach (PatchPackage p in packages)
		{
			RMResourceInstance inst = new RMResourceInstance();
			inst.checkInCache2(p.Name, p.Size, p.Version.ToString());
			while (inst.Status == RMResourceInstance.EStatus.LOADING)
				yield return null;
			CurrentPatchCount++;
		}
		AdsSystem.s_patchTime = 2;
		IsDone = true;
		Debug.Log("Patch done : " + m_PatchCount + " downloaded, " + m_CachedCount + " packages");
	}

	/// <summary>
	/// Brings in the chosen language's pack, when the patch list has one, and keeps the choice.
	/// </summary>
	public static IEnumerator StartDownloadLangPack(string lang)
	{
		RMMgrPatch patch = Instance;
		patch.IsAdjustLangpack = true;
		PatchPackage pack = patch.m_List.Packages.Find(p => p.Name == "lang/" + lang);
		if (pack != null)
		{
			patch.m_PatchCount = 1;
			patch.CurrentPatchCount = 0;
			RMResourceInstance inst = new RMResourceInstance();
			inst.startDownload(pack.Name, pack.Version.ToString());
			while (inst.Status == RMResourceInstance.EStatus.DOWNLOADING)
				yield return null;
			patch.CurrentPatchCount = 1;
		}
		PlayerPrefs.SetString("rm_selected_locale", lang);
		PlayerPrefs.Save();
		if (patch._ui != null)
			patch._ui.LangSelectPopUp.SetActive(false);
		patch.IsAdjustLangpack = false;
	}
}
