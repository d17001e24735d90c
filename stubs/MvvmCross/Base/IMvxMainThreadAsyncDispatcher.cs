// Stand-in for MvvmCross.Base.IMvxMainThreadAsyncDispatcher of MvvmCross 9.0: runs work on the UI
// thread. The platform registers its own; MvxInlineMainThreadDispatcher is the default.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    public interface IMvxMainThreadAsyncDispatcher
    {
        bool IsOnMainThread { get; }
        Task ExecuteOnMainThreadAsync(Action action);
        Task ExecuteOnMainThreadAsync(Func<Task> action);
    }
}
