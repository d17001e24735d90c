/*
 * Holds the data-bound fields of a job's details tab, for a job owned by a CreateJobViewModel
 * parent: requestor, schedule, priority, urgency, remarks and a cascade of type-of-work,
 * type-of-service and type-of-problem pickers. Choosing a work type asks the API for its services,
 * and choosing a service asks for its problems. Every picker list starts with a "--" placeholder,
 * and its names are copied into a text list for the view. InitData prepares a new job and
 * GetDataAsync rebuilds every list and field from ParentVm.Job. CreateJobWithoutProgress and
 * UpdateJobAsync check the fields and send them along with the route, equipment and location
 * chosen on the parent. On success the returned job is stored on the parent, a refresh message is
 * published and the tab reloads through GetDataAsync. ParentVm must be set first, because setters,
 * commands and data methods all reach into it.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Velvivex.Core.ViewModels
{
    /// <summary>
    /// Uses the platform, progress, API, cache and message box services that the constructor hands
    /// to BaseSubViewModel, reading them as mPlatformService, mProgressService, mApiService,
    /// mCacheService and mMessageboxService.
    /// </summary>
    public class JobDetailsViewModel : BaseSubViewModel
    {
        /// <summary>
        /// Set to true whenever the user picks a work type or service, including "--". GetDataAsync
        /// clears it. While it is true, UpdateJobAsync sends null for the checklist and safety
        /// checklist IDs instead of the job's own. It is a plain public field and raises no change
        /// notification.
        /// </summary>
        public bool mNeedRefreshChecklist = false;
        private CreateJobViewModel mParentVm;
        private bool mIsEditable = false;
        private string mWorkNumber;
        private string mWorkDescription;
        private string mName;
        private string mEmail;
        private string mMobilePhone;
        private string mPhone;
        /// <summary>
        /// Each nullable schedule date is paired with a display string. The date's setter rewrites
        /// the string, so the string never has to be set on its own.
        /// </summary>
        private DateTime? mScheduleStart;
        private string mScheduleStartText;
        private DateTime? mScheduleEnd;
        private string mScheduleEndText;

        /// <summary>
        /// Holds the formatted acknowledgement time, or "--" when the job has none, as set by
        /// GetDataAsync.
        /// </summary>
        private string mAcknowledgement;
        private bool mHasAcknowledgementBtn;
        private string mArrival;

        /// <summary>
        /// Each Code picker uses three fields: the Code list, the names shown in the view, and the
        /// chosen Code. The Code list's setter rebuilds the names, and the chosen Code is null
        /// while "--" is picked.
        /// </summary>
        private List<Code> mTypeOfWork = new List<Code>();
        private MvxObservableCollection<string> mTypeOfWorkText = new MvxObservableCollection<string>();
        private Code mSelectedTypeOfWorkd;

        private List<Code> mTypeOfServices = new List<Code>();
        private MvxObservableCollection<string> mTypeOfServicesText = new MvxObservableCollection<string>();
        private Code mSelectedTypeofService;

        private List<Code> mCallbackPriorities = new List<Code>();
        private MvxObservableCollection<string> mCallbackPriorityTexts = new MvxObservableCollection<string>();
        private Code mSelectedCallbackPriority;

        private List<Code> mTypeOfProblem = new List<Code>();
        private MvxObservableCollection<string> mTypeOfProblemText = new MvxObservableCollection<string>();
        private Code mSelectedTypeOfProblem;

        /// <summary>
        /// The position of an entry is the value exchanged with the API. Create and update send
        /// Priority.IndexOf(SelectedPriority), and GetDataAsync reads back Priority[job.Priority ??
        /// 0]. Reordering the entries therefore changes the meaning of stored jobs. For example,
        /// index 1 is the default that InitData gives a new job.
        /// </summary>
        private List<string> mPriority = new List<string>() { "Critial", "Non-Critial", "Non-Operational" };
        private string mSelectedPriority;

        private List<Code> mJobUrgency = new List<Code>();
        /// <summary>
        /// Unlike the other text lists this one is a plain List&lt;string&gt;. The view learns of
        /// new contents only through the notification that the JobUrgency setter raises after
        /// refilling it.
        /// </summary>
        private List<string> mJobUrgencyText = new List<string>();
        private Code mSelectedJobUrgency;

        /// <summary>
        /// Backs the ad hoc urgent toggle. Its setter drives IsUrgent, the Remarks template and,
        /// for a new job, the parent's manager approval flag.
        /// </summary>
        private bool mIsStateADhocUrgent;
        private string mRemarks;
        private bool mIsUrgent = false;
        private bool mHasUrgentCheckbox = false;
        private bool mHasCallbackPriority = false;

        private string mSpecialInstruction;
        private string mInventoryItemDescription;

        /// <summary>
        /// Each command is built on the first read of its property and reused afterwards.
        /// </summary>
        private MvxCommand mScheduleStartClickCommand;
        private MvxCommand mScheduleEndClickCommand;
        private MvxCommand mAcknowledgeClickCommand;
        private MvxCommand mArriveOnSiteClickCommand;
        private MvxCommand<string> mJobUrgencyItemClickCommand;
        private MvxCommand<string> mPriorityItemClickCommand;
        private MvxCommand<string> mCallbackPriorityItemClickCommand;
        private MvxCommand<string> mTypeOfProblemItemClickCommand;
        private MvxCommand<string> mTypeOfWorkItemClickCommand;
        private MvxCommand<string> mTypeOfServiceItemClickCommand;
        private MvxCommand mADhocUrgentClickCommand;

        /// <summary>
        /// When true and running on Android, the next item click from that picker (the one its
        /// adapter reports while loading) is dropped and the flag cleared. Later clicks go through.
        /// The flags are public so the details fragment can set them before it binds.
        /// </summary>
        public bool isFirstJobUrgencyLoading = true;
        public bool isFirstPriorityLoading = true;
        public bool isCallbackPriorityLoading = true;
        public bool isFirstTypeOfProblemLoading = true;
        public bool isFirstTypeOfWorkLoading = true;
        public bool isFirstTypeOfServiceLoading = true;
        /// <summary>
        /// Only forwards the services to the base class. Lists and fields stay at their defaults
        /// until InitData or GetDataAsync runs.
        /// </summary>
        public JobDetailsViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {

        }

        /// <summary>
        /// IsUrgent, IsStateADhocUrgent, the date commands and all data methods dereference this
        /// without a null check, so it must be assigned before any of them runs.
        /// </summary>
        public CreateJobViewModel ParentVm
        {
            get
            {
                return mParentVm;
            }
            set
            {
                mParentVm = value;
                RaisePropertyChanged(() => ParentVm);
            }
        }
        public bool IsEditable
        {
            get
            {
                return mIsEditable;
            }
            set
            {
                mIsEditable = value;
                RaisePropertyChanged(() => IsEditable);
            }
        }
        public string WorkNumber
        {
            get
            {
                return mWorkNumber;
            }
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged(() => WorkNumber);
            }
        }
        public string WorkDescription
        {
            get
            {
                return mWorkDescription;
            }
            set
            {
                mWorkDescription = value;
                RaisePropertyChanged(() => WorkDescription);
            }
        }
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
                RaisePropertyChanged(() => Name);
            }
        }
        public string Email
        {
            get
            {
                return mEmail;
            }
            set
            {
                mEmail = value;
                RaisePropertyChanged(() => Email);
            }
        }
        public string MobilePhone
        {
            get
            {
                return mMobilePhone;
            }
            set
            {
                mMobilePhone = value;
                RaisePropertyChanged(() => MobilePhone);
            }
        }
        public string Phone
        {
            get
            {
                return mPhone;
            }
            set
            {
                mPhone = value;
                RaisePropertyChanged(() => Phone);
            }
        }
        public DateTime? ScheduleStart
        {
            get
            {
                return mScheduleStart;
            }
            set
            {
                mScheduleStart = value;
                // A null date gives an empty display string, and a set date is formatted by
                // DateHelper.ToDateString. The text notification is raised before the date's own
                // notification.
                ScheduleStartText = mScheduleStart.HasValue ? DateHelper.ToDateString(mScheduleStart) : string.Empty;
                RaisePropertyChanged(() => ScheduleStart);
            }
        }
        /// <summary>
        /// Setting the text alone leaves ScheduleStart unchanged; only the date setter keeps the
        /// two in step.
        /// </summary>
        public string ScheduleStartText
        {
            get
            {
                return mScheduleStartText;
            }
            set
            {
                mScheduleStartText = value;
                RaisePropertyChanged(() => ScheduleStartText);
            }
        }
        public DateTime? ScheduleEnd
        {
            get
            {
                return mScheduleEnd;
            }
            set
            {
                mScheduleEnd = value;
                // Behaves the same as ScheduleStart: null clears the display text, and a value is
                // formatted by DateHelper.ToDateString.
                ScheduleEndText = mScheduleEnd.HasValue ? DateHelper.ToDateString(mScheduleEnd) : string.Empty;
                RaisePropertyChanged(() => ScheduleEnd);
            }
        }
        public string ScheduleEndText
        {
            get
            {
                return mScheduleEndText;
            }
            set
            {
                mScheduleEndText = value;
                RaisePropertyChanged(() => ScheduleEndText);
            }
        }
        public string Acknowledgement
        {
            get
            {
                return mAcknowledgement;
            }
            set
            {
                mAcknowledgement = value;
                RaisePropertyChanged(() => Acknowledgement);
            }
        }
        public bool HasAcknowledgementBtn
        {
            get
            {
                return mHasAcknowledgementBtn;
            }
            set
            {
                mHasAcknowledgementBtn = value;
                RaisePropertyChanged(() => HasAcknowledgementBtn);
            }
        }
        public string Arrival
        {
            get
            {
                return mArrival;
            }
            set
            {
                mArrival = value;
                RaisePropertyChanged(() => Arrival);
            }
        }
        public List<Code> TypeOfWork
        {
            get
            {
                return mTypeOfWork;
            }
            set
            {
                // Replacing the list does not touch SelectedTypeOfWork. Callers assign the
                // selection themselves right after.
                mTypeOfWork = value;
                RaisePropertyChanged(() => TypeOfWork);
                // Clearing and refilling the existing collection keeps the instance the view is
                // bound to, rather than swapping in a new one.
                TypeOfWorkText.Clear();
                // Entries with a null or empty ObjectName are left out of the text list. Item
                // clicks look a picked name up in TypeOfWork by its ObjectName. With duplicate
                // names, the first match wins.
                TypeOfWorkText.AddRange(mTypeOfWork.Where(item => { return !String.IsNullOrEmpty(item.ObjectName); }).Select(item => item.ObjectName));
                RaisePropertyChanged(() => TypeOfWorkText);
            }
        }
        public MvxObservableCollection<string> TypeOfWorkText
        {
            get
            {
                return mTypeOfWorkText;
            }
            set
            {
                mTypeOfWorkText = value;
                RaisePropertyChanged(() => TypeOfWorkText);
            }
        }
        public Code SelectedTypeOfWork
        {
            get
            {
                return mSelectedTypeOfWorkd;
            }
            set
            {
                mSelectedTypeOfWorkd = value;
                RaisePropertyChanged(() => SelectedTypeOfWork);
            }
        }
        public List<Code> TypeOfServices
        {
            get
            {
                return mTypeOfServices;
            }
            set
            {
                // The service list follows the same rules as TypeOfWork: names come only from
                // entries with a non-empty ObjectName, and the selection is left for the caller to
                // set.
                mTypeOfServices = value;
                RaisePropertyChanged(() => TypeOfServices);
                TypeOfServicesText.Clear();
                TypeOfServicesText.AddRange(mTypeOfServices.Where(item => { return !String.IsNullOrEmpty(item.ObjectName); }).Select(item => item.ObjectName));
                RaisePropertyChanged(() => TypeOfServicesText);
            }
        }
        public MvxObservableCollection<string> TypeOfServicesText
        {
            get
            {
                return mTypeOfServicesText;
            }
            set
            {
                mTypeOfServicesText = value;
                RaisePropertyChanged(() => TypeOfServicesText);
            }
        }
        public Code SelectedTypeOfService
        {
            get
            {
                return mSelectedTypeofService;
            }
            set
            {
                mSelectedTypeofService = value;
                RaisePropertyChanged(() => SelectedTypeOfService);
            }
        }
        public List<Code> CallbackPriorities
        {
            get
            {
                return mCallbackPriorities;
            }
            set
            {
                // The callback priority list is filled from the cache by InitData and
                // GetDataAsync. Its names are rebuilt here in the same way as the other pickers.
                mCallbackPriorities = value;
                RaisePropertyChanged(() => CallbackPriorities);
                CallbackPriorityTexts.Clear();
                CallbackPriorityTexts.AddRange(mCallbackPriorities.Where(item => { return !String.IsNullOrEmpty(item.ObjectName); }).Select(item => item.ObjectName));
                RaisePropertyChanged(() => CallbackPriorityTexts);
            }
        }
        public MvxObservableCollection<string> CallbackPriorityTexts
        {
            get
            {
                return mCallbackPriorityTexts;
            }
            set
            {
                mCallbackPriorityTexts = value;
                RaisePropertyChanged(() => CallbackPriorityTexts);
            }
        }
        public Code SelectedCallbackPriority
        {
            get
            {
                return mSelectedCallbackPriority;
            }
            set
            {
                mSelectedCallbackPriority = value;
                RaisePropertyChanged(() => SelectedCallbackPriority);
            }
        }
        public List<Code> TypeOfProblem
        {
            get
            {
                return mTypeOfProblem;
            }
            set
            {
                // The problem list is replaced after each service fetch or reset. An empty
                // ObjectName again keeps an entry out of the names.
                mTypeOfProblem = value;
                RaisePropertyChanged(() => TypeOfProblem);
                TypeOfProblemText.Clear();
                TypeOfProblemText.AddRange(mTypeOfProblem.Where(item => { return !String.IsNullOrEmpty(item.ObjectName); }).Select(item => item.ObjectName));
                RaisePropertyChanged(() => TypeOfProblemText);
            }
        }
        public MvxObservableCollection<string> TypeOfProblemText
        {
            get
            {
                return mTypeOfProblemText;
            }
            set
            {
                mTypeOfProblemText = value;
                RaisePropertyChanged(() => TypeOfProblemText);
            }
        }
        public Code SelectedTypeOfProblem
        {
            get
            {
                return mSelectedTypeOfProblem;
            }
            set
            {
                mSelectedTypeOfProblem = value;
                RaisePropertyChanged(() => SelectedTypeOfProblem);
            }
        }
        public List<string> Priority
        {
            get
            {
                return mPriority;
            }
            set
            {
                mPriority = value;
                RaisePropertyChanged(() => Priority);
            }
        }
        public string SelectedPriority
        {
            get
            {
                return mSelectedPriority;
            }
            set
            {
                mSelectedPriority = value;
                RaisePropertyChanged(() => SelectedPriority);
            }
        }
        public List<Code> JobUrgency
        {
            get
            {
                return mJobUrgency;
            }
            set
            {
                // Because JobUrgencyText is a plain list, Clear and AddRange change it in place,
                // and the change only shows through the notification raised next.
                mJobUrgency = value;
                RaisePropertyChanged(() => JobUrgency);
                JobUrgencyText.Clear();
                JobUrgencyText.AddRange(mJobUrgency.Where(item => { return !String.IsNullOrEmpty(item.ObjectName); }).Select(item => item.ObjectName));
                RaisePropertyChanged(() => JobUrgencyText);
            }
        }
        public List<string> JobUrgencyText
        {
            get
            {
                return mJobUrgencyText;
            }
            set
            {
                mJobUrgencyText = value;
                RaisePropertyChanged(() => JobUrgencyText);
            }
        }
        public Code SelectedJobUrgency
        {
            get
            {
                return mSelectedJobUrgency;
            }
            set
            {
                mSelectedJobUrgency = value;
                RaisePropertyChanged(() => SelectedJobUrgency);
            }
        }
        /// <summary>
        /// Turning this on has an effect only while the urgent checkbox is shown. For example,
        /// value true with HasUrgentCheckbox false takes the else branch, which leaves IsUrgent
        /// false and, for a new job, clears the parent's manager approval.
        /// </summary>
        public bool IsStateADhocUrgent
        {
            get
            {
                return mIsStateADhocUrgent;
            }
            set
            {
                mIsStateADhocUrgent = value;
                RaisePropertyChanged(() => IsStateADhocUrgent);
                if (value && HasUrgentCheckbox)
                {
                    IsUrgent = true;
                    // The template goes in only when Remarks is null; an empty string is kept as
                    // it is. Validation treats the untouched template as missing remarks.
                    Remarks = Remarks ?? "Vendor:          Estimated Price: ";
                    // Manager approval on the parent is changed only while the job is still new.
                    // For an existing job the parent's flag is left alone in both branches.
                    if (ParentVm.IsNew)
                    {
                        ParentVm.HasManagerApproval = true;
                    }
                }
                else
                {
                    IsUrgent = false;
                    if (ParentVm.IsNew)
                    {
                        ParentVm.HasManagerApproval = false;
                    }
                }
            }
        }
        public string Remarks
        {
            get
            {
                return mRemarks;
            }
            set
            {
                mRemarks = value;
                RaisePropertyChanged(() => Remarks);
            }
        }
        /// <summary>
        /// Every assignment, even to the same value, calls ParentVm.RefreshButtons(value, false),
        /// so the parent's buttons follow the urgent state.
        /// </summary>
        public bool IsUrgent
        {
            get
            {
                return mIsUrgent;
            }
            set
            {
                mIsUrgent = value;
                RaisePropertyChanged(() => IsUrgent);
                ParentVm.RefreshButtons(value, false);
            }
        }
        /// <summary>
        /// True only while the selected work type's CodeName is "TOWRepair". It is recomputed by
        /// the type-of-work click and by GetDataAsync, and gates whether ad hoc urgent can make the
        /// job urgent.
        /// </summary>
        public bool HasUrgentCheckbox
        {
            get
            {
                return mHasUrgentCheckbox;
            }
            set
            {
                mHasUrgentCheckbox = value;
                RaisePropertyChanged(() => HasUrgentCheckbox);
            }
        }
        /// <summary>
        /// True only while the selected service's CodeName is "CB". GetDataAsync also requires it
        /// before keeping the acknowledgement button shown.
        /// </summary>
        public bool HasCallbackPriority
        {
            get
            {
                return mHasCallbackPriority;
            }
            set
            {
                mHasCallbackPriority = value;
                RaisePropertyChanged(() => HasCallbackPriority);
            }
        }
        public string SpecialInstruction
        {
            get
            {
                return mSpecialInstruction;
            }
            set
            {
                mSpecialInstruction = value;
                RaisePropertyChanged(() => SpecialInstruction);
            }
        }
        public string InventoryItemDescription
        {
            get
            {
                return mInventoryItemDescription;
            }
            set
            {
                mInventoryItemDescription = value;
                RaisePropertyChanged(() => InventoryItemDescription);
            }
        }
        /// <summary>
        /// Adds nothing to the base initialisation. Data is loaded later through InitData or
        /// GetDataAsync.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
        }

        public MvxCommand ScheduleStartClickCommand
        {
            get
            {
                return mScheduleStartClickCommand ?? (mScheduleStartClickCommand = new MvxCommand(ScheduleStartClick));
            }
        }
        /// <summary>
        /// Opens the parent view's date picker seeded with the current start date. The callback
        /// assigns through the property so the display text updates too. Nothing happens while the
        /// parent has no view.
        /// </summary>
        void ScheduleStartClick()
        {
            if (ParentVm.View != null)
            {
                ParentVm.View.ShowDatePicker(ScheduleStart, (date) =>
                {
                    ScheduleStart = date;
                });
            }
        }
        public MvxCommand ScheduleEndClickCommand
        {
            get
            {
                return mScheduleEndClickCommand ?? (mScheduleEndClickCommand = new MvxCommand(ScheduleEndClick));
            }
        }
        /// <summary>
        /// Works like ScheduleStartClick, but for the end date.
        /// </summary>
        void ScheduleEndClick()
        {
            if (ParentVm.View != null)
            {
                ParentVm.View.ShowDatePicker(ScheduleEnd, (date) =>
                {
                    ScheduleEnd = date;
                });
            }
        }
        public MvxCommand AcknowledgeClickCommand
        {
            get
            {
                return mAcknowledgeClickCommand ?? (mAcknowledgeClickCommand = new MvxCommand(AcknowledgeClick));
            }
        }
        /// <summary>
        /// Acknowledges the job by resending the stored job with the server's current time as its
        /// acknowledgement time. Because it is async void, callers cannot await it.
        /// </summary>
        async void AcknowledgeClick()
        {
            // When the GPS check returns true, the click stops here, before the network check and
            // before any progress is shown.
            if (CheckGPSAndForceTurnOnIfNeeds())
            {
                return;
            }
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();
            var needShowHistory = false;
            try
            {
                // The server's time is passed in the argument slot where UpdateJobAsync passes the
                // acknowledgement time. Every other argument comes from ParentVm.Job as stored,
                // not from the fields being edited on this tab. That includes the ERP priority,
                // which is taken from the job rather than from SelectedCallbackPriority.
                var arrUtc = await mApiService.GetCurrentDateTime();
                var job = ParentVm.Job;
                var rs = await mApiService.UpdateJob(job.ObjectID, job.ScheduledStartDateTime, job.ScheduledEndDateTime, job.RequestorName, job.RequestorEmail, job.RequestorPhone, job.RequestorCellPhone, job.Location == null ? null : job.Location.ObjectID, job.LocationDescription, job.Equipment == null ? null : job.Equipment.ObjectID, job.Route == null ? null : job.Route.ObjectID, job.TypeOfWork == null ? null : job.TypeOfWork.ObjectID, job.TypeOfService == null ? null : job.TypeOfService.ObjectID, job.TypeOfProblem == null ? null : job.TypeOfProblem.ObjectID, job.Priority.GetValueOrDefault(), job.WorkDescription, job.Remarks, job.JobUrgency == null ? null : job.JobUrgency.ObjectID, job.IsStateADhocUrgent.GetValueOrDefault(), job.IsEquipmentDown.GetValueOrDefault(), job.PercentageComplete.GetValueOrDefault(), job.CauseOfProblem == null ? null : job.CauseOfProblem.ObjectID, job.Resolution == null ? null : job.Resolution.ObjectID, job.ResolutionDescription, job.ActualTypeOfWork == null ? null : job.ActualTypeOfWork.ObjectID, job.ActualTypeOfService == null ? null : job.ActualTypeOfService.ObjectID, job.ActualTypeOfProblem == null ? null : job.ActualTypeOfProblem.ObjectID, job.ActualStartDateTime, job.ActualEndDateTime, job.IsVerifiedCompletion.GetValueOrDefault(), arrUtc, job.CheckList == null ? null : job.CheckList.ObjectID,
                    job.CheckListForSafety == null ? null : job.CheckListForSafety.ObjectID, job.SignatureURL, job.SalesOrderNo, job.TaskComponent, job.ERPTicketID, job.ERPPRNumber, job.ReportedDateTime, job.RequestorDepartment, job.RequestorSignatureID, job.Latitude.GetValueOrDefault(), job.Longitude.GetValueOrDefault(), job.StreetNameByLongLat, job.JobCardSubmissionDateTime, job.ArrivalDateTime, job.BeforePictureID, job.AfterpictureID, job.InventoryItemDescription, job.EquipmentDownStartDateTime, job.EquipmentDownEndDateTime, job.Feedback, job.DefectCause, job.BreakdownCode == null ? null : job.BreakdownCode.ObjectID, job.BreakdownSubCode == null ? null : job.BreakdownSubCode.ObjectID, job.ERPPriority == null ? null : job.ERPPriority.ObjectID, job.ClientsFeedback, job.SiteObservationArrival, job.JobDone, job.PartReplacedQuantity, job.TMSCode);
                // A null result skips everything below: no coordinates are sent, no message is
                // published, no reload happens and no history tab is opened.
                if (rs != null)
                {
                    // Sends longitude before latitude. A cached coordinate that has no value is
                    // sent as 0.
                    await mApiService.UpdateAcknowledgeCoordinate(job.ObjectID, mCacheService.LocationLng.GetValueOrDefault(), mCacheService.LocationLat.GetValueOrDefault());
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, rs) { HasProgress = false });
                    // The returned job replaces the parent's copy before the parent refreshes and
                    // this tab reloads. This way GetDataAsync sees the new acknowledgement time
                    // and can hide the acknowledgement button.
                    ParentVm.Job = rs;
                    ParentVm.RefreshUisByJob();
                    await GetDataAsync(hasProgress: false);
                    needShowHistory = true;

                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Update job successfully", 1500);
                }
            }
            catch (SessionExpiredException)
            {
                // A session expiry is handed to the base handler. The progress and network
                // indicator are still hidden below because those calls sit outside the try.
                HandleSessionExpiredAsync();
            }
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
            // The history tab opens only after the indicators are hidden, and only when the update
            // returned a job.
            if (needShowHistory)
            {
                ParentVm.TabWorkAssignmentHistoryClickCommand.Execute();
            }

        }
        public MvxCommand ArriveOnSiteClickCommand
        {
            get
            {
                return mArriveOnSiteClickCommand ?? (mArriveOnSiteClickCommand = new MvxCommand(ArriveOnSiteClick));
            }
        }
        void ArriveOnSiteClick()
        {

            mMessageboxService.ShowToast("Not implement!", 1500);
        }
        public MvxCommand<string> JobUrgencyItemClickCommand
        {
            get
            {
                return mJobUrgencyItemClickCommand ?? (mJobUrgencyItemClickCommand = new MvxCommand<string>(JobUrgencyItemClick));
            }
        }
        /// <summary>
        /// The first check drops the single click that the Android adapter reports while it loads,
        /// as described at the flag. Only later clicks change the selection.
        /// </summary>
        void JobUrgencyItemClick(string jobUrgencyName)
        {
            if (isFirstJobUrgencyLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstJobUrgencyLoading = false;
                return;
            }
            // "--" is the placeholder at the head of the list and means that no urgency is chosen.
            if (jobUrgencyName.Equals("--"))
            {
                SelectedJobUrgency = null;
                return;
            }
            // The name must be one of JobUrgency's names; a missing name gives index -1.
            var index = JobUrgency.FindIndex(item => item.ObjectName == jobUrgencyName);
            SelectedJobUrgency = JobUrgency[index];
        }
        public MvxCommand<string> PriorityItemClickCommand
        {
            get
            {
                return mPriorityItemClickCommand ?? (mPriorityItemClickCommand = new MvxCommand<string>(PriorityItemClick));
            }
        }
        /// <summary>
        /// Stores the picked string itself. Save methods later turn it into its position in
        /// Priority.
        /// </summary>
        void PriorityItemClick(string priority)
        {
            if (isFirstPriorityLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstPriorityLoading = false;
                return;
            }
            SelectedPriority = priority;
        }
        public MvxCommand<string> CallbackPriorityItemClickCommand
        {
            get
            {
                return mCallbackPriorityItemClickCommand ?? (mCallbackPriorityItemClickCommand = new MvxCommand<string>(CallbackPriorityItemClick));
            }
        }
        /// <summary>
        /// Mirrors JobUrgencyItemClick: "--" clears the selection, and any other name is looked up
        /// by ObjectName in CallbackPriorities.
        /// </summary>
        void CallbackPriorityItemClick(string item)
        {
            if (isCallbackPriorityLoading && mPlatformService.OS == OS.Droid)
            {
                isCallbackPriorityLoading = false;
                return;
            }
            if (item.Equals("--"))
            {
                SelectedCallbackPriority = null;
                return;
            }
            var index = CallbackPriorities.FindIndex(code => code.ObjectName == item);
            SelectedCallbackPriority = CallbackPriorities[index];
        }
        public MvxCommand<string> TypeOfProblemItemClickCommand
        {
            get
            {
                return mTypeOfProblemItemClickCommand ?? (mTypeOfProblemItemClickCommand = new MvxCommand<string>(TypeOfProblemItemClick));
            }
        }
        /// <summary>
        /// Follows the same pattern for problems. Picking a problem starts no fetch, because it is
        /// the last level of the cascade.
        /// </summary>
        void TypeOfProblemItemClick(string typeName)
        {
            if (isFirstTypeOfProblemLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstTypeOfProblemLoading = false;
                return;
            }
            if (typeName.Equals("--"))
            {
                SelectedTypeOfProblem = null;
                return;
            }
            var index = TypeOfProblem.FindIndex(item => item.ObjectName == typeName);
            SelectedTypeOfProblem = TypeOfProblem[index];
        }
        public MvxCommand<string> TypeOfWorkItemClickCommand
        {
            get
            {
                return mTypeOfWorkItemClickCommand ?? (mTypeOfWorkItemClickCommand = new MvxCommand<string>(TypeOfWorkItemClickAsync));
            }
        }
        /// <summary>
        /// The first level of the cascade. It sets the work type, then fetches and resets the
        /// services and problems that depend on it, and finally recomputes the urgent and callback
        /// flags. Being async void, it cannot be awaited by the command.
        /// </summary>
        async void TypeOfWorkItemClickAsync(string typeName)
        {
            if (isFirstTypeOfWorkLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstTypeOfWorkLoading = false;
                return;
            }

            // A single placeholder list is given to both TypeOfServices and TypeOfProblem. Each
            // setter still builds its own text collection from it.
            var defaultList = new List<Code>() { new Code() { ObjectName = "--" } };
            // Clearing the work type empties both lower levels and hides the urgent checkbox and
            // the callback priority picker. Setting IsUrgent to false also refreshes the parent's
            // buttons. IsStateADhocUrgent keeps its value.
            if (typeName.Equals("--"))
            {
                SelectedTypeOfWork = null;
                TypeOfServices = defaultList;
                TypeOfProblem = defaultList;
                SelectedTypeOfService = null;
                SelectedTypeOfProblem = null;

                // Reset all dynamic checklist
                mNeedRefreshChecklist = true;

                // Reset all dynamic depend Type Of Work cell
                HasUrgentCheckbox = false;
                HasCallbackPriority = false;
                IsUrgent = false;
                return;
            }
            var index = TypeOfWork.FindIndex(item => item.ObjectName == typeName);
            SelectedTypeOfWork = TypeOfWork[index];

            // The flag is set before the fetch, so the checklists are dropped on the next update
            // even if the fetch fails.
            mNeedRefreshChecklist = true;

            mProgressService.ShowProgress();
            mPlatformService.ShowNetworkIndicator();
            try
            {
                // Asks the API for the services under the chosen work type's ObjectID. A non-empty
                // reply gets "--" inserted at position 0 of the returned list itself.
                var response = await mApiService.GetCode("TypeOfService", SelectedTypeOfWork.ObjectID);
                if (response != null && response.List != null && response.List.Count > 0)
                {
                    response.List.Insert(0, new Code() { ObjectName = "--" });
                    TypeOfServices = response.List;

                    //Empty value
                    TypeOfProblem = defaultList;
                    // A new work type invalidates any earlier service and problem. Both selections
                    // are cleared until the user picks again.
                    SelectedTypeOfService = null;
                    SelectedTypeOfProblem = null;
                }
                else
                {
                    TypeOfServices = defaultList;
                    TypeOfProblem = defaultList;
                    SelectedTypeOfService = null;
                    SelectedTypeOfProblem = null;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            // These run after the try block, so the indicators are hidden after a session expiry
            // as well as after success.
            mProgressService.HideProgress();
            mPlatformService.HideNetworkIndicator();

            // After a completed fetch SelectedTypeOfService has just been cleared, so
            // HasCallbackPriority comes out false until a service is picked. For example, a work
            // type with CodeName "TOWRepair" and ad hoc urgent on sets IsUrgent and seeds Remarks;
            // any other work type sets IsUrgent false.
            HasUrgentCheckbox = (SelectedTypeOfWork != null && (SelectedTypeOfWork.CodeName ?? "").Equals("TOWRepair"));
            HasCallbackPriority = SelectedTypeOfService != null && SelectedTypeOfService.CodeName.Equals("CB");
            if (HasUrgentCheckbox && IsStateADhocUrgent)
            {
                IsUrgent = true;
                Remarks = Remarks ?? "Vendor:          Estimated Price: ";
            }
            else
            {
                IsUrgent = false;
            }
        }
        public MvxCommand<string> TypeOfServiceItemClickCommand
        {
            get
            {
                return mTypeOfServiceItemClickCommand ?? (mTypeOfServiceItemClickCommand = new MvxCommand<string>(TypeOfServiceItemClickAsync));
            }
        }
        /// <summary>
        /// The second level of the cascade. Unlike the work-type click, the flags are recomputed
        /// before the problem fetch, so the callback picker and urgent state update without waiting
        /// for the API.
        /// </summary>
        async void TypeOfServiceItemClickAsync(string typeName)
        {
            if (isFirstTypeOfServiceLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstTypeOfServiceLoading = false;
                return;
            }

            var defaultList = new List<Code>() { new Code() { ObjectName = "--" } };
            // Clearing the service empties only the problem level. The work type and the urgent
            // checkbox stay as they are, but IsUrgent is set false.
            if (typeName.Equals("--"))
            {
                SelectedTypeOfService = null;
                TypeOfProblem = defaultList;
                SelectedTypeOfProblem = null;

                // Reset all dynamic checklist
                mNeedRefreshChecklist = true;

                // Reset all dynamic depend Type Of Work cell
                HasCallbackPriority = false;
                IsUrgent = false;
                return;
            }
            var index = TypeOfServices.FindIndex(item => item.ObjectName == typeName);
            SelectedTypeOfService = TypeOfServices[index];

            mNeedRefreshChecklist = true;

            // A service whose CodeName is "CB" shows the callback priority picker at once.
            HasCallbackPriority = SelectedTypeOfService != null && SelectedTypeOfService.CodeName.Equals("CB");
            // Applies the same urgent rule as the work-type click, based on HasUrgentCheckbox and
            // IsStateADhocUrgent.
            if (HasUrgentCheckbox && IsStateADhocUrgent)
            {
                IsUrgent = true;
                Remarks = Remarks ?? "Vendor:          Estimated Price: ";
            }
            else
            {
                IsUrgent = false;
            }

            mProgressService.ShowProgress();
            mPlatformService.ShowNetworkIndicator();
            try
            {
                // Fetches the problems under the chosen service's ObjectID. Whatever comes back,
                // the problem selection is cleared, so an earlier problem never carries over to
                // another service.
                var response = await mApiService.GetCode("TypeOfProblem", SelectedTypeOfService.ObjectID);
                if (response != null && response.List != null && response.List.Count > 0)
                {
                    response.List.Insert(0, new Code() { ObjectName = "--" });
                    TypeOfProblem = response.List;

                    //Empty value
                    SelectedTypeOfProblem = null;
                }
                else
                {
                    TypeOfProblem = defaultList;
                    SelectedTypeOfProblem = null;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mProgressService.HideProgress();
            mPlatformService.HideNetworkIndicator();
        }
        public MvxCommand ADhocUrgentClickCommand
        {
            get
            {
                return mADhocUrgentClickCommand ?? (mADhocUrgentClickCommand = new MvxCommand(ADhocUrgentClick));
            }
        }
        /// <summary>
        /// Goes through the IsStateADhocUrgent setter, so one tap also updates IsUrgent, the
        /// Remarks template and, for a new job, manager approval.
        /// </summary>
        void ADhocUrgentClick()
        {
            IsStateADhocUrgent = !IsStateADhocUrgent;
        }
        /// <summary>
        /// Prepares the form for a new job and does nothing for an existing one. Lists come from
        /// the cache with "--" at their head, or fall back to the bare placeholder. All selections
        /// start empty.
        /// </summary>
        public void InitData()
        {
            var defaultList = new List<Code>() { new Code() { ObjectName = "--" } };
            if (ParentVm.IsNew)
            {
                IsEditable = true;
                // Selects the entry at index 1, which is the priority value a new job is created
                // with unless the user changes it.
                SelectedPriority = Priority[1];
                if (mCacheService.TypesOfWork != null && mCacheService.TypesOfWork.Count > 0)
                {
                    // The cache list is copied into a new list, so adding the placeholder does not
                    // change mCacheService.TypesOfWork.
                    var realTypeOfWork = new List<Code>();
                    realTypeOfWork.Add(new Code() { ObjectName = "--" });
                    realTypeOfWork.AddRange(mCacheService.TypesOfWork);
                    TypeOfWork = realTypeOfWork;
                }
                else
                {
                    TypeOfWork = defaultList;
                }
                SelectedTypeOfWork = null;
                TypeOfServices = defaultList;
                SelectedTypeOfService = null;
                TypeOfProblem = defaultList;
                SelectedTypeOfProblem = null;
                if (mCacheService.JobUrgency != null && mCacheService.JobUrgency.Count > 0)
                {
                    // Copying before Insert keeps the "--" entry out of the cached urgency list.
                    // The callback priority block below does the same.
                    var realJobUrgency = new List<Code>(mCacheService.JobUrgency);
                    realJobUrgency.Insert(0, new Code() { ObjectName = "--" });
                    JobUrgency = realJobUrgency;
                    SelectedJobUrgency = null;
                }
                else
                {
                    JobUrgency = defaultList;
                    SelectedJobUrgency = null;
                }
                if (mCacheService.PriorityCallbacks != null && mCacheService.PriorityCallbacks.Count > 0)
                {
                    var realCallbackPriority = new List<Code>(mCacheService.PriorityCallbacks);
                    realCallbackPriority.Insert(0, new Code() { ObjectName = "--" });
                    CallbackPriorities = realCallbackPriority;
                    SelectedCallbackPriority = null;
                }
                else
                {
                    CallbackPriorities = defaultList;
                    SelectedCallbackPriority = null;
                }
                // Reads the signed-in user's profile stored as JSON under "KUserData". For
                // example, LoginName "u1" and ObjectName "Tech" give the name "u1 - Tech". The
                // start date is set to now only when a profile is found. The end date stays empty,
                // so the user must pick it before saving.
                var profile = JsonConvert.DeserializeObject<UserInfo>(Settings.Get<string>("KUserData", ""));
                if (profile != null)
                {
                    Name = $@"{profile.UserData.LoginName} - {profile.UserData.ObjectName}";
                    ScheduleStart = DateTime.Now;
                }
            }
        }
        /// <summary>
        /// Rebuilds the tab from ParentVm.Job. It runs on open and after every successful create,
        /// update or acknowledgement, with hasProgress false when a caller already shows progress.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true)
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            // A new or missing job has nothing to load. InitData covers the new case.
            if (ParentVm.Job == null || ParentVm.IsNew)
            {
                return;
            }
            // Editability and the acknowledgement button follow the job's current activity code.
            // For example, "Draft" makes the tab editable with no acknowledgement button, while
            // "PendingExecution" locks it and offers acknowledgement. When there is no current
            // activity, the previous values are kept.
            if (ParentVm.Job.CurrentActivity != null)
            {
                switch (ParentVm.Job.CurrentActivity.CurrentActivityCode)
                {
                    case "Queried":
                    case "Query":
                    case "Draft":
                        IsEditable = true;
                        HasAcknowledgementBtn = false;
                        break;
                    case "PendingAssignment":
                    case "PendingExecution":
                        IsEditable = false;
                        HasAcknowledgementBtn = true;
                        break;
                    default:
                        IsEditable = false;
                        HasAcknowledgementBtn = false;
                        break;
                }
            }
            // The parent's save action is offered only for an existing job that this tab allows
            // editing.
            ParentVm.HasSave = !ParentVm.IsNew && IsEditable;

            var job = ParentVm.Job;

            // Reset all Type Of Work dynamic
            mNeedRefreshChecklist = false;
            var defaultList = new List<Code>() { new Code() { ObjectName = "--" } };
            if (mCacheService.JobUrgency != null && mCacheService.JobUrgency.Count > 0)
            {
                var realJobUrgency = new List<Code>(mCacheService.JobUrgency);
                realJobUrgency.Insert(0, new Code() { ObjectName = "--" });
                // The urgency is matched by ObjectID. If the job's urgency is not in the cached
                // list, it is appended at the end and selected, so the job's value still appears.
                // For example, with two cached urgencies a match on the second gives index 2,
                // because "--" takes index 0.
                if (job.JobUrgency != null)
                {
                    var index = realJobUrgency.Select(item => item.ObjectID).ToList().IndexOf(job.JobUrgency.ObjectID);
                    if (index >= 0)
                    {
                        JobUrgency = realJobUrgency;
                        SelectedJobUrgency = JobUrgency[index];
                    }
                    else
                    {
                        realJobUrgency.Add(job.JobUrgency);
                        JobUrgency = realJobUrgency;
                        SelectedJobUrgency = job.JobUrgency;
                    }
                }
                else
                {
                    JobUrgency = realJobUrgency;
                    SelectedJobUrgency = null;
                }
            }
            else
            {
                JobUrgency = defaultList;
                SelectedJobUrgency = null;
            }
            if (mCacheService.PriorityCallbacks != null && mCacheService.PriorityCallbacks.Count > 0)
            {
                var realCallbackPriorities = new List<Code>(mCacheService.PriorityCallbacks);
                realCallbackPriorities.Insert(0, new Code() { ObjectName = "--" });
                // The job's ERP priority plays the role of the callback priority. It uses the same
                // ObjectID match and the same append-when-missing rule as the urgency above.
                if (job.ERPPriority != null)
                {
                    var index = realCallbackPriorities.Select(item => item.ObjectID)
                    .ToList().IndexOf(job.ERPPriority.ObjectID);
                    if (index >= 0)
                    {
                        CallbackPriorities = realCallbackPriorities;
                        SelectedCallbackPriority = CallbackPriorities[index];
                    }
                    else
                    {
                        realCallbackPriorities.Add(job.ERPPriority);
                        CallbackPriorities = realCallbackPriorities;
                        SelectedCallbackPriority = job.ERPPriority;
                    }
                }
                else
                {
                    CallbackPriorities = realCallbackPriorities;
                    SelectedCallbackPriority = null;
                }
            }
            else
            {
                CallbackPriorities = defaultList;
                SelectedCallbackPriority = null;
            }

            // The urgency and callback lists are filled from the cache before this point. Only the
            // work, service and problem steps, which may call the API, run under the progress
            // indicator.
            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }
            try
            {

                if (mCacheService.TypesOfWork != null && mCacheService.TypesOfWork.Count > 0)
                {
                    var realTypeOfWork = new List<Code>();
                    realTypeOfWork.Add(new Code() { ObjectName = "--" });
                    realTypeOfWork.AddRange(mCacheService.TypesOfWork);
                    TypeOfWork = realTypeOfWork;
                    if (job.TypeOfWork != null)
                    {
                        // Matched by ObjectName, not ObjectID. A job type no longer in
                        // mCacheService.TypesOfWork leaves the selection empty, and the service and
                        // problem fetches are skipped.
                        var index = TypeOfWork.Select(item => item.ObjectName)
                            .ToList().IndexOf(job.TypeOfWork.ObjectName);
                        if (index >= 0)
                        {
                            SelectedTypeOfWork = TypeOfWork[index];
                        }
                        else
                        {
                            SelectedTypeOfWork = null;
                        }
                    }
                    else
                    {
                        SelectedTypeOfWork = null;
                    }

                    // Services are fetched only when the job's work type was found in the cached
                    // list. Otherwise the service and problem levels drop to placeholders.
                    if (SelectedTypeOfWork != null)
                    {
                        var typeOfServicesResponse = await mApiService.GetCode("TypeOfService", SelectedTypeOfWork.ObjectID);
                        if (typeOfServicesResponse != null && typeOfServicesResponse.List != null && typeOfServicesResponse.List.Count > 0)
                        {
                            typeOfServicesResponse.List.Insert(0, new Code() { ObjectName = "--" });
                            TypeOfServices = typeOfServicesResponse.List;
                            // The job's service is matched by ObjectName against the fetched list.
                            // A name that is not found leaves the service empty, and the problem
                            // fetch is then skipped.
                            if (job.TypeOfService != null)
                            {
                                var index = TypeOfServices.Select(item => item.ObjectName)
                                    .ToList().IndexOf(job.TypeOfService.ObjectName);
                                if (index >= 0)
                                {
                                    SelectedTypeOfService = TypeOfServices[index];
                                }
                                else
                                {
                                    SelectedTypeOfService = null;
                                }
                            }
                            else
                            {
                                SelectedTypeOfService = null;
                            }

                            if (SelectedTypeOfService != null)
                            {
                                var typeOfProblemsResponse = await mApiService.GetCode("TypeOfProblem", SelectedTypeOfService.ObjectID);
                                if (typeOfProblemsResponse != null && typeOfProblemsResponse.List != null && typeOfProblemsResponse.List.Count > 0)
                                {
                                    typeOfProblemsResponse.List.Insert(0, new Code() { ObjectName = "--" });
                                    TypeOfProblem = typeOfProblemsResponse.List;
                                    // The job's problem is matched by ObjectName within the
                                    // problems fetched for the selected service.
                                    if (job.TypeOfProblem != null)
                                    {
                                        var index = TypeOfProblem.Select(item => item.ObjectName)
                                            .ToList().IndexOf(job.TypeOfProblem.ObjectName);
                                        if (index >= 0)
                                        {
                                            SelectedTypeOfProblem = TypeOfProblem[index];
                                        }
                                        else
                                        {
                                            SelectedTypeOfProblem = null;
                                        }
                                    }
                                    else
                                    {
                                        SelectedTypeOfProblem = null;
                                    }

                                }
                                else
                                {
                                    TypeOfProblem = defaultList;
                                    SelectedTypeOfProblem = null;
                                }
                            }
                            else
                            {
                                TypeOfProblem = defaultList;
                                SelectedTypeOfProblem = null;
                            }
                        }
                        else
                        {
                            // An empty or null service reply leaves both lower levels with only
                            // the placeholder.
                            TypeOfServices = defaultList;
                            TypeOfProblem = defaultList;
                            SelectedTypeOfService = null;
                            SelectedTypeOfProblem = null;
                        }
                    }
                    else
                    {
                        TypeOfServices = defaultList;
                        SelectedTypeOfService = null;
                        TypeOfProblem = defaultList;
                        SelectedTypeOfProblem = null;
                    }

                }
                else
                {
                    // Without cached work types no fetch is made, and all three levels fall back
                    // to the placeholder.
                    TypeOfWork = defaultList;
                    SelectedTypeOfWork = null;
                    TypeOfServices = defaultList;
                    SelectedTypeOfService = null;
                    TypeOfProblem = defaultList;
                    SelectedTypeOfProblem = null;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            // Both flags are computed from the selections just restored, with a null CodeName
            // treated as an empty string. They must be set before IsStateADhocUrgent below, whose
            // setter reads HasUrgentCheckbox.
            HasUrgentCheckbox = SelectedTypeOfWork != null && (SelectedTypeOfWork.CodeName ?? "").Equals("TOWRepair");
            HasCallbackPriority = SelectedTypeOfService != null && (SelectedTypeOfService.CodeName ?? "").Equals("CB");
            // The button survives only if the activity switch allowed it, the service is "CB" and
            // the job has no acknowledgement time yet. For example, "PendingAssignment" with a
            // "CB" service that is unacknowledged keeps it, but the same job once acknowledged
            // hides it.
            HasAcknowledgementBtn = HasAcknowledgementBtn && HasCallbackPriority && !job.AcknowledgementDateTime.HasValue;
            // A job with no priority shows the entry at index 0.
            SelectedPriority = Priority[job.Priority ?? 0];
            // Remarks is set before IsStateADhocUrgent, so the setter adds the template only when
            // the job itself has no remarks.
            Remarks = job.Remarks;
            WorkDescription = job.WorkDescription;
            SpecialInstruction = job.SpecialInstruction;
            // A null inventory item description is displayed as "--".
            InventoryItemDescription = job.InventoryItemDescription ?? "--";
            // The job stores the ad hoc urgent state as an integer, and only 1 counts as on.
            // Assigning through the setter also sets IsUrgent from the flags just computed.
            IsStateADhocUrgent = job.IsStateADhocUrgent == 1;
            WorkNumber = job.ObjectNumber;
            // Each date setter also rewrites its display text. A null date gives an empty string.
            ScheduleEnd = job.ScheduledEndDateTime;
            ScheduleStart = job.ScheduledStartDateTime;
            Name = job.RequestorName;
            Email = job.RequestorEmail;
            MobilePhone = job.RequestorCellPhone;
            Phone = job.RequestorPhone;
            // Timestamps that are not set are displayed as "--", and set ones are formatted by
            // DateHelper.ToDateTimeString.
            Acknowledgement = !job.AcknowledgementDateTime.HasValue ? "--" : DateHelper.ToDateTimeString(job.AcknowledgementDateTime);
            Arrival = !job.ArrivalDateTime.HasValue ? "--" : DateHelper.ToDateTimeString(job.ArrivalDateTime);

            // The indicators are hidden only if this call showed them. A caller that passed false
            // keeps its own indicator running.
            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }
        /// <summary>
        /// Saves a new job with progress shown around validation, the API call and the reload. For
        /// an existing job it only shows and hides the indicators. Being async void, it cannot be
        /// awaited.
        /// </summary>
        public async void CreateJob()
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();
            if (ParentVm.IsNew)
            {
                // A null result means either a validation failure or an expired session. The inner
                // method has already told the user which one.
                var job = await CreateJobWithoutProgress();
                if (job != null)
                {
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, job) { HasProgress = false });
                    ParentVm.Job = job;
                    ParentVm.RefreshUisByJob();
                    await GetDataAsync(hasProgress: false);
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Save job successfully", 1500);
                }
            }
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }
        /// <summary>
        /// Validates the form, then creates the job through the API and returns it. It shows no
        /// progress itself and returns null on any failed check or on session expiry.
        /// </summary>
        public async Task<Job> CreateJobWithoutProgress()
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return null;
            }
            // The checks run in this fixed order. Only the first missing field is reported, as a
            // toast, before the method returns.
            if (ParentVm.SelectedRoute == null)
            {
                mMessageboxService.ShowToast("Route is required", 1500);
                return null;
            }
            if (ParentVm.SelectedEquipment == null)
            {
                mMessageboxService.ShowToast("Equipment is required", 1500);
                return null;
            }
            if (ParentVm.SelectedLocation == null)
            {
                mMessageboxService.ShowToast("Location is required", 1500);
                return null;
            }
            if (string.IsNullOrEmpty(WorkDescription))
            {
                mMessageboxService.ShowToast("Work Description is required", 1500);
                return null;
            }
            if (string.IsNullOrEmpty(Name))
            {
                mMessageboxService.ShowToast("Name is required", 1500);
                return null;
            }
            if (SelectedTypeOfWork == null)
            {
                mMessageboxService.ShowToast("Type Of Work is required", 1500);
                return null;
            }
            if (SelectedTypeOfService == null)
            {
                mMessageboxService.ShowToast("Type Of Service is required", 1500);
                return null;
            }
            // An urgency is required only while the job is urgent. Otherwise SelectedJobUrgency is
            // ignored.
            if (IsUrgent && SelectedJobUrgency == null)
            {
                mMessageboxService.ShowToast("Job Urgent is required", 1500);
                return null;
            }
            if (IsUrgent)
            {
                // Remarks that still equal the seeded template count as empty, just like null or
                // "".
                if (string.IsNullOrEmpty(Remarks) || Remarks.Equals("Vendor:          Estimated Price: "))
                {
                    mMessageboxService.ShowToast("Remarks is required", 1500);
                    return null;
                }

            }
            if (!ScheduleStart.HasValue)
            {
                mMessageboxService.ShowToast("Schedule Start is required", 1500);
                return null;
            }
            if (!ScheduleEnd.HasValue)
            {
                mMessageboxService.ShowToast("Schedule End is required", 1500);
                return null;
            }
            try
            {
                // The urgency and remarks are sent only for an urgent job, and null otherwise. The
                // ad hoc flag is sent as 1 only when the urgent checkbox is shown; for example,
                // IsStateADhocUrgent true with a work type other than "TOWRepair" sends 0.
                var jobUrgency = IsUrgent && SelectedJobUrgency != null ? SelectedJobUrgency.ObjectID : null;
                var stateADhocUrgent = HasUrgentCheckbox && IsStateADhocUrgent ? 1 : 0;
                var remarks = IsUrgent ? Remarks : null;
                // The priority string is sent as its position in Priority. The problem is optional
                // and goes as null when none is chosen.
                var priority = Priority.IndexOf(SelectedPriority);
                var job = await mApiService.CreateJob(ScheduleStart, ScheduleEnd, Name, Email, Phone, MobilePhone, ParentVm.SelectedLocation.ObjectID, ParentVm.SelectedLocation.LocationDescription, ParentVm.SelectedEquipment.ObjectID, ParentVm.SelectedRoute.ObjectID, SelectedTypeOfWork.ObjectID, SelectedTypeOfService.ObjectID, (SelectedTypeOfProblem == null ? null : SelectedTypeOfProblem.ObjectID), priority, WorkDescription, remarks, jobUrgency, stateADhocUrgent, SelectedCallbackPriority == null ? null : SelectedCallbackPriority.ObjectID);
                return job;
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            return null;
        }

        /// <summary>
        /// Applies the same checks as CreateJobWithoutProgress, then updates the stored job. It
        /// returns true only when the API returns the updated job.
        /// </summary>
        public async Task<bool> UpdateJobAsync(bool hasProgress = true)
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return false;
            }
            if (ParentVm.SelectedRoute == null)
            {
                mMessageboxService.ShowToast("Route is required", 1500);
                return false;
            }
            if (ParentVm.SelectedEquipment == null)
            {
                mMessageboxService.ShowToast("Equipment is required", 1500);
                return false;
            }
            if (ParentVm.SelectedLocation == null)
            {
                mMessageboxService.ShowToast("Location is required", 1500);
                return false;
            }
            if (string.IsNullOrEmpty(WorkDescription))
            {
                mMessageboxService.ShowToast("Work Description is required", 1500);
                return false;
            }
            if (string.IsNullOrEmpty(Name))
            {
                mMessageboxService.ShowToast("Name is required", 1500);
                return false;
            }
            if (SelectedTypeOfWork == null)
            {
                mMessageboxService.ShowToast("Type Of Work is required", 1500);
                return false;
            }
            if (SelectedTypeOfService == null)
            {
                mMessageboxService.ShowToast("Type Of Service is required", 1500);
                return false;
            }
            if (IsUrgent && SelectedJobUrgency == null)
            {
                mMessageboxService.ShowToast("Job Urgent is required", 1500);
                return false;
            }
            if (IsUrgent)
            {
                if (string.IsNullOrEmpty(Remarks) || Remarks.Equals("Vendor:          Estimated Price: "))
                {
                    mMessageboxService.ShowToast("Remarks is required", 1500);
                    return false;
                }

            }

            if (!ScheduleStart.HasValue)
            {
                mMessageboxService.ShowToast("Schedule Start is required", 1500);
                return false;
            }
            if (!ScheduleEnd.HasValue)
            {
                mMessageboxService.ShowToast("Schedule End is required", 1500);
                return false;
            }
            // Validation failures return before this point, so no indicator is shown for them.
            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }
            try
            {
                var job = ParentVm.Job;
                var jobUrgency = IsUrgent && SelectedJobUrgency != null ? SelectedJobUrgency.ObjectID : null;
                var stateADhocUrgent = HasUrgentCheckbox && IsStateADhocUrgent ? 1 : 0;
                var remarks = IsUrgent ? Remarks : null;
                var priority = Priority.IndexOf(SelectedPriority);
                
                // An acknowledgement time equal to the default DateTime (DateTime.MinValue when
                // formatted) is sent as null, just like a missing one.
                DateTime? acknowledgeDateTime = job.AcknowledgementDateTime;
                if(acknowledgeDateTime != null)
                {
                    if(acknowledgeDateTime.Value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") == "0001-01-01T00:00:00")
                    {
                        acknowledgeDateTime = null;
                    }
                }

                // Fields edited on this tab replace the job's values, and everything else comes
                // from ParentVm.Job as stored. The checklist IDs are sent as null while
                // mNeedRefreshChecklist is set. SelectedCallbackPriority is sent where
                // AcknowledgeClick sends the job's ERP priority.
                var result = await mApiService.UpdateJob(job.ObjectID, ScheduleStart, ScheduleEnd, Name, Email, Phone, MobilePhone, ParentVm.SelectedLocation.ObjectID, ParentVm.SelectedLocation.LocationDescription, ParentVm.SelectedEquipment.ObjectID, ParentVm.SelectedRoute.ObjectID, SelectedTypeOfWork.ObjectID, SelectedTypeOfService.ObjectID, (SelectedTypeOfProblem == null ? null : SelectedTypeOfProblem.ObjectID), priority, WorkDescription, remarks, jobUrgency, stateADhocUrgent, job.IsEquipmentDown.GetValueOrDefault(), job.PercentageComplete.GetValueOrDefault(), job.CauseOfProblem == null ? null : job.CauseOfProblem.ObjectID, job.Resolution == null ? null : job.Resolution.ObjectID, job.ResolutionDescription, job.ActualTypeOfWork == null ? null : job.ActualTypeOfWork.ObjectID, job.ActualTypeOfService == null ? null : job.ActualTypeOfService.ObjectID, job.ActualTypeOfProblem == null ? null : job.ActualTypeOfProblem.ObjectID, job.ActualStartDateTime, job.ActualEndDateTime, job.IsVerifiedCompletion.GetValueOrDefault(), acknowledgeDateTime, job.CheckList == null || mNeedRefreshChecklist ? null : job.CheckList.ObjectID,
                    job.CheckListForSafety == null || mNeedRefreshChecklist ? null : job.CheckListForSafety.ObjectID, job.SignatureURL, job.SalesOrderNo, job.TaskComponent, job.ERPTicketID, job.ERPPRNumber, job.ReportedDateTime, job.RequestorDepartment, job.RequestorSignatureID, job.Latitude.GetValueOrDefault(), job.Longitude.GetValueOrDefault(), job.StreetNameByLongLat, job.JobCardSubmissionDateTime, job.ArrivalDateTime, job.BeforePictureID, job.AfterpictureID, job.InventoryItemDescription, job.EquipmentDownStartDateTime, job.EquipmentDownEndDateTime, job.Feedback, job.DefectCause, job.BreakdownCode == null ? null : job.BreakdownCode.ObjectID, job.BreakdownSubCode == null ? null : job.BreakdownSubCode.ObjectID, SelectedCallbackPriority == null ? null : SelectedCallbackPriority.ObjectID, job.ClientsFeedback, job.SiteObservationArrival, job.JobDone, job.PartReplacedQuantity, job.TMSCode);
                if (result != null)
                {
                    // The parent's job is replaced before the reload, so GetDataAsync rebuilds the
                    // tab from the server's copy. The reload uses hasProgress false, so this
                    // method's indicator covers it.
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, result) { HasProgress = false });
                    ParentVm.Job = result;
                    ParentVm.RefreshUisByJob();
                    await GetDataAsync(hasProgress: false);
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Update job successfully", 1500);
                    // The success path hides its own indicator before returning, because it leaves
                    // before the shared cleanup below.
                    if (hasProgress)
                    {
                        mPlatformService.HideNetworkIndicator();
                        mProgressService.HideProgress();
                    }
                    return true;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            // Reached on a null result or a session expiry. The indicator is hidden only if this
            // call showed it, and false is returned.
            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
            return false;
        }
    }
}
