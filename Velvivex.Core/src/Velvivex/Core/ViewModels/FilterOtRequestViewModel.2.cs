/*
 * Lets the user edit the overtime-request filter held in us.OTRequestFilter. Initialize turns the
 * stored filter into display state: the job type and reason lists get "Show All" at index 0, and
 * stored IDs and status codes are mapped back to names and selections. The item-click, date and
 * status commands change only this view model's properties. Save maps the names back to IDs and a
 * comma-joined status-code string, writes them into the shared filter, publishes a refresh message
 * and closes the screen. Initialize must run before the commands, because they index into the
 * lists it builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using velvivex.core.Helpers;
using velvivex.core.Messengers;
using velvivex.core.Models;
using velvivex.core.Services;
using FluentValidation.Results;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using velvivex.core.Validators;
using Plugin.Connectivity;

namespace velvivex.core.ViewModels
{
	public class FilterOtRequestViewModel : BaseViewModel
	{
		DateTime? mRequestSubDateFrom;
		string mRequestSubDateFromText;
		DateTime? mRequestSubDateTo;
		string mRequestSubDateToText;
		List<String> mJobTypes;
		Code mSelectedJobType;
		string mSeletedJobTypeText;
		List<String> mReasons;
		Code mSeletedReason;
		string mSelectedReasonText;
		List<string> mOTTypes;
		string mSelectedOTTypeText;
		List<string> mRequestStatuses;
		List<String> mSelectedStatuses;
		MvxCommand<string> mJobTypeItemClickCommand;
		/// <summary>
		/// Each of the three isFirst…Loading flags starts true. On Android the first click call for
		/// its picker is dropped and only clears the flag; later calls are handled normally.
		/// </summary>
		bool isFirstJobTypeLoading;
		MvxCommand<string> mOTTypeItemClickCommand;
		bool isFirstOTTypeLoading;
		MvxCommand<string> mReasonItemClickCommand;
		bool isFirstReasonLoading;
		MvxCommand mRequestSubDateFromClickCommand;
		MvxCommand mRequestSubDateToClickCommand;
		MvxCommand<string> mRequestStatusClickCommand;
		MvxCommand mResetClickCommand;
		MvxCommand mSaveClickCommand;

		public FilterOtRequestViewModel(IMvxNavigationService navigationService,
		                                        IMessageboxService messageboxService,
		                                        IPlatformService platformService,
		                                        IProgressService progressService,
		                                        IApiService apiService,
		                                        ICacheService cacheService) 
			: base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
		{
			this.mJobTypes = new List<string>();
			this.mReasons = new List<string>();
			// The list is fixed, and index 0 ("Show All") means no OT type filter, so Save writes
			// null for it. Any other entry is stored as its text.
			this.mOTTypes = new List<string>() { "Show All", "PH", "O", "R", "OT" };
			this.mRequestStatuses = new List<string>();
			this.mSelectedStatuses = new List<string>();
			isFirstJobTypeLoading = true;
			isFirstOTTypeLoading = true;
			isFirstReasonLoading = true;
		}

		/// <summary>
		/// Set from outside the view model. While it is null the two date-click commands do
		/// nothing.
		/// </summary>
		public IFilterOtRequestView View { get; set; }

		public DateTime? RequestSubDateFrom
		{
			get { return mRequestSubDateFrom; }
			set
			{
				mRequestSubDateFrom = value;
				// Keeps the display text in step with the date. Assigning null clears the text to
				// an empty string.
				RequestSubDateFromText = mRequestSubDateFrom.HasValue ? mRequestSubDateFrom.ToDateString() : string.Empty;
				RaisePropertyChanged(() => RequestSubDateFrom);
			}
		}

		public string RequestSubDateFromText
		{
			get { return mRequestSubDateFromText; }
			set
			{
				mRequestSubDateFromText = value;
				RaisePropertyChanged(() => RequestSubDateFromText);
			}
		}

		public DateTime? RequestSubDateTo
		{
			get { return mRequestSubDateTo; }
			set
			{
				mRequestSubDateTo = value;
				RequestSubDateToText = mRequestSubDateTo.HasValue ? mRequestSubDateTo.ToDateString() : string.Empty;
				RaisePropertyChanged(() => RequestSubDateTo);
			}
		}

		public string RequestSubDateToText
		{
			get { return mRequestSubDateToText; }
			set
			{
				mRequestSubDateToText = value;
				RaisePropertyChanged(() => RequestSubDateToText);
			}
		}

		public List<String> JobTypes
		{
			get { return mJobTypes; }
			set
			{
				mJobTypes = value;
				RaisePropertyChanged(() => JobTypes);
			}
		}

		/// <summary>
		/// Either null, meaning "Show All" and no job type filter, or an element of us.JobTypes
		/// whose ObjectID Save stores.
		/// </summary>
		public Code SelectedJobType
		{
			get { return mSelectedJobType; }
			set
			{
				mSelectedJobType = value;
				RaisePropertyChanged(() => SelectedJobType);
			}
		}

		public string SeletedJobTypeText
		{
			get { return mSeletedJobTypeText; }
			set
			{
				mSeletedJobTypeText = value;
				RaisePropertyChanged(() => SeletedJobTypeText);
			}
		}

		public List<String> Reasons
		{
			get { return mReasons; }
			set
			{
				mReasons = value;
				RaisePropertyChanged(() => Reasons);
			}
		}

		public Code SeletedReason
		{
			get { return mSeletedReason; }
			set
			{
				mSeletedReason = value;
				RaisePropertyChanged(() => SeletedReason);
			}
		}

		public string SelectedReasonText
		{
			get { return mSelectedReasonText; }
			set
			{
				mSelectedReasonText = value;
				RaisePropertyChanged(() => SelectedReasonText);
			}
		}

		public List<string> OTTypes
		{
			get { return mOTTypes; }
			set 
			{ 
				mOTTypes = value;
				RaisePropertyChanged(() => OTTypes);
			}
		}

		public string SelectedOTTypeText
		{
			get 
			{ 
				return mSelectedOTTypeText; 
			}
			set 
			{ 
				mSelectedOTTypeText = value;
				RaisePropertyChanged(() => SelectedOTTypeText);
			}
		}

		public List<string> RequestStatuses
		{
			get { return mRequestStatuses; }
			set 
			{ 
				mRequestStatuses = value;
				RaisePropertyChanged(() => RequestStatuses);
			}
		}

		public List<string> SelectedStatuses
		{
			get { return mSelectedStatuses; }
			set 
			{ 
				mSelectedStatuses = value;
				RaisePropertyChanged(() => SelectedStatuses);
			}
		}

		public override async Task Initialize()
		{
			await base.Initialize();
			// The display lists hold the names in the same order as us.JobTypes and us.Reasons,
			// plus "Show All" inserted at index 0. So display index i maps to source index i - 1,
			// and the click handlers rely on that offset.
			JobTypes = us.JobTypes.Select(item => item.ObjectName).ToList();
			JobTypes.Insert(0, "Show All");
			Reasons = us.Reasons.Select(item => item.ObjectName).ToList();
			Reasons.Insert(0, "Show All");
            
			#region Initialse Filter
			// Creates an empty filter when none exists, so the reads below and Save's writes have
			// an object to work on.
			if (us.OTRequestFilter == null)
			{
				us.OTRequestFilter = new OTRequestFilter();
			}

			if (us.OTRequestFilter.FromDateTime != null)
			{
				// Rebuilding from Ticks gives a new value with DateTimeKind.Unspecified.
				RequestSubDateFrom = new DateTime(us.OTRequestFilter.FromDateTime.Value.Ticks);
			}
            
			if (us.OTRequestFilter.EndDateTime != null)
			{
				RequestSubDateTo = new DateTime(us.OTRequestFilter.EndDateTime.Value.Ticks);
			}
            
			#region JobType
			if (!string.IsNullOrEmpty(us.OTRequestFilter.JobTypeID))
			{
				if (us.JobTypes != null && us.JobTypes.Count > 0)
				{
					// The stored ID is looked up by ObjectID in us.JobTypes, and the resulting
					// index applies to us.JobTypes, not to the offset display list. A missing ID,
					// an empty or null source list, or an unknown ID all fall back to "Show All"
					// with no selection.
					List<string> mJobTypeIds = us.JobTypes.Select(item => item.ObjectID).ToList();
					int mJobTypeIndex = mJobTypeIds.IndexOf(us.OTRequestFilter.JobTypeID);
					if (mJobTypeIndex >= 0)
					{
						SelectedJobType = us.JobTypes[mJobTypeIndex];
						SeletedJobTypeText = SelectedJobType.ObjectName;
					}
					else
					{
						SelectedJobType = null;
						SeletedJobTypeText = JobTypes[0];
					}
				}
				else
				{
					SelectedJobType = null;    
					SeletedJobTypeText = JobTypes[0];
				}   
			}
			else
			{
				SelectedJobType = null;
				SeletedJobTypeText = JobTypes[0];
			}
			#endregion // Job Type.
            
			#region  Reason
			if (!string.IsNullOrEmpty(us.OTRequestFilter.ReasonForOTID))
			{
				if (us.Reasons != null && us.Reasons.Count > 0)
				{
					// This is the same lookup and fallback as for job type, done for the stored
					// reason ID.
					List<string> mReasonIds = us.Reasons.Select(item => item.ObjectID).ToList();
					int mReasonIndex = mReasonIds.IndexOf(us.OTRequestFilter.ReasonForOTID);
					if (mReasonIndex >= 0)
					{
						SeletedReason = us.Reasons[mReasonIndex];
						SelectedReasonText = SeletedReason.ObjectName;
					}
					else
					{
						SeletedReason = null;
						SelectedReasonText = Reasons[0];
					}
				}
				else
				{
					SeletedReason = null;
					SelectedReasonText = Reasons[0];
				}
			}
			else
			{
				SeletedReason = null;
				SelectedReasonText = Reasons[0];
			}
			#endregion // Reason
            
			#region  OT Type
			if (!string.IsNullOrEmpty(us.OTRequestFilter.OTType))
			{
				// The OT type is stored as its text, so it is matched directly against OTTypes. A
				// value not in the list falls back to "Show All".
				int mOTTypeIndex = OTTypes.IndexOf(us.OTRequestFilter.OTType);
				if (mOTTypeIndex >= 0)
				{
					SelectedOTTypeText = OTTypes[mOTTypeIndex];
				}
				else
				{                    
					SelectedOTTypeText = OTTypes[0];
				}
			}
			else
			{
				SelectedOTTypeText = OTTypes[0];
			}
			#endregion // OT Type
            
			#region  Request Status
			if (us.OTRequestStatuses.Count == 0)
			{            
				RequestStatuses = new List<string>();   
				SelectedStatuses = new List<string>();
			}
			else
			{
				// The status names keep the order of us.OTRequestStatuses, so an index into the
				// code list below is also an index into RequestStatuses.
				RequestStatuses = new List<string>(us.OTRequestStatuses.Select(item => item.StatusName));
				SelectedStatuses = new List<string>();
                
				if (!string.IsNullOrEmpty(us.OTRequestFilter.Status))
				{
					// The stored status is a comma-separated list of codes. For example, "A,C"
					// with codes [A, B, C] selects the names at indexes 0 and 2. Codes that are
					// not found are skipped.
					string[] mSelectedRequestStatuses = us.OTRequestFilter.Status.Split(new char[] { ',' });
					List<string> mRequestStatusCodes = us.OTRequestStatuses.Select(item => item.StatusCode).ToList();
					foreach (var item in mSelectedRequestStatuses)
					{
						int index = mRequestStatusCodes.IndexOf(item);
						if (index >= 0)
						{
							SelectedStatuses.Add(RequestStatuses[index]);
						}
					}
					// Add changes the list in place and does not run the setter, so the change is
					// raised by hand.
					RaisePropertyChanged(() => SelectedStatuses);
				}
			}
			#endregion // Request Status
			#endregion // Initialse Filter
		}

		protected override void LoadData()
		{
			base.LoadData();
		}

		public MvxCommand<string> JobTypeItemClickCommand
		{
			get { return mJobTypeItemClickCommand ?? (mJobTypeItemClickCommand = new MvxCommand<string>(JobTypeItemClick)); }
		}

		void JobTypeItemClick(string item)
		{
			if (mPlatformService.OS == OSType.Android && isFirstJobTypeLoading)
			{
				isFirstJobTypeLoading = false;
				return;
			}

			SeletedJobTypeText = item;
			// Index 0 clears the selection. Otherwise the source item sits one position earlier:
			// with JobTypes ["Show All", "X", "Y"], picking "Y" gives index 2, which selects
			// us.JobTypes[1].
			int mIndex = JobTypes.IndexOf(item);
			if (mIndex == 0)
			{
				SelectedJobType = null;
			}
			else
			{
				SelectedJobType = us.JobTypes[mIndex - 1];
			}
		}

		public MvxCommand<string> OTTypeItemClickCommand
		{
			get { return mOTTypeItemClickCommand ?? (mOTTypeItemClickCommand = new MvxCommand<string>(OTTypeItemClick)); }
		}

		void OTTypeItemClick(string item)
		{
			if (mPlatformService.OS == OSType.Android && isFirstOTTypeLoading)
			{
				isFirstOTTypeLoading = false;
				return;
			}

			SelectedOTTypeText = item;
		}

		public MvxCommand<string> ReasonItemClickCommand
		{
			get { return mReasonItemClickCommand ?? (mReasonItemClickCommand = new MvxCommand<string>(ReasonItemClick)); }
		}

		void ReasonItemClick(string item)
		{
			if (mPlatformService.OS == OSType.Android && isFirstReasonLoading)
			{
				isFirstReasonLoading = false;
				return;
			}

			SelectedReasonText = item;
			// Reasons use the same offset-by-one mapping as job types.
			int mIndex = Reasons.IndexOf(item);
			if (mIndex == 0)
			{
				SeletedReason = null;
			}
			else
			{
				SeletedReason = us.Reasons[mIndex - 1];
			}
		}

		public MvxCommand RequestSubDateFromClickCommand
		{
			get { return mRequestSubDateFromClickCommand ?? (mRequestSubDateFromClickCommand = new MvxCommand(RequestSubDateFromClick)); }
		}

		void RequestSubDateFromClick()
		{
			if (View != null)
			{
				// The picker opens on the current value. Its callback goes through the property
				// setter, so the display text updates too.
				View.ShowDatePicker(RequestSubDateFrom, date => 
	                {
						RequestSubDateFrom = date;
	                });
			}
		}

		public MvxCommand RequestSubDateToClickCommand
		{
			get { return mRequestSubDateToClickCommand ?? (mRequestSubDateToClickCommand = new MvxCommand(RequestSubDateToClick)); }
		}

		void RequestSubDateToClick()
		{
			if (View != null)
			{
				View.ShowDatePicker(RequestSubDateTo, date => 
					{
						RequestSubDateTo = date;
					});
			}    
		}


		public MvxCommand<string> RequestStatusClickCommand
		{
			get { return mRequestStatusClickCommand ?? (mRequestStatusClickCommand = new MvxCommand<string>(RequestStatusClick)); }
		}

		void RequestStatusClick(string status)
		{
			// Clicking a status toggles its name in the selection. The list is changed in place,
			// so each branch raises the change itself.
			if (SelectedStatuses.Contains(status))
			{
				SelectedStatuses.Remove(status);
				RaisePropertyChanged(() => SelectedStatuses);
			}
			else
			{
				SelectedStatuses.Add(status);
				RaisePropertyChanged(() => SelectedStatuses);
			}
		}

		public MvxCommand ResetClickCommand
		{
			get { return mResetClickCommand ?? (mResetClickCommand = new MvxCommand(ResetClick)); }
		}

		/// <summary>
		/// Only this view model's state goes back to "Show All" and empty. us.OTRequestFilter keeps
		/// its old values until Save runs.
		/// </summary>
		void ResetClick()
		{
			RequestSubDateFrom = null;
			RequestSubDateTo = null;
			SelectedJobType = null;
			SeletedJobTypeText = JobTypes[0];
			SeletedReason = null;
			SelectedReasonText = Reasons[0];
			SelectedStatuses = new List<string>();
			SelectedOTTypeText = OTTypes[0];
		}

		public MvxCommand SaveClickCommand
		{
			get { return mSaveClickCommand ?? (mSaveClickCommand = new MvxCommand(SaveClickAsync)); }
		}

		async void SaveClickAsync()
		{
			#region Selected Statuses
			string mSelectedStatuses = null;
			// Each selected name is mapped to the code of the first status with that StatusName,
			// and the codes are joined with commas in selection order. For example, ["Open",
			// "Closed"] with codes O and C gives "O,C". With no selection the value stays null,
			// which means no status filter.
			if (SelectedStatuses.Count > 0)
			{
				mSelectedStatuses = us.OTRequestStatuses.First(item => item.StatusName.Equals(SelectedStatuses[0])).StatusCode;
				for (int i = 1; i < SelectedStatuses.Count; i++)
				{
					string mCode = us.OTRequestStatuses.First(item => item.StatusName.Equals(SelectedStatuses[i])).StatusCode;
					mSelectedStatuses += ("," + mCode);
				}
			}
			#endregion

			#region Selected OT Type
			string mOTType = null;
			// "Show All" is stored as null, meaning no OT type filter.
			if (!SelectedOTTypeText.Equals(OTTypes[0]))
			{
				mOTType = SelectedOTTypeText;
			}
			#endregion
             
			#region Filter
			// All six filter fields are overwritten together, and a null in any of them means that
			// criterion is off.
			us.OTRequestFilter.FromDateTime = RequestSubDateFrom;
			us.OTRequestFilter.EndDateTime = RequestSubDateTo;
			us.OTRequestFilter.OTType = mOTType;
			us.OTRequestFilter.Status = mSelectedStatuses;
			us.OTRequestFilter.JobTypeID = SelectedJobType != null ? SelectedJobType.ObjectID : null;
			us.OTRequestFilter.ReasonForOTID = SeletedReason != null ? SeletedReason.ObjectID : null;
			#endregion

			// Subscribers to UpdateDataMessage<OTRequest> are told to refresh with the new filter
			// before this screen is closed.
			Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<OTRequest>(this, UpdateType.Refresh));
			await mNavigationService.Close(this);
		}
	}
}
