/*
 * Turns one WeeklyClaim into display values for a list row. Assigning Claim, from the constructor
 * or later, copies the technician name, parsed week, creation time, object number and activity
 * name into their own properties, using "--" where a nested object is absent or the claim itself
 * is null. The Date and CreatedDateTime setters then fill their text twins, so each value and its
 * text stay in step. Each setter raises its own change notification, and Claim's is raised last,
 * after all derived values.
 */
using System;
using Velvivex.Core.Models;
using Velvivex.Core.Helpers;

namespace Velvivex.Core.ViewModels.Items
{
    /// <summary>
    /// Row for one weekly claim. Display values are derived in the Claim setter.
    /// </summary>
    public class WeeklyClaimItemViewModel : BaseItemViewModel
    {
        private WeeklyClaim mClaim;

        public WeeklyClaimItemViewModel(WeeklyClaim claim)
        {
            // Assigning through the property rather than the field runs the derivation, so a null
            // claim still gives "--" placeholders instead of null texts.
            Claim = claim;
        }

        public WeeklyClaim Claim
        {
            get { return mClaim; }
            set
            {
                // The field is stored before anything is derived, so a handler reacting to a
                // derived property's notification already sees the new Claim.
                mClaim = value;
                if (value != null)
                {
                    if (value.Technician != null)
                    {
                        // TechnicianName has no "--" fallback.
                        EmployeeFullName = value.Technician.TechnicianName;
                    }
                    else
                    {
                        EmployeeFullName = "--";
                    }
                    // The claim's week is a string; when it does not read as a date, DateText
                    // shows "--".
                    Date = DateTime.TryParse(value.WeekOfClaims, out var week) ? week : null;
                    // This setter also fills CreatedDateTimeText; CreateDateTime and its text are
                    // left as they were.
                    CreatedDateTime = value.CreatedDateTime;
                    // ObjectNumber is copied without a "--" fallback.
                    ClaimNumber = value.ObjectNumber;
                    if (value.CurrentActivity != null)
                    {
                        // An activity that is present but has a null name also shows "--".
                        Status = value.CurrentActivity.CurrentActivityName ?? "--";
                    } else
                    {
                        Status = "--";
                    }
                }
                else
                {
                    EmployeeFullName = "--";
                    ClaimNumber = "--";
                    // Setting Date to null makes DateText "--" through the Date setter, and
                    // CreatedDateTime on the next line does the same for its text.
                    Date = null;
                    CreatedDateTime = null;
                    Status = "--";
                }
                RaisePropertyChanged("Claim");
            }
        }

        private string mEmployeeFullName;
        public string EmployeeFullName
        {
            get { return mEmployeeFullName; }
            set
            {
                // There is no equality check, so every assignment raises a notification, even when
                // the value is unchanged.
                mEmployeeFullName = value;
                RaisePropertyChanged("EmployeeFullName");
            }
        }

        private DateTime? mDate;
        public DateTime? Date
        {
            get { return mDate; }
            set
            {
                mDate = value;
                // DateText is set and notified before Date itself. For example, a week string that
                // fails to parse arrives here as null and shows as "--".
                DateText = mDate.HasValue ? mDate.ToDateTimeString() : "--";
                RaisePropertyChanged("Date");
            }
        }

        private string mDateText;
        public string DateText
        {
            get { return mDateText; }
            set
            {
                mDateText = value;
                RaisePropertyChanged("DateText");
            }
        }

        private DateTime? mCreatedDateTime;
        public DateTime? CreatedDateTime
        {
            get { return mCreatedDateTime; }
            set
            {
                mCreatedDateTime = value;
                CreatedDateTimeText = mCreatedDateTime.HasValue ? mCreatedDateTime.ToDateTimeString() : "--";
                RaisePropertyChanged("CreatedDateTime");
            }
        }

        private string mCreatedDateTimeText;
        public string CreatedDateTimeText
        {
            get { return mCreatedDateTimeText; }
            set
            {
                mCreatedDateTimeText = value;
                RaisePropertyChanged("CreatedDateTimeText");
            }
        }

        /// <summary>
        /// Not set by the Claim setter. Its text falls back to an empty string, not "--" like
        /// CreatedDateTime.
        /// </summary>
        private DateTime? mCreateDateTime;
        public DateTime? CreateDateTime
        {
            get { return mCreateDateTime; }
            set
            {
                mCreateDateTime = value;
                CreateDateTimeText = mCreateDateTime.HasValue ? mCreateDateTime.ToDateTimeString() : string.Empty;
                RaisePropertyChanged("CreateDateTime");
            }
        }

        private string mCreateDateTimeText;
        public string CreateDateTimeText
        {
            get { return mCreateDateTimeText; }
            set
            {
                mCreateDateTimeText = value;
                RaisePropertyChanged("CreateDateTimeText");
            }
        }

        private string mClaimNumber;
        public string ClaimNumber
        {
            get { return mClaimNumber; }
            set
            {
                mClaimNumber = value;
                // This can hold null when a non-null claim has a null ObjectNumber, because only a
                // null claim gives "--" here.
                RaisePropertyChanged("ClaimNumber");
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
