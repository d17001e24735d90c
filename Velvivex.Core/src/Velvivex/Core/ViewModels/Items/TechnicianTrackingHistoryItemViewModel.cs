/*
 * Wraps one TrackingHistory record as a row of TechnicianTrackingHistoryViewModel, showing the
 * technician name, status text, start time and coordinates. The History setter fills all display
 * properties, and StartTime also keeps StartTimeText in step through ToDateTimeString. A null
 * record puts "--" in every field.
 */
using System;
using Velvivex.Core.Models;
using Velvivex.Core.Helpers;

namespace Velvivex.Core.ViewModels.Items
{
    public class TechnicianTrackingHistoryItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Owning view model. It is stored here but not read by this class.
        /// </summary>
        public TechnicianTrackingHistoryViewModel ParentVm { get; set; }
        private TrackingHistory mHistory;

        public TechnicianTrackingHistoryItemViewModel(TechnicianTrackingHistoryViewModel viewModel, TrackingHistory history)
        {
            ParentVm = viewModel;
            History = history;
        }

        public TrackingHistory History
        {
            get { return mHistory; }
            set
            {
                mHistory = value;
                if (value != null)
                {
                    StartTime = value.StartTime;
                    // Status and name are copied as they are, with no "--" fallback, so nulls pass
                    // through.
                    Status = value.StatusText;
                    Name = value.TechnicianName;
                    // Longitude comes first and latitude second, on separate lines. For example,
                    // longitude 103.8 and latitude 1.3 give "103.8\n1.3".
                    Location = $"{value.Longitude}\n{value.Latitude}";
                }
                else
                {
                    Name = "--";
                    Status = "--";
                    StartTime = null;
                    Location = "--";
                }
                RaisePropertyChanged("History");
            }
        }

        private string mName;
        public string Name
        {
            get { return mName; }
            set
            {
                mName = value;
                RaisePropertyChanged("Name");
            }
        }

        private DateTime? mStartTime;
        public DateTime? StartTime
        {
            get { return mStartTime; }
            set
            {
                mStartTime = value;
                // A null time gives "--". Any other value is formatted by the helper.
                StartTimeText = value.HasValue ? value.ToDateTimeString() : "--";
                RaisePropertyChanged("StartTime");
            }
        }

        private string mStartTimeText;
        public string StartTimeText
        {
            get { return mStartTimeText; }
            set
            {
                mStartTimeText = value;
                RaisePropertyChanged("StartTimeText");
            }
        }

        private string mLocation;
        /// <summary>
        /// Coordinate text built by the History setter, or "--" when there is no record.
        /// </summary>
        public string Location
        {
            get { return mLocation; }
            set
            {
                mLocation = value;
                RaisePropertyChanged("Location");
            }
        }

        private string mStatus;
        public string Status
        {
            get { return mStatus; }
            set
            {
                mStatus = value;
                RaisePropertyChanged("Status");
            }
        }
    }
}
