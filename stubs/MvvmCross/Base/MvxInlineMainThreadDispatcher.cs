// Stand-in for the main-thread dispatcher of MvvmCross 9.0 where no platform has registered one:
// the work runs at once on the calling thread.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    public class MvxInlineMainThreadDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public bool IsOnMainThread => true;

        public Task ExecuteOnMainThreadAsync(Action action)
        {
            action();
            return Task.CompletedTask;
        }

        public Task ExecuteOnMainThreadAsync(Func<Task> action) => action();

        /// <summary>The registered dispatcher, else an inline one.</summary>
        internal static IMvxMainThreadAsyncDispatcher Current =>
            Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve(out IMvxMainThreadAsyncDispatcher dispatcher)
                ? dispatcher
                : new MvxInlineMainThreadDispatcher();
    }
}
