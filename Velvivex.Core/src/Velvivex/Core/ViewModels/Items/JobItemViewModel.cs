/*
 * Wraps one Job as a list row and turns its nested records into display strings that the view
 * binds to. The Job setter does all the work: it copies the fields, puts "--" in place of missing
 * values, picks a stamp color from the current activity code, and only then raises change
 * notification for Job itself. Each display property raises its own notification when set, so a
 * bound view sees every field update while the setter runs. Date also keeps DateText in step
 * through the ToDateString helper.
 */
using System;
using Velvivex.Core.Models;
using Velvivex.Core.Helpers;

namespace Velvivex.Core.ViewModels.Items
{
    public class JobItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Backing field for Job. It is only assigned through the Job setter, so the derived
        /// display properties always match it.
        /// </summary>
        private Job mJob;

        public JobItemViewModel(Job job)
        {
            // Going through the property rather than the field fills all display properties at
            // construction, including the placeholder set when job is null.
            Job = job;
        }

        public Job Job
        {
            get { return mJob; }
            set
            {
                mJob = value;
                if (value != null)
                {
                    // The requestor name is copied without a "--" fallback, so a null name stays
                    // null, unlike WorkNumber and Description below.
                    EmployeeFullName = value.RequestorName;
                    // Assigning Date also recomputes DateText in the Date setter.
                    Date = value.ScheduledStartDateTime;
                    WorkNumber = value.ObjectNumber ?? "--";
                    Description = value.WorkDescription ?? "--";

                    ERPTicketID = value.ERPTicketID ?? "--";
                    // The priority is shown through the nested record's ObjectName. Only a missing
                    // priority record becomes "--"; a record with a null ObjectName gives null.
                    ERPPriority = value.ERPPriority != null ? value.ERPPriority.ObjectName : "--";
                    ERPStatus = value.ERPRemarks;
                    TMSCode = value.TMSCode ?? "--";

                    if (value.Route != null)
                    {
                        Route = value.Route.ObjectName;
                    } else
                    {
                        Route = "--";
                    }
                    // Four display fields come from the equipment record, and all four fall back
                    // to "--" together when it is missing.
                    if (value.Equipment != null)
                    {
                        Equipment = value.Equipment.ObjectName;
                        SiteBlockUnit = value.Equipment.ERPSiteBlockUnit ?? "--";
                        // The building name has no fallback, so it can be null even when the
                        // equipment record exists.
                        Location = value.Equipment.ERPBuildingName;
                        // The value set here, or "--" in the else branch, is the ERPStatus the row
                        // keeps once the setter finishes.
                        ERPStatus = value.Equipment.ERPStatus;
                    } else
                    {
                        Equipment = "--";
                        SiteBlockUnit = "--";
                        Location = "--";
                        ERPStatus = "--";
                    }
                    if (value.TypeOfWork != null)
                    {
                        TypeOfWork = value.TypeOfWork.ObjectName;
                    } else
                    {
                        TypeOfWork = "--";
                    }
                    if (value.TypeOfService != null)
                    {
                        TypeOfService = value.TypeOfService.ObjectName;
                    } else
                    {
                        TypeOfService = "--";
                    }
                    // Status and StampColor both come from the current activity. The label falls
                    // back to "--" when its name is null.
                    if (value.CurrentActivity != null)
                    {
                        Status = value.CurrentActivity.CurrentActivityName ?? "--";
                        // The codes are matched exactly, with case. A null or unlisted code takes
                        // the default color. For example, "PendingManagerApproval" shares
                        // "#3294ca" with "PendingApproval", and "Close" gets "#50e3c2".
                        switch (value.CurrentActivity.CurrentActivityCode)
                        {
                            case "Close":
                                StampColor = "#50e3c2";
                                break;
                            case "PendingManagerApproval":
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
                    } else
                    {
                        Status = "--";
                        // With no current activity, the row gets the same color as the Draft/Query
                        // group.
                        StampColor = "#8a8fab";
                    }
                }
                else
                {
                    // A null job resets every display field to "--". Setting Date to null also
                    // turns DateText into "--".
                    Date = null;
                    EmployeeFullName = "--";
                    Route = "--";
                    Equipment = "--";
                    Location = "--";
                    TypeOfWork = "--";
                    TypeOfService = "--";
                    Status = "--";
                    WorkNumber = "--";
                    Description = "--";
                    SiteBlockUnit = "--";

                    ERPTicketID = "--";
                    TMSCode = "--";
                    ERPPriority = "--";
                    ERPStatus = "--";
                    StampColor = "#8a8fab";
                }
                // This is raised last, so a listener reacting to Job already sees all derived
                // fields updated.
                RaisePropertyChanged("Job");
            }
        }

        private string mEmployeeFullName;
        /// <summary>
        /// Setters raise PropertyChanged on every assignment, even when the value is unchanged. The
        /// other properties in this class follow the same pattern.
        /// </summary>
        public string EmployeeFullName
        {
            get { return mEmployeeFullName; }
            set
            {
                mEmployeeFullName = value;
                RaisePropertyChanged("EmployeeFullName");
            }
        }

        private string mWorkNumber;
        public string WorkNumber
        {
            get { return mWorkNumber; }
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged("WorkNumber");
            }
        }

        private DateTime? mDate;
        public DateTime? Date
        {
            get { return mDate; }
            set
            {
                mDate = value;
                // DateText is derived here. Writing DateText directly is overwritten the next time
                // Date is set. A null Date gives "--".
                DateText = mDate.HasValue ? mDate.ToDateString() : "--";
                RaisePropertyChanged("Date");
            }
        }

        private string mDateText;
        /// <summary>
        /// Display form of Date, kept in step by the Date setter.
        /// </summary>
        public string DateText
        {
            get { return mDateText; }
            set
            {
                mDateText = value;
                RaisePropertyChanged("DateText");
            }
        }

        private string mRoute;
        public string Route
        {
            get { return mRoute; }
            set
            {
                mRoute = value;
                RaisePropertyChanged("Route");
            }
        }

        private string mEquipment;
        public string Equipment
        {
            get { return mEquipment; }
            set
            {
                mEquipment = value;
                RaisePropertyChanged("Equipment");
            }
        }

        private string mLocation;
        public string Location
        {
            get { return mLocation; }
            set
            {
                mLocation = value;
                RaisePropertyChanged("Location");
            }
        }

        private string mTypeOfWork;
        public string TypeOfWork
        {
            get { return mTypeOfWork; }
            set
            {
                mTypeOfWork = value;
                RaisePropertyChanged("TypeOfWork");
            }
        }

        private string mTypeOfService;
        public string TypeOfService
        {
            get { return mTypeOfService; }
            set
            {
                mTypeOfService = value;
                RaisePropertyChanged("TypeOfService");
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

        private string mDescription;
        public string Description
        {
            get { return mDescription; }
            set
            {
                mDescription = value;
                RaisePropertyChanged("Description");
            }
        }

        private string mSiteBlockUnit;
        public string SiteBlockUnit
        {
            get { return mSiteBlockUnit; }
            set
            {
                mSiteBlockUnit = value;
                RaisePropertyChanged("SiteBlockUnit");
            }
        }

        private string mERPTicketID;
        public string ERPTicketID
        {
            get { return mERPTicketID; }
            set
            {
                mERPTicketID = value;
                RaisePropertyChanged("ERPTicketID");
            }
        }

        private string mTMSCode;
        public string TMSCode
        {
            get { return mTMSCode; }
            set
            {
                mTMSCode = value;
                RaisePropertyChanged("TMSCode");
            }
        }

        private string mERPPriority;
        public string ERPPriority
        {
            get { return mERPPriority; }
            set
            {
                mERPPriority = value;
                RaisePropertyChanged("ERPPriority");
            }
        }

        private string mERPStatus;
        public string ERPStatus
        {
            get { return mERPStatus; }
            set
            {
                mERPStatus = value;
                RaisePropertyChanged("ERPStatus");
            }
        }

        private string mStampColor;
        /// <summary>
        /// Hex color string chosen by the Job setter from the current activity code.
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
