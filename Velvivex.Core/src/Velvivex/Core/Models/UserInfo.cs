/*
 * Describes the signed-in user on top of the base Status and Message: IDs, names, session token,
 * roles, duty and route state, and nested UserData.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velvivex.Core.Models
{
	public class UserInfo : BaseResponse
	{
		[JsonProperty("UserID")]
		public string UserID { get; set; }

		[JsonProperty("UserData")]
		public UserData UserData { get; set; }

		[JsonProperty("DepartmentName")]
		public string DepartmentName { get; set; }

		[JsonProperty("UserFullName")]
		public string UserFullName { get; set; }

		[JsonProperty("SessionToken")]
		public string SessionToken { get; set; }

		[JsonProperty("OneSignalID")]
		public string OneSignalID { get; set; }

		/// <summary>
		/// IsSignedOnDuty is an int, while IsSignedOnRoute is a bool.
		/// </summary>
		[JsonProperty("IsSignedOnDuty")]
		public int IsSignedOnDuty { get; set; }

		[JsonProperty("UserRoles")]
		public List<UserRole> UserRoles { get; set; }

		[JsonProperty("IsSignedOnRoute")]
		public bool IsSignedOnRoute { get; set; }

		[JsonProperty("RouteId")]
		public string RouteId { get; set; }

		[JsonProperty("IsNeedToChangePwd")]
		public bool? IsNeedToChangePwd { get; set; }

		/// <summary>
		/// Route and Password have no JsonProperty attribute, so Newtonsoft.Json binds them by
		/// their own names.
		/// </summary>
		public Route Route { get; set; }

		public string Password { get; set; }
	}
}
