// Stands in for the Android monetization plug-in (com.Dranera.Monetize.MonetizationPlugin), the
// billing service that 002_part MonetizationPlugin calls. No payment ever succeeds here: each
// attempt is refused and reported, as the plug-in reports every result, by UnitySendMessage to the
// MonetizationListener object. A transaction counts as paid only when a test marked it so with
// MarkPaidForTest.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.unity3d.player;
using UnityEngine;

namespace com.Dranera.Monetize
{
    public class MonetizationPlugin
    {
        private class Transaction
        {
            public string Id;
            public string MetaInfo;
        }

        private const string ListenerObjectName = "MonetizationListener";
        private const string PurchaseEventMethod = "onPurchaseEventReceive";
        private const string FailedState = "Failed";

        /// <summary>
        /// The names of the payment methods, as the plug-in and 002_part PaymentMethod spell them.
        /// </summary>
        private static readonly string[] PaymentMethods = { "SMS", "GOOGLE_APP_IN", "PAYPAL" };

        private static readonly MonetizationPlugin _instance = new MonetizationPlugin();
        private static readonly List<Transaction> _paidTransactions = new List<Transaction>();

        private readonly List<Tariff> _tariffs = new List<Tariff>();

        public static MonetizationPlugin GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Marks a payment for the product (its meta info, as the wrappers pass the product id)
        /// as paid. For tests only: nothing in the game, the example or the settings calls it.
        /// </summary>
        public static void MarkPaidForTest(string productId)
        {
            _paidTransactions.Add(new Transaction { Id = Guid.NewGuid().ToString(), MetaInfo = productId });
        }

        public void Initialize()
        {
            updateTariffs();
        }

        /// <summary>
        /// Loads the SMS tariffs: US dollar amounts in cents, at the prices the game asks for.
        /// </summary>
        public void updateTariffs()
        {
            _tariffs.Clear();
            _tariffs.Add(new Tariff("USD", 99, "0000", 30));
            _tariffs.Add(new Tariff("USD", 199, "0000", 35));
            _tariffs.Add(new Tariff("USD", 499, "0000", 40));
            _tariffs.Add(new Tariff("USD", 999, "0000", 45));
        }

        public bool hasTariffs()
        {
            return _tariffs.Count > 0;
        }

        public Tariff findNearestTariff(string currency, int price)
        {
            return Nearest(_tariffs.Where(t => t.getCurrency() == currency), price);
        }

        public Tariff findNearestTariffWithRate(string currency, int price, int rateMin, int rateMax)
        {
            return Nearest(_tariffs.Where(t => t.getCurrency() == currency && t.Rate >= rateMin && t.Rate <= rateMax), price);
        }

        public bool isPaymentMethodAvailable(string method)
        {
            return PaymentMethods.Contains(method);
        }

        public string getAvailablePaymentMethods()
        {
            return string.Join(";", PaymentMethods);
        }

        public string googleAppInPay(string productId, string metaInfo)
        {
            return Refuse("GOOGLE_APP_IN", metaInfo);
        }

        public string payPalPay(int amount, string currency, string metaInfo, string applicationName, string goodName)
        {
            return Refuse("PAYPAL", metaInfo);
        }

        public string smsPay(string currency, int price, string metaInfo)
        {
            return Refuse("SMS", metaInfo);
        }

        public string smsPay(string currency, int price, string productName, string metaInfo)
        {
            return Refuse("SMS", metaInfo);
        }

        /// <summary>
        /// Takes a transaction id or a meta info.
        /// </summary>
        public bool checkTransaction(string idOrMetaInfo)
        {
            return _paidTransactions.Any(t => t.Id == idOrMetaInfo || t.MetaInfo == idOrMetaInfo);
        }

        public bool checkTransactionLocallyByMetaInfo(string metaInfo)
        {
            return _paidTransactions.Any(t => t.MetaInfo == metaInfo);
        }

        public bool isSmsPaidByGuid(string guid)
        {
            return _paidTransactions.Any(t => t.Id == guid);
        }

        /// <summary>
        /// The meta info of every paid transaction, separated by ';'.
        /// </summary>
        public string getAllTransactions()
        {
            return string.Join(";", _paidTransactions.Select(t => t.MetaInfo).ToArray());
        }

        private static Tariff Nearest(IEnumerable<Tariff> tariffs, int price)
        {
            return tariffs.OrderBy(t => Math.Abs(t.Amount - price)).FirstOrDefault();
        }

        /// <summary>
        /// Opens a transaction and reports it failed to the listener: method, state, transaction
        /// id and meta info, each Base64 of its ASCII text, joined by ';'. Returns the transaction id.
        /// </summary>
        private static string Refuse(string method, string metaInfo)
        {
            string transactionId = Guid.NewGuid().ToString();
            Debug.Log(string.Format("Monetization plug-in: {0} payment {1} ({2}) refused, billing is not available here", method, transactionId, metaInfo));

            string message = string.Join(";", new[] { method, FailedState, transactionId, metaInfo ?? string.Empty }.Select(Encode).ToArray());
            UnityPlayer.UnitySendMessage(ListenerObjectName, PurchaseEventMethod, message);
            return transactionId;
        }

        private static string Encode(string text)
        {
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(text));
        }
    }
}
