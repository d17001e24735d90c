/*
 * Wraps one maintenance history record as a list row. Setting History copies the record's fields
 * into five string properties, and each of those raises a change notification under its own name.
 * History's own notification is raised last. The constructor stores the parent view model and then
 * assigns History, so the copy runs once at construction and again on every later assignment.
 */
using Velvivex.Core.Models;

namespace Velvivex.Core.ViewModels.Items
{
    /// <summary>
    /// Row for one equipment maintenance record; text fields come straight from the model, so only
    /// a null History guarantees "--" values.
    /// </summary>
    public class EquipmentMaintenanceHistoryItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Written before any copied property, so handlers of those notifications already see the
        /// new record through History.
        /// </summary>
        private EquimentMaintenanceHistory mHistory;
        private string mERPPRNumber;
        private string mTechnicianCode;
        private string mTypeOfService;
        private string mDescription;
        private string mStatus;

        /// <summary>
        /// A null history is accepted, and the row then shows "--" in all five text properties.
        /// </summary>
        public EquipmentMaintenanceHistoryItemViewModel(EquipmentMaintenanceHistoryViewModel viewModel, EquimentMaintenanceHistory history)
        {
            // Only stored here; nothing in this class reads ParentVm.
            ParentVm = viewModel;
            History = history;
        }

        public EquipmentMaintenanceHistoryViewModel ParentVm { get; set; }

        public EquimentMaintenanceHistory History
        {
            get { return mHistory; }
            set
            {
                mHistory = value;
                if (value != null)
                {
                    // These are copied as they are and may be null; only TypeOfService has a "--"
                    // fallback.
                    ERPPRNumber = value.ERPPRNumber;
                    Status = value.Status;
                    TechnicianCode = value.TechnicianCode;
                    Description = value.Description;
                    // The service type shows its ObjectName, or "--" when no service type is
                    // attached.
                    TypeOfService = value.TypeOfService != null ? value.TypeOfService.ObjectName : "--";
                }
                else
                {
                    // With no record, every text property, TypeOfService included, gets the same
                    // "--" placeholder.
                    Status = "--";
                    ERPPRNumber = "--";
                    TechnicianCode = "--";
                    Description = "--";
                    TypeOfService = "--";
                }
                // Raised after each field's own notification, so a listener on History reads
                // fields that already hold the new values.
                RaisePropertyChanged("History");
            }
        }

        /// <summary>
        /// Each text property can also be set directly. A direct set is not written back to the
        /// History record and is overwritten the next time History is assigned.
        /// </summary>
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

        public string TypeOfService
        {
            get { return mTypeOfService; }
            set
            {
                mTypeOfService = value;
                RaisePropertyChanged("TypeOfService");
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
    }
}
