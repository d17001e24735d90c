/*
 * Holds a claim item's numeric type and its optional claim and start times, mapped to JSON by
 * name.
 */
using System;
using Newtonsoft.Json;

namespace velvivex.core.Models
{
	public class BaseClaimItem
	{
		[JsonProperty("ClaimItemType")]
		public int ClaimItemType { get; set; }

		[JsonProperty("DateOfClaim")]
		public DateTime? DateOfClaim { get; set; }

		[JsonProperty("StartDateTime")]
		public DateTime? StartDateTime { get; set; }
	}
}
