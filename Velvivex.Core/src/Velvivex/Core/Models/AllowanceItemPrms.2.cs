/*
 * Carries an allowance type ID and an optional start and end time, serialized under JSON keys of
 * the same names.
 */
using System;
using Newtonsoft.Json;

namespace velvivex.core.Models
{
	public class AllowanceItemPrms
	{
		[JsonProperty("AllowanceTypeID")]
		public string AllowanceTypeID { get; set; }

		[JsonProperty("StartDateTime")]
		public DateTime? StartDateTime { get; set; }

		[JsonProperty("EndDateTime")]
		public DateTime? EndDateTime { get; set; }
	}
}
