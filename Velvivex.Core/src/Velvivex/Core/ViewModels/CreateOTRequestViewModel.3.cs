/*
 * Backs the screen that creates, edits and acts on an overtime request. Prepare and Initialize
 * pick Add or View mode, LoadData fetches technicians and working-hour figures, and the bound
 * commands send create, update, workflow-action and delete calls through mApiService. After a
 * successful create or workflow action, the returned OTRequest replaces the current one and its
 * numeric OTType is mapped to display text. RefreshUIsByOTRequest then rebuilds the button flags
 * and fields, and GetDataAsync reloads without a second progress indicator. In JobTypes, Reasons
 * and OTTypes, index 0 is the "--" placeholder, so a list index minus one points into the backing
 * list or gives the value sent to the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Newtonsoft.Json;

using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Navigation;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

using Plugin.Connectivity;
using Plugin.Settings;

using velvivex.core.Models;
using velvivex.core.Exceptions;
using velvivex.core.Messengers;
using velvivex.core.Services;
using velvivex.core.Helpers;

namespace velvivex.core.ViewModels
{
	/// <summary>
	/// Each public property stores its value and then raises its change notification. Several
	/// setters also update a derived display property or start a fetch.
	/// </summary>
	public class CreateOTRequestViewModel : BaseViewModel<OTRequest>
	{
		#region constructors
		public CreateOTRequestViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, 
			IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) 
			: base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
			// JobTypes and Reasons start empty. Initialize fills them from us.JobTypes and
			// us.Reasons, each with "--" put at index 0.
			mJobTypes = new List<string>();
			mReasons = new List<string>();
			// Index 0 is the placeholder. For a real type the server value is the index minus one,
			// so "PH" is sent as 0 and "OT" as 3. Going back, a server value of 2 maps to
			// OTTypes[3], which is "R".
			mOTTypes = new List<string>() { "--", "PH", "O", "R", "OT" };
			mTechnicians = new MvxObservableCollection<Technician>();
			#region init properties
			mSearchedTechnicians = new List<Technician>();
			// These "--" texts fill the header fields until RefreshUIsByOTRequest replaces them
			// from a loaded request.
			mCreatedByText = "--";
			mModifiedByText = "--";
			mAssignedUsers = "--";
			// On Android the first call of each of the three item-click handlers only clears its
			// flag and is dropped; every later call is handled.
			isFirstJobTypeLoading = true;
			isFirstOTTypeLoading = true;
			isFirstReasonLoading = true;
			#endregion
		}
		#endregion

		#region properties
		/// <summary>
		/// Set from outside; the date-time commands do nothing while it is null.
		/// </summary>
		public ICreateOTRequestView View { get; set; }

		/// <summary>
		/// Set by Prepare in View mode. It is replaced by the server result after each successful
		/// create or workflow action; SaveClickAsync leaves it unchanged.
		/// </summary>
		public OTRequest OTRequest { get; set; }

		private OTRequestMode mOTRequestMode;
		public OTRequestMode OTRequestMode
		{
			get { return mOTRequestMode; }
			set
			{
				mOTRequestMode = value;
				RaisePropertyChanged(() => OTRequestMode);
			}
		}

		private bool mIsNew;
		public bool IsNew
		{
			get { return mIsNew; }
			set
			{
				mIsNew = value;
				RaisePropertyChanged(() => IsNew);
			}
		}

		private string mTitle;
		public string Title
		{
			get { return mTitle; }
			set
			{
				mTitle = value;
				RaisePropertyChanged(() => Title);
			}
		}
		private string mEmployeeFullName;
		public string EmployeeFullName
		{
			get { return mEmployeeFullName; }
			set
			{
				mEmployeeFullName = value;
				RaisePropertyChanged(() => EmployeeFullName);
			}
		}

		private string mOTHours;
		public string OTHours
		{
			get { return mOTHours; }
			set
			{
				mOTHours = value;
				RaisePropertyChanged(() => OTHours);
			}
		}

		private string mBreakTime;
		public string BreakTime
		{
			get { return mBreakTime; }
			set
			{
				mBreakTime = value;
				RaisePropertyChanged(() => BreakTime);
			}
		}

		private string mActualOTHours;
		public string ActualOTHours
		{
			get { return mActualOTHours; }
			set
			{
				mActualOTHours = value;
				RaisePropertyChanged(() => ActualOTHours);
			}
		}

		private string mTotalWorkingHoursThisMonth;
		public string TotalWorkingHoursThisMonth
		{
			get { return mTotalWorkingHoursThisMonth; }
			set
			{
				mTotalWorkingHoursThisMonth = value;
				RaisePropertyChanged(() => TotalWorkingHoursThisMonth);
			}
		}

		private DateTime? mStartDateTime;
		public DateTime? StartDateTime
		{
			get { return mStartDateTime; }
			set
			{
				mStartDateTime = value;
				// Keeps the text in step: null gives an empty string, otherwise the DateHelper
				// format. The text is set before StartDateTime raises its own notification.
				StartDateTimeText = mStartDateTime.HasValue ? DateHelper.ToDateTimeString(mStartDateTime) : string.Empty;
				RaisePropertyChanged(() => StartDateTime);
			}
		}

		private string mStartDateTimeText;
		public string StartDateTimeText
		{
			get { return mStartDateTimeText; }
			set
			{
				mStartDateTimeText = value;
				RaisePropertyChanged(() => StartDateTimeText);
			}
		}

		private DateTime? mEndDateTime;
		public DateTime? EndDateTime
		{
			get { return mEndDateTime; }
			set
			{
				mEndDateTime = value;
				EndDateTimeText = mEndDateTime.HasValue ? DateHelper.ToDateTimeString(mEndDateTime) : string.Empty;
				RaisePropertyChanged(() => EndDateTime);
			}
		}

		private string mEndDateTimeText;
		public string EndDateTimeText
		{
			get { return mEndDateTimeText; }
			set
			{
				mEndDateTimeText = value;
				RaisePropertyChanged(() => EndDateTimeText);
			}
		}

		private List<string> mJobTypes;
		public List<string> JobTypes
		{
			get { return mJobTypes; }
			set
			{
				mJobTypes = value;
				RaisePropertyChanged(() => JobTypes);
			}
		}

		/// <summary>
		/// Holds an entry from us.JobTypes, not a string. JobTypeItemClick and
		/// RefreshUIsByOTRequest find it by taking the JobTypes index minus one.
		/// </summary>
		private Code mSelectedJobType;
		public Code SelectedJobType
		{
			get { return mSelectedJobType; }
			set
			{
				mSelectedJobType = value;
				RaisePropertyChanged(() => SelectedJobType);
			}
		}

		private List<string> mReasons;
		public List<string> Reasons
		{
			get { return mReasons; }
			set
			{
				mReasons = value;
				RaisePropertyChanged(() => Reasons);
			}
		}

		private Code mSeletedReason;
		/// <summary>
		/// Holds an entry from us.Reasons, chosen by the same index shift as SelectedJobType, and
		/// is sent to the server by its ObjectID.
		/// </summary>
		public Code SeletedReason
		{
			get { return mSeletedReason; }
			set
			{
				mSeletedReason = value;
				RaisePropertyChanged(() => SeletedReason);
			}
		}

		private string mRemarks;
		public string Remarks
		{
			get { return mRemarks; }
			set
			{
				mRemarks = value;
				RaisePropertyChanged(() => Remarks);
			}
		}

		private List<string> mOTTypes;
		public List<string> OTTypes
		{
			get { return mOTTypes; }
			set
			{
				mOTTypes = value;
				RaisePropertyChanged(() => OTTypes);
			}
		}

		private int mSelectedOTType;
		/// <summary>
		/// Index into OTTypes, where 0 is "--" and -1 means a value was not found. Validate accepts
		/// only values above 0, and the API calls send SelectedOTType - 1.
		/// </summary>
		public int SelectedOTType
		{
			get { return mSelectedOTType; }
			set
			{
				mSelectedOTType = value;
				RaisePropertyChanged(() => SelectedOTType);
				// Negative indices and indices at or beyond the end of OTTypes show "--". The index is stored before
				// this check, so SelectedOTType can hold a value with no matching entry.
				if (value < 0 || value >= OTTypes.Count)
				{
					SelectedOTTypeText = "--";
					return;
				}

				SelectedOTTypeText = OTTypes[value];
			}
		}

		private string mSelectedOTTypeText;
		public string SelectedOTTypeText
		{
			get { return mSelectedOTTypeText; }
			set
			{
				mSelectedOTTypeText = value;
				RaisePropertyChanged(() => SelectedOTTypeText);
			}
		}

		private bool mIsChargeableToCustomer;
		public bool IsChargeableToCustomer
		{
			get { return mIsChargeableToCustomer; }
			set
			{
				mIsChargeableToCustomer = value;
				RaisePropertyChanged(() => IsChargeableToCustomer);
			}
		}

		private bool mHasSaveAsDraft;
		public bool HasSaveAsDraft
		{
			get { return mHasSaveAsDraft; }
			set
			{
				mHasSaveAsDraft = value;
				RaisePropertyChanged(() => HasSaveAsDraft);
			}
		}

		private bool mHasApprove;
		public bool HasApprove
		{
			get { return mHasApprove; }
			set
			{
				mHasApprove = value;
				RaisePropertyChanged(() => HasApprove);
			}
		}

		private bool mHasQuery;
		public bool HasQuery
		{
			get { return mHasQuery; }
			set
			{
				mHasQuery = value;
				RaisePropertyChanged(() => HasQuery);
			}
		}

		private bool mHasReject;
		public bool HasReject
		{
			get { return mHasReject; }
			set
			{
				mHasReject = value;
				RaisePropertyChanged(() => HasReject);
			}
		}

		private bool mHasSubmit;
		public bool HasSubmit
		{
			get { return mHasSubmit; }
			set
			{
				mHasSubmit = value;
				RaisePropertyChanged(() => HasSubmit);
			}
		}

		private bool mHasCancel;
		public bool HasCancel
		{
			get { return mHasCancel; }
			set
			{
				mHasCancel = value;
				RaisePropertyChanged(() => HasCancel);
			}
		}

		private MvxObservableCollection<Technician> mTechnicians;
		public MvxObservableCollection<Technician> Technicians
		{
			get { return mTechnicians; }
			set
			{
				mTechnicians = value;
				RaisePropertyChanged(() => Technicians);
			}
		}

		private List<Technician> mSearchedTechnicians;
		public List<Technician> SearchedTechnicians
		{
			get { return mSearchedTechnicians; }
			set
			{
				mSearchedTechnicians = value;
				RaisePropertyChanged(() => SearchedTechnicians);
			}
		}

		private string mTechnicianHint;
		/// <summary>
		/// Matching ignores case: the hint is trimmed and lower-cased, and a technician matches
		/// when its ObjectNumber or TechnicianName contains it, with null fields read as empty. For
		/// a hint " Ab " the search text is "ab". A null or empty hint yields a copy of all
		/// Technicians. TechnicianHint raises no notification of its own; SearchedTechnicians
		/// raises one when assigned.
		/// </summary>
		public string TechnicianHint
		{
			get { return mTechnicianHint; }
			set
			{
				mTechnicianHint = value;
				if (!string.IsNullOrEmpty(mTechnicianHint))
				{
					if (mTechnicianHint == null) mTechnicianHint = "";
					var searchText = mTechnicianHint.Trim().ToLower();
					var items = Technicians.Where(item => (item.ObjectNumber ?? "").ToLower().Contains(searchText) ||
						(item.TechnicianName ?? "").ToLower().Contains(searchText));
					SearchedTechnicians = items.ToList();
				}
				else
				{
					SearchedTechnicians = new List<Technician>(Technicians);
				}
			}
		}

		private Technician mSelectedTechnician;
		/// <summary>
		/// Assigning through this setter starts GetTechnicianInfo, which shows progress and reloads
		/// the hours. GetDataAsync and RefreshUIsByOTRequest write mSelectedTechnician directly, so
		/// loading a request does not start that fetch.
		/// </summary>
		public Technician SelectedTechnician
		{
			get { return mSelectedTechnician; }
			set
			{
				mSelectedTechnician = value;
				RaisePropertyChanged(() => SelectedTechnician);
				GetTechnicianInfo();
			}
		}

		private bool mHasTechnicianDropdown;
		public bool HasTechnicianDropdown
		{
			get { return mHasTechnicianDropdown; }
			set
			{
				mHasTechnicianDropdown = value;
				RaisePropertyChanged(() => HasTechnicianDropdown);
			}
		}

		private bool mHasSave;
		public bool HasSave
		{
			get { return mHasSave; }
			set
			{
				mHasSave = value;
				RaisePropertyChanged(() => HasSave);
			}
		}

		private bool mIsEditable;
		/// <summary>
		/// Set to true in Add mode. In View mode RefreshUIsByOTRequest sets it, and HasSave and
		/// HasTechnicianDropdown copy it.
		/// </summary>
		public bool IsEditable
		{
			get { return mIsEditable; }
			set
			{
				mIsEditable = value;
				RaisePropertyChanged(() => IsEditable);
			}
		}

		private string mOTRequestNumber;
		public string OTRequestNumber
		{
			get { return mOTRequestNumber; }
			set
			{
				mOTRequestNumber = value;
				RaisePropertyChanged(() => OTRequestNumber);
			}
		}

		private string mCurrentStatus;
		public string CurrentStatus
		{
			get { return mCurrentStatus; }
			set
			{
				mCurrentStatus = value;
				RaisePropertyChanged(() => CurrentStatus);
			}
		}

		private string mCreatedByText;
		public string CreatedByText
		{
			get { return mCreatedByText; }
			set
			{
				mCreatedByText = value;
				RaisePropertyChanged(() => CreatedByText);
			}
		}

		private string mModifiedByText;
		public string ModifiedByText
		{
			get { return mModifiedByText; }
			set
			{
				mModifiedByText = value;
				RaisePropertyChanged(() => ModifiedByText);
			}
		}

		private string mAssignedUsers;
		public string AssignedUsers
		{
			get { return mAssignedUsers; }
			set
			{
				mAssignedUsers = value;
				RaisePropertyChanged(() => AssignedUsers);
			}
		}

		private bool mHasDelete;
		public bool HasDelete
		{
			get { return mHasDelete; }
			set
			{
				mHasDelete = value;
				RaisePropertyChanged(() => HasDelete);
			}
		}
		#endregion

		/// <summary>
		/// A non-null input switches to View mode and keeps the request. A null input leaves
		/// OTRequestMode and OTRequest as they were, so Initialize runs whichever branch that mode
		/// matches.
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
		/// Runs after Prepare, so OTRequestMode is already decided here.
		/// </summary>
		public async override Task Initialize()
		{
			await base.Initialize();

			// The name lists are rebuilt with "--" in front. For us.JobTypes names ["A", "B"],
			// JobTypes becomes ["--", "A", "B"], and the item at index i matches us.JobTypes[i -
			// 1].
			JobTypes = us.JobTypes.Select(item => item.ObjectName).ToList();
			Reasons = us.Reasons.Select(item => item.ObjectName).ToList();
			JobTypes.Insert(0, "--");
			Reasons.Insert(0, "--");

			switch (OTRequestMode)
			{
				case OTRequestMode.Add:
				Title = "CREATE OT REQUEST";
				HasSaveAsDraft = true;
				HasSubmit = true;
				IsNew = true;
				IsEditable = true;
				HasTechnicianDropdown = true;
				break;

				case OTRequestMode.View:
				// In View mode all fields and button flags come from the prepared OTRequest.
				RefreshUIsByOTRequest();
				break;
			}
		}

		protected override void LoadData()
		{
			// Not awaited. GetDataAsync opens its own progress and catches session expiry itself.
			GetDataAsync(true);
		}

		#region commands
		private MvxCommand mStartDateTimeClickCommand;
		public MvxCommand StartDateTimeClickCommand
		{
			get { return mStartDateTimeClickCommand ?? (mStartDateTimeClickCommand = new MvxCommand(StartDateTimeClick)); }
		}

		void StartDateTimeClick()
		{
			if (View != null)
			{
				// The picker opens at the current value. After a pick, the hours are reloaded
				// because GetWorkingHours sends the start and end to the server; that task is not
				// awaited.
				View.ShowDateTimePicker(StartDateTime, datetime =>
				{
					StartDateTime = datetime;
					GetWorkingHours();
				});
			}
		}

		private MvxCommand mEndDateTimeClickCommand;
		public MvxCommand EndDateTimeClickCommand
		{
			get { return mEndDateTimeClickCommand ?? (mEndDateTimeClickCommand = new MvxCommand(EndDateTimeClick)); }
		}

		void EndDateTimeClick()
		{
			if (View != null)
			{
				View.ShowDateTimePicker(EndDateTime, datetime =>
				{
					EndDateTime = datetime;
					GetWorkingHours();
				});
			}
		}

		private MvxCommand<string> mJobTypeItemClickCommand;
		public MvxCommand<string> JobTypeItemClickCommand
		{
			get { return mJobTypeItemClickCommand ?? (mJobTypeItemClickCommand = new MvxCommand<string>(JobTypeItemClick)); }
		}

		private bool isFirstJobTypeLoading;
		void JobTypeItemClick(string item)
		{
			if (isFirstJobTypeLoading && mPlatformService.OS == OSType.Android)
			{
				isFirstJobTypeLoading = false;
				return;
			}

			// The placeholder clears the selection, which Validate then rejects.
			if (item.Equals("--"))
			{
				SelectedJobType = null;
				return;
			}

			// JobTypes has "--" at index 0, so index - 1 points into us.JobTypes; for "B" at index
			// 2 this picks us.JobTypes[1].
			var index = JobTypes.IndexOf(item);
			SelectedJobType = us.JobTypes[index - 1];
		}

		private MvxCommand<string> mOTTypeItemClickCommand;
		public MvxCommand<string> OTTypeItemClickCommand
		{
			get { return mOTTypeItemClickCommand ?? (mOTTypeItemClickCommand = new MvxCommand<string>(OTTypeItemClick)); }
		}

		private bool isFirstOTTypeLoading;
		void OTTypeItemClick(string item)
		{
			if (isFirstOTTypeLoading && mPlatformService.OS == OSType.Android)
			{
				isFirstOTTypeLoading = false;
				return;
			}

			// An item not in OTTypes gives -1, which the setter shows as "--".
			SelectedOTType = OTTypes.IndexOf(item);
		}

		private MvxCommand<string> mReasonItemClickCommand;
		public MvxCommand<string> ReasonItemClickCommand
		{
			get { return mReasonItemClickCommand ?? (mReasonItemClickCommand = new MvxCommand<string>(ReasonItemClick)); }
		}

		private bool isFirstReasonLoading;
		void ReasonItemClick(string item)
		{
			if (isFirstReasonLoading && mPlatformService.OS == OSType.Android)
			{
				isFirstReasonLoading = false;
				return;
			}

			if (item.Equals("--"))
			{
				SeletedReason = null;
				return;
			}

			// Same shift as in JobTypeItemClick: the Reasons index minus one picks the entry in
			// us.Reasons.
			var index = Reasons.IndexOf(item);
			SeletedReason = us.Reasons[index - 1];
		}

		private MvxCommand mSaveAsDraftClickCommand;
		public MvxCommand SaveAsDraftClickCommand
		{
			get { return mSaveAsDraftClickCommand ?? (mSaveAsDraftClickCommand = new MvxCommand(SaveAsDraftClickAsync)); }
		}

		/// <summary>
		/// Creates a new request on the server with the SaveAsDraft action, after the connectivity
		/// check and Validate. It then switches the screen to View mode for the returned request.
		/// </summary>
		async void SaveAsDraftClickAsync()
		{
			#region check internet
			if (!CrossConnectivity.Current.IsConnected)
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}
			#endregion

			if (!Validate())
			{
				return;
			}

			mPlatformService.ShowNetworkIndicator();
			// When ShowProgress returns false the handler stops here and nothing is sent.
			bool isOpening = mProgressService.ShowProgress();
			if (!isOpening)
			{
				return;
			}

			try
			{
				// The stored user data must deserialize to a UserInfo. When that gives null,
				// nothing is sent and the handler only hides the indicators.
				var userInfoStr = CrossSettings.Current.GetValueOrDefault("KUserData", "");
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(userInfoStr);
				if (userInfo != null)
				{
					// Validate has already made sure SelectedJobType, SelectedTechnician,
					// SeletedReason and both dates are set, so these dereferences and .Value calls
					// rely on it running first. SelectedOTType - 1 turns the list index into the
					// server value.
					var result = await mApiService.CreateOTRequest(SelectedJobType.ObjectID, SelectedTechnician.TechnicianID, SelectedOTType - 1,
						StartDateTime.Value, EndDateTime.Value, SeletedReason.ObjectID, "SaveAsDraft", Remarks ?? "", IsChargeableToCustomer ? 1 : 0);
					if (result != null)
					{
						Mvx.Resolve<IMessageboxService>().ShowToast("Save OT Request successfully", 1500);
						// Publishes the result as a refresh message with HasProgress false.
						Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<OTRequest>(this, UpdateType.Refresh, result, null) { HasProgress = false });
						OTRequestMode = OTRequestMode.View;
						OTRequest = result;
						int otType;
						// The server returns OTType as a number, which is turned into display text
						// before RefreshUIsByOTRequest looks it up in OTTypes. A value of 0
						// becomes OTTypes[1], "PH"; a value that is not a number is kept as it is.
						if (int.TryParse(result.OTType, out otType))
						{
							result.OTType = OTTypes[otType + 1];
						}
						RefreshUIsByOTRequest();

						// Technicians and hours are reloaded under the progress already open here,
						// hence false.
						await GetDataAsync(false);
					}
				}
			}
			catch (SessionExpiredException)
			{
				// Only SessionExpiredException is caught; after it the indicators are still hidden
				// below.
				HandleSessionExpiredAsync();
			}

			mPlatformService.HideNetworkIndicator();
			mProgressService.HideProgress();
		}

		private MvxCommand mSubmitClickCommand;
		public MvxCommand SubmitClickCommand
		{
			get { return mSubmitClickCommand ?? (mSubmitClickCommand = new MvxCommand(SubmitClickAsync)); }
		}

		/// <summary>
		/// A new request is created directly with the SubmitForApproval action. An existing one is
		/// first updated with the edited fields and then sent the same action, both inner calls
		/// running under the progress opened here.
		/// </summary>
		async void SubmitClickAsync()
		{
			#region check internet
			if (!CrossConnectivity.Current.IsConnected)
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}
			#endregion

			if (!Validate())
			{
				return;
			}

			mPlatformService.ShowNetworkIndicator();
			bool isOpening = mProgressService.ShowProgress();
			if (!isOpening)
			{
				return;
			}

			try
			{
				if (IsNew)
				{
					var userInfoStr = CrossSettings.Current.GetValueOrDefault("KUserData", "");
					var userInfo = JsonConvert.DeserializeObject<UserInfo>(userInfoStr);
					if (userInfo != null)
					{
						var startDateTime = StartDateTime ?? DateTime.Now;
						var endDateTime = EndDateTime ?? DateTime.Now.AddHours(1);
						var result = await mApiService.CreateOTRequest(SelectedJobType.ObjectID, SelectedTechnician.TechnicianID, SelectedOTType - 1,
							startDateTime, endDateTime, SeletedReason.ObjectID, "SubmitForApproval", Remarks ?? "", IsChargeableToCustomer ? 1 : 0);
						if (result != null)
						{
							Mvx.Resolve<IMessageboxService>().ShowToast("Save OT Request successfully", 1500);
							Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<OTRequest>(this, UpdateType.Refresh, result, null) { HasProgress = false });
							OTRequestMode = OTRequestMode.View;
							OTRequest = result;
							int otType;
							if (int.TryParse(result.OTType, out otType))
							{
								result.OTType = OTTypes[otType + 1];
							}
							RefreshUIsByOTRequest();

							await GetDataAsync(false);
						}
					}
				}
				else
				{
					// SaveClickAsync runs Validate and the connectivity check again. With
					// hasProgress false, neither call opens or closes the indicators, and
					// SaveClickAsync shows no toast. The update is sent before the action.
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

		private MvxCommand mApproveClickCommand;
		public MvxCommand ApproveClickCommand
		{
			get { return mApproveClickCommand ?? (mApproveClickCommand = new MvxCommand(ApproveClickAsync)); }
		}

		void ApproveClickAsync()
		{
			// Not awaited; SubmitAction opens and closes its own progress. Reject, Query and
			// Cancel work the same way with their own action codes.
			SubmitAction("Approve", true);
		}

		private MvxCommand mRejectClickCommand;
		public MvxCommand RejectClickCommand
		{
			get { return mRejectClickCommand ?? (mRejectClickCommand = new MvxCommand(RejectClick)); }
		}

		void RejectClick()
		{
			SubmitAction("Reject", true);
		}

		private MvxCommand mQueryClickCommand;
		public MvxCommand QueryClickCommand
		{
			get { return mQueryClickCommand ?? (mQueryClickCommand = new MvxCommand(QueryClick)); }
		}

		void QueryClick()
		{
			SubmitAction("Query", true);
		}

		private MvxCommand mCancelClickCommand;
		public MvxCommand CancelClickCommand
		{
			get { return mCancelClickCommand ?? (mCancelClickCommand = new MvxCommand(CancelClick)); }
		}

		void CancelClick()
		{
			SubmitAction("Cancel", true);
		}

		private MvxCommand mSaveClickCommand;
		public MvxCommand SaveClickCommand
		{
			get { return mSaveClickCommand ?? (mSaveClickCommand = new MvxCommand(SaveClick)); }
		}

		/// <summary>
		/// Calls SaveClickAsync with progress, so this command shows a toast and publishes a
		/// refresh message on success.
		/// </summary>
		async void SaveClick()
		{
			await SaveClickAsync(true);
		}

		/// <summary>
		/// Sends the edited fields for the current OTRequest through UpdateOTRequest. It neither
		/// replaces OTRequest nor refreshes the screen. With hasProgress false it also skips the
		/// toast and the refresh message, which is how SubmitClickAsync uses it.
		/// </summary>
		async Task SaveClickAsync(bool hasProgress = true)
		{
			#region check internet
			if (!CrossConnectivity.Current.IsConnected)
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}
			#endregion

			if (!Validate())
			{
				return;
			}

			// Only the outermost caller opens the indicators.
			if (hasProgress)
			{
				mPlatformService.ShowNetworkIndicator();
				bool isOpening = mProgressService.ShowProgress();
				if (!isOpening)
				{
					return;
				}
			}

			try
			{
				var userInfoStr = CrossSettings.Current.GetValueOrDefault("KUserData", "");
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(userInfoStr);
				if (userInfo != null)
				{
					var result = await mApiService.UpdateOTRequest(OTRequest.ObjectID, SelectedJobType.ObjectID, SelectedTechnician.TechnicianID, SelectedOTType - 1,
						StartDateTime.Value, EndDateTime.Value, SeletedReason.ObjectID, Remarks ?? "", IsChargeableToCustomer ? 1 : 0);
					if (result != null && hasProgress)
					{
						Mvx.Resolve<IMessageboxService>().ShowToast("Updated!", 1500);
						Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<OTRequest>(this, UpdateType.Refresh, result, null) { HasProgress = false });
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

		private MvxCommand mChargeableToCustomerClickCommand;
		public MvxCommand ChargeableToCustomerClickCommand
		{
			get { return mChargeableToCustomerClickCommand ?? (mChargeableToCustomerClickCommand = new MvxCommand(ChargeableToCustomerClick)); }
		}

		/// <summary>
		/// Toggles locally; the value goes to the server as 1 or 0 on the next create or update.
		/// </summary>
		void ChargeableToCustomerClick()
		{
			IsChargeableToCustomer = !IsChargeableToCustomer;
		}

		private MvxCommand mDeleteClickCommand;
		public MvxCommand DeleteClickCommand
		{
			get { return mDeleteClickCommand ?? (mDeleteClickCommand = new MvxCommand(DeleteClick)); }
		}

		/// <summary>
		/// Success needs a non-null response with Status 1. Then a refresh message with no request
		/// and HasProgress true is published, a toast is shown and the view is closed. Any other
		/// response leaves the screen open with no message.
		/// </summary>
		async void DeleteClick()
		{
			#region check internet
			if (!CrossConnectivity.Current.IsConnected)
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}
			#endregion

			mPlatformService.ShowNetworkIndicator();
			bool isOpening = mProgressService.ShowProgress();
			if (!isOpening)
			{
				return;
			}

			try
			{
				var response = await mApiService.DeleteOTRequest(OTRequest.ObjectID);
				if (response != null && response.Status == 1)
				{
					Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<OTRequest>(this, UpdateType.Refresh, null, null) { HasProgress = true });
					Mvx.Resolve<IMessageboxService>().ShowToast("Deleted!", 1500);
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
		#endregion

		#region handlers
		async Task GetDataAsync(bool hasProgress = true)
		{
			#region check internet
			if (!CrossConnectivity.Current.IsConnected)
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}
			#endregion

			if (hasProgress)
			{
				mPlatformService.ShowNetworkIndicator();
				bool isOpening = mProgressService.ShowProgress();
				if (!isOpening)
				{
					return;
				}
			}

			try
			{
				//load technician
				var userInfoStr = CrossSettings.Current.GetValueOrDefault("KUserData", "");
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(userInfoStr);
				if (userInfo != null)
				{
					// Technicians are fetched only for users holding the WORKSUPERVISOR or
					// WORKMANAGERPRIVATE role code; for other users the list keeps its current
					// contents.
					if (userInfo.UserRoles != null && userInfo.UserRoles.Count > 0 &&
						(userInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKSUPERVISOR")) ||
						userInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKMANAGERPRIVATE"))))
					{
						// Cleared before the fetch, so a null or empty result leaves the list
						// empty.
						Technicians.Clear();
						var technicians = await mApiService.GetTechnicians();
						if (technicians != null && technicians.Count > 0)
						{
							Technicians.AddRange(technicians);
						}
					}

					if (OTRequest != null && OTRequest.Technician != null)
					{
						// Written through the field so the setter's GetTechnicianInfo does not
						// start a second load with its own progress.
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
		/// Fills the four hour fields and EmployeeFullName from GetActualOTHours for the selected
		/// technician, passing StartDateTime and EndDateTime even when null. With no technician or
		/// a null result every field shows "--".
		/// </summary>
		async Task GetWorkingHours()
		{
			if (SelectedTechnician != null)
			{
				var otHours = await mApiService.GetActualOTHours(SelectedTechnician.TechnicianID, StartDateTime, EndDateTime);
				if (otHours != null)
				{
					// A missing number becomes 0 through GetValueOrDefault, so the field shows "0"
					// rather than "--".
					OTHours = otHours.CurrentOTHours.GetValueOrDefault().ToString() ?? "";
					BreakTime = otHours.BreakTime.GetValueOrDefault().ToString() ?? "";
					ActualOTHours = otHours.ActualOTHours.GetValueOrDefault().ToString() ?? "";
					TotalWorkingHoursThisMonth = otHours.TotalOTHours.GetValueOrDefault().ToString() ?? "";
					EmployeeFullName = SelectedTechnician.TechnicianName;
					return;
				}
			}
			OTHours = "--";
			BreakTime = "--";
			ActualOTHours = "--";
			TotalWorkingHoursThisMonth = "--";
			EmployeeFullName = "--";
		}

		/// <summary>
		/// Rebuilds every flag and field from OTRequest; a null OTRequest leaves the screen as it
		/// is.
		/// </summary>
		void RefreshUIsByOTRequest()
		{
			if (OTRequest == null) return;

			// All workflow buttons are cleared first, so only actions listed on the current
			// activity turn back on.
			HasSaveAsDraft = false;
			HasSubmit = false;
			HasApprove = false;
			HasQuery = false;
			HasReject = false;
			HasCancel = false;

			Title = "OT REQUEST";
			var isDraft = false;
			HasDelete = OTRequest.IsDeletable.GetValueOrDefault();
			if (OTRequest.CurrentActivity != null &&
				OTRequest.CurrentActivity.WorkflowActions != null)
			{
				isDraft = OTRequest.CurrentActivity.CurrentActivityCode == "Draft";

				var userInfoStr = CrossSettings.Current.GetValueOrDefault("KUserData", "");
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(userInfoStr);
				if (userInfo != null)
				{
					// A user whose only role is WORKTECHNICIAN gets no workflow buttons. A user
					// with that role plus any other gets them.
					var isOnlyWorkTechnician = userInfo.UserRoles.Count == 1 &&
						userInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKTECHNICIAN"));
					if (!isOnlyWorkTechnician)
					{
						// Each known action code turns on one button. Unknown codes are skipped,
						// and a repeated code only sets the same flag again.
						foreach (var action in OTRequest.CurrentActivity.WorkflowActions)
						{
							switch (action.ActionCode)
							{
								case "Approve": HasApprove = true; break;
								case "Query": HasQuery = true; break;
								case "Reject": HasReject = true; break;
								case "SubmitForApproval": HasSubmit = true; break;
								case "Cancel": HasCancel = true; break;
							}
						}
					}
				}
			}

			IsNew = false;
			// Editing is allowed for a Draft or while SubmitForApproval is offered. For a
			// technician-only user HasSubmit stays false, so only a Draft request is editable.
			IsEditable = isDraft || HasSubmit;
			HasSave = IsEditable;
			HasTechnicianDropdown = IsEditable;

			// These go through the setters, which also refresh the date texts; GetWorkingHours is
			// not called here.
			StartDateTime = OTRequest.StartDateTime;
			EndDateTime = OTRequest.EndDateTime;
			// Any value other than "No" counts as chargeable, and null is read as "No"; so "Yes"
			// gives true and null gives false.
			IsChargeableToCustomer = !(OTRequest.IsChargeableToCustomer ?? "No").Equals("No");

			// OTRequest.OTType must already hold the display text such as "PH". If the text is not
			// in OTTypes, IndexOf returns -1. The setter of SelectedOTType then shows "--" for it,
			// and Validate rejects it like the placeholder.
			SelectedOTType = OTTypes.IndexOf(OTRequest.OTType);
			OTRequestNumber = OTRequest.ObjectNumber;
			CurrentStatus = OTRequest.CurrentActivityName;

			CreatedByText = string.Format("{0} on {1}", OTRequest.CreatedUser ?? "--", !OTRequest.CreatedDateTime.HasValue ? "--" : DateHelper.ToDateTimeString(OTRequest.CreatedDateTime));
			ModifiedByText = string.Format("{0} on {1}", OTRequest.ModifiedUser ?? "--", !OTRequest.ModifiedDateTime.HasValue ? "--" : DateHelper.ToDateTimeString(OTRequest.ModifiedDateTime));

			Remarks = OTRequest.Remarks;
			AssignedUsers = OTRequest.AssignedUsersString;

			// With a technician only the name is set here, and callers that then run GetDataAsync
			// get the hours from it. Without one, the hour fields are reset to "--".
			if(OTRequest.Technician != null)
			{
				EmployeeFullName = OTRequest.Technician.TechnicianName;
				mSelectedTechnician = OTRequest.Technician;
				RaisePropertyChanged(() => SelectedTechnician);
			}
			else
			{
				OTHours = "--";
				BreakTime = "--";
				ActualOTHours = "--";
				TotalWorkingHoursThisMonth = "--";
				EmployeeFullName = "--";
			}

			#region reason
			if (us.Reasons.Count > 0)
			{
				if (OTRequest.ReasonForOT != null)
				{
					// Matching is by ObjectName in Reasons, where 0 is "--" and -1 means not
					// found, so only an index of 1 or more maps back. For Reasons ["--", "A", "B"]
					// and the name "B", the index is 2 and us.Reasons[1] is chosen.
					var index = Reasons.IndexOf(OTRequest.ReasonForOT.ObjectName);
					if (index >= 1)
					{
						SeletedReason = us.Reasons[index - 1];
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
			#endregion

			#region job type
			// Same mapping as for the reason, using JobTypes and us.JobTypes.
			if (us.JobTypes.Count > 0)
			{
				if (OTRequest.OTJobType != null)
				{
					var index = JobTypes.IndexOf(OTRequest.OTJobType.ObjectName);
					if(index >= 1)
					{
						SelectedJobType = us.JobTypes[index - 1];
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
			#endregion
		}

		/// <summary>
		/// Sends one workflow action for the current request. On a non-null result it takes over
		/// the returned request the same way as after a create. It returns early with no message
		/// when OTRequest is null or the action is empty.
		/// </summary>
		async Task SubmitAction(string action, bool hasProgress = true)
		{
			if (OTRequest == null || string.IsNullOrEmpty(action)) return;
			#region check internet
			if (!CrossConnectivity.Current.IsConnected)
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}
			#endregion

			if (hasProgress)
			{
				mPlatformService.ShowNetworkIndicator();
				bool isOpening = mProgressService.ShowProgress();
				if (!isOpening)
				{
					return;
				}
			}

			try
			{
				var result = await mApiService.SubmitOTRequestAction(OTRequest.ObjectID, action);
				if (result != null)
				{
					Mvx.Resolve<IMessageboxService>().ShowToast("Submitted!", 1500);
					Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<OTRequest>(this, UpdateType.Refresh, result, null) { HasProgress = false });
					OTRequestMode = OTRequestMode.View;
					OTRequest = result;
					int otType;
					if (int.TryParse(result.OTType, out otType))
					{
						result.OTType = OTTypes[otType + 1];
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
		/// Started by the SelectedTechnician setter and not awaited. It shows progress around
		/// GetWorkingHours; with no connection it shows a toast and leaves the hour fields
		/// unchanged.
		/// </summary>
		async void GetTechnicianInfo()
		{
			#region check internet
			if (!CrossConnectivity.Current.IsConnected)
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}
			#endregion

			mPlatformService.ShowNetworkIndicator();
			bool isOpening = mProgressService.ShowProgress();
			if (!isOpening)
			{
				return;
			}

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
		/// The checks run in a fixed order and only the first failure is shown. The create and
		/// update calls rely on this, since they use SelectedJobType, SelectedTechnician,
		/// SeletedReason and both .Value dates without checking them again.
		/// </summary>
		bool Validate()
		{
			if (SelectedTechnician == null)
			{
				mMessageboxService.ShowToast("Technician is required", 1500);
				return false;
			}

			//check start date
			if (!StartDateTime.HasValue)
			{
				mMessageboxService.ShowToast("Start Date is required", 1500);
				return false;
			}

			//check end date
			if (!EndDateTime.HasValue)
			{
				mMessageboxService.ShowToast("End Date is required", 1500);
				return false;
			}

			//check start date
			if(StartDateTime.Value.CompareTo(DateTime.Now) <= 0)
			{
				mMessageboxService.ShowToast("Start Date must be in the future", 1500);
				return false;
			}

			//compair start date with end date
			if(StartDateTime.Value.CompareTo(EndDateTime.Value) >= 0)
			{
				mMessageboxService.ShowToast("End Date must be later than Start Date", 1500);
				return false;
			}

			#region check job type
			if (SelectedJobType == null)
			{
				mMessageboxService.ShowToast("Job Type is required", 1500);
				return false;
			}
			#endregion

			#region checl OT type
			// Covers both the "--" entry at 0 and the -1 set for text not found in OTTypes.
			if (SelectedOTType <= 0)
			{
				mMessageboxService.ShowToast("OT Type is required", 1500);
				return false;
			}
			#endregion

			#region check reasonforot
			if (SeletedReason == null)
			{
				mMessageboxService.ShowToast("Reason For OT is required", 1500);
				return false;
			}
			#endregion

			return true;
		}
		#endregion
	}
}
