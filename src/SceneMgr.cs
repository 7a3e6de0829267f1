/*
 * Keeps one persistent manager that tracks the current and previous scene, caches scene root
 * objects in SceneList by scene index, and handles the hardware back key according to the current
 * scene. OnSceneChangeCallBack shows the loading circle and starts SceneChangeCoroutine. That
 * coroutine either reactivates a cached root or loads the scene asynchronously, then hides,
 * destroys or keeps the previous root and may request fresh user data. At startup it loads
 * character models one at a time into Models and loads client metadata tables. It also drives the
 * notice web panel, the quit window, the trainer level-up popup and the store callbacks that
 * receive '&'-separated strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GALBENO.PACKET;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class SceneMgr : SingleObject<SceneMgr>
{
	/// <summary>
	/// CurrentScene and BeforeScene are set together at the start of SceneChangeCoroutine, and
	/// BeforeScene takes the old CurrentScene, so it only ever holds one step of history.
	/// </summary>
	public eScene CurrentScene = eScene.None;

	public eScene BeforeScene = eScene.None;

	public eScene RankingBeforeScene = eScene.None;

	public bool RankingMission = true;

	public int MemeberTapIndex = -1;

	public int MemberCharacterIndex = -1;

	/// <summary>
	/// Indexed by the integer value of eScene, and Awake sizes it to 14, so any scene used as an
	/// index must be below 14. A non-null entry lets SceneChangeCoroutine reactivate that root
	/// instead of loading the scene again.
	/// </summary>
	public GameObject[] SceneList;

	/// <summary>
	/// getModel fills each slot at the same position the name has in setupCharacters, and
	/// ModelCount is incremented in each load callback.
	/// </summary>
	public GameObject[] Models;

	public bool isFirstSetting;

	public int LoadingBGIdx;

	public AndroidJavaObject activity;

	/// <summary>
	/// When set, the back key outside InGame deactivates CurPopup and clears this flag before any
	/// other back handling; ShowTrainerLevelUp sets both.
	/// </summary>
	public bool isPopupOpen;

	public GameObject CurPopup;

	public GameObject QuitWindow;

	/// <summary>
	/// When true, the back key is ignored in every scene.
	/// </summary>
	public bool isNoBack;

	public bool isRestart;

	public LoadingCircle Loading;

	public bool isMissionDirect;

	public GameObject NoticePopup;

	public int ModelCount;

	public bool isInGameMemeber;

	public bool isItemPopup;

	public bool isDircetRanking;

	public bool isInstanceItem;

	public GameObject LoadingWindow;

	public bool isEarlyRewardReq;

	public GameObject TrainerLevelUp;

	public UILabel TrainerDesLbl;

	public EarlyRewardMgr EarlyRewardWindow;

	public MainLeagueUpPopup LeagueRankUp;

	/// <summary>
	/// When set, leaving a menu scene destroys its cached root instead of hiding it, and the flag
	/// is then cleared.
	/// </summary>
	public bool isBuyCharacter;

	[SerializeField]
	private int m_playCount;

	private static Action bes;

	public int playCount
	{
		get
		{
			return this.m_playCount;
		}
		set
		{
			this.m_playCount = value;
		}
	}

	/// <summary>
	/// DontDestroyOnLoad keeps this manager and its cached roots alive through the non-additive
	/// loads in SceneChangeCoroutine. Model loading and table loading run as two separate
	/// coroutines, side by side.
	/// </summary>
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		int num = 14;
		this.SceneList = new GameObject[num];
		// Reads the running Android activity from the static currentActivity field of UnityPlayer
		// and keeps it in activity.
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		this.activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		base.StartCoroutine(this.SetChar());
		base.StartCoroutine(this.SetTables());
	}

	private IEnumerator SetChar()
	{
		yield return base.StartCoroutine(this.setupCharacters());
		yield break;
	}

	/// <summary>
	/// The metadata load is called before the first yield, so it runs in the same frame as Awake.
	/// </summary>
	private IEnumerator SetTables()
	{
		ClientMetaData.Instance.ClientMetaDataLoadAll(false);
		yield return null;
		yield break;
	}

	private void Start()
	{
		AdsSystem.Construct(base.transform);
	}

	private void OnDestroy()
	{
		this.SceneList = null;
	}

	/// <summary>
	/// Back key priority: the global disable flag, isNoBack and the loading, matching and title
	/// scenes swallow it. Main3D closes the notice, then the popup, then the mission panel, then
	/// the quit window, and otherwise opens the quit window or the game-end ad. Other menu scenes
	/// close the notice or popup first and then navigate back. InGame closes the config window,
	/// exits the results, or toggles pause.
	/// </summary>
	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (UserData.m_DisableBackButton)
			{
				return;
			}
			if (this.isNoBack)
			{
				return;
			}
			if (this.CurrentScene.Equals(eScene.Loading3D) || this.CurrentScene.Equals(eScene.Matching3D) || this.CurrentScene.Equals(eScene.Title3D))
			{
				return;
			}
			if (this.CurrentScene.Equals(eScene.Main3D))
			{
				if (this.NoticePopup.activeInHierarchy)
				{
					this.NoticePopup.SetActive(false);
					// An open webview is closed separately from the notice popup object.
					if (Util.IsOpendWebview())
					{
						Util.CloseUrl();
					}
				}
				else if (this.isPopupOpen)
				{
					this.CurPopup.SetActive(false);
					this.isPopupOpen = false;
				}
				else if (MainMgr.instance.MissionObjs.activeInHierarchy)
				{
					MainMgr.instance.OnClickMissionBack();
				}
				else if (this.QuitWindow.activeInHierarchy)
				{
					this.QuitWindow.SetActive(false);
				}
				else if (!AdsSystem.Instance.enableFyber)
				{
					this.QuitWindow.SetActive(true);
				}
				else
				{
					this.ShowGameEndAds();
				}
			}
			else if (this.CurrentScene.Equals(eScene.Infinity3D))
			{
				InfinityMgr.instance.OnClickBack();
			}
			else if (!this.CurrentScene.Equals(eScene.InGame))
			{
				if (this.NoticePopup.activeInHierarchy)
				{
					this.NoticePopup.SetActive(false);
					if (Util.IsOpendWebview())
					{
						Util.CloseUrl();
					}
				}
				else if (this.isPopupOpen)
				{
					this.CurPopup.SetActive(false);
					this.isPopupOpen = false;
				}
				else if (this.CurrentScene.Equals(eScene.Ranking3D))
				{
					RankingMgr.instance.OnClickBack();
				}
				else if (this.CurrentScene.Equals(eScene.Infinity3D))
				{
					InfinityMgr.instance.OnClickBack();
				}
				else if (this.CurrentScene.Equals(eScene.Member3D))
				{
					MemberMgr.instance.OnClickBack();
				}
				else if (this.CurrentScene.Equals(eScene.League3D))
				{
					SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Main3D);
				}
				else if (this.CurrentScene.Equals(eScene.Shop3D))
				{
					if (this.BeforeScene.Equals(eScene.InGame))
					{
						this.OnSceneChangeCallBack(eScene.Main3D);
					}
					else
					{
						this.OnSceneChangeCallBack(this.BeforeScene);
					}
				}
				else
				{
					// Because BeforeScene holds one step only, going back from scene B to scene A
					// makes B the new BeforeScene, so a second back in A returns to B.
					SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(this.BeforeScene);
				}
			}
			else
			{
				// In a game, back checks the config window first, then the results screen, and
				// only then toggles pause.
				if (InGameUIMgr.instance.ConfigWindow.activeInHierarchy)
				{
					InGameUIMgr.instance.OnClickConfigCancel();
					return;
				}
				if (InGameUIMgr.instance.isResult)
				{
					InGameUIMgr.instance.OnClickExit();
					return;
				}
				if (InGameManager.instance.IsGamePaused())
				{
					InGameUIMgr.instance.OnClickResume();
				}
				else
				{
					InGameUIMgr.instance.OnClickPause();
				}
			}
		}
	}

	/// <summary>
	/// Loads each model in list order and waits for one to finish before starting the next, because
	/// getModel returns only once its Models slot is filled. A name's position here is its index in
	/// Models. The patch UI is hidden afterwards if it exists.
	/// </summary>
	public IEnumerator setupCharacters()
	{
		string[] str_models = new string[]
		{
			"You01",
			"Kim01",
			"Lee01",
			"Song01",
			"Kang02",
			"Haha02",
			"Ji03",
			"You02",
			"Kim03",
			"Lee04",
			"Song02",
			"Kang03",
			"Haha03",
			"Ji04",
			"You03",
			"Kim02",
			"Lee03",
			"Song03",
			"Kang01",
			"Haha04",
			"Ji02",
			"Space"
		};
		int i = 0;
		this.Models = new GameObject[str_models.Length];
		for (i = 0; i < str_models.Length; i++)
		{
			yield return base.StartCoroutine(this.getModel(str_models[i], i));
		}
		if (RMMgrPatch.Instance._ui != null)
		{
			RMMgrPatch.Instance._ui.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The circle shown here is closed again in the switch of SceneChangeCoroutine, whatever the
	/// previous scene was.
	/// </summary>
	public void OnSceneChangeCallBack(eScene scene)
	{
		if (LoadingCircle.instance != null)
		{
			LoadingCircle.instance.Show();
		}
		base.StartCoroutine(this.SceneChangeCoroutine(scene));
	}

	private IEnumerator SceneChangeCoroutine(eScene nextscene)
	{
		// The swap happens before any loading, so code that reads CurrentScene while the load runs
		// already sees the new scene.
		this.BeforeScene = this.CurrentScene;
		this.CurrentScene = nextscene;
		// The old index is kept as an int so the switch below clears the slot of the scene being
		// left.
		int _BeforeScene = (int)this.BeforeScene;
		GC.Collect();
		// A cached root is reused only when not coming from InGame; after InGame the target scene
		// is always loaded again.
		if (this.SceneList[(int)nextscene] != null && !this.BeforeScene.Equals(eScene.InGame))
		{
			if (nextscene.Equals(eScene.Main3D))
			{
				MainBGMgr.instance.isMove = false;
			}
			this.SceneList[(int)nextscene].SetActive(true);
			LoadingCircle.instance.Close();
		}
		else
		{
			AsyncOperation Async;
			// Leaving Matching3D or InGame uses a full, non-additive load, which unloads the other
			// scenes; this manager survives it through DontDestroyOnLoad.
			if (this.BeforeScene.Equals(eScene.Matching3D) || this.BeforeScene.Equals(eScene.InGame))
			{
				Async = Application.LoadLevelAsync(nextscene.ToString());
				// Activation is held back and progress is polled each frame until 0.9, the value
				// at which Unity stops advancing progress while activation is blocked; activation
				// is then released.
				Async.allowSceneActivation = false;
				while (Async.progress < 0.9f)
				{
					yield return new WaitForEndOfFrame();
				}
				LoadingCircle.instance.Close();
				Async.allowSceneActivation = true;
			}
			else if (this.CurrentScene.Equals(eScene.Title3D))
			{
				LoadingCircle.instance.Close();
				Async = Application.LoadLevelAsync(nextscene.ToString());
				Async.allowSceneActivation = false;
				while (Async.progress < 0.9f)
				{
					yield return new WaitForEndOfFrame();
				}
				Async.allowSceneActivation = true;
			}
			else if (this.CurrentScene.Equals(eScene.Loading3D))
			{
				LoadingCircle.instance.Close();
				Async = Application.LoadLevelAsync(nextscene.ToString());
				Async.allowSceneActivation = false;
				while (Async.progress < 0.9f)
				{
					yield return new WaitForEndOfFrame();
				}
				LoadingCircle.instance.Close();
				Async.allowSceneActivation = true;
			}
			else if (this.CurrentScene.Equals(eScene.InGame))
			{
				if (LoadingCircle.instance != null)
				{
					LoadingCircle.instance.Close();
				}
				AsyncOperation AdditiveAync = Application.LoadLevelAdditiveAsync(nextscene.ToString());
				AdditiveAync.allowSceneActivation = false;
				while (AdditiveAync.progress < 0.9f)
				{
					this.SceneList[13].GetComponent<LoadingMgr>().slider.value = AdditiveAync.progress;
					yield return new WaitForEndOfFrame();
				}
				// The loop exits at 0.9, so the slider is set to 1 to show completion.
				this.SceneList[13].GetComponent<LoadingMgr>().slider.value = 1f;
				AdditiveAync.allowSceneActivation = true;
			}
			else
			{
				AsyncOperation AdditiveAync = Application.LoadLevelAdditiveAsync(nextscene.ToString());
				AdditiveAync.allowSceneActivation = false;
				while (AdditiveAync.progress < 0.9f)
				{
					yield return new WaitForEndOfFrame();
				}
				AdditiveAync.allowSceneActivation = true;
			}
		}
		// Menu scenes keep their root, made inactive, for reuse unless a character was bought.
		// Loading3D's root is left as it is. Any other previous scene has its root destroyed and
		// its slot cleared, so the next visit loads it again.
		switch (this.BeforeScene)
		{
		case eScene.Main3D:
		case eScene.Member3D:
		case eScene.Infinity3D:
		case eScene.Config3D:
		case eScene.Shop3D:
		case eScene.Setting3D:
			if (this.isBuyCharacter)
			{
				UnityEngine.Object.Destroy(this.SceneList[_BeforeScene]);
				this.SceneList[_BeforeScene] = null;
				this.isBuyCharacter = false;
				LoadingCircle.instance.Close();
			}
			else
			{
				if (this.SceneList[_BeforeScene] != null)
				{
					this.SceneList[_BeforeScene].SetActive(false);
				}
				LoadingCircle.instance.Close();
			}
			break;
		case eScene.Loading3D:
			if (LoadingCircle.instance != null)
			{
				LoadingCircle.instance.Close();
			}
			break;
		default:
			UnityEngine.Object.Destroy(this.SceneList[_BeforeScene]);
			this.SceneList[_BeforeScene] = null;
			LoadingCircle.instance.Close();
			break;
		}
		// User data is refreshed when entering Main3D from any scene other than Title3D, and when
		// returning from InGame to Infinity3D; the callback updates goods and calls MainMgr's
		// error-log check.
		if (nextscene.Equals(eScene.Main3D) && !this.BeforeScene.Equals(eScene.Title3D))
		{
			NetManager.Instance.netproto.GetUserDataReq(delegate
			{
				GoodsMgr.instance.SetGoodsInfo();
				MainMgr.instance.checkAndSendErrorLog();
			});
		}
		if (this.BeforeScene.Equals(eScene.InGame) && nextscene.Equals(eScene.Infinity3D))
		{
			Debug.Log("NetManager.Instance.netproto.GetUserDataReq");
			NetManager.Instance.netproto.GetUserDataReq(delegate
			{
				GoodsMgr.instance.SetGoodsInfo();
				MainMgr.instance.checkAndSendErrorLog();
			});
		}
		yield break;
	}

	/// <summary>
	/// Refreshes goods only when the current scene is Main3D or Infinity3D; other scenes do
	/// nothing.
	/// </summary>
	public void GetUserDataProcess()
	{
		if (this.CurrentScene.Equals(eScene.Main3D))
		{
			GoodsMgr.instance.SetGoodsInfo();
		}
		else if (this.CurrentScene.Equals(eScene.Infinity3D))
		{
			GoodsMgr.instance.SetGoodsInfo();
		}
	}

	public void OnClickQuit()
	{
		this.quitGame();
	}

	/// <summary>
	/// Shows a bottom banner through the Ads_Admob component on the Downloader object unless a
	/// banner is already showing. If the component is missing or disabled the application quits,
	/// and nothing happens when Downloader is absent.
	/// </summary>
	private void showAdmob()
	{
		GameObject gameObject = GameObject.Find("Downloader");
		if (gameObject != null)
		{
			Ads_Admob component = gameObject.GetComponent<Ads_Admob>();
			if (component != null && component.isActiveAndEnabled)
			{
				if (component.BannerView != null && component._b_show)
				{
					return;
				}
				component.admobPopup_Banner(GoogleMobileAds.Api.AdPosition.Bottom, string.Empty);
			}
			else
			{
				Application.Quit();
			}
		}
	}

	public void quitGame()
	{
		Application.Quit();
	}

	public void OnClickCancel()
	{
		if (this.QuitWindow.activeInHierarchy)
		{
			this.QuitWindow.SetActive(false);
		}
	}

	private void HideBanner()
	{
		GameObject gameObject = GameObject.Find("Downloader");
		if (gameObject != null)
		{
			Ads_Admob component = gameObject.GetComponent<Ads_Admob>();
			if (component != null && component.isActiveAndEnabled)
			{
				component.admobHide_Banner();
			}
		}
	}

	public void ReqBanner()
	{
		GameObject gameObject = GameObject.Find("Downloader");
		if (gameObject != null)
		{
			Ads_Admob component = gameObject.GetComponent<Ads_Admob>();
			component.RequestBannerAds();
		}
	}

	public void DestroyBanner()
	{
		GameObject gameObject = GameObject.Find("Downloader");
		if (gameObject != null)
		{
			Ads_Admob component = gameObject.GetComponent<Ads_Admob>();
			Debug.Log("STOP!!!!");
			if (component != null && component.isActiveAndEnabled)
			{
				Debug.Log("Ban Destroy####");
				component.admobClose_Banner();
			}
		}
	}

	/// <summary>
	/// The result string is not read; the method closes the loading circle and shows a localized
	/// message.
	/// </summary>
	public void IABCancelByPlayer(string res)
	{
		LoadingCircle.instance.Close();
		AlarmWindow.instance.Open(StringUtil.GetString(1018));
	}

	public void IABFailed(string res)
	{
		LoadingCircle.instance.Close();
		AlarmWindow.instance.Open(StringUtil.GetString(1019));
	}

	public string GetiOSPushtoken()
	{
		return string.Empty;
	}

	/// <summary>
	/// Expects at least 16 '&amp;'-separated prices in a fixed order: seven rcash, eight cospack,
	/// then one nametag. For example, "a&amp;b&amp;…&amp;p" gives rcash_001_cost "a" and
	/// nametag_001_cost "p".
	/// </summary>
	public void ReceiveProductPrice(string res)
	{
		Debug.Log("res = " + res);
		string[] array = res.Split(new char[]
		{
			'&'
		});
		GlobalData.instance.rcash_001_cost = array[0];
		GlobalData.instance.rcash_002_cost = array[1];
		GlobalData.instance.rcash_003_cost = array[2];
		GlobalData.instance.rcash_004_cost = array[3];
		GlobalData.instance.rcash_005_cost = array[4];
		GlobalData.instance.rcash_006_cost = array[5];
		GlobalData.instance.rcash_007_cost = array[6];
		GlobalData.instance.cospack_001_cost = array[7];
		GlobalData.instance.cospack_002_cost = array[8];
		GlobalData.instance.cospack_003_cost = array[9];
		GlobalData.instance.cospack_004_cost = array[10];
		GlobalData.instance.cospack_005_cost = array[11];
		GlobalData.instance.cospack_006_cost = array[12];
		GlobalData.instance.cospack_007_cost = array[13];
		GlobalData.instance.cospack_008_cost = array[14];
		GlobalData.instance.nametag_001_cost = array[15];
	}

	/// <summary>
	/// Expects "package&amp;receipt". The circle is closed and then shown again to cover the server
	/// purchase request, which sends UserData.BoughtItem with route NONE and shows a localized
	/// message when the request's callback runs.
	/// </summary>
	public void RPointBuySuccess(string res)
	{
		LoadingCircle.instance.Close();
		string[] array = res.Split(new char[]
		{
			'&'
		});
		string packageName = array[0];
		string receipt = array[1];
		LoadingCircle.instance.Show();
		eUSE_ROUTE route = eUSE_ROUTE.NONE;
		NetManager.Instance.netproto.BuyItemOnStoreReq(UserData.instance.BoughtItem, packageName, receipt, route, base.gameObject, delegate
		{
			AlarmWindow.instance.Open(StringUtil.GetString(2000));
		});
	}

	/// <summary>
	/// With timeCheck set, a stored open_notice_date less than a full day old suppresses the panel.
	/// An empty or unparsable date, or timeCheck false, opens it. For example, a date stored 23
	/// hours ago gives Days 0, so the panel stays closed.
	/// </summary>
	private void OpenNoticePanel(string url, int label, bool timeCheck)
	{
		bool flag = true;
		string @string = PlayerPrefs.GetString("open_notice_date", string.Empty);
		DateTime dateTime;
		if (!string.IsNullOrEmpty(@string) && timeCheck && DateTime.TryParse(@string, out dateTime) && (DateTime.Now - dateTime).Days < 1)
		{
			flag = false;
		}
		if (flag)
		{
			this.NoticePopup.SetActive(true);
			base.StartCoroutine(this.I_openUrl(label, url));
		}
	}

	/// <summary>
	/// Polls each frame until the popup is active in the hierarchy, then sets the label and loads
	/// the URL through UI_Notice.
	/// </summary>
	private IEnumerator I_openUrl(int ilabel, string strUrl)
	{
		while (!this.NoticePopup.activeInHierarchy)
		{
			yield return null;
		}
		UI_Notice notice = this.NoticePopup.GetComponent<UI_Notice>();
		notice.setLabel(ilabel);
		notice.OpenUrlRatio(strUrl);
		yield break;
	}

	public void OnClickPageBack()
	{
		UI_Notice component = this.NoticePopup.GetComponent<UI_Notice>();
		component.Back();
	}

	public void OnHomeBtn()
	{
		UI_Notice component = this.NoticePopup.GetComponent<UI_Notice>();
		component.Home();
	}

	/// <summary>
	/// Deleting the key means the next time-checked open shows the notice again.
	/// </summary>
	public void CloseNoticePanel()
	{
		this.NoticePopup.SetActive(false);
		PlayerPrefs.DeleteKey("open_notice_date");
	}

	public void CloseNoticePanelToday()
	{
		base.StartCoroutine(this.CloseNoticePanel_Co());
	}

	/// <summary>
	/// Shows TodayCheck, waits for the end of the frame, then hides the popup and stores the
	/// current time, so a time-checked OpenNoticePanel skips the notice for the next day.
	/// </summary>
	private IEnumerator CloseNoticePanel_Co()
	{
		UI_Notice notice = this.NoticePopup.GetComponent<UI_Notice>();
		if (notice != null)
		{
			notice.TodayCheck.SetActive(true);
		}
		yield return new WaitForEndOfFrame();
		this.NoticePopup.SetActive(false);
		PlayerPrefs.SetString("open_notice_date", DateTime.Now.ToString());
	}

	/// <summary>
	/// Closes the quit window first, then opens the configured event URL or a fixed fallback
	/// address; the time check is never applied here.
	/// </summary>
	public void OnOpenEventPage()
	{
		this.OnClickCancel();
		if (!string.IsNullOrEmpty(RMMgrPatch.PatchConfigures.EventURL))
		{
			this.OpenNoticePanel(RMMgrPatch.PatchConfigures.EventURL, 174, false);
		}
		else
		{
			this.OpenNoticePanel("http://www.facebook.com/examplegamepage", 174, false);
		}
	}

	/// <summary>
	/// Opens only with a configured URL and only when the previous scene was Title3D; the time
	/// check applies, so closing it for today suppresses it.
	/// </summary>
	public void OnOpenNoticePage()
	{
		this.OnClickCancel();
		string noticeURL = RMMgrPatch.PatchConfigures.NoticeURL;
		if (!string.IsNullOrEmpty(noticeURL) && this.BeforeScene.Equals(eScene.Title3D))
		{
			this.OpenNoticePanel(noticeURL, 12, true);
		}
	}

	/// <summary>
	/// Requests the asset every frame until the load callback fills Models[index]. The path is
	/// "char/" + lowercase name + ".char" and the object is name + "_Out", so "Space" gives
	/// "char/space.char" and "Space_Out".
	/// </summary>
	public IEnumerator getModel(string name, int index)
	{
		while (this.Models[index] == null)
		{
			string title = name.ToLower();
			string[] array = new string[]
			{
				"/"
			};
			// Concatenating the one-element array yields "/".
			string pathName = "char" + string.Concat(array) + title + ".char";
			string objectName = name + "_Out";
			RMMgrResources.Instance.Load<GameObject>(pathName, objectName, index, delegate(GameObject p, int id)
			{
				this.Models[id] = RMMgrResources.Instance.Get<GameObject>(pathName, objectName);
				this.ModelCount++;
			});
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// On a device only, notifies the server when the app goes to the background, except in Title3D
	/// and InGame.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (!Application.isEditor && pause)
		{
			if (!this.CurrentScene.Equals(eScene.Title3D))
			{
				if (!this.CurrentScene.Equals(eScene.InGame))
				{
					NetManager.Instance.netproto.GamePauseReq();
				}
			}
		}
	}

	public void SetLoadingWindow(bool isActive)
	{
		this.LoadingWindow.SetActive(isActive);
	}

	public bool GetLoadingWindow()
	{
		if (this.LoadingWindow.activeInHierarchy)
		{
			return true;
		}
		return false;
	}

	public void iOSIapBuy(string productid)
	{
	}

	public void RestoreCompletedTransactions()
	{
	}

	public void CalliOSInAppInitReset()
	{
	}

	/// <summary>
	/// Formats the localized text with the trainer level and the constant 3, registers the popup as
	/// CurPopup so the back key can close it, and clears the level-change flag.
	/// </summary>
	public void ShowTrainerLevelUp()
	{
		this.TrainerDesLbl.text = string.Format(StringUtil.GetString(208), UserData.instance.SignTrainerLevel, 3);
		this.isPopupOpen = true;
		this.CurPopup = this.TrainerLevelUp;
		this.TrainerLevelUp.SetActive(true);
		UserData.instance.isTrainerLevelChange = false;
	}

	/// <summary>
	/// CurPopup is left set; clearing isPopupOpen is enough for Update to skip it.
	/// </summary>
	public void CloseTrainerLevelUp()
	{
		this.isPopupOpen = false;
		if (this.isEarlyRewardReq)
		{
			this.isEarlyRewardReq = false;
		}
		this.TrainerLevelUp.SetActive(false);
	}

	public void OpenEarlyRewardWindow(eEARLY_REWARD type)
	{
		this.EarlyRewardWindow.SetEarlyReward(type);
	}

	/// <summary>
	/// The league popup is shown only for the PROMOTION type.
	/// </summary>
	public void ShowRankUpPopup()
	{
		if (UserData.instance.UserLeagueRanking.league.promotion_type.Equals(eLEAGUE_PROMOTION_TYPE.PROMOTION))
		{
			this.LeagueRankUp.SetMainLeagueUpPopup();
		}
	}

	/// <summary>
	/// Hides the quit window, then shows the game-end ad with the stored country and reopens the
	/// quit window through ShowQuitWindow when the ad finishes.
	/// </summary>
	private void ShowGameEndAds()
	{
		this.QuitWindow.SetActive(false);
		if (AdsSystem.Instance.enableFyber)
		{
			AdsSystem.Instance.PublishADS(ADS_Type.GAME_END, EncryptedPlayerPrefs.GetString("country"), new AfterAdsDelegete(this.ShowQuitWindow), null);
		}
	}

	/// <summary>
	/// Opens the quit window whatever the ad result was.
	/// </summary>
	public void ShowQuitWindow(bool success)
	{
		this.QuitWindow.SetActive(true);
	}
}
