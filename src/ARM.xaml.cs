/*
 * Computes an adjustable-rate mortgage's first payment, its payment at the first adjustment and
 * its highest payment, and reruns the calculation whenever an input box loses focus. The inputs
 * are parsed in turn, and the first one that fails ends the run with its message. The loan is then
 * stepped month by month, and at each adjustment the remaining balance is re-amortized over the
 * remaining months.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace MortgageCalculatorPro
{
    public partial class ARM : PhoneApplicationPage
    {
        public ARM()
        {
            InitializeComponent();
            AdHelper.InitializeAdControl(myADControl);
            // Shows results for the boxes' starting text; the handler reads neither argument, so
            // nulls are enough.
            txtBox_LostFocus(null, null);
        }

        private void txtBox_LostFocus(object sender, RoutedEventArgs e)
        {
            txtInitialPayment.Text = "";
            txtAdjustedPayment.Text = "";
            txtMaxPayment.Text = "";
            txtError.Text = "";

            double loanAmount, intRate, loanTerm, firstAdjust, adjustPeriod, expectedAdjust, rateCap;
            if (!ReadValue(txtLoanAmt, "Loan Value", out loanAmount) ||
                !ReadValue(txtIntRate, "Initial Interest Rate Value", out intRate) ||
                !ReadValue(txtLoanTerm, "Loan Term Value", out loanTerm) ||
                !ReadValue(txtFirstAdjust, "Months before first adjustment Value", out firstAdjust) ||
                !ReadValue(txtAdjustPeriod, "Months between adjustments Value", out adjustPeriod) ||
                !ReadValue(txtExpectedAdjust, "Expected adjustment Value", out expectedAdjust) ||
                !ReadValue(txtRateCap, "Interest rate cap Value", out rateCap))
            {
                return;
            }
            // Zero would make the integer modulo below throw DivideByZeroException.
            if (adjustPeriod < 1)
            {
                txtError.Text = "Months between adjustments must be at least 1";
                return;
            }

            // At each adjustment the rate moves, within zero and the cap, and the payment is computed anew on what remains
            int numMonths = Convert.ToInt32(loanTerm) * 12;
            int firstMonth = Convert.ToInt32(firstAdjust);
            int adjustMonths = Convert.ToInt32(adjustPeriod);
            double balance = loanAmount;
            double payment = Payment(balance, intRate, numMonths);
            double maxPayment = payment;
            txtInitialPayment.Text = "$" + payment.ToString("N");
            txtAdjustedPayment.Text = txtInitialPayment.Text;
            for (int month = 0; month < numMonths; month++)
            {
                // month counts from 0, so with firstMonth 60 and adjustMonths 12 the rate moves at
                // months 60, 72, 84 and so on.
                if (month >= firstMonth && (month - firstMonth) % adjustMonths == 0)
                {
                    // 1% with -2 gives -1, which is raised to 0; 5% with +2 and a cap of 9 gives
                    // 7, then 9 from then on.
                    intRate = Math.Min(Math.Max(intRate + expectedAdjust, 0), rateCap);
                    payment = Payment(balance, intRate, numMonths - month);
                    maxPayment = Math.Max(maxPayment, payment);
                    if (month == firstMonth)
                        txtAdjustedPayment.Text = "$" + payment.ToString("N");
                }
                // At 300000 and 5%, a payment of 1610.46 less 1250 interest lowers the balance by
                // 360.46.
                balance -= payment - balance * intRate / (100 * 12);
            }
            txtMaxPayment.Text = "$" + maxPayment.ToString("N");
        }

        /// <summary>
        /// An empty or unparsable box leaves value at 0 and names the box in txtError.
        /// </summary>
        private bool ReadValue(TextBox textBox, string name, out double value)
        {
            value = 0;
            try
            {
                value = Convert.ToDouble(textBox.Text);
                return true;
            }
            catch
            {
                txtError.Text = "Error: Please correct " + name;
                return false;
            }
        }

        // FixedRate's payment formula; with no interest the balance is shared evenly
        private double Payment(double balance, double rate, int numMonths)
        {
            double intRate = rate / (100 * 12);
            if (intRate == 0)
                return balance / numMonths;
            // Annuity formula: 300000 at 5% over 360 months gives 1610.46.
            return balance * ((intRate * Math.Pow(1 + intRate, numMonths)) / (Math.Pow(1 + intRate, numMonths) - 1));
        }
    }
}
