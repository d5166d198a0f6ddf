// Stand-in for the Android Native plug-in's billing data: results, responses, products, purchases
// and the inventory.
using System.Collections.Generic;

public enum BillingResponse
{
    OK = 0,
    UserCanceled = 1,
    BillingUnavailable = 3,
    ItemUnavailable = 4,
    Error = 6,
    ItemAlreadyOwned = 7,
    ItemNotOwned = 8
}

public class BillingResult
{
    public BillingResult(BillingResponse aResponse, string aMessage, GooglePurchaseTemplate aPurchase = null)
    {
        response = aResponse;
        message = aMessage;
        purchase = aPurchase;
    }

    public BillingResponse response { get; private set; }
    public string message { get; private set; }
    public GooglePurchaseTemplate purchase { get; private set; }

    public bool isSuccess
    {
        get { return response == BillingResponse.OK; }
    }
}

/// <summary>A product as the store lists it.</summary>
public class GoogleProductTemplate
{
    public string SKU;
    public string title;
    /// <summary>The price as the store shows it, e.g. "0.99".</summary>
    public string price;
    public string priceCurrencyCode;
}

/// <summary>A purchase of one product.</summary>
public class GooglePurchaseTemplate
{
    public string SKU;
    public string orderId;

    public override string ToString()
    {
        return "GooglePurchase " + SKU + " order " + orderId;
    }
}

/// <summary>The products the store listed and the purchases the user owns.</summary>
public class AndroidInventory
{
    private readonly List<GoogleProductTemplate> m_Products = new List<GoogleProductTemplate>();
    private readonly List<GooglePurchaseTemplate> m_Purchases = new List<GooglePurchaseTemplate>();

    public List<GoogleProductTemplate> products
    {
        get { return m_Products; }
    }

    public List<GooglePurchaseTemplate> purchases
    {
        get { return m_Purchases; }
    }

    /// <summary>The listed product aSku, or null.</summary>
    public GoogleProductTemplate GetProductDetails(string aSku)
    {
        return m_Products.Find(p => p.SKU == aSku);
    }

    public bool IsProductPurchased(string aSku)
    {
        return m_Purchases.Exists(p => p.SKU == aSku);
    }
}
