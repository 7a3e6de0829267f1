/*
 * Wraps the Fyber ad SDK to request, cache and show offer-wall, rewarded-video and interstitial
 * ads, and to forward reward results to AdsSystem. Initialize starts the SDK and subscribes
 * handlers to the static FyberCallback events, and Finalize removes the same handlers. Each
 * Request method either shows an ad already cached in its field or starts an asynchronous request.
 * The answer arrives later in OnAdAvailable, which caches the ad and shows it at once, or in
 * OnAdNotAvailable or OnRequestFail, which report failure to AdsSystem. For rewarded videos, a
 * virtual-currency answer is hashed and passed on through ProcessResponseCalllback.
 */
using UnityEngine;
using FyberPlugin;
using System.Security.Cryptography;

public class FyberAds
{
	/// <summary>
	/// Sent to Fyber.With in Initialize to identify the app.
	/// </summary>
	static string   s_appId = "YOUR_FYBER_APP_ID";
	/// <summary>
	/// Serves twice: as the SDK security token in Initialize, and as the prefix of the string
	/// hashed in OnCurrencyResponse.
	/// </summary>
	static string   s_clientSecurityToken = "YOUR_FYBER_SECURITY_TOKEN";

	public static int   s_RewardedVideoAd_Reward_R_Cash = 100;

	/// <summary>
	/// Holds an ad returned by the SDK but not yet started. Show methods, OnAdStarted and native
	/// errors set it back to null, so the same Ad object is never started twice from here.
	/// </summary>
	Ad	m_offerWallAd;
	Ad	m_rewardedVideoAd;
	Ad	m_interstitialAd;
	Fyber	m_fyber;
	Settings	m_settings;

	/// <summary>
	/// Set true at the end of a successful Initialize and false by Finalize. Nothing in this class
	/// reads it.
	/// </summary>
	public	bool	init {get; set;}
    /// <summary>
    /// Returns false, with init left unchanged and no handlers subscribed, if either the builder or
    /// Start returns null. Call it once per Finalize: a second call adds every handler again, and
    /// each event then runs it twice.
    /// </summary>
    public	bool	Initialize()
    {
        RMDebug.Log("FyberPlugin:Initialize");

        // The user id comes from UserData. OnCurrencyResponse hashes the same id, so both places
        // must read the same value.
        Fyber fyber = Fyber.With(s_appId)
            .WithUserId(UserData.instance.get_userid()) // Recommended parameter. Specify a way to identify the user, e.g. UUID / GAID. Otherwise each user is counted as new on our systems.
            .WithSecurityToken(s_clientSecurityToken); // Recommended parameter.
        if (null == fyber)
        {
			RMDebug.LogError("Fyber Init Error!");
            return  false;
        }

        // Do this to initialize the SDK
        Settings settings = fyber.Start();
        if (null == settings)
        {
			RMDebug.LogError("Fyber Start Error!");
            return  false;
        }

        // Turns off the SDK's own completion and reward notices to the user.
        settings.NotifyUserOnCompletion(false);
        settings.NotifyUserOnReward(false);

        // The events are static, so the handlers stay attached to this instance until Finalize
        // removes them.
        FyberCallback.NativeError += OnNativeExceptionReceivedFromSDK;
        FyberCallback.AdAvailable += OnAdAvailable;
        FyberCallback.AdNotAvailable += OnAdNotAvailable;
        FyberCallback.RequestFail += OnRequestFail;
        FyberCallback.AdStarted += OnAdStarted;
        FyberCallback.AdFinished += OnAdFinished;

        // VirtualCurrency
        FyberCallback.VirtualCurrencySuccess += OnCurrencyResponse;
        FyberCallback.VirtualCurrencyError += OnCurrencyErrorResponse;

        m_fyber = fyber;
        m_settings = settings;
		init = true;

        return  true;
    }

    /// <summary>
    /// Removes exactly the handlers that Initialize added, then drops the SDK references. Any
    /// cached ads are kept.
    /// </summary>
    public	void	Finalize()
    {
        RMDebug.Log("FyberPlugin:Finalize");

        FyberCallback.NativeError -= OnNativeExceptionReceivedFromSDK;
        FyberCallback.AdAvailable -= OnAdAvailable;
        FyberCallback.AdNotAvailable -= OnAdNotAvailable;
        FyberCallback.RequestFail -= OnRequestFail;
        FyberCallback.AdStarted -= OnAdStarted;
        FyberCallback.AdFinished -= OnAdFinished;

        // VirtualCurrency
        FyberCallback.VirtualCurrencySuccess -= OnCurrencyResponse;
        FyberCallback.VirtualCurrencyError -= OnCurrencyErrorResponse;

        m_fyber = null;
        m_settings = null;

		init = false;
	}

    public	void	OnNativeExceptionReceivedFromSDK(string message)
    {
        // This message marks an exception that happened in the SDK side. We recommend having a log for these events in order to get further
        // information about the incident. A scenario in which this event might occur - ad format is started without retrieving a valid ad response from the server.
        RMDebug.LogError("FyberAds:Exception! : " + message);
		// Drops every cached ad, so the next Request call sends a fresh request instead of
		// starting an ad that may no longer be valid.
		m_offerWallAd	= null;
		m_rewardedVideoAd	= null;
		m_interstitialAd	= null;
    }

	///////////////////////////////////////////////////////////////////////////////
	/// FyberCallback
	///////////////////////////////////////////////////////////////////////////////
    void OnAdAvailable(Ad ad)
    {
		// Forces a full garbage collection each time an ad arrives, before the ad is shown.
		System.GC.Collect();
        Debug.Log("FyberPlugin:OnAdAvailable : AdFormat = " + ad.AdFormat.ToString());

        switch (ad.AdFormat)
        {
        case AdFormat.OFFER_WALL:
            m_offerWallAd = ad;
            ShowOfferWall();
            break;
        case AdFormat.REWARDED_VIDEO:
            m_rewardedVideoAd = ad;
            ShowVideo();
            break;
        case AdFormat.INTERSTITIAL:
            m_interstitialAd = ad;
            ShowInterstitial();
            break;
        }
    }

    /// <summary>
    /// Only offer wall and rewarded video show the user a message. An interstitial that is not
    /// available fails silently. Every format, including unknown ones, then reports failure to
    /// AdsSystem on both its ad and response callbacks.
    /// </summary>
    void OnAdNotAvailable(AdFormat adFormat)
    {
        RMDebug.Log("FyberPlugin:OnAdNotAvailable : AdFormat = " + adFormat.ToString());

        switch (adFormat)
        {
        case AdFormat.OFFER_WALL:
			AlarmWindow.instance.Open("Sorry, not ready for Ads!");
            m_offerWallAd = null;
            break;
        case AdFormat.REWARDED_VIDEO:
			AlarmWindow.instance.Open("Sorry, not ready for Ads!");
            m_rewardedVideoAd = null;
            break;
        case AdFormat.INTERSTITIAL:
            m_interstitialAd = null;
            break;
		default:
			break;
        }

		// The null transaction id and null hash tell AdsSystem that no reward response will
		// follow.
		AdsSystem.Instance.ProcessAdsCallback(false);
		AdsSystem.Instance.ProcessResponseCalllback(null, null);
    }

    /// <summary>
    /// Reports failure to AdsSystem in the same way as OnAdNotAvailable, but shows no message and
    /// leaves cached ads in place.
    /// </summary>
    void OnRequestFail(RequestError error)
    {
        RMDebug.Log("OnRequestError: " + error.Description);
		AdsSystem.Instance.ProcessAdsCallback(false);
		AdsSystem.Instance.ProcessResponseCalllback(null, null);
    }
	// FyberCallback
	///////////////////////////////////////////////////////////////////////////////

	///////////////////////////////////////////////////////////////////////////////
	/// Offer Wall
	///////////////////////////////////////////////////////////////////////////////
    public	void	RequestOfferWall()
    {
		// A cached ad is shown without a new request, so a request is sent only when nothing is
		// waiting.
		if (null != m_offerWallAd)
		{
        	ShowOfferWall();
			return;
		}

        // Create an OfferWallRequester. This object contains methods for parameters, and to perform the request itself
        OfferWallRequester offerWallRequester = OfferWallRequester.Create();

        // Perform an asyncronous request for OfferWall ad format
		((Requester<OfferWallRequester, RequestCallback>)offerWallRequester).Request();
    }

	/// <summary>
	/// Starts the cached offer wall once and clears the field. It does nothing when no ad is
	/// cached.
	/// </summary>
	public	void	ShowOfferWall()
	{
        if (null != m_offerWallAd) 
        {
            m_offerWallAd.Start();
			m_offerWallAd = null;
			return;
        }
	}
	// Offer Wall
	///////////////////////////////////////////////////////////////////////////////

	///////////////////////////////////////////////////////////////////////////////
	/// Rewarded Video
	///////////////////////////////////////////////////////////////////////////////
    public	void	RequestRewardedVideo()
    {
		// Same cache check as RequestOfferWall.
		if (null != m_rewardedVideoAd)
		{
			ShowVideo();
			return;
		}

        Debug.Log("RequestRewardedVideo");
        //delta of coins ask for our servers information about how many coins should be given to the user for watching the Ad
        VirtualCurrencyRequester vcsRequester = VirtualCurrencyRequester.Create();

        //Setting the paramerers to the RewardedVideoRequester object. We want to verify if the new Ad format is available so we create an object using the RequestCallback
        //interface. We use the VirtualCurrencyRequester the VC request status from our servers
        RewardedVideoRequester.Create().WithVirtualCurrencyRequester(vcsRequester).Request();
    }

	public	void	ShowVideo()
	{
        if (null != m_rewardedVideoAd)
        {
            m_rewardedVideoAd.Start();
            m_rewardedVideoAd = null;
			return;
        }
	}
	// Rewarded Video
	///////////////////////////////////////////////////////////////////////////////

	///////////////////////////////////////////////////////////////////////////////
	/// Virtual Currency Request
	///////////////////////////////////////////////////////////////////////////////
	public void OnCurrencyResponse(VirtualCurrencyResponse response)
	{
		// Builds a SHA-1 digest of the security token, user id, coin delta and transaction id,
		// joined in that order as one string. The coin delta is turned into text by string
		// concatenation. AdsSystem receives the transaction id and the raw digest bytes. The
		// string form in afterShaSID is only logged.
		RMDebug.Log("Delta of coins: " + response.DeltaOfCoins + ". Transaction ID: "
					+ response.LatestTransactionId + ".\nCurreny ID: " + response.CurrencyId + ". Currency Name: " + response.CurrencyName);

		RMDebug.Log("user_id = " + UserData.instance.get_userid());
		RMDebug.Log("amount = " + response.DeltaOfCoins);
		RMDebug.Log("_trans_id_ = " + response.LatestTransactionId);

		string strSID = s_clientSecurityToken + UserData.instance.get_userid() + response.DeltaOfCoins + response.LatestTransactionId;

		SHA1 sha3 = new SHA1CryptoServiceProvider();
		byte[] sidBytes = sha3.ComputeHash(BaseStringUtil.StringToByte(strSID));

		string afterShaSID = BaseStringUtil.ByteToString(sidBytes);
		RMDebug.Log("afterShaSID = " + afterShaSID);

		AdsSystem.Instance.ProcessResponseCalllback(response.LatestTransactionId, sidBytes);
    }

    public void OnCurrencyErrorResponse(VirtualCurrencyErrorResponse vcsError)
    {
        RMDebug.Log(string.Format("Delta of coins request failed.\nError Type: {0}\nError Code: {1}\nError Message: {2}", vcsError.Type, vcsError.Code, vcsError.Message));
        // Null values signal to AdsSystem that the reward lookup failed.
        AdsSystem.Instance.ProcessResponseCalllback(null, null);
    }
	// Virtual Currency Request
	///////////////////////////////////////////////////////////////////////////////

	///////////////////////////////////////////////////////////////////////////////
	/// InterstitialAd
	///////////////////////////////////////////////////////////////////////////////
    public	void	RequestInterstitial()
    {
		if (null != m_interstitialAd)
		{
			ShowInterstitial();
			return;
		}

        InterstitialRequester interstitialRequester = InterstitialRequester.Create();
        // If the requester cannot be created, the method returns after logging. No callback
        // reaches AdsSystem on this path.
        if (null == interstitialRequester)
        {
			RMDebug.LogError("Interstitial requester Create Error!");
            return;
        }

		((Requester<InterstitialRequester, RequestCallback>)interstitialRequester).Request();
    }

	/// <summary>
	/// Same one-shot start-and-clear rule as ShowOfferWall.
	/// </summary>
	public	void	ShowInterstitial()
	{
		if (null != m_interstitialAd)
		{
			m_interstitialAd.Start();
			m_interstitialAd = null;
			return;
		}
	}
	// InterstitialAd
	///////////////////////////////////////////////////////////////////////////////

	///////////////////////////////////////////////////////////////////////////////
	/// FyberCallback
	///////////////////////////////////////////////////////////////////////////////
	void	OnAdStarted(Ad ad)
	{
		RMDebug.Log("FyberPlugin:OnAdStarted : AdFormat = " + ad.AdFormat.ToString());

        switch (ad.AdFormat)
        {
        case AdFormat.OFFER_WALL:
            m_offerWallAd = null;
            break;
        case AdFormat.REWARDED_VIDEO:
            m_rewardedVideoAd = null;
            break;
        case AdFormat.INTERSTITIAL:
            m_interstitialAd = null;
            break;
        }
    }

    /// <summary>
    /// An Error status returns early, so AdsSystem gets no ProcessAdsCallback for it. Every other
    /// status reports success (true), including an aborted video or an unknown format.
    /// </summary>
    void OnAdFinished(AdResult result)
    {
        if (AdStatus.Error == result.Status)
        {
            RMDebug.LogWarning(result.AdFormat.ToString() + " closed with result: " + result.Status + " and message: " + result.Message);
            return;
        }

        switch (result.AdFormat)
        {
        case AdFormat.OFFER_WALL:
            RMDebug.Log("offer wall closed with result: " + result.Status + " and message: " + result.Message);
            break;

        case AdFormat.REWARDED_VIDEO:
            ProcessRewardedVideoFinished(result.Message);
            break;

        case AdFormat.INTERSTITIAL:
            ProcessInterstitialFinished(result.Message);
            break;
        }
		System.GC.Collect();

		AdsSystem.Instance.ProcessAdsCallback(true);
    }

    /// <summary>
    /// Only logs the outcome; no reward is given here. It compares against fixed SDK message
    /// strings, and any other message is ignored. A null message would throw a
    /// NullReferenceException on CompareTo.
    /// </summary>
    void    ProcessRewardedVideoFinished(string finishMessage)
    {
        if (0 == finishMessage.CompareTo("CLOSE_FINISHED"))
        {
			RMDebug.Log("ProcessRewardedVideoFinished : " + finishMessage);
        }
        else if (0 == finishMessage.CompareTo("CLOSE_ABORTED"))
        {
			RMDebug.Log("ProcessRewardedVideoFinished : " + finishMessage);
        }
        else if (0 == finishMessage.CompareTo("ERROR"))
        {
			RMDebug.LogWarning("ProcessRewardedVideoFinished : " + finishMessage);
        }
    }

    /// <summary>
    /// Only logs, matching the SDK's interstitial close reasons in the same way as the
    /// rewarded-video handler.
    /// </summary>
    void    ProcessInterstitialFinished(string finishMessage)
    {
        if (0 == finishMessage.CompareTo("ReasonUserClickedOnAd"))
        {
			RMDebug.Log("ProcessInterstitialFinished : " + finishMessage);
        }
        else if (0 == finishMessage.CompareTo("ReasonUserClosedAd"))
        {
			RMDebug.Log("ProcessInterstitialFinished : " + finishMessage);
        }
        else if (0 == finishMessage.CompareTo("ReasonUnknown"))
        {
			RMDebug.LogWarning("ProcessInterstitialFinished : " + finishMessage);
        }
    }
	// FyberCallback
	///////////////////////////////////////////////////////////////////////////////
}
