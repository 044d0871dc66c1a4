// The host side of the Silverlight stand-in: what the browser plug-in does for the app (start it,
// run its frames, hand it the mouse and clicks). Used by stubs/SilverlightHost and the tests; the
// game never calls it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SilverlightStandIn
{
    public static class Plugin
    {
        public static Application App { get; private set; }

        // What MessageBox.Show and HtmlPage.Window.Eval were given, oldest first.
        public static IReadOnlyList<string> Messages
        {
            get { return MessageBox.Shown; }
        }

        public static IReadOnlyList<string> Scripts
        {
            get { return HtmlPage.Window.Scripts; }
        }

        // Starts an app created by the caller, loaded from source; what an earlier app left is cleared.
        public static void Start(Application app, Uri source)
        {
            CompositionTarget.Reset();
            Deployment.Current = new Deployment();
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Deployment.Current.Dispatcher));
            MessageBox.Shown.Clear();
            HtmlPage.Window.Scripts.Clear();
            App = app;
            app.Host.Source = source;
            Guard(app.OnStartup);
        }

        public static void Exit()
        {
            App.OnExit();
        }

        // One frame: the dispatcher's queue, then Rendering.
        public static void RunFrame()
        {
            foreach (Action action in Deployment.Current.Dispatcher.TakeQueued())
            {
                Guard(action);
            }
            Guard(CompositionTarget.OnRendering);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        // An exception from the app's code goes to UnhandledException, and on if not handled.
        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                if (!App.OnUnhandledException(ex))
                {
                    throw;
                }
            }
        }

        // The page shown: the innermost user control that is the content of the one above it.
        public static UserControl Page
        {
            get
            {
                UserControl page = App.RootVisual as UserControl;
                while (page != null && page.Content is UserControl)
                {
                    page = (UserControl)page.Content;
                }
                return page;
            }
        }

        public static void MoveMouse(double x, double y)
        {
            UserControl page = Page;
            Guard(() => page.OnMouseMove(new MouseEventArgs(new Point(x, y))));
        }

        public static void PressMouse(double x, double y)
        {
            UserControl page = Page;
            Guard(() => page.OnMouseLeftButtonDown(new MouseButtonEventArgs(new Point(x, y))));
        }

        // The visible element of that name on the page shown, inside its user controls too.
        public static FrameworkElement Find(string name)
        {
            return Visible(Page).OfType<FrameworkElement>().FirstOrDefault(e => e.Name == name);
        }

        // False when no enabled, visible button has that name.
        public static bool Click(string name)
        {
            Button button = Find(name) as Button;
            if (button == null || !button.IsEnabled)
            {
                return false;
            }
            Guard(button.OnClick);
            return true;
        }

        public static bool Type(string name, string text)
        {
            TextBox box = Find(name) as TextBox;
            if (box != null)
            {
                box.Text = text;
            }
            return box != null;
        }

        // What the page shown holds that is visible: texts, button names and data grid rows.
        public static IEnumerable<string> Show()
        {
            yield return "page " + Page.GetType().FullName;
            foreach (UIElement element in Visible(Page))
            {
                if (element is TextBlock)
                {
                    yield return "TextBlock " + ((TextBlock)element).Name + ": " + ((TextBlock)element).Text;
                }
                else if (element is TextBox)
                {
                    yield return "TextBox " + ((TextBox)element).Name + ": " + ((TextBox)element).Text;
                }
                else if (element is Button)
                {
                    yield return "Button " + ((Button)element).Name + (((Button)element).IsEnabled ? "" : " (disabled)");
                }
                else if (element is DataGrid && ((DataGrid)element).ItemsSource != null)
                {
                    // A row shows the item's public properties, as the grid's generated columns do.
                    foreach (object item in ((DataGrid)element).ItemsSource)
                    {
                        yield return "  " + string.Join("  ", item.GetType().GetProperties().Select(p => p.GetValue(item)));
                    }
                }
            }
        }

        private static IEnumerable<UIElement> Visible(UIElement element)
        {
            if (element == null || element.Visibility != Visibility.Visible)
            {
                yield break;
            }
            yield return element;
            foreach (UIElement child in element.LogicalChildren)
            {
                foreach (UIElement descendant in Visible(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
