// Stand-in for Silverlight's System.Windows: the application, the element tree and its events.
// It holds what the game calls and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Interop;
using System.Windows.Threading;

namespace System.Windows
{
    public struct Point
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; private set; }
        public bool Handled { get; set; }

        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }
    }

    public class Application
    {
        private UIElement rootVisual;

        public static Application Current { get; private set; }
        public SilverlightHost Host { get; private set; }
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application()
        {
            Current = this;
            Host = new SilverlightHost();
        }

        public UIElement RootVisual
        {
            get { return rootVisual; }
            set
            {
                rootVisual = value;
                (value as FrameworkElement)?.Place(null, true);
            }
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        internal void OnStartup()
        {
            Startup?.Invoke(this, new StartupEventArgs());
        }

        internal void OnExit()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        // True when a handler marked the exception handled.
        internal bool OnUnhandledException(Exception ex)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(ex, false);
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; internal set; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class DependencyProperty
    {
    }

    public class DependencyObject
    {
        internal readonly Dictionary<DependencyProperty, object> Values = new Dictionary<DependencyProperty, object>();

        public void SetValue(DependencyProperty dp, object value)
        {
            // The value is only stored: no GetValue is offered and nothing is laid out by it,
            // while in Silverlight Canvas.Left and Canvas.Top position the child.
            Values[dp] = value;
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class ExceptionRoutedEventArgs : RoutedEventArgs
    {
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public Media.Transform RenderTransform { get; set; }
        public event Input.MouseButtonEventHandler MouseLeftButtonDown;
        public event Input.MouseEventHandler MouseMove;
        public event Input.KeyEventHandler KeyDown;
        public event Input.KeyEventHandler KeyUp;

        internal virtual IEnumerable<UIElement> LogicalChildren
        {
            get { return Enumerable.Empty<UIElement>(); }
        }

        internal void OnMouseLeftButtonDown(Input.MouseButtonEventArgs e)
        {
            MouseLeftButtonDown?.Invoke(this, e);
        }

        internal void OnMouseMove(Input.MouseEventArgs e)
        {
            MouseMove?.Invoke(this, e);
        }
    }

    public class FrameworkElement : UIElement
    {
        private readonly Dictionary<string, object> names = new Dictionary<string, object>();

        /// <summary>
        /// A plain internal field, set only by the XAML loader, where Silverlight's Name is a
        /// public property.
        /// </summary>
        internal string Name;
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public DependencyObject Parent { get; private set; }
        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            object found;
            return names.TryGetValue(name, out found) ? found : null;
        }

        internal void RegisterName(string name, object element)
        {
            names[name] = element;
        }

        // Sets the parent (null when the element is taken out); Loaded follows when it enters the tree.
        internal void Place(DependencyObject parent, bool loaded)
        {
            Parent = parent;
            if (loaded)
            {
                // Loaded is raised at once, inside the setter or Add that placed the element,
                // while Silverlight raises it later from its own queue.
                Loaded?.Invoke(this, new RoutedEventArgs());
            }
        }
    }

    public static class MessageBox
    {
        internal static readonly List<string> Shown = new List<string>();

        public static void Show(string messageBoxText)
        {
            // Records the text instead of showing a dialog; Silverlight's Show blocks until the
            // dialog is closed and returns a MessageBoxResult.
            Shown.Add(messageBoxText);
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
        public Uri Source { get; internal set; }
    }

    public class Settings
    {
        public int MaxFrameRate { get; set; } = 60;
    }
}
