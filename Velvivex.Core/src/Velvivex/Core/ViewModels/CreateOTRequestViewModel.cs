/*
 * View model behind a screen that creates, edits and moves an overtime request through its
 * workflow actions. Prepare picks the mode: a passed-in request puts it in View mode. Initialize
 * then fills the job type and reason pickers from the cache, each led by a "--" placeholder, and
 * either sets up a blank editable form or copies the request into bindable properties through
 * RefreshUIsByOTRequest. Creating a request and running a workflow action share one path: replace
 * OTRequest, turn its numeric OT type into picker text, rebuild the UI, reload technicians and
 * hours, and publish an UpdateDataMessage. Which buttons show depends on the request's current
 * workflow actions and on the user's roles, read from the JSON stored under the "KUserData"
 * setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace Velvivex.Core.ViewModels
{
	/// <summary>
	/// Each setter below stores its value and raises a notification for its own name. A few setters
	/// also update a derived property or start a fetch, so assigning a property here can have side
	/// effects beyond the binding.
	/// </summary>
	public class CreateOTRequestViewModel : BaseViewModel<OTRequest>
	{
		private OTRequestMode mOTRequestMode;
		private bool mIsNew;
		private string mTitle;
		private string mEmployeeFullName;
		private string mOTHours;
		private string mBreakTime;
		private string mActualOTHours;
		private string mTotalWorkingHoursThisMonth;
		private DateTime? mStartDateTime;
		private string mStartDateTimeText;
		private DateTime? mEndDateTime;
		private string mEndDateTimeText;
		private Code mSelectedJobType;
		/// <summary>
		/// Names shown in the job type picker. After Initialize, index 0 is "--" and index i
		/// matches mCacheService.JobTypes[i - 1].
		/// </summary>
		private List<string> mJobTypes = new List<string>();
		private Code mSeletedReason;
		/// <summary>
		/// Names shown in the reason picker, with the same "--" offset against
		/// mCacheService.Reasons as JobTypes.
		/// </summary>
		private List<string> mReasons = new List<string>();
		private string mRemarks;
		/// <summary>
		/// Picker entries for the OT type. Index 0 is the "--" placeholder, and the server works
		/// with index - 1. Selecting "O" (index 2) sends 1, and a returned OTType of "1" is turned
		/// back into OTTypes[2].
		/// </summary>
		private List<string> mOTTypes = new List<string> { "--", "PH", "O", "R", "OT" };
		private int mSelectedOTType;
		private string mSelectedOTTypeText;
		private bool mIsChargeableToCustomer;
		private bool mHasSaveAsDraft;
		private bool mHasApprove;
		private bool mHasQuery;
		private bool mHasReject;
		private bool mHasSubmit;
		private bool mHasCancel;
		/// <summary>
		/// Full technician list filled by GetDataAsync; SearchedTechnicians holds the subset
		/// matching TechnicianHint.
		/// </summary>
		private MvxObservableCollection<Technician> mTechnicians = new MvxObservableCollection<Technician>();
		private List<Technician> mSearchedTechnicians = new List<Technician>();
		private string mTechnicianHint;
		private Technician mSelectedTechnician;
		private bool mHasTechnicianDropdown;
		private bool mHasSave;
		/// <summary>
		/// Creator, modifier and assignee texts show "--" until RefreshUIsByOTRequest fills them
		/// from a loaded request.
		/// </summary>
		private string mCreatedByText = "--";
		private bool mIsEditable;
		private string mOTRequestNumber;
		private string mCurrentStatus;
		private string mModifiedByText = "--";
		private string mAssignedUsers = "--";
		private bool mHasDelete;

		public CreateOTRequestViewModel(IMvxNavigationService navigationService,
		                                IMessageboxService messageboxService,
		                                IPlatformService platformService,
		                                IProgressService progressService,
		                                IApiService apiService,
		                                ICacheService cacheService) : base(navigationService,
		                                                                   messageboxService,
		                                                                   progressService,
		                                                                   platformService,
		                                                                   apiService,
		                                                                   cacheService)
		{
		}

		/// <summary>
		/// Set by the view so this class can open its date-time picker. When it is null the start
		/// and end date commands do nothing.
		/// </summary>
		public ICreateOTRequestView View { get; set; }

		/// <summary>
		/// The request being shown. It is null in Add mode until a create call returns one;
		/// SaveClickAsync, DeleteClick and SubmitAction send its ObjectID.
		/// </summary>
		public OTRequest OTRequest { get; set; }

		public OTRequestMode OTRequestMode
		{
			get => mOTRequestMode;
			set
			{
				mOTRequestMode = value;
				RaisePropertyChanged(nameof(OTRequestMode));
			}
		}

		/// <summary>
		/// True only for a request not yet created: Add mode sets it and RefreshUIsByOTRequest
		/// clears it. SubmitClickAsync uses it to choose between a create call and
		/// save-then-submit.
		/// </summary>
		public bool IsNew
		{
			get => mIsNew;
			set
			{
				mIsNew = value;
				RaisePropertyChanged(nameof(IsNew));
			}
		}

		public string Title
		{
			get => mTitle;
			set
			{
				mTitle = value;
				RaisePropertyChanged(nameof(Title));
			}
		}

		public string EmployeeFullName
		{
			get => mEmployeeFullName;
			set
			{
				mEmployeeFullName = value;
				RaisePropertyChanged(nameof(EmployeeFullName));
			}
		}

		public string OTHours
		{
			get => mOTHours;
			set
			{
				mOTHours = value;
				RaisePropertyChanged(nameof(OTHours));
			}
		}

		public string BreakTime
		{
			get => mBreakTime;
			set
			{
				mBreakTime = value;
				RaisePropertyChanged(nameof(BreakTime));
			}
		}

		public string ActualOTHours
		{
			get => mActualOTHours;
			set
			{
				mActualOTHours = value;
				RaisePropertyChanged(nameof(ActualOTHours));
			}
		}

		public string TotalWorkingHoursThisMonth
		{
			get => mTotalWorkingHoursThisMonth;
			set
			{
				mTotalWorkingHoursThisMonth = value;
				RaisePropertyChanged(nameof(TotalWorkingHoursThisMonth));
			}
		}

		/// <summary>
		/// Keeps StartDateTimeText in step: a value is formatted with DateHelper.ToDateTimeString
		/// and null becomes an empty string. The text changes before this property raises its own
		/// notification.
		/// </summary>
		public DateTime? StartDateTime
		{
			get => mStartDateTime;
			set
			{
				mStartDateTime = value;
				StartDateTimeText = mStartDateTime.HasValue ? DateHelper.ToDateTimeString(mStartDateTime) : string.Empty;
				RaisePropertyChanged(nameof(StartDateTime));
			}
		}

		public string StartDateTimeText
		{
			get => mStartDateTimeText;
			set
			{
				mStartDateTimeText = value;
				RaisePropertyChanged(nameof(StartDateTimeText));
			}
		}

		/// <summary>
		/// Same pairing as StartDateTime, applied to EndDateTimeText.
		/// </summary>
		public DateTime? EndDateTime
		{
			get => mEndDateTime;
			set
			{
				mEndDateTime = value;
				EndDateTimeText = mEndDateTime.HasValue ? DateHelper.ToDateTimeString(mEndDateTime) : string.Empty;
				RaisePropertyChanged(nameof(EndDateTime));
			}
		}

		public string EndDateTimeText
		{
			get => mEndDateTimeText;
			set
			{
				mEndDateTimeText = value;
				RaisePropertyChanged(nameof(EndDateTimeText));
			}
		}

		public List<string> JobTypes
		{
			get => mJobTypes;
			set
			{
				mJobTypes = value;
				RaisePropertyChanged(nameof(JobTypes));
			}
		}

		public Code SelectedJobType
		{
			get => mSelectedJobType;
			set
			{
				mSelectedJobType = value;
				RaisePropertyChanged(nameof(SelectedJobType));
			}
		}

		public List<string> Reasons
		{
			get => mReasons;
			set
			{
				mReasons = value;
				RaisePropertyChanged(nameof(Reasons));
			}
		}

		public Code SeletedReason
		{
			get => mSeletedReason;
			set
			{
				mSeletedReason = value;
				RaisePropertyChanged(nameof(SeletedReason));
			}
		}

		public string Remarks
		{
			get => mRemarks;
			set
			{
				mRemarks = value;
				RaisePropertyChanged(nameof(Remarks));
			}
		}

		public List<string> OTTypes
		{
			get => mOTTypes;
			set
			{
				mOTTypes = value;
				RaisePropertyChanged(nameof(OTTypes));
			}
		}

		/// <summary>
		/// Raises the index change first, then updates SelectedOTTypeText. Any index outside
		/// OTTypes shows "--": for example 4 shows "OT", while 5 or -1 from a failed IndexOf shows
		/// "--".
		/// </summary>
		public int SelectedOTType
		{
			get => mSelectedOTType;
			set
			{
				mSelectedOTType = value;
				RaisePropertyChanged(nameof(SelectedOTType));
				if (value < 0 || value >= OTTypes.Count)
				{
					SelectedOTTypeText = "--";
					return;
				}
				SelectedOTTypeText = OTTypes[value];
			}
		}

		public string SelectedOTTypeText
		{
			get => mSelectedOTTypeText;
			set
			{
				mSelectedOTTypeText = value;
				RaisePropertyChanged(nameof(SelectedOTTypeText));
			}
		}

		public bool IsChargeableToCustomer
		{
			get => mIsChargeableToCustomer;
			set
			{
				mIsChargeableToCustomer = value;
				RaisePropertyChanged(nameof(IsChargeableToCustomer));
			}
		}

		public bool HasSaveAsDraft
		{
			get => mHasSaveAsDraft;
			set
			{
				mHasSaveAsDraft = value;
				RaisePropertyChanged(nameof(HasSaveAsDraft));
			}
		}

		public bool HasApprove
		{
			get => mHasApprove;
			set
			{
				mHasApprove = value;
				RaisePropertyChanged(nameof(HasApprove));
			}
		}

		public bool HasQuery
		{
			get => mHasQuery;
			set
			{
				mHasQuery = value;
				RaisePropertyChanged(nameof(HasQuery));
			}
		}

		public bool HasReject
		{
			get => mHasReject;
			set
			{
				mHasReject = value;
				RaisePropertyChanged(nameof(HasReject));
			}
		}

		public bool HasSubmit
		{
			get => mHasSubmit;
			set
			{
				mHasSubmit = value;
				RaisePropertyChanged(nameof(HasSubmit));
			}
		}

		public bool HasCancel
		{
			get => mHasCancel;
			set
			{
				mHasCancel = value;
				RaisePropertyChanged(nameof(HasCancel));
			}
		}

		public MvxObservableCollection<Technician> Technicians
		{
			get => mTechnicians;
			set
			{
				mTechnicians = value;
				RaisePropertyChanged(nameof(Technicians));
			}
		}

		public List<Technician> SearchedTechnicians
		{
			get => mSearchedTechnicians;
			set
			{
				mSearchedTechnicians = value;
				RaisePropertyChanged(nameof(SearchedTechnicians));
			}
		}

		/// <summary>
		/// Works as a filter input rather than a stored, notified value: it raises no change for
		/// itself and instead replaces SearchedTechnicians. A non-empty hint is trimmed and
		/// lower-cased. A technician matches when its ObjectNumber or TechnicianName, lower-cased
		/// with null treated as empty, contains the hint, so " ab " matches an object number
		/// "TAB01". A null or empty hint gives a fresh copy of the whole Technicians list.
		/// </summary>
		public string TechnicianHint
		{
			get => mTechnicianHint;
			set
			{
				mTechnicianHint = value;
				if (!string.IsNullOrEmpty(mTechnicianHint))
				{
					if (mTechnicianHint == null)
					{
						mTechnicianHint = "";
					}
					var searchText = mTechnicianHint.Trim().ToLower();
					var s = Technicians.Where(item => (item.ObjectNumber ?? "").ToLower().Contains(searchText) ||
					                                  (item.TechnicianName ?? "").ToLower().Contains(searchText));
					SearchedTechnicians = s.ToList();
					return;
				}
				SearchedTechnicians = new List<Technician>(Technicians);
			}
		}

		/// <summary>
		/// Assigning through this setter starts GetTechnicianInfo, which fetches working hours
		/// behind a progress indicator. Code that only needs to show the technician of a loaded
		/// request writes mSelectedTechnician directly and raises the notification itself, so that
		/// no fetch runs.
		/// </summary>
		public Technician SelectedTechnician
		{
			get => mSelectedTechnician;
			set
			{
				mSelectedTechnician = value;
				RaisePropertyChanged(nameof(SelectedTechnician));
				GetTechnicianInfo();
			}
		}

		public bool HasTechnicianDropdown
		{
			get => mHasTechnicianDropdown;
			set
			{
				mHasTechnicianDropdown = value;
				RaisePropertyChanged(nameof(HasTechnicianDropdown));
			}
		}

		public bool HasSave
		{
			get => mHasSave;
			set
			{
				mHasSave = value;
				RaisePropertyChanged(nameof(HasSave));
			}
		}

		public string CreatedByText
		{
			get => mCreatedByText;
			set
			{
				mCreatedByText = value;
				RaisePropertyChanged(nameof(CreatedByText));
			}
		}

		public bool IsEditable
		{
			get => mIsEditable;
			set
			{
				mIsEditable = value;
				RaisePropertyChanged(nameof(IsEditable));
			}
		}

		public string OTRequestNumber
		{
			get => mOTRequestNumber;
			set
			{
				mOTRequestNumber = value;
				RaisePropertyChanged(nameof(OTRequestNumber));
			}
		}

		public string CurrentStatus
		{
			get => mCurrentStatus;
			set
			{
				mCurrentStatus = value;
				RaisePropertyChanged(nameof(CurrentStatus));
			}
		}

		public string ModifiedByText
		{
			get => mModifiedByText;
			set
			{
				mModifiedByText = value;
				RaisePropertyChanged(nameof(ModifiedByText));
			}
		}

		public string AssignedUsers
		{
			get => mAssignedUsers;
			set
			{
				mAssignedUsers = value;
				RaisePropertyChanged(nameof(AssignedUsers));
			}
		}

		public bool HasDelete
		{
			get => mHasDelete;
			set
			{
				mHasDelete = value;
				RaisePropertyChanged(nameof(HasDelete));
			}
		}

		/// <summary>
		/// Runs before Initialize. A non-null request switches the screen to View mode; with null
		/// the mode keeps its current value and OTRequest stays unset.
		/// </summary>
		public override void Prepare(OTRequest input)
		{
			if (input != null)
			{
				OTRequestMode = OTRequestMode.View;
				OTRequest = input;
			}
		}

		/// <summary>
		/// Rebuilds both picker lists from the cache and puts "--" at index 0 of each, which the
		/// index - 1 mapping in the click handlers and in RefreshUIsByOTRequest relies on. Add mode
		/// shows an empty editable form offering Save As Draft and Submit. View mode copies the
		/// request into the UI, and any other mode changes nothing here.
		/// </summary>
		public override async Task Initialize()
		{
			await base.Initialize();
			JobTypes = mCacheService.JobTypes.Select(item => item.ObjectName).ToList();
			Reasons = mCacheService.Reasons.Select(item => item.ObjectName).ToList();
			JobTypes.Insert(0, "--");
			Reasons.Insert(0, "--");
			switch (OTRequestMode)
			{
				case OTRequestMode.Add:
				{
					Title             = "CREATE OT REQUEST";
					HasSaveAsDraft    = true;
					HasSubmit         = true;
					IsNew             = true;
					IsEditable        = true;
					HasTechnicianDropdown = true;
					break;
				}
				case OTRequestMode.View:
				{
					RefreshUIsByOTRequest();
					break;
				}
			}
		}

		/// <summary>
		/// Starts GetDataAsync without awaiting it, so technicians and working hours may arrive
		/// after this method returns.
		/// </summary>
		protected override void LoadData()
		{
			GetDataAsync();
		}

		/// <summary>
		/// Each command here is created on first access and then reused.
		/// </summary>
		private MvxCommand mStartDateTimeClickCommand;
		public MvxCommand StartDateTimeClickCommand =>
			mStartDateTimeClickCommand ?? (mStartDateTimeClickCommand = new MvxCommand(StartDateTimeClick));
		/// <summary>
		/// Opens the picker at the current start value. The callback stores the pick and then
		/// reloads working hours for the new range without awaiting that reload.
		/// </summary>
		private void StartDateTimeClick()
		{
			if (View != null)
			{
				View.ShowDateTimePicker(StartDateTime, (datetime) =>
				{
					StartDateTime = datetime;
					GetWorkingHours();
				});
			}
		}

		private MvxCommand mEndDateTimeClickCommand;
		public MvxCommand EndDateTimeClickCommand =>
			mEndDateTimeClickCommand ?? (mEndDateTimeClickCommand = new MvxCommand(EndDateTimeClick));
		/// <summary>
		/// Mirror of StartDateTimeClick for the end of the range.
		/// </summary>
		private void EndDateTimeClick()
		{
			if (View != null)
			{
				View.ShowDateTimePicker(EndDateTime, (datetime) =>
				{
					EndDateTime = datetime;
					GetWorkingHours();
				});
			}
		}

		/// <summary>
		/// On OS.Touch the first call to each picker handler only clears its flag and is otherwise
		/// ignored; every later call is handled. The three flags are separate, so each picker skips
		/// exactly one call.
		/// </summary>
		private bool isFirstJobTypeLoading = true;
		private MvxCommand<string> mJobTypeItemClickCommand;
		public MvxCommand<string> JobTypeItemClickCommand =>
			mJobTypeItemClickCommand ?? (mJobTypeItemClickCommand = new MvxCommand<string>(JobTypeItemClick));
		private void JobTypeItemClick(string item)
		{
			if (isFirstJobTypeLoading && mPlatformService.OS == OS.Touch)
			{
				isFirstJobTypeLoading = false;
				return;
			}
			// The placeholder clears the selection, which Validate then rejects as a missing job
			// type.
			if (item.Equals("--"))
			{
				SelectedJobType = null;
				return;
			}
			var i = JobTypes.IndexOf(item);
			// JobTypes has "--" inserted at index 0, so an index i in JobTypes maps to i - 1 in
			// mCacheService.JobTypes. For example the first real entry sits at index 1 and maps to
			// mCacheService.JobTypes[0].
			SelectedJobType = mCacheService.JobTypes[i - 1];
		}

		private bool isFirstOTTypeLoading = true;
		private MvxCommand<string> mOTTypeItemClickCommand;
		public MvxCommand<string> OTTypeItemClickCommand =>
			mOTTypeItemClickCommand ?? (mOTTypeItemClickCommand = new MvxCommand<string>(OTTypeItemClick));
		private void OTTypeItemClick(string item)
		{
			if (isFirstOTTypeLoading && mPlatformService.OS == OS.Touch)
			{
				isFirstOTTypeLoading = false;
				return;
			}
			// The index itself is the selection: "--" gives 0 and an unknown item gives -1, and
			// Validate rejects both.
			SelectedOTType = OTTypes.IndexOf(item);
		}

		private bool isFirstReasonLoading = true;
		private MvxCommand<string> mReasonItemClickCommand;
		public MvxCommand<string> ReasonItemClickCommand =>
			mReasonItemClickCommand ?? (mReasonItemClickCommand = new MvxCommand<string>(ReasonItemClick));
		private void ReasonItemClick(string item)
		{
			if (isFirstReasonLoading && mPlatformService.OS == OS.Touch)
			{
				isFirstReasonLoading = false;
				return;
			}
			// The placeholder clears the reason, which Validate then reports as required.
			if (item.Equals("--"))
			{
				SeletedReason = null;
				return;
			}
			var i = Reasons.IndexOf(item);
			// Reasons carries the same "--" offset as JobTypes, so index i maps to mCacheService.Reasons[i -
			// 1].
			SeletedReason = mCacheService.Reasons[i - 1];
		}

		MvxCommand mSaveAsDraftClickCommand;
		public MvxCommand SaveAsDraftClickCommand =>
			mSaveAsDraftClickCommand ?? (mSaveAsDraftClickCommand = new MvxCommand(SaveAsDraftClickAsync));
		/// <summary>
		/// Creates a new request with the "SaveAsDraft" action. Validate runs first, so the .Value
		/// and ObjectID reads below only run with a technician, both dates, a job type and a reason
		/// set. On a non-null reply the screen switches to View mode on the returned request, the
		/// same way SubmitAction does.
		/// </summary>
		private async void SaveAsDraftClickAsync()
		{
			if (!NetworkConnectivity.HasInternetAccess)
			{
				Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}
			if (!Validate())
			{
				return;
			}

			mPlatformService.ShowNetworkIndicator();
			mProgressService.ShowProgress();
			try
			{
				// Nothing is sent when no user data is stored or it deserializes to null; the
				// indicators are still hidden at the end.
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get<string>("KUserData", ""));
				if (userInfo != null)
				{
					// SelectedOTType - 1 turns the picker index into the server's code, so "R" at
					// index 3 is sent as 2. The chargeable flag is sent as 1 or 0.
					var ott = await mApiService.CreateOTRequest(SelectedJobType.ObjectID,
					                                           SelectedTechnician.TechnicianID,
					                                           SelectedOTType - 1,
					                                           StartDateTime.Value,
					                                           EndDateTime.Value,
					                                           SeletedReason.ObjectID,
					                                           "SaveAsDraft",
					                                           Remarks ?? "",
					                                           IsChargeableToCustomer == true ? 1 : 0);
					if (ott != null)
					{
						Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Save OT Request successfully", 1500);
						// Other subscribers receive the returned request with a Refresh type.
						// HasProgress is false on every publish in this class except the one after
						// a delete.
						Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<OTRequest>(this, UpdateType.Refresh, ott)
						                                                 {
							                                                 HasProgress = false
						                                                 });
						OTRequestMode = OTRequestMode.View;
						OTRequest = ott;
						// The reply carries OTType as a number string. It is rewritten to the
						// matching picker text before RefreshUIsByOTRequest looks it up with
						// OTTypes.IndexOf: "3" becomes OTTypes[4], "OT", giving selection index 4.
						// A non-numeric value is left as it is and looked up directly.
						int key;
						if (int.TryParse(ott.OTType, out key))
						{
							ott.OTType = OTTypes[key + 1];
						}

						RefreshUIsByOTRequest();
						// Reloads technicians and working hours with false, so no second indicator
						// is shown while this method's own is up.
						await GetDataAsync(false);
					}
				}
			}
			catch (SessionExpiredException)
			{
				HandleSessionExpiredAsync();
			}
			mPlatformService.HideNetworkIndicator();
			mProgressService.HideProgress();
		}

		MvxCommand mSubmitClickCommand;
		public MvxCommand SubmitClickCommand =>
			mSubmitClickCommand ?? (mSubmitClickCommand = new MvxCommand(SubmitClickAsync));
		/// <summary>
		/// A new request is created directly with the "SubmitForApproval" action. An existing one
		/// is first updated and then sent the action, and the update call finishes before the
		/// action is sent. Both inner calls get false, so only this method's indicator is shown and
		/// hidden, and the update produces no "Updated!" toast and publishes nothing.
		/// </summary>
		private async void SubmitClickAsync()
		{
			if (!NetworkConnectivity.HasInternetAccess)
			{
				Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}
			if (!Validate())
			{
				return;
			}

			mPlatformService.ShowNetworkIndicator();
			mProgressService.ShowProgress();
			try
			{
				if (IsNew)
				{
					var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get<string>("KUserData", ""));
					if (userInfo != null)
					{
						var ott = await mApiService.CreateOTRequest(SelectedJobType.ObjectID,
						                                           SelectedTechnician.TechnicianID,
						                                           SelectedOTType - 1,
						                                           StartDateTime ?? DateTime.Now,
						                                           EndDateTime ?? DateTime.Now.AddHours(1),
						                                           SeletedReason.ObjectID,
						                                           "SubmitForApproval",
						                                           Remarks ?? "",
						                                           IsChargeableToCustomer == true ? 1 : 0);
						if (ott != null)
						{
							Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Save OT Request successfully", 1500);
							Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<OTRequest>(this, UpdateType.Refresh, ott)
							                                                 {
								                                                 HasProgress = false
							                                                 });
							OTRequestMode = OTRequestMode.View;
							OTRequest = ott;
							// Same numeric-to-text OT type conversion as in SaveAsDraftClickAsync.
							int key;
							if (int.TryParse(ott.OTType, out key))
							{
								ott.OTType = OTTypes[key + 1];
							}

							RefreshUIsByOTRequest();
							await GetDataAsync(false);
						}
					}
				}
				else
				{
					await SaveClickAsync(false);
					await SubmitAction("SubmitForApproval", false);
				}
			}
			catch (SessionExpiredException)
			{
				HandleSessionExpiredAsync();
			}
			mPlatformService.HideNetworkIndicator();
			mProgressService.HideProgress();
		}

		MvxCommand mApproveClickCommand;
		public MvxCommand ApproveClickCommand =>
			mApproveClickCommand ?? (mApproveClickCommand = new MvxCommand(ApproveClickAsync));
		/// <summary>
		/// Approve, Reject, Query and Cancel each send their action code through SubmitAction, with
		/// its default progress display, without awaiting the returned task.
		/// </summary>
		private void ApproveClickAsync()
		{
			SubmitAction("Approve");
		}

		MvxCommand mRejectClickCommand;
		public MvxCommand RejectClickCommand =>
			mRejectClickCommand ?? (mRejectClickCommand = new MvxCommand(RejectClick));
		private void RejectClick()
		{
			SubmitAction("Reject");
		}

		MvxCommand mQueryClickCommand;
		public MvxCommand QueryClickCommand =>
			mQueryClickCommand ?? (mQueryClickCommand = new MvxCommand(QueryClick));
		private void QueryClick()
		{
			SubmitAction("Query");
		}

		MvxCommand mCancelClickCommand;
		public MvxCommand CancelClickCommand =>
			mCancelClickCommand ?? (mCancelClickCommand = new MvxCommand(CancelClick));
		private void CancelClick()
		{
			SubmitAction("Cancel");
		}

		MvxCommand mSaveClickCommand;
		public MvxCommand SaveClickCommand =>
			mSaveClickCommand ?? (mSaveClickCommand = new MvxCommand(SaveClick));
		private async void SaveClick()
		{
			await SaveClickAsync();
		}

		/// <summary>
		/// Sends the current form fields as an update to the loaded request, after the same
		/// connectivity and Validate checks as the create paths. With hasProgress false the
		/// indicators are left to the caller, and a successful reply gives no toast and no message.
		/// Unlike the create paths, it neither replaces OTRequest nor rebuilds the UI from the
		/// reply.
		/// </summary>
		private async Task SaveClickAsync(bool hasProgress = true)
		{
			if (!NetworkConnectivity.HasInternetAccess)
			{
				Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}
			if (!Validate())
			{
				return;
			}

			if (hasProgress)
			{
				mPlatformService.ShowNetworkIndicator();
				mProgressService.ShowProgress();
			}
			try
			{
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get<string>("KUserData", ""));
				if (userInfo != null)
				{
					var ott = await mApiService.UpdateOTRequest(OTRequest.ObjectID,
					                                           SelectedJobType.ObjectID,
					                                           SelectedTechnician.TechnicianID,
					                                           SelectedOTType - 1,
					                                           StartDateTime.Value,
					                                           EndDateTime.Value,
					                                           SeletedReason.ObjectID,
					                                           Remarks ?? "",
					                                           IsChargeableToCustomer == true ? 1 : 0);
					if (ott != null && hasProgress)
					{
						Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Updated!", 1500);
						Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<OTRequest>(this, UpdateType.Refresh, ott)
						                                                               {
							                                                               HasProgress = false
						                                                               });
					}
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

		MvxCommand mChargeableToCustomerClickCommand;
		public MvxCommand ChargeableToCustomerClickCommand =>
			mChargeableToCustomerClickCommand ?? (mChargeableToCustomerClickCommand = new MvxCommand(ChargeableToCustomerClick));
		private void ChargeableToCustomerClick()
		{
			IsChargeableToCustomer = !IsChargeableToCustomer;
		}

		MvxCommand mDeleteClickCommand;
		public MvxCommand DeleteClickCommand =>
			mDeleteClickCommand ?? (mDeleteClickCommand = new MvxCommand(DeleteClick));
		/// <summary>
		/// Deletes the loaded request without running Validate. Only a response with Status 1
		/// counts as success: it publishes a Refresh message carrying no request and HasProgress
		/// true, shows a toast and closes this screen. Any other response leaves the screen open
		/// without a toast.
		/// </summary>
		private async void DeleteClick()
		{
			if (!NetworkConnectivity.HasInternetAccess)
			{
				Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}

			mPlatformService.ShowNetworkIndicator();
			mProgressService.ShowProgress();
			try
			{
				var baseRespose = await mApiService.DeleteOTRequest(OTRequest.ObjectID);
				if (baseRespose != null && baseRespose.Status == 1)
				{
					Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<OTRequest>(this, UpdateType.Refresh)
					                                                               {
						                                                               HasProgress = true
					                                                               });
					Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Deleted!", 1500);
					await mNavigationService.Close(this);
				}
			}
			catch (SessionExpiredException)
			{
				HandleSessionExpiredAsync();
			}
			mPlatformService.HideNetworkIndicator();
			mProgressService.HideProgress();
		}

		/// <summary>
		/// Loads what the form needs beyond the request itself. The technician list is reloaded
		/// only for users holding the WORKSUPERVISOR or WORKMANAGERPRIVATE role. It is cleared
		/// before the fetch so repeated calls do not duplicate entries, and it stays empty when the
		/// reply is null or empty. For other users the list is left as it was.
		/// </summary>
		private async Task GetDataAsync(bool hasProgress = true)
		{
			if (!NetworkConnectivity.HasInternetAccess)
			{
				Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}

			if (hasProgress)
			{
				mPlatformService.ShowNetworkIndicator();
				mProgressService.ShowProgress();
			}
			try
			{
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get<string>("KUserData", ""));
				if (userInfo != null)
				{
					if (userInfo.UserRoles != null && userInfo.UserRoles.Count > 0 && (userInfo.UserRoles.Any((item) => item.RoleCode.Equals("WORKSUPERVISOR")) || userInfo.UserRoles.Any((item) => item.RoleCode.Equals("WORKMANAGERPRIVATE"))))
					{
						Technicians.Clear();
						var ts = await mApiService.GetTechnicians();
						if (ts != null && ts.Count > 0)
						{
							Technicians.AddRange(ts);
						}
					}

					// Shows the request's technician through the backing field so that the
					// setter's own hours fetch does not run; GetWorkingHours below loads the hours
					// instead.
					if (OTRequest != null && OTRequest.Technician != null)
					{
						mSelectedTechnician = OTRequest.Technician;
						RaisePropertyChanged(() => SelectedTechnician);
					}

					await GetWorkingHours();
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

		/// <summary>
		/// Fills the four hour fields for the selected technician and the current date range,
		/// passing StartDateTime and EndDateTime even when null. A null hour value shows as "0"
		/// through GetValueOrDefault. With no technician or a null reply, every field including
		/// EmployeeFullName falls back to "--".
		/// </summary>
		private async Task GetWorkingHours()
		{
			if (SelectedTechnician != null)
			{
				var oTHours = await mApiService.GetActualOTHours(SelectedTechnician.TechnicianID,
				                                                StartDateTime,
				                                                EndDateTime);
				if (oTHours != null)
				{
					OTHours                   = oTHours.CurrentOTHours.GetValueOrDefault().ToString() ?? "";
					BreakTime                 = oTHours.BreakTime.GetValueOrDefault().ToString() ?? "";
					ActualOTHours             = oTHours.ActualOTHours.GetValueOrDefault().ToString() ?? "";
					TotalWorkingHoursThisMonth = oTHours.TotalOTHours.GetValueOrDefault().ToString() ?? "";
					EmployeeFullName          = SelectedTechnician.TechnicianName;
					return;
				}
			}

			OTHours            = "--";
			BreakTime          = "--";
			ActualOTHours      = "--";
			TotalWorkingHoursThisMonth = "--";
			EmployeeFullName   = "--";
		}

		/// <summary>
		/// Copies OTRequest into the bindable properties and decides which actions the screen
		/// offers. All workflow buttons are reset first so that flags from an earlier state do not
		/// survive a refresh. Save As Draft is never turned on here; only Add mode sets it.
		/// </summary>
		private void RefreshUIsByOTRequest()
		{
			if (OTRequest == null)
			{
				return;
			}
			HasSaveAsDraft = false;
			HasSubmit      = false;
			HasApprove     = false;
			HasQuery       = false;
			HasReject      = false;
			HasCancel      = false;

			Title = "OT REQUEST";
			var isDraft = false;
			HasDelete = OTRequest.IsDeletable.GetValueOrDefault();
			if (OTRequest.CurrentActivity != null && OTRequest.CurrentActivity.WorkflowActions != null)
			{
				isDraft = OTRequest.CurrentActivity.CurrentActivityCode == "Draft";
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get<string>("KUserData", ""));
				if (userInfo != null)
				{
					// Workflow buttons appear only when the user is not solely a technician. Roles
					// [WORKTECHNICIAN] show none, while [WORKTECHNICIAN, WORKSUPERVISOR] or a
					// single other role show each action the current activity lists. Action codes
					// outside the five cases are ignored.
					if (userInfo.UserRoles.Count != 1 || !userInfo.UserRoles.Any((item) => item.RoleCode.Equals("WORKTECHNICIAN")))
					{
						foreach (var item in OTRequest.CurrentActivity.WorkflowActions)
						{
							switch (item.ActionCode)
							{
								case "Approve":
									HasApprove = true;
									break;

								case "Query":
									HasQuery = true;
									break;

								case "Reject":
									HasReject = true;
									break;

								case "SubmitForApproval":
									HasSubmit = true;
									break;

								case "Cancel":
									HasCancel = true;
									break;
							}
						}
					}
				}
			}

			IsNew                 = false;
			// The form is editable while the request is a draft or can still be submitted, and
			// Save and the technician picker follow that. HasSubmit is only true here when the
			// role check above passed.
			IsEditable            = isDraft || HasSubmit;
			HasSave               = IsEditable;
			HasTechnicianDropdown = IsEditable;
			StartDateTime         = OTRequest.StartDateTime;
			EndDateTime           = OTRequest.EndDateTime;
			// Any stored value other than "No" counts as chargeable, and null is read as "No".
			IsChargeableToCustomer = !(OTRequest.IsChargeableToCustomer ?? "No").Equals("No");
			// Expects OTType as picker text, which is why callers convert the numeric code first.
			// Text not found in OTTypes gives -1, which shows "--".
			SelectedOTType        = OTTypes.IndexOf(OTRequest.OTType);
			OTRequestNumber       = OTRequest.ObjectNumber;
			CurrentStatus         = OTRequest.CurrentActivityName;
			CreatedByText         = $"{OTRequest.CreatedUser ?? "--"} on {(OTRequest.CreatedDateTime.HasValue ? DateHelper.ToDateTimeString(OTRequest.CreatedDateTime) : "--")}";
			ModifiedByText        = $"{OTRequest.ModifiedUser ?? "--"} on {(OTRequest.ModifiedDateTime.HasValue ? DateHelper.ToDateTimeString(OTRequest.ModifiedDateTime) : "--")}";
			Remarks               = OTRequest.Remarks;
			AssignedUsers         = OTRequest.AssignedUsersString;
			// Without a technician the hour fields are reset to "--". With one, they keep their
			// values until GetWorkingHours fills them.
			if (OTRequest.Technician != null)
			{
				EmployeeFullName = OTRequest.Technician.TechnicianName;
				mSelectedTechnician = OTRequest.Technician;
				RaisePropertyChanged(() => SelectedTechnician);
			}
			else
			{
				OTHours            = "--";
				BreakTime          = "--";
				ActualOTHours      = "--";
				TotalWorkingHoursThisMonth = "--";
				EmployeeFullName   = "--";
			}

			// An empty reason cache, a null ReasonForOT or a name missing from the list all leave
			// no reason selected.
			if (mCacheService.Reasons.Count > 0)
			{
				if (OTRequest.ReasonForOT != null)
				{
					// Index 0 is "--" and -1 means the name was not found; both leave the reason
					// unselected. An index of 1 or more maps to mCacheService.Reasons[index - 1].
					var index = Reasons.IndexOf(OTRequest.ReasonForOT.ObjectName);
					if (index >= 1)
					{
						SeletedReason = mCacheService.Reasons[index - 1];
					}
					else
					{
						SeletedReason = null;
					}
				}
				else
				{
					SeletedReason = null;
				}
			}
			else
			{
				SeletedReason = null;
			}

			if (mCacheService.JobTypes.Count > 0)
			{
				if (OTRequest.OTJobType != null)
				{
					// Same mapping as for the reason: an index of 1 or more maps to
					// mCacheService.JobTypes[index - 1], and anything else leaves no job type
					// selected.
					int index = JobTypes.IndexOf(OTRequest.OTJobType.ObjectName);
					if (index >= 1)
					{
						SelectedJobType = mCacheService.JobTypes[index - 1];
					}
					else
					{
						SelectedJobType = null;
					}
				}
				else
				{
					SelectedJobType = null;
				}
			}
			else
			{
				SelectedJobType = null;
			}
		}

		/// <summary>
		/// Sends one workflow action code for the loaded request. On a non-null reply it takes that
		/// reply as the new OTRequest and rebuilds the screen from it. It does nothing when there
		/// is no request or the code is null or empty, and the toast reads "Submitted!" for every
		/// action code.
		/// </summary>
		private async Task SubmitAction(string action, bool hasProgress = true)
		{
			if (OTRequest == null || string.IsNullOrEmpty(action))
			{
				return;
			}

			if (!NetworkConnectivity.HasInternetAccess)
			{
				Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}
			if (hasProgress)
			{
				mPlatformService.ShowNetworkIndicator();
				mProgressService.ShowProgress();
			}
			try
			{
				var ott = await mApiService.SubmitOTRequestAction(OTRequest.ObjectID, action);
				if (ott != null)
				{
					Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Submitted!", 1500);
					Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<OTRequest>(this, UpdateType.Refresh, ott)
					                                                 {
						                                                 HasProgress = false
					                                                 });
					OTRequestMode = OTRequestMode.View;
					OTRequest     = ott;
					int key;
					// Same numeric-to-text OT type conversion as the create paths, needed before
					// RefreshUIsByOTRequest.
					if (int.TryParse(ott.OTType, out key))
					{
						ott.OTType = OTTypes[key + 1];
					}

					RefreshUIsByOTRequest();
					await GetDataAsync(false);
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

		/// <summary>
		/// Runs from the SelectedTechnician setter, so each technician pick reloads the hour fields
		/// behind the progress indicator. Being async void, it lets the setter return before the
		/// hours arrive.
		/// </summary>
		private async void GetTechnicianInfo()
		{
			if (!NetworkConnectivity.HasInternetAccess)
			{
				Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}


			mPlatformService.ShowNetworkIndicator();
			mProgressService.ShowProgress();
			try
			{
				await GetWorkingHours();
			}
			catch (SessionExpiredException)
			{
				HandleSessionExpiredAsync();
			}
			mPlatformService.HideNetworkIndicator();
			mProgressService.HideProgress();
		}

		/// <summary>
		/// Checks the fields in a fixed order and shows a toast for the first failure only, then
		/// returns false. Start must be strictly later than the current time and End strictly later
		/// than Start, so equal times fail: Start 10:00 with End 10:00 shows the End Date message.
		/// An OT type index of 0 ("--") or -1 also fails.
		/// </summary>
		bool Validate()
		{
			if (SelectedTechnician == null)
			{
				mMessageboxService.ShowToast("Technician is required", 1500);
				return false;
			}

			if (StartDateTime == null)
			{
				mMessageboxService.ShowToast("Start Date is required", 1500);
				return false;
			}

			if (EndDateTime == null)
			{
				mMessageboxService.ShowToast("End Date is required", 1500);
				return false;
			}

			// The comparison uses DateTime.Now at the moment of validation, so a start time that
			// passed when picked can fail if the form is saved later.
			if (StartDateTime.Value.CompareTo(DateTime.Now) <= 0)
			{
				mMessageboxService.ShowToast("Start Date must be in the future", 1500);
				return false;
			}

			if (StartDateTime.Value.CompareTo(EndDateTime.Value) >= 0)
			{
				mMessageboxService.ShowToast("End Date must be later than Start Date", 1500);
				return false;
			}

			if (SelectedJobType == null)
			{
				mMessageboxService.ShowToast("Job Type is required", 1500);
				return false;
			}

			if (SelectedOTType <= 0)
			{
				mMessageboxService.ShowToast("OT Type is required", 1500);
				return false;
			}

			if (SeletedReason == null)
			{
				mMessageboxService.ShowToast("Reason For OT is required", 1500);
				return false;
			}

			return true;
		}
	}
}
