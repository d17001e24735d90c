/*
 * Presents one TechnicianMovementHistory entry as a bindable row for
 * WorkAssignmentHistoryViewModel. Assigning History copies the technician name, status and start
 * and end times into separate properties, and each time setter also produces a display string, so
 * views can bind to text rather than raw dates. Missing names and times are shown as "--".
 */
using System;
using velvivex.core.Helpers;
using velvivex.core.Models;

namespace velvivex.core.ViewModels.Items
{
    public class TechnicianMovementHistoryItemViewModel : BaseItemViewModel
    {
        private TechnicianMovementHistory mHistory;
        private string mName;
        private DateTime? mStartTime;
        private string mStartTimeText;
        private DateTime? mEndTime;
        private string mEndTimeText;
        private string mStatus;

        public TechnicianMovementHistoryItemViewModel(WorkAssignmentHistoryViewModel viewModel, TechnicianMovementHistory history)
        {
            ParentVm = viewModel;
            // All display fields are filled through the History setter, so passing null here still
            // produces "--" placeholders.
            History = history;
        }

        public WorkAssignmentHistoryViewModel ParentVm { get; set; }

        public TechnicianMovementHistory History
        {
            get { return mHistory; }
            set
            {
                mHistory = value;
                if (value != null)
                {
                    // Assigning StartTime and EndTime through their setters also fills
                    // StartTimeText and EndTimeText.
                    StartTime = value.StartTime;
                    EndTime = value.EndTime;
                    // Status is copied without a fallback, so a null status stays null here, while
                    // a null History gives "--".
                    Status = value.Status;
                    // Both a missing Technician and a Technician with a null name give "--".
                    Name = value.Technician != null ? value.Technician.TechnicianName ?? "--" : "--";
                }
                else
                {
					Name = "--";
					Status = "--";
					StartTime = null;
					EndTime = null;
                }
                RaisePropertyChanged("History");
            }
        }

		public string Name
		{
            get { return mName; }
            set
            {
                mName = value;
                RaisePropertyChanged("Name");
            }
		}

        public DateTime? StartTime
        {
            get { return mStartTime; }
            set
            {
                mStartTime = value;
				// A null time gives "--" without calling the formatter; otherwise ToDateTimeString
				// from the Helpers namespace formats it.
				StartTimeText = value != null ? value.ToDateTimeString() : "--";
                RaisePropertyChanged("StartTime");
            }
        }
        public string StartTimeText
        {
            get { return mStartTimeText; }
            set
            {
                mStartTimeText = value;
                // Every setter in this class raises change notification on each assignment, even
                // when the value is unchanged.
                RaisePropertyChanged("StartTimeText");
            }
        }

        public DateTime? EndTime
        {
            get { return mEndTime; }
            set
            {
                mEndTime = value;
				// Same rule as StartTime: null becomes "--".
				EndTimeText = value != null ? value.ToDateTimeString() : "--";
                RaisePropertyChanged("EndTime");
            }
        }
		public string EndTimeText
		{
            get { return mEndTimeText; }
            set
            {
                mEndTimeText = value;
                RaisePropertyChanged("EndTimeText");
            }
		}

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
