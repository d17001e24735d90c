/*
 * Base classes for tab view models. The non-generic class records the hosting parent view model
 * type and the tab's index. The generic class adds the MvvmCross parameter contract and a back
 * command that closes the tab's view model.
 */
using System;
using System.Threading.Tasks;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Velvivex.Core.ViewModels
{
    public abstract class BaseTabViewModel : BaseViewModel
    {
        public BaseTabViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IProgressService progressService, IPlatformService platformService, IApiService apiService, ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }

        public Type ParentVMType { get; set; }
        public int TabIndex { get; set; }
    }

    /// <summary>
    /// Subclasses must implement Initialize(TParameter). Prepare is empty, so this class does not
    /// store the navigation parameter.
    /// </summary>
    public abstract class BaseTabViewModel<TParameter> : BaseTabViewModel, IMvxViewModel<TParameter>
        where TParameter : class
    {
        MvxAsyncCommand mGoBackCommand;

        public BaseTabViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IProgressService progressService, IPlatformService platformService, IApiService apiService, ICacheService cacheService)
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

        /// <summary>
        /// Created on first read and reused afterwards. It runs GoBack, which subclasses can
        /// override.
        /// </summary>
        public MvxAsyncCommand GoBackCommand
        {
            get
            {
                if (mGoBackCommand == null)
                {
                    mGoBackCommand = new MvxAsyncCommand(GoBack);
                }
                return mGoBackCommand;
            }
        }
        public virtual async Task GoBack()
        {
            // Closes this view model through the navigation service.
            await mNavigationService.Close(this);
        }
    }
}
