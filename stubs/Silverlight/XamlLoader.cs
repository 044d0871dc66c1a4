// Stand-in for Silverlight's XAML loading behind Application.LoadComponent: builds the elements
// that the stand-in has types for from the XAML embedded by Silverlight.targets.
using System;
using System.Linq;
using System.Reflection;
using System.Globalization;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        private static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] PresentationNamespaces = { "System.Windows.Controls", "System.Windows.Shapes", "System.Windows.Media.Animation" };
        /// <summary>
        /// Only these attributes become property values; any other plain attribute is dropped
        /// without error, while Silverlight sets every attribute it reads.
        /// </summary>
        private static readonly string[] SetProperties = { "Width", "Height", "Visibility", "Text" };

        // resourceLocator is "/Assembly;component/Path.xaml".
        public static void Load(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            Assembly assembly = Assembly.Load(parts[0]);
            XElement root;
            using (var stream = assembly.GetManifestResourceStream(parts[1]))
            {
                root = XDocument.Load(stream).Root;
            }
            Apply(root, component, component);
            foreach (XElement child in root.Elements())
            {
                if (!child.Name.LocalName.Contains('.'))
                {
                    object element = Create(child, component, assembly);
                    if (component is UserControl && element is UIElement)
                    {
                        ((UserControl)component).Content = (UIElement)element;
                    }
                }
                else if (child.Name.LocalName.EndsWith(".Resources"))
                {
                    foreach (XElement resource in child.Elements())
                    {
                        // Resources are built and reachable only through FindName by their name;
                        // no Resources dictionary is filled as in Silverlight.
                        Create(resource, component, assembly);
                    }
                }
            }
        }

        // Elements with no type here are skipped with all they hold.
        private static object Create(XElement x, object component, Assembly assembly)
        {
            Type type = Resolve(x.Name, assembly);
            if (type == null)
            {
                // Silverlight would instead throw a XamlParseException for a type it can't
                // resolve.
                return null;
            }
            object element = Activator.CreateInstance(type);
            Apply(x, element, component);
            foreach (XElement child in x.Elements().Where(e => !e.Name.LocalName.Contains('.')))
            {
                object childElement = Create(child, component, assembly);
                // Only a Canvas takes children: inside any other element they are built and named
                // but not attached, and property elements are left out.
                if (element is Canvas && childElement is UIElement)
                {
                    ((Canvas)element).Children.Add((UIElement)childElement);
                }
            }
            return element;
        }

        private static Type Resolve(XName name, Assembly assembly)
        {
            string ns = name.NamespaceName;
            if (ns == Presentation.NamespaceName)
            {
                return PresentationNamespaces.Select(n => typeof(UIElement).Assembly.GetType(n + "." + name.LocalName)).FirstOrDefault(t => t != null);
            }
            if (ns.StartsWith("clr-namespace:"))
            {
                string full = ns.Substring("clr-namespace:".Length).Split(';')[0] + "." + name.LocalName;
                return assembly.GetType(full) ?? typeof(UIElement).Assembly.GetType(full);
            }
            return null;
        }

        private static void Apply(XElement x, object element, object component)
        {
            foreach (XAttribute a in x.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = a.Name.LocalName;
                if (name == "Name" && (a.Name.Namespace == Xaml || a.Name.Namespace == XNamespace.None))
                {
                    ((FrameworkElement)component).RegisterName(a.Value, element);
                    if (element is FrameworkElement)
                    {
                        ((FrameworkElement)element).Name = a.Value;
                    }
                }
                else if (a.Name.Namespace != XNamespace.None)
                {
                    continue;
                }
                else if (name == "Canvas.Left" || name == "Canvas.Top")
                {
                    ((DependencyObject)element).SetValue(name == "Canvas.Left" ? Canvas.LeftProperty : Canvas.TopProperty, double.Parse(a.Value, CultureInfo.InvariantCulture));
                }
                else if (element.GetType().GetEvent(name) is EventInfo ev)
                {
                    ev.AddEventHandler(element, Delegate.CreateDelegate(ev.EventHandlerType, component, a.Value));
                }
                else if (SetProperties.Contains(name) && element.GetType().GetProperty(name) is PropertyInfo property)
                {
                    object value = property.PropertyType.IsEnum
                        ? Enum.Parse(property.PropertyType, a.Value)
                        : Convert.ChangeType(a.Value, property.PropertyType, CultureInfo.InvariantCulture);
                    property.SetValue(element, value);
                }
            }
        }
    }
}
