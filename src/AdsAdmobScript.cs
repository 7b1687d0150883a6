/*
 * Drives Google Mobile Ads banner, interstitial and rewarded-video objects from a single
 * persistent instance and forwards their lifecycle events to AdsController.instance. Awake keeps
 * the first copy across scene loads, copies the log flag, starts a rewarded-video load and fills
 * in the banner and interstitial ids. Interstitials run a load–show–reload cycle: LoadInterstitial
 * builds a fresh ad, its loaded callback sets isLoadedInterstitial, ShowInterstitial consumes that
 * flag, and closing the ad starts the next load. ShowBanner rebuilds the banner on each call, and
 * its loaded callback uses AdsController flags to decide whether to show or hide it.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdsAdmobScript : MonoBehaviour
{
  string idBanner = "";
  string idInterstitial = "";
  string idRewared = "";

  /// <summary>
  /// Set by the first Awake; later copies destroy themselves, so all ad callbacks reach one object.
  /// </summary>
  public static AdsAdmobScript instance;

  private InterstitialAd interstitialAdView;
  private BannerView bannerAdView;
  [HideInInspector]public RewardBasedVideoAd _rewardedAds;
  private AdRequest request;

  internal bool isLoadedInterstitial;
  private bool isLog;

  void Awake ()
  {
    // A second copy, such as one placed in a reloaded scene, is destroyed before it can create any
    // ads.
    if (instance) {
      DestroyImmediate (gameObject);
    } else {
      DontDestroyOnLoad (gameObject);
      instance = this;

      // Copied once here; later changes to AdsController.isLog do not reach this object.
      isLog = AdsController.isLog;

      idRewared ="ca-app-pub-0000000000000000/1111111111";

      // The rewarded id is set just above, so this load does not wait on the banner and
      // interstitial ids.
      LoadRewardedVideo ();

	    // If either id is empty, both are replaced together by the default pair.
	    if (string.IsNullOrEmpty (idBanner) || string.IsNullOrEmpty (idInterstitial)) {
		    SetId ("ca-app-pub-0000000000000000/2222222222", "ca-app-pub-0000000000000000/3333333333");
	    }
    }

  }
  
  void OnApplicationQuit () {
    if(this.interstitialAdView != null) {
      interstitialAdView.Destroy();
    }


    if(this.bannerAdView != null) {
      bannerAdView.Destroy();
    }
  }

  /// <summary>
  /// Ads already built keep the id they were created with; new ids apply from the next
  /// LoadInterstitial or ShowBanner.
  /// </summary>
  public void SetId (string _banner, string _inters)
  {
    if (isLog) {
      UnityEngine.Debug.Log ("Ads Admob banner: " + _banner + " | inters: " + _inters);
    }
    idBanner = _banner;
    idInterstitial = _inters;
  }

#region Interstitial

  public void LoadInterstitial()
  {
    if (isLog) {
      UnityEngine.Debug.Log ("Ads Admob load inters");
    }
    UnityEngine.Debug.Log(idInterstitial + " ID Inter");

    // Cleared before the old ad is replaced, so ShowInterstitial cannot call Show on an ad whose
    // load callback has not fired yet.
    this.isLoadedInterstitial = false;
    
    if(this.interstitialAdView != null) {
      interstitialAdView.Destroy(); 
    }
    
    // Each load builds a new InterstitialAd with its own handlers, so the destroyed ad's callbacks
    // are not reused.
    interstitialAdView = new InterstitialAd(this.idInterstitial);
    interstitialAdView.OnAdLoaded += new EventHandler<EventArgs>(interstitial_AdLoaded);
    interstitialAdView.OnAdClosed += new EventHandler<EventArgs>(interstitial_AdClosed);
    interstitialAdView.OnAdOpening += new EventHandler<EventArgs>(interstitial_OnAdOpening);
    interstitialAdView.OnAdLeavingApplication += new EventHandler<EventArgs>(interstitial_AdLeaving);
    
    request = new AdRequest.Builder().Build();

    interstitialAdView.LoadAd(request);
  }
  
  //	Show Interstitial
  public void ShowInterstitial()
  {
    if (isLog) {
      UnityEngine.Debug.Log ("Ads Admob show inters");
    }
    UnityEngine.Debug.Log(idInterstitial + " AAAIDINTER");
    
    // With nothing loaded, this call only starts a load and shows nothing; the caller has to ask
    // again after the loaded callback.
    if (this.isLoadedInterstitial){
      interstitialAdView.Show();
      // Cleared at once so a repeated call cannot show the same ad twice.
      this.isLoadedInterstitial = false;
    }else{
      this.LoadInterstitial();
    }
  }

  private void interstitial_OnAdOpening (object sender, EventArgs e)
  {
    AdsController.instance._OnInterstitialOpenning ();
  }

  private void interstitial_AdClosed(object sender, EventArgs e)
  {
    // The next ad starts loading before AdsController is told the ad closed.
    this.LoadInterstitial();
    AdsController.instance._OnInterstitialClosed ();

  }
  
  private void interstitial_AdLoaded(object sender, EventArgs e)
  {
    this.isLoadedInterstitial = true;
    AdsController.instance._OnInterstitialLoaded ();

  }

  private void interstitial_AdLeaving (object sender, EventArgs e)
  {

    AdsController.instance._OnInterstitialLeftApplication ();
    Debug.Log ("TurnedOff_Unity_AdMob");
  }
  #endregion

	#region Banner
	
	public void ShowBanner () {
    if (isLog) {
      UnityEngine.Debug.Log ("Ads Admob show banner");
    }
    UnityEngine.Debug.Log (idBanner + " ID banner");

    if(this.bannerAdView != null) {
      bannerAdView.Destroy();
    }
    
    // The banner is not shown here; showing waits for bannerAdView_OnAdLoaded.
    bannerAdView = new BannerView(idBanner, AdSize.SmartBanner, AdPosition.Bottom);
    request = new  AdRequest.Builder ().Build ();
    UnityEngine.Debug.Log(idBanner + " AAAIDBANNER");

    bannerAdView.OnAdLoaded += new EventHandler<EventArgs>(bannerAdView_OnAdLoaded);
    bannerAdView.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(bannerAdView_OnAdFailedToLoad);
    bannerAdView.OnAdOpening += new EventHandler<EventArgs>(bannerAdView_OnAdOpening);

    bannerAdView.LoadAd(request);
  }
  
  public void HideBanner ()
  {
    if (isLog) {
      UnityEngine.Debug.Log ("Ads Admob hide banner");
    }
    if(this.bannerAdView != null) {
      // The flag is cleared only when a banner exists; calling this before ShowBanner changes
      // nothing.
      AdsController.instance.isShowBannerAdmob = false;
      bannerAdView.Hide();
    }
  }
  #endregion

  private void bannerAdView_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
  {
    // A failed load leaves AdsController believing no AdMob banner is on screen.
    AdsController.instance.isShowBannerAdmob = false;
    AdsController.instance._OnBannerLoadFailed ();
    Debug.Log("BannerLoadFail");
  }
  
  private void bannerAdView_OnAdLoaded(object sender, EventArgs args) {
    // Shown only when AdsController still wants a banner and isShowBannerFAN is false; if
    // isShowBanner is true but isShowBannerFAN is also true, the banner is neither shown nor
    // hidden.
    if (AdsController.instance.isShowBanner) {
      if (!AdsController.instance.isShowBannerFAN) {
        AdsController.instance.isShowBannerAdmob = true;
        bannerAdView.Show ();
      }
      Debug.Log ("BannerLoadSuc");
    } else {
      bannerAdView.Hide ();
      Debug.Log ("BannerLoadFail1");
    }
  }
  
  private void bannerAdView_OnAdOpening(object sender, EventArgs e)
  {
  }

 	private void LoadRewardedVideo()
	{
    if (isLog) {
      UnityEngine.Debug.Log ("Ads Admob load rewarded");
    }
    UnityEngine.Debug.Log(idRewared + " ID rewarded");

	  // RewardBasedVideoAd.Instance is a shared object, so handlers are attached only on the first
	  // call; later calls only issue a new load request.
	  if (this._rewardedAds == null)
	  {
	    this._rewardedAds = RewardBasedVideoAd.Instance;
	    
	    this._rewardedAds.OnAdRewarded += new EventHandler<Reward> (_rewardedAds_OnAdRewarded);
	    this._rewardedAds.OnAdLoaded += new EventHandler<EventArgs>(_rewardedAds_OnAdLoaded);
	    this._rewardedAds.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(_rewardedAds_OnAdFailedToLoad);
	    this._rewardedAds.OnAdClosed += new EventHandler<EventArgs> (_rewardedAds_OnAdClose);
	  }
	  
    this.request = new  AdRequest.Builder ().Build ();
    this._rewardedAds.LoadAd (this.request, this.idRewared);
	}

  private void _rewardedAds_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
  {
    if (isLog) {
      UnityEngine.Debug.Log ("Ads Admob load failed rewarded");
    }
  }
  
  private void _rewardedAds_OnAdLoaded(object sender, EventArgs e)
  {

    if (isLog) {
      UnityEngine.Debug.Log ("Ads Admob loaded rewarded");
    }
  }

  private void _rewardedAds_OnAdRewarded(object sender, Reward e)
  {

    if (isLog) {
      UnityEngine.Debug.Log ("Ads Admob video completed");
    }

    // The reward callback and the close callback are separate events, and AdsController receives
    // both.
    AdsController.instance._OnRewardedVideoComplete ();
  }

  private void _rewardedAds_OnAdClose (object sender, EventArgs e)
  {
    AdsController.instance._OnRewardedVideoClosed ();

  }

	//	PLAY Rewarded
	internal void ShowRewardedVideo(){
    if (isLog) {
      UnityEngine.Debug.Log ("Ads Admob show rewarded");
    }
	  // As with interstitials, a show request with nothing loaded starts a load and shows nothing.
	  if (this._rewardedAds.IsLoaded())
	  {
	    this._rewardedAds.Show();
	  }else{
	    LoadRewardedVideo ();
	  }
	}

}
