/*
 * Maps the user data block of a login reply: identity and contact details, session key, app
 * settings, the MUser record, a status code and sync timings, each bound to a JSON key of the same
 * name.
 */
using Newtonsoft.Json;

namespace Velvivex.Core.Models
{
	public class UserData
	{
		[JsonProperty("ObjectID")]
		public string ObjectID { get; set; }

		[JsonProperty("ObjectName")]
		public string ObjectName { get; set; }

		[JsonProperty("LoginName")]
		public string LoginName { get; set; }

		[JsonProperty("SessionKey")]
		public string SessionKey { get; set; }

		[JsonProperty("Message")]
		public string Message { get; set; }

		[JsonProperty("Email")]
		public string Email { get; set; }

		[JsonProperty("CellPhone")]
		public string CellPhone { get; set; }

		[JsonProperty("Phone")]
		public string Phone { get; set; }

		[JsonProperty("Fax")]
		public string Fax { get; set; }

		[JsonProperty("UpdatePw")]
		public string UpdatePw { get; set; }

		[JsonProperty("ApplicationSetting")]
		public ApplicationSetting ApplicationSetting { get; set; }

		[JsonProperty("MUser")]
		public MUser MUser { get; set; }

		/// <summary>
		/// Held as a raw string; no parsing happens here.
		/// </summary>
		[JsonProperty("DBTablesSyncTimings")]
		public string DBTablesSyncTimings { get; set; }

		/// <summary>
		/// Declared directly here because UserData does not inherit BaseResponse.
		/// </summary>
		[JsonProperty("Status")]
		public int Status { get; set; }

		[JsonProperty("FSMSSetting")]
		public FSMSSetting FSMSSetting { get; set; }
	}
}
