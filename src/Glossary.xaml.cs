/*
 * Shows a fixed HTML page of mortgage term definitions in a web browser control once the page has
 * loaded, and sets up an ad control when the page is constructed.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace MortgageCalculatorPro
{
    public partial class Glossary : PhoneApplicationPage
    {
        /// <summary>
        /// A complete HTML document that is handed to the browser control as a string, so the
        /// definitions ship inside the page and need no separate file or network request to
        /// display.
        /// </summary>
        private string htmlcontent = "<html>\r\n<head>\r\n    <title>Untitled Page</title>\r\n</head>\r\n<body>\r\n\r\n    <p>\r\n        <b>&nbsp;Fixed Rate Mortgage </b>\r\n    </p>\r\n    <p>\r\n        Fixed Rate Mortgage is a Loan where the interest rate on the note remains the \r\n        same through the term of the loan.\r\n    </p>\r\n    <p>\r\n        &nbsp;</p>\r\n    <p>\r\n        <b>Adjustable rate mortgage (ARM)</b></p>\r\n    <p>\r\n&nbsp;An adjustable-rate mortgage (ARM) is a mortgage loan where the interest rate on \r\n        the note is periodically adjusted based on a variety of indices.</p>\r\n    <p>\r\n        &nbsp;</p>\r\n    <p>\r\n        <b>Initial interest rate</b></p>\r\n    <p>\r\n        This is the beginning interest rate on an ARM.</p>\r\n    <p>\r\n        &nbsp;</p>\r\n    <p>\r\n        <b>Loan Term </b>\r\n    </p>\r\n    <p>\r\n        The number of years over which you will repay this loan. The most common \r\n        mortgage terms are 15 years and 30 years.\r\n    </p>\r\n    <p>\r\n        &nbsp;</p>\r\n    <p>\r\n        <b>Months before First Adjustment</b></p>\r\n    <p>\r\n        This is the length of time that the interest rate or loan period on an ARM is \r\n        scheduled to remain unchanged. The rate is reset at the end of this period, and \r\n        the monthly loan payment is recalculated.\r\n    </p>\r\n    <p>\r\n        &nbsp;</p>\r\n    <p>\r\n        <b>Months between Adjustments </b>\r\n    </p>\r\n    <p>\r\n        The number of payment periods between potential adjustments to your interest \r\n        rate. The most common is 12 months, which means your payment could change at \r\n        most once per year.\r\n    </p>\r\n    <p>\r\n        &nbsp;</p>\r\n    <p>\r\n        <b>Expected adjustment </b>\r\n    </p>\r\n    <p>\r\n        The amount you believe that your mortgage&#39;s interest rate will change. This \r\n        amount will be added to or subtracted from your interest rate.\r\n    </p>\r\n    <p>\r\n        &nbsp;</p>\r\n    <p>\r\n        <b>Interest rate cap </b>\r\n    </p>\r\n    <p>\r\n        This is the highest interest rate allowed by your mortgage. Your actual interest \r\n        rate will not be adjusted above this rate.</p>\r\n    <p>\r\n        &nbsp;</p>\r\n    <p>\r\n        <b>Private mortgage insurance (PMI) </b>\r\n    </p>\r\n    <p>\r\n        Private mortgage insurance (PMI) is insurance payable to a lender or trustee for \r\n        a pool of securities that may be required when taking out a mortgage loan. It is \r\n        insurance to offset losses in the case where a mortgagor is not able to repay \r\n        the loan and the lender is not able to recover its costs after foreclosure and \r\n        sale of the mortgaged property    </p>\r\n    <p>\r\n        &nbsp;</p>\r\n    <p>\r\n    <p>\r\n        &nbsp;</p>\r\n    <p>\r\n\r\n</body>\r\n</html>";
        public Glossary()
        {
            // Builds the controls declared in XAML, including wbGloss and myADControl, so both
            // exist before the ad setup below and before the Loaded handler uses the browser.
            InitializeComponent();

            // Ad setup goes through the same shared helper that the other pages call with their
            // own ad control.
            AdHelper.InitializeAdControl(myADControl);
        }

        /// <summary>
        /// Runs on every Loaded event, so each time the page loads the browser is given the same
        /// HTML again rather than keeping what it showed before.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
           
            // Renders the string itself as the page content instead of navigating to an address.
            wbGloss.NavigateToString(htmlcontent);
        }
    }
}
