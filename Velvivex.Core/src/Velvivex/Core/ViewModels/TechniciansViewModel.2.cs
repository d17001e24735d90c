/*
 * Drives a job's technicians tab under a parent CreateJobViewModel. GetDataAsync decides
 * editability from the signed-in user's stored roles and the job's activity code, shows the job's
 * assigned technicians as TechnicianItemViewModel rows, and loads the technicians that can be
 * assigned into Technicians. Setting TechnicianHint filters Technicians into SearchedTechnicians
 * for search. AddTechnicianAsync sends SelectedTechnician to the server, broadcasts the returned
 * job, makes it the parent's job and rebuilds the assigned rows from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;

using Plugin.Connectivity;
using Plugin.Settings;

using velvivex.core.Models;
using velvivex.core.Exceptions;
using velvivex.core.Services;
using velvivex.core.Messengers;
using velvivex.core.ViewModels.Items;

using Newtonsoft.Json;


namespace velvivex.core.ViewModels
{
    public class TechniciansViewModel : BaseSubViewModel
    {
        #region Fields

        /// <summary>
        /// Shows "1" until InitData or GetDataAsync replaces it.
        /// </summary>
        private string mWorkNumber = "1";
        private CreateJobViewModel mParentVm;
        private bool mIsEditable;
        private string mTechnicianHint;
        private Technician mSelectedTechnician;
        /// <summary>
        /// Full list of technicians that can be added; GetDataAsync refills it in place.
        /// </summary>
        private List<Technician> mTechnicians = new List<Technician>();
        /// <summary>
        /// Filtered copy of Technicians. It is recomputed only when TechnicianHint is set, so a
        /// later reload of Technicians is not reflected here until the hint is set again.
        /// </summary>
        private List<Technician> mSearchedTechnicians = new List<Technician>();
        private MvxObservableCollection<TechnicianItemViewModel> mJobTechnicians = new MvxObservableCollection<TechnicianItemViewModel>();

        #endregion


        public TechniciansViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) 
            : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }


        #region Binding Properties

        public CreateJobViewModel ParentVm
        {
            get
            {
                return this.mParentVm;
            }
            set
            {
                this.mParentVm = value;
                this.RaisePropertyChanged(() => ParentVm);
            }
        }

        public bool IsEditable
        {
            get
            {
                return this.mIsEditable;
            }
            set
            {
                this.mIsEditable = value;
                this.RaisePropertyChanged(() => IsEditable);
            }
        }

        public string WorkNumber
        {
            get
            {
                return this.mWorkNumber;
            }
            set
            {
                this.mWorkNumber = value;
                this.RaisePropertyChanged(() => WorkNumber);
            }
        }

        public List<Technician> Technicians
        {
            get
            {
                return this.mTechnicians;
            }
            set
            {
                this.mTechnicians = value;
                this.RaisePropertyChanged(() => Technicians);
            }
        }

        public List<Technician> SearchedTechnicians
        {
            get
            {
                return this.mSearchedTechnicians;
            }
            set
            {
                this.mSearchedTechnicians = value;
                this.RaisePropertyChanged(() => SearchedTechnicians);
            }
        }

        /// <summary>
        /// Setting the hint recomputes SearchedTechnicians but raises no change notice for the hint
        /// itself.
        /// </summary>
        public string TechnicianHint
        {
            get
            {
                return this.mTechnicianHint;
            }
            set
            {
                this.mTechnicianHint = value;
                // Filter the value
                if (!string.IsNullOrEmpty(mTechnicianHint))
                {
                    // Matching is a case-insensitive substring test on code or name, with null
                    // treated as empty. For example, " Ab " becomes "ab" and matches the name
                    // "Abel" or the code "LAB1".
                    var searchText = mTechnicianHint.Trim().ToLower();
                    var query = from item in Technicians
                                where (item.TechnicianCode ?? "").ToLower().Contains(searchText)
                                || (item.TechnicianName ?? "").ToLower().Contains(searchText)
                                select item;
                    var filteredData = query.ToList();
                    SearchedTechnicians = filteredData;
                }
                else
                {
                    // An empty or null hint gives a new list holding every technician, not the
                    // same instance as Technicians.
                    SearchedTechnicians = new List<Technician>(Technicians);
                }
            }
        }

        public Technician SelectedTechnician
        {
            get
            {
                return this.mSelectedTechnician;
            }
            set
            {
                this.mSelectedTechnician = value;
                this.RaisePropertyChanged(() => SelectedTechnician);
            }
        }

        public MvxObservableCollection<TechnicianItemViewModel> JobTechnicians
        {
            get
            {
                return this.mJobTechnicians;
            }
            set
            {
                this.mJobTechnicians = value;
                this.RaisePropertyChanged(() => JobTechnicians);
            }
        }

        #endregion


        #region Base members

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        #endregion


        #region Commands

        private MvxCommand mNewWorkCostClickCommand;
        public MvxCommand NewWorkCostClickCommand
        {
            get
            {
                return mNewWorkCostClickCommand ?? (mNewWorkCostClickCommand = new MvxCommand(NewWorkCostClick));
            }
        }

        private void NewWorkCostClick()
        {
            mMessageboxService.ShowToast("Not impliment!", 1500);
        }


        private MvxCommand mAddTechnicianCommand;
        public MvxCommand AddTechnicianCommand
        {
            get
            {
                return mAddTechnicianCommand ?? (mAddTechnicianCommand = new MvxCommand(AddTechnicianAsync));
            }
        }

        /// <summary>
        /// Does nothing when no technician is selected or the parent has no job.
        /// </summary>
        private async void AddTechnicianAsync()
        {
            if (SelectedTechnician == null || mParentVm.Job == null) return;

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            // Show a network indicator
            mPlatformService.ShowNetworkIndicator();

            // Show a progressing indicator
            bool chk = mProgressService.ShowProgress();
            // If the progress indicator cannot be shown, the technician is not added.
            if (!chk) return;

            // Call api to add the technician
            try
            {
                var res = await mApiService.AddTechnicianInJob(ParentVm.Job.ObjectID, SelectedTechnician.TechnicianID);
                // Check data
                if (res != null)
                {
                    // The returned job is published with HasProgress false before the parent's job
                    // is replaced and its UIs are refreshed.
                    Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, res, null) { HasProgress = false });
                    ParentVm.Job = res;
                    // Refresh UI
                    ParentVm.RefreshUisByJob();

                    // Assigned rows are rebuilt from the server's job, each row wrapped with this
                    // view model as its owner.
                    JobTechnicians.Clear();
                    if (res.Technicians != null)
                    {
                        JobTechnicians.AddRange(res.Technicians.Select(item => new TechnicianItemViewModel(this, item)));
                    }

                    // Show toast
                    mMessageboxService.ShowToast("Added successfully", 1500);              
                }
            }
            catch (SessionExpiredException ex)
            {
                HandleSessionExpiredAsync();
            }

            // Hide network indicator
            mPlatformService.HideNetworkIndicator();

            // Hide the progress
            mProgressService.HideProgress();
        }

        #endregion


        #region Methods

        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--";
            }
        }

        /// <summary>
        /// Save is always turned off on this tab, even before the null-job check.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true)
        {
            ParentVm.HasSave = false;

            if (ParentVm.Job == null) return;

            var data = ParentVm.Job;
            WorkNumber = data.ObjectNumber;

            // The user is stored as JSON under "KUserData". When it is missing, the default ""
            // deserializes to null with Json.NET, which leads to IsEditable false.
            var userStr = CrossSettings.Current.GetValueOrDefault("KUserData", "", null);
            var userInfo = JsonConvert.DeserializeObject<UserInfo>(userStr);
            if (userInfo != null)
            {
                // A user whose only role is WORKTECHNICIAN is read-only. Any other mix goes by the
                // activity code; for example, the roles WORKTECHNICIAN and another role give a
                // count of 2.
                if (userInfo.UserRoles.Count != 1 || !userInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKTECHNICIAN")))
                {
                    if (data.CurrentActivity != null)
                    {
                        // Unlike the checklist tab, Queried, Query and Draft are read-only here. A
                        // null CurrentActivity leaves IsEditable unchanged.
                        switch (data.CurrentActivity.CurrentActivityCode)
                        {
                            case "Queried":
                            case "Query":
                            case "Draft":
                                IsEditable = false;
                                break;
                            case "PendingAssignment":
                            case "PendingExecution":
                            case "PendingClosure":
                                IsEditable = true;
                                break;
                            default:
                                IsEditable = false;
                                break;
                        }
                    }
                }
                else
                {
                    IsEditable = false;
                }
            }
            else
            {
                IsEditable = false;
            }



            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            if (hasProgress)
            {
                // Show a network indicator
                mPlatformService.ShowNetworkIndicator();

                // Show a progressing indicator
                bool chk = mProgressService.ShowProgress();
                if (!chk) return;
            }

            // Call api to get data
            try
            {
                // The lists and selection are reset before the await, so the assigned rows come
                // from the current job even if the request below fails.
                JobTechnicians.Clear();
                Technicians.Clear();
                SelectedTechnician = null;
                if (ParentVm.Job.Technicians != null)
                {
                    JobTechnicians.AddRange(ParentVm.Job.Technicians.Select(item => new TechnicianItemViewModel(this, item)));
                }

                // When the server returns no technicians, a single "--" entry is added, so a
                // completed call never leaves Technicians empty.
                var res = await mApiService.GetTechniciansByJobId(ParentVm.Job.ObjectID);
                // Check data
                if (res != null && res.Technicians != null && res.Technicians.Count > 0)
                {
                    Technicians.AddRange(res.Technicians);
                }
                else
                {
                    var empyRs = new List<Technician>()
                    {
                        new Technician()
                        {
                            ObjectName = "--",
                            TechnicianName = "--"
                        }
                    };
                    Technicians.AddRange(empyRs);
                }
            }
            catch (SessionExpiredException ex)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                // Hide network indicator
                mPlatformService.HideNetworkIndicator();

                // Hide the progress
                mProgressService.HideProgress();
            }
        }

        #endregion


    }
}
