/*
 * Takes loan figures from the navigation query string and builds a summary: total payments, payoff
 * date, total interest, the point where the balance falls below 80% of the home value, PMI totals
 * and total taxes. When an extra monthly payment is given, it runs a second schedule that replaces
 * several of those figures with an early payoff, the interest saved and a shorter payment count.
 * All the work happens in OnNavigatedTo. The parsed inputs and two computed totals stay in fields
 * so btnCharts_Click can send them on to ChartsFR.xaml.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Navigation;
using System.Windows.Controls.DataVisualization.Charting;
using Microsoft.Advertising.Mobile.UI;

namespace MortgageCalculatorPro
{
    public partial class Details : PhoneApplicationPage
    {
        private double dLoanAmount;
        private int iLoanterm;
        private double MonthlyPayment;
        private double dHouseValue;
        private double dPMIPayment;
        private double dMonthlyTax;
        private double dExtraPayment;

        /// <summary>
        /// These are computed in OnNavigatedTo and only used to forward to the charts page.
        /// </summary>
        private double dTotalInterest;
        private double dTotalEstateTax;

        /// <summary>
        /// These defaults apply when the query string leaves out the start date or the rate; the
        /// other fields stay 0.
        /// </summary>
        private DateTime dtStartDate = DateTime.Now.Date;
        private double dIntRate = 5.0;


        public Details()
        {
            InitializeComponent();

            // Initialize Ad Control
            AdHelper.InitializeAdControl(myADControl);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            string sValue = "";

            base.OnNavigatedTo(e);

            // Each key is optional. A present key with a value Convert can't parse throws out of
            // this override, since nothing here catches it.
            if (this.NavigationContext.QueryString.TryGetValue("LoanAmount", out sValue))
            {
                dLoanAmount = Convert.ToDouble(sValue);
            }


            if (this.NavigationContext.QueryString.TryGetValue("InterestRate", out sValue))
            {
                dIntRate = Convert.ToDouble(sValue);
            }


            if (this.NavigationContext.QueryString.TryGetValue("LoanTerm", out sValue))
            {
                iLoanterm = Convert.ToInt32(sValue);
            }

            if (this.NavigationContext.QueryString.TryGetValue("LoanStartDate", out sValue))
            {
                dtStartDate = Convert.ToDateTime(sValue);
            }

            if (this.NavigationContext.QueryString.TryGetValue("MonthlyPayment", out sValue))
            {
                MonthlyPayment = Convert.ToDouble(sValue);
            }

            if (this.NavigationContext.QueryString.TryGetValue("PMIPayment", out sValue))
            {
                dPMIPayment = Convert.ToDouble(sValue);
            }

            if (this.NavigationContext.QueryString.TryGetValue("HomeValue", out sValue))
            {
                dHouseValue = Convert.ToDouble(sValue);
            }

            if (this.NavigationContext.QueryString.TryGetValue("MonthlyTax", out sValue))
            {
                dMonthlyTax = Convert.ToDouble(sValue);
            }

            if (this.NavigationContext.QueryString.TryGetValue("ExtraPayment", out sValue))
            {
                dExtraPayment = Convert.ToDouble(sValue);
            }




            txtLoanType.Text = iLoanterm.ToString() + " Years Fixed at " + dIntRate.ToString() +"%";
            txtLoanAmount.Text = "$" + dLoanAmount.ToString("N");
            txtMonthlyPayment.Text = "$" + MonthlyPayment.ToString("N");
            // This is payment times months: 1,200 over 30 years gives 432,000.
            txtTotalPayment.Text = "$" + (MonthlyPayment * iLoanterm * 12).ToString("N");
 
            double dRemainingBalance = dLoanAmount;
            double iTotalPrincipal = 0;
            double iTotalInterest = 0;

            double iTotalInterestE = 0;

            int iPMIDropped = -1;

            // Each month's interest is balance × rate / 1200, and the rest of the payment reduces
            // the balance. At 200,000 and 6%, the first month's interest is 1,000. The loop always
            // runs the full term, so rounding of the payment can leave the balance slightly off
            // zero.
            for (int i = 0; i < iLoanterm * 12; i++)
            {
                double iInterestPmt = (dRemainingBalance * dIntRate) / (12 * 100);
                double iPrincipalPmt = MonthlyPayment - iInterestPmt;

                iTotalInterest += iInterestPmt;
                iTotalPrincipal += iPrincipalPmt;
                dRemainingBalance -= iPrincipalPmt;
                
                
                // This records, as a 1-based month count, the first month the balance drops below
                // 80% of the home value. With a home of 250,000 and a loan of 200,000, the first
                // payment crosses the line, so the count is 1.
                if(iPMIDropped == -1 & dRemainingBalance < dHouseValue * 0.80)
                {
                    iPMIDropped = i + 1;
                }
            }
            // The last payment falls one month before the anniversary of the start date after the
            // full term, so a start in March with 30 years ends in February 30 years later.
            txtPayOffDate.Text = dtStartDate.AddMonths(-1).AddYears(iLoanterm).ToString("MMM, yyyy");
            // The count stays -1 when the balance never drops under the threshold. Otherwise total
            // PMI is months × monthly PMI.
            if (iPMIDropped > 0)
            {
                txtPMIPayOffDate.Text = dtStartDate.AddMonths(iPMIDropped).ToString("MMM, yyyy");
                txtTotalPMI.Text = "$" + (iPMIDropped * dPMIPayment).ToString("N");
                txtMonthlyPMI.Text = "$" + dPMIPayment.ToString("N");

                tbPMIPayOff.Visibility = Visibility.Visible;
                tbTotalPMI.Visibility = Visibility.Visible;
                txtTotalPMI.Visibility = Visibility.Visible;
                txtPMIPayOffDate.Visibility = Visibility.Visible;
            }
            else
            {
                tbPMIPayOff.Visibility = Visibility.Collapsed;
                tbTotalPMI.Visibility = Visibility.Collapsed;
                txtTotalPMI.Visibility = Visibility.Collapsed;
                txtPMIPayOffDate.Visibility = Visibility.Collapsed;

                txtTotalPMI.Text = "N/A";
                txtPMIPayOffDate.Text = "N/A"; 
                txtMonthlyPMI.Text = "$0.00";
            }

            dTotalEstateTax = dMonthlyTax * 12 * iLoanterm;

            txtTotalTax.Text = "$" + (dMonthlyTax * 12 * iLoanterm).ToString("N");

            txtTotalInterest.Text = "$" + iTotalInterest.ToString("N");

            tbTerm.Text = "Total of " + (12 * iLoanterm).ToString() + " Payments";

            // This is total paid as a percent of principal: 200,000 principal plus 231,676
            // interest gives 215.84%.
            txtPercent.Text = ((((iTotalInterest) + (iTotalPrincipal))) * 100 / (iTotalPrincipal)).ToString("##0.00") + "%";


            dTotalInterest = iTotalInterest;


            tbExtra.Visibility = Visibility.Collapsed;
            tbExtraSavings.Visibility = Visibility.Collapsed;
            txtExtra.Visibility = Visibility.Collapsed;
            txtIntSavings.Visibility = Visibility.Collapsed;

            // The count is reset so the extra-payment run finds its own threshold month.
            iPMIDropped = -1;

            // The extra amount goes straight to principal each month. The loop stops at the first
            // month the balance reaches zero or below and counts that month in full. If it never
            // does, the payment count stays 0.
            if (dExtraPayment > 0)
            {
                int iXpayments = 0;

                dRemainingBalance = dLoanAmount;

                for (int i = 0; i < iLoanterm * 12; i++)
                {
                    double iInterestPmt = (dRemainingBalance * dIntRate) / (12 * 100);
                    double iPrincipalPmt  = MonthlyPayment - iInterestPmt + dExtraPayment;

                    iTotalInterestE += iInterestPmt;
                    dRemainingBalance -= iPrincipalPmt;

                    if (iPMIDropped == -1 & dRemainingBalance < dHouseValue * 0.80)
                    {
                        iPMIDropped = i + 1;
                    }

                    if(dRemainingBalance <= 0)
                    {
                        iXpayments = i + 1;
                        break;
                    }
                }

                // PMI fields are overwritten with the month from the extra-payment run.
                txtPMIPayOffDate.Text = dtStartDate.AddMonths(iPMIDropped).ToString("MMM, yyyy");
                txtTotalPMI.Text = "$" + (iPMIDropped * dPMIPayment).ToString("N");
                txtExtra.Text = dExtraPayment.ToString("N");
                tbPayOffDate.Text = "Early PayOff Date";
                // This is the start date plus payments − 1 months, matching the first payment
                // being made in the start month.
                txtPayOffDate.Text = dtStartDate.AddMonths(iXpayments - 1).ToString("MMM, yyyy");
                txtIntSavings.Text = (iTotalInterest - iTotalInterestE).ToString("N");
                txtTotalInterest.Text = "$" + (iTotalInterestE).ToString("N");
                tbTerm.Text = "Total of " + (iXpayments).ToString() + " Payments";
                // Here the total is interest plus the original loan, not payment × months, because
                // the final payment is partial in value.
                txtTotalPayment.Text = "$" + (iTotalInterestE + dLoanAmount).ToString("N");
                // The denominator is still the principal summed in the full-term loop.
                txtPercent.Text = (((iTotalInterestE) + (iTotalPrincipal))
                                        * 100 / (iTotalPrincipal)).ToString("##0.00") + "%";

                dTotalInterest = iTotalInterestE;


                tbExtra.Visibility = Visibility.Visible;
                tbExtraSavings.Visibility = Visibility.Visible;
                txtExtra.Visibility = Visibility.Visible;
                txtIntSavings.Visibility = Visibility.Visible;
            }
                    
        }

        /// <summary>
        /// Every input, plus the two computed totals, is forwarded as query parameters. The values
        /// are written with current-culture ToString, and this page parses the same keys back with
        /// Convert.
        /// </summary>
        private void btnCharts_Click(object sender, RoutedEventArgs e)
        {
            string sRoute = "LoanAmount=" + dLoanAmount.ToString() +
                            "&InterestRate=" + dIntRate.ToString() +
                            "&LoanTerm=" + iLoanterm.ToString() +
                            "&LoanStartDate=" + dtStartDate.ToString() +
                            "&MonthlyPayment=" + MonthlyPayment.ToString() +

                            "&PMIPayment=" + dPMIPayment.ToString() +
                            "&HomeValue=" + dHouseValue.ToString() +
                            "&MonthlyTax=" + dMonthlyTax.ToString() +
                            "&ExtraPayment=" + dExtraPayment.ToString() +
                            "&TotalInterest=" + dTotalInterest.ToString() +
                            "&TotalRealEstateTax=" + dTotalEstateTax.ToString();


            this.NavigationService.Navigate(new Uri("/ChartsFR.xaml?" + sRoute, UriKind.Relative));
        }
    }
}
