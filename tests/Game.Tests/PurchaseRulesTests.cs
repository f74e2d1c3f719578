/*
 * In-process checks of the purchase rules. One test covers which planets count as bought on
 * Android once the billing plug-in reports a product paid. The other covers how a plug-in message
 * is decoded into PurchaseEventArgs.
 */
using System;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>The purchase checks and the billing plug-in's messages that the purchase job rests on.</summary>
public class PurchaseRulesTests
{
    [Fact]
    public void ProductPaidInTheBillingServiceUnlocksOnlyItsPlanet()
    {
        World.New();
        Host.Platform = RuntimePlatform.Android;
        Build.Add<PurchaseManager>(new GameObject("PurchaseManager"));

        // Planet1Green counts as bought with nothing paid, while the other planets need their
        // product.
        Assert.True(PurchaseManager.IsPlanetPurchased(PlanetType.Planet1Green));
        Assert.False(PurchaseManager.IsPlanetPurchased(PlanetType.Planet3Brown));
        Assert.False(PurchaseManager.IsAnyProductPurchased());

        // Only this test's own call marks a product paid in the billing stand-in.
        com.Dranera.Monetize.MonetizationPlugin.MarkPaidForTest("td.brown_planet");

        // td.brown_planet unlocks Planet3Brown alone: Planet4Black stays locked, and not every
        // planet counts as bought yet.
        Assert.True(PurchaseManager.IsPlanetPurchased(PlanetType.Planet3Brown));
        Assert.False(PurchaseManager.IsPlanetPurchased(PlanetType.Planet4Black));
        Assert.False(PurchaseManager.IsAllPlanetsPurchased());
        Assert.True(PurchaseManager.IsAnyProductPurchased());
    }

    [Fact]
    public void PluginPurchaseMessageIsDecodedAndAnUnknownStateRejected()
    {
        PurchaseEventArgs purchase = Base64Converter.GetPurchaseEventArgsFromString(Message("GOOGLE_APP_IN", "Purchased", "t-1", "td.red_planet"));

        Assert.Equal(PaymentMethod.GOOGLE_APP_IN, purchase.PaymentMethod);
        Assert.Equal(PaymentState.Purchased, purchase.Code);
        Assert.Equal("t-1", purchase.TransactionId);
        Assert.Equal("td.red_planet", purchase.MetaInfo);
        // A message whose state is not a known PaymentState is rejected with ArgumentException
        // instead of being decoded.
        Assert.Throws<ArgumentException>(() => Base64Converter.GetPurchaseEventArgsFromString(Message("SMS", "Paid", "t-2", "")));
    }

    private static string Message(params string[] fields)
    {
        // Base64-encodes each field's ASCII bytes and joins the results with ';' in the order
        // method, state, transaction id, product, which is the form the decoder reads.
        return string.Join(";", Array.ConvertAll(fields, field => Convert.ToBase64String(Encoding.ASCII.GetBytes(field))));
    }
}
