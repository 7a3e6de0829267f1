using UnityEngine;

public enum ADS_Type
{
	Run,
	GAME_END,
	TYPE_FREE_ITEM,
	Infinity_Revival,
	VIDEO_REWARD_REVIVAL,
	VIDEO_REWARD_REVIVAL_ITEM,
}

// Called once the ad has played (true) or could not be shown (false).
public delegate void AfterAdsDelegete(bool success);

/// <summary>
/// Plays the game's ads through the Fyber plug-in (FyberAds): a rewarded video for the reward and
/// revival types, an interstitial for the others. One ad at a time: its callbacks are kept until
/// FyberAds reports the end of the ad and the reward's transaction.
/// </summary>
public class AdsSystem : MonoBehaviour
{
	public static AdsSystem Instance;

	// Patch steps done: 1 once the patch list is read, 2 once every package is in (RMMgrPatch).
	public static int s_patchTime;

	public bool enableFyber = true;

	FyberAds m_Fyber = new FyberAds();

	AfterAdsDelegete m_AfterAds;

	OnResponseDelegete m_OnResponse;

	// Made once, under the object that keeps it across scenes.
	public static void Construct(Transform parent)
	{
		if (Instance != null)
			return;
		GameObject go = new GameObject("AdsSystem");
		go.transform.parent = parent;
		Instance = go.AddComponent<AdsSystem>();
	}

	void OnDestroy()
	{
		if (m_Fyber.init)
			m_Fyber.Finalize();
		if (Instance == this)
			Instance = null;
	}

	// Ads need the player's country, which the server gives at register and login.
	public bool CheckEnableAdsCountry(ADS_Type type, string country)
	{
		return enableFyber && !string.IsNullOrEmpty(country);
	}

	public void PublishADS(ADS_Type type, string country, AfterAdsDelegete afterAds, OnResponseDelegete onResponse = null)
	{
		if (!CheckEnableAdsCountry(type, country) || (!m_Fyber.init && !m_Fyber.Initialize()))
		{
			if (afterAds != null)
				afterAds(false);
			return;
		}
		m_AfterAds = afterAds;
		m_OnResponse = onResponse;
		LoadingCircle.instance.Show();
		switch (type)
		{
		case ADS_Type.Infinity_Revival:
		case ADS_Type.VIDEO_REWARD_REVIVAL:
		case ADS_Type.VIDEO_REWARD_REVIVAL_ITEM:
			m_Fyber.RequestRewardedVideo();
			break;
		default:
			m_Fyber.RequestInterstitial();
			break;
		}
	}

	// The ad has ended (true) or none could be had (false).
	public void ProcessAdsCallback(bool success)
	{
		LoadingCircle.instance.Close();
		AfterAdsDelegete afterAds = m_AfterAds;
		m_AfterAds = null;
		if (afterAds != null)
			afterAds(success);
	}

	// The reward of a video: its transaction, or null when there is none.
	public void ProcessResponseCalllback(string trans_id, byte[] sidByte)
	{
		OnResponseDelegete onResponse = m_OnResponse;
		m_OnResponse = null;
		if (onResponse != null && trans_id != null)
			onResponse(trans_id, sidByte);
	}
}
