/*
 * Eleven tabs passed to ICreateJobView.GoToTab. Integer values follow declaration order, so
 * inserting an entry renumbers every tab after it.
 */
namespace Velvivex.Core.ViewModels
{
    public enum TabType
    {
        Details,
        Resolution,
        Technicians,
        WorkAssignmentHistory,
        TechnicianTrackingHistory,
        Checklist,
        ChecklistForSafety,
        Signature,
        Comment,
        Attachment,
        EquipmentMaintenanceHistory
    }
}
