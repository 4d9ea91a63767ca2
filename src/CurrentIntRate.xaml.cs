/*
 * Code-behind for a page that only loads its layout and sets up its ad control; it holds no logic
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace MortgageCalculatorPro
{
    public partial class CurrentIntRate : PhoneApplicationPage
    {
        public CurrentIntRate()
        {
            InitializeComponent();

            AdHelper.InitializeAdControl(myADControl);
        }
    }
}
