// Stand-in for StoreKitBinding, StoreKitManager, StoreKitProduct and StoreKitTransaction of the
// Prime31 StoreKit (iOS in-app purchase) plug-in. The store is reachable but takes no payment:
// product data comes from the store's price list (ProductPrices), every purchase fails, there
// are no saved or restorable transactions. Nothing here can report a purchase as successful.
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
    /// The store's products: identifier to price text ("4.99"), filled by the host. An identifier
    /// that is not listed is not sold, and product data leaves it out, as the store does.
    /// </summary>
    public static readonly Dictionary<string, string> ProductPrices = new Dictionary<string, string>();

    /// <summary>
    /// Payments are allowed on this device; the store still takes none.
    /// </summary>
    public static bool canMakePayments()
    {
        return true;
    }

    /// <summary>
    /// productListReceived follows in the next Update with the listed products among those
    /// asked for.
    /// </summary>
    public static void requestProductData(string[] productIdentifiers)
    {
        Debug.Log("StoreKitBinding.requestProductData: " + string.Join(", ", productIdentifiers));
        List<StoreKitProduct> products = new List<StoreKitProduct>();
        foreach (string identifier in productIdentifiers)
        {
            string price;
            if (ProductPrices.TryGetValue(identifier, out price))
            {
                StoreKitProduct product = new StoreKitProduct();
                product.productIdentifier = identifier;
                product.price = price;
                products.Add(product);
            }
        }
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
