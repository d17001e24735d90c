/*
 * Holds application settings read from JSON; the image upload limit and the version number arrive
 * as strings, so callers parse them before use.
 */
using Newtonsoft.Json;

namespace Velvivex.Core.Models
{
    public class ApplicationSetting
    {
        [JsonProperty("MaxNumberOfImageUpload")]
        public string MaxNumberOfImageUpload { get; set; }

        [JsonProperty("ObjectID")]
        public string ObjectID { get; set; }

        [JsonProperty("VersionNumber")]
        public string VersionNumber { get; set; }
    }
}
