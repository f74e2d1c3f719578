// Stand-in for StoreKitBinding, StoreKitManager, StoreKitProduct and StoreKitTransaction of the
// Prime31 StoreKit (iOS in-app purchase) plug-in. The store is reachable but takes no payment:
// product data lists no product, every purchase fails, there are no saved or restorable
// transactions. Nothing here can report a purchase as successful.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreKitProduct
{
    public string productIdentifier;
    public string price;
}

public class StoreKitTransaction
{
    public string productIdentifier;
}

public class StoreKitBinding
{
    /// <summary>
    /// Payments are allowed on this device; the store still takes none.
    /// </summary>
    public static bool canMakePayments()
    {
        return true;
    }

    /// <summary>
    /// productListReceived follows in the next Update with no product.
    /// </summary>
    public static void requestProductData(string[] productIdentifiers)
    {
        Debug.Log("StoreKitBinding.requestProductData: " + string.Join(", ", productIdentifiers));
        List<StoreKitProduct> products = new List<StoreKitProduct>();
        PluginCallbacks.Post(delegate { StoreKitManager.RaiseProductListReceived(products); });
    }

    /// <summary>
    /// No payment is taken: purchaseFailed follows in the next Update.
    /// </summary>
    public static void purchaseProduct(string productIdentifier, int quantity)
    {
        Debug.Log("StoreKitBinding.purchaseProduct: " + productIdentifier + " x" + quantity + ", no payment taken");
        PluginCallbacks.Post(delegate { StoreKitManager.RaisePurchaseFailed("Cannot connect to the store: no payment was made"); });
    }

    /// <summary>
    /// Nothing was ever bought, so nothing is restored.
    /// </summary>
    public static void restoreCompletedTransactions()
    {
        Debug.Log("StoreKitBinding.restoreCompletedTransactions: no transactions to restore");
    }

    public static List<StoreKitTransaction> getAllSavedTransactions()
    {
        return new List<StoreKitTransaction>();
    }
}

public class StoreKitManager : MonoBehaviour
{
    public static event Action<List<StoreKitProduct>> productListReceived;
    public static event Action<StoreKitTransaction> purchaseSuccessful;
    public static event Action<string> purchaseFailed;
    public static event Action<string> purchaseCancelled;

    internal static void RaiseProductListReceived(List<StoreKitProduct> products)
    {
        if (productListReceived != null)
        {
            productListReceived(products);
        }
    }

    internal static void RaisePurchaseFailed(string error)
    {
        if (purchaseFailed != null)
        {
            purchaseFailed(error);
        }
    }
}
