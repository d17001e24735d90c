/*
 * Adds an IsSent flag to BaseResponse; it stays false when the JSON omits it.
 */
using Newtonsoft.Json;

namespace Velvivex.Core.Models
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
