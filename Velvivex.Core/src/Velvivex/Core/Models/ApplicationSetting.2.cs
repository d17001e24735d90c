/*
 * Maps the JSON fields for the image upload limit, the ID and the version number, each held as a
 * string.
 */
using Newtonsoft.Json;

namespace velvivex.core.Models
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
