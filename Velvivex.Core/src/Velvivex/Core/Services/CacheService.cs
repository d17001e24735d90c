/*
 * Holds data in memory behind ICacheService: lookup lists of Code entries, filters for OT
 * requests, claims and jobs, an optional latitude and longitude, a job tab flag and workflow
 * status lists. All members are plain auto-properties with no loading, expiry or locking, so each
 * stays null or false until some caller assigns it, and a change made through one reference is
 * seen through every other reference to the same instance.
 */
using System.Collections.Generic;
using Velvivex.Core.Models;

namespace Velvivex.Core.Services
{
    public class CacheService : ICacheService
    {
        public List<Code> Routes { get; set; }
        public List<Code> Equipments { get; set; }
        public List<Code> Locations { get; set; }
        public List<Code> TypesOfWork { get; set; }
        public List<Code> TypesOfService { get; set; }
        public List<Code> TypesOfProblem { get; set; }
        public List<Code> CausesOfProblem { get; set; }
        public List<Code> Resolutions { get; set; }
        public List<Code> Priority { get; set; }
        public List<Code> Complete { get; set; }
        public List<Code> ResolutionDescription { get; set; }
        public List<Code> JobTypes { get; set; }
        public List<Code> Reasons { get; set; }
        public List<Code> AllowanceTypes { get; set; }
        public List<Code> TransportTypes { get; set; }
        public List<Code> JobUrgency { get; set; }
        public List<Code> BreakdownCodes { get; set; }
        public List<Code> BreakdownSubCodes { get; set; }
        public List<Code> PriorityCallbacks { get; set; }
        public OTRequestFilter OTRequestFilter { get; set; }
        public double? LocationLat { get; set; }
        public double? LocationLng { get; set; }
        public ClaimFilter ClaimFilter { get; set; }
        public JobFilter JobFilter { get; set; }
        public bool IsAvailableJobTab { get; set; }
        public List<WorkflowStatus> ClaimStatuses { get; set; }
        public List<WorkflowStatus> OTRequestStatuses { get; set; }
        public List<WorkflowStatus> JobStatuses { get; set; }
    }
}
