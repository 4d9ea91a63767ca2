/*
 * Computes a fixed-rate mortgage's monthly payment, with property tax and PMI, from the page's
 * text boxes and sliders. txtBox_LostFocus is the central routine, run on focus loss, slider
 * moves, construction and navigation. It checks each field, regroups money amounts, may fill in a
 * PMI rate from the loan-to-value ratio, then stores payment, tax and PMI in fields and shows
 * them. btnDetails_Click sends those stored fields to the Details page. Navigating away saves
 * every control both to page State and to AppPageData under "Fixed"; navigating back restores them
 * and recalculates.
 */
using System;
using System.Collections.Generic;
using Microsoft.Phone.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Advertising.Mobile.UI;

namespace MortgageCalculatorPro
{
    public partial class FixedRate : PhoneApplicationPage
    {
        /// <summary>
        /// Monthly principal and interest only, without tax or PMI. Both calculation routines write
        /// it, and btnDetails_Click reads it.
        /// </summary>
        double payment;
        int numMonths;
        double monthlyRealEstateTax;
        double dPMIpayment;
        /// <summary>
        /// True from construction until the first OnNavigatedFrom. OnNavigatedTo restores from
        /// State only while it is still true, so a page object that stayed alive is not refilled
        /// from State.
        /// </summary>
        bool newPageInstance;

        public FixedRate()
        {
            InitializeComponent();
            // Sets the default loan start to one month from today, then calculates with a null
            // sender, which skips the PMI auto-fill.
            AdHelper.InitializeAdControl(myADControl);
            newPageInstance = true;
            dpLoanStart.Value = DateTime.Now.AddMonths(1);
            txtLoanStart.Text = DateTime.Now.AddMonths(1).ToShortDateString();
            txtBox_LostFocus(null, null);
        }

        private void btnCal_Click(object sender, RoutedEventArgs e)
        {
            // Relies on the message left by the last txtBox_LostFocus. Only parse failures start
            // with "Error", so range messages such as the loan-exceeds-home check do not stop this
            // calculation.
            if (txtError.Text.StartsWith("Error"))
                return;
            // Converts an annual percent to a monthly fraction, e.g. 6 becomes 6/1200 = 0.005.
            double intRate = Convert.ToDouble(txtIntRate.Text) / (100 * 12);
            int numMonths = Convert.ToInt32(txtLoanTerm.Text) * 12;
            double monthlyRealEstateTax = (Convert.ToDouble(txtHomeVal.Text) * (Convert.ToDouble(txtRealEstate.Text) / 100.0)) / 12;
            // Amortization formula P·r(1+r)^n/((1+r)^n−1). For 200,000 at r=0.005 and n=360,
            // (1.005)^360≈6.0226, giving about 1,199.10. A zero rate makes this 0/0, so the next
            // check replaces it with plain division.
            payment = Convert.ToDouble(txtLoanAmt.Text) * ((intRate * Math.Pow(1 + intRate, numMonths)) / (Math.Pow(1 + intRate, numMonths) - 1));
            if (intRate == 0)
                payment = Convert.ToDouble(txtLoanAmt.Text) / numMonths;
            double PMIpayment = (Convert.ToDouble(txtLoanAmt.Text) * (Convert.ToDouble(txtPMI.Text) / 100.0)) / 12;
            // "####0.00" rounds to two decimals without thousands grouping.
            txtResult.Text = " Your monthly payments are $" + ((payment + monthlyRealEstateTax + PMIpayment).ToString("####0.00")) + "\n The monthy payment number includes\n Real estate taxes : $" + monthlyRealEstateTax.ToString("####0.00") + "\n PMI payment : $" + PMIpayment.ToString("####0.00");
        }

        private void slidIntRate_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (slidIntRate != null)
            {
                if (slidIntRate.Value > 0.125)
                {
                    // Doubles the slider value and snaps it to eighths of a percent. For example,
                    // slider 3.1 gives 49.6, which Convert.ToInt32 rounds to 50, and 50/8 shows
                    // 6.250. At 0.125 or below, the text is fixed at 0.125.
                    double val = (Convert.ToInt32(slidIntRate.Value * 16.0) / 8.0);
                    txtIntRate.Text = val.ToString("####0.000");
                }
                else
                    txtIntRate.Text = "0.125";
                // Passing the slider as sender means the type-name check in txtBox_LostFocus
                // fails, so the PMI rate is not re-derived.
                txtBox_LostFocus(sender, null);
            }
        }

        private void slidTerm_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (slidTerm != null)
            {
                if (slidTerm.Value >= 1)
                    txtLoanTerm.Text = (Convert.ToInt32(slidTerm.Value * 10.0) / 10 * 5).ToString();
                else
                    txtLoanTerm.Text = "1";
                txtBox_LostFocus(sender, null);
            }
        }

        private void txtBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Lets through only the digit keys and platform key code 190. Every other key is
            // marked handled, so the box ignores it.
            if (e.Key < Key.D0 || e.Key > Key.D9)
            {
                if (e.PlatformKeyCode != 190)
                {
                    e.Handled = true;
                }
            }
        }


        private void txtBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Clears results and hides Details first, so a failed check leaves no old figures and
            // no way to open Details with stale fields.
            txtResult.Text = "";
            txtResult1.Text = "";
            txtResult2.Text = "";
            txtResult3.Text = "";
            btnDetails.Visibility = System.Windows.Visibility.Collapsed;

            txtError.Text = "";
            try
            {
                // Each Convert call only tests parsing. The first failure sets its message and
                // returns, so at most one error shows, checked in order: home, loan, rate, tax,
                // PMI, extra, term.
                Convert.ToDouble(txtHomeVal.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct Home Value";
                return;
            }
            try
            {
                Convert.ToDouble(txtLoanAmt.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct Loan Value";
                return;
            }
            try
            {
                Convert.ToDouble(txtIntRate.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct Interest Rate Value";
                return;
            }
            try
            {
                if (txtRealEstate.Text.Equals(""))
                    txtRealEstate.Text = "0.0";
                Convert.ToDouble(txtRealEstate.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct Real estate interest rate value";
                return;
            }
            try
            {
                if (txtPMI.Text.Equals(""))
                    txtPMI.Text = "0.0";
                Convert.ToDouble(txtPMI.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct PMI value";
                return;
            }
            try
            {
                if (txtExtra.Text.Equals(""))
                    txtExtra.Text = "0";
                Convert.ToDouble(txtExtra.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct Extra payment value";
                return;
            }
            try
            {
                // The term must parse as a whole number, so "15.5" fails here. Zero or negative
                // terms fail just below.
                Convert.ToInt32(txtLoanTerm.Text);
            }
            catch
            {
                txtError.Text = "Error: Please correct Loan Term value";
                return;
            }
            if (Convert.ToInt32(txtLoanTerm.Text) < 1)
            {
                txtError.Text = "Error: Please correct Loan Term value";
                return;
            }

            String val;
            // The "N" format adds grouping and two decimals, and removing the last three
            // characters drops the separator and cents. For example, 250000.4 becomes "250,000.40"
            // and then "250,000". Later Convert calls parse these grouped strings back.
            double dval = Convert.ToDouble(txtHomeVal.Text);
            val = dval.ToString("N");
            txtHomeVal.Text = val.Remove(val.Length - 3);
            dval = Convert.ToDouble(txtLoanAmt.Text);
            val = dval.ToString("N");
            txtLoanAmt.Text = val.Remove(val.Length - 3);

            dval = Convert.ToDouble(txtExtra.Text);
            val = dval.ToString("N");
            txtExtra.Text = val.Remove(val.Length - 3);

            // Range checks run after reformatting. They leave the regrouped text in place but stop
            // the calculation.
            if (Convert.ToDouble(txtLoanAmt.Text) > Convert.ToDouble(txtHomeVal.Text))
            {
                txtError.Text = "Loan Amount cannot be more than Home Value";
                return;
            }
            if (Convert.ToDouble(txtRealEstate.Text) > 10)
            {
                txtError.Text = "Property tax rate cannot exceed 10 %";
                return;
            }
            if (Convert.ToDouble(txtPMI.Text) > 10)
            {
                txtError.Text = "PMI rate cannot exceed 10 %";
                return;
            }
            if (Convert.ToInt32(txtLoanTerm.Text) > 50)
            {
                txtError.Text = "Loan term cannot exceed 50 years";
                return;
            }
            // The PMI rate is derived only when the home value or loan amount box triggered the
            // call. A PMI rate the user typed therefore survives slider, constructor and
            // navigation calls.
            if ((sender != null) && (sender.GetType().Name.Equals("TextBox")))
            {
                if (((TextBox)sender).Name.Equals("txtHomeVal") || ((TextBox)sender).Name.Equals("txtLoanAmt"))
                {
                    // Loan as a percent of home value picks a band, and a term over 15 years takes
                    // the higher rate. For example, 280,000 on 300,000 is 93.3%, which falls in
                    // the above-90 band and gives 0.78 for 30 years or 0.26 for 15. At 80% or
                    // less, PMI is 0.0.
                    if (((Convert.ToDouble(txtLoanAmt.Text) * 100) / Convert.ToDouble(txtHomeVal.Text)) > 95.0)
                    {
                        if (Convert.ToInt32(txtLoanTerm.Text) > 15)
                            txtPMI.Text = "0.90";
                        else
                            txtPMI.Text = "0.79";
                    }
                    else if (((Convert.ToDouble(txtLoanAmt.Text) * 100) / Convert.ToDouble(txtHomeVal.Text)) > 90)
                    {
                        if (Convert.ToInt32(txtLoanTerm.Text) > 15)
                            txtPMI.Text = "0.78";
                        else
                            txtPMI.Text = "0.26";
                    }
                    else if (((Convert.ToDouble(txtLoanAmt.Text) * 100) / Convert.ToDouble(txtHomeVal.Text)) > 85)
                    {
                        if (Convert.ToInt32(txtLoanTerm.Text) > 15)
                            txtPMI.Text = "0.52";
                        else
                            txtPMI.Text = "0.23";
                    }
                    else if (((Convert.ToDouble(txtLoanAmt.Text) * 100) / Convert.ToDouble(txtHomeVal.Text)) > 80)
                    {
                        if (Convert.ToInt32(txtLoanTerm.Text) > 15)
                            txtPMI.Text = "0.32";
                        else
                            txtPMI.Text = "0.19";
                    }
                    else
                        txtPMI.Text = "0.0";
                }
            }
            // Same arithmetic as btnCal_Click, but every value here goes into the fields that
            // btnDetails_Click reads.
            double intRate = Convert.ToDouble(txtIntRate.Text) / (100 * 12);
            numMonths = Convert.ToInt32(txtLoanTerm.Text) * 12;
            monthlyRealEstateTax = (Convert.ToDouble(txtHomeVal.Text) * (Convert.ToDouble(txtRealEstate.Text) / 100.0)) / 12;
            payment = Convert.ToDouble(txtLoanAmt.Text) * ((intRate * Math.Pow(1 + intRate, numMonths)) / (Math.Pow(1 + intRate, numMonths) - 1));
            if (intRate == 0)
                payment = Convert.ToDouble(txtLoanAmt.Text) / numMonths;
            dPMIpayment = (Convert.ToDouble(txtLoanAmt.Text) * (Convert.ToDouble(txtPMI.Text) / 100.0)) / 12;
            // Labels go in txtResult and amounts in three separate blocks, one per label line.
            txtResult.Text = " Your monthly payments are : \n The monthy payment number includes\n Real estate taxes : \n PMI payment : ";
            txtResult1.Text = "$" + ((payment + monthlyRealEstateTax + dPMIpayment).ToString("####0.00"));
            txtResult2.Text = "$" + monthlyRealEstateTax.ToString("####0.00");
            txtResult3.Text = "$" + dPMIpayment.ToString("####0.00");
            // Details becomes visible only here, after every check has passed, so the fields it
            // sends match the shown figures.
            btnDetails.Visibility = System.Windows.Visibility.Visible;

        }

        private void txtHomeVal_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtExtra_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Each control is handed to StateUtils for page State and also stored in AppPageData
            // under "Fixed" and the control's name. Slider values and the date are stored as
            // strings.
            StateUtils.PreserveState(State, this.txtHomeVal);
            StateUtils.PreserveState(State, this.txtLoanAmt);
            StateUtils.PreserveState(State, this.txtIntRate);
            StateUtils.PreserveState(State, this.txtLoanTerm);
            StateUtils.PreserveState(State, this.txtRealEstate);
            StateUtils.PreserveState(State, this.txtPMI);
            StateUtils.PreserveState(State, this.dpLoanStart);
            StateUtils.PreserveState(State, this.txtExtra);
            StateUtils.PreserveState(State, this.slidIntRate);
            StateUtils.PreserveState(State, this.slidTerm);
            StateUtils.PreserveState(State, this.txtLoanStart);

            AppPageData.AddControlValue("Fixed", this.txtHomeVal.Name, this.txtHomeVal.Text);
            AppPageData.AddControlValue("Fixed", this.txtLoanAmt.Name, this.txtLoanAmt.Text);
            AppPageData.AddControlValue("Fixed", this.txtIntRate.Name, this.txtIntRate.Text);
            AppPageData.AddControlValue("Fixed", this.txtLoanTerm.Name, this.txtLoanTerm.Text);
            AppPageData.AddControlValue("Fixed", this.txtRealEstate.Name, this.txtRealEstate.Text);
            AppPageData.AddControlValue("Fixed", this.txtPMI.Name, this.txtPMI.Text);
            AppPageData.AddControlValue("Fixed", this.dpLoanStart.Name, this.dpLoanStart.ValueString);
            AppPageData.AddControlValue("Fixed", this.txtExtra.Name, this.txtExtra.Text);
            AppPageData.AddControlValue("Fixed", this.slidIntRate.Name, this.slidIntRate.Value.ToString());
            AppPageData.AddControlValue("Fixed", this.slidTerm.Name, this.slidTerm.Value.ToString());
            AppPageData.AddControlValue("Fixed", this.txtLoanStart.Name, this.txtLoanStart.Text);

            // Marks this instance as seen, and the State flag tells a later new instance that
            // values were saved.
            newPageInstance = false;
            State["PreservingPageState"] = true;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Restores from State only for a fresh page object that finds the flag, using the
            // given defaults.
            if (newPageInstance && State.ContainsKey("PreservingPageState"))
            {
                StateUtils.RestoreState(State, this.txtHomeVal, "");
                StateUtils.RestoreState(State, this.txtLoanAmt, "");
                StateUtils.RestoreState(State, this.txtIntRate, "");
                StateUtils.RestoreState(State, this.txtLoanTerm, "");
                StateUtils.RestoreState(State, this.txtRealEstate, "");
                StateUtils.RestoreState(State, this.txtPMI, "");
                StateUtils.RestoreState(State, this.dpLoanStart, DateTime.Now.AddMonths(1).ToShortDateString());
                StateUtils.RestoreState(State, this.txtExtra, "");
                StateUtils.RestoreState(State, this.slidIntRate, 5.125);
                StateUtils.RestoreState(State, this.slidTerm, 6.0);
                StateUtils.RestoreState(State, this.txtLoanStart, "");
            }

            // The AppPageData values then overwrite the controls unless the stored slider entry
            // reads ERROR, in any letter case. The sliders are set after txtIntRate and
            // txtLoanTerm, so their ValueChanged handlers may rewrite those two boxes from the
            // slider positions.
            if (!AppPageData.GetValue("Fixed", this.slidIntRate.Name).ToUpper().Equals("ERROR"))
            {
                this.txtHomeVal.Text = AppPageData.GetValue("Fixed", this.txtHomeVal.Name);
                this.txtLoanAmt.Text = AppPageData.GetValue("Fixed", this.txtLoanAmt.Name);
                this.txtIntRate.Text = AppPageData.GetValue("Fixed", this.txtIntRate.Name);
                this.txtLoanTerm.Text = AppPageData.GetValue("Fixed", this.txtLoanTerm.Name);
                this.txtRealEstate.Text = AppPageData.GetValue("Fixed", this.txtRealEstate.Name);
                this.txtPMI.Text = AppPageData.GetValue("Fixed", this.txtPMI.Name);
                // Convert.ToDateTime parses the stored picker string with the current culture.
                this.dpLoanStart.Value = Convert.ToDateTime(AppPageData.GetValue("Fixed", this.dpLoanStart.Name));
                this.txtExtra.Text = AppPageData.GetValue("Fixed", this.txtExtra.Name);
                this.slidIntRate.Value = Convert.ToDouble(AppPageData.GetValue("Fixed", this.slidIntRate.Name));
                this.slidTerm.Value = Convert.ToDouble(AppPageData.GetValue("Fixed", this.slidTerm.Name));
                this.txtLoanStart.Text = AppPageData.GetValue("Fixed", this.txtLoanStart.Name);
            }
            // Recalculates with a null sender, so the restored PMI rate is kept.
            txtBox_LostFocus(null, null);
        }

        private void dpLoanStart_ValueChanged(object sender, DateTimeValueChangedEventArgs e)
        {
            // Copies the picker's text into txtLoanStart only when they differ. A picker string of
            // "error" falls back to one month from today, and the result is saved to AppPageData
            // at once.
            if (!this.dpLoanStart.ValueString.Equals(this.txtLoanStart.Text))
            {
                if (this.dpLoanStart.ValueString.ToLower().Equals("error"))
                {
                    this.txtLoanStart.Text = DateTime.Now.AddMonths(1).ToShortDateString();
                }
                else
                    this.txtLoanStart.Text = this.dpLoanStart.ValueString;
                AppPageData.AddControlValue("Fixed", this.txtLoanStart.Name, this.txtLoanStart.Text);
            }
        }

        private void btnDetails_Click(object sender, RoutedEventArgs e)
        {
            String par;
            // Passes the grouped text of the boxes as typed, and payment in full precision.
            // MonthlyPayment excludes tax and PMI, which are sent separately.
            par = "LoanAmount=" + txtLoanAmt.Text + "&InterestRate=" + txtIntRate.Text + "&LoanTerm=" + txtLoanTerm.Text + "&LoanStartDate=" + this.dpLoanStart.ValueString + "&MonthlyPayment=" + payment.ToString();
            par += "&PMIPayment=" + dPMIpayment.ToString() + "&HomeValue=" + txtHomeVal.Text + "&MonthlyTax=" + monthlyRealEstateTax.ToString() + "&ExtraPayment=" + txtExtra.Text;
            this.NavigationService.Navigate(new Uri("/Details.xaml?" + par, UriKind.Relative));

        }
        private void txtExtra_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
    }
}
