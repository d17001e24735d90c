/*
 * Lets the user edit a claim filter. Initialize loads the saved dates and comma-separated status
 * codes from us.ClaimFilter, and maps the codes to display names through us.ClaimStatuses. The two
 * date commands ask View for a picker and write the chosen date back, and status taps toggle names
 * in SelectedStatuses. Save turns the names back into codes, writes the dates and codes to
 * us.ClaimFilter, publishes a refresh message for BriefClaim and closes. Nothing reaches
 * us.ClaimFilter except through save, so reset and plain closing leave the stored filter
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

using velvivex.core.Services;
using velvivex.core.Enums;
using velvivex.core.Models;
using velvivex.core.Helpers;
using velvivex.core.Constants;
using velvivex.core.Messengers;

namespace velvivex.core.ViewModels
{
	public class FilterClaimViewModel : BaseViewModel
	{
        #region Variable
        private ClaimType mClaimType;
        /// <summary>
        /// Both lists start empty rather than null, so SelectedStatuses.Contains and any bindings
        /// work before Initialize replaces them.
        /// </summary>
        private List<string> mClaimStatuses = new List<string>();
        private List<string> mSelectedStatuses = new List<string>();
        private DateTime? mClaimDateFrom;
        private string mClaimDateFromText;
        private DateTime? mClaimDateTo;
        private string mClaimDateToText;

        private MvxCommand mClaimDateFromClickCommand;
        private MvxCommand mClaimDateToClickCommand;
        private MvxCommand<string> mClaimStatusClickCommand;
        private MvxCommand mResetClickCommand;
        private MvxCommand mSaveClickCommand;
        #endregion

        #region Constructor
        public FilterClaimViewModel(IMvxNavigationService navigationService,
                                          IMessageboxService messageboxService,
                                          IPlatformService platformService,
                                          IProgressService progressService,
                                          IApiService apiService,
                                          ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }
        #endregion

        #region View
        /// <summary>
        /// Set from outside this class; while it is null the two date commands do nothing.
        /// </summary>
        public IFilterClaimView View { get; set; }
        #endregion

        #region Property
        public ClaimType ClaimType
        {
            get { return mClaimType; }
            set
            {
                mClaimType = value;
                RaisePropertyChanged(() => ClaimType);
            }
        }

        public DateTime? ClaimDateFrom
        {
            get { return mClaimDateFrom; }
            set
            {
                mClaimDateFrom = value;
                // Keeps the text in step with the date: a null date gives an empty string,
                // otherwise DateHelper formats it, and the text setter raises its own change
                // notice.
                ClaimDateFromText = mClaimDateFrom.HasValue ? DateHelper.ToDateString(mClaimDateFrom) : string.Empty;
                RaisePropertyChanged(() => ClaimDateFrom);
            }
        }

        public string ClaimDateFromText
        {
            get { return mClaimDateFromText; }
            set
            {
                mClaimDateFromText = value;
                RaisePropertyChanged(() => ClaimDateFromText);
            }
        }

        public DateTime? ClaimDateTo
        {
            get { return mClaimDateTo; }
            set
            {
                mClaimDateTo = value;
                ClaimDateToText = mClaimDateTo.HasValue ? DateHelper.ToDateString(mClaimDateTo) : string.Empty;
                RaisePropertyChanged(() => ClaimDateTo);
            }
        }

        public string ClaimDateToText
        {
            get { return mClaimDateToText; }
            set
            {
                mClaimDateToText = value;
                RaisePropertyChanged(() => ClaimDateToText);
            }
        }

        public List<string> ClaimStatuses
        {
            get { return mClaimStatuses; }
            set
            {
                mClaimStatuses = value;
                RaisePropertyChanged(() => ClaimStatuses);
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

        #endregion

        #region Public Method
        /// <summary>
        /// Copies the saved filter into the editable properties. It creates us.ClaimFilter when
        /// missing, which SaveClickAsync relies on, since that method writes to us.ClaimFilter
        /// without a null check.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            if (us.ClaimFilter == null)
                us.ClaimFilter = new ClaimFilter();

            // new DateTime(ticks) makes a separate value with the same ticks and
            // DateTimeKind.Unspecified, whatever Kind the stored value had.
            if (us.ClaimFilter.FromDateTime.HasValue)
                ClaimDateFrom = new DateTime(us.ClaimFilter.FromDateTime.Value.Ticks);
            if (us.ClaimFilter.EndDateTime.HasValue)
                ClaimDateTo = new DateTime(us.ClaimFilter.EndDateTime.Value.Ticks);

            // With no known statuses both lists are emptied and any stored status codes are
            // ignored, since there are no names to show for them.
            if (us.ClaimStatuses.Count == 0)
            {
                ClaimStatuses = new List<string>();
                SelectedStatuses = new List<string>();
            }
            else
            {
                ClaimStatuses = new List<string>(us.ClaimStatuses.Select(item => item.StatusName));
                SelectedStatuses = new List<string>();
                if (!string.IsNullOrEmpty(us.ClaimFilter.Status))
                {
                    // Names and codes both come from us.ClaimStatuses in the same order, so a
                    // code's index also finds its name. A stored code missing from that list gives
                    // -1 and is skipped.
                    string[] status = us.ClaimFilter.Status.Split(',');
                    List<string> WorkflowStatusCodes = us.ClaimStatuses.Select(item => item.StatusCode).ToList();
                    // Example: codes A,B,C with names N1,N2,N3 and a stored Status of "C,A" give
                    // SelectedStatuses N3 then N1, following the stored order.
                    foreach (string st in status)
                    {
                        int index = WorkflowStatusCodes.IndexOf(st);
                        if (index >= 0)
                        {
                            SelectedStatuses.Add(ClaimStatuses[index]);
                        }
                    }
                    // SelectedStatuses was assigned before the items were added, and Add raises no
                    // notice, so bound views only see the items after this call.
                    RaisePropertyChanged(() => SelectedStatuses);
                }

            }
        }
        #endregion

        #region Command
        public MvxCommand ClaimDateFromClickCommand
        {
            get
            {
                // Created on first read and reused, so each read returns the same command
                // instance; the other command properties follow the same pattern.
                return mClaimDateFromClickCommand ??
                    (mClaimDateFromClickCommand = new MvxCommand(ClaimDateFromClick));
            }
        }

        void ClaimDateFromClick()
        {
            if (View != null)
            {
                View.ShowDatePicker(ClaimDateFrom, (date) =>
                {
                    ClaimDateFrom = date;
                });
            }
        }

        public MvxCommand ClaimDateToClickCommand
        {
            get
            {
                return mClaimDateToClickCommand ??
                    (mClaimDateToClickCommand = new MvxCommand(ClaimDateToClick));
            }
        }

        void ClaimDateToClick()
        {
            if (View != null)
            {
                View.ShowDatePicker(ClaimDateTo, (date) =>
                {
                    ClaimDateTo = date;
                });
            }
        }

        public MvxCommand<string> ClaimStatusClickCommand
        {
            get
            {
                return mClaimStatusClickCommand ??
                    (mClaimStatusClickCommand = new MvxCommand<string>(ClaimStatusClick));
            }
        }

        /// <summary>
        /// Toggles a display name: a name already selected is removed, otherwise appended, so tap
        /// order sets the order of codes written on save. Remove drops only the first match, and
        /// the notice is raised by hand because the list is changed in place.
        /// </summary>
        void ClaimStatusClick(string status)
        {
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
            get
            {
                return mResetClickCommand ??
                    (mResetClickCommand = new MvxCommand(ResetClick));
            }
        }

        /// <summary>
        /// Resets only the properties here; us.ClaimFilter keeps its values until SaveClickAsync
        /// runs.
        /// </summary>
        void ResetClick()
        {
            SetDefaultFilter();
        }

        public MvxCommand SaveClickCommand
        {
            get
            {
                return mSaveClickCommand ??
                    (mSaveClickCommand = new MvxCommand(SaveClickAsync));
            }
        }

        public object Statuses { get; set; }

        /// <summary>
        /// Maps each selected name back to its code and joins the codes with commas in selection
        /// order, so N3 then N1 gives "C,A". No selection leaves status null, which clears the
        /// stored status. First throws if a selected name is not in us.ClaimStatuses.
        /// </summary>
        async void SaveClickAsync()
        {
            string status = null;
            if (SelectedStatuses.Count > 0)
            {
                status = us.ClaimStatuses.First(item => item.StatusName.Equals(SelectedStatuses[0])).StatusCode;
                for (int i = 1; i < SelectedStatuses.Count; i++)
                {
                    string temp = us.ClaimStatuses.First(item => item.StatusName.Equals(SelectedStatuses[i])).StatusCode;
                    status = status + "," + temp;
                }
            }
            // The filter is written before the message is published, so it already holds the new
            // values when the refresh message goes out.
            us.ClaimFilter.FromDateTime = ClaimDateFrom;
            us.ClaimFilter.EndDateTime = ClaimDateTo;
            us.ClaimFilter.Status = status;

            var messenger = Mvx.Resolve<IMvxMessenger>();
            // A Refresh UpdateDataMessage for BriefClaim with its last two arguments null; it
            // signals a refresh rather than carrying changed items.
            messenger.Publish(new UpdateDataMessage<BriefClaim>(this, UpdateType.Refresh, null, null));
            await mNavigationService.Close(this);
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Clears both dates, which also clears their text, and replaces SelectedStatuses with a
        /// new empty list whose setter raises the change notice; ClaimStatuses stays as loaded.
        /// </summary>
        private void SetDefaultFilter()
        {
            ClaimDateFrom = null;
            ClaimDateTo = null;
            SelectedStatuses = new List<string>();
        }
        #endregion
    }
}
