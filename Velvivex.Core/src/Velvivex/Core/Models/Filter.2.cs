/*
 * Holds a claim type, a date range and a status in private fields.
 */
using System;
using velvivex.core.Enums;

namespace velvivex.core.Models {
    public class Filter {
        private ClaimType type;
        private DateTime dateFrom;
        private DateTime dateTo;
        private ClaimStatus status;
    }
}
