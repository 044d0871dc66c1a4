// Stand-in for Silverlight's System.Windows.Input: the mouse and key events the game handles.
using System;

namespace System.Windows.Input
{
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class MouseEventArgs : RoutedEventArgs
    {
        // The point on the page shown, which is where the stand-in raises mouse events.
        internal readonly Point Position;

        internal MouseEventArgs(Point position)
        {
            Position = position;
            StylusDevice = new StylusDevice(position);
        }

        public StylusDevice StylusDevice { get; private set; }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(Point position) : base(position)
        {
        }

        /// <summary>
        /// Like GetStylusPoints, this ignores relativeTo and gives the page point, where
        /// Silverlight gives the point relative to that element.
        /// </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            return Position;
        }
    }

    public class StylusDevice
    {
        private readonly Point position;

        internal StylusDevice(Point position)
        {
            this.position = position;
        }

        public StylusPointCollection GetStylusPoints(UIElement relativeTo)
        {
            return new StylusPointCollection(new StylusPoint(position.X, position.Y));
        }
    }

    public class StylusPointCollection
    {
        private readonly StylusPoint[] points;

        internal StylusPointCollection(params StylusPoint[] points)
        {
            this.points = points;
        }

        public int Count
        {
            get { return points.Length; }
        }

        public StylusPoint this[int index]
        {
            get { return points[index]; }
        }
    }

    public struct StylusPoint
    {
        public double X { get; }
        public double Y { get; }

        public StylusPoint(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Empty here, unlike Silverlight's Key, which names each key.
    /// </summary>
    public enum Key
    {
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        public Key Key { get; internal set; }
    }
}
