/*
 * Compares paying the loan monthly with a half-month schedule that pays half the payment each
 * period plus one twenty-fourth of it, using loan values from the navigation query string.
 * OnNavigatedTo runs the two schedules in turn. It fills text blocks with each schedule's payment,
 * total interest and payoff date, then shows the interest saved as the difference. The two buttons
 * forward the same eleven values to the chart and amortization pages.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Controls.DataVisualization.Charting;

namespace MortgageCalculatorPro
{
    public partial class MonthlyVS : PhoneApplicationPage
    {
        private DateTime dtStartDate = DateTime.Now.Date;
        /// <summary>
        /// These defaults apply when a key is missing: a 5 percent rate, today's date, and zero for
        /// the other numbers.
        /// </summary>
        private double dLoanAmount, dIntRate = 5;
        private int iLoanterm;
        private double MonthlyPayment, dHouseValue, dPMIPayment, dMonthlyTax, dExtraPayment, dTotalInterest, dTotalEstateTax;

        public MonthlyVS()
        {
            InitializeComponent();
            AdHelper.InitializeAdControl(myADControl);
        }
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            String querystring = "";
            base.OnNavigatedTo(e);
            if (NavigationContext.QueryString.TryGetValue("LoanAmount", out querystring)) dLoanAmount = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("InterestRate", out querystring)) dIntRate = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("LoanTerm", out querystring)) iLoanterm = Convert.ToInt32(querystring);
            if (NavigationContext.QueryString.TryGetValue("LoanStartDate", out querystring)) dtStartDate = Convert.ToDateTime(querystring);
            if (NavigationContext.QueryString.TryGetValue("MonthlyPayment", out querystring)) MonthlyPayment = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("PMIPayment", out querystring)) dPMIPayment = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("HomeValue", out querystring)) dHouseValue = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("MonthlyTax", out querystring)) dMonthlyTax = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("ExtraPayment", out querystring)) dExtraPayment = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("TotalInterest", out querystring)) this.dTotalInterest = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("TotalRealEstateTax", out querystring)) dTotalEstateTax = Convert.ToDouble(querystring);

            // This local dTotalInterest hides the field. The field keeps the value from the query
            // string and is what the buttons forward, while the local one holds the monthly
            // schedule's interest.
            double dRemainBalance = dLoanAmount, dTotalPrincipal = 0, dMonthlyInterest = 0, dTotalInterest = 0;
            // iMonth counts the months finished before the payoff month, because the break comes
            // before the increment.
            int iMonth = 0;
            for (int i = 0; i < iLoanterm * 12; i++)
            {
                // This is the same monthly step as the amortization table: the annual percent is
                // divided by 1200 and principal is capped at the remaining balance.
                double dInterestPmt = dRemainBalance * dIntRate / 1200;
                double dMonthlyPrincipal = MonthlyPayment + dExtraPayment - dInterestPmt;
                if (dMonthlyPrincipal > dRemainBalance) dMonthlyPrincipal = dRemainBalance;
                dMonthlyInterest = dMonthlyInterest + dInterestPmt;
                dTotalPrincipal = dTotalPrincipal + dMonthlyPrincipal;
                dRemainBalance -= dMonthlyPrincipal;
                // For example, if the balance reaches zero at i = 359, iMonth stays 359 and the
                // payoff date is 359 months after the start.
                if (dRemainBalance <= 0) break;
                iMonth++;
            }
            dTotalInterest = dMonthlyInterest;
            // Format N gives group separators and two decimals in the current culture.
            txtMonthlyPayment.Text = "$" + (MonthlyPayment + dExtraPayment).ToString("N");
            // The bi-weekly payment shown is half of the monthly payment plus extra.
            txtBiweeklyPayment.Text = "$" + ((MonthlyPayment + dExtraPayment) / 2).ToString("N");
            txtMonthlyInterest.Text = "$" + dMonthlyInterest.ToString("N");
            txtMonthlyPayoff.Text = dtStartDate.AddMonths(iMonth).ToString("MMM, yyyy");

            // Resets the running values for the second schedule; dTotalInterest has already kept
            // the monthly result.
            dRemainBalance = dLoanAmount; dTotalPrincipal = 0; dMonthlyInterest = 0; iMonth = 0;
            for (int i = 0; i < iLoanterm * 24; i++)
            {
                // These are half-month periods: the annual percent is divided by 2400, and the
                // loop allows twice as many periods as the monthly one.
                double dInterestPmt = dRemainBalance * dIntRate / 2400;
                // Each period applies half the payment plus one twenty-fourth of it, so 24 periods
                // apply 12 + 1 = 13 monthly payments a year. With 1000 a month, each period puts
                // 500 + 41.67 toward the loan.
                double dMonthlyPrincipal = (MonthlyPayment + dExtraPayment) / 2 - dInterestPmt + (MonthlyPayment + dExtraPayment) / 24;
                if (dMonthlyPrincipal > dRemainBalance) dMonthlyPrincipal = dRemainBalance;
                dMonthlyInterest = dMonthlyInterest + dInterestPmt;
                dTotalPrincipal = dTotalPrincipal + dMonthlyPrincipal;
                dRemainBalance -= dMonthlyPrincipal;
                if (dRemainBalance <= 0) break;
                iMonth++;
            }
            txtBiWeeklyInterest.Text = "$" + dMonthlyInterest.ToString("N");
            // Here iMonth counts half-month periods, so integer division by two turns it into
            // months: 359 periods give 179 months.
            txtBiWeeklyPayoff.Text = dtStartDate.AddMonths(iMonth/2).ToString("MMM, yyyy");

            // The savings are the monthly schedule's total interest minus the half-month
            // schedule's total interest.
            txtSavings.Text = "$" + (dTotalInterest - dMonthlyInterest).ToString("N");
        }

        private void btnCharts_Click(object sender, RoutedEventArgs e)
        {
            // This forwards the total interest field from the query string, not the local total
            // computed in OnNavigatedTo.
            String queryString = "LoanAmount=" + dLoanAmount.ToString() + "&InterestRate=" + dIntRate.ToString() + "&LoanTerm=" + iLoanterm.ToString()
             + "&LoanStartDate=" + dtStartDate.ToString() + "&MonthlyPayment=" + MonthlyPayment.ToString();
             queryString = queryString + "&PMIPayment=" + dPMIPayment.ToString() + "&HomeValue=" + dHouseValue.ToString() + "&MonthlyTax=" + dMonthlyTax.ToString()
                +"&ExtraPayment=" + dExtraPayment.ToString() + "&TotalInterest=" + dTotalInterest.ToString() + "&TotalRealEstateTax=" + dTotalEstateTax.ToString();
             NavigationService.Navigate(new Uri("/ChartsFR.xaml?" + queryString, UriKind.Relative));
        }

        private void btnAmort_Click(object sender, RoutedEventArgs e)
        {
            String queryString = "LoanAmount=" + dLoanAmount.ToString() + "&InterestRate=" + dIntRate.ToString() + "&LoanTerm=" + iLoanterm.ToString()
               + "&LoanStartDate=" + dtStartDate.ToString() + "&MonthlyPayment=" + MonthlyPayment.ToString();
            queryString = queryString + "&PMIPayment=" + dPMIPayment.ToString() + "&HomeValue=" + dHouseValue.ToString() + "&MonthlyTax=" + dMonthlyTax.ToString()
               + "&ExtraPayment=" + dExtraPayment.ToString() + "&TotalInterest=" + dTotalInterest.ToString() + "&TotalRealEstateTax=" + dTotalEstateTax.ToString();
            NavigationService.Navigate(new Uri("/Amort.xaml?" + queryString, UriKind.Relative));
        }
    }
}
