/*
 * Builds a year-by-year amortization table as HTML from loan figures passed in the navigation
 * query string, and shows it in a browser control. OnNavigatedTo reads the values into fields,
 * runs a month-by-month schedule and stores the markup in htmlContent. The Loaded handler then
 * displays that markup. The charts button forwards the same eleven values to the chart page, and
 * the other pages here read and write these same keys.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace MortgageCalculatorPro
{
    public partial class Amort : PhoneApplicationPage
    {
        private double dLoanAmount;
        private int iLoanterm;
        /// <summary>
        /// These are the defaults used when the query string lacks a key: today for the start date,
        /// 5 percent for the rate, and zero for the other numbers.
        /// </summary>
        private DateTime dtStartDate = DateTime.Now.Date;
        private double dIntRate = 5;
        private double MonthlyPayment, dHouseValue, dPMIPayment, dMonthlyTax, dExtraPayment, dTotalInterest, dTotalEstateTax;
        private String htmlContent = "<table border=\"1\" WIDTH=100%>";

        public Amort()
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
            if (NavigationContext.QueryString.TryGetValue("TotalInterest", out querystring)) dTotalInterest = Convert.ToDouble(querystring);
            if (NavigationContext.QueryString.TryGetValue("TotalRealEstateTax", out querystring)) dTotalEstateTax = Convert.ToDouble(querystring);

            // The string is reset because OnNavigatedTo can run again on the same page instance;
            // without the reset, a new table would be appended after the old one.
            htmlContent = "<table border=\"1\" WIDTH=100%>";
            // dMonthlyInterest is not one month's amount: it adds up the interest over all months
            // so far and feeds the last column.
            double dRemainBalance=dLoanAmount, dTotalPrincipal=0, dMonthlyInterest=0;
            int i = 0, j=0; //i = serial, j = month
            // A loan term of zero years makes this loop run no times, which leaves an empty table.
            for (j = 0; j < iLoanterm * 12; j++)
            {
                // This turns the annual percentage into a monthly fraction: at 5 percent on a
                // 200000 balance, 200000 * 5 / 1200 = 833.33 of interest this month.
                double dInterestPmt = dRemainBalance * dIntRate/1200;
                // Principal is what the payment plus any extra leaves after interest; with a
                // 1073.64 payment and no extra, the first month above gives 240.31.
                double dMonthlyPrincipal = MonthlyPayment - dInterestPmt + dExtraPayment;
                // The last payment is capped at the balance, so the balance lands on zero and the
                // break below ends the loop instead of the balance going negative.
                if (dMonthlyPrincipal > dRemainBalance) dMonthlyPrincipal = dRemainBalance;
                dMonthlyInterest = dMonthlyInterest + dInterestPmt;
                dTotalPrincipal = dTotalPrincipal + dMonthlyPrincipal;
                // A header row is inserted when the row counter and the month index are both
                // multiples of 12. With no early payoff, that happens at month 0 and again at
                // month 12, after the twelve monthly rows of the first year.
                if (i % 12 == 0 && j % 12 ==0)
                {
                    htmlContent += "<tr bgcolor=#00FF00><td><FONT SIZE=\"5\">Date</FONT></td><td><FONT SIZE=\"5\">Starting Balance</FONT></td><td><FONT SIZE=\"5\">Principle Paid</FONT></td>"+
                        "<td><FONT SIZE=\"5\">Interest Paid</FONT></td>" +
                        "<td><FONT SIZE=\"5\">Total Principle paid</FONT></td><td><FONT SIZE=\"5\">Total Interest paid</FONT></td></tr>";
                }
                // The balance is reduced before the row is written, so the rows add
                // dMonthlyPrincipal back to show the balance at the start of the month.
                dRemainBalance = dRemainBalance - dMonthlyPrincipal;
                // Rows are written for every month of the first year and then only the first month
                // of each later year. A row is also written for any month whose balance converts
                // to 0 under Convert.ToInt32 rounding (from -0.5 to 0.5), which catches the payoff
                // month.
                if (j < 12 || j % 12 == 0 || Convert.ToInt32(dRemainBalance)==0)
                {
                    // i counts the rows written, and its parity picks the row colour: the first
                    // row (i = 1) gets the tinted background and the next one is white.
                    i++;
                    if (i % 2 ==0) htmlContent += "<tr bgcolor=#FFFFFF><td><FONT SIZE=\"5\">" + dtStartDate.AddMonths(j).ToString("MMM") + " " +
                         dtStartDate.AddMonths(j).Year.ToString() + "</FONT></td><td><FONT SIZE=\"6\">" + (dRemainBalance + dMonthlyPrincipal).ToString("####0.0") + "</FONT></td>" +
                     "<td><FONT SIZE=\"6\">" + dMonthlyPrincipal.ToString("####0.0") + "</FONT></td><td><FONT SIZE=\"6\">" + dInterestPmt.ToString("####0.0") + "</FONT></td>" +
                     "<td><FONT SIZE=\"6\">" + dTotalPrincipal.ToString("####0.0") + "</FONT></td><td><FONT SIZE=\"6\">" + dMonthlyInterest.ToString("####0.0") + "</FONT></td></tr>";
                    else htmlContent += "<tr bgcolor=#eee8aa><td><FONT SIZE=\"5\">" + dtStartDate.AddMonths(j).ToString("MMM") + " " +
                        dtStartDate.AddMonths(j).Year.ToString() + "</FONT></td><td><FONT SIZE=\"6\">" + (dRemainBalance + dMonthlyPrincipal).ToString("####0.0") + "</FONT></td>" +
                     "<td><FONT SIZE=\"6\">" + dMonthlyPrincipal.ToString("####0.0") + "</FONT></td><td><FONT SIZE=\"6\">" + dInterestPmt.ToString("####0.0") + "</FONT></td>" +
                     "<td><FONT SIZE=\"6\">" + dTotalPrincipal.ToString("####0.0") + "</FONT></td><td><FONT SIZE=\"6\">" + dMonthlyInterest.ToString("####0.0") + "</FONT></td></tr>"; 
                }
                if (dRemainBalance <= 0) break; //paid off 
            }
            htmlContent += "</table>";
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Loads the markup that OnNavigatedTo built into the browser control.
            wbAmort.NavigateToString(htmlContent);
        }

        private void btnCharts_Click(object sender, RoutedEventArgs e)
        {
            // The query string is rebuilt from the fields. Numbers and the date go through
            // ToString in the current culture, and the receiving page parses them back with
            // Convert in that same culture.
            String queryString = "LoanAmount=" + dLoanAmount.ToString() + "&InterestRate=" + dIntRate.ToString() + "&LoanTerm=" + iLoanterm.ToString()
             + "&LoanStartDate=" + dtStartDate.ToString() + "&MonthlyPayment=" + MonthlyPayment.ToString();
            queryString = queryString + "&PMIPayment=" + dPMIPayment.ToString() + "&HomeValue=" + dHouseValue.ToString() + "&MonthlyTax=" + dMonthlyTax.ToString()
               + "&ExtraPayment=" + dExtraPayment.ToString() + "&TotalInterest=" + dTotalInterest.ToString() + "&TotalRealEstateTax=" + dTotalEstateTax.ToString();
            NavigationService.Navigate(new Uri("/ChartsFR.xaml?" + queryString, UriKind.Relative));
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
