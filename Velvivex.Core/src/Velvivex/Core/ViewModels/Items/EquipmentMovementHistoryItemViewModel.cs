/*
 * Presents one equipment movement record as a list row, copying its fields into bindable
 * properties whenever History is assigned. The constructor sets IsCallback before History because
 * the History setter reads IsCallback to choose which of the record's dates to show. In the
 * reverse order the date would be picked using the default of false. Date and DateTime are
 * coupled: assigning Date rewrites the DateTime text, while writing DateTime alone leaves Date
 * untouched. Every setter raises a notification with its own property name.
 */
using System;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using MvvmCross.ViewModels;

namespace Velvivex.Core.ViewModels.Items
{
    /// <summary>
    /// Row for one equipment movement; the date shown depends on IsCallback.
    /// </summary>
    public class EquipmentMovementHistoryItemViewModel : BaseItemViewModel
    {
        private EquipmentMovementHistory mHistory;
        private string mERPPRNumber;
        private string mTechnicianCode;
        private string mDescription;
        private string mStatus;
        /// <summary>
        /// Nullable; a null value makes the Date setter write "--" as the DateTime text.
        /// </summary>
        private DateTime? mDate;
        private string mDateTime;
        private string mTMSCode;
        private string mDefectCause;
        private bool mIsCallback;

        /// <summary>
        /// isCallback chooses which record date is shown, and a null history turns the text
        /// properties into "--".
        /// </summary>
        public EquipmentMovementHistoryItemViewModel(EquipmentMovementHistoryViewModel viewModel, EquipmentMovementHistory history, bool isCallback)
        {
            ParentVm = viewModel;
            IsCallback = isCallback;
            History = history;
        }

        public EquipmentMovementHistoryViewModel ParentVm { get; set; }

        public EquipmentMovementHistory History
        {
            get { return mHistory; }
            set
            {
                mHistory = value;
                if (value != null)
                {
                    // Text fields are copied as they are, with no "--" fallback, so a null in the
                    // record stays null here.
                    ERPPRNumber = value.ERPPRNumber;
                    Description = value.WorkDescription;
                    TMSCode = value.TMSCode;
                    DefectCause = value.DefectCause;
                    // Changing IsCallback later does not refresh Date; History must be set again
                    // for the other date to show.
                    if (IsCallback)
                    {
                        // For example, with IsCallback true and a record whose CreatedDateTime is
                        // null, Date becomes null and DateTime reads "--" even when
                        // ScheduledStartDateTime has a value.
                        Date = value.CreatedDateTime;
                    }
                    else
                    {
                        Date = value.ScheduledStartDateTime;
                    }
                    // Status takes the record's StatusString text.
                    Status = value.StatusString;
                    TechnicianCode = value.TechnicianCode;
                }
                else
                {
                    Status = "--";
                    ERPPRNumber = "--";
                    TechnicianCode = "--";
                    Description = "--";
                    // Only the text is reset here, so Date keeps its earlier value when History
                    // becomes null.
                    DateTime = "--";
                    DefectCause = "--";
                    TMSCode = "--";
                }
                // Raised after all field notifications, so a History listener sees the updated
                // row.
                RaisePropertyChanged("History");
            }
        }

        public string ERPPRNumber
        {
            get { return mERPPRNumber; }
            set
            {
                mERPPRNumber = value;
                RaisePropertyChanged("ERPPRNumber");
            }
        }

        public string TechnicianCode
        {
            get { return mTechnicianCode; }
            set
            {
                mTechnicianCode = value;
                RaisePropertyChanged("TechnicianCode");
            }
        }

        public string Description
        {
            get { return mDescription; }
            set
            {
                mDescription = value;
                RaisePropertyChanged("Description");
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

        public DateTime? Date
        {
            get { return mDate; }
            set
            {
                mDate = value;
                // Setting Date also overwrites the DateTime text, "--" when the date is null.
                DateTime = mDate != null ? mDate.ToDateTimeString() : "--";
                // DateTime is rewritten and announced before this notification, so a listener on
                // Date already finds the matching text.
                RaisePropertyChanged("Date");
            }
        }
        /// <summary>
        /// Writing this property directly, as the null-History branch does, leaves Date unchanged,
        /// so the two can disagree until Date is set again.
        /// </summary>
        public string DateTime
        {
            get { return mDateTime; }
            set
            {
                mDateTime = value;
                RaisePropertyChanged("DateTime");
            }
        }

        public string TMSCode
        {
            get { return mTMSCode; }
            set
            {
                mTMSCode = value;
                RaisePropertyChanged("TMSCode");
            }
        }

        public string DefectCause
        {
            get { return mDefectCause; }
            set
            {
                mDefectCause = value;
                RaisePropertyChanged("DefectCause");
            }
        }

        /// <summary>
        /// Within this class it is read only by the History setter, at the moment History is
        /// assigned.
        /// </summary>
        public bool IsCallback
        {
            get { return mIsCallback; }
            set
            {
                mIsCallback = value;
                RaisePropertyChanged("IsCallback");
            }
        }
    }
}
