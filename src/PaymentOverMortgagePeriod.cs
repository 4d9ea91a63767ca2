using System.Collections.Generic;

namespace MortgageCalculatorPro
{
    // The payment types and their amounts over the mortgage period, as the charts show them (Key against Value);
    // an amount given again for a payment type replaces the one held, so coming back to the charts adds none twice
    public class PaymentOverMortgagePeriod : List<KeyValuePair<string, double>>
    {
        public void AddPaymentType(string paymentType, double amount)
        {
            KeyValuePair<string, double> entry = new KeyValuePair<string, double>(paymentType, amount);
            // Ordinal, case-sensitive match on Key; a replaced entry keeps its slot, so the list
            // stays in first-added order.
            int index = FindIndex(p => p.Key == paymentType);
            if (index < 0) Add(entry); else this[index] = entry;
        }
    }
}
