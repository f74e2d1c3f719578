/*
 * SMS payment backend that asks the user to confirm a tariff before paying. A purchase converts
 * the product's dollar price to cents, asks the plugin for the nearest USD tariff and shows an
 * alert; the alert callback then sends the SMS payment, or reports failure and clears
 * AnyPurchaseInProcess.
 */
using UnityEngine;

public class SDKMonetizationSMSWrapper: SDKMonetizationWrapper
{
    private Tariff _tariff;
    
    public SDKMonetizationSMSWrapper(MonoBehaviour parent) : base(parent)
    {
		var paymentMethodsAvailable = MonetizationPlugin.IsPaymentMethodAvailable(PaymentMethod.SMS);
    }
    
    #region implemented abstract members of PurchaseWrapper

    /// <summary>
    /// Records the product so the alert callback can look up its identifier later.
    /// </summary>
    public override void PurchaseProduct(StoreProducts product)
    {
        _catching = true;
        _catchInitialized = false;
        _productPurchased = false;
        _productToPurchase = product;
        AnyPurchaseInProcess = true;
        ConcretePurchaseProduct(product);
    }

    public override void ConcretePurchaseProduct(StoreProducts product)
    {
        // Converts dollars to whole cents by truncation, e.g. 0.99 gives 99.
        var dollarPrice = (int)(Prices[product] * 100f);
        _tariff = MonetizationPlugin.FindNearestTariff("USD", dollarPrice);
        if (_tariff != null)
        {
            // The tariff amount is shown divided by 100, e.g. 199 is displayed as 1.99 before the
            // currency code.
            var message = Strings.Get(13001) + _tariff.GetAmount() / 100f + " " + _tariff.GetCurrency();
            EtceteraManager.alertButtonClicked += TrySMSPurchase;
            EtceteraBinding.showAlertWithTitleMessageAndButtons(Strings.Get(13002), message, Strings.Get(503), Strings.Get(502));
        }
        else
        {
            RaisePurchaseFailedEvent(Strings.Get(13000));
            AnyPurchaseInProcess = false;
        }
    }

    private void TrySMSPurchase(string button)
    {
        // Unsubscribes first so each alert is handled once; any button other than label 503, or a
        // missing tariff, counts as a failed purchase.
        EtceteraManager.alertButtonClicked -= TrySMSPurchase;
        if (button == Strings.Get(503) && _tariff != null)
        {
            MonetizationPlugin.SmsPay(_tariff.GetCurrency(), _tariff.GetAmount(), ProductIdentifiers[_productToPurchase]);
        }
        else
        {
            RaisePurchaseFailedEvent(string.Empty);
            AnyPurchaseInProcess = false;
        }
    }

    public override bool CanMakePayments
    {
        get
        {
			return MonetizationPlugin.IsPaymentMethodAvailable(PaymentMethod.SMS);
        }
    }

    #endregion
}
