/*
 * Four StoreKit wrappers that differ only in the product identifiers and fallback prices they
 * register. The free iPhone and iPad variants cover donations, planet unlocks and gate
 * restoration; the paid variants register only the three donations and gate restoration.
 * Purchasing, restoration and price refresh come from StoreKitPurchaseWrapper, which replaces
 * these default prices with store values when they arrive.
 */
using UnityEngine;

#region iOs wrappers

public class IPhoneStoreKitPurchaseWrapper : StoreKitPurchaseWrapper
{
    public IPhoneStoreKitPurchaseWrapper(MonoBehaviour parent) : base(parent) { }
    
    /// <summary>
    /// Maps each product to its iPhone store identifier; Add throws on a repeated key, so this must
    /// fill an empty dictionary once.
    /// </summary>
    protected override void SetIdentifiers()
    {
        ProductIdentifiers.Add(StoreProducts.Donate0, "totaldefense3diphone_donate1");
        ProductIdentifiers.Add(StoreProducts.Donate1, "totaldefense3diphone_donate2");
        ProductIdentifiers.Add(StoreProducts.Donate2, "totaldefense3diphone_donate3");
        ProductIdentifiers.Add(StoreProducts.AllPlanets, "totaldefense3diphone_unlock_all_planets");
        ProductIdentifiers.Add(StoreProducts.RedPlanet, "totaldefense3diphone_unlock_planet_red");
        ProductIdentifiers.Add(StoreProducts.BrownPlanet, "totaldefense3diphone_unlock_planet_brown");
        ProductIdentifiers.Add(StoreProducts.BlackPlanet, "totaldefense3diphone_unlock_planet_black");
        ProductIdentifiers.Add(StoreProducts.GateRestoration, "totaldefense3diphone_reload_base_hp");
    }

    /// <summary>
    /// Fallback dollar prices, used until StoreKit's product list overwrites them; the keys match
    /// SetIdentifiers.
    /// </summary>
    protected override void SetDefaultPrices()
    {
        Prices.Add(StoreProducts.Donate0, 0.99f /*$0.99*/);
        Prices.Add(StoreProducts.Donate1, 4.99f /*$4.99*/);
        Prices.Add(StoreProducts.Donate2, 9.99f /*$9.99*/);
        Prices.Add(StoreProducts.AllPlanets, 4.99f /*$4.99*/);
        Prices.Add(StoreProducts.RedPlanet, 1.99f /*$1.99*/);
        Prices.Add(StoreProducts.BrownPlanet, 1.99f /*$1.99*/);
        Prices.Add(StoreProducts.BlackPlanet, 1.99f /*$1.99*/);
        Prices.Add(StoreProducts.GateRestoration, 1.99f /*$1.99*/);
    }
}

public class IPadStoreKitPurchaseWrapper : StoreKitPurchaseWrapper
{
    public IPadStoreKitPurchaseWrapper(MonoBehaviour parent) : base(parent) { }
    
    /// <summary>
    /// The same products as the iPhone wrapper under iPad identifiers.
    /// </summary>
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
    }
    
    /// <summary>
    /// Prices identical to the iPhone defaults.
    /// </summary>
    protected override void SetDefaultPrices()
    {
        Prices.Add(StoreProducts.Donate0, 0.99f /*$0.99*/);
        Prices.Add(StoreProducts.Donate1, 4.99f /*$4.99*/);
        Prices.Add(StoreProducts.Donate2, 9.99f /*$9.99*/);
        Prices.Add(StoreProducts.AllPlanets, 4.99f /*$4.99*/);
        Prices.Add(StoreProducts.RedPlanet, 1.99f /*$1.99*/);
        Prices.Add(StoreProducts.BrownPlanet, 1.99f /*$1.99*/);
        Prices.Add(StoreProducts.BlackPlanet, 1.99f /*$1.99*/);
        Prices.Add(StoreProducts.GateRestoration, 1.99f /*$1.99*/);
    }
}
#endregion

#region iOs paid wrappers

public class IPhonePaidStoreKitPurchaseWrapper : StoreKitPurchaseWrapper
{
    public IPhonePaidStoreKitPurchaseWrapper(MonoBehaviour parent) : base(parent) { }
    
    /// <summary>
    /// Only four products: looking up a planet unlock in ProductIdentifiers on this wrapper throws
    /// KeyNotFoundException in PurchaseProduct.
    /// </summary>
    protected override void SetIdentifiers()
    {
        ProductIdentifiers.Add(StoreProducts.Donate0, "td3diphonepaid_donate1");
        ProductIdentifiers.Add(StoreProducts.Donate1, "td3diphonepaid_donate2");
        ProductIdentifiers.Add(StoreProducts.Donate2, "td3diphonepaid_donate3");
        ProductIdentifiers.Add(StoreProducts.GateRestoration, "td3diphonepaid_reload_base_hp");
    }

    protected override void SetDefaultPrices()
    {
        Prices.Add(StoreProducts.Donate0, 0.99f /*$0.99*/);
        Prices.Add(StoreProducts.Donate1, 4.99f /*$4.99*/);
        Prices.Add(StoreProducts.Donate2, 9.99f /*$9.99*/);
        // Gate restoration defaults to 0.99 here, against 1.99 in the free variants.
        Prices.Add(StoreProducts.GateRestoration, 0.99f /*$0.99*/);
    }
}

public class IPadPaidStoreKitPurchaseWrapper : StoreKitPurchaseWrapper
{
    public IPadPaidStoreKitPurchaseWrapper(MonoBehaviour parent) : base(parent) { }
    
    /// <summary>
    /// iPad identifiers for the same four products as the paid iPhone wrapper.
    /// </summary>
    protected override void SetIdentifiers()
    {
        ProductIdentifiers.Add(StoreProducts.Donate0, "td3dipadpaid_donate1");
        ProductIdentifiers.Add(StoreProducts.Donate1, "td3dipadpaid_donate2");
        ProductIdentifiers.Add(StoreProducts.Donate2, "td3dipadpaid_donate3");
        ProductIdentifiers.Add(StoreProducts.GateRestoration, "td3dipadpaid_reload_base_hp");
    }
    
    /// <summary>
    /// The same defaults as the paid iPhone wrapper.
    /// </summary>
    protected override void SetDefaultPrices()
    {
        Prices.Add(StoreProducts.Donate0, 0.99f /*$0.99*/);
        Prices.Add(StoreProducts.Donate1, 4.99f /*$4.99*/);
        Prices.Add(StoreProducts.Donate2, 9.99f /*$9.99*/);
        Prices.Add(StoreProducts.GateRestoration, 0.99f /*$0.99*/);
    }
}

#endregion
