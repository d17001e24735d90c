/*
 * Carries a transport claim's type ID, optional times, start and end places, distance and amount
 * under JSON keys of the same names.
 */
using System;
using Newtonsoft.Json;

namespace velvivex.core.Models
{
	public class TransportItemPrms
	{
		[JsonProperty("TransportTypeID")]
		public string TransportTypeID { get; set; }

		[JsonProperty("StartDateTime")]
		public DateTime? StartDateTime { get; set; }

		[JsonProperty("EndDateTime")]
		public DateTime? EndDateTime { get; set; }

		[JsonProperty("DestinationFrom")]
		public string DestinationFrom { get; set; }

		[JsonProperty("DestinationTo")]
		public string DestinationTo { get; set; }

		/// <summary>
		/// Distance and Amount are non-nullable floats, so a value left unset is sent as 0.
		/// </summary>
		[JsonProperty("Distance")]
		public float Distance { get; set; }

		[JsonProperty("Amount")]
		public float Amount { get; set; }
	}
}
