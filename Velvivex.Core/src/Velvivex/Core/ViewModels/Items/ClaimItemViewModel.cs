/*
 * Turns one brief claim record into the display strings and stamp colour that a claim list row
 * binds to. Everything flows from the Claim setter: it copies or derives each field through the
 * other property setters, each of which raises its own change notification, and the two date
 * setters also fill their matching Text property. Missing data is mostly shown as "--", though a
 * few fields are copied as they are. The constructor assigns through Claim, so a row is fully
 * populated, or filled with placeholders, as soon as it is built.
 */
using System;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;

namespace Velvivex.Core.ViewModels.Items
{
    /// <summary>
    /// List row summarising a claim: technician, dates, number, status and the colour of the status
    /// stamp.
    /// </summary>
    public class ClaimItemViewModel : BaseItemViewModel
    {
        #region Backing Fields 
        /// <summary>
        /// Last claim given to the Claim setter; every other field here is derived from it at
        /// assignment time and is not recomputed if that claim object changes later.
        /// </summary>
        private BriefClaim mClaim;
        private string mEmployeeFullName;

        private DateTime? mDate;
        private string mDateText;

        private DateTime? mCreatedDateTime;
        private string mCreatedDateTimeText;

        private DateTime? mCreateDateTime;
        private string mCreateDateTimeText;

        private string mClaimNumber;
        private string mStatus;
        private string mStampColor;
        #endregion

        #region Constructors
        /// <summary>
        /// Going through the Claim setter rather than the backing field means a null claim still
        /// gets the placeholder values of the null branch below.
        /// </summary>
        public ClaimItemViewModel(BriefClaim claim)
        {
            Claim = claim;
        }
        #endregion

        #region Properties
        public BriefClaim Claim
        {
            get
            {
                return mClaim;
            }
            set
            {
                mClaim = value;
                if (value != null)
                {
                    // Only a missing technician gives "--"; a technician whose TechnicianName is
                    // null passes that null through, since there is no fallback here like the one
                    // used for Status.
                    if (value.Technician != null)
                    {
                        EmployeeFullName = value.Technician.TechnicianName;
                    }
                    else
                    {
                        EmployeeFullName = "--";
                    }
                    // Assigning through the setters fills DateText and CreatedDateTimeText as
                    // well, and a null date becomes "--".
                    Date = value.DateOfClaims;
                    CreatedDateTime = value.CreatedDateTime;
                    // ObjectNumber is copied with no "--" fallback, so a null number leaves
                    // ClaimNumber null.
                    ClaimNumber = value.ObjectNumber;
                    if (value.CurrentActivity != null)
                    {
                        Status = value.CurrentActivity.CurrentActivityName ?? "--";
                        // The stamp colour depends on the activity code, not on the shown name.
                        // Approved is green, pending is blue, rejected and cancelled are red, and
                        // draft and queried are grey. Any other code, including null, falls to
                        // orange.
                        switch (value.CurrentActivity.CurrentActivityCode)
                        {
                            // Matching is exact and case-sensitive, so a code such as "approved"
                            // in lower case misses this case and falls to the default colour.
                            case "Approved":
                                StampColor = "#50e3c2";
                                break;
                            case "PendingApproval":
                                StampColor = "#3294ca";
                                break;
                            case "Rejected":
                            // Both spellings of the cancelled code share the rejected colour.
                            case "Cancelled":
                            case "Cancel":
                                StampColor = "#ad091a";
                                break;
                            case "Draft":
                            case "Queried":
                            case "Query":
                                StampColor = "#8a8fab";
                                break;
                            default:
                                StampColor = "#f5a623";
                                break;
                        }
                    }
                    else
                    {
                        Status = "--";
                        // A claim with no current activity is stamped grey, the same as a draft.
                        StampColor = "#8a8fab";
                    }
                }
                else
                {
                    // Clearing Date and CreatedDateTime through their setters also resets both
                    // text fields to "--".
                    EmployeeFullName = "--";
                    ClaimNumber = "--";
					Date = null;
					CreatedDateTime = null;
                    Status = "--";
                    StampColor = "#8a8fab";
                }
                // Claim is announced last, so a listener reacting to it already sees every derived
                // field updated.
                RaisePropertyChanged(() => Claim);
            }
        }

        public string EmployeeFullName
        {
            get
            {
                return mEmployeeFullName;
            }
            set
            {
                mEmployeeFullName = value;
                RaisePropertyChanged(() => EmployeeFullName);
            }
        }

        /// <summary>
        /// DateText is written before Date is announced; for example, null stores null here and
        /// "--" in DateText, while any value is formatted by DateHelper.
        /// </summary>
        public DateTime? Date
        {
            get
            {
                return mDate;
            }
            set
            {
                mDate = value;
                DateText = mDate.HasValue ? DateHelper.ToDateTimeString(mDate) : "--";
                RaisePropertyChanged(() => Date);
            }
        }

        /// <summary>
        /// Writing DateText directly does not change Date, so the two can disagree until Date is
        /// set again.
        /// </summary>
        public string DateText
        {
            get
            {
                return mDateText;
            }
            set
            {
                mDateText = value;
                RaisePropertyChanged(() => DateText);
            }
        }
        /// <summary>
        /// Same pattern as Date: the text partner is rebuilt on every assignment, including when
        /// the same value is assigned again.
        /// </summary>
        public DateTime? CreatedDateTime
        {
            get
            {
                return mCreatedDateTime;
            }
            set
            {
                mCreatedDateTime = value;
                CreatedDateTimeText = mCreatedDateTime.HasValue ? DateHelper.ToDateTimeString(mCreatedDateTime) : "--";
                RaisePropertyChanged(() => CreatedDateTime);
            }
        }

        public string CreatedDateTimeText
        {
            get
            {
                return mCreatedDateTimeText;
            }
            set
            {
                mCreatedDateTimeText = value;
                RaisePropertyChanged(() => CreatedDateTimeText);
            }
        }

        /// <summary>
        /// Claim never sets this, so CreateDateTimeText stays null unless someone outside assigns
        /// it; when set with no value it is empty, not "--".
        /// </summary>
        public DateTime? CreateDateTime
        {
            get
            {
                return mCreateDateTime;
            }
            set
            {
                mCreateDateTime = value;
                CreateDateTimeText = mCreateDateTime.HasValue ? DateHelper.ToDateTimeString(mCreateDateTime) : string.Empty;
                RaisePropertyChanged(() => CreateDateTime);
            }
        }

        public string CreateDateTimeText
        {
            get
            {
                return mCreateDateTimeText;
            }
            set
            {
                mCreateDateTimeText = value;
                RaisePropertyChanged(() => CreateDateTimeText);
            }
        }

        public string ClaimNumber
        {
            get
            {
                return mClaimNumber;
            }
            set
            {
                mClaimNumber = value;
                RaisePropertyChanged(() => ClaimNumber);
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

        /// <summary>
        /// Holds the colour as a string exactly as the Claim setter picks it; nothing here checks
        /// its format.
        /// </summary>
        public string StampColor
        {
            get
            {
                return mStampColor;
            }
            set
            {
                mStampColor = value;
                RaisePropertyChanged(() => StampColor);
            }
        }
        #endregion
    }
}
