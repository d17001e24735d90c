/*
 * Keeps a claim type, a date range and a claim status in private fields.
 */
using System;
using Velvivex.Core.Enums;

namespace Velvivex.Core.Models
{
    public class Filter
    {
        private ClaimType type;
        private DateTime dateFrom;
        private DateTime dateTo;
        private ClaimStatus status;
    }
}
