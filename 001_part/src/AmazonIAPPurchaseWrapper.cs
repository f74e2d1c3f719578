/*
 * Runs in-app purchases through the AmazonIAP plugin and its AmazonIAPManager events, mapping each
 * StoreProducts value to a store SKU string. SetIdentifiers fills that map and at once asks the
 * store for item data on every SKU, and CanMakePayments stays false until the success callback
 * arrives. A purchase sets AnyPurchaseInProcess and subscribes one pair of result handlers.
 * Whichever handler fires clears the flag, removes both handlers and raises the base class's
 * failed or succeeded event.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AmazonIAPPurchaseWrapper : PurchaseWrapper
{
    /// <summary>
    /// Starts false and becomes true only once an item data request succeeds; a failed request sets
    /// it back to false.
    /// </summary>
    bool _canMakePayments;

    public override bool CanMakePayments
    {
        get { return _canMakePayments; }
    }

    public override bool NeedEtceteraNotifications
    {
        get { return true; }
    }

    public AmazonIAPPurchaseWrapper(MonoBehaviour parent)
        : base(parent)
    {
    }

    protected override void RestorePrices()
    {
        RestorePricesOverService();
    }

    protected override void SetIdentifiers()
    {
        ProductIdentifiers.Add(StoreProducts.Donate0, "totaldefense3d_donate1");
        ProductIdentifiers.Add(StoreProducts.Donate1, "totaldefense3d_donate2");
        ProductIdentifiers.Add(StoreProducts.Donate2, "totaldefense3d_donate3");
        ProductIdentifiers.Add(StoreProducts.AllPlanets, "totaldefense3d_unlock_all_planets");
        ProductIdentifiers.Add(StoreProducts.RedPlanet, "totaldefense3d_unlock_planet_red");
        ProductIdentifiers.Add(StoreProducts.BrownPlanet, "totaldefense3d_unlock_planet_brown");
        ProductIdentifiers.Add(StoreProducts.BlackPlanet, "totaldefense3d_unlock_planet_black");
        ProductIdentifiers.Add(StoreProducts.GateRestoration, "totaldefense3d_reload_base_hp");
        // The handlers are attached before the request is started, so a quick reply still finds
        // them subscribed.
        AmazonIAPManager.itemDataRequestFailedEvent += OnItemDataRequestFailed;
        AmazonIAPManager.itemDataRequestFinishedEvent += OnItemDataRequestSucceeded;
        AmazonIAP.initiateItemDataRequest(ProductIdentifiers.Values.ToArray());
    }

    protected override void SetDefaultPrices()
    {
        Prices.Add(StoreProducts.Donate0, 0.99f);
        Prices.Add(StoreProducts.Donate1, 4.99f);
        Prices.Add(StoreProducts.Donate2, 9.99f);
        Prices.Add(StoreProducts.AllPlanets, 1.99f);
        Prices.Add(StoreProducts.RedPlanet, 0.99f);
        Prices.Add(StoreProducts.BrownPlanet, 0.99f);
        Prices.Add(StoreProducts.BlackPlanet, 0.99f);
        Prices.Add(StoreProducts.GateRestoration, 0.99f);
    }

    void OnItemDataRequestFailed()
    {
        _canMakePayments = false;
    }

    void OnItemDataRequestSucceeded(List<string> skus, List<AmazonItem> storeItems)
    {
        // The returned SKUs and item details are not used here; only the fact that the request
        // succeeded matters.
        _canMakePayments = true;
    }

    public override void PurchaseProduct(StoreProducts product)
    {
        AnyPurchaseInProcess = true;
        // Handlers are added for each purchase and removed again in both result handlers, so they
        // do not pile up across purchases and raise an event more than once.
        AmazonIAPManager.purchaseFailedEvent += OnPurchaseFailed;
        AmazonIAPManager.purchaseSuccessfulEvent += OnPurchaseSucceeded;
        // Indexing the map requires the product to have been added in SetIdentifiers.
        AmazonIAP.initiatePurchaseRequest(ProductIdentifiers[product]);
    }

    void OnPurchaseFailed(string error)
    {
        AnyPurchaseInProcess = false;
        AmazonIAPManager.purchaseFailedEvent -= OnPurchaseFailed;
        AmazonIAPManager.purchaseSuccessfulEvent -= OnPurchaseSucceeded;
        RaisePurchaseFailedEvent(Strings.Get(3125));
    }

    void OnPurchaseSucceeded(AmazonReceipt receipt)
    {
        AnyPurchaseInProcess = false;
        AmazonIAPManager.purchaseFailedEvent -= OnPurchaseFailed;
        AmazonIAPManager.purchaseSuccessfulEvent -= OnPurchaseSucceeded;
        // The receipt SKU is compared lowercased and trimmed, so " SKU_A" matches "sku_a". If
        // nothing matches, FirstOrDefault yields a default pair and the product raised is
        // default(StoreProducts).
        StoreProducts product =
            ProductIdentifiers.FirstOrDefault(x => x.Value.ToLower().Trim() == receipt.sku.ToLower().Trim()).Key;
        RaisePurchaseSucceededEvent(product);
    }

    public override bool CheckProductPurchased(StoreProducts product)
    {
        // This wrapper never reports a product as owned; it always answers false.
        return false;
    }

    protected override void ConcreteRestorePurchases()
    {
        // Restoring purchases here only repeats the price restoration that RestorePrices performs.
        RestorePricesOverService();
    }
}
