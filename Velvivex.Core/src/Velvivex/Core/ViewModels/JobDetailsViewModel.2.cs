/*
 * Backs the job-details tab of a job form whose owner is ParentVm, a CreateJobViewModel. It holds
 * the requestor, schedule and classification fields that the view binds to, and sends them to the
 * API to create, update or acknowledge a job. Classification works as a cascade: picking a type of
 * work fetches its types of service, and picking a service fetches its types of problem, each list
 * led by a "--" entry that means no selection. GetDataAsync fills every field from ParentVm.Job
 * and from the lists in us, and it runs again after each successful save or acknowledgement.
 * Several setters reach into ParentVm, so ParentVm must be set before data is loaded or urgency
 * changes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using velvivex.core.Helpers;
using velvivex.core.Messengers;
using velvivex.core.Models;
using velvivex.core.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace velvivex.core.ViewModels
{
    public class JobDetailsViewModel : BaseSubViewModel
	{
        /// <summary>
        /// Set to true whenever the picked type of work or type of service changes, and reset to
        /// false at the start of each GetDataAsync load. While it is true, UpdateJobAsync sends
        /// null for both checklist IDs instead of the IDs on the current job.
        /// </summary>
        public bool mNeedRefreshChecklist = false;

        /// <summary>
        /// Every text collection is created here because the code-list setters Clear and refill
        /// them in place and would fail on null. Each iOS first-load flag starts true, so the first
        /// call each picker command receives on iOS is dropped.
        /// </summary>
        public JobDetailsViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService)
            : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
            mTypeOfWork = new System.Collections.Generic.List<Models.Code>();
            mTypeOfWorkText = new MvxObservableCollection<string>();

            mTypeOfServices = new System.Collections.Generic.List<Models.Code>();
            mTypeOfServicesText = new MvxObservableCollection<string>();

            mCallbackPriorities = new System.Collections.Generic.List<Models.Code>();
            mCallbackPriorityTexts = new MvxObservableCollection<string>();

            mTypeOfProblem = new System.Collections.Generic.List<Models.Code>();
            mTypeOfProblemText = new MvxObservableCollection<string>();

            // The position in this list is the numeric priority. UpdateJobAsync and
            // CreateJobWithoutProgress send Priority.IndexOf(SelectedPriority), and GetDataAsync
            // reads a job's priority back as an index. For example, a stored 1 selects
            // "Non-Critial".
            mPriority = new System.Collections.Generic.List<string>() { "Critial", "Non-Critial", "Non-Operational" };
            mJobUrgency = new System.Collections.Generic.List<Models.Code>();
            mJobUrgencyText = new System.Collections.Generic.List<string>();

            isFirstJobUrgencyLoading = true;
            isFirstPriorityLoading = true;
            isCallbackPriorityLoading = true;
            isFirstTypeOfProblemLoading = true;
            isFirstTypeOfWorkLoading = true;
            isFirstTypeOfServiceLoading = true;
        }

        private CreateJobViewModel mParentVm;
        public CreateJobViewModel ParentVm
        {
            get { return mParentVm; }
            set { mParentVm = value; RaisePropertyChanged("ParentVm"); }
        }


        private bool mIsEditable;
        public bool IsEditable
        {
            get { return mIsEditable; }
            set { mIsEditable = value; RaisePropertyChanged("IsEditable"); }
        }

        private string mWorkNumber;
        public string WorkNumber
        {
            get { return mWorkNumber; }
            set { mWorkNumber = value; RaisePropertyChanged("WorkNumber"); }
        }

        private string mWorkDescription;
        public string WorkDescription
        {
            get { return mWorkDescription; }
            set { mWorkDescription = value; RaisePropertyChanged("WorkDescription"); }
        }

        private string mName;
        public string Name
        {
            get { return mName; }
            set { mName = value; RaisePropertyChanged("Name"); }
        }

        private string mEmail;
        public string Email
        {
            get { return mEmail; }
            set { mEmail = value; RaisePropertyChanged("Email"); }
        }

        private string mMobilePhone;
        public string MobilePhone
        {
            get { return mMobilePhone; }
            set { mMobilePhone = value; RaisePropertyChanged("MobilePhone"); }
        }

        private string mPhone;
        public string Phone
        {
            get { return mPhone; }
            set { mPhone = value; RaisePropertyChanged("Phone"); }
        }

        private DateTime? mScheduleStart;
        public DateTime? ScheduleStart
        {
            get { return mScheduleStart; }
            set
            {
                mScheduleStart = value;
                // Keeps the bound display text in step with the date. A null date yields an empty
                // string instead of calling DateHelper.
                ScheduleStartText = mScheduleStart.HasValue ? DateHelper.ToDateString(mScheduleStart) : string.Empty;
                RaisePropertyChanged("ScheduleStart");
            }
        }

        private string mScheduleStartText;
        public string ScheduleStartText
        {
            get { return mScheduleStartText; }
            set { mScheduleStartText = value; RaisePropertyChanged("ScheduleStartText"); }
        }

        private DateTime? mScheduleEnd;
        public DateTime? ScheduleEnd
        {
            get { return mScheduleEnd; }
            set
            {
                mScheduleEnd = value;
                ScheduleEndText = mScheduleEnd.HasValue ? DateHelper.ToDateString(mScheduleEnd) : string.Empty;
                RaisePropertyChanged("ScheduleEnd");
            }
        }

        private string mScheduleEndText;
        public string ScheduleEndText
        {
            get { return mScheduleEndText; }
            set { mScheduleEndText = value; RaisePropertyChanged("ScheduleEndText"); }
        }

        private string mAcknowledgement;
        public string Acknowledgement
        {
            get { return mAcknowledgement; }
            set { mAcknowledgement = value; RaisePropertyChanged("Acknowledgement"); }
        }

        private bool mHasAcknowledgementBtn;
        public bool HasAcknowledgementBtn
        {
            get { return mHasAcknowledgementBtn; }
            set { mHasAcknowledgementBtn = value; RaisePropertyChanged("HasAcknowledgementBtn"); }
        }

        private string mArrival;
        public string Arrival
        {
            get { return mArrival; }
            set { mArrival = value; RaisePropertyChanged("Arrival"); }
        }


        private System.Collections.Generic.List<Models.Code> mTypeOfWork;
        public System.Collections.Generic.List<Models.Code> TypeOfWork
        {
            get { return mTypeOfWork; }
            // Assigning a new list rebuilds TypeOfWorkText from the non-empty ObjectName values.
            // TypeOfWorkItemClickAsync later maps a picked name back to its Code by its index in
            // that text list, so the positions match only while every code has a name.
            set
            {
                mTypeOfWork = value;
                RaisePropertyChanged("TypeOfWork");

                TypeOfWorkText.Clear();
                TypeOfWorkText.AddRange(mTypeOfWork.Where(item => !String.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => TypeOfWorkText);
            }
        }

        private MvxObservableCollection<string> mTypeOfWorkText;
        public MvxObservableCollection<string> TypeOfWorkText
        {
            get { return mTypeOfWorkText; }
            set { mTypeOfWorkText = value; RaisePropertyChanged("TypeOfWorkText"); }
        }

        private Code mSelectedTypeOfWorkd;
        public Code SelectedTypeOfWork
        {
            get { return mSelectedTypeOfWorkd; }
            set
            {
                mSelectedTypeOfWorkd = value;
                RaisePropertyChanged("SelectedTypeOfWork");
            }
        }


        private System.Collections.Generic.List<Models.Code> mTypeOfServices;
        public System.Collections.Generic.List<Models.Code> TypeOfServices
        {
            get { return mTypeOfServices; }
            // Rebuilds TypeOfServicesText the same way as TypeOfWork does.
            // TypeOfServiceItemClickAsync relies on the name's index in that text list being the
            // index of the Code in this list.
            set
            {
                mTypeOfServices = value;
                RaisePropertyChanged("TypeOfServices");

                TypeOfServicesText.Clear();
                TypeOfServicesText.AddRange(mTypeOfServices.Where(item => !String.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => TypeOfServicesText);
            }
        }

        private MvxObservableCollection<string> mTypeOfServicesText;
        public MvxObservableCollection<string> TypeOfServicesText
        {
            get { return mTypeOfServicesText; }
            set { mTypeOfServicesText = value; RaisePropertyChanged("TypeOfServicesText"); }
        }

        private Code mSelectedTypeofService;
        public Code SelectedTypeOfService
        {
            get { return mSelectedTypeofService; }
            set
            {
                mSelectedTypeofService = value;
                RaisePropertyChanged("SelectedTypeOfService");
            }
        }

        private System.Collections.Generic.List<Models.Code> mCallbackPriorities;
        public System.Collections.Generic.List<Models.Code> CallbackPriorities
        {
            get { return mCallbackPriorities; }
            // Rebuilds CallbackPriorityTexts from the non-empty names. CallbackPriorityItemClick
            // resolves the picked name to a Code by its index in that text list.
            set
            {
                mCallbackPriorities = value;
                RaisePropertyChanged("CallbackPriorities");

                CallbackPriorityTexts.Clear();
                CallbackPriorityTexts.AddRange(mCallbackPriorities.Where(item => !String.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => CallbackPriorityTexts);
            }
        }

        private MvxObservableCollection<string> mCallbackPriorityTexts;
        public MvxObservableCollection<string> CallbackPriorityTexts
        {
            get { return mCallbackPriorityTexts; }
            set { mCallbackPriorityTexts = value; RaisePropertyChanged("CallbackPriorityTexts"); }
        }

        private Code mSelectedCallbackPriority;
        public Code SelectedCallbackPriority
        {
            get { return mSelectedCallbackPriority; }
            set
            {
                mSelectedCallbackPriority = value;
                RaisePropertyChanged("SelectedCallbackPriority");
            }
        }

        private System.Collections.Generic.List<Models.Code> mTypeOfProblem;
        public System.Collections.Generic.List<Models.Code> TypeOfProblem
        {
            get { return mTypeOfProblem; }
            // Rebuilds TypeOfProblemText from the non-empty names. The same list instance is
            // sometimes also assigned to TypeOfServices, when both are reset to a "--"-only
            // default.
            set
            {
                mTypeOfProblem = value;
                RaisePropertyChanged("TypeOfProblem");

                TypeOfProblemText.Clear();
                TypeOfProblemText.AddRange(mTypeOfProblem.Where(item => !String.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => TypeOfProblemText);
            }
        }

        private MvxObservableCollection<string> mTypeOfProblemText;
        public MvxObservableCollection<string> TypeOfProblemText
        {
            get { return mTypeOfProblemText; }
            set { mTypeOfProblemText = value; RaisePropertyChanged("TypeOfProblemText"); }
        }

        private Code mSelectedTypeOfProblem;
        public Code SelectedTypeOfProblem
        {
            get { return mSelectedTypeOfProblem; }
            set
            {
                mSelectedTypeOfProblem = value;
                RaisePropertyChanged("SelectedTypeOfProblem");
            }
        }

        private System.Collections.Generic.List<string> mPriority;
        public System.Collections.Generic.List<string> Priority
        {
            get { return mPriority; }
            set
            {
                mPriority = value;
                RaisePropertyChanged("Priority");
            }
        }

        private string mSelectedPriority;
        public string SelectedPriority
        {
            get { return mSelectedPriority; }
            set
            {
                mSelectedPriority = value;
                RaisePropertyChanged("SelectedPriority");
            }
        }

        private System.Collections.Generic.List<Models.Code> mJobUrgency;
        public System.Collections.Generic.List<Models.Code> JobUrgency
        {
            get { return mJobUrgency; }
            // Refills JobUrgencyText in place. Because that is a plain List and not an observable
            // collection, the view learns of the change only through the explicit
            // RaisePropertyChanged that follows.
            set
            {
                mJobUrgency = value;
                RaisePropertyChanged("JobUrgency");

                JobUrgencyText.Clear();
                JobUrgencyText.AddRange(mJobUrgency.Where(item => !String.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => JobUrgencyText);
            }
        }

        private System.Collections.Generic.List<string> mJobUrgencyText;
        public System.Collections.Generic.List<string> JobUrgencyText
        {
            get { return mJobUrgencyText; }
            set { mJobUrgencyText = value; RaisePropertyChanged("JobUrgencyText"); }
        }

        private Code mSelectedJobUrgency;
        public Code SelectedJobUrgency
        {
            get { return mSelectedJobUrgency; }
            set
            {
                mSelectedJobUrgency = value;
                RaisePropertyChanged("SelectedJobUrgency");
            }
        }

        /// <summary>
        /// Tracks whether the job is flagged ad hoc urgent, and drives IsUrgent. Each assignment
        /// also sets IsUrgent, which calls ParentVm.RefreshButtons, so ParentVm must already be
        /// set.
        /// </summary>
        private bool mIsStateADhocUrgent;
        public bool IsStateADhocUrgent
        {
            get { return mIsStateADhocUrgent; }
            set
            {
                mIsStateADhocUrgent = value;
                RaisePropertyChanged("IsStateADhocUrgent");

                // Urgency takes effect only when the urgent checkbox is offered, which is when the
                // type of work's code name is "TOWRepair". Turning the flag on without the
                // checkbox still leaves IsUrgent false.
                if (value && HasUrgentCheckbox)
                {
                    IsUrgent = true;
					// The ?? fills in the remark template only when Remarks is null, so an
					// existing or empty remark is kept. The save paths treat this exact template
					// text the same as an empty remark.
					Remarks = Remarks ?? "Vendor:          Estimated Price: ";
                    // Manager approval on the parent is switched only for a job that is not yet
                    // saved. An existing job keeps whatever approval state it already has.
                    if (ParentVm.IsNew)
                        ParentVm.HasManagerApproval = true;
                }
                else
                {
                    IsUrgent = false;
                    if (ParentVm.IsNew)
                        ParentVm.HasManagerApproval = false;
                }
            }
        }

        private string mRemarks;
        public string Remarks
        {
            get { return mRemarks; }
            set
            {
                mRemarks = value;
                RaisePropertyChanged("Remarks");
            }
        }

        private bool mIsUrgent;
        public bool IsUrgent
        {
            get { return mIsUrgent; }
            set
            {
                mIsUrgent = value;
                RaisePropertyChanged("IsUrgent");

                // Lets the parent re-evaluate its buttons on every change. This is true even when
                // the value is unchanged, because the setter does not compare the old and new
                // values.
                ParentVm.RefreshButtons(value);
            }
        }

        private bool mHasUrgentCheckbox;
        public bool HasUrgentCheckbox
        {
            get { return mHasUrgentCheckbox; }
            set
            {
                mHasUrgentCheckbox = value;
                RaisePropertyChanged("HasUrgentCheckbox");
            }
        }

        private bool mHasCallbackPriority;
        public bool HasCallbackPriority
        {
            get { return mHasCallbackPriority; }
            set { mHasCallbackPriority = value; RaisePropertyChanged("HasCallbackPriority"); }
        }

        private string mSpecialInstruction;
        public string SpecialInstruction
        {
            get { return mSpecialInstruction; }
            set
            {
                mSpecialInstruction = value;
                RaisePropertyChanged("SpecialInstruction");
            }
        }

        private string mInventoryItemDescription;
        public string InventoryItemDescription
        {
            get { return mInventoryItemDescription; }
            set { mInventoryItemDescription = value; RaisePropertyChanged("InventoryItemDescription"); }
        }

        /// <summary>
        /// Adds no work of its own. The data is loaded later through InitData or GetDataAsync, once
        /// ParentVm has been assigned.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
        }


        private MvxCommand mScheduleStartClickCommand;
        public MvxCommand ScheduleStartClickCommand
        {
            get
            {
                return mScheduleStartClickCommand ??
                       (mScheduleStartClickCommand = new MvxCommand(ScheduleStartClick));
            }
        }

        /// <summary>
        /// Opens the parent view's date picker seeded with the current start, which may be null.
        /// The callback goes through the ScheduleStart setter, so ScheduleStartText updates too.
        /// Nothing happens while ParentVm.View is null.
        /// </summary>
        private void ScheduleStartClick()
        {
            if (ParentVm.View != null)
                ParentVm.View.ShowDatePicker(ScheduleStart, (DateTime date) => {
                    ScheduleStart = date;
                });
        }


        private MvxCommand mScheduleEndClickCommand;
        public MvxCommand ScheduleEndClickCommand
        {
            get
            {
                return mScheduleEndClickCommand ??
                       (mScheduleEndClickCommand = new MvxCommand(ScheduleEndClick));
            }
        }

        /// <summary>
        /// Mirrors ScheduleStartClick for the end date. The picked value is stored only through the
        /// callback; no check compares it with ScheduleStart.
        /// </summary>
        private void ScheduleEndClick()
        {
            if (ParentVm.View != null)
                ParentVm.View.ShowDatePicker(ScheduleEnd, (DateTime date) => {
                    ScheduleEnd = date;
                });
        }


        private MvxCommand mAcknowledgeClickCommand;
        public MvxCommand AcknowledgeClickCommand
        {
            get
            {
                return mAcknowledgeClickCommand ??
                       (mAcknowledgeClickCommand = new MvxCommand(AcknowledgeClick));
            }
        }

        /// <summary>
        /// Acknowledges the current job by resending it to UpdateJob with the server's current
        /// time. On success it records the coordinates, reloads this tab and switches the parent to
        /// the work-assignment history tab. When CheckGPSAndForceTurnOnIfNeeds returns true, the
        /// method stops before any network call.
        /// </summary>
        private async void AcknowledgeClick()
        {
            if (CheckGPSAndForceTurnOnIfNeeds())
                return;

            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
            }
            else
            {
                mPlatformService.ShowNetworkIndicator();
                // A false result from ShowProgress ends the acknowledgement before any API call is
                // made.
                if (!mProgressService.ShowProgress())
                    return;

                bool needShowHistory = false;
                try
                {
					// The server time fills the argument position that UpdateJobAsync uses for the
					// acknowledgement time, so the acknowledgement is stamped with server time and
					// not device time.
					var serverTime = await mApiService.GetCurrentDateTime();

					// Apart from the server time, every value comes unchanged from ParentVm.Job,
					// so unsaved edits in this tab are not part of the acknowledgement. Optional
					// references are sent as null IDs, and nullable numbers are sent as their
					// defaults.
					var rs = ParentVm.Job;
					var rs2 = await mApiService.UpdateJob(
					      rs.ObjectID,rs.ScheduledStartDateTime, rs.ScheduledEndDateTime, rs.RequestorName, rs.RequestorEmail, rs.RequestorPhone, rs.RequestorCellPhone, rs.Location == null ? null : rs.Location.ObjectID, rs.LocationDescription, rs.Equipment == null ? null : rs.Equipment.ObjectID, rs.Route == null ? null : rs.Route.ObjectID, rs.TypeOfWork == null ? null : rs.TypeOfWork.ObjectID, rs.TypeOfService == null ? null : rs.TypeOfService.ObjectID, rs.TypeOfProblem == null ? null : rs.TypeOfProblem.ObjectID, rs.Priority.GetValueOrDefault(), rs.WorkDescription, rs.Remarks, rs.JobUrgency == null ? null : rs.JobUrgency.ObjectID, rs.IsStateADhocUrgent.GetValueOrDefault(), rs.IsEquipmentDown.GetValueOrDefault(), rs.PercentageComplete.GetValueOrDefault(), rs.CauseOfProblem == null ? null : rs.CauseOfProblem.ObjectID, rs.Resolution == null ? null : rs.Resolution.ObjectID, rs.ResolutionDescription, rs.ActualTypeOfWork == null ? null : rs.ActualTypeOfWork.ObjectID, rs.ActualTypeOfService == null ? null : rs.ActualTypeOfService.ObjectID, rs.ActualTypeOfProblem == null ? null : rs.ActualTypeOfProblem.ObjectID, rs.ActualStartDateTime,rs.ActualEndDateTime,rs.IsVerifiedCompletion.GetValueOrDefault(),serverTime, rs.CheckList == null ? null : rs.CheckList.ObjectID, rs.CheckListForSafety == null ? null : rs.CheckListForSafety.ObjectID, rs.SignatureURL, rs.SalesOrderNo, rs.TaskComponent, rs.ERPTicketID, rs.ERPPRNumber, rs.ReportedDateTime, rs.RequestorDepartment, rs.RequestorSignatureID, rs.Latitude.GetValueOrDefault(), rs.Longitude.GetValueOrDefault(), rs.StreetNameByLongLat, rs.JobCardSubmissionDateTime, rs.ArrivalDateTime, rs.BeforePictureID, rs.AfterpictureID, rs.InventoryItemDescription, rs.EquipmentDownStartDateTime, rs.EquipmentDownEndDateTime, rs.Feedback, rs.DefectCause, rs.BreakdownCode == null ? null : rs.BreakdownCode.ObjectID,rs.BreakdownSubCode == null ? null : rs.BreakdownSubCode.ObjectID, rs.ERPPriority == null ? null : rs.ERPPriority.ObjectID, rs.ClientsFeedback, rs.SiteObservationArrival,rs.JobDone,rs.PartReplacedQuantity,rs.TMSCode);
					
                    if (rs2 != null)
                    {
                        // Runs only after UpdateJob returns a job. It sends the longitude and
                        // latitude from us, with missing values sent as their defaults.
                        await mApiService.UpdateAcknowledgeCoordinate(
                                      rs.ObjectID,us.LocationLng.GetValueOrDefault(),
                                      us.LocationLat.GetValueOrDefault());
                        // Other listeners get the refreshed job first, then the parent swaps in
                        // the returned job and redraws. GetDataAsync(false) reloads this tab
                        // without showing or hiding progress a second time, since this method
                        // already holds it.
                        Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, rs2) { HasProgress = false });
                        ParentVm.Job = rs2;
                        ParentVm.RefreshUisByJob();
                        await GetDataAsync(false);
                        needShowHistory = true;
                        Mvx.Resolve<IMessageboxService>().ShowToast("Update job successfully", 1500);						
                    }                    
				}
				catch (Exceptions.SessionExpiredException e) { HandleSessionExpiredAsync(); } 

				mPlatformService.HideNetworkIndicator();
				mProgressService.HideProgress();
				// The tab switch happens only on success, and only after the progress indicator
				// has been hidden. A SessionExpiredException skips both the toast and the switch.
				if(needShowHistory) ParentVm.TabWorkAssignmentHistoryClickCommand.Execute();
			}
        }

        private MvxCommand mArriveOnSiteClickCommand;
        public MvxCommand ArriveOnSiteClickCommand
        {
            get
            {
                return mArriveOnSiteClickCommand ??
                       (mArriveOnSiteClickCommand = new MvxCommand(ArriveOnSiteClick));
            }
        }

        private void ArriveOnSiteClick()
        {
            mMessageboxService.ShowToast("Not implement!", 1500);
        }

        private MvxCommand<string> mJobUrgencyItemClickCommand;
        public MvxCommand<string> JobUrgencyItemClickCommand
        {
            get
            {
                return mJobUrgencyItemClickCommand ??
                       (mJobUrgencyItemClickCommand = new MvxCommand<string>(JobUrgencyItemClick));
            }
        }

        /// <summary>
        /// Public so other code can re-arm it. While it is true on iOS, the next urgency pick is
        /// swallowed and only clears the flag.
        /// </summary>
        public bool isFirstJobUrgencyLoading;
        private void JobUrgencyItemClick(string jobUrgencyName)
        {
            if (isFirstJobUrgencyLoading && mPlatformService.OS == PlatformOS.iOS)
            {
                isFirstJobUrgencyLoading = false;
                return;
            }

            // "--" is the leading placeholder entry and maps to no urgency. Any other name is
            // looked up by position.
            if (jobUrgencyName.Equals("--"))
                SelectedJobUrgency = null;
            else
            {
                // The name's index in JobUrgencyText is used as an index into mJobUrgency.
                // Duplicate names resolve to the first match.
                var index = JobUrgencyText.IndexOf(jobUrgencyName);
                SelectedJobUrgency = mJobUrgency[index];
            }
        }

        private MvxCommand<string> mPriorityItemClickCommand;
        public MvxCommand<string> PriorityItemClickCommand
        {
            get
            {
                return mPriorityItemClickCommand ??
                       (mPriorityItemClickCommand = new MvxCommand<string>(PriorityItemClick));
            }
        }

        public bool isFirstPriorityLoading;
        private void PriorityItemClick(string priority)
        {
            // On iOS the first priority callback after construction only clears the flag. Every
            // later one stores the picked string as is.
            if (isFirstPriorityLoading && mPlatformService.OS == PlatformOS.iOS)
            {
                isFirstPriorityLoading = false;
                return;
            }

            SelectedPriority = priority;
        }

        private MvxCommand<string> mCallbackPriorityItemClickCommand;
        public MvxCommand<string> CallbackPriorityItemClickCommand
        {
            get
            {
                return mCallbackPriorityItemClickCommand ??
                       (mCallbackPriorityItemClickCommand = new MvxCommand<string>(CallbackPriorityItemClick));
            }
        }

        public bool isCallbackPriorityLoading;
        private void CallbackPriorityItemClick(string item)
        {
            // Same first-call rule as the other pickers. Here "--" clears the callback priority
            // instead of being looked up.
            if (isCallbackPriorityLoading && mPlatformService.OS == PlatformOS.iOS)
            {
                isCallbackPriorityLoading = false;
                return;
            }

            if (item.Equals("--"))
                SelectedCallbackPriority = null;
            else
            {
                // The index in CallbackPriorityTexts selects the matching Code from
                // CallbackPriorities. In GetDataAsync, a job-specific priority that is missing
                // from us.PriorityCallbacks is appended at the end, so it can still be picked
                // here.
                var index = CallbackPriorityTexts.IndexOf(item);
                SelectedCallbackPriority = CallbackPriorities[index];
            }
        }

        private MvxCommand<string> mTypeOfProblemItemClickCommand;
        public MvxCommand<string> TypeOfProblemItemClickCommand
        {
            get
            {
                return mTypeOfProblemItemClickCommand ??
                       (mTypeOfProblemItemClickCommand = new MvxCommand<string>(TypeOfProblemItemClick));
            }
        }

        public bool isFirstTypeOfProblemLoading;
        private void TypeOfProblemItemClick(string typeName)
        {
            if (isFirstTypeOfProblemLoading && mPlatformService.OS == PlatformOS.iOS)
            {
                isFirstTypeOfProblemLoading = false;
                return;
            }

            // "--" clears the problem type. A real name is mapped to its Code by its index in
            // TypeOfProblemText.
            if (typeName.Equals("--"))
                SelectedTypeOfProblem = null;
            else
            {
                var index = TypeOfProblemText.IndexOf(typeName);
                SelectedTypeOfProblem = TypeOfProblem[index];
            }
        }

        private MvxCommand<string> mTypeOfWorkItemClickCommand;
        public MvxCommand<string> TypeOfWorkItemClickCommand
        {
            get
            {
                return mTypeOfWorkItemClickCommand ??
                       (mTypeOfWorkItemClickCommand = new MvxCommand<string>(TypeOfWorkItemClickAsync));
            }
        }

        public bool isFirstTypeOfWorkLoading;
        /// <summary>
        /// Handles a type-of-work pick and resets the dependent cascade. Picking "--" clears
        /// service and problem and hides the urgent and callback options. Picking a real type
        /// fetches its services from the API and leaves service and problem unselected.
        /// </summary>
        private async void TypeOfWorkItemClickAsync(string typeName)
        {
            if (isFirstTypeOfWorkLoading && mPlatformService.OS == PlatformOS.iOS)
            {
                isFirstTypeOfWorkLoading = false;
                return;
            }

            // This fresh single-entry list is what the pickers show when nothing can be chosen. It
            // is assigned to both TypeOfServices and TypeOfProblem, so the two share one instance.
            System.Collections.Generic.List<Models.Code> defaultList = new System.Collections.Generic.List<Code>()
            {
                new Code() { ObjectName = "--" }
            };

            if (typeName.Equals("--"))
            {
                SelectedTypeOfWork = null;
                TypeOfServices = defaultList;
                TypeOfProblem = defaultList;

                SelectedTypeOfService = null;
                SelectedTypeOfProblem = null;
                // Changing the type of work invalidates the job's checklists. The next
                // UpdateJobAsync then sends null checklist IDs until GetDataAsync clears the flag
                // again.
                mNeedRefreshChecklist = true;
				HasUrgentCheckbox = false;
				HasCallbackPriority = false;
				// Set last, after HasUrgentCheckbox is cleared. Its setter then refreshes the
				// parent buttons for the non-urgent state.
				IsUrgent = false;
            }
            else
            {
                var index = TypeOfWorkText.IndexOf(typeName);
                // The picked name is mapped to its Code by index, and mNeedRefreshChecklist is
                // raised before the network call, so it is set even if progress cannot be shown.
                SelectedTypeOfWork = TypeOfWork[index];
                mNeedRefreshChecklist = true;
                if (!mProgressService.ShowProgress())
                    return;

                mPlatformService.ShowNetworkIndicator();
                try
                {
                    // Fetches the types of service that belong to the chosen type of work. A "--"
                    // entry is inserted at position 0 so the first row always means no selection.
                    var response = await mApiService.GetCode("TypeOfService", SelectedTypeOfWork.ObjectID);
                    if (response != null && response.List != null && response.List.Count > 0)
                    {
                        response.List.Insert(0, new Code() { ObjectName = "--" });
                        TypeOfServices = response.List;
                        TypeOfProblem = defaultList;

                        SelectedTypeOfService = null;
                        SelectedTypeOfProblem = null;
                    }
                    else
                    {
                        // A null or empty response falls back to the "--"-only list, so the
                        // service picker never binds to an empty list.
                        TypeOfServices = defaultList;
                        TypeOfProblem = defaultList;
                        SelectedTypeOfService = null;
                        SelectedTypeOfProblem = null;
                    }
					
                }
                catch (Exceptions.SessionExpiredException e) { HandleSessionExpiredAsync(); }

                mProgressService.HideProgress();
                mPlatformService.HideNetworkIndicator();
                // The urgent checkbox appears only for a type of work whose code name is
                // "TOWRepair"; a null code name counts as an empty string.
                HasUrgentCheckbox = SelectedTypeOfWork != null && (SelectedTypeOfWork.CodeName ?? "").Equals("TOWRepair");
                // Both branches above reset SelectedTypeOfService to null, so this normally comes
                // out false. A session-expiry exception skips those resets, and then the previous
                // service decides.
                HasCallbackPriority = SelectedTypeOfService != null && SelectedTypeOfService.CodeName.Equals("CB");

                // Re-applies urgency for the new type of work. For example, with ad hoc urgent on
                // and "TOWRepair" picked, IsUrgent becomes true and a null Remarks gets the
                // template; any other type forces IsUrgent false.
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
        }

        private MvxCommand<string> mTypeOfServiceItemClickCommand;
        public MvxCommand<string> TypeOfServiceItemClickCommand
        {
            get
            {
                return mTypeOfServiceItemClickCommand ??
                       (mTypeOfServiceItemClickCommand = new MvxCommand<string>(TypeOfServiceItemClickAsync));
            }
        }

        public bool isFirstTypeOfServiceLoading;
        /// <summary>
        /// Handles a type-of-service pick. It updates the callback-priority visibility and urgency,
        /// then fetches the matching types of problem. Picking "--" clears the problem type and
        /// hides the callback priority.
        /// </summary>
        private async void TypeOfServiceItemClickAsync(string typeName)
        {
            if (isFirstTypeOfServiceLoading && mPlatformService.OS == PlatformOS.iOS)
            {
                isFirstTypeOfServiceLoading = false;
                return;
            }

            System.Collections.Generic.List<Models.Code> defaultList = new System.Collections.Generic.List<Code>()
            {
                new Code() { ObjectName = "--" }
            };

            if (typeName.Equals("--"))
            {
                SelectedTypeOfService = null;
                TypeOfProblem = defaultList;
                SelectedTypeOfProblem = null;
                mNeedRefreshChecklist = true;
				HasCallbackPriority = false;
				IsUrgent = false;
            }
            else
            {
                var index = TypeOfServicesText.IndexOf(typeName);
                SelectedTypeOfService = TypeOfServices[index];
                mNeedRefreshChecklist = true;
                // The callback priority is offered only when the chosen service's code name is
                // "CB".
                HasCallbackPriority = SelectedTypeOfService != null && SelectedTypeOfService.CodeName.Equals("CB");

                // HasUrgentCheckbox is not touched by a service change, so this re-applies the
                // urgency that the current type of work allows. It runs before the network call,
                // so it takes effect even when ShowProgress returns false.
                if (HasUrgentCheckbox && IsStateADhocUrgent)
                {
                    IsUrgent = true;
                    Remarks = Remarks ?? "Vendor:          Estimated Price: ";
                }
                else
                {
                    IsUrgent = false;
                }

                if (!mProgressService.ShowProgress())
                    return;

                mPlatformService.ShowNetworkIndicator();
                try
                {
                    // Fetches the problem types that belong to the chosen service. The list is
                    // prefixed with "--", and a null or empty reply falls back to the default
                    // list.
                    var response = await mApiService.GetCode("TypeOfProblem", SelectedTypeOfService.ObjectID);
                    if (response != null && response.List != null && response.List.Count > 0)
                    {
                        response.List.Insert(0, new Code() { ObjectName = "--" });
                        TypeOfProblem = response.List;
                        SelectedTypeOfProblem = null;
                    }
                    else
                    {
                        TypeOfProblem = defaultList;
                        SelectedTypeOfProblem = null;
                    }
					
                }
                catch (Exceptions.SessionExpiredException e) { HandleSessionExpiredAsync(); }

                mProgressService.HideProgress();
                mPlatformService.HideNetworkIndicator();
            }
        }


        private MvxCommand mADhocUrgentClickCommand;
        public MvxCommand ADhocUrgentClickCommand
        {
            get
            {
                return mADhocUrgentClickCommand ??
                       (mADhocUrgentClickCommand = new MvxCommand(ADhocUrgentClick));
            }
        }

        private void ADhocUrgentClick()
        {
            // Toggles the flag, and the IsStateADhocUrgent setter then recomputes IsUrgent, the
            // remark template and, for new jobs, manager approval.
            IsStateADhocUrgent = !IsStateADhocUrgent;
        }
        

        /// <summary>
        /// Prepares the tab for a new job only; for an existing job it does nothing and
        /// GetDataAsync does the loading. It fills each picker from us with a leading "--", clears
        /// every selection and preselects the second priority. It also fills Name and ScheduleStart
        /// from the stored user data.
        /// </summary>
        public void InitData()
        {
            System.Collections.Generic.List<Models.Code> defaultList = new System.Collections.Generic.List<Code>()
            {
                new Code() { ObjectName = "--" }
            };

            if (ParentVm.IsNew)
            {
                IsEditable = true;

                // Index 1 of mPriority, so a new job starts at the middle priority, "Non-Critial",
                // until the user picks another.
                SelectedPriority = mPriority[1];

				if (us.TypesOfWork != null && us.TypesOfWork.Count > 0)
				{
					// A new list is built so that inserting "--" does not change us.TypesOfWork
					// itself.
					var r = new System.Collections.Generic.List<Code>();
					r.Add(new Code() { ObjectName = "--" });
					r.AddRange(us.TypesOfWork);
					TypeOfWork = r;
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
                
                if(us.JobUrgency != null && us.JobUrgency.Count > 0)
                {
                    // The copy constructor keeps the insert of "--" from changing us.JobUrgency.
                    // The same pattern is used for us.PriorityCallbacks below.
                    var re = new System.Collections.Generic.List<Code>(us.JobUrgency);
                    re.Insert(0, new Code() { ObjectName = "--" });
                    JobUrgency = re;
                    SelectedJobUrgency = null;
                }
                else
                {
                    JobUrgency = defaultList;
                    SelectedJobUrgency = null;
                }

                if (us.PriorityCallbacks != null && us.PriorityCallbacks.Count > 0)
                {
                    var re = new System.Collections.Generic.List<Code>(us.PriorityCallbacks);
                    re.Insert(0, new Code() { ObjectName = "--" });
                    CallbackPriorities = re;
                    SelectedCallbackPriority = null;
                }
                else
                {
                    CallbackPriorities = defaultList;
                    SelectedCallbackPriority = null;
                }

                // Reads the "KUserData" setting, with an empty default, and deserializes it as
                // UserInfo. When deserialization yields null, Name and ScheduleStart are left
                // unset.
                var currentUser = JsonConvert.DeserializeObject<UserInfo>(Plugin.Settings.CrossSettings.Current.GetValueOrDefault("KUserData", "", null));
                if (currentUser != null)
                {
                    // The requestor name is "LoginName - ObjectName", for example "abc - Xyz". The
                    // schedule start defaults to the current device time, which the setter also
                    // formats into ScheduleStartText.
                    Name = string.Format("{0} - {1}", currentUser.UserData.LoginName, currentUser.UserData.ObjectName);
                    ScheduleStart = DateTime.Now;
                }
            }
        }
        
        /// <summary>
        /// Loads an existing job from ParentVm.Job into every field. First it sets editability from
        /// the job's activity code, then rebuilds the urgency and callback lists, then walks the
        /// work, service and problem cascade with up to two API calls. Pass false when the caller
        /// already shows progress, as the save and acknowledge paths do. It does nothing for a new
        /// job or a null job.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true)
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
            }
            else
            {
                if (ParentVm.Job != null && !ParentVm.IsNew)
                {
                    if (ParentVm.Job.CurrentActivity != null)
                    {
                        // The activity code decides the mode. "Queried", "Query" and "Draft" are
                        // editable; "PendingAssignment" and "PendingExecution" are read-only with
                        // an acknowledgement button; anything else is read-only without one. A
                        // null CurrentActivity leaves both values as they were.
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

                    // IsNew is already known to be false here, so saving is offered exactly when
                    // the tab is editable.
                    ParentVm.HasSave = !ParentVm.IsNew && IsEditable;

                    var job = ParentVm.Job;

                    // Loading a stored job makes its checklists current again, which undoes any
                    // flag left by earlier picker changes.
                    mNeedRefreshChecklist = false;
                    System.Collections.Generic.List<Models.Code> defaultList = new System.Collections.Generic.List<Code>()
                    {
                        new Code() { ObjectName = "--" }
                    };

                    if (us.JobUrgency != null && us.JobUrgency.Count > 0)
                    {
                        var po = new System.Collections.Generic.List<Code>(us.JobUrgency);
                        po.Insert(0, new Code() { ObjectName = "--" });
                        if (job.JobUrgency != null)
                        {
                            // Job urgency is matched by ObjectID, while the type pickers below
                            // match by ObjectName.
                            var ja = po.Select(item => item.ObjectID).ToList();
                            var pe = ja.IndexOf(job.JobUrgency.ObjectID);
                            if(pe >= 0)
                            {
                                JobUrgency = po;
                                SelectedJobUrgency = JobUrgency[pe];
                            }else
                            {
                                // An urgency on the job that is not in us.JobUrgency is appended
                                // to the end and selected, so the stored value still shows. For
                                // example, with three urgencies in us the list becomes "--", the
                                // three, then the job's own.
                                po.Add(job.JobUrgency);
                                JobUrgency = po;
                                SelectedJobUrgency = job.JobUrgency;
                            }
                        }
                        else
                        {
                            JobUrgency = po;
                            SelectedJobUrgency = null;
                        }
                    }
                    else
                    {
                        JobUrgency = defaultList;
                        SelectedJobUrgency = null;
                    }

                    // The callback priorities are matched against the job's ERPPriority by
                    // ObjectID. A value that is not found is appended and selected, the same as
                    // for urgency.
                    if (us.PriorityCallbacks != null && us.PriorityCallbacks.Count > 0)
                    {
                        var re = new System.Collections.Generic.List<Code>(us.PriorityCallbacks);
                        re.Insert(0, new Code() { ObjectName = "--" });
                        if (job.ERPPriority != null)
                        {
                            var rt = re.Select(item => item.ObjectID).ToList();
                            var ot = rt.IndexOf(job.ERPPriority.ObjectID);
                            if (ot >= 0)
                            {
                                CallbackPriorities = re;
                                SelectedCallbackPriority = CallbackPriorities[ot];
                            }
                            else
                            {
                                re.Add(job.ERPPriority);
                                CallbackPriorities = re;
                                SelectedCallbackPriority = job.ERPPriority;
                            }
                        }
                        else
                        {
                            CallbackPriorities = re;
                            SelectedCallbackPriority = null;
                        }
                    }
                    else
                    {
                        CallbackPriorities = defaultList;
                        SelectedCallbackPriority = null;
                    }

                    if (hasProgress)
                    {
                        mPlatformService.ShowNetworkIndicator();
                        // A false result from ShowProgress ends the load here. The status, urgency
                        // and callback lists are already set, but the cascade and text fields are
                        // not.
                        if (!mProgressService.ShowProgress())
                            return;
                    }
					
                    try
                    {
                        if (us.TypesOfWork != null && us.TypesOfWork.Count > 0)
                        {
							var er = new System.Collections.Generic.List<Code>();
							er.Add(new Code() { ObjectName = "--" });
							er.AddRange(us.TypesOfWork);
							TypeOfWork = er;
						
                            if (job.TypeOfWork != null)
                            {
                                // The job's type of work is found by ObjectName among the us list,
                                // and the list's own Code instance is selected. A name that is not
                                // found leaves no selection, and the rest of the cascade then
                                // resets.
                                var mt = TypeOfWork.Select(item => item.ObjectName).ToList().IndexOf(job.TypeOfWork.ObjectName);
                                if (mt >= 0)
                                    SelectedTypeOfWork = TypeOfWork[mt];
                                else
                                    SelectedTypeOfWork = null;
                            }
                            else
                            {
                                SelectedTypeOfWork = null;
                            }

                            if (SelectedTypeOfWork != null)
                            {
                                // A service list is fetched only when the job's type of work was
                                // matched. Each level is prefixed with "--", and a null or empty
                                // reply resets that level and every level below it.
                                var codeListTypesOfServiceResponse = await mApiService.GetCode("TypeOfService", SelectedTypeOfWork.ObjectID);
                                if (codeListTypesOfServiceResponse != null && codeListTypesOfServiceResponse.List != null
                                    && codeListTypesOfServiceResponse.List.Count > 0)
                                {
                                    codeListTypesOfServiceResponse.List.Insert(0, new Code() { ObjectName = "--" });
                                    TypeOfServices = codeListTypesOfServiceResponse.List;

                                    if (job.TypeOfService != null)
                                    {
                                        var mt = TypeOfServices.Select(item => item.ObjectName).ToList().IndexOf(job.TypeOfService.ObjectName);
                                        if (mt >= 0)
                                            SelectedTypeOfService = TypeOfServices[mt];
                                        else
                                            SelectedTypeOfService = null;
                                    }
                                    else
                                    {
                                        SelectedTypeOfService = null;
                                    }

                                    if (SelectedTypeOfService != null)
                                    {
                                        // A second call fetches the problems for the matched
                                        // service. The job's problem is then selected by name, the
                                        // same way as the levels above.
                                        var listTypesOfProblemResponse = await mApiService.GetCode("TypeOfProblem", SelectedTypeOfService.ObjectID);
                                        if (listTypesOfProblemResponse != null && listTypesOfProblemResponse.List != null
                                            && listTypesOfProblemResponse.List.Count > 0)
                                        {
                                            listTypesOfProblemResponse.List.Insert(0, new Code() { ObjectName = "--" });
                                            TypeOfProblem = listTypesOfProblemResponse.List;

                                            if (job.TypeOfProblem != null)
                                            {
                                                var mt = TypeOfProblem.Select(item => item.ObjectName).ToList().IndexOf(job.TypeOfProblem.ObjectName);
                                                if (mt >= 0)
                                                    SelectedTypeOfProblem = TypeOfProblem[mt];
                                                else
                                                    SelectedTypeOfProblem = null;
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
                            TypeOfWork = defaultList;
                            SelectedTypeOfWork = null;
                            TypeOfServices = defaultList;
                            SelectedTypeOfService = null;
                            TypeOfProblem = defaultList;
                            SelectedTypeOfProblem = null;
                        }
						
                    }
                    catch (Exceptions.SessionExpiredException e) { HandleSessionExpiredAsync(); }

                    // Recomputed after the cascade, from the final selections, with the same rules
                    // the pickers use: "TOWRepair" shows the urgent checkbox, and a service code
                    // of "CB" shows the callback priority.
                    HasUrgentCheckbox = SelectedTypeOfWork != null && (SelectedTypeOfWork.CodeName ?? "").Equals("TOWRepair");
                    HasCallbackPriority = SelectedTypeOfService != null && SelectedTypeOfService.CodeName.Equals("CB");
					// The acknowledgement button survives only if the status allowed it, the
					// service is a callback and the job has no acknowledgement time yet. For
					// example, "PendingExecution" with service "CB" and no acknowledgement gives
					// true; once acknowledged it gives false.
					HasAcknowledgementBtn = HasAcknowledgementBtn && HasCallbackPriority && !job.AcknowledgementDateTime.HasValue;
					
					// The stored number indexes the Priority list, and a null priority becomes 0,
					// which is "Critial".
					SelectedPriority = Priority[job.Priority.GetValueOrDefault()];
					Remarks = job.Remarks;
					WorkDescription = job.WorkDescription;
					SpecialInstruction = job.SpecialInstruction;
					InventoryItemDescription = job.InventoryItemDescription ?? "--";
                    // Set after Remarks and HasUrgentCheckbox, because its setter reads both. A
                    // stored 1 on a "TOWRepair" job turns IsUrgent on and adds the template only
                    // if job.Remarks was null. Any other value, or null, turns urgency off.
                    IsStateADhocUrgent = (job.IsStateADhocUrgent ?? 0) == 1;
					WorkNumber = job.ObjectNumber;
					ScheduleEnd = job.ScheduledEndDateTime;
					ScheduleStart = job.ScheduledStartDateTime;
					Name = job.RequestorName;
					Email = job.RequestorEmail;
					MobilePhone = job.RequestorCellPhone;
					Phone = job.RequestorPhone;
					// A missing acknowledgement or arrival time is shown as "--" instead of a
					// formatted date and time.
					Acknowledgement = !job.AcknowledgementDateTime.HasValue ? "--" : Helpers.DateHelper.ToDateTimeString(job.AcknowledgementDateTime);
					Arrival = !job.ArrivalDateTime.HasValue ? "--" : Helpers.DateHelper.ToDateTimeString(job.ArrivalDateTime);

                    if (hasProgress)
                    {
                        mPlatformService.HideNetworkIndicator();
                        mProgressService.HideProgress();
                    }
                }
            }
        }

        /// <summary>
        /// Creates the job on the server while showing progress, then adopts the result the same
        /// way an update does. It publishes the refresh, swaps ParentVm.Job, redraws the parent and
        /// reloads this tab. It does nothing beyond the progress calls for a job that is already
        /// saved.
        /// </summary>
        public async void CreateJob()
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
            }
            else
            {
                mPlatformService.ShowNetworkIndicator();
                if (!mProgressService.ShowProgress())
                    return;

                if (ParentVm.IsNew)
                {
                    // A null result covers every failure, whether offline, failed validation or an
                    // expired session. The toast for that case has already been shown inside
                    // CreateJobWithoutProgress.
                    var job = await CreateJobWithoutProgress();
                    if (job != null)
                    {
                        Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, job) { HasProgress = false });
                        ParentVm.Job = job;
                        ParentVm.RefreshUisByJob();
                        await GetDataAsync(false);
                        Mvx.Resolve<IMessageboxService>().ShowToast("Save job successfully", 1500);
                    }
                }

                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }

        /// <summary>
        /// Validates the form and calls CreateJob without touching any progress indicator,
        /// returning the created job. It returns null when offline, when a required field is
        /// missing or when the session expires.
        /// </summary>
        public async Task<Job> CreateJobWithoutProgress()
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
            }
            else
            {
                // The checks run in a fixed order and stop at the first failure, so the user sees
                // one missing field at a time. The order is route, equipment, location,
                // description, name, work, service, urgency, remarks, then the schedule dates.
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

                // An urgency code is needed only when the job is urgent. Non-urgent jobs may leave
                // it as "--".
                if (IsUrgent && SelectedJobUrgency == null)
                {
                    mMessageboxService.ShowToast("Job Urgent is required", 1500);
                    return null;
                }

                if (IsUrgent)
                {
                    // For an urgent job, the untouched template counts the same as an empty
                    // remark. For example, "Vendor:          Estimated Price: " exactly as seeded
                    // is rejected.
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
                    // The urgency code is sent only while IsUrgent is true, so a value left picked
                    // from an earlier urgent state is dropped.
                    var jobUrgencyCode = IsUrgent && SelectedJobUrgency != null ? SelectedJobUrgency.ObjectID : null;
                    // The server flag is 1 only when the urgent checkbox is offered and ad hoc
                    // urgent is on. Otherwise it is 0, even if the toggle was left on under
                    // another type of work.
                    var urgent = HasUrgentCheckbox && IsStateADhocUrgent ? 1 : 0;
                    // Remarks are sent only for urgent jobs. For example, IsUrgent false with
                    // Remarks "abc" sends null.
                    var remarks = IsUrgent ? Remarks : null;
                    // The priority string is converted back to its position, for example
                    // "Non-Operational" becomes 2. A SelectedPriority that is not in the list
                    // gives -1.
                    var priority = Priority.IndexOf(SelectedPriority);
                    var job = await mApiService.CreateJob(
                        ScheduleStart, ScheduleEnd, Name, Email, Phone, MobilePhone,
                        ParentVm.SelectedLocation.ObjectID, ParentVm.SelectedLocation.LocationDescription,
                        ParentVm.SelectedEquipment.ObjectID, ParentVm.SelectedRoute.ObjectID,
                        SelectedTypeOfWork.ObjectID, SelectedTypeOfService.ObjectID,
                        SelectedTypeOfProblem == null ? null : SelectedTypeOfProblem.ObjectID,
                        priority, WorkDescription, remarks, jobUrgencyCode, urgent, SelectedCallbackPriority == null ? null : SelectedCallbackPriority.ObjectID);
                    return job;
                }
                catch (Exceptions.SessionExpiredException e) { HandleSessionExpiredAsync(); }
            }

            return null;
        }

        /// <summary>
        /// Validates the form like CreateJobWithoutProgress, then sends an update built from this
        /// tab's fields plus every other field copied from ParentVm.Job. On success it adopts the
        /// returned job and reloads this tab. It returns true only when the API returns a job;
        /// offline, invalid input, declined progress, a null reply and an expired session all
        /// return false.
        /// </summary>
        public async Task<bool> UpdateJobAsync(bool hasProgress = true)
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
            }
            else
            {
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

                // Progress is shown only after validation passes, so a validation toast never
                // leaves an indicator behind. A false result from ShowProgress returns false
                // without calling the API.
                if (hasProgress)
                {
                    mPlatformService.ShowNetworkIndicator();
                    if (!mProgressService.ShowProgress())
                        return false;
                }

                try
                {
                    var rs = ParentVm.Job;

                    var jobUrgencyCode = IsUrgent && SelectedJobUrgency != null ? SelectedJobUrgency.ObjectID : null;
                    var urgent = HasUrgentCheckbox && IsStateADhocUrgent ? 1 : 0;
                    var remarks = IsUrgent ? Remarks : null;
                    var priority = Priority.IndexOf(SelectedPriority);

                    // If the job's acknowledgement time formats to the same text as
                    // DateTime.MinValue, for example 0001-01-01T00:00:00, it is treated as absent
                    // and sent as null. Any real time is passed through unchanged.
                    var acknowledgementDateTime = rs.AcknowledgementDateTime;
                    if (acknowledgementDateTime != null && acknowledgementDateTime.Value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") == "0001-01-01T00:00:00")
                        acknowledgementDateTime = null;

                    // Fields that this tab edits come from the bound properties, and everything
                    // else is copied from the current job. While mNeedRefreshChecklist is set,
                    // both checklist IDs are sent as null; the callback priority comes from
                    // SelectedCallbackPriority.
                    var rs2 = await mApiService.UpdateJob(
                              rs.ObjectID, ScheduleStart, ScheduleEnd, Name, Email, Phone, MobilePhone,
                              ParentVm.SelectedLocation.ObjectID, ParentVm.SelectedLocation.LocationDescription,
						      ParentVm.SelectedEquipment.ObjectID, ParentVm.SelectedRoute.ObjectID,
                              SelectedTypeOfWork.ObjectID, SelectedTypeOfService.ObjectID,
                              SelectedTypeOfProblem == null ? null : SelectedTypeOfProblem.ObjectID,
                              priority, WorkDescription, remarks, jobUrgencyCode, urgent,
                              rs.IsEquipmentDown.GetValueOrDefault(), rs.PercentageComplete.GetValueOrDefault(),
                              rs.CauseOfProblem == null ? null : rs.CauseOfProblem.ObjectID,
                              rs.Resolution == null ? null : rs.Resolution.ObjectID,
                              rs.ResolutionDescription,
                              rs.ActualTypeOfWork == null ? null : rs.ActualTypeOfWork.ObjectID,
                              rs.ActualTypeOfService == null ? null : rs.ActualTypeOfService.ObjectID,
                              rs.ActualTypeOfProblem == null ? null : rs.ActualTypeOfProblem.ObjectID,
                              rs.ActualStartDateTime,
                              rs.ActualEndDateTime,
                              rs.IsVerifiedCompletion.GetValueOrDefault(),
                              acknowledgementDateTime,
                              (rs.CheckList == null || mNeedRefreshChecklist) ? null : rs.CheckList.ObjectID,
                              (rs.CheckListForSafety == null || mNeedRefreshChecklist) ? null : rs.CheckListForSafety.ObjectID,
                              rs.SignatureURL, rs.SalesOrderNo, rs.TaskComponent, rs.ERPTicketID,
                              rs.ERPPRNumber, rs.ReportedDateTime, rs.RequestorDepartment,
                              rs.RequestorSignatureID, rs.Latitude.GetValueOrDefault(), rs.Longitude.GetValueOrDefault(), rs.StreetNameByLongLat,
                              rs.JobCardSubmissionDateTime, rs.ArrivalDateTime,
                              rs.BeforePictureID, rs.AfterpictureID, rs.InventoryItemDescription,
                              rs.EquipmentDownStartDateTime, rs.EquipmentDownEndDateTime, rs.Feedback, rs.DefectCause,
                              rs.BreakdownCode == null ? null : rs.BreakdownCode.ObjectID, rs.BreakdownSubCode == null ? null : rs.BreakdownSubCode.ObjectID,
                              SelectedCallbackPriority == null ? null : SelectedCallbackPriority.ObjectID, rs.ClientsFeedback, rs.SiteObservationArrival, rs.JobDone,
							  rs.PartReplacedQuantity,rs.TMSCode);

                    // The success path hides progress itself before returning true. Every other
                    // path falls through to the shared hide below and returns false.
                    if (rs2 != null)
                    {
                        Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, rs2) { HasProgress = false });
                        ParentVm.Job = rs2;
                        ParentVm.RefreshUisByJob();
                        await GetDataAsync(false);
                        Mvx.Resolve<IMessageboxService>().ShowToast("Update job successfully", 1500);

                        if (hasProgress)
                        {
                            mPlatformService.HideNetworkIndicator();
                            mProgressService.HideProgress();
                        }
                        return true;
                    }
                }
                catch (Exceptions.SessionExpiredException e) { HandleSessionExpiredAsync(); }
				
                if (hasProgress)
                {
                    mPlatformService.HideNetworkIndicator();
                    mProgressService.HideProgress();
                }
            }

            // Also reached when offline. In that case no progress was ever shown and only the
            // connection toast was displayed.
            return false;
        }
    }
}
