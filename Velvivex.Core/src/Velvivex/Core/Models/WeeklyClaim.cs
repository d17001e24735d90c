/*
 * Groups a technician's claims for one week, with approval and rejection details, the workflow
 * step, and three item lists for OT, transport and allowance.
 */
using System;
using System.Collections.Generic;

namespace Velvivex.Core.Models
{
	public class WeeklyClaim
	{
		public string ObjectID { get; set; }

		public string ObjectNumber { get; set; }

		/// <summary>
		/// WeekOfClaims is a string, not a date.
		/// </summary>
		public string WeekOfClaims { get; set; }

		public string TechnicianID { get; set; }

		public Technician Technician { get; set; }

		public string ApprovedUser { get; set; }

		public DateTime? ApprovedDateTime { get; set; }

		public string RejectedUser { get; set; }

		public DateTime? RejectedDateTime { get; set; }

		public string SubmittorID { get; set; }

		public CurrentActivity CurrentActivity { get; set; }

		public List<ClaimItem> OTClaimItems { get; set; }

		public List<ClaimItem> TransportItems { get; set; }

		public List<ClaimItem> AllowanceItems { get; set; }

		public DateTime? CreatedDateTime { get; set; }

		public DateTime? ModifiedDateTime { get; set; }

		/// <summary>
		/// This nested ClaimItem is separate from the ClaimItem model; inside WeeklyClaim the name
		/// refers to it, and it only wraps a WeeklyClaimItem.
		/// </summary>
		public class ClaimItem
		{
			public WeeklyClaimItem Claim { get; set; }
		}
	}

	public class WeeklyClaimItem
	{
		public string ObjectID { get; set; }

		public string ObjectNumber { get; set; }

		public string CurrentActivityName { get; set; }

		public DateTime? CreatedDateTime { get; set; }

		public DateTime? ModifiedDateTime { get; set; }
	}
}
