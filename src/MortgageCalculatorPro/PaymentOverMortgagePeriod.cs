using System.Collections.Generic;

namespace MortgageCalculatorPro
{
    // The payment types and their amounts over the mortgage period, as the charts show them (Key against Value)
    public class PaymentOverMortgagePeriod : List<KeyValuePair<string, double>>
    {
        public void AddPaymentType(string paymentType, double amount)
        {
            Add(new KeyValuePair<string, double>(paymentType, amount));
        }
    }
}
