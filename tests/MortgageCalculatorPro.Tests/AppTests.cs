/*
 * Checks the app as a whole through Hands: the menu's buttons and Back, the quit question, saved
 * values that survive a quit and restart, the house ads shown while the ad control is collapsed,
 * and that a second visit to a page saves its controls without adding entries.
 */
using System.Windows;
using PhoneHost;
using Xunit;

namespace MortgageCalculatorPro.Tests
{
    public class AppTests : Phone
    {
        [Fact]
        public void StartsOnTheMenu()
        {
            Assert.IsType<MainPage>(Hands.Page);
            Assert.Contains("Button btnFixed: Fixed Rate", Hands.Show());
        }

        /// <summary>
        /// Each row taps one menu button and expects that page type, and Back must then bring the
        /// menu again.
        /// </summary>
        [Theory]
        [InlineData("btnFixed", typeof(FixedRate))]
        [InlineData("btnAfford", typeof(CanIAfford))]
        [InlineData("btnRentBuy", typeof(RentVsBuy))]
        [InlineData("btnARM", typeof(ARM))]
        [InlineData("btnCurrent", typeof(CurrentIntRate))]
        [InlineData("btnGlossary", typeof(Glossary))]
        [InlineData("btnQandA", typeof(QandA))]
        [InlineData("btnAbout", typeof(About))]
        public void MenuOpensEachPageAndBackReturns(string button, System.Type page)
        {
            Hands.Tap(button);
            Assert.IsType(page, Hands.Page);
            Hands.Back();
            Assert.IsType<MainPage>(Hands.Page);
        }

        [Fact]
        public void BackOnTheMenuAsksAndCancelStays()
        {
            // The answer is set before Back because the quit question is asked while the back
            // press is handled.
            Answer("cancel");
            Hands.Back();
            Assert.Contains("Are you sure you want to quit?", output.ToString());
            Assert.False(Hands.Closed);
            Assert.IsType<MainPage>(Hands.Page);
        }

        [Fact]
        public void QuittingWritesSavedValuesThatTheNextStartReads()
        {
            Hands.Tap("btnRentBuy");
            Hands.Type("txtRent", "1300");
            Hands.Back();
            Answer("ok");
            Hands.Back();
            Assert.True(Hands.Closed);
            // The typed 1300 is saved in its grouped display form, under the page and control
            // names.
            Assert.Contains("PageName=\"RentVsBuy\" ControlName=\"txtRent\" ControlValue=\"1,300\"", Store());

            Restart();
            Hands.Tap("btnRentBuy");
            Assert.Equal("1,300", Text("txtRent"));
        }

        [Fact]
        public void HouseAdsReplaceTheFailedAdControlAndOpenTheMarketplace()
        {
            Assert.Equal(Visibility.Collapsed, Find<UIElement>("myADControl").Visibility);
            Assert.Equal(Visibility.Collapsed, Find<UIElement>("imgBottom").Visibility);

            // Five seconds of timer time bring in the first house ad; ten more swap it for another
            // image.
            Hands.Wait(5);
            Assert.Contains("Image imgBottom: /MortgageCalculatorPro;component/AD01.png", Hands.Show());
            Hands.Tap("imgBottom");
            Assert.Contains("Marketplace: details of app 00000000-0000-0000-0000-000000000001", output.ToString());

            Hands.Wait(10);
            Assert.Contains("EL01.png", Hands.Show());
        }

        [Fact]
        public void SecondVisitOfAPageSavesItsControlsAgain()
        {
            Hands.Tap("btnRentBuy");
            Hands.Back();
            Hands.Tap("btnRentBuy");
            Hands.Type("txtRent", "900");
            Hands.Back();
            // Two visits still leave 13 entries for the page, so the second save replaced each
            // entry, and the 900 typed later is the value held.
            Assert.Equal(13, AppPageData.controlList.FindAll(pc => pc.PageName == "RentVsBuy").Count);
            Assert.Equal("900", AppPageData.GetValue("RentVsBuy", "txtRent"));
        }
    }
}
