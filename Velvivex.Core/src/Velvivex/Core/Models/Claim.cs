/*
 * Describes a claim with its number, technician and creation time; DateOfClaims is not nullable,
 * so a value missing from the JSON leaves it at DateTime.MinValue.
 */
using System;
namespace Velvivex.Core.Models
{
    public class Claim
    {
        public string ObjectID { get; set; }
        public string ObjectNumber { get; set; }
        public DateTime DateOfClaims { get; set; }
        public Technician Technician { get; set; }
        public DateTime? CreatedDateTime { get; set; }
    }
}
