// Stand-in for AmazonIAP, AmazonIAPManager, AmazonItem and AmazonReceipt of the Prime31 Amazon
// In-App Purchasing plug-in. The store is reachable but takes no payment: item data reports
// every SKU unavailable, every purchase fails. Nothing here can report a purchase
// as successful.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AmazonItem
{
    public string sku;
    public string price;
}

public class AmazonReceipt
{
    public string sku;
}

public class AmazonIAP
{
    /// <summary>
    /// itemDataRequestFinishedEvent follows in the next Update: every SKU unavailable, no item.
    /// </summary>
    public static void initiateItemDataRequest(string[] items)
    {
        Debug.Log("AmazonIAP.initiateItemDataRequest: " + string.Join(", ", items));
        List<string> unavailableSkus = new List<string>(items);
        List<AmazonItem> availableItems = new List<AmazonItem>();
        PluginCallbacks.Post(delegate { AmazonIAPManager.RaiseItemDataRequestFinished(unavailableSkus, availableItems); });
    }

    /// <summary>
    /// No payment is taken: purchaseFailedEvent follows in the next Update.
    /// </summary>
    public static void initiatePurchaseRequest(string sku)
    {
        Debug.Log("AmazonIAP.initiatePurchaseRequest: " + sku + ", no payment taken");
        PluginCallbacks.Post(delegate { AmazonIAPManager.RaisePurchaseFailed("FAILED"); });
    }
}

public class AmazonIAPManager : MonoBehaviour
{
    public static event Action itemDataRequestFailedEvent;
    public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<AmazonReceipt> purchaseSuccessfulEvent;

    internal static void RaiseItemDataRequestFinished(List<string> unavailableSkus, List<AmazonItem> availableItems)
    {
        if (itemDataRequestFinishedEvent != null)
        {
            itemDataRequestFinishedEvent(unavailableSkus, availableItems);
        }
    }

    internal static void RaisePurchaseFailed(string reason)
    {
        if (purchaseFailedEvent != null)
        {
            purchaseFailedEvent(reason);
        }
    }
}
