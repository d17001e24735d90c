/*
 * Adapts a WeeklyClaim into display-ready fields for a claims list row. The Claim setter is the
 * single entry point: it takes the technician name, claim number and current activity name from
 * the model, parses the week string into Date, and copies the creation time. The Date and
 * CreatedDateTime setters then derive their matching text properties. Absent data is shown as
 * "--", and a null claim resets each field the setter would otherwise fill.
 */
using System;
using velvivex.core.Helpers;
using velvivex.core.Models;

namespace velvivex.core.ViewModels.Items
{
    #region WeeklyClaimItemViewModel
    public class WeeklyClaimItemViewModel : BaseItemViewModel
    {
        private WeeklyClaim mClaim;
        private string mEmployeeFullName;
        private DateTime? mDate;
        private string mDateText;
        private DateTime? mCreatedDateTime;
        private string mCreatedDateTimeText;
        private DateTime? mCreateDateTime;
        private string mCreateDateTimeText;
        private string mClaimNumber;
        private string mStatus;

        public WeeklyClaimItemViewModel(WeeklyClaim claim)
        {
            // Routing through the Claim setter means a null claim still yields "--" placeholders
            // instead of null fields.
            Claim = claim;
        }

        public WeeklyClaim Claim
        {
            get { return mClaim; }
            set
            {
                mClaim = value;
                if (value != null)
                {
                    // Only a missing Technician gives "--"; a Technician whose name is null passes
                    // that null through, unlike Status below.
                    EmployeeFullName = value.Technician != null ? value.Technician.TechnicianName : "--";
                    // Date is read from the claim's week string; when that is not a date,
                    // DateText shows "--".
                    DateTime week;
                    // DateTime.TryParse with no format or culture uses the current culture, so
                    // whether a given week string parses can depend on device settings.
                    Date = DateTime.TryParse(value.WeekOfClaims, out week) ? week : (DateTime?)null;
                    CreatedDateTime = value.CreatedDateTime;
                    // ObjectNumber is copied as is and may be null when the claim exists, whereas
                    // a null claim gives "--".
                    ClaimNumber = value.ObjectNumber;
                    // Status falls back to "--" both when there is no current activity and when
                    // the activity has no name.
                    Status = value.CurrentActivity != null ? value.CurrentActivity.CurrentActivityName ?? "--" : "--";
                }
                else
                {
                    EmployeeFullName = "--";
                    ClaimNumber = "--";
                    // Assigning null through the setters also sets DateText and
                    // CreatedDateTimeText to "--".
                    Date = null;
                    CreatedDateTime = null;
                    Status = "--";
                }
                RaisePropertyChanged("Claim");
            }
        }

        public string EmployeeFullName
        {
            get { return mEmployeeFullName; }
            set
            {
                mEmployeeFullName = value;
                RaisePropertyChanged("EmployeeFullName");
            }
        }

        public DateTime? Date
        {
            get { return mDate; }
            set
            {
                mDate = value;
                // Null maps to "--"; otherwise ToDateTimeString from the Helpers namespace formats
                // the value.
                DateText = mDate != null ? mDate.ToDateTimeString() : "--";
                RaisePropertyChanged("Date");
            }
        }
        public string DateText
        {
            get { return mDateText; }
            set
            {
                mDateText = value;
                RaisePropertyChanged("DateText");
            }
        }

        public DateTime? CreatedDateTime
        {
            get { return mCreatedDateTime; }
            set
            {
                mCreatedDateTime = value;
                // Same rule as Date: a null creation time shows "--".
                CreatedDateTimeText = mCreatedDateTime != null ? mCreatedDateTime.ToDateTimeString() : "--";
                RaisePropertyChanged("CreatedDateTime");
            }
        }

        public string CreatedDateTimeText
        {
            get { return mCreatedDateTimeText; }
            set
            {
                mCreatedDateTimeText = value;
                RaisePropertyChanged("CreatedDateTimeText");
            }
        }

        public DateTime? CreateDateTime
        {
            get { return mCreateDateTime; }
            set
            {
                mCreateDateTime = value;
                // Unlike Date and CreatedDateTime, a null value here yields an empty
                // CreateDateTimeText rather than "--".
                CreateDateTimeText = mCreateDateTime != null ? mCreateDateTime.ToDateTimeString() : string.Empty;
                RaisePropertyChanged("CreateDateTime");
            }
        }

        public string CreateDateTimeText
        {
            get { return mCreateDateTimeText; }
            set
            {
                mCreateDateTimeText = value;
                RaisePropertyChanged("CreateDateTimeText");
            }
        }

        public string ClaimNumber
        {
            get { return mClaimNumber; }
            set
            {
                mClaimNumber = value;
                // Setters here raise change notification on every assignment, even when the new
                // value equals the old one.
                RaisePropertyChanged("ClaimNumber");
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
    #endregion
}
