/*
 * Holds two optional settings, a map tracking interval and a login hour limit, each mapped by
 * JsonProperty to its JSON key.
 */
using Newtonsoft.Json;

namespace Velvivex.Core.Models
{
    public class FSMSSetting
    {
        [JsonProperty("AppMapTrackingInterval")]
        public int? AppMapTrackingInterval { get; set; }

        [JsonProperty("LoginLimitHour")]
        public decimal? LoginLimitHour { get; set; }
    }
}
