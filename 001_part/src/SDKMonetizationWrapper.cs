/*
 * Runs store purchases through monetization plugin callbacks. PurchaseProduct arms a catch window
 * and hands the purchase to the subclass's ConcretePurchaseProduct. PurchaseReceived records
 * whether any success-like state arrived. Update reports the outcome once three seconds have
 * passed since the first callback. Product ids and default prices are registered through
 * base-class hooks, and ownership is checked against the plugin's transaction list.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using com.one.vk.androidsdk;
using com.etcetera.androidsocial;
using System.Linq;

public abstract class SDKMonetizationWrapper : PurchaseWrapper
{
	#region implemented abstract members of PurchaseWrapper

	public abstract void ConcretePurchaseProduct (StoreProducts product);

    protected bool _catching;
    protected bool _catchInitialized;

    protected bool _productPurchased;

    private float _catchStartRealtime;

    private bool _firstEventArrived = false;

    protected StoreProducts _productToPurchase = StoreProducts.Unknown;

    public SDKMonetizationWrapper(MonoBehaviour parent) : base(parent)
    {
        // Subscribing here lets plugin callbacks reach this instance for its whole lifetime; the
        // _catching flag decides whether they are acted on.
        MonetizationListener.PurchaseReceived += PurchaseReceived;
        MonetizationListener.LogReceived += LogReceived;
    }

    public override bool NeedEtceteraNotifications
    {
        get
        {
            return true;
        }
    }

    protected override void SetIdentifiers ()
	{
		this.ProductIdentifiers.Add(StoreProducts.Donate0, "td.donate_1");
		this.ProductIdentifiers.Add(StoreProducts.Donate1, "td.donate_2");
		this.ProductIdentifiers.Add(StoreProducts.Donate2, "td.donate_3");
		this.ProductIdentifiers.Add(StoreProducts.AllPlanets, "td.all_planets");
		this.ProductIdentifiers.Add(StoreProducts.RedPlanet, "td.red_planet");
		this.ProductIdentifiers.Add(StoreProducts.BrownPlanet, "td.brown_planet");
		this.ProductIdentifiers.Add(StoreProducts.BlackPlanet, "td.black_planet");
		this.ProductIdentifiers.Add(StoreProducts.GateRestoration, "td.gate_restoration_pack");

	}
	
	protected override void SetDefaultPrices ()
	{
		this.Prices.Add(StoreProducts.Donate0, 0.99f);
		this.Prices.Add(StoreProducts.Donate1, 4.99f);
		this.Prices.Add(StoreProducts.Donate2, 9.99f);
		this.Prices.Add(StoreProducts.AllPlanets, 1.99f);
		this.Prices.Add(StoreProducts.RedPlanet, 0.99f);
		this.Prices.Add(StoreProducts.BrownPlanet, 0.99f);
		this.Prices.Add(StoreProducts.BlackPlanet, 0.99f);
		this.Prices.Add(StoreProducts.GateRestoration, 0.99f);
	}

    void LogReceived(object sender, LogEventArgs e)
    {
    }

    void PurchaseReceived(object sender, PurchaseEventArgs e)
    {
        if (_catching == false)
            return;

        // The three-second window starts at the first callback after PurchaseProduct, not at the
        // purchase call itself, so Update stays idle until the plugin reports something.
        if(!_catchInitialized)
        {
            _catchStartRealtime = Time.realtimeSinceStartup;
            _catchInitialized = true;
        }

        switch (e.Code)
        {
            case PaymentState.Succeed:
            case PaymentState.Restored:
            case PaymentState.Purchased:
                // Any success-like code latches true for the rest of the window; a later callback
                // with another code does not clear it.
                _productPurchased = true;
                break;
        }
    }

    public override void Update()
    {
        if (!_catchInitialized)
            return; 

        // Example: first callback at 10.0 s; an Update at 12.9 s keeps waiting, while one at 13.1
        // s settles the purchase.
        if (Time.realtimeSinceStartup - _catchStartRealtime > 3f)
        {
            if (_productPurchased && this._productToPurchase != StoreProducts.Unknown)
            {
                RaisePurchaseSucceededEvent(this._productToPurchase);
            }
            else
            {
                RaisePurchaseFailedEvent("Something goes wrong...");
            }

            // Clearing every flag ends the window, so the next PurchaseProduct starts fresh and
            // callbacks arriving before it are ignored.
            this.AnyPurchaseInProcess = false;
            _productToPurchase = StoreProducts.Unknown;
            _catching = false;
            _catchInitialized = false;
            _productPurchased = false;
        }
    }

    public override void PurchaseProduct(StoreProducts product)
    {      
        _catching = true;
        // Resetting this makes the timer restart on the first callback of the new purchase rather
        // than reuse an earlier start time.
        _catchInitialized = false;

        _productPurchased = false;

        _productToPurchase = product;

        AnyPurchaseInProcess = true;

        ConcretePurchaseProduct(product);
    }

	public override bool CheckProductPurchased (StoreProducts product)
	{
		string currentProductId = ProductIdentifiers[product].ToLower().Trim();
        
        List<string> transactions = MonetizationPlugin.GetAllTransactions();

		// Matching is by substring after lowercasing and trimming, so any transaction text
		// containing the product id counts as owned.
		if (transactions.Any(x=>x.ToLower().Trim().Contains(currentProductId)))
		{
			Debug.Log(product.ToString() + " found!");
			return true;	
		}
		
		return false;
	}
	
	protected override void RestorePrices ()
	{
		
	}
	
	protected override void ConcreteRestorePurchases ()
	{
	}
	
	#endregion
}
