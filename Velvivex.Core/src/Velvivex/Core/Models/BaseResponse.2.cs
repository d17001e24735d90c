/*
 * Carries the Status code and Message that other response models inherit.
 */
using Newtonsoft.Json;

namespace velvivex.core.Models
{
    public class BaseResponse
    {
        [JsonProperty("Status")]
        public int Status { get; set; }

        [JsonProperty("Message")]
        public string Message { get; set; }
    }
}
