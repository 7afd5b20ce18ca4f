// Stands in for the Android phone's main (UI) thread and its Looper: one thread that runs the
// app's work items in order, with a SynchronizationContext so that the app's async continuations
// come back to it, and the bookkeeping the text screen needs to know when the app is idle.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Phone
{
    sealed class MainLoop : SynchronizationContext
    {
        sealed class WorkItem
        {
            public SendOrPostCallback Callback;
            public object State;
            public bool Background;
            public ManualResetEventSlim Done;
            public Exception Error;
        }

        readonly object gate = new object();
        readonly Queue<WorkItem> queue = new Queue<WorkItem>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        readonly Action<Exception> unhandled;
        Thread thread;
        bool stopping;
        bool busy;
        int pendingOperations;
        long activity;
        long lastWorkEnd;

        public MainLoop(Action<Exception> unhandled)
        {
            this.unhandled = unhandled;
        }

        /// <summary>Counts the app's work items (not the screen's own); grows on every change.</summary>
        public long Activity { get { lock (gate) return activity; } }

        public bool IsOnThread => Thread.CurrentThread == thread;

        public bool IsRunning => thread != null && thread.IsAlive && !stopping;

        public Func<bool> WaitingForUser { get; set; }

        public Func<bool> Animating { get; set; }

        public void Start()
        {
            thread = new Thread(Loop) { Name = "main", IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            lock (gate)
            {
                stopping = true;
                Monitor.PulseAll(gate);
            }
            if (!IsOnThread)
                thread?.Join(TimeSpan.FromSeconds(5));
        }

        public override void Post(SendOrPostCallback d, object state) => Enqueue(d, state, false);

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsOnThread)
                d(state);
            else
                Run(d, state, false);
        }

        public override SynchronizationContext CreateCopy() => this;

        public override void OperationStarted() => Interlocked.Increment(ref pendingOperations);

        public override void OperationCompleted() => Interlocked.Decrement(ref pendingOperations);

        public void Post(Action action, bool background = false) => Enqueue(_ => action(), null, background);

        /// <summary>Runs on the main thread and waits; the screen's own work does not count as the app's.</summary>
        public T Invoke<T>(Func<T> function, bool background = true)
        {
            if (IsOnThread)
                return function();
            T result = default;
            Run(_ => result = function(), null, background);
            return result;
        }

        void Run(SendOrPostCallback d, object state, bool background)
        {
            var item = new WorkItem { Callback = d, State = state, Background = background, Done = new ManualResetEventSlim() };
            lock (gate)
            {
                if (stopping)
                    throw new InvalidOperationException("La pantalla ya se cerró.");
                queue.Enqueue(item);
                Monitor.PulseAll(gate);
            }
            item.Done.Wait();
            if (item.Error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(item.Error).Throw();
        }

        void Enqueue(SendOrPostCallback d, object state, bool background)
        {
            lock (gate)
            {
                if (stopping)
                    return;
                queue.Enqueue(new WorkItem { Callback = d, State = state, Background = background });
                Monitor.PulseAll(gate);
            }
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                WorkItem item;
                lock (gate)
                {
                    while (queue.Count == 0 && !stopping)
                        Monitor.Wait(gate);
                    if (stopping)
                    {
                        foreach (var left in queue)
                        {
                            left.Error = new InvalidOperationException("La pantalla se cerró.");
                            left.Done?.Set();
                        }
                        queue.Clear();
                        return;
                    }
                    item = queue.Dequeue();
                    busy = true;
                }
                try
                {
                    SetSynchronizationContext(this);
                    item.Callback(item.State);
                }
                catch (Exception e)
                {
                    if (item.Done != null)
                        item.Error = e;
                    else
                        unhandled(e);
                }
                lock (gate)
                {
                    busy = false;
                    if (!item.Background)
                    {
                        activity++;
                        lastWorkEnd = clock.ElapsedMilliseconds;
                    }
                    Monitor.PulseAll(gate);
                }
                item.Done?.Set();
            }
        }

        /// <summary>
        /// Waits until the queue is empty and has been for <paramref name="settle"/>, no HTTP call of
        /// the app is on its way, and no async void of the app is still running (unless it waits for
        /// the user, or nothing has run for <paramref name="quiet"/>: it waits for a timer then).
        /// </summary>
        public bool WaitQuiet(TimeSpan settle, TimeSpan quiet, TimeSpan timeout)
        {
            var deadline = clock.ElapsedMilliseconds + (long)timeout.TotalMilliseconds;
            lock (gate)
            {
                while (true)
                {
                    if (stopping)
                        return true;
                    var now = clock.ElapsedMilliseconds;
                    var sinceWork = now - lastWorkEnd;
                    var waiting = Volatile.Read(ref pendingOperations) > 0 || (Animating?.Invoke() ?? false);
                    if (queue.Count == 0 && !busy && sinceWork >= settle.TotalMilliseconds && HttpWatch.InFlight == 0
                        && (!waiting || sinceWork >= quiet.TotalMilliseconds || (WaitingForUser?.Invoke() ?? false)))
                        return true;
                    if (now >= deadline)
                        return false;
                    Monitor.Wait(gate, 10);
                }
            }
        }
    }
}
