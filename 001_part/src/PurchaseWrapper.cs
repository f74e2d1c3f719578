using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Base of the store wrappers that PurchaseManager buys through. A subclass names its products and
/// default prices, asks its store for prices and for what was bought, and raises PurchaseSucceeded
/// or PurchaseFailed when a purchase that it started ends.
/// </summary>
public abstract class PurchaseWrapper
{
    #region Public events

    public event Action<StoreProducts> PurchaseSucceeded;
    public event Action<string> PurchaseFailed;

    #endregion

    #region Fields

    /// <summary>
    /// Store product id of each product this wrapper sells.
    /// </summary>
    protected Dictionary<StoreProducts, string> ProductIdentifiers = new Dictionary<StoreProducts, string>();

    /// <summary>
    /// Price of each product in dollars: the defaults, then whatever the store reports.
    /// </summary>
    protected Dictionary<StoreProducts, float> Prices = new Dictionary<StoreProducts, float>();

    #endregion

    #region Constructor

    /// <summary>
    /// The parent is the MonoBehaviour that owns the wrapper (PurchaseManager). Identifiers and
    /// default prices are set at once, then the store is asked for its prices.
    /// </summary>
    protected PurchaseWrapper(MonoBehaviour parent)
    {
        SetIdentifiers();
        SetDefaultPrices();
        RestorePrices();
    }

    #endregion

    #region Public properties

    /// <summary>
    /// True from the start of a purchase until the store answers.
    /// </summary>
    public bool AnyPurchaseInProcess { get; protected set; }

    public abstract bool CanMakePayments { get; }

    /// <summary>
    /// True when PurchaseManager shows the result of a purchase in an alert.
    /// </summary>
    public abstract bool NeedEtceteraNotifications { get; }

    #endregion

    #region Abstract members

    protected abstract void SetIdentifiers();

    protected abstract void SetDefaultPrices();

    protected abstract void RestorePrices();

    protected abstract void ConcreteRestorePurchases();

    public abstract void PurchaseProduct(StoreProducts product);

    /// <summary>
    /// Asks the store whether the product was bought.
    /// </summary>
    public abstract bool CheckProductPurchased(StoreProducts product);

    #endregion

    #region Public methods

    public virtual void Update()
    {
    }

    public void RestorePurchases()
    {
        ConcreteRestorePurchases();
    }

    /// <summary>
    /// The products of this wrapper that the store says were bought.
    /// </summary>
    public List<StoreProducts> RestoreTransactions()
    {
        return ProductIdentifiers.Keys.Where(CheckProductPurchased).ToList();
    }

    public bool IsAnyProductPurchased()
    {
        return ProductIdentifiers.Keys.Any(CheckProductPurchased);
    }

    public float GetCostForProduct(StoreProducts product)
    {
        return Prices[product];
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// For the wrappers whose store gives no price list. No price service is known to the code, so
    /// the prices are set back to the wrapper's defaults.
    /// </summary>
    protected void RestorePricesOverService()
    {
        Prices.Clear();
        SetDefaultPrices();
    }

    protected void RaisePurchaseSucceededEvent(StoreProducts product)
    {
        if (PurchaseSucceeded != null)
        {
            PurchaseSucceeded(product);
        }
    }

    protected void RaisePurchaseFailedEvent(string error)
    {
        if (PurchaseFailed != null)
        {
            PurchaseFailed(error);
        }
    }

    #endregion
}
