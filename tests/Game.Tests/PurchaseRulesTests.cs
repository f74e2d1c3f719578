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

        Assert.True(PurchaseManager.IsPlanetPurchased(PlanetType.Planet1Green));
        Assert.False(PurchaseManager.IsPlanetPurchased(PlanetType.Planet3Brown));
        Assert.False(PurchaseManager.IsAnyProductPurchased());

        // Only this test's own call marks a product paid in the billing stand-in.
        com.Dranera.Monetize.MonetizationPlugin.MarkPaidForTest("td.brown_planet");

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
        Assert.Throws<ArgumentException>(() => Base64Converter.GetPurchaseEventArgsFromString(Message("SMS", "Paid", "t-2", "")));
    }

    private sealed class Shop : MonoBehaviour
    {
    }

    [Fact]
    public void AmazonAndSmsStoresTakeNoPayment()
    {
        World.New();
        Prefabs.Create();
        Prefabs.StringsObject();
        Build.Add<MonetizationListener>(new GameObject("MonetizationListener"));
        Shop shop = Build.Add<Shop>(new GameObject("Shop"));
        var failures = new System.Collections.Generic.List<string>();

        var amazon = new AmazonIAPPurchaseWrapper(shop);
        amazon.PurchaseFailed += failures.Add;
        amazon.PurchaseProduct(StoreProducts.RedPlanet);
        Host.Frames(2);
        Assert.Single(failures);
        Assert.False(amazon.AnyPurchaseInProcess);

        // The SMS store names its tariff first; paying sends the SMS, which the billing service refuses.
        var sms = new SDKMonetizationSMSWrapper(shop);
        sms.PurchaseFailed += failures.Add;
        sms.PurchaseProduct(StoreProducts.RedPlanet);
        Assert.Equal(Strings.Get(13002), EtceteraBinding.AlertTitle);
        EtceteraManager.AnswerAlert(Strings.Get(503));
        Host.Frames(100);
        sms.Update();
        Assert.Equal(2, failures.Count);
        Assert.False(sms.AnyPurchaseInProcess);
        Assert.False(sms.CheckProductPurchased(StoreProducts.RedPlanet));
    }

    private static string Message(params string[] fields)
    {
        return string.Join(";", Array.ConvertAll(fields, field => Convert.ToBase64String(Encoding.ASCII.GetBytes(field))));
    }
}
