/*
 * Maps a user record's ID, name, numeric user type, deleted flag and version number from JSON keys
 * of the same names.
 */
using Newtonsoft.Json;

namespace Velvivex.Core.Models
{
	public class MUser
	{
		[JsonProperty("ObjectID")]
		public string ObjectID { get; set; }

		[JsonProperty("ObjectName")]
		public string ObjectName { get; set; }

		[JsonProperty("UserType")]
		public int UserType { get; set; }

		[JsonProperty("IsDeleted")]
		public int IsDeleted { get; set; }

		[JsonProperty("VersionNumber")]
		public int VersionNumber { get; set; }
	}
}
