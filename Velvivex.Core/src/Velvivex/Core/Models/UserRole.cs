/*
 * Names a user role with its code, a deleted flag held as an int, and its creation time.
 */
using System;
namespace Velvivex.Core.Models
{
	public class UserRole
	{
		public string ObjectID { get; set; }
		public string RoleName { get; set; }
		public string RoleCode { get; set; }
		public int IsDeleted { get; set; }
		public DateTime CreatedDateTime { get; set; }
	}
}
