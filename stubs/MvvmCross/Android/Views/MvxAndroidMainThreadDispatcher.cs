// Stand-in for MvvmCross.Platforms.Android.Views.MvxAndroidMainThreadDispatcher of MvvmCross 9.0: work for the
// main thread runs on the device's UI loop (at once when already on it).
using System;
using System.Threading.Tasks;
using Android.Stubs;
using MvvmCross.Base;

namespace MvvmCross.Platforms.Android.Views
{
    public class MvxAndroidMainThreadDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public bool IsOnMainThread => DeviceHost.Loop.IsUiThread;

        public Task ExecuteOnMainThreadAsync(Action action) => ExecuteOnMainThreadAsync(() =>
        {
            action();
            return Task.CompletedTask;
        });

        public Task ExecuteOnMainThreadAsync(Func<Task> action)
        {
            if (IsOnMainThread)
                return action();
            var done = new TaskCompletionSource<bool>();
            DeviceHost.Loop.Post(async () =>
            {
                try
                {
                    await action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }
    }
}
