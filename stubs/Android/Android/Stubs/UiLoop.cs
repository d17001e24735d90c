// The device's one UI thread: a single-threaded SynchronizationContext (the main looper) that the device runs.
// It counts the async operations in flight (async void methods report theirs) and the tasks stand-ins track.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Android.Stubs
{
    public sealed class UiLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly ConcurrentDictionary<Task, bool> tracked = new ConcurrentDictionary<Task, bool>();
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

        // A task the app waits on that no async void method counts (kept until it completes).
        public void Track(Task task) => tracked[task] = true;

        public bool HasTrackedWork
        {
            get
            {
                foreach (var t in tracked.Keys.Where(t => t.IsCompleted))
                    tracked.TryRemove(t, out _);
                return !tracked.IsEmpty;
            }
        }

        public void Post(Action action) => Post(_ => action(), null);

        // Runs what is queued now, and what that queues, until nothing is left.
        public void RunPending()
        {
            while (queue.TryTake(out var work))
                work.Item1(work.Item2);
        }

        // Runs queued work until `done` holds or the time is up; false when the time ran out.
        public bool RunUntil(Func<bool> done, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (!done())
            {
                if (queue.TryTake(out var work, 20))
                    work.Item1(work.Item2);
                else if (DateTime.UtcNow > end)
                    return false;
            }
            return true;
        }
    }
}
