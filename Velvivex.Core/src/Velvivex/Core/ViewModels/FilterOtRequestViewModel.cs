/*
 * Backs the overtime-request filter screen. Initialize builds the job type, reason, OT type and
 * status pick lists from mCacheService and restores their selections from
 * mCacheService.OTRequestFilter, creating that filter if it is null. The item-click commands
 * update the shown text and, for job types and reasons, the matching Code; the date commands ask
 * View for a picker and store the date it returns. Reset puts every field back to its no-filter
 * state, and Save writes the choices into the cached filter, publishes a refresh for OTRequest
 * data and closes the view model. Initialize must run before any command, since the lists and the
 * filter are set there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;

namespace Velvivex.Core.ViewModels
{
    public class FilterOtRequestViewModel : BaseViewModel
    {
        private DateTime? mRequestSubDateFrom;
        private string mRequestSubDateFromText;
        private DateTime? mRequestSubDateTo;
        private string mRequestSubDateToText;
        /// <summary>
        /// The Code chosen from mCacheService.JobTypes; null stands for "Show All", which
        /// SaveClickAsync saves as a null JobTypeID.
        /// </summary>
        private Code mSelectedJobType;
        private string mSeletedJobTypeText;
        /// <summary>
        /// The Code chosen from mCacheService.Reasons; null stands for "Show All", which
        /// SaveClickAsync saves as a null ReasonForOTID.
        /// </summary>
        private Code mSeletedReason;
        private string mSelectedReasonText;
        private string mSelectedOTTypeText;
        private List<string> mJobTypes = new List<string>();
        private List<string> mReasons = new List<string>();
        /// <summary>
        /// Index 0, "Show All", means no OT type filter and is saved as null; any other entry is
        /// saved as its literal string, e.g. "PH".
        /// </summary>
        private List<string> mOTTypes = new List<string>() { "Show All", "PH", "O", "R", "OT" };
        private List<string> mRequestStatuses = new List<string>();
        /// <summary>
        /// Holds display names, not codes; SaveClickAsync maps each name back to its code through
        /// mCacheService.OTRequestStatuses.
        /// </summary>
        private List<string> mSelectedStatuses = new List<string>();

        private MvxCommand<string> mJobTypeItemClickCommand;
        private MvxCommand<string> mOTTypeItemClickCommand;
        private MvxCommand<string> mReasonItemClickCommand;
        private MvxCommand mRequestSubDateFromClickCommand;
        private MvxCommand mRequestSubDateToClickCommand;
        private MvxCommand<string> mRequestStatusClickCommand;
        private MvxCommand mResetClickCommand;
        private MvxCommand mSaveClickCommand;

        /// <summary>
        /// Each flag matters only on Android, where the first item click for that picker clears it
        /// and is otherwise ignored.
        /// </summary>
        bool isFirstJobTypeLoading = true;
        bool isFirstOTTypeLoading = true;
        bool isFirstReasonLoading = true;

        public FilterOtRequestViewModel(IMvxNavigationService navigationService,
                                        IMessageboxService messageboxService,
                                        IPlatformService platformService,
                                        IProgressService progressService,
                                        IApiService apiService,
                                        ICacheService cacheService) : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {

        }

        /// <summary>
        /// The platform view that shows date pickers; both date commands do nothing while it is
        /// null.
        /// </summary>
        public IFilterOtRequestView View { get; set; }

        public DateTime? RequestSubDateFrom
        {
            get { return mRequestSubDateFrom; }
            set
            {
                mRequestSubDateFrom = value;
                // Setting the date also refreshes its text, so callers never set
                // RequestSubDateFromText themselves; null gives an empty string.
                RequestSubDateFromText = mRequestSubDateFrom.HasValue ? DateHelper.ToDateString(mRequestSubDateFrom) : string.Empty;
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
                // Same pairing as RequestSubDateFrom: a null date clears the text.
                RequestSubDateToText = mRequestSubDateTo.HasValue ? DateHelper.ToDateString(mRequestSubDateTo) : string.Empty;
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

        public List<string> JobTypes
        {
            get { return mJobTypes; }
            set
            {
                mJobTypes = value;
                RaisePropertyChanged(() => JobTypes);
            }
        }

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

        public List<string> Reasons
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
            get { return mSelectedOTTypeText; }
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

        public override async System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();

            // Inserting "Show All" at index 0 shifts every entry by one. JobTypes[i] matches
            // mCacheService.JobTypes[i - 1], so JobTypes[2] is mCacheService.JobTypes[1]. JobTypeItemClick relies on
            // this offset.
            JobTypes = mCacheService.JobTypes.Select(item => item.ObjectName).ToList();
            JobTypes.Insert(0, "Show All");
            // Same offset for reasons: Reasons[i] matches mCacheService.Reasons[i - 1].
            Reasons = mCacheService.Reasons.Select(item => item.ObjectName).ToList();
            Reasons.Insert(0, "Show All");

            // Creating the filter here lets the rest of Initialize and SaveClickAsync read and
            // write it without null checks.
            if (mCacheService.OTRequestFilter == null)
            {
                mCacheService.OTRequestFilter = new OTRequestFilter();
            }

            if (mCacheService.OTRequestFilter.FromDateTime.HasValue)
            {
                // A new DateTime is built from the ticks, so the view model's value has
                // Unspecified Kind whatever Kind the cached value had.
                RequestSubDateFrom = new DateTime(mCacheService.OTRequestFilter.FromDateTime.Value.Ticks);
            }

            if (mCacheService.OTRequestFilter.EndDateTime.HasValue)
            {
                RequestSubDateTo = new DateTime(mCacheService.OTRequestFilter.EndDateTime.Value.Ticks);
            }

            // Every miss, whether an empty ID, a null or empty cached list, or an unknown ID,
            // falls back to the "Show All" entry with no Code.
            if (!string.IsNullOrEmpty(mCacheService.OTRequestFilter.JobTypeID))
            {
                if (mCacheService.JobTypes != null && mCacheService.JobTypes.Count > 0)
                {
                    // The index found here is used on mCacheService.JobTypes directly, with no
                    // offset: if JobTypeID matches the second cached Code, index is 1, and that
                    // Code's name is what JobTypes[2] shows.
                    var index = mCacheService.JobTypes.Select(item => item.ObjectID).ToList().IndexOf(mCacheService.OTRequestFilter.JobTypeID);
                    if (index >= 0)
                    {
                        SelectedJobType = mCacheService.JobTypes[index];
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

            // Reasons are restored the same way, matched by ObjectID against ReasonForOTID, with
            // "Show All" for every miss.
            if (!string.IsNullOrEmpty(mCacheService.OTRequestFilter.ReasonForOTID))
            {
                if (mCacheService.Reasons != null && mCacheService.Reasons.Count > 0)
                {
                    var index = mCacheService.Reasons.Select(item => item.ObjectID).ToList().IndexOf(mCacheService.OTRequestFilter.ReasonForOTID);
                    if (index >= 0)
                    {
                        SeletedReason = mCacheService.Reasons[index];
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

            if (!string.IsNullOrEmpty(mCacheService.OTRequestFilter.OTType))
            {
                // The match is by exact, case-sensitive string, so a saved value that is not one
                // of the OTTypes entries shows "Show All".
                var index = OTTypes.IndexOf(mCacheService.OTRequestFilter.OTType);
                if (index >= 0)
                {
                    SelectedOTTypeText = OTTypes[index];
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

            // With no cached statuses, both lists are empty and any saved Status is ignored.
            if (mCacheService.OTRequestStatuses.Count == 0)
            {
                RequestStatuses = new List<string>();
                SelectedStatuses = new List<string>();
            }
            else
            {
                // RequestStatuses holds display names in the same order as mCacheService.OTRequestStatuses. A
                // status's position therefore gives both its name and its code.
                RequestStatuses = new List<string>(mCacheService.OTRequestStatuses.Select(item => item.StatusName));
                SelectedStatuses = new List<string>();
                // OTRequestFilter statuses
                if (!string.IsNullOrEmpty(mCacheService.OTRequestFilter.Status))
                {
                    // Status holds comma-joined codes as SaveClickAsync builds them; codes not
                    // found are skipped. For example, "A,C" with cached codes A, B, C selects
                    // RequestStatuses[0] and RequestStatuses[2].
                    var statusCodes = mCacheService.OTRequestFilter.Status.Split(',');
                    var tmpStatuses = mCacheService.OTRequestStatuses.Select(item => item.StatusCode).ToList();
                    foreach (var code in statusCodes)
                    {
                        int index = tmpStatuses.IndexOf(code);
                        if (index >= 0)
                        {
                            SelectedStatuses.Add(RequestStatuses[index]);
                        }
                    }
                    // Adding to the list in place raises no change, so bindings are notified once
                    // after all additions.
                    RaisePropertyChanged(() => SelectedStatuses);
                }
            }
        }

        protected override void LoadData()
        {
            base.LoadData();
        }

        /// <summary>
        /// Each command is created on first access and the same instance is reused afterwards.
        /// </summary>
        public MvxCommand<string> JobTypeItemClickCommand => mJobTypeItemClickCommand ?? (mJobTypeItemClickCommand = new MvxCommand<string>(JobTypeItemClick));
        private void JobTypeItemClick(string item)
        {
            // The early return leaves the selection that Initialize restored untouched.
            if (mPlatformService.OS == OS.Droid && isFirstJobTypeLoading)
            {
                isFirstJobTypeLoading = false;
                return;
            }

            SeletedJobTypeText = item;
            // Index 0 is "Show All" and clears the selection. Any other index maps to the Code one
            // position earlier in mCacheService.JobTypes.
            int index = JobTypes.IndexOf(item);
            if (index == 0)
            {
                SelectedJobType = null;
            }
            else
            {
                SelectedJobType = mCacheService.JobTypes[index - 1];
            }
        }

        public MvxCommand<string> OTTypeItemClickCommand => mOTTypeItemClickCommand ?? (mOTTypeItemClickCommand = new MvxCommand<string>(OTTypeItemClick));
        private void OTTypeItemClick(string item)
        {
            if (mPlatformService.OS == OS.Droid && isFirstOTTypeLoading)
            {
                isFirstOTTypeLoading = false;
                return;
            }

            // Only the text is kept; SaveClickAsync turns it into the filter value.
            SelectedOTTypeText = item;
        }

        public MvxCommand<string> ReasonItemClickCommand => mReasonItemClickCommand ?? (mReasonItemClickCommand = new MvxCommand<string>(ReasonItemClick));
        private void ReasonItemClick(string item)
        {
            if (mPlatformService.OS == OS.Droid && isFirstReasonLoading)
            {
                isFirstReasonLoading = false;
                return;
            }

            SelectedReasonText = item;
            // Same offset as job types: picking Reasons[3] selects mCacheService.Reasons[2].
            int index = Reasons.IndexOf(item);
            if (index == 0)
            {
                SeletedReason = null;
            }
            else
            {
                SeletedReason = mCacheService.Reasons[index - 1];
            }
        }

        public MvxCommand RequestSubDateFromClickCommand => mRequestSubDateFromClickCommand ?? (mRequestSubDateFromClickCommand = new MvxCommand(RequestSubDateFromClick));
        private void RequestSubDateFromClick() 
        {
            if (View != null)
            {
                // The current date is passed in, and the callback stores whatever date the view
                // reports, which also refreshes the text.
                View.ShowDatePicker(RequestSubDateFrom, (date) =>
                {
                    RequestSubDateFrom = date;
                });
            }
        }

        public MvxCommand RequestSubDateToClickCommand => mRequestSubDateToClickCommand ?? (mRequestSubDateToClickCommand = new MvxCommand(RequestSubDateToClick));
        private void RequestSubDateToClick()
        {
            if (View != null)
            {
                View.ShowDatePicker(RequestSubDateTo, (date) =>
                {
                    RequestSubDateTo = date;
                });
            }
        }

        public MvxCommand<string> RequestStatusClickCommand => mRequestStatusClickCommand ?? (mRequestStatusClickCommand = new MvxCommand<string>(RequestStatusClick));
        private void RequestStatusClick(string status)
        {
            // Toggles the display name. The list is changed in place, so the change has to be
            // raised explicitly.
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

        public MvxCommand ResetClickCommand => mResetClickCommand ?? (mResetClickCommand = new MvxCommand(ResetClick));
        /// <summary>
        /// Only the view model's fields change; mCacheService.OTRequestFilter keeps its old values
        /// until SaveClickAsync runs, and the Android first-click flags are not reset.
        /// </summary>
        private void ResetClick()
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

        public MvxCommand SaveClickCommand => mSaveClickCommand ?? (mSaveClickCommand = new MvxCommand(SaveClickAsync));

        private async void SaveClickAsync()
        {
            string statusText = null;
            string oTType = null;
            // Codes are joined in selection order: names whose codes are A then C give "A,C", and
            // no selection leaves null. Each name must exist in OTRequestStatuses, since First
            // throws when none matches.
            if (SelectedStatuses.Count > 0)
            {
                statusText = mCacheService.OTRequestStatuses.First(item => item.StatusName.Equals(SelectedStatuses[0])).StatusCode;
                for (int i = 1; i < SelectedStatuses.Count; i++)
                {
                    var statusCode = mCacheService.OTRequestStatuses.First(item => item.StatusName.Equals(SelectedStatuses[i])).StatusCode;
                    statusText = statusText + "," + statusCode;
                }
            }

            // The "Show All" entry at index 0 leaves oTType null, so no OT type filter is stored.
            if (!SelectedOTTypeText.Equals(OTTypes[0]))
            {
                oTType = SelectedOTTypeText;
            }

            // These write into the cached filter object itself, so anything later reading
            // mCacheService.OTRequestFilter sees the new values.
            mCacheService.OTRequestFilter.FromDateTime = RequestSubDateFrom;
            mCacheService.OTRequestFilter.EndDateTime = RequestSubDateTo;
            mCacheService.OTRequestFilter.OTType = oTType;
            mCacheService.OTRequestFilter.Status = statusText;
            mCacheService.OTRequestFilter.JobTypeID = SelectedJobType != null ? SelectedJobType.ObjectID : null;
            mCacheService.OTRequestFilter.ReasonForOTID = SeletedReason != null ? SeletedReason.ObjectID : null;

            // Published only after the filter is updated, so subscribers that refresh OTRequest
            // data read the new criteria; the view model closes afterwards.
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<OTRequest>(this, UpdateType.Refresh), false);
            await mNavigationService.Close(this);
        }
    }
}
