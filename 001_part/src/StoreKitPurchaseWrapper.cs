/*
 * StoreKit-based purchasing shared by the iOS wrappers, which only supply identifiers and default
 * prices. Each store call is paired with a one-shot event subscription: handlers detach themselves
 * when they fire, so a later request subscribes afresh. Purchases set AnyPurchaseInProcess until
 * StoreKit reports success, failure or cancellation, and those results are mapped back from store
 * identifiers to StoreProducts. Refreshing prices overwrites Prices with the values StoreKit
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class StoreKitPurchaseWrapper : PurchaseWrapper
{
    public StoreKitPurchaseWrapper(MonoBehaviour parent) : base(parent)
    {
    }

    #region implemented abstract members of PurchaseWrapper

    public override bool CanMakePayments
    {
        get
        {
            return StoreKitBinding.canMakePayments();
        }
    }

    public override bool NeedEtceteraNotifications
    {
        get
        {
            return true;
        }
    }

    protected override void ConcreteRestorePurchases()
    {
        EtceteraManager.alertButtonClicked += RestorationButtonClicked;
        EtceteraBinding.showAlertWithTitleMessageAndButtons(Strings.Get(3116), Strings.Get(3117), Strings.Get(27), Strings.Get(58));
    }

    /// <summary>
    /// Button labels are compared as text: label 58 unblocks the interface, label 27 starts
    /// StoreKit restoration, and any other label does nothing.
    /// </summary>
    private void RestorationButtonClicked(string button)
    {
        EtceteraManager.alertButtonClicked -= RestorationButtonClicked;
        if (button == Strings.Get(58))
        {
            myGUI.UnblockInterface();
        }
        else if (button == Strings.Get(27))
        {
            StoreKitBinding.restoreCompletedTransactions();
        }
    }
    
    protected override void RestorePrices()
    {
        StoreKitManager.productListReceived += OnProductsListRecieved;
        StoreKitBinding.requestProductData(ProductIdentifiers.Values.ToArray());
    }
    
    private void OnProductsListRecieved(List<StoreKitProduct> products)
    {
        StoreKitManager.productListReceived -= OnProductsListRecieved;
        foreach (var p in products)
        {
            var product = p;
            // Reverse lookup from store identifier to product; an unknown identifier yields the
            // enum's default value, so its price is stored under that key.
            var storeProduct = ProductIdentifiers.FirstOrDefault(x => x.Value == product.productIdentifier).Key;
            var priceFloat = 0f;
            // An unparsable price string leaves the price at 0.
            float.TryParse(p.price, out priceFloat);
            if (Prices.ContainsKey(storeProduct))
            {
                Prices[storeProduct] = priceFloat;
            }
            else
            {
                Prices.Add(storeProduct, priceFloat);
            }
        }
    }

    public override void PurchaseProduct(StoreProducts product)
    {
        var id = ProductIdentifiers[product];
        
        // Cancellation is handled as failure; both handlers remove all three subscriptions so
        // nothing stays attached after one outcome.
        StoreKitManager.purchaseFailed += OnStoreKitPurchaseFailed;
        StoreKitManager.purchaseCancelled += OnStoreKitPurchaseFailed;
        StoreKitManager.purchaseSuccessful += OnStoreKitPurchaseSucceeded;

        AnyPurchaseInProcess = true;
        
        StoreKitBinding.purchaseProduct(id, 1);
    }

    private void OnStoreKitPurchaseFailed(string something)
    {
        StoreKitManager.purchaseFailed -= OnStoreKitPurchaseFailed;
        StoreKitManager.purchaseCancelled -= OnStoreKitPurchaseFailed;
        StoreKitManager.purchaseSuccessful -= OnStoreKitPurchaseSucceeded;
        
        AnyPurchaseInProcess = false;
        
        RaisePurchaseFailedEvent(something);
    }

    private void OnStoreKitPurchaseSucceeded(StoreKitTransaction transaction)
    {
        StoreKitManager.purchaseFailed -= OnStoreKitPurchaseFailed;
        StoreKitManager.purchaseCancelled -= OnStoreKitPurchaseFailed;
        StoreKitManager.purchaseSuccessful -= OnStoreKitPurchaseSucceeded;

        AnyPurchaseInProcess = false;
        
        // The match ignores case and surrounding whitespace; an unmatched identifier gives the
        // enum's default value.
        var product = ProductIdentifiers.FirstOrDefault(x => x.Value.ToLower().Trim() == transaction.productIdentifier.ToLower().Trim()).Key;
        RaisePurchaseSucceededEvent(product); 
    }

    public override bool CheckProductPurchased(StoreProducts product)
    {
        var id = ProductIdentifiers[product];
        // A product counts as purchased when any saved StoreKit transaction carries its
        // identifier, compared ignoring case and surrounding whitespace.
        return StoreKitBinding.getAllSavedTransactions().Any(x => x.productIdentifier.ToLower().Trim() == id.ToLower().Trim());
    }
    #endregion
}
