/*
 * Wraps the Google Mobile Ads banner, interstitial and rewarded video behind a singleton that is
 * created on first use and kept across scenes. A PlayerPrefs flag stored under
 * Common.ShouldShowAds decides whether ads are set up, and it defaults to 1 when nothing is
 * stored. StartUp copies that flag to Common.AdsEnabled. Initialize copies it to mbShowAds and,
 * when it is on, creates and loads all three ad kinds once. The show methods do nothing until
 * Initialize has run, and they request a new load when an ad is not ready.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class CAdmobHelper : MonoBehaviour
{
	private static CAdmobHelper _Instance;
	static string BannerAdsId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	static string IntestetialAdsId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
	static string RewardedVideoAdsId = "ca-app-pub-XXXXXXXXXXXXXXXX/ZZZZZZZZZZ";
	/// <summary>
	/// Weighted count of interstitial requests, compared with IntestetialFrequency so an
	/// interstitial is shown only every few calls.
	/// </summary>
	private int IntestetialCount = 0;
	static int IntestetialFrequency = 5;
	/// <summary>
	/// Set only in Initialize, so unlike Common.AdsEnabled it does not change when RemoveAds runs.
	/// </summary>
	bool mbShowAds = false;
	bool mbInitialized = false;
	Action<int> mRewardCallback;
	BannerView mBannerView;
	InterstitialAd mInterstitial;
	RewardBasedVideoAd mRewardedVideo;
	AdPosition mAdsPosition = AdPosition.Top;
	AdRequest mBannerAdRequest;
	bool mbAdsHidden = false;
	//======================================================
	public void StartUp ()
	{
        Common.AdsEnabled = PlayerPrefs.GetInt (Common.ShouldShowAds, 1) == 1;
	}
	
	public static CAdmobHelper Instance {
		get {
			if (_Instance == null) {
				GameObject tGo = new GameObject ();
				tGo.name = "CAdmobHelper";
				_Instance = tGo.AddComponent<CAdmobHelper> ();
				DontDestroyOnLoad (tGo);
			}
			return _Instance;
		}
	}
	
	public void Initialize ()
	{
		// Guards against creating the ads and subscribing the reward handler a second time.
		if (mbInitialized)
			return;

		mbShowAds = PlayerPrefs.GetInt (Common.ShouldShowAds, 1) == 1;

		if (mbShowAds) {
			mBannerView = new BannerView (BannerAdsId, AdSize.Banner, mAdsPosition);
			mBannerAdRequest = new AdRequest.Builder ()
				.AddTestDevice ("SIMULATOR")
					.Build ();
			// Load the banner with the request.
			mBannerView.LoadAd (mBannerAdRequest);
			mbAdsHidden = false;

			mInterstitial = new InterstitialAd (IntestetialAdsId);

			AdRequest request = new AdRequest.Builder ()
				.AddTestDevice ("SIMULATOR")
					.Build ();

			mInterstitial.LoadAd (request);

			mRewardedVideo = RewardBasedVideoAd.Instance;

			AdRequest pRequest = new AdRequest.Builder ()
				.AddTestDevice ("SIMULATOR")
					.Build ();
			mRewardedVideo.LoadAd (pRequest, RewardedVideoAdsId);



			// Called when the user should be rewarded for interacting with the ad.
			mRewardedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		}

		mbInitialized = true;
  
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
{
    double amount = args.Amount;
	if (mRewardCallback != null) {
		// The reward amount is truncated to int, so 2.7 becomes 2.
		mRewardCallback((int)amount);
	}
}

	public void ShowInterstitialAds (int weight = 1)
	{
        if (!Common.AdsEnabled)
            return;
        
		if (!mbInitialized)
			return;

		if (mbShowAds && mInterstitial != null) {
			// With a frequency of 5 and a weight of 1, the fifth call shows a loaded ad and resets
			// the count. The count stops growing once it reaches the frequency, so while no ad is
			// loaded each call only requests a load.
			if (IntestetialCount < IntestetialFrequency)
				IntestetialCount += weight;
			if (mInterstitial.IsLoaded () && IntestetialCount >= IntestetialFrequency) {
				mInterstitial.Show ();
				IntestetialCount = 0;
			} else if (!mInterstitial.IsLoaded ()) {
				AdRequest request = new AdRequest.Builder ()
					.AddTestDevice ("SIMULATOR")
						.Build ();
				mInterstitial.LoadAd (request);
			}
		}
	}
	
	public void ShowRewardedAd (Action<int> callback)
	{
		// The callback is stored before the enabled checks, so it is replaced even when no ad is
		// shown.
		mRewardCallback = callback;
        if (!Common.AdsEnabled)
            return;

		if (!mbInitialized)
			return;

		if (mbShowAds && mRewardedVideo != null) {
			if (mRewardedVideo.IsLoaded ()) {
				mRewardedVideo.Show ();
			} else if (!mRewardedVideo.IsLoaded ()) {
				AdRequest pRequest = new AdRequest.Builder ()
					.AddTestDevice ("SIMULATOR")
						.Build ();
				mRewardedVideo.LoadAd (pRequest, RewardedVideoAdsId);
			}
		}
	}
	
	public void RemoveAds (bool pPermanently = false)
	{
		// The flag is written before the initialization check, so a permanent removal is recorded
		// even if ads were never set up.
		if (pPermanently) {
            Common.AdsEnabled = false;
			PlayerPrefs.SetInt (Common.ShouldShowAds, 0);
		}
        
		if (!mbInitialized)
			return;
        
		if (pPermanently) {
			if (mBannerView != null) {
				mBannerView.Destroy ();
				mBannerView = null;
			}
			if (mInterstitial != null) {
				mInterstitial.Destroy ();
				mInterstitial = null;
			}
		} else {
			if (mBannerView != null) {
				// Setting mbAdsHidden lets BannerAdsSetHidden(false) show the banner again later.
				mBannerView.Hide ();
				mbAdsHidden = true;
			}
		}
	}
	
	public void BannerAdsSetHidden (bool hidden)
	{
        if (!Common.AdsEnabled)
            return;
        
		if (!mbInitialized)
			return;
        
		if (mBannerView != null && mbAdsHidden != hidden) {
			mbAdsHidden = hidden;
            
			if (mbAdsHidden) {
				mBannerView.Hide ();
			} else {
				mBannerView.Show ();
			}
		}
	}
	
	public void HandleOnAdLoaded (object sender, EventArgs args)
	{
	}
	
	public void HandleOnAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
	}
}
