/*
 * Shows the about page with an ad control set up at construction, and a button that opens the
 * phone's marketplace review screen for this app.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace MortgageCalculatorPro
{
    public partial class About : PhoneApplicationPage
    {
        public About()
        {
            InitializeComponent();
            AdHelper.InitializeAdControl(myADControl);
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            MarketplaceReviewTask oMarkTask = new MarketplaceReviewTask();
            oMarkTask.Show();
        }
    }
}
