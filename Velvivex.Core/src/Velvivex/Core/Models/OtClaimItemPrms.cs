/*
 * Carries only the OT request ID, sent under the key OTRequestID.
 */
using Newtonsoft.Json;

namespace velvivex.core.Models
{
	public class OtClaimItemPrms
	{
		[JsonProperty("OTRequestID")]
		public string OTRequestID { get; set; }
	}
}
