/*
 * Drives an in-app purchase test screen with immediate-mode GUI. Start subscribes to
 * EasyStoreKit's events and sends the product identifiers. Each button then starts an asynchronous
 * store request and switches guiState to Loading. The matching event handler later fills in
 * products or message and returns to MainUI. guiState, products, message and restoredIdentifiers
 * are shared between the OnGUI buttons and those handlers.
 */
using System;
using UnityEngine;

[Serializable]
public class JSSceneManager : MonoBehaviour
{
    public string[] productIdentifiers;

    private GUIState guiState;

    private StoreKitProduct[] products;

    private string message;

    private string restoredIdentifiers;

    public JSSceneManager()
    {
        // Starts on the button screen; Loading is entered only when a request is made.
        guiState = GUIState.MainUI;
    }

    public virtual void Start()
    {
        // Handlers are attached before identifiers are assigned, so they are in place before any
        // request is made.
        ConfigureStoreKitEvents();
        EasyStoreKit.AssignIdentifiers(productIdentifiers);
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        GUI.skin.button.wordWrap = true;
        GUI.skin.label.wordWrap = true;

        switch (guiState)
        {
            case GUIState.Loading:
                ShowLoadingUI();
                break;
            case GUIState.MainUI:
                ShowMainUI();
                break;
        }
    }

    private void ShowLoadingUI()
    {
        GUI.Label(new Rect((Screen.width - 200) * 0.5f, Screen.height * 0.5f, 200, Screen.height * 0.2f),
                  "Please Wait...");
    }

    private void ShowMainUI()
    {
        // Layout rows are h pixels tall, and rows after the first are drawn at y = i*h + padding:
        // the message label at 110, Restore at 210, and products from 310, then 410 and so on.
        int h = 100;
        int padding = 10;

        if (GUI.Button(new Rect(0, 0, Screen.width * 0.5f, h), "Reassign identifiers"))
            EasyStoreKit.AssignIdentifiers(productIdentifiers);
        if (GUI.Button(new Rect(Screen.width * 0.5f, 0, Screen.width * 0.5f, h), "Load Products"))
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (EasyStoreKit.CanMakePayments())
                {
                    // Clearing products hides Restore and the product list until ProductsLoaded
                    // supplies a new array.
                    products = null;
                    guiState = GUIState.Loading;

                    message = string.Empty;

                    EasyStoreKit.LoadProducts();
                }
                else
                    message = "Application is not allowed to make payments!";
            }
            else
                message = "No internet connection available!";
        }

        GUI.Label(new Rect(0, h + padding, Screen.width, h), message);

        if (products != null)
        {
            if (GUI.Button(new Rect(0, 2 * h + padding, Screen.width, h), "Restore Purchases"))
            {
                // TransactionRestored appends to this string, so it must start empty for each
                // restore.
                restoredIdentifiers = string.Empty;

                message = string.Empty;

                guiState = GUIState.Loading;

                EasyStoreKit.RestoreProducts();
            }

            int i = 3;
            foreach (StoreKitProduct product in products)
            {
                if (GUI.Button(new Rect(0, i * h + padding, Screen.width, h), product.ToString()))
                {
                    message = string.Empty;

                    // request transaction
                    guiState = GUIState.Loading;

                    // A false return means no request was sent, so the screen goes straight back
                    // to MainUI with the message instead of waiting for an event.
                    if (!EasyStoreKit.BuyProductWithIdentifier(product.identifier, 1))
                    {
                        message = "Invalid product identifier: " + product.identifier;
                        guiState = GUIState.MainUI;
                    }
                }
                i++;
            }
        }
    }

    // StoreKit Events

    private void ConfigureStoreKitEvents()
    {
        EasyStoreKit.productsLoadedEvent += ProductsLoaded;

        EasyStoreKit.transactionPurchasedEvent += TransactionPurchased;
        EasyStoreKit.transactionFailedEvent += TransactionFailed;
        EasyStoreKit.transactionRestoredEvent += TransactionRestored;
        EasyStoreKit.transactionCancelledEvent += TransactionCancelled;

        EasyStoreKit.restoreCompletedEvent += RestoreCompleted;
        EasyStoreKit.restoreFailedEvent += RestoreFailed;
    }

    public virtual void ProductsLoaded(StoreKitProduct[] products)
    {
        this.products = products;
        guiState = GUIState.MainUI;
    }

    public virtual void TransactionPurchased(string productIdentifier)
    {
        message = "Successfully purchased: " + productIdentifier;
        guiState = GUIState.MainUI;
    }

    public virtual void TransactionFailed(string productIdentifier, string errorMessage)
    {
        message = "Transaction failed for : " + productIdentifier + " :" + errorMessage;
        guiState = GUIState.MainUI;
    }

    public virtual void TransactionRestored(string productIdentifier)
    {
        // Each restored identifier is appended with a trailing space, so a then b gives "a b ".
        // guiState stays Loading until RestoreCompleted or RestoreFailed arrives.
        restoredIdentifiers += productIdentifier + " ";
    }

    public virtual void TransactionCancelled(string productIdentifier)
    {
        // A cancel only leaves Loading; message stays empty because the buy button cleared it.
        guiState = GUIState.MainUI;
    }

    public virtual void RestoreCompleted()
    {
        guiState = GUIState.MainUI;
        message = "Restored " + restoredIdentifiers;
    }

    public virtual void RestoreFailed(string errorMessage)
    {
        guiState = GUIState.MainUI;
        message = "Restore failed: " + errorMessage;
    }
    
    /// Void Main 
    public virtual void Main()
    {
    }
}
