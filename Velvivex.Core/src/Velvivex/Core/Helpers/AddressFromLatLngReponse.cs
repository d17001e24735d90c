/*
 * Newtonsoft.Json model for an address lookup reply: a status string and a list of results. Each
 * result has a formatted address and components that hold long and short names plus type tags.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velvivex.Core.Helpers
{
	public class AddressFromLatLngReponse
	{
		public class Result
		{
			[JsonProperty("address_components")]
			public List<AddressComponent> AddressComponents { get; set; }

			[JsonProperty("formatted_address")]
			public string FormattedAddress { get; set; }

			public class AddressComponent
			{
				[JsonProperty("long_name")]
				public string LongName { get; set; }

				[JsonProperty("short_name")]
				public string ShortName { get; set; }

				[JsonProperty("types")]
				public List<string> Types { get; set; }
			}
		}

		/// <summary>
		/// Stays null when the reply has no "results" field.
		/// </summary>
		[JsonProperty("results")]
		public List<Result> Results { get; set; }

		[JsonProperty("status")]
		public string Status { get; set; }
	}
}
