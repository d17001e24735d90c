/*
 * Wraps one TechnicianMovementHistory entry as a row of WorkAssignmentHistoryViewModel, showing
 * the technician's name, status, and start and end times. The History setter drives the display
 * properties. Each time property also refreshes its text form through ToDateTimeString, with "--"
 * for a missing time. The setter ends by raising change notification for History.
 */
using System;
using Velvivex.Core.Models;
using Velvivex.Core.Helpers;

namespace Velvivex.Core.ViewModels.Items
{
    public class TechnicianMovementHistoryItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Owning history view model. It is stored here but not used by this class.
        /// </summary>
        public WorkAssignmentHistoryViewModel ParentVm { get; set; }
        private TechnicianMovementHistory mHistory;

        /// <summary>
        /// The setter runs from the constructor, so the display fields are filled before the row is
        /// used.
        /// </summary>
        public TechnicianMovementHistoryItemViewModel(WorkAssignmentHistoryViewModel viewModel, TechnicianMovementHistory history)
        {
            ParentVm = viewModel;
            History = history;
        }

        public TechnicianMovementHistory History
        {
            get { return mHistory; }
            set
            {
                mHistory = value;
                if (value != null)
                {
                    StartTime = value.StartTime;
                    EndTime = value.EndTime;
                    // Status is copied as it is, with no "--" fallback.
                    Status = value.Status;
                    // The name has two fallbacks: a missing technician record or a null
                    // TechnicianName both give "--".
                    if (value.Technician != null)
                    {
                        Name = value.Technician.TechnicianName ?? "--";
                    }
                    else
                    {
                        Name = "--";
                    }
                }
                else
                {
                    // A null entry resets the name and status to "--". Clearing the times sets
                    // both text properties to "--" through their setters.
                    Name = "--";
                    Status = "--";
                    StartTime = null;
                    EndTime = null;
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
        /// <summary>
        /// Display form of StartTime, rewritten whenever StartTime is set.
        /// </summary>
        public string StartTimeText
        {
            get { return mStartTimeText; }
            set
            {
                mStartTimeText = value;
                RaisePropertyChanged("StartTimeText");
            }
        }

        private DateTime? mEndTime;
        public DateTime? EndTime
        {
            get { return mEndTime; }
            set
            {
                mEndTime = value;
                // Same derivation as StartTimeText, applied to EndTime.
                EndTimeText = value.HasValue ? value.ToDateTimeString() : "--";
                RaisePropertyChanged("EndTime");
            }
        }

        private string mEndTimeText;
        public string EndTimeText
        {
            get { return mEndTimeText; }
            set
            {
                mEndTimeText = value;
                RaisePropertyChanged("EndTimeText");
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
