/*
 * Estimates how expensive a home the user can afford from annual income, down payment, monthly
 * debt payments, interest rate, yearly taxes and yearly insurance, giving a conservative figure at
 * 28% and an aggressive one at 33% of adjusted income. textBox_LostFocus validates all six inputs
 * and reformats the money amounts. It shows the calculate button only when every input parses.
 * btnCalculate_Click then reads the text boxes again and fills the results grid. The slider snaps
 * a rate to eighths and sends it back through the same validation, and the navigation overrides
 * save the inputs to both page State and AppPageData under "Afford", restoring them on return.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Navigation;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Tasks;

namespace MortgageCalculatorPro
{
    public partial class CanIAfford : PhoneApplicationPage
    {
        /// <summary>
        /// Only the constructor sets this. OnNavigatedTo restores values from page State only when
        /// it is true and the PreservingPageState marker exists.
        /// </summary>
        private bool newPageInstance  = false;

        // Constructor
        public CanIAfford()
        {
            InitializeComponent();
            newPageInstance = true;

            // Initialize Ad Control
            AdHelper.InitializeAdControl(myADControl);
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {

        }


        /// <summary>
        /// Each field is parsed in a fixed order, and the first one that throws writes its own
        /// message and returns, leaving the button and results hidden. An empty box throws
        /// FormatException, so it counts as an error too.
        /// </summary>
        private void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Results and the button are hidden before any check, so an edit always forces a new
            // calculation and stale results never sit next to changed inputs.
            txtError.Text = "";
            btnCalculate.Visibility = Visibility.Collapsed;
            gridResults.Visibility = Visibility.Collapsed;

            try
            {
                Convert.ToDouble(txtIncome.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct Annual Income Value";
                return;
            }

            try
            {
                Convert.ToDouble(txtDown.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct down payment value";
                return;
            }


            try
            {
                Convert.ToDouble(txtMonPay.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct monthly debt. payment value";
                return;
            }


            try
            {
                Convert.ToDouble(txtIntRate.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct interest rate value";
                return;
            }


            try
            {
                Convert.ToDouble(txtTaxes.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct yearly property taxes value";
                return;
            }


            try
            {
                Convert.ToDouble(txtInsurance.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct yearly home insurance value";
                return;
            }


            // Only an upper limit is enforced here, so a rate of 0 gets through;
            // btnCalculate_Click handles the zero case separately.
            if (Convert.ToDouble(txtIntRate.Text) > 20)
            {
                txtError.Text = "Error: Interest Rate cannot exceed 20%";
                return;
            }


            // "N" adds group separators and two decimals, and Remove(Length - 3) cuts off the
            // separator and both decimals, so 52000.7 becomes "52,000.70" and then "52,000". Rate,
            // taxes and insurance keep what the user typed.
            string sTemp;

            sTemp = (Convert.ToDouble(txtIncome.Text)).ToString("N");
            txtIncome.Text = sTemp.Remove(sTemp.Length - 3);


            sTemp = (Convert.ToDouble(txtMonPay.Text)).ToString("N");
            txtMonPay.Text = sTemp.Remove(sTemp.Length - 3);

            sTemp = (Convert.ToDouble(txtDown.Text)).ToString("N");
            txtDown.Text = sTemp.Remove(sTemp.Length - 3);

            // The check goes by the sender's runtime type name. Calls from the slider handler pass
            // the slider, so they skip this step and don't write back to the slider. The slider
            // holds half the rate: 6.5% puts it at 3.25.
            if(sender.GetType().Name.Equals("TextBox"))
            {
                slidIntRate.Value = Convert.ToDouble(txtIntRate.Text) / 2;
            }

            btnCalculate.Visibility = Visibility.Visible;
        }


        /// <summary>
        /// Every value is read again from the text boxes, so this relies on textBox_LostFocus
        /// having validated them before showing the button. For example, a 6% rate gives a monthly
        /// rate of 0.005, and taxes of 3,000 plus insurance of 1,200 give 350 per month.
        /// </summary>
        private void btnCalculate_Click(object sender, RoutedEventArgs e)
        {
            // Calc monthly interest rate
            double iMonthlyInterestRate = Convert.ToDouble(txtIntRate.Text) / 12 / 100.00;

            // Calc tax and insurance per month
            double iMonthlyTaxandIns = (Convert.ToDouble(txtInsurance.Text) + Convert.ToDouble(txtTaxes.Text)) / 12;

            // The monthly debt is scaled by a factor picked from the income band and then by 4,
            // and the result is subtracted from annual income below. The band bounds use strict
            // less-than, so 16751 falls in the second band. For example, income 50,000 is in the
            // second band, giving 3.5294 × 4 ≈ 14.118 × 500 debt ≈ 7,058.82, which leaves
            // 42,941.18; times 28/12/100 that is 1,001.96 conservative and times 33/12/100 it is
            // 1,180.88 aggressive.
            double iTotalMonthPmt = 0;

            // Calc existing monthly payments as percent of income
            if (Convert.ToDouble(txtIncome.Text) < 16751)
                iTotalMonthPmt = 3.333333333333333333333333333333 * 4 
                                        * Convert.ToDouble(txtMonPay.Text);
            else if (Convert.ToDouble(txtIncome.Text) < 68001)
                iTotalMonthPmt = 3.52941176470588235294117647 * 4 
                                        * Convert.ToDouble(txtMonPay.Text);
            else if (Convert.ToDouble(txtIncome.Text) < 137301)
                iTotalMonthPmt = 3.75 * 4 
                                        * Convert.ToDouble(txtMonPay.Text);
            else if (Convert.ToDouble(txtIncome.Text) < 209251)
                iTotalMonthPmt = 4.0 * 4 
                                        * Convert.ToDouble(txtMonPay.Text);
            else if (Convert.ToDouble(txtIncome.Text) < 373651)
                iTotalMonthPmt = 4.285714285714285714285714285714 * 4 
                                        * Convert.ToDouble(txtMonPay.Text);
            else
                iTotalMonthPmt = 4.615384615384615384615384615385 * 4 
                                        * Convert.ToDouble(txtMonPay.Text);


            // Calc Conservative Amount of Money available for Mortgage
            double iAmountCon = (Convert.ToDouble(txtIncome.Text) - iTotalMonthPmt) 
                                    * 28 / 12 / 100;

            // Calc Aggressive Amount of Money available for Mortgage
            double iAmountAgg = (Convert.ToDouble(txtIncome.Text) - iTotalMonthPmt) 
                                    * 33 / 12 / 100;


            // Calc Monthly mortage payment
            double iMortgageCon = iAmountCon - iMonthlyTaxandIns;

            // Nothing clamps these, so when taxes and insurance exceed the available amount, the
            // negative payment carries into the loan and home figures.
            double iMortgageAgg = iAmountAgg - iMonthlyTaxandIns;


            // This is the present value of 360 equal monthly payments: P × ((1+r)^360 − 1) / (r ×
            // (1+r)^360). At r = 0.005, (1.005)^360 ≈ 6.0226, so the multiplier is about 166.79,
            // and 1,001.96 supports a loan of about 167,100.
            double iLoanCon = iMortgageCon 
                                * ( (Math.Pow( (1 + iMonthlyInterestRate) , 360) ) - 1)
                                / ( iMonthlyInterestRate * Math.Pow( (1 + iMonthlyInterestRate) , 360) );

            double iLoanAgg = iMortgageAgg 
                                * ( (Math.Pow( (1 + iMonthlyInterestRate) , 360) ) - 1) 
                                / ( iMonthlyInterestRate * Math.Pow( (1 + iMonthlyInterestRate) , 360) );

            // At a zero rate the formula above evaluates 0/0 to NaN, so the loan becomes the plain
            // sum of 360 payments.
            if (iMonthlyInterestRate == 0)
            {
                iLoanCon = iMortgageCon * 360;
                iLoanAgg = iMortgageAgg * 360;
            }

            // Home value is the supportable loan plus the down payment.
            double iHomeCon = iLoanCon + Convert.ToDouble(txtDown.Text);

            double iHomeAgg = iLoanAgg + Convert.ToDouble(txtDown.Text);



            txtTotalC.Text = "$" + iAmountCon.ToString("N");
            txtTotalA.Text = "$" + iAmountAgg.ToString("N");
            txtMortgageC.Text = "$" + iMortgageCon.ToString("N");
            txtMortgageA.Text = "$" + iMortgageAgg.ToString("N");
            txtLoanAmtC.Text = "$" + iLoanCon.ToString("N");
            txtLoanAmtA.Text = "$" + iLoanAgg.ToString("N");
            txtHomeValC.Text = "$" + iHomeCon.ToString("N");
            txtHomeValA.Text = "$" + iHomeAgg.ToString("N");
            // The chained assignment puts the same monthly tax and insurance figure in both
            // columns.
            txtTaxesA.Text = txtTaxesC.Text = "$" + iMonthlyTaxandIns.ToString("N");

            gridResults.Visibility = Visibility.Visible;
        }

        private void slidIntRate_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            
        }

        /// <summary>
        /// On release, value × 16 is rounded to an integer and divided by 8, giving twice the
        /// slider value in eighth steps. For example, 3.27 gives 52.32, which rounds to 52, so the
        /// rate is "6.500". Convert.ToInt32 rounds halves to even. Values at or below 0.125 become
        /// "0.125".
        /// </summary>
        private void slidIntRate_ManipulationCompleted(object sender, System.Windows.Input.ManipulationCompletedEventArgs e)
        {
            if (slidIntRate != null)
            {
                if (slidIntRate.Value > 0.125)
                {
                    txtIntRate.Text = (Convert.ToInt32(slidIntRate.Value * 16) / 8.0).ToString("####0.000");
                }
                else
                {
                    txtIntRate.Text = "0.125";
                }
                // This runs the full validation so the reformatting and button visibility match a
                // typed edit. The null args are fine because the handler never reads its event
                // argument.
                textBox_LostFocus(sender,null);
            }
        }

        #region "State Management"

        /// <summary>
        /// Inputs go to two stores: page State, with the PreservingPageState marker, and
        /// AppPageData under the "Afford" key, where the slider is stored as its value string.
        /// </summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            StateUtils.PreserveState(this.State, txtIncome);
            StateUtils.PreserveState(this.State, txtDown);
            StateUtils.PreserveState(this.State, txtMonPay);
            StateUtils.PreserveState(this.State, txtIntRate);
            StateUtils.PreserveState(this.State, txtTaxes);
            StateUtils.PreserveState(this.State, txtInsurance);
            StateUtils.PreserveState(this.State, slidIntRate);

            AppPageData.AddControlValue("Afford", txtIncome.Name, txtIncome.Text);
            AppPageData.AddControlValue("Afford", txtDown.Name, txtDown.Text);
            AppPageData.AddControlValue("Afford", txtMonPay.Name, txtMonPay.Text);
            AppPageData.AddControlValue("Afford", txtIntRate.Name, txtIntRate.Text);
            AppPageData.AddControlValue("Afford", txtTaxes.Name, txtTaxes.Text);
            AppPageData.AddControlValue("Afford", txtInsurance.Name, txtInsurance.Text);
            AppPageData.AddControlValue("Afford", slidIntRate.Name, slidIntRate.Value.ToString());
            State["PreservingPageState"] = true;
        }


        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // The State defaults are empty text, and 5.125 for the slider.
            if (newPageInstance && this.State.ContainsKey("PreservingPageState"))
            {
                StateUtils.RestoreState(this.State, txtIncome, "");
                StateUtils.RestoreState(this.State, txtDown, "");
                StateUtils.RestoreState(this.State, txtMonPay, "");
                StateUtils.RestoreState(this.State, txtIntRate, "");
                StateUtils.RestoreState(this.State, txtTaxes, "");
                StateUtils.RestoreState(this.State, txtInsurance, "");
                StateUtils.RestoreState(this.State, slidIntRate, 5.125);
            }

            // This runs after the State restore, so AppPageData values win whenever the slider
            // entry doesn't read "ERROR" in any letter case.
            if (!AppPageData.GetValue("Afford", slidIntRate.Name).ToUpper().Equals("ERROR"))
            {
                txtIncome.Text = AppPageData.GetValue("Afford", txtIncome.Name);
                txtDown.Text = AppPageData.GetValue("Afford", txtDown.Name);
                txtMonPay.Text = AppPageData.GetValue("Afford", txtMonPay.Name);
                txtIntRate.Text = AppPageData.GetValue("Afford", txtIntRate.Name);
                txtTaxes.Text = AppPageData.GetValue("Afford", txtTaxes.Name);
                txtInsurance.Text = AppPageData.GetValue("Afford", txtInsurance.Name);
                slidIntRate.Value = Convert.ToDouble(AppPageData.GetValue("Afford", slidIntRate.Name));
            }
        }


        #endregion  "State Management"        
    }
}
