/*
 * Declares a shared store that any holder can both read and replace. It holds lookup lists of Code
 * items, three workflow status lists, the current claim, job and OT request filters, an optional
 * latitude and longitude, and a flag for the available-job tab. Every member has a public setter,
 * so a list or filter replaced by one caller is what the next reader sees.
 */
using Velvivex.Core.Models;
using System.Collections.Generic;

namespace Velvivex.Core.Services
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
        /// Nullable, so an unknown position can be left null rather than recorded as a 0,0
        /// coordinate.
        /// </summary>
        double? LocationLat { get; set; }
        double? LocationLng { get; set; }
        ClaimFilter ClaimFilter { get; set; }
        JobFilter JobFilter { get; set; }
        bool IsAvailableJobTab { get; set; }
        /// <summary>
        /// Status lists hold WorkflowStatus rather than Code, unlike the lookup lists above.
        /// </summary>
        List<WorkflowStatus> ClaimStatuses { get; set; }
        List<WorkflowStatus> OTRequestStatuses { get; set; }
        List<WorkflowStatus> JobStatuses { get; set; }
    }
}
