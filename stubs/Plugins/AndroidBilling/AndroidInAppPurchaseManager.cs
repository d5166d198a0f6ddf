// Stand-in for the Android Native plug-in's AndroidInAppPurchaseManager (Google Play billing): a
// store that answers on the next frame and never takes payment. A purchase stays pending until a
// test's own call completes or fails it; nothing else can make it succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each store call queues its answer, and Update runs only the answers queued before it began, so
/// an answer queued by another answer waits a frame. loadStore marks the store connected, and
/// retrieval then copies the test-added catalogue into the inventory. A purchase that passes the
/// connection, catalogue, ownership and single-pending checks is held with no event until
/// CompletePendingPurchase stores it with a numbered order id, or FailPendingPurchase reports the
/// given failure. Engine resets clear the static events.
/// </summary>
public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;

    private readonly AndroidInventory m_Inventory = new AndroidInventory();
    private readonly List<GoogleProductTemplate> m_Catalogue = new List<GoogleProductTemplate>();
    private readonly Queue<Action> m_Answers = new Queue<Action>();
    private GooglePurchaseTemplate m_Pending;
    private bool m_Connected;
    private int m_Orders;

    static AndroidInAppPurchaseManager()
    {
        Engine.Resetting += () =>
        {
            ActionBillingSetupFinished = null;
            ActionRetrieveProducsFinished = null;
            ActionProductPurchased = null;
            ActionProductConsumed = null;
        };
    }

    public AndroidInventory inventory
    {
        get { return m_Inventory; }
    }

    /// <summary>The SKU waiting for the test to complete or fail it, or null.</summary>
    public string pendingPurchase
    {
        get { return m_Pending != null ? m_Pending.SKU : null; }
    }

    public void loadStore()
    {
        Answer(() =>
        {
            m_Connected = true;
            ActionBillingSetupFinished?.Invoke(new BillingResult(BillingResponse.OK, "Setup successful."));
        });
    }

    public void retrieveProducDetails()
    {
        Answer(() =>
        {
            if (!m_Connected)
            {
                ActionRetrieveProducsFinished?.Invoke(new BillingResult(BillingResponse.BillingUnavailable, "Store not loaded."));
                return;
            }
            m_Inventory.products.Clear();
            m_Inventory.products.AddRange(m_Catalogue);
            ActionRetrieveProducsFinished?.Invoke(new BillingResult(BillingResponse.OK, "Products retrieved."));
        });
    }

    public void purchase(string aSku)
    {
        GooglePurchaseTemplate lPurchase = new GooglePurchaseTemplate { SKU = aSku };
        Answer(() =>
        {
            BillingResponse lRefusal = BillingResponse.OK;
            if (!m_Connected)
            {
                lRefusal = BillingResponse.BillingUnavailable;
            }
            else if (m_Catalogue.Find(p => p.SKU == aSku) == null)
            {
                lRefusal = BillingResponse.ItemUnavailable;
            }
            else if (m_Inventory.IsProductPurchased(aSku))
            {
                lRefusal = BillingResponse.ItemAlreadyOwned;
            }
            else if (m_Pending != null)
            {
                lRefusal = BillingResponse.Error;
            }
            if (lRefusal != BillingResponse.OK)
            {
                ActionProductPurchased?.Invoke(new BillingResult(lRefusal, "Purchase refused: " + lRefusal, lPurchase));
                return;
            }
            m_Pending = lPurchase;
        });
    }

    public void consume(string aSku)
    {
        Answer(() =>
        {
            GooglePurchaseTemplate lOwned = m_Inventory.purchases.Find(p => p.SKU == aSku);
            if (lOwned == null)
            {
                ActionProductConsumed?.Invoke(new BillingResult(BillingResponse.ItemNotOwned, "Item not owned.",
                    new GooglePurchaseTemplate { SKU = aSku }));
                return;
            }
            m_Inventory.purchases.Remove(lOwned);
            ActionProductConsumed?.Invoke(new BillingResult(BillingResponse.OK, "Consumed.", lOwned));
        });
    }

    /// <summary>For tests: a product the store lists once products are retrieved.</summary>
    public void AddStoreProduct(GoogleProductTemplate aProduct)
    {
        m_Catalogue.Add(aProduct);
    }

    /// <summary>For tests only: the user pays for the pending purchase; answered on the next frame.</summary>
    public void CompletePendingPurchase()
    {
        GooglePurchaseTemplate lPurchase = TakePending();
        lPurchase.orderId = "TEST-ORDER-" + (++m_Orders);
        Answer(() =>
        {
            m_Inventory.purchases.Add(lPurchase);
            ActionProductPurchased?.Invoke(new BillingResult(BillingResponse.OK, "Purchase successful.", lPurchase));
        });
    }

    /// <summary>For tests: the pending purchase ends unpaid with aResponse (e.g. UserCanceled).</summary>
    public void FailPendingPurchase(BillingResponse aResponse)
    {
        if (aResponse == BillingResponse.OK)
        {
            throw new ArgumentException("A failed purchase needs a failure response.");
        }
        GooglePurchaseTemplate lPurchase = TakePending();
        Answer(() => ActionProductPurchased?.Invoke(new BillingResult(aResponse, "Purchase failed: " + aResponse, lPurchase)));
    }

    private GooglePurchaseTemplate TakePending()
    {
        if (m_Pending == null)
        {
            throw new InvalidOperationException("No purchase is pending.");
        }
        GooglePurchaseTemplate lPurchase = m_Pending;
        m_Pending = null;
        return lPurchase;
    }

    private void Answer(Action aAnswer)
    {
        m_Answers.Enqueue(aAnswer);
    }

    private void Update()
    {
        int lCount = m_Answers.Count;
        for (int i = 0; i < lCount; i++)
        {
            m_Answers.Dequeue()();
        }
    }
}
