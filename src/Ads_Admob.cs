/*
 * Wraps the Google Mobile Ads banner and interstitial for one Unity object. RequestBannerAds
 * builds a bottom medium-rectangle banner, loads it with a child-directed request, and hides it as
 * soon as it loads, so admobPopup_Banner can show it later. admobPopup_InterstitialAd creates and
 * loads the interstitial once, and showInterstitial displays it after loading finishes. If the
 * interstitial fails to load, starts closing or closes, the application quits. OnDestroy destroys
 * both ads.
 */
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;

public class Ads_Admob: MonoBehaviour
{
	private BannerView _bannerView;
	private InterstitialAd _interstitialAd;
	private bool _b_popup = false;

	public string ADMOB_Banner = "ca-app-pub-0000000000000000/0000000000";
	public string ADMOB_Interstitial = "ca-app-pub-0000000000000000/0000000000";

	/// <summary>
	/// _b_show follows the last Show or Hide made through this class; _b_loaded drops to false when
	/// a banner request starts and turns true once a banner reports loaded.
	/// </summary>
	public bool _b_show = false;
	public bool _b_loaded = false;

	public BannerView BannerView {
		get { return _bannerView; }
	}

	void Start ()
	{

	}

	/// <summary>
	/// Runs when the component is destroyed; both close methods skip an ad that was never created.
	/// </summary>
	void OnDestroy() {
		Debug.Log("Ad_OnDestroy!!!!");
		admobClose_Banner();
		admobClose_InterstitialAd();
	}
	
	/// <summary>
	/// The first call only creates a banner at adPos and neither loads nor shows it; later calls
	/// show the banner already held.
	/// </summary>
	public void admobPopup_Banner(AdPosition adPos = AdPosition.Top, string keyword = "") {
		if (_bannerView == null)
		{
			_bannerView = new BannerView(ADMOB_Banner, AdSize.MediumRectangle, adPos);
		} else {
			_b_show = true;
			_bannerView.Show();
		}
	}

	public void RequestBannerAds() {
		_b_loaded = false;
        Debug.Log("ZZZZZZZZZZZZ");
        Debug.Log("RequestBannerAds");
        // Each call builds a fresh banner, and onLoaded_Banner_Hide hides it on load, so it stays
        // hidden until admobPopup_Banner shows it.
        _bannerView = new BannerView(ADMOB_Banner, AdSize.MediumRectangle, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();
		_bannerView.AdLoaded += onLoaded_Banner_Hide;
		_bannerView.LoadAd(request);
	}

	public void admobClose_Banner() {
		if (_bannerView != null)
		{
            Debug.Log("_bannerView~~~~");
			_bannerView.Destroy();
		}
    }

	public void admobHide_Banner() {
		if (_bannerView != null)
		{
			_b_show = false;
			_bannerView.Hide();
		}
	}
	
	/// <summary>
	/// Only the first call creates and loads an interstitial; while the field is set, later calls
	/// do nothing.
	/// </summary>
	public void admobPopup_InterstitialAd(string keyword = "") {
		if (_interstitialAd == null) {
			_interstitialAd = new InterstitialAd(ADMOB_Interstitial);
	        AdRequest request = new AdRequest.Builder()
                    .AddTestDevice("SIMULATOR")
	                .AddTestDevice("YOUR_TEST_DEVICE_ID")
	                .Build();
			_interstitialAd.LoadAd(request);
			_interstitialAd.AdLoaded += onLoad_InterstitialAd;
			// Load failure, closing and closed all go to onClosed_Quit, so the app exits whether
			// the ad is dismissed or never loads.
			_interstitialAd.AdFailedToLoad += onClosed_Quit;
			_interstitialAd.AdClosing += onClosed_Quit;
			_interstitialAd.AdClosed += onClosed_Quit;
		}
	}

    public void admobClose_InterstitialAd()
    {
        if (_interstitialAd != null)
        {
            Debug.Log("_interstitialAd@@@@@@@@@@@@");
            _interstitialAd.Destroy();
        }
            
    }

	public void onLoaded_Banner (object sender, EventArgs args)
	{
		_b_loaded = true;
	}

	public void onLoaded_Banner_Hide (object sender, EventArgs args)
	{
		_b_loaded = true;
        if (_bannerView != null)
        {
            _b_show = false;
            _bannerView.Hide();
        }
    }

	public void onOpen_Banner (object sender, EventArgs args)
	{
		if (_bannerView != null)
		{

		}
	}

	public void onClose_Banner (object sender, EventArgs args)
	{
		if (_bannerView != null)
		{
		}
	}

	public void onLeave_Banner (object sender, EventArgs args)
	{
		if (_bannerView != null)
		{
		}
	}

	public void onLoad_InterstitialAd (object sender, EventArgs args)
	{
		_b_popup = true;
	}

	public void showAds ()
	{
		_b_popup = true;
	}

	public void onClosing_Quit (object sender, EventArgs args)
	{
	}

	public void onClosed_Quit (object sender, EventArgs args)
	{
		Application.Quit();
	}

	// Update is called once per frame
	void Update ()
	{

	}
	public void showInterstitial()
	{
		// Shows the ad only after its load has finished; otherwise it only logs a message.
		if (_interstitialAd.IsLoaded())
		{
			_interstitialAd.Show();
			_b_show = true;
		}
		else
		{
			print("Interstitial is not ready yet.");
		}
	}


}
