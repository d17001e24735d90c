/*
 * Base for view models that hand a result back to the view model that navigated to them.
 * Subclasses must implement SetClose, which receives the TaskCompletionSource from navigation, and
 * Close(TResult), which delivers the result. The navigating side awaits the Task<TResult> returned
 * by the matching Navigate overload.
 */
using velvivex.core.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using System.Threading;
using System.Threading.Tasks;

namespace velvivex.core.ViewModels
{
    public abstract class BaseViewModelResult<TResult> : BaseViewModel, IMvxViewModelResult<TResult> where TResult : class
    {
        public BaseViewModelResult(IMvxNavigationService navigationService,
                     IMessageboxService messageboxService,
                     IProgressService progressService,
                     IPlatformService platformService,
                     IApiService apiService,
                     ICacheService cacheService)
        : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }

        public abstract Task<bool> Close(TResult result);

        public abstract void SetClose(TaskCompletionSource<TResult> tcs, CancellationToken cancellationToken);

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }
}
