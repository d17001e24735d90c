/*
 * Screen for a single claim's details. It exposes an IsTransport flag for the view and three
 * lazily created commands for submit, approve and reject. Initialize loads no data and only awaits
 * the base.
 */
using velvivex.core.Exceptions;
using velvivex.core.Messengers;
using velvivex.core.Models;
using velvivex.core.Navigation;
using velvivex.core.Services;
using velvivex.core.ViewModels.Items;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Plugin.Connectivity;
using System;
using System.Threading.Tasks;

namespace velvivex.core.ViewModels
{
    public class ClaimDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// This is the backing field. The setter raises a change notification on every assignment,
        /// even when the value does not change.
        /// </summary>
        bool mIsTransport = false;
        public bool IsTransport
        {
            get => mIsTransport;
            set
            {
                mIsTransport = value;
                RaisePropertyChanged("IsTransport");
            }
        }               

        /// <summary>
        /// The parameter list puts platformService before progressService, but both are passed on
        /// in the order BaseViewModel expects, and resolution by type keeps each service matched to
        /// its parameter.
        /// </summary>
        public ClaimDetailsViewModel(IMvxNavigationService navigationService,
                                     IMessageboxService messageboxService,
                                     IPlatformService platformService,
                                     IProgressService progressService,
                                     IApiService apiService,
                                     ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {

        }

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        MvxCommand submitClickCommand;
        public MvxCommand SubmitClickCommand
        {
            get
            {
                // Each command is created on the first read of its property, and the same instance
                // is returned afterwards.
                if (submitClickCommand == null)
                {
                    submitClickCommand = new MvxCommand(() => SubmitClick());
                }
                return submitClickCommand;
            }
        }

        void SubmitClick()
        {
            mMessageboxService.ShowToast("Not implemented yet.", 1500);
        }

        MvxCommand approveClickCommand;
        public MvxCommand ApproveClickCommand
        {
            get
            {
                if (approveClickCommand == null)
                {
                    approveClickCommand = new MvxCommand(() => ApproveClick());
                }
                return approveClickCommand;
            }
        }

        void ApproveClick()
        {
            mMessageboxService.ShowToast("Not implemented yet.", 1500);
        }

        MvxCommand rejectClickCommand;
        public MvxCommand RejectClickCommand
        {
            get
            {
                if (rejectClickCommand == null)
                {
                    rejectClickCommand = new MvxCommand(() => RejectClick());
                }
                return rejectClickCommand;
            }
        }

        void RejectClick()
        {
            mMessageboxService.ShowToast("Not implemented yet.", 1500);
        }
    }
}
