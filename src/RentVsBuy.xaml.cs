/*
 * Collects rent-versus-buy inputs in text boxes, normalizes and range-checks them, and passes the
 * accepted text to the results page. Leaving any box runs txtBox_LostFocus, which rewrites each
 * box in a fixed order, stops at the first unparsable box with a message in txtError, copies the
 * values into the double fields and enables btnDetails only when every range check passes.
 * btnDetails_Click then builds a query string from the box text, not from the fields. On leaving,
 * the page copies every box into the page State and into AppPageData; on arrival it restores from
 * them and reruns the validation so the button state matches the restored text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
namespace MortgageCalculatorPro
{
    public partial class RentVsBuy : PhoneApplicationPage
    {
        /// <summary>
        /// Parsed inputs; the initial values are replaced once txtBox_LostFocus gets through all
        /// parsing steps, and they are overwritten even when a later range check rejects them. Rate
        /// fields hold percent figures as typed, so 4.5 stands for 4.5 percent and the checks
        /// compare against numbers such as 30 and 75.
        /// </summary>
        private double Rent = 1200;
        private double MonthlyRenterInsurance = 50;
        private double HomeValue = 340000;
        private double DownPayment = 60000;
        private double AnnualHomeInsurance = 480;
        private double AnnualHomeMaintenance = 500;
        private double HomeAppreciationRate = 2;
        private double PropertyTaxRate = 1;
        private double NumOfYears = 5;
        private double MarginalTaxBracket = 25;
        private double SavingsInterestRate = 2;
        private double LoanIntRate = 4.5;
        public RentVsBuy()
        {
            InitializeComponent();
            // Marks a freshly constructed instance so that its first OnNavigatedTo may restore
            // from State.
            newPageInstance = true;

            AdHelper.InitializeAdControl(myADControl);
        }

        /// <summary>
        /// Set true only by the constructor and cleared by OnNavigatedFrom, so restoring from State
        /// happens at most once per instance, on its first arrival.
        /// </summary>
        private bool newPageInstance;
        /// <summary>
        /// Annual rent increase percent; unlike the other inputs it has no initializer, so it stays
        /// 0 until the first time all boxes parse.
        /// </summary>
        private double RentalAppreciationRate;

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void txtBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Validates the whole form on leaving any box and is also called by OnNavigatedTo with
        /// null arguments, which it never reads. It first clears the message and disables
        /// btnDetails, so the button stays off unless the method reaches its last line; each try
        /// block returns at the first box that fails, leaving the later boxes unformatted.
        /// </summary>
        private void txtBox_LostFocus(object sender, RoutedEventArgs e)
        {
            txtError.Text = "";
            btnDetails.IsEnabled = false;

            try
            {
                string[] parts = txtRent.Text.Split(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                string text = parts[0];
                double result = Convert.ToDouble(text);
                text = result.ToString("N");
                txtRent.Text = text.Remove(text.Length - 3);
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Monthly Rent payment' value";
                return;
            }
            try
            {
                string[] parts = txtRentInsurance.Text.Split(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                string text = parts[0];
                double result = Convert.ToDouble(text);
                text = result.ToString("N");
                txtRentInsurance.Text = text.Remove(text.Length - 3);
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Monthly Renters insurance and fees' value";
                return;
            }
            try
            {
                // Rate boxes keep their decimals and are only reformatted, so in en-US "4.5"
                // becomes "4.50" and "4.567" is rounded by the "N" format to "4.57".
                txtRentInflation.Text = Convert.ToDouble(txtRentInflation.Text).ToString("N");
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Annual Rent increase' value";
                return;
            }
            try
            {
                txtLoanIntRate.Text = Convert.ToDouble(txtLoanIntRate.Text).ToString("N");
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Loan Interest Rate' value";
                return;
            }
            try
            {
                string[] parts = txtHousePrice.Text.Split(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                string text = parts[0];
                double result = Convert.ToDouble(text);
                text = result.ToString("N");
                txtHousePrice.Text = text.Remove(text.Length - 3);
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Purchase price of the House' value";
                return;
            }
            try
            {
                string[] parts = txtDownPayment.Text.Split(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                string text = parts[0];
                double result = Convert.ToDouble(text);
                text = result.ToString("N");
                txtDownPayment.Text = text.Remove(text.Length - 3);
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Funds available for downpayment' value";
                return;
            }
            try
            {
                string[] parts = txtHomeInsurance.Text.Split(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                string text = parts[0];
                double result = Convert.ToDouble(text);
                text = result.ToString("N");
                txtHomeInsurance.Text = text.Remove(text.Length - 3);
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Annual Home Insurance' value";
                return;
            }
            try
            {
                string[] parts = txtAnnualMaintenance.Text.Split(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                string text = parts[0];
                double result = Convert.ToDouble(text);
                text = result.ToString("N");
                txtAnnualMaintenance.Text = text.Remove(text.Length - 3);
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Annual home maintenance' value";
                return;
            }
            try
            {
                txtHouseappreciation.Text = Convert.ToDouble(txtHouseappreciation.Text).ToString("N");
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Home appreciation rate' value";
                return;
            }
            try
            {
                txtPropertyTax.Text = Convert.ToDouble(txtPropertyTax.Text).ToString("N");
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Annual Property tax' value";
                return;
            }

            // The number of years is cut to whole years the same way as the amounts, so "7.9"
            // becomes "7".
            try
            {
                string[] parts = txtNumYears.Text.Split(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                string text = parts[0];
                double result = Convert.ToDouble(text);
                text = result.ToString("N");
                txtNumYears.Text = text.Remove(text.Length - 3);
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Number of years' value";
                return;
            }

            try
            {
                txtTaxBracket.Text = Convert.ToDouble(txtTaxBracket.Text).ToString("N");
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Marginal Tax Bracket' value";
                return;
            }

            try
            {
                txtSavingInterest.Text = Convert.ToDouble(txtSavingInterest.Text).ToString("N");
            }
            catch
            {
                txtError.Text = "Error: Please correct 'Return on Savings' value";
                return;
            }

            Rent = Convert.ToDouble(txtRent.Text);
            MonthlyRenterInsurance = Convert.ToDouble(txtRentInsurance.Text);
            RentalAppreciationRate = Convert.ToDouble(txtRentInflation.Text);
            HomeValue = Convert.ToDouble(txtHousePrice.Text);
            DownPayment = Convert.ToDouble(txtDownPayment.Text);
            AnnualHomeInsurance = Convert.ToDouble(txtHomeInsurance.Text);
            AnnualHomeMaintenance = Convert.ToDouble(txtAnnualMaintenance.Text);
            HomeAppreciationRate = Convert.ToDouble(txtHouseappreciation.Text);
            PropertyTaxRate = Convert.ToDouble(txtPropertyTax.Text);
            NumOfYears = Convert.ToDouble(txtNumYears.Text);
            MarginalTaxBracket = Convert.ToDouble(txtTaxBracket.Text);
            SavingsInterestRate = Convert.ToDouble(txtSavingInterest.Text);
            LoanIntRate = Convert.ToDouble(txtLoanIntRate.Text);

            // The checks run in order and only the first failing branch's message is shown.
            // Accepted ranges: amounts, property tax and years at least 0 (0 years passes);
            // property tax up to 10; rent increase -10 to 15; home appreciation -25 to 25; loan
            // rate 0 to 30; tax bracket 0 to 75; savings return -35 to 35.
            if (Rent < 0 || HomeValue < 0 || DownPayment < 0 || PropertyTaxRate < 0)
            {
                txtError.Text = "Rent,Home Value,Property Tax or down payment amount cannot be negative";
                return;
            }
            else if (AnnualHomeInsurance < 0 || AnnualHomeMaintenance < 0 || MonthlyRenterInsurance < 0 || NumOfYears < 0)
            {
                txtError.Text = "Insurance/Maintenance amount or number of Years cannot be negative";
                return;
            }
            else if (PropertyTaxRate > 10 || RentalAppreciationRate > 15 || RentalAppreciationRate < -10 || HomeAppreciationRate > 25 || HomeAppreciationRate < -25)
            {
                txtError.Text = "Rental/Home value appreciation rate out of range";
                return;
            }
            else if (LoanIntRate < 0 || LoanIntRate > 30)
            {
                txtError.Text = "Loan Interest rate is out of range";
                return;
            }
            else if (MarginalTaxBracket > 75 || SavingsInterestRate > 35 || MarginalTaxBracket < 0 || SavingsInterestRate < -35)
            {
                txtError.Text = "Marginal tax Rate or Savings Interest rate out of range";
                return;
            }
            // Reached only when every box parsed and every range check passed.
            btnDetails.IsEnabled = true;
        }

        /// <summary>
        /// Sends the box text rather than the parsed fields, so values arrive in display form such
        /// as Rent=1,200 or LoanIntRate=4.50, concatenated as is. The button is enabled only after
        /// txtBox_LostFocus succeeds, so the text has already been normalized when this runs.
        /// </summary>
        private void btnDetails_Click(object sender, RoutedEventArgs e)
        {
            string DetailsQS = "Rent=" + txtRent.Text + "&RentInsurance=" + txtRentInsurance.Text + "&RentInflation=" + txtRentInflation.Text + "&HousePrice=" + txtHousePrice.Text + "&DownPayment=" + txtDownPayment.Text;

            DetailsQS += "&HomeInsurance=" + txtHomeInsurance.Text + "&AnnualMaintenance=" + txtAnnualMaintenance.Text + "&PropertyTax=" + txtPropertyTax.Text + "&Houseappreciation=" + txtHouseappreciation.Text;

            DetailsQS += "&LoanIntRate=" + txtLoanIntRate.Text + "&NumYears=" + txtNumYears.Text + "&SavingInterest=" + txtSavingInterest.Text + "&TaxBracket=" + txtTaxBracket.Text;


            NavigationService.Navigate(new Uri("/RentVsBuyResults.xaml?" + DetailsQS, UriKind.Relative));
        }

        //** Store the state of the page and control attributes when the page is navigated from
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            //** The NavigationEventArgs e provides a Uri object that contains the navigation information
            base.OnNavigatedFrom(e);

            //** Call StateUtils.PreserveState for each control that must persist its page state
            StateUtils.PreserveState(State, txtRent);
            // Each box is preserved separately; the same thirteen boxes are restored one by one in
            // OnNavigatedTo.
            StateUtils.PreserveState(State, txtRentInsurance);
            StateUtils.PreserveState(State, txtRentInflation);
            StateUtils.PreserveState(State, txtHousePrice);
            StateUtils.PreserveState(State, txtDownPayment);
            StateUtils.PreserveState(State, txtHomeInsurance);
            StateUtils.PreserveState(State, txtAnnualMaintenance);
            StateUtils.PreserveState(State, txtPropertyTax);
            StateUtils.PreserveState(State, txtHouseappreciation);
            StateUtils.PreserveState(State, txtLoanIntRate);
            StateUtils.PreserveState(State, txtNumYears);
            StateUtils.PreserveState(State, txtSavingInterest);
            StateUtils.PreserveState(State, txtTaxBracket);

            //** Save page controls so we can read them later    
            AppPageData.AddControlValue(GetType().Name, txtRent.Name, txtRent.Text);
            // AppPageData keys each value by the page's type name and the box's Name, the same
            // pair OnNavigatedTo uses to read it back.
            AppPageData.AddControlValue(GetType().Name, txtRentInsurance.Name, txtRentInsurance.Text);
            AppPageData.AddControlValue(GetType().Name, txtRentInflation.Name, txtRentInflation.Text);
            AppPageData.AddControlValue(GetType().Name, txtHousePrice.Name, txtHousePrice.Text);
            AppPageData.AddControlValue(GetType().Name, txtDownPayment.Name, txtDownPayment.Text);

            AppPageData.AddControlValue(GetType().Name, txtHomeInsurance.Name, txtHomeInsurance.Text);
            AppPageData.AddControlValue(GetType().Name, txtAnnualMaintenance.Name, txtAnnualMaintenance.Text);
            AppPageData.AddControlValue(GetType().Name, txtPropertyTax.Name, txtPropertyTax.Text);
            AppPageData.AddControlValue(GetType().Name, txtHouseappreciation.Name, txtHouseappreciation.Text);

            AppPageData.AddControlValue(GetType().Name, txtLoanIntRate.Name, txtLoanIntRate.Text);
            AppPageData.AddControlValue(GetType().Name, txtNumYears.Name, txtNumYears.Text);
            AppPageData.AddControlValue(GetType().Name, txtSavingInterest.Name, txtSavingInterest.Text);
            AppPageData.AddControlValue(GetType().Name, txtTaxBracket.Name, txtTaxBracket.Text);


            //** Set the flag to false to indicate that the page instance has been created, and to skip restoration
            newPageInstance = false;
            // OnNavigatedTo only checks whether this key exists before restoring from State; the
            // stored value itself is never read.
            State["PreservingPageState"] = true;
        }

        /// <summary>
        /// Restores in two layers, State first and AppPageData second, so when both hold values the
        /// AppPageData ones win. Finally it reruns the validation so formatting, fields and
        /// btnDetails match whatever text ended up in the boxes.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            //** Restore the state of the page and control attributes when the page is navigated to
            base.OnNavigatedTo(e);

            //** When reloading the page, check if the page state was previously preserved
            if (newPageInstance)
            {
                // Without the marker, State holds no saved boxes for this page, and the boxes keep
                // their current text.
                if (State.ContainsKey("PreservingPageState"))
                {
                    StateUtils.RestoreState(State, txtRent, "");
                    StateUtils.RestoreState(State, txtRentInsurance, "");
                    StateUtils.RestoreState(State, txtRentInflation, "");
                    StateUtils.RestoreState(State, txtHousePrice, "");
                    StateUtils.RestoreState(State, txtDownPayment, "");
                    StateUtils.RestoreState(State, txtHomeInsurance, "");
                    StateUtils.RestoreState(State, txtAnnualMaintenance, "");
                    StateUtils.RestoreState(State, txtPropertyTax, "");
                    StateUtils.RestoreState(State, txtHouseappreciation, "");
                    StateUtils.RestoreState(State, txtLoanIntRate, "");
                    StateUtils.RestoreState(State, txtNumYears, "");
                    StateUtils.RestoreState(State, txtSavingInterest, "");
                    StateUtils.RestoreState(State, txtTaxBracket, "");
                }
            }

            // Only txtRent is checked as a sentinel for the whole set: a value reading "ERROR" in
            // any letter case, or an empty string, is treated as no saved data, and every box
            // keeps its text. OnNavigatedFrom saves all thirteen boxes together, so one check
            // stands for all of them.
            if (!AppPageData.GetValue(GetType().Name, txtRent.Name).ToUpper().Equals("ERROR"))
            {

                if (AppPageData.GetValue(GetType().Name, txtRent.Name).Length > 0)
                {
                    txtRent.Text = AppPageData.GetValue(GetType().Name, txtRent.Name);
                    txtRentInsurance.Text = AppPageData.GetValue(GetType().Name, txtRentInsurance.Name);
                    txtRentInflation.Text = AppPageData.GetValue(GetType().Name, txtRentInflation.Name);
                    txtHousePrice.Text = AppPageData.GetValue(GetType().Name, txtHousePrice.Name);
                    txtDownPayment.Text = AppPageData.GetValue(GetType().Name, txtDownPayment.Name);

                    txtHomeInsurance.Text = AppPageData.GetValue(GetType().Name, txtHomeInsurance.Name);
                    txtAnnualMaintenance.Text = AppPageData.GetValue(GetType().Name, txtAnnualMaintenance.Name);
                    txtPropertyTax.Text = AppPageData.GetValue(GetType().Name, txtPropertyTax.Name);
                    txtHouseappreciation.Text = AppPageData.GetValue(GetType().Name, txtHouseappreciation.Name);

                    txtLoanIntRate.Text = AppPageData.GetValue(GetType().Name, txtLoanIntRate.Name);
                    txtNumYears.Text = AppPageData.GetValue(GetType().Name, txtNumYears.Name);
                    txtSavingInterest.Text = AppPageData.GetValue(GetType().Name, txtSavingInterest.Name);
                    txtTaxBracket.Text = AppPageData.GetValue(GetType().Name, txtTaxBracket.Name);
                }
            }
            // Passing nulls works because the handler ignores sender and e; this reformats and
            // revalidates the restored text so btnDetails is enabled only when it passes.
            txtBox_LostFocus(null, null);
        }

    }
}
