/*
 * Shows two charts of the loan's costs, built from values passed in the navigation query string,
 * and swaps which chart is visible every ten seconds. OnNavigatedTo starts the timer, reads the
 * values and adds the cost amounts to a data object held in the page resources. OnNavigatedFrom
 * stops the timer so it does not tick while another page is shown. The button sends the same
 * values on to the monthly versus bi-weekly comparison page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Threading;

namespace MortgageCalculatorPro
{
    public partial class ChartsFR : PhoneApplicationPage
    {
        private double dLoanAmount;
        private int iLoanterm;
        private DateTime dtStartDate = DateTime.Now.Date;
        private double dIntRate = 5;
        private double MonthlyPayment,dHouseValue,dPMIPayment,dMonthlyTax,dExtraPayment,dTotalInterest,dTotalEstateTax;
        /// <summary>
        /// This timer alternates which chart is visible; it is created once in the constructor and
        /// started and stopped by navigation.
        /// </summary>
        private DispatcherTimer dt;

        public ChartsFR()
        {
            InitializeComponent();
            AdHelper.InitializeAdControl(myADControl);
            dt = new DispatcherTimer();
            // Only the milliseconds argument is non-zero, so the interval is 10000 ms.
            dt.Interval = new TimeSpan(0, 0, 0, 0, 10000); //10s
            dt.Tick += new EventHandler(dt_Tick);
        }

        private void dt_Tick(object sender, EventArgs e) //callback
        {
            // After each tick exactly one chart shows. If the first is visible, it is hidden and
            // the second is shown; otherwise the first is shown and the second hidden.
            if (myChart.Visibility.Equals(Visibility.Visible))
            {
                myChart.Visibility = Visibility.Collapsed;
                myChart2.Visibility = Visibility.Visible;
            }
            else
            {
                myChart.Visibility = Visibility.Visible;
                myChart2.Visibility = Visibility.Collapsed;
            }
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            String querystring = "";
            base.OnNavigatedTo(e);
            // The timer starts on every arrival at the page, paired with the Stop in
            // OnNavigatedFrom.
            dt.Start();
            // Missing keys leave the field defaults: a 5 percent rate, today's date, and zero for
            // the rest.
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

            // The data object is declared as a page resource under this key; the as cast gives
            // null if the resource is of another type.
            PaymentOverMortgagePeriod myData = Resources["MortgagePayment"] as PaymentOverMortgagePeriod;
            // PMI is added only when it is positive, so a loan without PMI gets three entries
            // instead of four. Property tax, interest and the loan amount are always added.
            if (dPMIPayment > 0) myData.AddPaymentType("PMI", dPMIPayment);
            myData.AddPaymentType("Property Tax", dTotalEstateTax);
            myData.AddPaymentType("Interest", dTotalInterest);
            myData.AddPaymentType("Principle", dLoanAmount);
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            dt.Stop();
        }

        private void btnMonthlyVs_Click(object sender, RoutedEventArgs e)
        {
            // Forwards the same eleven keys that this page received.
            String queryString = "LoanAmount=" + dLoanAmount.ToString() + "&InterestRate=" + dIntRate.ToString() + "&LoanTerm=" + iLoanterm.ToString()
             + "&LoanStartDate=" + dtStartDate.ToString() + "&MonthlyPayment=" + MonthlyPayment.ToString();
            queryString = queryString + "&PMIPayment=" + dPMIPayment.ToString() + "&HomeValue=" + dHouseValue.ToString() + "&MonthlyTax=" + dMonthlyTax.ToString()
               + "&ExtraPayment=" + dExtraPayment.ToString() + "&TotalInterest=" + dTotalInterest.ToString() + "&TotalRealEstateTax=" + dTotalEstateTax.ToString();
            NavigationService.Navigate(new Uri("/MonthlyVS.xaml?" + queryString, UriKind.Relative));
        }
    }
}
