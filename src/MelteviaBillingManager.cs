/*
 * Static bridge between an Android in-app purchase plugin and an IAP_Manager. init stores the
 * manager, subscribes to the purchase, consume and setup callbacks, and starts loading the store.
 * When billing setup succeeds, product details are requested; when they arrive, the store counts
 * as initialised and the manager's setStore is called. Purchase results go to the manager as
 * success, cancel or failure, while consume results are only logged. init must run before any
 * callback fires, since every purchase handler reads the shared iapManager field.
 */
using UnityEngine;

public class MelteviaBillingManager : MonoBehaviour
{
	private static bool _isInited = false;
	private static bool ListnersAdded = false;

	private static IAP_Manager iapManager;

	public static void init(IAP_Manager iapManagerToUse)
	{
		// Stops the handlers from being subscribed twice; a second init call, even with a
		// different manager, is ignored.
		if (ListnersAdded)
		{
			return;
		}

		iapManager = iapManagerToUse;

		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

		// The handlers are attached first so they are in place when loadStore reports back.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();

		ListnersAdded = true;
	}

	public static void purchase(string SKU)
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);
	}

	public static void consume(string SKU)
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
	}

	/// <summary>
	/// True only after products were retrieved successfully, not merely after init or a successful
	/// connection.
	/// </summary>
	public static bool isInited
	{
		get
		{
			return _isInited;
		}
	}

	private static void OnProcessingPurchasedProduct(BillingResult result)
	{
		GooglePurchaseTemplate purchase = result.purchase;
		GoogleProductTemplate skuInfo = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(purchase.SKU);

		Debug.Log("## PURCHASE " + purchase.ToString());

		iapManager.purchaseSuccess(purchase, skuInfo);
	}

	private static void OnProcessingPurchasedFailedProduct(BillingResult result)
	{
		GooglePurchaseTemplate purchase = result.purchase;
		var skuInfo = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(purchase.SKU);

		// A user cancel is reported separately from every other non-success response.
		if (result.response == BillingResponse.UserCanceled)
		{
			iapManager.purchaseCanceled(purchase, skuInfo);
		}
		else
		{
			iapManager.purchaseFailed(purchase, skuInfo);
		}

	}

	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
	{
		Debug.Log("## PURCHASE " + purchase.ToString());
	}


	private static void OnProductPurchased(BillingResult result)
	{
		if (result.isSuccess)
		{
			OnProcessingPurchasedProduct(result);
		}
		else
		{
			OnProcessingPurchasedFailedProduct(result);
		}

		Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);

	}


	private static void OnProductConsumed(BillingResult result)
	{
		if (result.isSuccess)
		{
			OnProcessingConsumeProduct(result.purchase);
		}

		Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
	}

	private static void OnBillingConnected(BillingResult result)
	{
		// One-shot handler: it unsubscribes itself so that a later setup callback does not request
		// products again.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;



		if (result.isSuccess)
		{

			//Store connection is Successful. Next we loading product and customer’s purchases data
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
		}

		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
	}

	private static void OnRetrieveProductsFinised(BillingResult result)
	{

		// Also unsubscribes itself; on failure _isInited stays false and nothing here requests
		// products again.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

		if (result.isSuccess)
		{
			UpdateStoreData();
			_isInited = true;

			foreach (GoogleProductTemplate p in SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products)
			{
				Debug.Log("Loaded product: " + p.title);
			}
			iapManager.setStore();
		}

		Debug.Log("Products Response: " + result.response.ToString() + " " + result.message);
	}


	private static void UpdateStoreData()
	{
	}

	public static bool userHasProduct(string SKU)
	{
		if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(SKU))
		{
			return true;
		}
		return false;
	}
}
