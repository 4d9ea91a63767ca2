// Stand-in for Silverlight's controls, shapes, input events and bitmap images: plain state and events, no drawing or layout.
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }

        internal override string Shown
        {
            get { return Content as string; }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return (Content as UIElement) == null ? base.VisualChildren : new[] { (UIElement)Content }; }
        }
    }

    public class Panel : FrameworkElement
    {
        /// <summary>
        /// Children is a plain list: adding to it doesn't set the child's Parent, unlike
        /// Silverlight, where a panel becomes the parent of what it holds.
        /// </summary>
        public List<UIElement> Children { get; } = new List<UIElement>();

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return Children; }
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class ScrollViewer : ContentControl
    {
    }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        internal void OnClick()
        {
            if (IsEnabled)
                Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";

        internal override string Shown
        {
            get { return Text; }
        }
    }

    public class TextChangedEventArgs : RoutedEventArgs
    {
    }

    public class TextBox : Control
    {
        string text = "";

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text
        {
            get { return text; }
            set
            {
                if (text == value)
                    return;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }

        internal override string Shown
        {
            get { return Text; }
        }
    }

    public class Slider : Control
    {
        double value;

        /// <summary>
        /// Minimum and Maximum are plain properties here: changing them leaves Value as it is,
        /// unlike Silverlight's RangeBase, which pulls Value back into the new range.
        /// </summary>
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 10;

        public event EventHandler<RoutedPropertyChangedEventArgs<double>> ValueChanged;

        public double Value
        {
            get { return value; }
            set
            {
                double old = this.value;
                this.value = Math.Min(Math.Max(value, Minimum), Maximum);
                if (old != this.value)
                    ValueChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<double>(old, this.value));
            }
        }

        internal override string Shown
        {
            get { return Value.ToString(); }
        }
    }

    public class Image : FrameworkElement
    {
        public Media.Imaging.BitmapImage Source { get; set; }

        internal override string Shown
        {
            get { return Source?.UriSource.OriginalString; }
        }
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement
    {
    }
}

namespace System.Windows.Media.Imaging
{
    // Keeps where the image comes from; nothing is decoded or drawn
    public class BitmapImage
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; private set; }
    }
}

namespace System.Windows.Input
{
    public enum Key { D0 = 20, D1, D2, D3, D4, D5, D6, D7, D8, D9, Unknown = 255 }

    public class KeyEventArgs : RoutedEventArgs
    {
        internal KeyEventArgs(Key key, int platformKeyCode)
        {
            Key = key;
            PlatformKeyCode = platformKeyCode;
        }

        public Key Key { get; private set; }
        public int PlatformKeyCode { get; private set; }
        public bool Handled { get; set; }
    }

    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }

    public class ManipulationCompletedEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Controls.DataVisualization.Charting
{
    // Stand-in for the Silverlight toolkit's charts: it shows each item of its series as text
    public class Chart : Control
    {
        public string Title { get; set; }
        public List<DataPointSeries> Series { get; } = new List<DataPointSeries>();

        internal override string Shown
        {
            get { return string.Join("\n", Series.SelectMany(s => s.Points())); }
        }
    }

    public class DataPointSeries
    {
        public System.Collections.IEnumerable ItemsSource { get; set; }
        public string IndependentValuePath { get; set; }
        public string DependentValuePath { get; set; }

        internal IEnumerable<string> Points()
        {
            foreach (object item in ItemsSource ?? new object[0])
                yield return string.Format("{0}: {1:N}", Read(item, IndependentValuePath), Read(item, DependentValuePath));
        }

        static object Read(object item, string path)
        {
            return item.GetType().GetProperty(path).GetValue(item);
        }
    }

    public class PieSeries : DataPointSeries
    {
    }

    public class ColumnSeries : DataPointSeries
    {
    }
}
