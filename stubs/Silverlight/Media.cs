// Stand-in for the rest of Silverlight that the game calls: frames, transforms, storyboards, the
// dispatcher and the browser page. Nothing is drawn or animated.
using System;
using System.Collections.Generic;
using System.Threading;

namespace System.Windows.Media
{
    public static class CompositionTarget
    {
        public static event EventHandler Rendering;

        internal static void OnRendering()
        {
            Rendering?.Invoke(null, EventArgs.Empty);
        }

        internal static void Reset()
        {
            Rendering = null;
        }
    }

    public abstract class Transform
    {
    }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard
    {
        public void Begin()
        {
        }
    }
}

namespace System.Windows.Shapes
{
    public class Ellipse : FrameworkElement
    {
    }
}

namespace System.Windows.Threading
{
    // A queue that the host runs once a frame, on the game's thread.
    public class Dispatcher
    {
        private readonly Queue<Action> queue = new Queue<Action>();

        public void BeginInvoke(Action a)
        {
            lock (queue)
            {
                queue.Enqueue(a);
            }
        }

        // Takes what is queued now; what these queue in turn waits for the next frame.
        internal Action[] TakeQueued()
        {
            lock (queue)
            {
                Action[] actions = queue.ToArray();
                queue.Clear();
                return actions;
            }
        }
    }

    // Brings asynchronous completions (WebClient's) back to the dispatcher, as Silverlight does.
    internal class DispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly Dispatcher dispatcher;

        internal DispatcherSynchronizationContext(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            dispatcher.BeginInvoke(() => d(state));
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        internal readonly List<string> Scripts = new List<string>();

        public object Eval(string code)
        {
            Scripts.Add(code);
            return null;
        }
    }
}

namespace System.Windows.Documents
{
    // Imported by the game, nothing used.
    public class Placeholder
    {
    }
}

namespace System.Windows.Ink
{
    // Imported by the game, nothing used.
    public class Placeholder
    {
    }
}
