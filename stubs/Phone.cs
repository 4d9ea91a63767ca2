// Stand-in for the Windows Phone SDK and toolkit: pages, the frame and its navigation, the application service,
// the browser and date picker, the Marketplace tasks and the Microsoft Advertising ad control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; } = new Dictionary<string, string>();
    }

    public class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; internal set; }
        /// <summary>
        /// State is a plain dictionary that can be read at any time, unlike the phone, which throws
        /// when State is used outside OnNavigatedTo and OnNavigatedFrom.
        /// </summary>
        public IDictionary<string, object> State { get; internal set; }

        public event EventHandler<CancelEventArgs> BackKeyPress;

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        internal void NavigatedTo()
        {
            OnNavigatedTo(new NavigationEventArgs());
            OnLoaded();
        }

        internal void NavigatedFrom()
        {
            OnNavigatedFrom(new NavigationEventArgs());
        }

        internal bool BackKeyCancelled()
        {
            CancelEventArgs e = new CancelEventArgs();
            BackKeyPress?.Invoke(this, e);
            return e.Cancel;
        }
    }

    // Keeps the pages gone through, each with its URI and State; tombstoning drops their instances
    public class PhoneApplicationFrame : ContentControl
    {
        class Entry
        {
            public Uri Uri;
            public PhoneApplicationPage Page;
            public readonly IDictionary<string, object> State = new Dictionary<string, object>();
        }

        readonly List<Entry> journal = new List<Entry>();

        internal bool Closed { get; private set; }

        internal Uri Source
        {
            get { return journal.Last().Uri; }
        }

        /// <summary>
        /// Navigation here runs to its end before returning: the new page is built, the old one
        /// gets OnNavigatedFrom and the new one OnNavigatedTo and then Loaded, all synchronously
        /// and with true as the result, whereas the phone navigates asynchronously.
        /// </summary>
        public bool Navigate(Uri source)
        {
            Entry entry = new Entry { Uri = source };
            Create(entry);
            Leave();
            journal.Add(entry);
            Enter(entry);
            return true;
        }

        internal void PressBack()
        {
            if (((PhoneApplicationPage)Content).BackKeyCancelled())
                return;
            Leave();
            journal.RemoveAt(journal.Count - 1);
            if (journal.Count == 0)
            {
                PhoneApplicationService.Current.OnClosing();
                Closed = true;
                return;
            }
            Entry entry = journal.Last();
            if (entry.Page == null)
                Create(entry);
            Enter(entry);
        }

        internal void SwitchAway()
        {
            Leave();
            PhoneApplicationService.Current.OnDeactivated();
            foreach (Entry entry in journal)
                entry.Page = null;
            Content = null;
            Deployment.Current = new Deployment();
        }

        /// <summary>
        /// Coming back rebuilds only the last page and raises no Activated event, which
        /// PhoneApplicationService lacks in this stub, unlike the phone, where it is raised on
        /// reactivation.
        /// </summary>
        internal void ComeBack()
        {
            Entry entry = journal.Last();
            Create(entry);
            Enter(entry);
        }

        void Create(Entry entry)
        {
            string[] parts = entry.Uri.OriginalString.Split('?');
            Type type = XamlLoader.PageType(Application.Current.GetType().Assembly, parts[0]);
            entry.Page = (PhoneApplicationPage)Activator.CreateInstance(type);
            entry.Page.State = entry.State;
            entry.Page.NavigationService = new NavigationService(this);
            entry.Page.NavigationContext = new NavigationContext();
            foreach (string pair in parts.Skip(1).SelectMany(q => q.Split('&')))
                entry.Page.NavigationContext.QueryString[pair.Split('=')[0]] = pair.Substring(pair.IndexOf('=') + 1);
        }

        void Enter(Entry entry)
        {
            Content = entry.Page;
            entry.Page.NavigatedTo();
        }

        void Leave()
        {
            if (Content != null)
                ((PhoneApplicationPage)Content).NavigatedFrom();
        }
    }

    public class WebBrowser : Control
    {
        string html;

        public void NavigateToString(string html)
        {
            this.html = html;
        }

        internal override string Shown
        {
            get { return html; }
        }
    }

    public class DateTimeValueChangedEventArgs : EventArgs
    {
        public DateTimeValueChangedEventArgs(DateTime? oldDateTime, DateTime? newDateTime)
        {
            OldDateTime = oldDateTime;
            NewDateTime = newDateTime;
        }

        public DateTime? OldDateTime { get; private set; }
        public DateTime? NewDateTime { get; private set; }
    }

    public class DatePicker : Control
    {
        DateTime? value;

        public event EventHandler<DateTimeValueChangedEventArgs> ValueChanged;

        public DateTime? Value
        {
            get { return value; }
            set
            {
                DateTime? old = this.value;
                this.value = value;
                if (old != value)
                    ValueChanged?.Invoke(this, new DateTimeValueChangedEventArgs(old, value));
            }
        }

        public string ValueString
        {
            get { return Value.HasValue ? Value.Value.ToShortDateString() : ""; }
        }

        internal override string Shown
        {
            get { return ValueString; }
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class ClosingEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public event EventHandler<ClosingEventArgs> Closing;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        internal void OnClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }

        internal void OnDeactivated()
        {
            Deactivated?.Invoke(this, new DeactivatedEventArgs());
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    // The Marketplace can't be opened here: the tasks print what the phone would open
    public class MarketplaceDetailTask
    {
        public string ContentIdentifier { get; set; }

        public void Show()
        {
            Console.WriteLine("Marketplace: details of app " + ContentIdentifier);
        }
    }

    public class MarketplaceReviewTask
    {
        public void Show()
        {
            Console.WriteLine("Marketplace: rate and review this app");
        }
    }
}

namespace Microsoft.Advertising
{
    public class AdErrorEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Advertising.Mobile.UI
{
    // No ad service can be reached here: once loaded, the control reports an error
    public class AdControl : Control
    {
        public AdControl()
        {
            Loaded += (sender, e) => ErrorOccurred?.Invoke(this, new AdErrorEventArgs());
        }

        public string AdUnitId { get; set; }
        public string ApplicationId { get; set; }

        public event EventHandler<AdErrorEventArgs> ErrorOccurred;
    }
}
