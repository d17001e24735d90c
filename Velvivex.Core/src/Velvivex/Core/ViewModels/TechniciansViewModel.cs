/*
 * Manages the technicians assigned to the job held by a parent CreateJobViewModel, which must be
 * set on ParentVm before InitData, GetDataAsync or the add command run. GetDataAsync uses the
 * saved user's roles and the job's current activity to decide whether editing is allowed. It also
 * shows the job's current technicians in JobTechnicians and fills Technicians with the candidates
 * the API offers for the job. Typing into TechnicianHint filters those candidates into
 * SearchedTechnicians. The selected candidate is added through AddTechnicianCommand, which
 * replaces the parent's job with the server's updated copy.
 */
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velvivex.Core.ViewModels
{
    public class TechniciansViewModel : BaseSubViewModel
    {

        private CreateJobViewModel mParentVm;
        /// <summary>
        /// Shown until InitData or GetDataAsync replaces it with "--" or the job's object number.
        /// </summary>
        private string mWorkNumber = "1";
        private bool mIsEditable;
        /// <summary>
        /// Technicians is a plain list, so Clear and AddRange on it raise no change notification;
        /// SearchedTechnicians is rebuilt from it only when TechnicianHint is assigned.
        /// </summary>
        private List<Technician> mTechnicians = new List<Technician>();
        private List<Technician> mSearchedTechnicians = new List<Technician>();
        private string mTechnicianHint;
        private Technician mSelectedTechnician;
        private MvxObservableCollection<TechnicianItemViewModel> mJobTechnicians = new MvxObservableCollection<TechnicianItemViewModel>();
        private MvxCommand mNewWorkCostClickCommand;
        private MvxCommand mAddTechnicianCommand;

        public TechniciansViewModel(IMvxNavigationService navigationService,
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

        public bool IsEditable
        {
            get => mIsEditable;
            set
            {
                mIsEditable = value;
                RaisePropertyChanged(() => IsEditable);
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

        public List<Technician> Technicians
        {
            get => mTechnicians;
            set
            {
                mTechnicians = value;
                RaisePropertyChanged(() => Technicians);
            }
        }

        public List<Technician> SearchedTechnicians
        {
            get => mSearchedTechnicians;
            set
            {
                mSearchedTechnicians = value;
                RaisePropertyChanged(() => SearchedTechnicians);
            }
        }

        /// <summary>
        /// Setting the hint recomputes SearchedTechnicians. The text is trimmed and lower-cased,
        /// and a technician matches when its code or name contains it, ignoring case and treating a
        /// null code or name as empty. For example, hint " ab " becomes "ab" and matches code
        /// "AB-01" or name "Gabe". A hint of only spaces trims to an empty string, which every
        /// entry contains, so all match. A null or empty hint copies the whole Technicians list
        /// into a new list.
        /// </summary>
        public string TechnicianHint
        {
            get => mTechnicianHint;
            set
            {
                mTechnicianHint = value;
                if (!string.IsNullOrEmpty(mTechnicianHint))
                {
                    if (mTechnicianHint is null) mTechnicianHint = "";
                    var searchText = mTechnicianHint.Trim().ToLower();
                    var searchResults = from item in Technicians
                                        where (item.TechnicianCode ?? "").ToLower().Contains(searchText)
                                            || (item.TechnicianName ?? "").ToLower().Contains(searchText)
                                        select item;

                    SearchedTechnicians = searchResults.ToList();
                }
                else
                {
                    SearchedTechnicians = new List<Technician>(Technicians);
                }
            }
        }

        public Technician SelectedTechnician
        {
            get => mSelectedTechnician;
            set
            {
                mSelectedTechnician = value;
                RaisePropertyChanged(() => SelectedTechnician);
            }
        }

        public MvxObservableCollection<TechnicianItemViewModel> JobTechnicians
        {
            get => mJobTechnicians;
            set
            {
                mJobTechnicians = value;
                RaisePropertyChanged(() => JobTechnicians);
            }
        }

        public override async System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();
        }

        #region Commands
        /// <summary>
        /// The command is created on first read and the same instance is returned afterwards.
        /// </summary>
        public MvxCommand NewWorkCostClickCommand
        {
            get
            {
                return mNewWorkCostClickCommand
                  ?? (mNewWorkCostClickCommand = new MvxCommand(NewWorkCostClick));
            }
        }
        private void NewWorkCostClick()
        {
            mMessageboxService.ShowToast("Not impliment!");
        }

        public MvxCommand AddTechnicianCommand
        {
            get
            {
                return mAddTechnicianCommand
                    ?? (mAddTechnicianCommand = new MvxCommand(AddTechnicianAsync));
            }
        }
        /// <summary>
        /// Runs only with a selected technician and a loaded parent job. On success it publishes a
        /// Refresh message for Job with HasProgress false, so subscribers reload without their own
        /// progress overlay. It then swaps the server's updated job into ParentVm, refreshes the
        /// parent's UI and rebuilds JobTechnicians from the returned job. A null job from the API
        /// leaves everything unchanged and shows no toast.
        /// </summary>
        private async void AddTechnicianAsync()
        {
            if (SelectedTechnician == null || mParentVm.Job == null) return;
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                var job = await mApiService.AddTechnicianInJob(ParentVm.Job.ObjectID, SelectedTechnician.TechnicianID);
                if (job != null)
                {
                    var msg = Mvx.IoCProvider.Resolve<IMvxMessenger>();
                    msg.Publish<UpdateDataMessage<Job>>(new UpdateDataMessage<Job>(this, UpdateType.Refresh, job) { HasProgress = false }, false);
                    ParentVm.Job = job;
                    ParentVm.RefreshUisByJob();

                    JobTechnicians.Clear();

                    if (job.Technicians != null)
                    {
                        JobTechnicians.AddRange(job.Technicians.Select(item => new TechnicianItemViewModel(this, item)));
                    }

                    mMessageboxService.ShowToast("Added successfully");
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        #endregion

        #region Functions
        /// <summary>
        /// New jobs have no number yet, so "--" replaces the default "1".
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--";
            }
        }

        /// <summary>
        /// Order matters here. HasSave is cleared before the null-job check, and WorkNumber and
        /// IsEditable are set before the connectivity check, so editability is decided even when
        /// offline and no data is fetched.
        /// </summary>
        public async System.Threading.Tasks.Task GetDataAsync(bool hasProgress = true)
        {
            ParentVm.HasSave = false;
            if (ParentVm.Job == null) return;

            var job = ParentVm.Job;
            WorkNumber = job.ObjectNumber;


            var userJson = Settings.Get<string>("KUserData", "");
            var user = JsonConvert.DeserializeObject<UserInfo>(userJson);
            if (user != null)
            {
                // Editing is off for a user whose only role is WORKTECHNICIAN. Any other role set,
                // such as WORKTECHNICIAN plus a second role, falls through to the activity check.
                // When the job has no CurrentActivity, IsEditable keeps its previous value.
                if (user.UserRoles.Count != 1 || !user.UserRoles.Any(item => item.RoleCode.Equals("WORKTECHNICIAN")))
                {
                    if (job.CurrentActivity != null)
                    {
                        // Only PendingAssignment, PendingExecution and PendingClosure allow
                        // editing; every other code, including the listed Queried, Query and
                        // Draft, disables it.
                        switch (job.CurrentActivity.CurrentActivityCode)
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
                else IsEditable = false;
            }
            else IsEditable = false;

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }

            try
            {
                // The selection is cleared along with the lists, so a technician chosen before the
                // reload is no longer selected. JobTechnicians is filled from the job already in
                // memory before the API call, so it still shows if the candidate request throws.
                JobTechnicians.Clear();
                Technicians.Clear();
                SelectedTechnician = null;

                if (ParentVm.Job.Technicians != null)
                {
                    JobTechnicians.AddRange(ParentVm.Job.Technicians.Select(item => new TechnicianItemViewModel(this, item)));
                }

                var list = await mApiService.GetTechniciansByJobId(ParentVm.Job.ObjectID);
                // When the API returns no candidates, a single placeholder technician with only
                // ObjectName and TechnicianName set to "--" is added. This way the candidate list
                // is not empty after a call that completes.
                if (list != null && list.Technicians != null && list.Technicians.Count > 0)
                {
                    Technicians.AddRange(list.Technicians);
                }
                else
                {
                    var default1 = new List<Technician>()
                    {
                        new Technician()
                        {
                            ObjectName = "--",
                            TechnicianName = "--"
                        }
                    };
                    Technicians.AddRange(default1);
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
