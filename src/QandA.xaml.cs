/*
 * Page whose content comes from XAML; its code only builds the controls and sets up the ad control
 * through AdHelper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace MortgageCalculatorPro
{
    public partial class QandA : PhoneApplicationPage
    {
        public QandA()
        {
            InitializeComponent();

            AdHelper.InitializeAdControl(myADControl);
        }
    }
}
