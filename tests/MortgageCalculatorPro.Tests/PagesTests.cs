/*
 * Exercises the other pages from the menu: Can I Afford's figures, errors, slider and tombstone,
 * Rent vs Buy's errors and results, and a culture whose thousands are grouped with a point. It
 * also covers the Glossary and Current Rates browsers, About's review button and the ARM
 * calculator. Each test opens its page itself, and the ARM cases trace inputs typed over the
 * page's starting values.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using PhoneHost;
using Xunit;

namespace MortgageCalculatorPro.Tests
{
    public class PagesTests : Phone
    {
        [Fact]
        public void CanIAffordShowsConservativeAndAggressiveFigures()
        {
            Hands.Tap("btnAfford");
            Hands.Type("txtIncome", "90000");
            // The results grid stays collapsed until Calculate is tapped.
            Assert.Equal(Visibility.Collapsed, Find<UIElement>("gridResults").Visibility);
            Hands.Tap("btnCalculate");
            Assert.Equal("$1,925.00", Text("txtTotalC"));
            Assert.Equal("$2,268.75", Text("txtTotalA"));
            Assert.Equal("$333.33", Text("txtTaxesC"));
            // The conservative total splits into 333.33 taxes and 1,591.67 mortgage, and the home
            // value is the loan plus 40,000.
            Assert.Equal("$1,591.67", Text("txtMortgageC"));
            Assert.Equal("$314,133.18", Text("txtLoanAmtC"));
            Assert.Equal("$354,133.18", Text("txtHomeValC"));
            Assert.Contains("TextBlock txtHomeValA: $", Hands.Show());

            Hands.Type("txtIntRate", "0");
            Hands.Tap("btnCalculate");
            // At 0% the loan is just 360 months of the 1,591.67 mortgage share: 573,000.
            Assert.Equal("$573,000.00", Text("txtLoanAmtC"));
        }

        [Theory]
        [InlineData("txtIncome", "", "Error: Please correct Annual Income Value")]
        [InlineData("txtIntRate", "20.5", "Error: Interest Rate cannot exceed 20%")]
        public void CanIAffordRefusesBadValues(string box, string text, string error)
        {
            Hands.Tap("btnAfford");
            Hands.Type(box, text);
            Assert.Equal(error, Text("txtError"));
            // Any refused value hides Calculate.
            Assert.Equal(Visibility.Collapsed, Find<UIElement>("btnCalculate").Visibility);
        }

        [Fact]
        public void CanIAffordRateFollowsTheSlider()
        {
            Hands.Tap("btnAfford");
            Hands.Slide("slidIntRate", 3);
            Assert.Equal("6.000", Text("txtIntRate"));
            Hands.Type("txtIntRate", "7");
            // The slider holds half the rate: 3 shows 6.000, and typing 7 moves it to 3.5.
            Assert.Equal(3.5, Find<Slider>("slidIntRate").Value);
        }

        [Fact]
        public void CanIAffordValuesComeBackAfterATombstone()
        {
            Hands.Tap("btnAfford");
            Hands.Type("txtIncome", "120000");
            Hands.Type("txtInsurance", "1500");
            Hands.SwitchAway();
            AppPageData.controlList.Clear();
            Hands.ComeBack();
            Assert.Equal("120,000", Text("txtIncome"));
            // Income comes back grouped and insurance as typed, so only some boxes are
            // reformatted.
            Assert.Equal("1500", Text("txtInsurance"));
        }

        [Theory]
        [InlineData("12a0", "Error: Please correct 'Monthly Rent payment' value")]
        [InlineData("-100", "Rent,Home Value,Property Tax or down payment amount cannot be negative")]
        public void RentVsBuyRefusesBadValues(string rent, string error)
        {
            Hands.Tap("btnRentBuy");
            Hands.Type("txtRent", rent);
            Assert.Equal(error, Text("txtError"));
            // With an error, Details does not leave the page.
            Hands.Tap("btnDetails");
            Assert.IsType<RentVsBuy>(Hands.Page);
        }

        [Fact]
        public void RentVsBuyResultsShowTheCostsAndWhatSaves()
        {
            Hands.Tap("btnRentBuy");
            Hands.Type("txtRent", "1500");
            Hands.Tap("btnDetails");
            Assert.IsType<RentVsBuyResults>(Hands.Page);
            // Rent of 1500 over 5 years totals 98,400, more than the 90,000 of 60 flat months.
            Assert.Equal("    98,400", Text("tbRentalCost"));
            Assert.Equal(" + 17,000", Text("tbPropertyTax"));
            Assert.Equal(" + 68,376", Text("tbHomeTotal"));
            Assert.Equal("You would save $30,023 by buying a house rather than renting over 5 years", Text("tbResult"));

            Hands.Back();
            Hands.Type("txtRent", "900");
            Hands.Tap("btnDetails");
            // Dropping the rent to 900 turns the result to renting.
            Assert.StartsWith("You would save $8,136 by renting", Text("tbResult"));

            Hands.Back();
            Hands.Type("txtLoanIntRate", "0");
            Hands.Tap("btnDetails");
            // At 0% the mortgage line is 46,666, and buying saves again.
            Assert.Equal("    46,666", Text("tbMortgage"));
            Assert.StartsWith("You would save $15,228 by buying", Text("tbResult"));
        }

        [Fact]
        public void RentVsBuyKeepsThousandsWhereThePointGroupsThem()
        {
            Hands.Tap("btnRentBuy");
            CultureInfo region = new CultureInfo("de-DE");
            region.NumberFormat.NumberDecimalDigits = 2;
            // The culture is changed after the page opens, so the later reformatting groups
            // thousands with a point.
            CultureInfo.CurrentCulture = region;
            Hands.Type("txtRent", "1200");
            Hands.Type("txtNumYears", "6");
            Assert.Equal("1.200", Text("txtRent"));
        }

        [Fact]
        public void GlossaryBrowserHoldsTheGlossary()
        {
            Hands.Tap("btnGlossary");
            Assert.Contains("<b>Adjustable rate mortgage (ARM)</b>", Hands.Show());
        }

        [Fact]
        public void AboutOpensTheMarketplaceReview()
        {
            Hands.Tap("btnAbout");
            // The first tap opens About from the menu; the second is the About page's own button
            // of the same name.
            Hands.Tap("btnAbout");
            Assert.Contains("Marketplace: rate and review this app", output.ToString());
        }

        [Fact]
        public void ArmShowsThePaymentsUpToTheCap()
        {
            Hands.Tap("btnARM");
            Hands.Type("txtLoanAmt", "300000");
            Hands.Type("txtIntRate", "5");
            Hands.Type("txtExpectedAdjust", "2");
            Hands.Type("txtRateCap", "9");
            // 300000 at 5% over 30 years gives 1,610.46; the first adjustment to 7% re-amortizes
            // the balance left at that point, and the 9% cap gives the highest payment.
            Assert.Equal("$1,610.46", Text("txtInitialPayment"));
            Assert.Equal("$1,947.08", Text("txtAdjustedPayment"));
            Assert.Equal("$2,302.19", Text("txtMaxPayment"));
        }

        [Fact]
        public void ArmRateNeverFallsBelowZero()
        {
            Hands.Tap("btnARM");
            Hands.Type("txtLoanAmt", "120000");
            Hands.Type("txtIntRate", "1");
            Hands.Type("txtExpectedAdjust", "-2");
            // 1% on 120000 gives 385.97; the rate then falls to 0, so the payment is the balance
            // over the months left, and the maximum stays the initial payment.
            Assert.Equal("$385.97", Text("txtInitialPayment"));
            Assert.Equal("$341.38", Text("txtAdjustedPayment"));
            Assert.Equal("$385.97", Text("txtMaxPayment"));
        }

        [Fact]
        public void ArmRefusesAnEmptyLoanAmount()
        {
            Hands.Tap("btnARM");
            Hands.Type("txtLoanAmt", "");
            Assert.Equal("Error: Please correct Loan Value", Text("txtError"));
            // A failed read leaves every result empty.
            Assert.Equal("", Text("txtInitialPayment"));
        }

        [Fact]
        public void CurrentRatesOpens()
        {
            Hands.Tap("btnCurrent");
            // Show begins with the page's URI, then the page's type name at depth 0.
            Assert.StartsWith("/CurrentIntRate.xaml\nCurrentIntRate\n", Hands.Show());
            Assert.Contains("TextBlock: current rates", Hands.Show());
            Assert.Contains("WebBrowser wbCurrRate", Hands.Show());
        }
    }
}
