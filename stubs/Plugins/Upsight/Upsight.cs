// Stand-in for the Upsight analytics SDK: keeps every call it is sent, in order, so code and tests
// read it back; nothing leaves the device. The SDK's enums (UpsightLoggerLevel,
// UpsightPurchaseResolution) are declared by the game (src/UpsightiOS.cs), so they are
// taken here as System.Enum.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each call only updates this class's own state (isInitialized, loggerLevel, user attributes) and
/// appends a Record whose args are keyed by the names passed to Add in pairs. Property tables are
/// copied, so a caller's later edits don't change a record, and Engine.Resetting empties
/// everything.
/// </summary>
public static class Upsight
{
    /// <summary>One call: its name and arguments by parameter name.</summary>
    public sealed class Record
    {
        public string call;
        public Dictionary<string, object> args = new Dictionary<string, object>();
    }

    private static readonly List<Record> s_Records = new List<Record>();
    private static readonly Dictionary<string, string> s_UserAttributes = new Dictionary<string, string>();

    static Upsight()
    {
        Engine.Resetting += () =>
        {
            s_Records.Clear();
            s_UserAttributes.Clear();
            isInitialized = false;
            loggerLevel = null;
        };
    }

    public static IList<Record> Records
    {
        get { return s_Records.AsReadOnly(); }
    }

    public static bool isInitialized { get; private set; }

    public static Enum loggerLevel { get; private set; }

    /// <summary>The user attribute aKey as last set, or null.</summary>
    public static string GetUserAttributeString(string aKey)
    {
        return s_UserAttributes.TryGetValue(aKey, out string lValue) ? lValue : null;
    }

    public static void init()
    {
        isInitialized = true;
        Add("init");
    }

    public static void setLoggerLevel(Enum aLevel)
    {
        loggerLevel = aLevel;
        Add("setLoggerLevel", "level", aLevel);
    }

    public static void recordCustomEvent(string aEventName, Dictionary<string, object> aProperties)
    {
        Add("recordCustomEvent", "eventName", aEventName, "properties", Copy(aProperties));
    }

    public static void setUserAttributeString(string aKey, string aValue)
    {
        s_UserAttributes[aKey] = aValue;
        Add("setUserAttributeString", "key", aKey, "value", aValue);
    }

    public static void recordGooglePlayPurchase(int aQuantity, string aCurrency, double aPrice, double aTotalPrice,
        string aPurchaseData, Dictionary<string, object> aProperties)
    {
        Add("recordGooglePlayPurchase", "quantity", aQuantity, "currency", aCurrency, "price", aPrice,
            "totalPrice", aTotalPrice, "purchaseData", aPurchaseData, "properties", Copy(aProperties));
    }

    public static void recordAppleStorePurchase(int aQuantity, string aCurrency, double aPrice, string aTransactionId,
        string aProductId, Enum aResolution, Dictionary<string, object> aProperties)
    {
        Add("recordAppleStorePurchase", "quantity", aQuantity, "currency", aCurrency, "price", aPrice,
            "transactionId", aTransactionId, "productId", aProductId, "resolution", aResolution,
            "properties", Copy(aProperties));
    }

    public static void recordMonetizationEvent(double aTotalPrice, string aCurrency, Enum aResolution, string aProduct,
        double aPrice, int aQuantity, Dictionary<string, object> aProperties)
    {
        Add("recordMonetizationEvent", "totalPrice", aTotalPrice, "currency", aCurrency, "resolution", aResolution,
            "product", aProduct, "price", aPrice, "quantity", aQuantity, "properties", Copy(aProperties));
    }

    private static Dictionary<string, object> Copy(Dictionary<string, object> aProperties)
    {
        return aProperties == null ? null : new Dictionary<string, object>(aProperties);
    }

    private static void Add(string aCall, params object[] aArgs)
    {
        Record lRecord = new Record { call = aCall };
        for (int i = 0; i + 1 < aArgs.Length; i += 2)
        {
            lRecord.args[(string)aArgs[i]] = aArgs[i + 1];
        }
        s_Records.Add(lRecord);
    }
}
