/*
 * Turns one TrackingHistory entry into the fields of a history row: technician name, status text,
 * start time with its formatted text, and a location string. Assigning History derives all four
 * through their setters and raises its own notification last. A null entry shows "--" in each text
 * and clears the start time.
 */
using System;
using velvivex.core.Helpers;
using velvivex.core.Models;

namespace velvivex.core.ViewModels.Items
{
    public class TechnicianTrackingHistoryItemViewModel : BaseItemViewModel
    {
        #region Backing Field
        private TrackingHistory mHistory;
        private string mName;
        private DateTime? mStartTime;
        private string mStartTimeText;
        private string mLocation;
        private string mStatus;
        #endregion

        #region Constructor
        /// <summary>
        /// ParentVm is set before History, and the History setter does not read it.
        /// </summary>
        public TechnicianTrackingHistoryItemViewModel(TechnicianTrackingHistoryViewModel viewModel, TrackingHistory history)
        {
            ParentVm = viewModel;
            History = history;
        }
        #endregion

        #region Properties
        public TechnicianTrackingHistoryViewModel ParentVm { get; set; }
        public TrackingHistory History
        {
            get
            {
                return mHistory;
            }
            set
            {
                mHistory = value;
                if (value != null)
                {
                    StartTime = value.StartTime;
                    Status = value.StatusText;
                    Name = value.TechnicianName;
                    // Location puts longitude, then latitude, on two lines, each in the default
                    // string form of its value; for example, Longitude 103.85 and Latitude 1.29
                    // give "103.85\n1.29". string.Format writes a null argument as an empty
                    // string.
                    Location = string.Format("{0}\n{1}", value.Longitude, value.Latitude);
                }
                else
                {
                    Name = "--";
                    Status = "--";
                    // Clearing StartTime through its setter also sets StartTimeText to "--".
                    StartTime = null;
                    Location = "--";
                }
                RaisePropertyChanged(() => History);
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

        public DateTime? StartTime
        {
            get
            {
                return mStartTime;
            }
            set
            {
                mStartTime = value;
                // A null start time shows "--"; otherwise DateHelper.ToDateTimeString gives the
                // text.
                StartTimeText = value.HasValue ? DateHelper.ToDateTimeString(value) : "--";
                RaisePropertyChanged(() => StartTime);
            }
        }

        public string StartTimeText
        {
            get
            {
                return mStartTimeText;
            }
            set
            {
                mStartTimeText = value;
                RaisePropertyChanged(() => StartTimeText);
            }
        }

        public string Location
        {
            get
            {
                return mLocation;
            }
            set
            {
                mLocation = value;
                RaisePropertyChanged(() => Location);
            }
        }

        public string Status
        {
            get
            {
                return mStatus;
            }
            set
            {
                mStatus = value;
                RaisePropertyChanged(() => Status);
            }
        }
        #endregion

    }
}
