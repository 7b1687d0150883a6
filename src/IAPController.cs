using UnityEngine;

/// <summary>
/// In-app purchases through the store (Billing.Store). BuySuccessPackage is raised only when the
/// store answers that the product was paid for; any other answer changes nothing.
/// </summary>
public class IAPController : MonoBehaviour {

	public static IAPController _instance;

	public static event System.Action BuySuccessPackage;

	void Awake() {
		_instance = this;
	}

	public void BuyProductID(string productId) {
		Debug.Log("IAP: buy " + productId);
		Billing.Store.Buy(productId, (bool paid) => {
			if (!paid) {
				Debug.Log("IAP: " + productId + " not paid");
				return;
			}
			Debug.Log("IAP: " + productId + " paid");
			if (BuySuccessPackage != null) {
				BuySuccessPackage();
			}
		});
	}
}
