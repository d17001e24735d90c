/*
 * Describes one claim line that can refer to an OT request, an allowance type or a transport type,
 * keeping the fields for each kind side by side with shared times, remarks and amount.
 */
using System;
using Newtonsoft.Json;

namespace velvivex.core.Models
{
	public class ClaimItem
	{
		public string ClaimTypeText { get; set; }

		public int ClaimType { get; set; }

		public DateTime? StartDateTime { get; set; }

		public DateTime? EndDateTime { get; set; }

		public string ObjectID { get; set; }
		public string ObjectNumber { get; set; }
		public DateTime? CreatedDateTime { get; set; }

		public OTRequest OTRequest { get; set; }

		public string Remarks { get; set; }

		public string ClaimTypeID { get; set; }

		/// <summary>
		/// AllowanceType and TransportType are public fields, not properties; Newtonsoft.Json still
		/// serializes them.
		/// </summary>
		public AllowanceType AllowanceType;

		public TransportType TransportType;

		public string DestinationFrom { get; set; }

		public string DestinationTo { get; set; }

		public double? Distance { get; set; }

		public int? OdometerFrom { get; set; }

		public int? OdometerTo { get; set; }

		public string VehicleNumber { get; set; }

		public double? Amount { get; set; }
	}
}
