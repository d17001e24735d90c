/*
 * Shows the maintenance history of the job held by a CreateJobViewModel parent, as a list of item
 * view models. ParentVm must be set before InitData or GetDataAsync runs, because both read from
 * it. InitData only sets a placeholder work number for a new job. GetDataAsync takes the number
 * and ObjectID from the parent's job, asks the API for histories and replaces the Histories list
 * with one item per record. Each item gets a reference back to this view model.
 */
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using velvivex.core.Exceptions;
using velvivex.core.Models;
using velvivex.core.Navigation;
using velvivex.core.Services;
using System.Threading.Tasks;
using velvivex.core.ViewModels.Items;
using Plugin.Connectivity;

namespace velvivex.core.ViewModels
{
    public class EquipmentMaintenanceHistoryViewModel : BaseSubViewModel
    {
        public EquipmentMaintenanceHistoryViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }

        private CreateJobViewModel mParentVm;
        public CreateJobViewModel ParentVm
        {
            get { return mParentVm; }
            set
            {
                mParentVm = value;
                RaisePropertyChanged(() => ParentVm);
            }
        }

        private string mWorkNumber;
        public string WorkNumber
        {
            get { return mWorkNumber; }
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged(() => WorkNumber);
            }
        }

        private MvxObservableCollection<EquipmentMaintenanceHistoryItemViewModel> mHistories = new MvxObservableCollection<EquipmentMaintenanceHistoryItemViewModel>();
        public MvxObservableCollection<EquipmentMaintenanceHistoryItemViewModel> Histories
        {
            get { return mHistories; }
            set
            {
                mHistories = value;
                RaisePropertyChanged(() => Histories);
            }
        }


        public async override Task Initialize()
        {
            await base.Initialize();
        }

        public void InitData()
        {
            // For an unsaved job, "--" is shown. GetDataAsync later replaces it with the job's
            // ObjectNumber.
            if(ParentVm.IsNew)
                WorkNumber = "--";
        }

        public async Task GetDataAsync(bool hasProgress = true)
        {
            // The parent's HasSave flag is cleared before any early return. It is cleared even
            // when there is no job or no connection.
            ParentVm.HasSave = false;

            if (ParentVm.Job == null) return;

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            var job = ParentVm.Job;
            WorkNumber = job.ObjectNumber;

            // Passing false leaves the network indicator and progress display to the caller, for
            // example when several loads share one progress display.
            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                if (!mProgressService.ShowProgress())
                    return;
            }

            try
            {
                var res = await mApiService.GetEquimentMaintenanceHistories(job.ObjectID);
                // The list is cleared only after the request returns, so the old entries stay
                // visible while it is in flight. A null or empty result leaves the list empty.
                Histories.Clear();
                if (res != null && res.Count > 0)
                {
                    Histories.AddRange(res.Select(item =>
                    {
                        return new EquipmentMaintenanceHistoryItemViewModel(this, item);
                    }));
                }
            }
            catch (SessionExpiredException)
            {
                // An expired session is passed to the base handler and the list stays cleared. The
                // handler is not awaited.
                HandleSessionExpiredAsync();
            }

            // Reached both after a normal load and after a session expiry.
            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }
    }
}
