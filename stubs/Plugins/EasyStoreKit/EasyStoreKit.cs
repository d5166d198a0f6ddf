// Stand-in for the EasyStoreKit plug-in (iOS StoreKit): a store that never takes payment. A
// purchase stays pending until a test's own call completes, fails or cancels it.
//
// The plug-in's StoreKitProduct and event delegates are declared by the game
// (src/KenPlugin.cs), so this file cannot build in the Plugins project: it is left out of
// it and must be compiled with the game, e.g. <Compile Include="stubs/Plugins/EasyStoreKit/*.cs" />
// in Assembly-CSharp.csproj, when a file that calls EasyStoreKit comes into the build.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EasyStoreKit
{
    private static readonly List<string> s_Identifiers = new List<string>();
    private static readonly List<StoreKitProduct> s_Catalogue = new List<StoreKitProduct>();
    private static readonly List<string> s_Purchased = new List<string>();
    private static string s_Pending;

    public static event ProductsLoadedEventHandler productsLoadedEvent;
    public static event TransactionPurchasedEventHandler transactionPurchasedEvent;
    public static event TransactionFailedEventHandler transactionFailedEvent;
    public static event TransactionRestoredEventHandler transactionRestoredEvent;
    public static event TransactionCancelledEventHandler transactionCancelledEvent;
    public static event RestoreCompletedEventHandler restoreCompletedEvent;
    public static event RestoreFailedEventHandler restoreFailedEvent;

    static EasyStoreKit()
    {
        Engine.Resetting += () =>
        {
            s_Identifiers.Clear();
            s_Catalogue.Clear();
            s_Purchased.Clear();
            s_Pending = null;
            paymentsAllowed = true;
            productsLoadedEvent = null;
            transactionPurchasedEvent = null;
            transactionFailedEvent = null;
            transactionRestoredEvent = null;
            transactionCancelledEvent = null;
            restoreCompletedEvent = null;
            restoreFailedEvent = null;
        };
    }

    /// <summary>For tests: whether the device lets the user pay (CanMakePayments).</summary>
    public static bool paymentsAllowed { get; set; } = true;

    /// <summary>The identifier waiting for the test to complete, fail or cancel it, or null.</summary>
    public static string pendingPurchase
    {
        get { return s_Pending; }
    }

    public static void AssignIdentifiers(string[] aIdentifiers)
    {
        s_Identifiers.Clear();
        if (aIdentifiers != null)
        {
            s_Identifiers.AddRange(aIdentifiers);
        }
    }

    public static bool CanMakePayments()
    {
        return paymentsAllowed;
    }

    /// <summary>Raises productsLoadedEvent with the store's products whose identifiers were assigned.</summary>
    public static void LoadProducts()
    {
        StoreKitProduct[] lProducts = s_Catalogue.FindAll(p => s_Identifiers.Contains(p.identifier)).ToArray();
        productsLoadedEvent?.Invoke(lProducts);
    }

    /// <summary>
    /// Starts a purchase of an assigned identifier the store sells and returns true; it then waits
    /// for the test. Returns false, and raises nothing, for any other identifier.
    /// </summary>
    public static bool BuyProductWithIdentifier(string aIdentifier, int aQuantity)
    {
        if (!s_Identifiers.Contains(aIdentifier) || s_Catalogue.Find(p => p.identifier == aIdentifier) == null)
        {
            return false;
        }
        if (s_Pending != null || aQuantity < 1)
        {
            transactionFailedEvent?.Invoke(aIdentifier, s_Pending != null ? "Another purchase is in progress." : "Invalid quantity.");
            return true;
        }
        s_Pending = aIdentifier;
        return true;
    }

    /// <summary>Raises transactionRestoredEvent for each purchased identifier, then restoreCompletedEvent.</summary>
    public static void RestoreProducts()
    {
        if (!paymentsAllowed)
        {
            restoreFailedEvent?.Invoke("Payments are not allowed.");
            return;
        }
        foreach (string lIdentifier in s_Purchased.ToArray())
        {
            transactionRestoredEvent?.Invoke(lIdentifier);
        }
        restoreCompletedEvent?.Invoke();
    }

    /// <summary>For tests: a product the store sells.</summary>
    public static void AddStoreProduct(StoreKitProduct aProduct)
    {
        s_Catalogue.Add(aProduct);
    }

    /// <summary>For tests only: the user pays for the pending purchase.</summary>
    public static void CompletePendingPurchase()
    {
        string lIdentifier = TakePending();
        if (!s_Purchased.Contains(lIdentifier))
        {
            s_Purchased.Add(lIdentifier);
        }
        transactionPurchasedEvent?.Invoke(lIdentifier);
    }

    /// <summary>For tests: the pending purchase fails unpaid with aErrorMessage.</summary>
    public static void FailPendingPurchase(string aErrorMessage)
    {
        string lIdentifier = TakePending();
        transactionFailedEvent?.Invoke(lIdentifier, aErrorMessage);
    }

    /// <summary>For tests: the user cancels the pending purchase.</summary>
    public static void CancelPendingPurchase()
    {
        string lIdentifier = TakePending();
        transactionCancelledEvent?.Invoke(lIdentifier);
    }

    private static string TakePending()
    {
        if (s_Pending == null)
        {
            throw new InvalidOperationException("No purchase is pending.");
        }
        string lIdentifier = s_Pending;
        s_Pending = null;
        return lIdentifier;
    }
}
