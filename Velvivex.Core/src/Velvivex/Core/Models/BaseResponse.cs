/*
 * Holds the Status code and Message that the other response models inherit.
 */
using Newtonsoft.Json;

namespace Velvivex.Core.Models
{
    public class BaseResponse
    {
        [JsonProperty("Status")]
        public int Status { get; set; }

        [JsonProperty("Message")]
        public string Message { get; set; }
    }
}
