/*
 * A tab that starts the "removeads" purchase and, once it succeeds, saves a flag and replaces
 * itself with the rockets panel. It handles the success event only while the tab is enabled,
 * because it subscribes on enable and unsubscribes on disable.
 */
using UnityEngine;

public class GetPremiumTab : MonoBehaviour
{
    public GameObject _panelRockets;

    public void CloseTab()
    {
		SoundEffectPlayer.Instance.PlayWithCooldown(0.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
		gameObject.SetActive(false);
    }

    private void OnEnable() 
    {
        IAPController.BuySuccessPackage += IAPController_BuySuccessPackage;
    }

    private void OnDisable() 
    {
        IAPController.BuySuccessPackage -= IAPController_BuySuccessPackage;
    }

    public void BuyIAP()
    {
        SoundEffectPlayer.Instance.PlayWithCooldown(0.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
        IAPController._instance.BuyProductID("removeads");
    }

	/// <summary>
	/// This runs only on a BuySuccessPackage event, so a cancelled or failed purchase leaves
	/// RemoveAds unchanged and keeps the tab open.
	/// </summary>
	private void IAPController_BuySuccessPackage()
	{
		PlayerPrefs.SetInt("RemoveAds", 1);
	    _panelRockets.SetActive(true);
        gameObject.SetActive(false);
	}
}
