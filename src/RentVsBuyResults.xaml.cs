/*
 * Shows a rent-versus-buy comparison over a chosen number of years. On navigation, each
 * query-string value that is present replaces the matching field default. AnalyseRentVsBuy then
 * computes the total cost of renting and a set of buying costs and credits, writes each figure to
 * its text block without decimals, and states which choice costs less and by how much. The buying
 * side assumes a 30-year fixed loan and a 1.5% origination fee.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Advertising.Mobile.UI;
using System.Windows.Threading;
using System.IO.IsolatedStorage;

namespace MortgageCalculatorPro
{
    public partial class RentVsBuyResults : PhoneApplicationPage
    {
        double Rent = 1200.00;
        double MonthlyRenterInsurance = 50.00;
        /// <summary>
        /// Has no initializer, so it starts at 0 and rent does not grow unless RentInflation is
        /// passed.
        /// </summary>
        double RentalAppreciationRate;
        double HomeValue = 340000.00;
        double DownPayment = 60000.00;
        double AnnualHomeInsurance = 480.00;
        double AnnualHomeMaintenance = 500.00;
        double HomeAppreciationRate = 2.00;
        double PropertyTaxRate = 1.00;
        double NumOfYears = 5.00;
        double MarginalTaxBracket = 25.00;
        double SavingsInterestRate = 2.00;
        double LoanIntRate = 4.50;

 
        public RentVsBuyResults()
        {
            InitializeComponent();
            AdHelper.InitializeAdControl(myADControl);
            


        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            string querystring = "";
            base.OnNavigatedTo(e);
            if (NavigationContext.QueryString.TryGetValue("Rent", out querystring))
                Rent = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("RentInsurance", out querystring))
                MonthlyRenterInsurance = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("RentInflation", out querystring))
                RentalAppreciationRate = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("HousePrice", out querystring))
                HomeValue = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("DownPayment", out querystring))
                DownPayment = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("HomeInsurance", out querystring))
                AnnualHomeInsurance = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("AnnualMaintenance", out querystring))
                AnnualHomeMaintenance = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("PropertyTax", out querystring))
                PropertyTaxRate = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("Houseappreciation", out querystring))
                HomeAppreciationRate = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("LoanIntRate", out querystring))
                LoanIntRate = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("NumYears", out querystring))
                NumOfYears = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("SavingInterest", out querystring))
                SavingsInterestRate = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("TaxBracket", out querystring))
                MarginalTaxBracket = Convert.ToDouble(querystring);
            
           
            
            
            
           
            AnalyseRentVsBuy();
            
            
  
      }
        private void AnalyseRentVsBuy()
        {
            double totalRentingExpense;
            // Calculate total Rental expense
            totalRentingExpense = 0.00;
            // Rent grows linearly, not compounded: year i costs 12*(Rent + Rent*i*rate/100 +
            // insurance). With Rent 1200, insurance 50 and a 3% rate, year 0 costs 12*1250 =
            // 15,000 and year 1 costs 12*1286 = 15,432. The loop runs once per year and rounds a
            // fractional NumOfYears up.
            for (int i = 0; i < NumOfYears; i++)
            {
                totalRentingExpense = totalRentingExpense + (12 * (Rent + Rent * i * (RentalAppreciationRate / 100) + MonthlyRenterInsurance));
            }

            string rentalCost = ("    " + totalRentingExpense.ToString("N"));
            
            // With the usual two decimal digits in the "N" format, cutting the last three
            // characters drops the separator and cents, so "15,000.00" becomes "15,000". Every
            // figure below uses the same cut.
            tbRentalCost.Text = rentalCost.Substring(0, (rentalCost.Length - 3));
            
            // Caps the down payment at the price, so the loan amount HomeValue - DownPayment never
            // goes below zero.
            if (HomeValue < DownPayment)
                DownPayment = HomeValue;

            // Calculate Total Expenses in buying a house
            double MonthlyInterest, TotalInterest;
            double TotalPropertyTax;
            double PrinciplePayment;
            double TotalPrinciplePayments;
            double InterestPayment;
            double MortgagePayment;
            double RemainingPrinciple;
            double TotalCostHomeAnalysis;

            MonthlyInterest = LoanIntRate/(12 * 100);
            // Fixed 30-year term, matching the assumption text set at the end.
            int NumOfMonths = 30*12;

            // Property tax is a flat share of the starting value each year, not raised with
            // appreciation: 5 * 340,000 * 1% = 17,000.
            TotalPropertyTax = NumOfYears * HomeValue * PropertyTaxRate / 100;
        // Calculate the mortgage payment of if in duration for Mortgage Term
            MortgagePayment = ((HomeValue - DownPayment) * (MonthlyInterest * Math.Pow((1 + MonthlyInterest), NumOfMonths)) / (Math.Pow((1 + MonthlyInterest), NumOfMonths) - 1));
            // At zero interest the annuity formula divides 0 by 0 and gives NaN, so the payment
            // becomes straight principal over 360 months, e.g. 280,000 / 360 = 777.78. Otherwise
            // the defaults give a 280,000 loan at 0.00375 a month, which is about 1,418.72.
            if (MonthlyInterest == 0)
                MortgagePayment = (HomeValue - DownPayment) / NumOfMonths;
            
            string temp = " + " + TotalPropertyTax.ToString("N");
            tbPropertyTax.Text = temp.Substring(0, (temp.Length - 3));
            
            // Counts only the payments made within the analysis period, principal included, not
            // over the full 30-year term.
            temp = ("    " +(MortgagePayment * 12 * NumOfYears).ToString("N"));
   
            tbMortgage.Text = temp.Substring(0, (temp.Length - 3));
            
            
            
            
         // Calculate total interest paid over the mortgage duration
            TotalInterest = 0.00;
            TotalPrinciplePayments = 0.00;
            RemainingPrinciple = (HomeValue - DownPayment);
            
            InterestPayment = 0.00;
            PrinciplePayment = 0.00;

            // Amortizes month by month over the analysis period to sum interest. With a 280,000
            // balance, the first month's interest is 280,000 * 0.00375 = 1,050 and its principal
            // is 1,418.72 - 1,050 = 368.72.
            for (int i = 0; i < (NumOfYears * 12); i++)
            {
                InterestPayment = RemainingPrinciple * LoanIntRate / (12 * 100);
                PrinciplePayment = MortgagePayment - InterestPayment;
                TotalInterest = TotalInterest + InterestPayment;
                TotalPrinciplePayments = TotalPrinciplePayments + PrinciplePayment;
                RemainingPrinciple = RemainingPrinciple - PrinciplePayment;

            }
         
            
            temp = (" + " + (AnnualHomeMaintenance * NumOfYears).ToString("N"));
            tbHomeMaint.Text = temp.Substring(0, (temp.Length - 3));
            temp = (" + " + (AnnualHomeInsurance * NumOfYears).ToString("N"));
            tbPropertyInsurance.Text = temp.Substring(0, (temp.Length - 3));
            // Tax savings are the interest paid times the marginal bracket, shown as a credit.
            temp = (" - " + (TotalInterest * MarginalTaxBracket/100).ToString("N"));
            tbTaxSavings.Text = temp.Substring(0, (temp.Length - 3));
            // Opportunity cost is the compound growth the down payment would have earned: 60,000 *
            // (1.02^5 - 1) ≈ 6,244.85.
            temp = ( " + " +((DownPayment * (Math.Pow((1 + SavingsInterestRate / 100), NumOfYears)) - DownPayment)).ToString("N"));
            tbOpportunityCost.Text = temp.Substring(0, (temp.Length - 3));
            // Appreciation is simple, not compounded: 5 * 2% * 340,000 = 34,000, shown as a
            // credit.
            temp = (" - " + (NumOfYears * HomeAppreciationRate * HomeValue / 100).ToString("N"));
            tbHomeAppreciation.Text = temp.Substring(0, (temp.Length - 3));
            temp = (" + " + ((HomeValue - DownPayment) * 1.5/100).ToString("N"));
            tbOrigination.Text = temp.Substring(0, (temp.Length - 3));

            // Adds the same terms shown above with their displayed signs, so the total agrees with
            // the listed lines.
            TotalCostHomeAnalysis = TotalPropertyTax + (MortgagePayment * 12 * NumOfYears) + (AnnualHomeMaintenance * NumOfYears)+ (AnnualHomeInsurance * NumOfYears) - (TotalInterest * MarginalTaxBracket / 100) + ((DownPayment * (Math.Pow((1 + SavingsInterestRate / 100), NumOfYears)) - DownPayment)) - ( NumOfYears * HomeAppreciationRate * HomeValue / 100);
            TotalCostHomeAnalysis = TotalCostHomeAnalysis + ((HomeValue - DownPayment) * 1.5 / 100);

            // The sign goes into the prefix and only the magnitude is formatted, so a negative
            // total reads " - 12,345" rather than " - -12,345".
            if (TotalCostHomeAnalysis > 0)
            {
                temp = (" + " + TotalCostHomeAnalysis.ToString("N"));
                tbHomeTotal.Text = temp.Substring(0, (temp.Length - 3));
            }
            else
            {
                temp = (" - " + (-TotalCostHomeAnalysis).ToString("N"));
                tbHomeTotal.Text = temp.Substring(0, (temp.Length - 3));
            }
            
            // Equal totals fall to the else branch and report 0 saved by renting.
            if(TotalCostHomeAnalysis < totalRentingExpense)
            {
                double Savings = totalRentingExpense - TotalCostHomeAnalysis;
                temp = Savings.ToString("N");
                // Convert.ToInt32 rounds a fractional year count to the nearest integer, with ties
                // going to the even number.
                tbResult.Text = "You would save $" + temp.Substring(0, (temp.Length - 3)) + " by buying a house rather than renting over " + Convert.ToInt32(NumOfYears).ToString()  + " years";
            }
            else
            {
                double Savings = TotalCostHomeAnalysis - totalRentingExpense;
                temp = Savings.ToString("N");  
                tbResult.Text = "You would save $" + temp.Substring(0, (temp.Length - 3)) + " by renting rather than buying a house over " + Convert.ToInt32(NumOfYears).ToString() + " years";
            }

            tbAssumption.Text = "* Loan term is assumed to be 30 years fixed.\n* Loan origination fee and charges is assumed to be 1.5% of loan amount";
        }
    }
}
