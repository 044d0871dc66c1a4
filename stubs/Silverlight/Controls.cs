// Stand-in for Silverlight's System.Windows.Controls: the controls the game's pages hold.
// They keep their values and draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        private UIElement content;

        public UIElement Content
        {
            get { return content; }
            set
            {
                (content as FrameworkElement)?.Place(null, false);
                content = value;
                (value as FrameworkElement)?.Place(this, true);
            }
        }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return content == null ? new UIElement[0] : new[] { content }; }
        }
    }

    public class UIElementCollection : IEnumerable<UIElement>
    {
        private readonly List<UIElement> items = new List<UIElement>();
        private readonly UIElement owner;

        internal UIElementCollection(UIElement owner)
        {
            this.owner = owner;
        }

        public void Add(UIElement element)
        {
            // Silverlight throws when the element already has a parent; here it is simply given
            // this owner as its parent, and Loaded is raised again.
            items.Add(element);
            (element as FrameworkElement)?.Place(owner, true);
        }

        public bool Remove(UIElement element)
        {
            (element as FrameworkElement)?.Place(null, false);
            return items.Remove(element);
        }

        public IEnumerator<UIElement> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class Canvas : FrameworkElement
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty();
        public static readonly DependencyProperty TopProperty = new DependencyProperty();

        public UIElementCollection Children { get; }

        public Canvas()
        {
            Children = new UIElementCollection(this);
        }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return Children; }
        }
    }

    public class TextBlock : FrameworkElement
    {
        /// <summary>
        /// Starts null here, while Silverlight's TextBlock.Text starts as an empty string.
        /// </summary>
        public string Text { get; set; }
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class Button : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
        public event RoutedEventHandler Click;

        internal void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class Image : FrameworkElement
    {
    }

    public class MediaElement : FrameworkElement
    {
        private Stream source;

        public double Volume { get; set; } = 0.5;
        public event RoutedEventHandler MediaEnded;
        public event EventHandler<ExceptionRoutedEventArgs> MediaFailed;

        public void SetSource(Stream stream)
        {
            // The stream is only kept and never read, so bad media does not raise MediaFailed here
            // as it would in Silverlight.
            source = stream ?? throw new ArgumentNullException(nameof(stream));
        }

        // Nothing is heard: the sound ends on the next frame.
        public void Play()
        {
            Deployment.Current.Dispatcher.BeginInvoke(() => MediaEnded?.Invoke(this, new RoutedEventArgs()));
        }
    }

    public class DataGrid : FrameworkElement
    {
        public IEnumerable ItemsSource { get; set; }
    }
}
