/*
 * Describes an allowance type by identifier, name, number and optional creation time, as a plain
 * data object.
 */
using System;
namespace Velvivex.Core.Models
{
    public class AllowanceType
    {
        public string ObjectID { get; set; }
        public string ObjectName { get; set; }
        public string ObjectNumber { get; set; }
        public DateTime? CreatedDateTime { get; set; }
    }
}
