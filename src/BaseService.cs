using UnityEngine;

/// <summary>
/// Starts and shows the ads through AdsController, unless ads were removed (PlayerPrefs RemoveAds).
/// _instance is set in Awake, so this object must wake before GameLogic, whose Awake calls
/// ShowCrossAds.
/// </summary>
public class BaseService : MonoBehaviour {

	public static BaseService _instance;

	/// <summary>
	/// Store page that RateMe opens (a placeholder address).
	/// </summary>
	public static string rateUrl = "https://play.google.com/store/apps/details?id=com.example.game";

	/// <summary>
	/// Least time in seconds between two interstitials that do not ignore the timer.
	/// </summary>
	public float adInterval = 60f;

	private float _lastAdTime;

	void Awake() {
		_instance = this;
		_lastAdTime = Time.time;
	}

	private static bool AdsRemoved() {
		return PlayerPrefs.GetInt("RemoveAds", 0) != 0;
	}

	/// <summary>
	/// Starts the ads at launch: the banner is shown and the first interstitial starts loading.
	/// </summary>
	public void ShowCrossAds() {
		if (AdsRemoved() || AdsController.instance == null)
			return;
		AdsController.instance.ShowBanner();
		AdsController.instance.LoadInterstitial();
	}

	/// <summary>
	/// Shows an interstitial on a failed level or a level change, at most once per adInterval
	/// unless ignoreTimer is set. When none is loaded yet, one starts loading instead.
	/// </summary>
	public void ShowAds(bool ignoreTimer, bool rocketFail, bool isLevelChange) {
		if (AdsRemoved() || AdsController.instance == null)
			return;
		if (!rocketFail && !isLevelChange && !ignoreTimer)
			return;
		if (!ignoreTimer && Time.time - _lastAdTime < adInterval)
			return;

		if (AdsController.instance.IsInterstitialLoaded()) {
			_lastAdTime = Time.time;
		}
		AdsController.instance.ShowInterstitial();
	}

	public static void RateMe() {
		Application.OpenURL(rateUrl);
	}
}
