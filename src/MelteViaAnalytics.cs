/*
 * Static wrapper that forwards custom events, a user attribute and purchase records to the Upsight
 * client. Most calls first initialise the client once, with debug logging. The purchase methods
 * map result strings to an Upsight resolution, and the extension lets any component report an
 * event.
 */
using UnityEngine;
using System.Collections.Generic;

public class MelteViaAnalytics : MonoBehaviour {

	static bool hasInit = false;

	public enum TouchcodeUnlockMode{
		demo,
		card,
		iap,
		/// <summary>
		/// SucceededTouchcodeScan has the same value as card, so GetUnlockModeName returns "card"
		/// for it.
		/// </summary>
		SucceededTouchcodeScan = card
	};
	

	void Start () {
		CheckInit ();
	}


	static string GetUnlockModeName(TouchcodeUnlockMode mode){
		if (mode == TouchcodeUnlockMode.card) {
			return "card";
		} else if (mode == TouchcodeUnlockMode.demo) {
			return "demo";
		} else if (mode == TouchcodeUnlockMode.iap) {
			return "iap";
		}
		// Reached only for values outside the declared members, such as a cast integer, and the
		// caller then passes null as the attribute value.
		return null;
	}


	static void CheckInit()
	{
		if (hasInit) return;

		Upsight.init ();

		Upsight.setLoggerLevel (UpsightLoggerLevel.Debug);
		
		hasInit = true;
	}


	public static void ReportEvent(string event_name)
	{
		CheckInit ();
		Upsight.recordCustomEvent (event_name,null);
	}
	
	public static void ReportEvent(string event_name,Dictionary<string,object> props)
	{
		CheckInit ();

		Upsight.recordCustomEvent (event_name,props);
	}

	public static void SetTouchcodeUserAttribute(TouchcodeUnlockMode unlockMode)
	{
		Upsight.setUserAttributeString ("unlock_method", GetUnlockModeName (unlockMode));
	}

	public static void ReportAndroidPurchaseEvent(string currency,double price,string purchaseData,Dictionary<string,object> properties=null)
	{
		CheckInit ();
		Upsight.setUserAttributeString ("unlock_method", "iap");
		Upsight.recordGooglePlayPurchase (1,currency,price,price,purchaseData,properties);
	}

	public static void ReportApplePurchaseEvent(string currency,double price,string transactionID,string productID,string result)
	{
		CheckInit ();
		Upsight.setUserAttributeString ("unlock_method", "iap");

		UpsightPurchaseResolution resolution;
		if (result == "success") {
			resolution = UpsightPurchaseResolution.Buy;
		} else if (result == "cancel") {
			resolution = UpsightPurchaseResolution.Cancel;
		}else{
			Debug.LogError ("Must provide resolution");
			return;
		}

		Upsight.recordAppleStorePurchase (1,currency,price,transactionID,productID,resolution,null);
	}

	public static void RecordMonetizationEvent (double totalPrice,string currency,string resultString,string product=null)
	{	
		UpsightPurchaseResolution resolution;
		if (resultString == "canceled") {
			resolution = UpsightPurchaseResolution.Cancel;
		}else if (resultString == "failed") {
			resolution = UpsightPurchaseResolution.Fraud;
		}else if (resultString == "succeeded") {
			resolution = UpsightPurchaseResolution.Buy;
		}else{
			resolution = UpsightPurchaseResolution.Cancel;
		}

		Upsight.recordMonetizationEvent (totalPrice, currency, resolution, product, -1, -1, null);
	}
}


public static class MelteViaAnalyticsExtension
{
	public static void ReportEvent(this Component c,string event_name,Dictionary<string,object> props)
	{
		MelteViaAnalytics.ReportEvent(event_name,props);
	}
	
}
