/*
 * Builds the display fields of one job row from a Job model: names, numbers, a date, equipment
 * details, type labels, a status text and a stamp color keyed on the job's current activity code.
 * Assigning Job is the only place in this class where these values are derived; each is written
 * through its own property setter, so every field raises its change notification, and Date also
 * refreshes DateText. Most text fields fall back to "--" when their source is null, and a null Job
 * resets every field to that placeholder.
 */
using System;
using velvivex.core.Helpers;
using velvivex.core.Models;
using velvivex.core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace velvivex.core.ViewModels.Items
{
    public class JobItemViewModel : BaseItemViewModel
    {
        #region Backing Fields
        private Job mJob;
        private string mEmployeeFullName;
        private string mWorkNumber;
        private DateTime? mDate;
        private string mDateText;
        private string mRoute;
        private string mEquipment;
        private string mLocation;
        private string mTypeOfWork;
        private string mTypeOfService;
        private string mStatus;
        private string mDescription;
        private string mSiteBlockUnit;
        private string mERPTicketID;
        private string mTMSCode;
        private string mERPPriority;
        private string mERPStatus;
        private string mStampColor;
        #endregion

        #region Constructors
        /// <summary>
        /// The constructor only assigns Job, so a row built from null starts with every text at
        /// "--" and the same stamp color as the Draft group.
        /// </summary>
        public JobItemViewModel(Job job)
        {
            Job = job;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter stores the model first, derives every display field, and raises the Job
        /// notification last, so a listener on Job reads derived values that are already updated.
        /// </summary>
        public Job Job
        {
            get
            {
                return mJob;
            }
            set
            {
                mJob = value;
                if (value != null)
                {
                    // RequestorName is copied without a "--" fallback, so a null source leaves the
                    // field null.
                    EmployeeFullName = value.RequestorName;
                    Date = value.ScheduledStartDateTime;
                    // These use ??, so only a null source shows "--"; an empty string passes
                    // through as empty.
                    WorkNumber = value.ObjectNumber ?? "--";
                    Description = value.WorkDescription ?? "--";
                    ERPTicketID = value.ERPTicketID ?? "--";
                    // ERPPriority is a related object, so its ObjectName is shown, or "--" when
                    // the object is missing; a present object with a null ObjectName shows null.
                    ERPPriority = value.ERPPriority != null ? value.ERPPriority.ObjectName : "--";
                    // Both branches of the equipment check below assign ERPStatus again, so the
                    // value shown ends up as the equipment's ERPStatus or "--", not the remarks.
                    ERPStatus = value.ERPRemarks;
                    TMSCode = value.TMSCode ?? "--";
                    if (value.Route != null)
                    {
                        Route = value.Route.ObjectName;
                    }
                    else
                    {
                        Route = "--";
                    }

                    // Equipment supplies four fields at once; inside this branch only
                    // SiteBlockUnit gets a "--" fallback, so a null ERPBuildingName or ERPStatus
                    // shows as null.
                    if (value.Equipment != null)
                    {
                        Equipment = value.Equipment.ObjectName;
                        SiteBlockUnit = value.Equipment.ERPSiteBlockUnit ?? "--";
                        Location = value.Equipment.ERPBuildingName;
                        ERPStatus = value.Equipment.ERPStatus;
                    }
                    else
                    {
                        Equipment = "--";
                        SiteBlockUnit = "--";
                        Location = "--";
                        ERPStatus = "--";
                    }

                    if (value.TypeOfWork != null)
                    {
                        TypeOfWork = value.TypeOfWork.ObjectName;
                    }
                    else
                    {
                        TypeOfWork = "--";
                    }

                    if (value.TypeOfService != null)
                    {
                        TypeOfService = value.TypeOfService.ObjectName;
                    }
                    else
                    {
                        TypeOfService = "--";
                    }

                    if (value.CurrentActivity != null)
                    {
                        // A null activity name shows "--", while the stamp color still follows the
                        // activity code.
                        Status = value.CurrentActivity.CurrentActivityName ?? "--";
                        // Codes map to five colors by group: "Close"; the two pending approval
                        // codes; "Rejected" and both cancel spellings; "Draft" and both query
                        // spellings; and every other code, which falls to default. For example,
                        // "Query" gets the same color as "Draft", and an unlisted code such as
                        // "InProgress" gets the default. A null code is allowed in a C# string
                        // switch and also reaches default.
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
                        // With no current activity the stamp uses the Draft group's color.
                        Status = "--";
                        StampColor = "#8a8fab";
                    }
                }
                else
                {
					// Setting Date to null also sets DateText to "--" through the Date setter.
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
                RaisePropertyChanged(() => Job);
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

        public string WorkNumber
        {
            get
            {
                return mWorkNumber;
            }
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged(() => WorkNumber);
            }
        }

        /// <summary>
        /// Date is formatted with DateHelper.ToDateString, not the ToDateTimeString used by the
        /// other item view models; a null date shows "--".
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
                DateText = mDate.HasValue ? DateHelper.ToDateString(mDate) : "--";
                RaisePropertyChanged(() => Date);
            }
        }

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

        public string Route
        {
            get
            {
                return mRoute;
            }
            set
            {
                mRoute = value;
                RaisePropertyChanged(() => Route);
            }
        }

        public string Equipment
        {
            get
            {
                return mEquipment;
            }
            set
            {
                mEquipment = value;
                RaisePropertyChanged(() => Equipment);
            }
        }

        public string Location
        {
            get
            {
                return mLocation;
            }
            set
            {
                mLocation = value;
                RaisePropertyChanged(() => Location);
            }
        }

        public string TypeOfWork
        {
            get
            {
                return mTypeOfWork;
            }
            set
            {
                mTypeOfWork = value;
                RaisePropertyChanged(() => TypeOfWork);
            }
        }

        public string TypeOfService
        {
            get
            {
                return mTypeOfService;
            }
            set
            {
                mTypeOfService = value;
                RaisePropertyChanged(() => TypeOfService);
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

        public string Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
                RaisePropertyChanged(() => Description);
            }
        }

        public string SiteBlockUnit
        {
            get
            {
                return mSiteBlockUnit;
            }
            set
            {
                mSiteBlockUnit = value;
                RaisePropertyChanged(() => SiteBlockUnit);
            }
        }

        public string ERPTicketID
        {
            get
            {
                return mERPTicketID;
            }
            set
            {
                mERPTicketID = value;
                RaisePropertyChanged(() => ERPTicketID);
            }
        }

        public string TMSCode
        {
            get
            {
                return mTMSCode;
            }
            set
            {
                mTMSCode = value;
                RaisePropertyChanged(() => TMSCode);
            }
        }

        public string ERPPriority
        {
            get
            {
                return mERPPriority;
            }
            set
            {
                mERPPriority = value;
                RaisePropertyChanged(() => ERPPriority);
            }
        }

        public string ERPStatus
        {
            get
            {
                return mERPStatus;
            }
            set
            {
                mERPStatus = value;
                RaisePropertyChanged(() => ERPStatus);
            }
        }

        /// <summary>
        /// Holds a hex color string, set by the Job setter's activity-code mapping or directly by a
        /// caller.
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
