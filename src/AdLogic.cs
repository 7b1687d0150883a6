using UnityEngine;

/// <summary>
/// The ad screen's interstitial: ShowVideo shows one and raises onAdComplete(true) when it closes,
/// or onAdComplete(false) at once when none could be shown (ads removed, or none loaded yet, in
/// which case one starts loading). HideAd hides the banner.
/// </summary>
public class AdLogic : MonoBehaviour {

	private static AdLogic _instance;

	/// <summary>
	/// Looked up once in the scene and cached; made on an object of its own if the scene has none.
	/// </summary>
	public static AdLogic Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(AdLogic)) as AdLogic;
			}
			if (_instance == null) {
				_instance = new GameObject("AdLogic").AddComponent<AdLogic>();
			}
			return _instance;
		}
	}

	public static event System.Action<bool> onAdComplete;

	public void ShowVideo() {
		AdsController ads = AdsController.instance;
		if (PlayerPrefs.GetInt("RemoveAds", 0) != 0 || ads == null) {
			Complete(false);
			return;
		}
		if (!ads.IsInterstitialLoaded()) {
			ads.LoadInterstitial();
			Complete(false);
			return;
		}
		AdsController.OnInterstitialClosed -= OnClosed;
		AdsController.OnInterstitialClosed += OnClosed;
		ads.ShowInterstitial();
	}

	public void HideAd() {
		if (AdsController.instance != null) {
			AdsController.instance.HideBanner();
		}
	}

	private void OnClosed() {
		AdsController.OnInterstitialClosed -= OnClosed;
		Complete(true);
	}

	private static void Complete(bool showedAdOnline) {
		if (onAdComplete != null) {
			onAdComplete(showedAdOnline);
		}
	}
}
