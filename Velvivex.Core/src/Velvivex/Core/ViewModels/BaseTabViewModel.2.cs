/*
 * Tab view model that takes a navigation parameter. Prepare ignores the parameter, so a subclass
 * receives it only through its own Initialize(TParameter). This class also declares its own
 * GoBackCommand and GoBack, which hide the same-named members inherited from BaseViewModel.
 * Bindings against this type, and overrides of GoBack in its subclasses, reach these members, and
 * going back closes this view model through the navigation service.
 */
using velvivex.core.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;

namespace velvivex.core.ViewModels
{
    public abstract class BaseTabViewModel<TParameter> : BaseTabViewModel, IMvxViewModel<TParameter>
        where TParameter : class
    {
        public BaseTabViewModel(IMvxNavigationService navigationService,
                     IMessageboxService messageboxService,
                     IProgressService progressService,
                     IPlatformService platformService,
                     IApiService apiService,
                     ICacheService cacheService)
        : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }

        public override Task Initialize()
        {
            return base.Initialize();
        }

        public abstract Task Initialize(TParameter parameter);

        public void Prepare(TParameter parameter)
        {
        }

        private MvxAsyncCommand mGoBackCommand;
        public MvxAsyncCommand GoBackCommand
        {
            get
            {
                // Created on the first read and reused afterwards, so a binding always gets the
                // same command instance.
                if (mGoBackCommand == null)
                {
                    mGoBackCommand = new MvxAsyncCommand(GoBack);
                }
                return mGoBackCommand;
            }
        }

        public virtual async Task GoBack()
        {
            await mNavigationService.Close(this);
        }
    }
}
