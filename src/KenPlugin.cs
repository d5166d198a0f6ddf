using UnityEngine;

/// StoreKitProduct structure defines a 
/// product that is available for purchase.
[System.Serializable]
public class StoreKitProduct 
{
    /// Title of the product.
    public string title;
    
    /// Description of the product.
    public string description;
    
    /// Product identifier.
    public string identifier;
    
    /// Region's locale identifier.
    public string localeIdentifier;
    
    /// Product price in current region.
    public string localPrice;
}

/// Notifies wheither product information has been loaded.
public delegate void ProductsLoadedEventHandler ( StoreKitProduct[] products );

/// Notifies if a transaction has successfully completed.
public delegate void TransactionPurchasedEventHandler ( string productIdentifier );

/// Notifies if a transaction has failed.
public delegate void TransactionFailedEventHandler ( string productIdentifier, string errorMessage );

/// Notifies if a transaction has been cancelled.
public delegate void TransactionCancelledEventHandler ( string productIdentifier );

/// Notifies if a transaction has been restored.
public delegate void TransactionRestoredEventHandler ( string productIdentifier );

/// Notifies about the result of restore transactions process.
public delegate void RestoreCompletedEventHandler ();

/// Notifies if the process of restore transactions has fail.
public delegate void RestoreFailedEventHandler ( string errorMessage );
