/*
 * Disables buying while keeping the same product identifiers and default prices as the other
 * wrappers. CanMakePayments is always false, and every purchase attempt immediately raises the
 * purchase-failed event with a fixed message. Restoring purchases does nothing, and no product is
 * reported as purchased.
 */
using UnityEngine;

public class DemoPurchaseWrapper : PurchaseWrapper
{
    public DemoPurchaseWrapper(MonoBehaviour parent) 
        : base(parent)
    {
    }

    public override bool CanMakePayments
    {
        get { return false; }
    }

    public override bool NeedEtceteraNotifications
    {
        get { return true; }
    }

    /// <summary>
    /// Empty, so a restore request has no effect here.
    /// </summary>
    protected override void ConcreteRestorePurchases()
    {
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

    protected override void RestorePrices()
    {
        RestorePricesOverService();
    }

    public override void PurchaseProduct(StoreProducts product)
    {
        // The failure is raised synchronously inside this call, before PurchaseProduct returns,
        // and AnyPurchaseInProcess is never set.
        RaisePurchaseFailedEvent("This is demo version and you can't make any purchases");
    }

    public override bool CheckProductPurchased(StoreProducts product)
    {
        return false;
    }
}
