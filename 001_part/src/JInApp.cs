using UnityEngine;

/// <summary>
/// Sells the store's items 1 to 10 through the app store's billing service. A paid item goes to
/// Menu.OnCallBackPurchasedItem; an unpaid one grants nothing.
/// </summary>
public class JInApp : MonoBehaviour {

	public static JInApp instance;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Item 1 removes the ads.
	/// </summary>
	public static bool IsNoAds () {
		return PlayerPrefs.GetString ("IsNoAdsPurchased") == "true";
	}

	public void PurchaseItem (int itemNo) {
		Billing.Purchase ("item" + itemNo, OnPurchaseResult);
	}

	public void RestorePurchases () {
		Billing.Restore (OnRestored);
	}

	void OnPurchaseResult (string productId, bool paid) {
		if (paid) {
			OnPurchased (ItemNo (productId));
		} else if (JNotification.instance) {
			JNotification.instance.ToastMessage ("Purchase failed");
		}
	}

	void OnRestored (string productId) {
		int itemNo = ItemNo (productId);
		// Only the one-time items come back: the coin packs (4 to 8) were used when bought.
		if (itemNo <= 3 || itemNo >= 9) {
			OnPurchased (itemNo);
		}
	}

	int ItemNo (string productId) {
		return int.Parse (productId.Substring ("item".Length));
	}

	void OnPurchased (int itemNo) {
		if (itemNo == 1) {
			PlayerPrefs.SetString ("IsNoAdsPurchased", "true");
		}
		if (Menu.instance) {
			Menu.instance.OnCallBackPurchasedItem (itemNo);
		}
	}
}
