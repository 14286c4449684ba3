// Stand-in for Android.OS and Android.Runtime: the main thread's queue (the Looper), bundles, the
// device's build version, and the attributes and id refresh of generated code.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    /// <summary>
    /// The main thread's message queue. The thread that calls Prepare becomes the main thread: its
    /// awaits resume through this queue, and work posted from any thread runs there, in order.
    /// </summary>
    public sealed class Looper
    {
        public static Looper MainLooper { get; } = new Looper();

        readonly Queue<Action> queue = new Queue<Action>();
        Thread thread;

        public bool IsCurrentThread => Thread.CurrentThread == thread;

        public void Prepare()
        {
            thread = Thread.CurrentThread;
            thread.Name = thread.Name ?? "main";
            SynchronizationContext.SetSynchronizationContext(new MainContext(this));
        }

        public void Post(Action action)
        {
            lock (queue)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>
        /// Runs the queue until it stays empty for quietMs with no work waiting for the thread pool.
        /// </summary>
        public void RunUntilIdle(int quietMs = 200)
        {
            while (true)
            {
                Action next = null;
                lock (queue)
                {
                    if (queue.Count == 0 && !Monitor.Wait(queue, quietMs) && ThreadPool.PendingWorkItemCount == 0)
                    {
                        return;
                    }
                    if (queue.Count > 0)
                    {
                        next = queue.Dequeue();
                    }
                }
                next?.Invoke();
            }
        }

        sealed class MainContext : SynchronizationContext
        {
            readonly Looper looper;

            public MainContext(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => d(state);
        }
    }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void PutInt(string key, int value) => values[key] = value;
    }

    public enum BuildVersionCodes
    {
        JellyBean = 16,
        Lollipop = 21,
        N = 24,
        O = 26,
        R = 30,
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// The app's ids are the ones it was built with; there are no library ids to refresh.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}
