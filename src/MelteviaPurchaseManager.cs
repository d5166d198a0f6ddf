/*
 * Connects the store plugin's purchase flow to the menu. Start subscribes seven handlers to
 * EasyStoreKit events, gives the plugin productIdentifiers and asks it to load products.
 * ProductsLoaded caches the returned array, and getProduct searches it so the purchase, failure
 * and cancel handlers can send the product's localPrice to analytics. Each handler then tells
 * MenuManager what happened and calls refreshStoreBtn, which enables or disables buyContentButton
 * from SaveController.instance.iapPurchased. Restores collect their identifiers in
 * restoredIdentifiers until RestoreCompleted logs them and returns to the menu the same way a
 * successful purchase does.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;
[Serializable]
public class MelteviaPurchaseManager : MonoBehaviour
{
    public MenuManager menuManager;

    public string[] productIdentifiers;

    public MenuButton buyContentButton;

    /// <summary>
    /// Filled by ProductsLoaded and read by getProduct, so price lookups depend on products having
    /// loaded first.
    /// </summary>
    private StoreKitProduct[] products;

    private string message;

    private string restoredIdentifiers;

    /// <summary>
    /// Finds the object named MenuManager by name in Awake, before Start subscribes to any store
    /// events that would use it.
    /// </summary>
    public virtual void Awake()
    {
        this.menuManager = (MenuManager)GameObject.Find("MenuManager").GetComponent(typeof(MenuManager));
    }

    public virtual void Start()
    {
        EasyStoreKit.productsLoadedEvent += this.ProductsLoaded;
        EasyStoreKit.transactionPurchasedEvent += this.TransactionPurchased;
        EasyStoreKit.transactionFailedEvent += this.TransactionFailed;
        EasyStoreKit.transactionRestoredEvent += this.TransactionRestored;
        EasyStoreKit.transactionCancelledEvent += this.TransactionCancelled;
        EasyStoreKit.restoreCompletedEvent += this.RestoreCompleted;
        EasyStoreKit.restoreFailedEvent += this.RestoreFailed;
        // Identifiers are assigned before LoadProducts is called, and the loaded list comes back
        // through ProductsLoaded.
        EasyStoreKit.AssignIdentifiers(this.productIdentifiers);
        EasyStoreKit.LoadProducts();
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Keeps the array for getProduct and logs each entry with a zero-based index, so the first
    /// line reads "product 0 id : " followed by the first identifier.
    /// </summary>
    public virtual void ProductsLoaded(StoreKitProduct[] products)
    {
        this.products = products;
        Debug.Log("*******Products loaded***********");
        int num = 0;
        StoreKitProduct[] array = products;
        int i = 0;
        int num2 = ((System.Array)array).Length;
        while (i < num2)
        {
            Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("product ", (object)num), " id : "), array[i].identifier));
            num++;
            i++;
        }
        Debug.Log("*******Products loaded complete ***********");
    }

    public virtual void TransactionPurchased(string productIdentifier)
    {
        this.message = RuntimeServices.op_Addition("Successfully purchased: ", productIdentifier);
        // The price is the cached product's localPrice string parsed as a double, looked up by the
        // purchased identifier.
        MelteViaAnalytics.RecordMonetizationEvent(double.Parse(this.getProduct(productIdentifier).localPrice), "currency", "succeeded", productIdentifier);
        Debug.Log(RuntimeServices.op_Addition("Store kit msg ", this.message));
        // MenuManager unlocks the content and swaps screens first, then the store's back button is
        // pressed in code through its onClick.
        this.menuManager.contentPackPurchaseSuccesful();
        ((Button)GameObject.Find("StoreBackBtnBtn").GetComponent(typeof(Button))).onClick.Invoke();
        this.refreshStoreBtn();
    }

    public virtual void TransactionFailed(string productIdentifier, string errorMessage)
    {
        this.message = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Transaction failed for : ", productIdentifier), " :"), errorMessage);
        MelteViaAnalytics.RecordMonetizationEvent(double.Parse(this.getProduct(productIdentifier).localPrice), "currency", "failed", productIdentifier);
        Debug.Log(RuntimeServices.op_Addition("Store kit msg ", this.message));
        this.menuManager.contentPackPurchaseFailed();
        this.refreshStoreBtn();
    }

    public virtual void TransactionRestored(string productIdentifier)
    {
        // Each restored identifier is appended with a trailing space, so restoring A and then B
        // gives "A B " for RestoreCompleted to log.
        this.restoredIdentifiers = RuntimeServices.op_Addition(this.restoredIdentifiers, RuntimeServices.op_Addition(productIdentifier, " "));
        this.menuManager.restorePurchase(productIdentifier);
        this.refreshStoreBtn();
    }

    public virtual void TransactionCancelled(string productIdentifier)
    {
        // A cancel is reported to analytics with status "canceled" and handled in the menu like a
        // failure, without setting message.
        MelteViaAnalytics.RecordMonetizationEvent(double.Parse(this.getProduct(productIdentifier).localPrice), "currency", "canceled", productIdentifier);
        this.menuManager.contentPackPurchaseFailed();
        this.refreshStoreBtn();
    }

    /// <summary>
    /// Linear search by identifier that returns the first match, or default(StoreKitProduct) when
    /// nothing matches.
    /// </summary>
    public virtual StoreKitProduct getProduct(string productIdentifier)
    {
        StoreKitProduct result = default(StoreKitProduct);
        int i;
        for (i = 0; i < ((System.Array)this.products).Length; i++)
        {
            bool flag = this.products[i].identifier == productIdentifier;
            if (!flag) continue;
            return this.products[i];
        }
        return result;
    }

    public virtual void refreshStoreBtn()
    {
        // Reads the static SaveController.instance; the disableFull and enableFull messages go by
        // name to the button's GameObject.
        bool iapPurchased = SaveController.instance.iapPurchased;
        if (iapPurchased) ((UnityEngine.Component)this.buyContentButton).SendMessage("disableFull");
        else ((UnityEngine.Component)this.buyContentButton).SendMessage("enableFull");
    }

    public virtual void RestoreCompleted()
    {
        this.message = RuntimeServices.op_Addition("Restored ", this.restoredIdentifiers);
        Debug.Log(RuntimeServices.op_Addition("Store kit msg ", this.message));
        // A finished restore unlocks and leaves the store exactly like a successful purchase.
        this.menuManager.contentPackPurchaseSuccesful();
        ((Button)GameObject.Find("StoreBackBtnBtn").GetComponent(typeof(Button))).onClick.Invoke();
        this.refreshStoreBtn();
    }

    public virtual void RestoreFailed(string errorMessage)
    {
        // A failed restore is only logged, and the store button is refreshed; MenuManager is not
        // told.
        this.message = RuntimeServices.op_Addition("Restore failed: ", errorMessage);
        Debug.Log(RuntimeServices.op_Addition("Store kit msg ", this.message));
        this.refreshStoreBtn();
    }
}
