// Stand-in for the user's hands on the phone: the touch screen, keyboard, back key, time passing and switching away,
// and the screen as text. The example host and the tests drive the app through these calls.
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Controls;

namespace PhoneHost
{
    public static class Hands
    {
        static PhoneApplicationFrame Frame
        {
            get { return (PhoneApplicationFrame)Application.Current.RootVisual; }
        }

        public static PhoneApplicationPage Page
        {
            get { return (PhoneApplicationPage)Frame.Content; }
        }

        public static bool Closed
        {
            get { return Frame.Closed; }
        }

        // Starts the created application as the phone does, on its first page
        public static void Launch(string uri)
        {
            Frame.Navigate(new Uri(uri, UriKind.Relative));
            Settle();
        }

        public static void Tap(string name)
        {
            UIElement element = OnScreen(name);
            if (element is Button)
                ((Button)element).OnClick();
            else
                element.OnMouseLeftButtonDown();
            Settle();
        }

        // Focuses the text box and replaces its text key by key, then leaves it
        public static void Type(string name, string text)
        {
            TextBox box = (TextBox)OnScreen(name);
            box.Text = "";
            foreach (char c in text)
            {
                KeyEventArgs key = new KeyEventArgs(char.IsDigit(c) ? Key.D0 + (c - '0') : Key.Unknown, c == '.' ? 190 : char.ToUpperInvariant(c));
                box.OnKeyDown(key);
                if (!key.Handled)
                    box.Text += c;
            }
            box.OnLostFocus();
            Settle();
        }

        public static void Slide(string name, double value)
        {
            Slider slider = (Slider)OnScreen(name);
            slider.Value = value;
            slider.OnManipulationCompleted();
            Settle();
        }

        public static void Pick(string name, DateTime date)
        {
            ((DatePicker)OnScreen(name)).Value = date;
            Settle();
        }

        public static void Back()
        {
            Frame.PressBack();
            Settle();
        }

        public static void Wait(double seconds)
        {
            Deployment.Current.Dispatcher.Pass(TimeSpan.FromSeconds(seconds));
            Settle();
        }

        // Switching away ends the app's process; what it held in memory a test may drop before coming back
        public static void SwitchAway()
        {
            Frame.SwitchAway();
        }

        public static void ComeBack()
        {
            Frame.ComeBack();
            Settle();
        }

        // The screen: the page's URI, then each visible element indented by depth, with its name and text
        public static string Show()
        {
            StringBuilder screen = new StringBuilder(Frame.Source.OriginalString + "\n");
            Print(screen, Page, 0);
            return screen.ToString();
        }

        static void Print(StringBuilder screen, UIElement element, int depth)
        {
            if (element.Visibility != Visibility.Visible)
                return;
            string indent = new string(' ', 2 * depth);
            FrameworkElement named = element as FrameworkElement;
            screen.Append(indent + element.GetType().Name + (string.IsNullOrEmpty(named?.Name) ? "" : " " + named.Name));
            if (element is Control && !((Control)element).IsEnabled)
                screen.Append(" (disabled)");
            if (!string.IsNullOrEmpty(element.Shown))
                screen.Append(": " + element.Shown.Replace("\n", "\n" + indent + "    "));
            screen.Append("\n");
            foreach (UIElement child in element.VisualChildren)
                Print(screen, child, depth + 1);
        }

        static UIElement OnScreen(string name)
        {
            UIElement element = Page.FindName(name) as UIElement;
            if (element == null || !element.IsShown)
                throw new InvalidOperationException(name + " is not on the screen");
            return element;
        }

        static void Settle()
        {
            Deployment.Current.Dispatcher.RunQueue();
        }
    }
}
