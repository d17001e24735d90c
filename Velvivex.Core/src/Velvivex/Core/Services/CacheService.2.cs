/*
 * Holds shared app state in settable properties: lookup code lists such as routes, equipment, work
 * types, reasons and breakdown codes; the OT request, claim and job filters; a last location; and
 * the workflow status lists. Nothing is loaded or checked here, so each list stays null until a
 * caller assigns it, and every reader sees whatever was last set.
 */
using velvivex.core.Models;
using System.Collections.Generic;

namespace velvivex.core.Services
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
		/// <summary>
		/// Latitude and longitude are nullable, so null means no location has been stored.
		/// </summary>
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
