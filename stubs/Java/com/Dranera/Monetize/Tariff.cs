// Stands in for a tariff of the Android monetization plug-in (see MonetizationPlugin here): a price
// in a currency's smallest unit, and the number an SMS payment goes to.
using java.lang;

namespace com.Dranera.Monetize
{
    public class Tariff
    {
        private readonly string _currency;
        private readonly string _serviceNumber;

        internal Tariff(string currency, int amount, string serviceNumber, int rate)
        {
            _currency = currency;
            _serviceNumber = serviceNumber;
            Amount = amount;
            Rate = rate;
        }

        internal int Amount { get; private set; }

        /// <summary>
        /// Percent of the payment that reaches the seller.
        /// </summary>
        internal int Rate { get; private set; }

        public string getCurrency()
        {
            return _currency;
        }

        public Integer getAmount()
        {
            return new Integer(Amount);
        }

        public string getServiceNumber()
        {
            return _serviceNumber;
        }
    }
}
