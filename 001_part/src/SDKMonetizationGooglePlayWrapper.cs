/*
 * Google Play payment backend: a purchase hands the product's store identifier to the plugin's
 * Google in-app pay call, and payments are always reported as possible.
 */
using UnityEngine;

public class SDKMonetizationGooglePlayWrapper : SDKMonetizationWrapper
{
    public SDKMonetizationGooglePlayWrapper(MonoBehaviour parent) : base(parent)
    {
        var paymentMethodAvailable = MonetizationPlugin.IsPaymentMethodAvailable(PaymentMethod.GOOGLE_APP_IN);
    }

    private void CheckTransactionByMeta(string meta)
    {
        Debug.Log(string.Format("Transaction check for {0}: {1}", meta, MonetizationPlugin.CheckTransactionByMetaInfo(meta)));
    }
    
    public override void ConcretePurchaseProduct(StoreProducts product)
    {
	    // The same store identifier is passed for both arguments.
	    MonetizationPlugin.GoogleAppInPay(ProductIdentifiers[product], ProductIdentifiers[product]);
    }

    public override bool CanMakePayments
    {
        get { return true; }
    }
}
