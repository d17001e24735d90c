/*
 * Wraps one BriefOTRequest as a list row, copying its times, remarks, type and number into
 * bindable properties and deriving a status label and stamp color. The OTRequest setter drives
 * everything: each date property it sets also refreshes its matching text property through
 * ToDateTimeString, with "--" for a missing date. A null request resets most fields to
 * placeholders. The setter ends by raising change notification for OTRequest.
 */
using Velvivex.Core.Models;
using Velvivex.Core.Helpers;
using System;
namespace Velvivex.Core.ViewModels.Items
{
    public class OtRequestItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Backing field for OTRequest, assigned only by its setter so the display fields follow
        /// it.
        /// </summary>
        private BriefOTRequest mOTRequest;

        public OtRequestItemViewModel(BriefOTRequest request)
        {
            // The constructor goes through the setter, so the display fields are ready as soon as
            // the item exists.
            OTRequest = request;
        }

        public BriefOTRequest OTRequest
        {
            get { return mOTRequest; }
            set
            {
                mOTRequest = value;
                if (value != null)
                {
                    // Each of these three assignments also sets the matching *Text property.
                    StartDateTime = value.StartDateTime;
                    EndDateTime = value.EndDateTime;
                    CreatedDateTime = value.CreatedDateTime;
                    // Remarks and OTType are copied as they are, with no "--" fallback.
                    Remarks = value.Remarks;
                    OTType = value.OTType;
                    // A null object number is shown as "--".
                    RequestNumber = value.ObjectNumber ?? "--";

                    // The name comes from the nested technician record. A missing record gives
                    // "--", but a record with a null TechnicianName passes null through.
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
                        Status = value.CurrentActivity.CurrentActivityName ?? "--";
                        // This mapping differs from the job rows: only "Approved" gets "#50e3c2",
                        // and codes such as "Close" or "PendingManagerApproval" are not listed, so
                        // they take the default "#f5a623". A null code also takes the default.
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
                            case "Query":
                            case "Queried":
                                StampColor = "#8a8fab";
                                break;
                            default:
                                StampColor = "#f5a623";
                                break;
                        }
                    }
                    else
                    {
                        // Without a nested activity record, the label falls back to the request's
                        // own CurrentActivityName, then to "--". The color is fixed to the
                        // Draft/Query value.
                        Status = value.CurrentActivityName ?? "--";
                        StampColor = "#8a8fab";
                    }
                }
                else
                {
                    // Null request: the three dates become null, which sets their text properties
                    // to "--" through the setters.
                    StartDateTime = null;
                    EndDateTime = null;
                    CreatedDateTime = null;
                    EmployeeFullName = "--";
                    Remarks = "--";
                    Status = "--";
                    RequestNumber = "--";
                    StampColor = "#8a8fab";
                }
                // Raised after all derived fields have been set.
                RaisePropertyChanged("OTRequest");
            }
        }

        private string mEmployeeFullName;
        public string EmployeeFullName
        {
            get { return mEmployeeFullName; }
            set
            {
                mEmployeeFullName = value;
                RaisePropertyChanged("EmployeeFullName");
            }
        }

        private DateTime? mStartDateTime;
        public DateTime? StartDateTime
        {
            get { return mStartDateTime; }
            set
            {
                mStartDateTime = value;
                // Derived text. A null StartDateTime gives "--", and any other value is formatted
                // by the ToDateTimeString helper.
                StartDateTimeText = mStartDateTime.HasValue ? mStartDateTime.ToDateTimeString() : "--";
                RaisePropertyChanged("StartDateTime");
            }
        }

        private string mStartDateTimeText;
        /// <summary>
        /// Display form of StartDateTime, rewritten whenever StartDateTime is set.
        /// </summary>
        public string StartDateTimeText
        {
            get { return mStartDateTimeText; }
            set
            {
                mStartDateTimeText = value;
                RaisePropertyChanged("StartDateTimeText");
            }
        }

        private DateTime? mEndDateTime;
        public DateTime? EndDateTime
        {
            get { return mEndDateTime; }
            set
            {
                mEndDateTime = value;
                // Same derivation as StartDateTimeText, applied to EndDateTime.
                EndDateTimeText = mEndDateTime.HasValue ? mEndDateTime.ToDateTimeString() : "--";
                RaisePropertyChanged("EndDateTime");
            }
        }

        private string mEndDateTimeText;
        public string EndDateTimeText
        {
            get { return mEndDateTimeText; }
            set
            {
                mEndDateTimeText = value;
                RaisePropertyChanged("EndDateTimeText");
            }
        }

        private DateTime? mCreatedDateTime;
        public DateTime? CreatedDateTime
        {
            get { return mCreatedDateTime; }
            set
            {
                mCreatedDateTime = value;
                // Same derivation, applied to the creation time.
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

        private string mOTType;
        public string OTType
        {
            get { return mOTType; }
            set
            {
                mOTType = value;
                RaisePropertyChanged("OTType");
            }
        }

        private string mRemarks;
        public string Remarks
        {
            get { return mRemarks; }
            set
            {
                mRemarks = value;
                RaisePropertyChanged("Remarks");
            }
        }

        private string mRequestNumber;
        public string RequestNumber
        {
            get { return mRequestNumber; }
            set
            {
                mRequestNumber = value;
                RaisePropertyChanged("RequestNumber");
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

        private string mStampColor;
        /// <summary>
        /// Hex color string chosen from the current activity code in the OTRequest setter.
        /// </summary>
        public string StampColor
        {
            get { return mStampColor; }
            set
            {
                mStampColor = value;
                RaisePropertyChanged("StampColor");
            }
        }
    }
}
