/*
 * A static bridge to a Java monetization singleton on Android. Every call is forwarded through JNI
 * by method name, and results come back as strings, booleans or Java objects wrapped in Tariff. On
 * other platforms each member returns a fallback (empty string, false, null or an empty list)
 * without touching the Java side. The static constructor fetches and initializes the singleton
 * once, before any member runs. Lists of payment methods and transactions arrive as
 * semicolon-separated strings and are split here.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class MonetizationPlugin
{
    /// <summary>
    /// Left null off Android. Each member checks the platform first, so it is never dereferenced
    /// there.
    /// </summary>
    static readonly AndroidJavaObject monetizationPlugin;
    
    /// <summary>
    /// Runs once, on first use of any member. The singleton must be initialized before any payment
    /// or query call reaches it; off Android there is none, and the members return their fallbacks.
    /// </summary>
    static MonetizationPlugin()
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        using (var pluginClass = new AndroidJavaClass("com.Dranera.Monetize.MonetizationPlugin")) {
            monetizationPlugin   = pluginClass.CallStatic<AndroidJavaObject>("GetInstance");
        }
        
        // Initialize is called after the using block: only the class wrapper is disposed, and the
        // instance reference stays valid.
        monetizationPlugin.Call("Initialize");
    }
    
    public static string GoogleAppInPay(string productId, string metaInfo) {
        if (Application.platform != RuntimePlatform.Android) {
            return string.Empty;
        }
        return monetizationPlugin.Call<string>("googleAppInPay", productId, metaInfo);
    }
    
    public static string PayPalPay(int amount, string currency, string metaInfo, string applicationName, string goodName) {
        if (Application.platform != RuntimePlatform.Android) {
            return string.Empty;
        }

        return monetizationPlugin.Call<string>("payPalPay", amount, currency, metaInfo, applicationName, goodName);
    }
    
    /// <summary>
    /// The two overloads share one Java method name. JNI picks the Java overload from the argument
    /// count and types, here three or four.
    /// </summary>
    public static string SmsPay(string currency, int price, string metaInfo) {
        if (Application.platform != RuntimePlatform.Android) {
            return string.Empty;
        }
        return monetizationPlugin.Call<string>("smsPay", currency, price, metaInfo);
    }
    
    public static string SmsPay(string currency, int price, string productName, string metaInfo) {
        if (Application.platform != RuntimePlatform.Android) {
            return string.Empty;
        }
        return monetizationPlugin.Call<string>("smsPay", currency, price, productName, metaInfo);
    }

    public static void UpdateTariffs() {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        monetizationPlugin.Call("updateTariffs");
    }

    /// <summary>
    /// The returned Tariff holds a Java reference that its Dispose releases. If Java returns null,
    /// the Tariff reports IsEmpty and its getters return fallbacks.
    /// </summary>
    public static Tariff FindNearestTariff(string currency, int price) {
        if (Application.platform != RuntimePlatform.Android) {
            return null;
        }
        return new Tariff(monetizationPlugin.Call<AndroidJavaObject>("findNearestTariff", currency, price));
    }

    public static bool HasTariffs() {
        if (Application.platform != RuntimePlatform.Android) {
            return false;
        }        
        return monetizationPlugin.Call<bool>("hasTariffs");
    }

    /// <summary>
    /// Works like FindNearestTariff, with two extra integer bounds passed unchanged to Java.
    /// </summary>
    public static Tariff FindNearestTariffWithRate(string currency, int price, int rateMin, int rateMax) {
        if (Application.platform != RuntimePlatform.Android) {
            return null;
        }
        return new Tariff(monetizationPlugin.Call<AndroidJavaObject>("findNearestTariffWithRate", currency, price, rateMin, rateMax));
    }

    public static bool IsPaymentMethodAvailable(PaymentMethod method) {
        if (Application.platform != RuntimePlatform.Android) {
            return false;
        }
        // The method is sent by its C# enum member name, so the Java side has to use the same
        // names.
        return monetizationPlugin.Call<bool>("isPaymentMethodAvailable", method.ToString());
    }

    public static PaymentMethod[] GetAvailablePaymentMethods() {
        if (Application.platform != RuntimePlatform.Android) {
            // Off Android this returns null, not an empty array as in the empty-result case below.
            return null;
        }

        var methodString = monetizationPlugin.Call<string>("getAvailablePaymentMethods");
        Debug.Log(methodString);
        if (string.IsNullOrEmpty(methodString)) {
            return new PaymentMethod[]{};
        }
        // A doubled or trailing semicolon adds no element. Each remaining name must match a
        // PaymentMethod member exactly, or Enum.Parse throws.
        var methodNames = methodString.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
        return methodNames.Select(m => (PaymentMethod) Enum.Parse(typeof(PaymentMethod), m)).ToArray();
    }

    public static bool CheckTransaction(string transactionId) {
        if (Application.platform != RuntimePlatform.Android) {
            return false;
        }
        return monetizationPlugin.Call<bool>("checkTransaction", transactionId);
    }

    public static bool CheckTransactionByMetaInfo(string metaInfo) {
        if (Application.platform != RuntimePlatform.Android) {
            return false;
        }
        return monetizationPlugin.Call<bool>("checkTransaction", metaInfo);
    }

    public static bool CheckTransactionLocallyByMetaInfo(string metaInfo) {
        if (Application.platform != RuntimePlatform.Android) {
            return false;
        }
        return monetizationPlugin.Call<bool>("checkTransactionLocallyByMetaInfo", metaInfo);
    }

    public static bool IsSmsPaidByGuid(string guid) {
        if (Application.platform != RuntimePlatform.Android) {
            return false;
        }
        return monetizationPlugin.Call<bool>("isSmsPaidByGuid", guid);
    }

    public static List<string> GetAllTransactions() {
        if (Application.platform != RuntimePlatform.Android) {
            // Off Android this returns an empty list rather than null.
            return new List<string>();
        }
        var transactionsInfo = monetizationPlugin.Call<string>("getAllTransactions");
        return ParseTransactionsInfo(transactionsInfo);
    }

    private static List<string> ParseTransactionsInfo(string info) {
        Debug.LogError("TRANSACTIONS INFO: " + info);
        // Splits on semicolons and drops empty pieces, so "a;;b;" gives the two entries "a" and
        // "b".
        return info.Split(';').Where(x => !string.IsNullOrEmpty(x)).ToList();
    }
}
