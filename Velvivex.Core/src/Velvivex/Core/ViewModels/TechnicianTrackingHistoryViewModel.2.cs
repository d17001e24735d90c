/*
 * Loads and holds the tracking history of the job owned by a parent CreateJobViewModel. The parent
 * must be assigned to ParentVm first, because InitData and GetDataAsync both read it. GetDataAsync
 * checks connectivity, copies the job's number into WorkNumber, fetches histories by the job's
 * ObjectID and rebuilds the bound Histories collection, with optional progress and network
 * indicators around the call.
 */
using System.Threading.Tasks;

using Newtonsoft.Json;
using velvivex.core.ViewModels;
using velvivex.core.Services;
using MvvmCross.Core.ViewModels;
using velvivex.core.ViewModels.Items;
using System.Collections.Generic;
using System.Linq;
using velvivex.core.Models;
using Plugin.Connectivity;
using MvvmCross.Core.Navigation;
using velvivex.core.Exceptions;
using MvvmCross.Platform;

namespace velvivex.core.ViewModels
{
    public class TechnicianTrackingHistoryViewModel : BaseSubViewModel
    {

        public TechnicianTrackingHistoryViewModel(IMvxNavigationService navigationService,
                                     IMessageboxService messageboxService,
                                     IPlatformService platformService,
                                     IProgressService progressService,
                                     IApiService apiService,
                                     ICacheService cacheService)
            : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {

        }

        /// <summary>
        /// Shared parent view model and the source of the job and its IsNew and HasSave flags; it
        /// is not null-checked before use.
        /// </summary>
        private CreateJobViewModel mParentVm;
        public CreateJobViewModel ParentVm
        {
            get { return mParentVm; }
            set
            {
                mParentVm = value;
                RaisePropertyChanged("ParentVm");
            }
        }

        private string mWorkNumber;
        public string WorkNumber
        {
            get { return mWorkNumber; }
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged("WorkNumber");
            }
        }

        private MvxObservableCollection<TechnicianTrackingHistoryItemViewModel> mHistories = new MvxObservableCollection<TechnicianTrackingHistoryItemViewModel>();
        public MvxObservableCollection<TechnicianTrackingHistoryItemViewModel> Histories
        {
            get { return mHistories; }
            set
            {
                mHistories = value;
                RaisePropertyChanged("Histories");
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        /// <summary>
        /// For a new job there is no number yet, so a "--" placeholder is shown; for an existing
        /// job WorkNumber is left as it is until GetDataAsync fills it.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew) WorkNumber = "--";
        }

        public async Task GetDataAsync(bool hasProgress = true)
        {
            // HasSave is cleared before any early return, so it is reset even when there is no job
            // or no connection.
            ParentVm.HasSave = false;
            if (ParentVm.Job == null) return;

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            var job = ParentVm.Job;

            WorkNumber = job.ObjectNumber;

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                // If the progress dialog cannot be shown, the load is skipped and Histories keeps
                // its previous contents.
                if (!mProgressService.ShowProgress()) return;
            }

            try
            {
	            List<TrackingHistory> res = await this.mApiService.GetTechnicianTrackingHistories(job.ObjectID);
                // Clearing happens only after the API call returns, so a SessionExpiredException
                // leaves the old list in place, while a null or empty result leaves the list
                // empty.
                Histories.Clear();
	            if (res != null && res.Count > 0)
	            {
		            // Each item receives this view model as its owner, so items can reach back to
		            // it.
		            Histories.AddRange(res.Select(item => new TechnicianTrackingHistoryItemViewModel(this, item)));
	            }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            // Runs after both success and session expiry, so the indicators shown above are hidden
            // in either case.
            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
         
        }


    }


}
