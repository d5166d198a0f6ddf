using UnityEngine;

public class IAP_Manager : MonoBehaviour {
	public GameObject storeButton;
	public GameObject buyContentButton;
	public GameObject menuManager;
	public string productID;

	void Awake() {
		MelteviaBillingManager.init(this);
	}

	public void setStore() {
		bool isTheContentPackBought = MelteviaBillingManager.userHasProduct(productID);

		Debug.Log(">>>>>> SET STORE <<<<<<<<<<<");
		Debug.Log("[IAP] hasContentPack: " + isTheContentPackBought );
		//since we don't want people to buy it even once we hide the button to see if they have the content pack (not relevant?)
		if(isTheContentPackBought) {
			disableBuyContent();
		}
	}

	public void purchaseSuccess(GooglePurchaseTemplate purchase, GoogleProductTemplate product) {
		    try {
				// Removes the currency code text before parsing; a price with other symbols or
				// grouping throws FormatException and only skips the analytics record.
				double priceDouble = double.Parse(product.price.Replace(product.priceCurrencyCode, string.Empty));
				
				// Log the purchase through the Analytics service object
				MelteViaAnalytics.RecordMonetizationEvent(priceDouble, product.priceCurrencyCode, "succeeded", product.SKU);
				
		    } catch (System.FormatException) {
		        Debug.Log("Format exception: " + product.price);
		    }

		//the unlockIAP would be executed as the smae way by the TouchCode (see on BUY_CONTENT game object)
		menuManager.SendMessage("contentPackPurchaseSuccesful");

		refreshStoreBtn();
	}

	public void purchaseCanceled(GooglePurchaseTemplate purchase, GoogleProductTemplate product) {
		try {
			// Log the purchase through the Analytics service object
			MelteViaAnalytics.RecordMonetizationEvent(double.Parse(product.price), product.priceCurrencyCode, "canceled", product.SKU);
				
		} catch (System.FormatException) {
			Debug.Log("Format exception: " + product.price);
		}

		menuManager.SendMessage("contentPackPurchaseFailed");

		refreshStoreBtn();
	}

	public void purchaseFailed(GooglePurchaseTemplate purchase, GoogleProductTemplate product) {
		try {
			// Log the purchase through the Analytics service object
			MelteViaAnalytics.RecordMonetizationEvent(double.Parse(product.price), product.priceCurrencyCode, "failed", product.SKU);
				
		} catch (System.FormatException) {
			Debug.Log("Format exception: " + product.price);
		}

		menuManager.SendMessage("contentPackPurchaseFailed");

		refreshStoreBtn();
	}

	/// <summary>
	/// Driven by the saved purchase flag, not by the billing result just received.
	/// </summary>
	void refreshStoreBtn() {
		if(SaveController.instance.iapPurchased) {
			Debug.Log("[IAP_Manager] Disabling buybtn");
			buyContentButton.SendMessage("disableFull");
		}else{
			Debug.Log("[IAP_Manager] Enabling buybtn");
			buyContentButton.SendMessage("enableFull");
		}

		buyContentButton.SendMessage("ReportStatus");
	}

	public void BuyContentPack() {
		Debug.Log(">>>>>>>>>>>>>>>>> IAP_MANAGER called BuyContentPack");
		MelteviaBillingManager.purchase(productID);
	}

	/* called from MelteviaBillingManager (see on IAP_master game object)
	 * 
	*/
	//_true, hide the buy content button
	public void disableBuyContent() {
		Debug.Log("[IAP] disableBuyContent");
		menuManager.SendMessage("unlockIap");
	}

}
