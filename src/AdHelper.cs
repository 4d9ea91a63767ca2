/*
 * Hands each ad control the next unit ID from a shared rotation. When a control reports an ad
 * error, it hides that control on the UI thread and sets a static flag that pages poll so they can
 * show a fallback.
 */
using System;
using Microsoft.Advertising.Mobile.UI;
using System.Windows;

namespace MortgageCalculatorPro
{
    public static class AdHelper
    {
        static string[] ADUnitID = { "AD_UNIT_ID_1", "AD_UNIT_ID_2", "AD_UNIT_ID_3" };
        static int index = 0;
        public static bool _adError = false;

        public static void InitializeAdControl(AdControl ctrl)
        {
            ctrl.AdUnitId = ADUnitID[index++];

            if (index >= ADUnitID.Length)
                index = 0;

            ctrl.ApplicationId = "AD_APPLICATION_ID";
            ctrl.ErrorOccurred += new System.EventHandler<Microsoft.Advertising.AdErrorEventArgs>(ctrl_AdControlError);
        }

        /// <summary>
        /// BeginInvoke moves the work onto the UI thread, because Visibility may only be changed
        /// there.
        /// </summary>
        private static void ctrl_AdControlError(object sender, EventArgs e)
        {
            Deployment.Current.Dispatcher.BeginInvoke(delegate()
            {
                AdControl ctrl = (AdControl)sender;
                ctrl.Visibility = Visibility.Collapsed;
                _adError = true;

            });
        }
    }
}
