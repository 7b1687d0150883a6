using UnityEngine;

/// <summary>
/// The game's one door to the ad network: routes to AdsAdmobScript (kept across scene loads) and
/// takes its _On... callbacks. Each scene brings its own controller; the newest one is instance.
/// </summary>
public class AdsController : MonoBehaviour {

	public static AdsController instance;
	public static bool isLog = false;

	/// <summary>
	/// Raised when a rewarded video has been watched to the end.
	/// </summary>
	public static event System.Action OnRewardedVideoComplete;

	/// <summary>
	/// Raised when an interstitial closes.
	/// </summary>
	public static event System.Action OnInterstitialClosed;

	// Whether a banner is wanted, and which network's banner is on screen.
	public bool isShowBanner = false;
	public bool isShowBannerAdmob = false;
	public bool isShowBannerFAN = false;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Whether a rewarded video is ready to show.
	/// </summary>
	public bool IsLoaded() {
		AdsAdmobScript admob = AdsAdmobScript.instance;
		return admob != null && admob._rewardedAds != null && admob._rewardedAds.IsLoaded();
	}

	public void ShowRewardVideo() {
		if (AdsAdmobScript.instance != null) {
			AdsAdmobScript.instance.ShowRewardedVideo();
		}
	}

	public bool IsInterstitialLoaded() {
		return AdsAdmobScript.instance != null && AdsAdmobScript.instance.isLoadedInterstitial;
	}

	/// <summary>
	/// Shows the loaded interstitial, or starts loading one when none is ready.
	/// </summary>
	public void ShowInterstitial() {
		if (AdsAdmobScript.instance != null) {
			AdsAdmobScript.instance.ShowInterstitial();
		}
	}

	public void LoadInterstitial() {
		if (AdsAdmobScript.instance != null) {
			AdsAdmobScript.instance.LoadInterstitial();
		}
	}

	public void ShowBanner() {
		isShowBanner = true;
		if (AdsAdmobScript.instance != null) {
			AdsAdmobScript.instance.ShowBanner();
		}
	}

	public void HideBanner() {
		isShowBanner = false;
		if (AdsAdmobScript.instance != null) {
			AdsAdmobScript.instance.HideBanner();
		}
	}

	private void Log(string message) {
		if (isLog) {
			Debug.Log("AdsController: " + message);
		}
	}

	public void _OnInterstitialLoaded() {
		Log("interstitial loaded");
	}

	public void _OnInterstitialOpenning() {
		Log("interstitial opening");
	}

	public void _OnInterstitialClosed() {
		Log("interstitial closed");
		if (OnInterstitialClosed != null) {
			OnInterstitialClosed();
		}
	}

	public void _OnInterstitialLeftApplication() {
		Log("interstitial left the application");
	}

	public void _OnBannerLoadFailed() {
		Log("banner failed to load");
	}

	public void _OnRewardedVideoComplete() {
		Log("rewarded video complete");
		if (OnRewardedVideoComplete != null) {
			OnRewardedVideoComplete();
		}
	}

	/// <summary>
	/// A shown video is used up; the next one starts loading at once (AdsAdmobScript's private
	/// LoadRewardedVideo, reached by message).
	/// </summary>
	public void _OnRewardedVideoClosed() {
		Log("rewarded video closed");
		if (AdsAdmobScript.instance != null) {
			AdsAdmobScript.instance.SendMessage("LoadRewardedVideo");
		}
	}
}
