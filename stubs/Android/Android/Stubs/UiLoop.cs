// Part of the Android stand-in, for the main looper: the device's one UI thread, a single-threaded
// SynchronizationContext that the device runs; it counts the async operations in flight (async void methods
// report theirs).
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Android.Stubs
{
    public sealed class UiLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        int operations;

        public Thread Thread { get; private set; }
        public bool IsUiThread => Thread == null || Thread == Thread.CurrentThread;

        // Makes the calling thread the UI thread.
        public void Attach()
        {
            Thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsUiThread)
            {
                d(state);
                return;
            }
            using var done = new ManualResetEventSlim();
            Exception error = null;
            Post(s => { try { d(s); } catch (Exception e) { error = e; } finally { done.Set(); } }, state);
            done.Wait();
            if (error != null)
                throw error;
        }

        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        public int Pending => queue.Count;
        public int Operations => Volatile.Read(ref operations);

        public void Post(Action action) => Post(_ => action(), null);

        // Runs what is queued now, and what that queues, until nothing is left.
        public void RunPending()
        {
            while (queue.TryTake(out var work))
                work.Item1(work.Item2);
        }
    }
}
