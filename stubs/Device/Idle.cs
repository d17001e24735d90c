// Part of the device stand-in: runs the UI loop until the app is idle: nothing queued, no HTTP request out (nor
// its answer still being read), no tracked task, and no async operation or view model initialization left, unless
// it waits on the user (a dialog with something to tap, a permission request, another app, a screen started for its
// result) or has waited quietly for a second.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using AndroidX.Fragment.App;
using MvvmCross.ViewModels;

namespace Device
{
    public sealed partial class Phone
    {
        static readonly TimeSpan Cap = TimeSpan.FromSeconds(15), Quiet = TimeSpan.FromMilliseconds(50), Patience = TimeSpan.FromSeconds(1),
            AfterHttp = TimeSpan.FromMilliseconds(250);
        readonly HttpWatch http = new HttpWatch();

        // Runs queued work now (and what it queues).
        void RunPending()
        {
            while (Loop.Pending > 0)
                Run(Loop.RunPending);
        }

        // Runs the loop for `time`, then until the app is idle; false when the cap ran out first.
        bool Settle(TimeSpan time = default)
        {
            var clock = Stopwatch.StartNew();
            var lastWork = TimeSpan.Zero;
            while (true)
            {
                if (Loop.Pending > 0)
                {
                    RunPending();
                    lastWork = clock.Elapsed;
                    continue;
                }
                if (http.InFlight > 0 || http.SinceLastAnswer < AfterHttp)
                    lastWork = clock.Elapsed;
                bool awaiting = Loop.Operations > 0 || Initializing();
                var quiet = clock.Elapsed - lastWork;
                if (clock.Elapsed >= time && quiet >= (awaiting && !WaitingOnUser() ? Patience : Quiet))
                    return true;
                if (clock.Elapsed > time + Cap)
                {
                    Event($"ERROR: still busy after {Cap.TotalSeconds:0} s");
                    return false;
                }
                Thread.Sleep(2);
            }
        }

        bool WaitingOnUser() => permissions.Count > 0 || Top?.External != null || Top?.RequestCode >= 0 || (TopDialog != null && Shown(TopDialog.Window.DecorView).Any(v => v.Clickable));

        // A view model whose Initialize has not finished, on an activity or fragment of the task.
        bool Initializing() => task.Where(r => r.Activity != null).SelectMany(r => Views(r.Activity))
            .Select(ViewModelOf).Any(vm => vm?.InitializeTask != null && !vm.InitializeTask.IsCompleted);

        static IEnumerable<object> Views(object owner)
        {
            yield return owner;
            if (owner is FragmentActivity a)
                foreach (var f in a.SupportFragmentManager.Fragments)
                    yield return f;
        }

        static readonly Dictionary<Type, PropertyInfo[]> viewModelProperties = new Dictionary<Type, PropertyInfo[]>();

        static IMvxViewModel ViewModelOf(object view)
        {
            if (!viewModelProperties.TryGetValue(view.GetType(), out var properties))
                viewModelProperties[view.GetType()] = properties = view.GetType().GetProperties()
                    .Where(p => p.Name == "ViewModel" && p.GetIndexParameters().Length == 0 && typeof(IMvxViewModel).IsAssignableFrom(p.PropertyType)).ToArray();
            return properties.Select(p => p.GetValue(view) as IMvxViewModel).FirstOrDefault(vm => vm != null);
        }

        public void Dispose() => http.Dispose();

        // Counts the app's HTTP requests in flight (System.Net.Http reports each start and stop).
        sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>, IDisposable
        {
            readonly List<IDisposable> subscriptions = new List<IDisposable>();
            int inFlight;
            long lastAnswer;

            public HttpWatch()
            {
                subscriptions.Add(DiagnosticListener.AllListeners.Subscribe(this));
            }

            public int InFlight => Volatile.Read(ref inFlight);
            public TimeSpan SinceLastAnswer => TimeSpan.FromMilliseconds(Environment.TickCount64 - Volatile.Read(ref lastAnswer));

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    lock (subscriptions)
                        subscriptions.Add(listener.Subscribe(this));
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                    Interlocked.Increment(ref inFlight);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                {
                    Volatile.Write(ref lastAnswer, Environment.TickCount64);
                    Interlocked.Decrement(ref inFlight);
                }
            }

            public void OnCompleted() { }
            public void OnError(Exception error) { }

            public void Dispose()
            {
                lock (subscriptions)
                    subscriptions.ForEach(s => s.Dispose());
            }
        }
    }
}
