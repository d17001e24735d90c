/*
 * Adds an IsSent flag to the base Status and Message response.
 */
using Newtonsoft.Json;

namespace velvivex.core.Models
{
	public class ForgetPasswordResponse : BaseResponse
	{
		public ForgetPasswordResponse()
		{
		}

		[JsonProperty("IsSent")]
		public bool IsSent { get; set; }
	}
}
