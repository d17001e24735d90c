/*
 * Builds the display fields of one overtime request row from a BriefOTRequest: technician name,
 * start, end and created times, type, remarks, request number, status text and a stamp color keyed
 * on the current activity code. Assigning OTRequest derives every field through its own setter,
 * and each of the three date setters also derives a text, from DateHelper or "--" when null. A
 * missing technician, activity or request falls back to "--" or a fixed stamp color.
 */
using System;
using velvivex.core.Helpers;
using velvivex.core.Models;

namespace velvivex.core.ViewModels.Items
{
    public class OtRequestItemViewModel : BaseItemViewModel
    {
        #region Backing Fields
        private BriefOTRequest mOTRequest;
        private string mEmployeeFullName;

        private DateTime? mStartDateTime;
        private string mStartDateTimeText;

        private DateTime? mEndDateTime;
        private string mEndDateTimeText;

        private DateTime? mCreatedDateTime;
        private string mCreatedDateTimeText;
        private string mOTType;
        private string mRemarks;
        private string mRequestNumber;
        private string mStatus;
        private string mStampColor;
        #endregion

        #region Constructors
        /// <summary>
        /// For a null request the texts show "--" and the dates are null; OTType isn't assigned in
        /// that case, so on a new row it stays null.
        /// </summary>
        public OtRequestItemViewModel(BriefOTRequest request)
        {
            OTRequest = request;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter stores the model, fills every derived field, and raises the OTRequest
        /// notification last, after all the derived ones.
        /// </summary>
        public BriefOTRequest OTRequest
        {
            get
            {
                return mOTRequest;
            }
            set
            {
                mOTRequest = value;
                if (value != null)
                {
                    StartDateTime = value.StartDateTime;
                    EndDateTime = value.EndDateTime;
                    CreatedDateTime = value.CreatedDateTime;
                    // Remarks and OTType are copied as given, with no "--" fallback.
                    Remarks = value.Remarks;
                    OTType = value.OTType;
                    // Only a null ObjectNumber gives "--"; an empty one stays empty.
                    RequestNumber = value.ObjectNumber ?? "--";
                    // Without a technician the name shows "--"; a technician with a null
                    // TechnicianName shows null.
                    if (value.Technician != null)
                    {
                        EmployeeFullName = value.Technician.TechnicianName;
                    }
                    else
                    {
                        EmployeeFullName = "--";
                    }

                    if (value.CurrentActivity != null)
                    {
                        // A null activity name shows "--", while the color still follows the code.
                        Status = value.CurrentActivity.CurrentActivityName ?? "--";
                        // These groups differ from the job rows: "Approved" has its own color, and
                        // only "PendingApproval" is in the approval group. "Rejected" and both
                        // cancel spellings share one color, "Draft" and both query spellings
                        // another, and every other code, null included, gets the default. For
                        // example, "PendingManagerApproval" falls to the default here.
                        switch (value.CurrentActivity.CurrentActivityCode)
                        {
                            case "Approved":
                                StampColor = "#50e3c2";
                                break;
                            case "PendingApproval":
                                StampColor = "#3294ca";
                                break;
                            case "Rejected":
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
                        // With no activity object the status falls back to the request's own
                        // CurrentActivityName and then to "--", and the stamp takes the Draft
                        // group's color.
                        Status = value.CurrentActivityName ?? "--";
                        StampColor = "#8a8fab";
                    }
                }
                else
                {
                    // Clearing the three dates through their setters also sets each date text to
                    // "--".
                    StartDateTime = null;
					EndDateTime = null;
					CreatedDateTime = null;
                    EmployeeFullName = "--";
                    Remarks = "--";
                    Status = "--";
                    RequestNumber = "--";
                    StampColor = "#8a8fab";
                }
                RaisePropertyChanged(() => OTRequest);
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

        public DateTime? StartDateTime
        {
            get
            {
                return mStartDateTime;
            }
            set
            {
                mStartDateTime = value;
                // A null start shows "--"; otherwise DateHelper.ToDateTimeString gives the text,
                // and its notification is raised before StartDateTime's.
                StartDateTimeText = mStartDateTime.HasValue ? DateHelper.ToDateTimeString(mStartDateTime) : "--";
                RaisePropertyChanged(() => StartDateTime);
            }
        }

        public string StartDateTimeText
        {
            get
            {
                return mStartDateTimeText;
            }
            set
            {
                mStartDateTimeText = value;
                RaisePropertyChanged(() => StartDateTimeText);
            }
        }

        public DateTime? EndDateTime
        {
            get
            {
                return mEndDateTime;
            }
            set
            {
                mEndDateTime = value;
                EndDateTimeText = mEndDateTime.HasValue ? DateHelper.ToDateTimeString(mEndDateTime) : "--";
                RaisePropertyChanged(() => EndDateTime);
            }
        }

        public string EndDateTimeText
        {
            get
            {
                return mEndDateTimeText;
            }
            set
            {
                mEndDateTimeText = value;
                RaisePropertyChanged(() => EndDateTimeText);
            }
        }

        public DateTime? CreatedDateTime
        {
            get
            {
                return mCreatedDateTime;
            }
            set
            {
                mCreatedDateTime = value;
                // Same rule as the start time: a null created time shows "--".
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

        public string OTType
        {
            get
            {
                return mOTType;
            }
            set
            {
                mOTType = value;
                RaisePropertyChanged(() => OTType);
            }
        }

        public string Remarks
        {
            get
            {
                return mRemarks;
            }
            set
            {
                mRemarks = value;
                RaisePropertyChanged(() => Remarks);
            }
        }

        public string RequestNumber
        {
            get
            {
                return mRequestNumber;
            }
            set
            {
                mRequestNumber = value;
                RaisePropertyChanged(() => RequestNumber);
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
        /// Holds a hex color string, chosen in the OTRequest setter from the activity code.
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
