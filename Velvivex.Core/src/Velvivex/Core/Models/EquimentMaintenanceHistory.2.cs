/*
 * One maintenance record for equipment: a work order number, ERPPRNumber, the service type as a
 * Code, technician fields, a description and status text.
 */
namespace velvivex.core.Models
{
    public class EquimentMaintenanceHistory
    {
        public string WorkOrderNumber { get; set; }
        public string ERPPRNumber { get; set; }
        public Code TypeOfService { get; set; }
        public string TechnicianCode { get; set; }
        public string Technicians { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
    }
}
