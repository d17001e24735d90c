/*
 * Shared in-memory state that screens read and write through one resolved service: lookup code
 * lists for forms, the last known device coordinates, the current filters and workflow status
 * lists.
 */
using velvivex.core.Models;
using System.Collections.Generic;

namespace velvivex.core.Services
{
    public interface ICacheService
    {
        List<Code> Routes { get; set; }

        List<Code> Equipments { get; set; }

        List<Code> Locations { get; set; }

        List<Code> TypesOfWork { get; set; }

        List<Code> TypesOfService { get; set; }

        List<Code> TypesOfProblem { get; set; }

        List<Code> CausesOfProblem { get; set; }

        List<Code> Resolutions { get; set; }

        List<Code> Priority { get; set; }

        List<Code> Complete { get; set; }

        List<Code> ResolutionDescription { get; set; }

        List<Code> JobTypes { get; set; }

        List<Code> Reasons { get; set; }

        List<Code> AllowanceTypes { get; set; }

        List<Code> TransportTypes { get; set; }

        List<Code> JobUrgency { get; set; }

        List<Code> BreakdownCodes { get; set; }

        List<Code> BreakdownSubCodes { get; set; }

        List<Code> PriorityCallbacks { get; set; }

        OTRequestFilter OTRequestFilter { get; set; }

        /// <summary>
        /// Nullable until a position is known; WatermarkHelper reads these with GetValueOrDefault,
        /// which turns an unset value into 0.
        /// </summary>
        double? LocationLat { get; set; }

        double? LocationLng { get; set; }

        ClaimFilter ClaimFilter { get; set; }

        JobFilter JobFilter { get; set; }

        bool IsAvailableJobTab { get; set; }

        /// <summary>
        /// These lists hold WorkflowStatus rather than Code, the type GetWorkflowStatusList
        /// returns.
        /// </summary>
        List<WorkflowStatus> ClaimStatuses { get; set; }

        List<WorkflowStatus> OTRequestStatuses { get; set; }

        List<WorkflowStatus> JobStatuses { get; set; }
    }
}
