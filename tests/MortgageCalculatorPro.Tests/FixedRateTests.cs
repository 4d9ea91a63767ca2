/*
 * Exercises the Fixed Rate page and the pages it leads to. It covers the payment, tax and PMI
 * figures as values are typed, key filtering and error messages, the sliders, and the Details,
 * Charts and monthly-versus-biweekly pages. It also checks values kept across a tombstone, a later
 * visit and a restart. xUnit builds the class anew for each test, so each test begins by opening
 * the page from the menu.
 */
using System;
using System.Linq;
using System.Windows;
using PhoneHost;
using Xunit;

namespace MortgageCalculatorPro.Tests
{
    public class FixedRateTests : Phone
    {
        public FixedRateTests()
        {
            Hands.Tap("btnFixed");
        }

        [Fact]
        public void ShowsPaymentTaxAndPmiForTypedValues()
        {
            Hands.Type("txtHomeVal", "400000");
            Hands.Type("txtLoanAmt", "320000");
            Hands.Type("txtIntRate", "6");
            Hands.Type("txtLoanTerm", "15");
            Hands.Type("txtRealEstate", "1");
            // Principal and interest on 320000 at 6% over 180 months is about 2700.34, and 333.33
            // tax (1% of 400000 over 12) brings it to 3033.68; the loan is exactly 80% of the home
            // value, so PMI is 0.
            Assert.Equal("$3033.68", Text("txtResult1"));
            Assert.Equal("$333.33", Text("txtResult2"));
            Assert.Equal("$0.00", Text("txtResult3"));
            Assert.Equal("400,000", Text("txtHomeVal"));
        }

        [Fact]
        public void RefusesKeysOtherThanDigitsAndPoint()
        {
            // The comma and the letter are refused at the key press, so only 5.5 reaches the box.
            Hands.Type("txtIntRate", "5,a.5");
            Assert.Equal("5.5", Text("txtIntRate"));
        }

        [Fact]
        public void EmptyHomeValueIsAnErrorAndHidesDetails()
        {
            Hands.Type("txtHomeVal", "");
            Assert.Equal("Error: Please correct Home Value", Text("txtError"));
            Assert.Equal(Visibility.Collapsed, Find<UIElement>("btnDetails").Visibility);
            Assert.Equal("", Text("txtResult1"));
        }

        [Fact]
        public void EmptyDecimalOrZeroLoanTermIsAnErrorAndCalculateWaits()
        {
            // Empty, 0 and the decimal 15.5 are all refused, and Calculate leaves txtResult empty
            // while the error stands.
            Hands.Type("txtLoanTerm", "");
            Assert.Equal("Error: Please correct Loan Term value", Text("txtError"));
            Hands.Type("txtLoanTerm", "0");
            Hands.Tap("btnCal");
            Assert.Equal("Error: Please correct Loan Term value", Text("txtError"));
            Assert.Equal("", Text("txtResult"));
            Hands.Type("txtLoanTerm", "15.5");
            Hands.Tap("btnCal");
            Assert.Equal("Error: Please correct Loan Term value", Text("txtError"));
            Assert.Equal("", Text("txtResult"));
        }

        [Fact]
        public void ZeroInterestRateSharesTheLoanEvenly()
        {
            // At 0% the starting 240000 loan over 360 months is 666.67 a month, and 312.50 monthly
            // tax brings it to 979.17.
            Hands.Type("txtIntRate", "0");
            Assert.Equal("$979.17", Text("txtResult1"));
            Hands.Tap("btnCal");
            Assert.StartsWith(" Your monthly payments are $979.17", Text("txtResult"));
        }

        [Theory]
        [InlineData("30", "200000", "0.0")]
        [InlineData("30", "212500", "0.32")]
        [InlineData("15", "212500", "0.19")]
        [InlineData("30", "230000", "0.78")]
        [InlineData("15", "240000", "0.79")]
        public void LoanOverEightyPercentSetsPmiFromTheTable(string term, string loan, string pmi)
        {
            // Against a 250000 home, 200000 is 80% and gets no PMI, 212500 is 85%, 230000 is 92%
            // and 240000 is 96%, and each rate is read for the loan term.
            Hands.Type("txtHomeVal", "250000");
            Hands.Type("txtLoanTerm", term);
            Hands.Type("txtLoanAmt", loan);
            Assert.Equal(pmi, Text("txtPMI"));
        }

        [Fact]
        public void LoanOverHomeValueIsRefused()
        {
            Hands.Type("txtLoanAmt", "400000");
            Assert.Equal("Loan Amount cannot be more than Home Value", Text("txtError"));
        }

        [Fact]
        public void SlidersSetRateAndTerm()
        {
            // slidTerm 3 gives 15 years; at 6.25%, principal and interest on 240000 is about
            // 2057.81, and 312.50 tax gives 2370.31.
            Hands.Slide("slidIntRate", 3.1);
            Hands.Slide("slidTerm", 3);
            Assert.Equal("6.250", Text("txtIntRate"));
            Assert.Equal("15", Text("txtLoanTerm"));
            Assert.Equal("$2370.31", Text("txtResult1"));
        }

        [Fact]
        public void DetailsShowTotalsAndPayoff()
        {
            Hands.Pick("dpLoanStart", new DateTime(2027, 3, 1));
            Assert.Equal("3/1/2027", Text("txtLoanStart"));
            Hands.Tap("btnDetails");
            Assert.IsType<Details>(Hands.Page);
            Assert.Equal("30 Years Fixed at 4.5%", Text("txtLoanType"));
            Assert.Equal("$1,216.04", Text("txtMonthlyPayment"));
            // The total is the unrounded monthly payment times 360, and the interest is that total
            // less the 240000 loan; 360 payments from March 2027 end in February 2057.
            Assert.Equal("$437,776.11", Text("txtTotalPayment"));
            Assert.Equal("$197,776.11", Text("txtTotalInterest"));
            Assert.Equal("Feb, 2057", Text("txtPayOffDate"));
            Assert.DoesNotContain("txtIntSavings", Hands.Show());
        }

        [Fact]
        public void DetailsShowEarlyPayoffWithAnExtraPayment()
        {
            Hands.Pick("dpLoanStart", new DateTime(2027, 3, 1));
            Hands.Type("txtExtra", "200");
            Hands.Tap("btnDetails");
            Assert.Equal("Early PayOff Date", Text("tbPayOffDate"));
            // An extra 200 a month cuts the loan to 270 payments, so the last one falls 269 months
            // after March 2027, in August 2049.
            Assert.Equal("Total of 270 Payments", Text("tbTerm"));
            Assert.Equal("Aug, 2049", Text("txtPayOffDate"));
            // The savings line shows only when there is an early payoff.
            Assert.Contains("TextBlock txtIntSavings: " + Text("txtIntSavings"), Hands.Show());
        }

        [Fact]
        public void ChartsHoldEachPaymentTypeAndSwapEveryTenSeconds()
        {
            Hands.Tap("btnDetails");
            Hands.Tap("btnCharts");
            PaymentOverMortgagePeriod payments = (PaymentOverMortgagePeriod)Hands.Page.Resources["MortgagePayment"];
            // Property Tax holds 3750 a year over 30 years, shown as 112,500.00; Principle holds
            // the 240000 loan.
            Assert.Equal(new[] { "Property Tax", "Interest", "Principle" }, payments.Select(p => p.Key));
            Assert.Equal(240000, payments.Last().Value);
            Assert.Contains("Chart myChart: Property Tax: 112,500.00", Hands.Show());

            // Ten seconds swap the first chart for the second.
            Hands.Wait(10);
            Assert.Equal(Visibility.Collapsed, Find<UIElement>("myChart").Visibility);
            Assert.Contains("Chart myChart2: Property Tax", Hands.Show());

            Hands.Tap("btnMonthlyVs");
            Hands.Back();
            // Coming back to Charts still lists three types, not six.
            payments = (PaymentOverMortgagePeriod)Hands.Page.Resources["MortgagePayment"];
            Assert.Equal(new[] { "Property Tax", "Interest", "Principle" }, payments.Select(p => p.Key));
            Hands.Wait(10);
            UIElement chart = Find<UIElement>("myChart");
            Assert.Equal(Visibility.Visible, chart.Visibility);

            // After leaving Charts, ten more seconds leave the old page's chart as it was, so the
            // swapping stops with the page.
            Hands.Back();
            Hands.Wait(10);
            Assert.Equal(Visibility.Visible, chart.Visibility);
        }

        [Fact]
        public void ChartsHoldPmiWhenThereIsAny()
        {
            Hands.Type("txtLoanAmt", "285000");
            Hands.Tap("btnDetails");
            Hands.Tap("btnCharts");
            PaymentOverMortgagePeriod payments = (PaymentOverMortgagePeriod)Hands.Page.Resources["MortgagePayment"];
            // A 285000 loan brings PMI, which leads the list.
            Assert.Equal("PMI", payments.First().Key);
        }

        [Fact]
        public void MonthlyVsBiWeeklyShowsTheSavingsAndAmortizationTheTable()
        {
            Hands.Pick("dpLoanStart", new DateTime(2027, 3, 1));
            Hands.Tap("btnDetails");
            Hands.Tap("btnCharts");
            Hands.Tap("btnMonthlyVs");
            // The biweekly payment is half of the monthly 1,216.04.
            Assert.Equal("$608.02", Text("txtBiweeklyPayment"));
            Assert.Equal("$197,776.11", Text("txtMonthlyInterest"));
            Assert.Equal("Feb, 2057", Text("txtMonthlyPayoff"));
            Assert.Equal("$164,164.94", Text("txtBiWeeklyInterest"));
            Assert.Equal("$33,611.16", Text("txtSavings"));

            Hands.Tap("btnAmort");
            string screen = Hands.Show();
            Assert.Contains("WebBrowser wbAmort: <table", screen);
            // The first amortization row is March 2027 with the full 240000.
            Assert.Contains("Mar 2027</FONT></td><td><FONT SIZE=\"6\">240000.0</FONT>", screen);
        }

        [Fact]
        public void TypedValuesComeBackAfterATombstoneThroughState()
        {
            Hands.Type("txtHomeVal", "350000");
            Hands.Type("txtLoanAmt", "300000");
            Hands.SwitchAway();
            // Switching away writes the store, and clearing controlList then means the values can
            // come back only from the page's State.
            Assert.Contains("ControlName=\"txtHomeVal\" ControlValue=\"350,000\"", Store());
            AppPageData.controlList.Clear();
            Hands.ComeBack();
            Assert.IsType<FixedRate>(Hands.Page);
            Assert.Equal("350,000", Text("txtHomeVal"));
            Assert.Equal("300,000", Text("txtLoanAmt"));
        }

        [Fact]
        public void TypedValuesComeBackOnTheNextVisitAndAfterARestart()
        {
            Hands.Type("txtLoanAmt", "200000");
            Hands.Pick("dpLoanStart", new DateTime(2030, 1, 1));
            // Of the two picks, the last is kept.
            Hands.Pick("dpLoanStart", DateTime.Now.AddMonths(1));
            Hands.Back();
            Hands.Tap("btnFixed");
            Assert.Equal("200,000", Text("txtLoanAmt"));
            Assert.Equal(DateTime.Now.AddMonths(1).ToShortDateString(), Text("txtLoanStart"));

            // After quitting with ok and restarting, the loan shows as it was stored.
            Hands.Back();
            Answer("ok");
            Hands.Back();
            Restart();
            Hands.Tap("btnFixed");
            Assert.Equal("200,000", Text("txtLoanAmt"));
        }
    }
}
