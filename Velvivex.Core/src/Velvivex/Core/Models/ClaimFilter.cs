/*
 * Holds an optional from date, an optional end date and a status text, as a filter for claims.
 */
using System;

namespace Velvivex.Core.Models
{
    public class ClaimFilter
    {
        public DateTime? FromDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public string Status { get; set; }
    }
}
