/*
 * Backs a claim details screen with a bindable IsTransport flag and three commands, submit,
 * approve and reject. Each command only shows a toast with a fixed message and a duration argument
 * of 1500. No server call or navigation happens here.
 */
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Threading.Tasks;

namespace Velvivex.Core.ViewModels
{
    public class ClaimDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Bound view state with no logic of its own; setting it raises a change notification every
        /// time.
        /// </summary>
        private bool mIsTransport;

        private MvxCommand mSubmitClickCommand;
        private MvxCommand mApproveClickCommand;
        private MvxCommand mRejectClickCommand;

        public ClaimDetailsViewModel(
            IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService) :
            base(
                navigationService,
                messageboxService,
                progressService,
                platformService,
                apiService,
                cacheService)
        {
        }

        #region "Property"

        public bool IsTransport
        {
            get => mIsTransport;
            set
            {
                mIsTransport = value;
                RaisePropertyChanged("IsTransport");
            }
        }

        #endregion
        
        public override async Task Initialize()
        {
            await base.Initialize();
        }

        #region "Commands"

        /// <summary>
        /// Each command property creates its MvxCommand on first read and caches it in its field,
        /// so bindings always get the same instance.
        /// </summary>
        public MvxCommand SubmitClickCommand =>
            mSubmitClickCommand ?? (mSubmitClickCommand = new MvxCommand(SubmitClick));

        private void SubmitClick()
        {
            mMessageboxService.ShowToast("Not implemented yet.", 1500);
        }

        public MvxCommand ApproveClickCommand =>
            mApproveClickCommand ?? (mApproveClickCommand = new MvxCommand(ApproveClick));

        private void ApproveClick()
        {
            mMessageboxService.ShowToast("Not implemented yet.", 1500);
        }

        public MvxCommand RejectClickCommand =>
            mRejectClickCommand ?? (mRejectClickCommand = new MvxCommand(RejectClick));

        private void RejectClick()
        {
            mMessageboxService.ShowToast("Not implemented yet.", 1500);
        }

        #endregion
    }
}
