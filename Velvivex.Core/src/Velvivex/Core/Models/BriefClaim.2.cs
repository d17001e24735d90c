/*
 * Summarizes a claim for listing: its ID, number, claim date, technician, current workflow
 * activity, daily claim items, and fields recording who created and last modified it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace velvivex.core.Models
{
	public class BriefClaim
	{
		public string ObjectID { get; set; }
		public string ObjectNumber { get; set; }
		public DateTime? DateOfClaims { get; set; }
		public Technician Technician { get; set; }
		public DateTime? CreatedDateTime { get; set; }
		public string CurrentActivityName { get; set; }

		public CurrentActivity CurrentActivity { get; set; }

		public List<ClaimItem> DailyClaimItems { get; set; }

		/// <summary>
		/// Nullable, so a missing value stays distinct from false.
		/// </summary>
		public bool? IsDeletable { get; set; }
		public string ModifiedUser { get; set; }
		public DateTime? ModifiedDateTime { get; set; }
		public string CreatedUser { get; set; }
		public string AssignedUsersString { get; set; }
	}
}
