/*
 * Criteria for filtering claims: a date range in which either end may be null, and a status
 * string.
 */
using System;

namespace velvivex.core.Models
{
    public class ClaimFilter
    {
        public DateTime? FromDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public string Status { get; set; }
    }
}
