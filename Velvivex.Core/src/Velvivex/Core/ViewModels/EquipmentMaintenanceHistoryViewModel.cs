/*
 * Loads and holds the maintenance history list for the equipment of the job being edited in a
 * parent job-creation view model. ParentVm must be assigned before InitData or GetDataAsync runs,
 * since both read it without a null check. GetDataAsync takes the job from the parent and copies
 * its object number into WorkNumber. It then fetches the histories by the job's ObjectID and
 * rebuilds Histories, wrapping each record in an item view model.
 */
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Velvivex.Core.ViewModels
{
    /// <summary>
    /// Sub-view model whose data depends entirely on the job supplied through ParentVm.
    /// </summary>
    public class EquipmentMaintenanceHistoryViewModel : BaseSubViewModel {
        private CreateJobViewModel mParentVm;
        private string mWorkNumber;
        private MvxObservableCollection<EquipmentMaintenanceHistoryItemViewModel> mHistories = new MvxObservableCollection<EquipmentMaintenanceHistoryItemViewModel>();

        public EquipmentMaintenanceHistoryViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        { }

        public CreateJobViewModel ParentVm
        {
            get => mParentVm;
            set
            {
                mParentVm = value;
                RaisePropertyChanged(nameof(ParentVm));
            }
        }

        public string WorkNumber
        {
            get => mWorkNumber;
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged(nameof(WorkNumber));
            }
        }

        public MvxObservableCollection<EquipmentMaintenanceHistoryItemViewModel> Histories
        {
            get => mHistories;
            set
            {
                mHistories = value;
                RaisePropertyChanged(nameof(Histories));
            }
        }
        public override async Task Initialize()
        {
            await base.Initialize();
        }
        /// <summary>
        /// For a new job the work number shows "--"; otherwise WorkNumber keeps its current value
        /// until GetDataAsync sets it.
        /// </summary>
        public void InitData() {
            if (ParentVm.IsNew) {
                WorkNumber = "--";
            }
        }
        public async Task GetDataAsync(bool hasProgress = true)
        {
            // The parent's HasSave is cleared before any early return, so it is false even when
            // there is no job or no connection.
            ParentVm.HasSave = false;
            if (ParentVm.Job == null)
            {
                return;
            }
            if (!NetworkConnectivity.HasInternetAccess)
            {
                // Offline, a toast is shown with a duration argument of 1500, and the existing
                // list is kept unchanged.
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.",
                                                                               1500);
                return;
            }

            Job? job = ParentVm.Job;
            WorkNumber = job.ObjectNumber;
            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }
            try
            {
                List<EquimentMaintenanceHistory> histories = await mApiService.GetEquimentMaintenanceHistories(job.ObjectID);
                // Clearing before adding makes the list mirror the latest response; a null or
                // empty response leaves it empty.
                Histories.Clear();
                if (histories != null && histories.Count > 0)
                {
                    Histories.AddRange(histories.Select(item =>
                    {
                        // Each item receives this view model as its owner.
                        return new EquipmentMaintenanceHistoryItemViewModel(this, item);
                    }));
                }
            }
            catch (SessionExpiredException) 
            {
                // If the API call throws, Clear has not yet run, so the earlier entries remain.
                HandleSessionExpiredAsync();
            }
            // The indicators are hidden only when this call showed them.
            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }
    }
}
