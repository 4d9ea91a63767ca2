using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace MortgageCalculatorPro
{
    public partial class App : Application
    {
        // Constructor
        public App()
        {
            InitializeComponent();
            // Page navigation needs the frame as the root visual.
            RootVisual = new PhoneApplicationFrame();
        }

        // Code to execute when the application is closing (eg, user hit Back)
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            // State is also written on deactivation, since a deactivated app may be ended without
            // Closing being raised.
            IsolatedStorageTask.WriteToStore();
        }

        // Code to execute when the application is deactivated (sent to background)
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            IsolatedStorageTask.WriteToStore();
        }
    }
}
