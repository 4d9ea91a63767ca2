// Stand-in for Silverlight's XAML parser: builds a page's element tree from the XAML embedded in the app assembly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly string[] PresentationNamespaces = { "System.Windows.Controls", "System.Windows.Shapes", "System.Windows" };

        // The XAML of a URI such as "/Page.xaml" or "/Assembly;component/Page.xaml", found by its file name
        static XElement Read(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(Path.GetFileName(path)))
            {
                if (stream == null)
                    throw new InvalidOperationException("No " + path + " in " + assembly.GetName().Name);
                return XDocument.Load(stream).Root;
            }
        }

        internal static Type PageType(Assembly assembly, string path)
        {
            return assembly.GetType(Read(assembly, path).Attribute(X + "Class").Value, true);
        }

        internal static void Load(object component, Uri uri)
        {
            string path = uri.OriginalString;
            string name = path.Substring(1, path.IndexOf(';') - 1);
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == name);
            Fill(component, Read(assembly, path), component);
        }

        static void Fill(object target, XElement element, object root)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                // Attached properties such as Grid.Row are skipped here, unlike Silverlight, which
                // applies them.
                if (attribute.IsNamespaceDeclaration || attribute.Name.LocalName.Contains('.'))
                    continue;
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)target).Name = attribute.Value;
                    ((FrameworkElement)root).names[attribute.Value] = target;
                }
                else if (attribute.Name.Namespace == XNamespace.None)
                    Set(target, attribute.Name.LocalName, attribute.Value, root);
            }
            foreach (XElement child in element.Elements())
            {
                if (child.Name.LocalName.Contains('.'))
                    FillProperty(target, child, root);
                else
                    AddChild(target, Create(child, root));
            }
        }

        static void Set(object target, string name, string text, object root)
        {
            EventInfo handler = target.GetType().GetEvent(name);
            if (handler != null)
            {
                MethodInfo method = root.GetType().GetMethod(text, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null)
                    throw new InvalidOperationException(root.GetType().Name + " has no method " + text + " for " + name);
                handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root, method));
                return;
            }
            PropertyInfo property = target.GetType().GetProperty(name);
            // An unknown or read-only property is ignored silently here, whereas Silverlight's
            // parser throws.
            if (property == null || !property.CanWrite)
                return;
            // Only StaticResource is understood as a markup extension here; a key found nowhere
            // leaves the property unset, whereas Silverlight throws for a missing resource.
            if (text.StartsWith("{StaticResource "))
            {
                object resource = Resource(root, text.Substring(16).TrimEnd('}').Trim());
                if (resource != null)
                    property.SetValue(target, resource);
                return;
            }
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            object value = type.IsEnum ? Enum.Parse(type, text) : type == typeof(object) ? text : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            property.SetValue(target, value);
        }

        static object Resource(object root, string key)
        {
            object value;
            FrameworkElement element = root as FrameworkElement;
            if (element != null && element.Resources.TryGetValue(key, out value))
                return value;
            Application.Current.Resources.TryGetValue(key, out value);
            return value;
        }

        // A property element such as Page.Resources or Application.ApplicationLifetimeObjects
        static void FillProperty(object target, XElement element, object root)
        {
            PropertyInfo property = target.GetType().GetProperty(element.Name.LocalName.Split('.')[1]);
            if (property == null)
                return;
            object holder = property.GetValue(target);
            foreach (XElement child in element.Elements())
            {
                object value = Create(child, root);
                if (holder is IDictionary)
                    ((IDictionary)holder)[child.Attribute(X + "Key").Value] = value;
                else if (holder is IList)
                    ((IList)holder).Add(value);
                else
                    property.SetValue(target, value);
            }
        }

        static object Create(XElement element, object root)
        {
            object created = Activator.CreateInstance(TypeOf(element.Name));
            Fill(created, element, root);
            return created;
        }

        static Type TypeOf(XName name)
        {
            IEnumerable<string> namespaces = name.NamespaceName == Presentation ? PresentationNamespaces
                : new[] { name.NamespaceName.Replace("clr-namespace:", "").Split(';')[0] };
            foreach (string space in namespaces)
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type type = assembly.GetType(space + "." + name.LocalName);
                    if (type != null)
                        return type;
                }
            throw new InvalidOperationException("Unknown XAML element " + name);
        }

        static void AddChild(object parent, object child)
        {
            if (child is UIElement)
                ((UIElement)child).Parent = (UIElement)parent;
            if (parent is Panel)
                ((Panel)parent).Children.Add((UIElement)child);
            else if (parent is ContentControl)
                ((ContentControl)parent).Content = child;
            else if (parent is Chart)
                ((Chart)parent).Series.Add((DataPointSeries)child);
            else
                throw new InvalidOperationException(parent.GetType().Name + " can't hold " + child.GetType().Name);
        }
    }
}
