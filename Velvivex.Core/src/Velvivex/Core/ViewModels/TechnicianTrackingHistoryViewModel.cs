/*
 * Shows the tracking history of the job held by a parent CreateJobViewModel. The caller must
 * assign that parent to ParentVm before InitData or GetDataAsync, since both read it without a
 * null check. InitData sets a placeholder work number for new jobs. GetDataAsync replaces it with
 * the job's number and refills Histories from the API, wrapping each entry in an item view model
 * that gets this view model as its owner.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels.Items;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;

namespace Velvivex.Core.ViewModels
{
    public class TechnicianTrackingHistoryViewModel : BaseSubViewModel
    {
        private CreateJobViewModel mParentVm;
        private MvxObservableCollection<TechnicianTrackingHistoryItemViewModel> mHistories = new MvxObservableCollection<TechnicianTrackingHistoryItemViewModel>();
        private string mWorkNumber;

        public TechnicianTrackingHistoryViewModel(IMvxNavigationService navigationService,
          IMessageboxService messageboxService,
          IPlatformService platformService,
          IProgressService progressService,
          IApiService apiService,
          ICacheService cacheService)
          : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }

        public CreateJobViewModel ParentVm
        {
            get => mParentVm;
            set
            {
                mParentVm = value;
                RaisePropertyChanged(() => ParentVm);
            }
        }

        public string WorkNumber
        {
            get => mWorkNumber;
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged(() => WorkNumber);
            }
        }

        public MvxObservableCollection<TechnicianTrackingHistoryItemViewModel> Histories
        {
            get => mHistories;
            set
            {
                mHistories = value;
                RaisePropertyChanged(() => Histories);
            }
        }

        public override async System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();
        }

        #region Functions
        /// <summary>
        /// For a new job there is no number yet, so "--" is shown; for an existing job WorkNumber
        /// keeps its value until GetDataAsync runs.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--";
            }
        }

        /// <summary>
        /// Pass hasProgress false to reload quietly, without the network indicator and progress
        /// overlay. HasSave on the parent is cleared first, so it is reset even when there is no
        /// job and the method returns early.
        /// </summary>
        public async System.Threading.Tasks.Task GetDataAsync(bool hasProgress = true)
        {
            ParentVm.HasSave = false;
            if (ParentVm.Job == null) return;

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            var job = ParentVm.Job;
            WorkNumber = job.ObjectNumber;

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }

            try
            {
                var list = await mApiService.GetTechnicianTrackingHistories(job.ObjectID);

                // The list is cleared only after the response arrives, so old entries stay on
                // screen during the request and are kept if the session-expired exception is
                // thrown.
                Histories.Clear();

                // A null or empty result leaves Histories empty.
                if (list != null && list.Count > 0)
                {
                    Histories.AddRange(list.Select(item => new TechnicianTrackingHistoryItemViewModel(this, item)));
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }
        #endregion
    }
}
