// Stand-in for the roots of Android and Xamarin.Android that every other stand-in builds on:
// Java.Lang.Object, Context, View and ViewGroup, Activity, Resources, and the Host class through which
// a test or the launcher does what a person or the outside world does to the device and reads what the
// device shows. The members live in partial files beside the namespaces that own them.
using System;
using System.Collections.Generic;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        public IntPtr Handle => IntPtr.Zero;
        public bool IsDisposed { get; private set; }
        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { IsDisposed = true; }
    }
}

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object { }
    public partial class ContextWrapper : Context { }
}

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object { }
}

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        public View(Android.Content.Context context) { Context = context; }
        public Android.Content.Context Context { get; }
    }
    public abstract partial class ViewGroup : View
    {
        protected ViewGroup(Android.Content.Context context) : base(context) { }
    }
}

namespace Android.App
{
    public partial class Activity : Android.Content.ContextWrapper { }
}

namespace Android
{
    /// <summary>
    /// What the device shows a person, one line each, kept for tests and written to standard output,
    /// and the main queue that Android runs callbacks on.
    /// </summary>
    public static partial class Host
    {
        public static readonly List<string> Shown = new List<string>();
        static readonly Queue<Action> mainQueue = new Queue<Action>();

        public static void Show(string line)
        {
            lock (Shown) Shown.Add(line);
            Console.WriteLine(line);
        }

        [ThreadStatic] static bool background;

        /// <summary>False on a thread that RunInBackground started.</summary>
        public static bool OnMainThread => !background;

        /// <summary>Runs the work on a background thread, as the app's own tasks run, and waits for it.</summary>
        public static void RunInBackground(Action work)
        {
            var thread = new System.Threading.Thread(() => { background = true; work(); });
            thread.Start();
            thread.Join();
        }

        /// <summary>Queues work for the main thread; it runs when the queue is run.</summary>
        public static void Post(Action action)
        {
            lock (mainQueue) mainQueue.Enqueue(action);
        }

        /// <summary>Runs the main queue until nothing is left, as Android's looper does when idle.</summary>
        public static void RunUntilIdle()
        {
            while (true)
            {
                Action next;
                lock (mainQueue)
                {
                    if (mainQueue.Count == 0) return;
                    next = mainQueue.Dequeue();
                }
                next();
            }
        }
    }
}
