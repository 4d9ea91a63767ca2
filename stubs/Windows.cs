// Stand-in for Silverlight's System.Windows: the application, the element tree's base types and the message box.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Threading;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None, OK, Cancel }

    /// <summary>
    /// This stub carries no data, while Silverlight's RoutedEventArgs exposes OriginalSource.
    /// </summary>
    public class RoutedEventArgs : EventArgs
    {
    }

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public RoutedPropertyChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; private set; }
        public T NewValue { get; private set; }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class Application
    {
        public Application()
        {
            // A new process on the stand-in phone, whose region is en-US (two decimals, as the phone's, where ICU gives three)
            Current = this;
            Deployment.Current = new Deployment();
            CultureInfo region = new CultureInfo("en-US");
            region.NumberFormat.NumberDecimalDigits = 2;
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = region;
        }

        public static Application Current { get; private set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
        public UIElement RootVisual { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; internal set; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class UIElement
    {
        internal UIElement Parent;

        public Visibility Visibility { get; set; }

        public event EventHandler<Input.KeyEventArgs> KeyDown;
        public event EventHandler<RoutedEventArgs> LostFocus;
        public event EventHandler<Input.MouseButtonEventArgs> MouseLeftButtonDown;
        public event EventHandler<Input.ManipulationCompletedEventArgs> ManipulationCompleted;

        internal bool IsShown
        {
            get { return Visibility == Visibility.Visible && (Parent == null || Parent.IsShown); }
        }

        // What the screen shows of the element; null where it shows no text
        internal virtual string Shown
        {
            get { return null; }
        }

        internal virtual IEnumerable<UIElement> VisualChildren
        {
            get { return Enumerable.Empty<UIElement>(); }
        }

        internal void OnKeyDown(Input.KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
        }

        internal void OnLostFocus()
        {
            LostFocus?.Invoke(this, new RoutedEventArgs());
        }

        internal void OnMouseLeftButtonDown()
        {
            MouseLeftButtonDown?.Invoke(this, new Input.MouseButtonEventArgs());
        }

        internal void OnManipulationCompleted()
        {
            ManipulationCompleted?.Invoke(this, new Input.ManipulationCompletedEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public string Name { get; set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public event EventHandler<RoutedEventArgs> Loaded;

        public object FindName(string name)
        {
            object element;
            names.TryGetValue(name, out element);
            return element;
        }

        internal void OnLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
            foreach (FrameworkElement child in VisualChildren.OfType<FrameworkElement>())
                child.OnLoaded();
        }
    }

    public static class MessageBox
    {
        // Prints the box and takes the user's answer, OK or Cancel, as the next line of standard input
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("MessageBox " + caption + ": " + messageBoxText + (button == MessageBoxButton.OK ? " [OK]" : " [OK] [Cancel]"));
            // Silverlight shows a modal box instead. This stub reads a line even when the only
            // button is OK and ignores it there; with OKCancel, any answer but ok, including end
            // of input, gives Cancel.
            string answer = Console.ReadLine();
            if (button == MessageBoxButton.OK || "ok".Equals(answer?.Trim(), StringComparison.OrdinalIgnoreCase))
                return MessageBoxResult.OK;
            return MessageBoxResult.Cancel;
        }
    }
}

namespace System.Windows.Threading
{
    // The one UI thread: work queued with BeginInvoke runs when the host settles; timers tick on virtual time
    public class Dispatcher
    {
        readonly Queue<Action> queue = new Queue<Action>();
        internal readonly List<DispatcherTimer> timers = new List<DispatcherTimer>();
        internal TimeSpan now;

        public void BeginInvoke(Action action)
        {
            queue.Enqueue(action);
        }

        internal void RunQueue()
        {
            while (queue.Count > 0)
                queue.Dequeue()();
        }

        internal void Pass(TimeSpan span)
        {
            TimeSpan end = now + span;
            DispatcherTimer next;
            while ((next = timers.OrderBy(t => t.due).FirstOrDefault()) != null && next.due <= end)
            {
                now = next.due;
                next.due += next.Interval;
                next.OnTick();
                RunQueue();
            }
            now = end;
        }
    }

    public class DispatcherTimer
    {
        readonly Dispatcher dispatcher = Deployment.Current.Dispatcher;
        internal TimeSpan due;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            due = dispatcher.now + Interval;
            if (!dispatcher.timers.Contains(this))
                dispatcher.timers.Add(this);
        }

        public void Stop()
        {
            dispatcher.timers.Remove(this);
        }

        internal void OnTick()
        {
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}

// The app names these namespaces in usings and uses nothing in them
namespace System.Windows.Ink
{
    internal static class NamespaceMarker
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal static class NamespaceMarker
    {
    }
}
