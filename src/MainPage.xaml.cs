/*
 * Runs the start page: it sets up the ad control, loads saved control values from isolated storage
 * into AppPageData, and sends each button to its calculator or information page. A timer that
 * ticks every five seconds polls AdHelper._adError. Once an ad has failed, the timer hides the ad
 * control and cycles a bottom image through six local pictures. Tapping that image opens the store
 * detail page for the identifier at the same index. Pressing Back asks for confirmation before
 * leaving.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Tasks;
using System.Windows.Threading;
namespace MortgageCalculatorPro
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// AppAdImage and AppIdentifier are read with the same AdIndex, so entry n of each must
        /// stay paired and both arrays must keep the same length.
        /// </summary>
        string[] AppAdImage = { "AD01.png", "AD02.png","EL01.png","EL02.png","TP01.png","TP02.png" };
        string[] AppIdentifier = new string[6] {
            "00000000-0000-0000-0000-000000000001",
            "00000000-0000-0000-0000-000000000001",
            "00000000-0000-0000-0000-000000000002",
            "00000000-0000-0000-0000-000000000002",
            "00000000-0000-0000-0000-000000000003",
            "00000000-0000-0000-0000-000000000003"
        };
        /// <summary>
        /// Starts at -1 so that the first increment in dt_Tick shows the image at index 0.
        /// </summary>
        int AdIndex=-1;

        // Constructor
        public MainPage()
        {
            InitializeComponent();

            AdHelper.InitializeAdControl(myADControl);
            btnFixed.IsEnabled = true;
            btnAfford.IsEnabled = true;
            btnCurrent.IsEnabled = true;
            btnARM.IsEnabled = true;
            btnAbout.IsEnabled = true;
            btnGlossary.IsEnabled = true;
            btnRentBuy.IsEnabled = true;
            btnQandA.IsEnabled = true;
            
            // This runs before the user can tap any button, so AppPageData already holds the saved
            // values when another page opens.
            IsolatedStorageTask.ReadFromStore();
            DispatcherTimer LogoTimer = new DispatcherTimer();
            // The arguments are days, hours, minutes, seconds and milliseconds, so this is 5000
            // ms: one tick every five seconds.
            LogoTimer.Interval = new TimeSpan(0, 0, 0, 0, 5000);
            LogoTimer.Tick += new EventHandler(dt_Tick);
            LogoTimer.Start();
        }
        void dt_Tick(object sender, EventArgs e)
        {
            if (AdHelper._adError == true)
            {
                imgBottom.Visibility = Visibility.Visible;
                myADControl.Visibility = Visibility.Collapsed;
                // Each tick moves one image forward and wraps, so the indices run 0 through 5 and
                // then return to 0.
                AdIndex++;
                if (AdIndex >= AppAdImage.Length)
                    AdIndex = 0;
                imgBottom.Source = new BitmapImage(new Uri("/MortgageCalculatorPro;component/" + AppAdImage[AdIndex], UriKind.Relative));
            }
        }
        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MessageBoxResult result =
            MessageBox.Show("Are you sure you want to quit?",
            "Mortgage Calculator Pro",
            MessageBoxButton.OKCancel);

            if (result == MessageBoxResult.Cancel)
            {
                // Cancelling the event keeps the user on this page; choosing OK lets the Back
                // press go ahead.
                e.Cancel = true;
            }
        }

        private void btnFixed_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/FixedRate.xaml", UriKind.Relative));
        }

        private void btnAfford_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/CanIAfford.xaml", UriKind.Relative));
        }

        private void btnCurrent_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/CurrentIntRate.xaml", UriKind.Relative));
        }

        private void btnARM_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/ARM.xaml", UriKind.Relative));
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));

        }

        private void btnGloss_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/Glossary.xaml", UriKind.Relative));
        }

        private void imgBottom_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MarketplaceDetailTask marketTask = new MarketplaceDetailTask();
            // Uses the identifier paired with the image currently on screen.
            marketTask.ContentIdentifier = AppIdentifier[AdIndex];
            marketTask.Show();
        }

        private void btnRentBuy_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/RentVsBuy.xaml", UriKind.Relative));
        }

        private void btnQandA_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/QandA.xaml", UriKind.Relative));
        }
    }
}
