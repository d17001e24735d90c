/*
 * Adds a list of routes to the base Status and Message.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velvivex.Core.Models
{
	public class RoutesResponse : BaseResponse
	{
		[JsonProperty("Routes")]
		public List<Route> Routes { get; set; }
	}
}
