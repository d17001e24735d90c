/*
 * Overtime allowance kinds, numbered 0 to 4, plus a mapping from each kind to a display label.
 */
using System;

namespace Velvivex.Core.Enums
{
    public enum OTClaimAllowanceType
    {
        RepairFullDay,
        RepairHalfDay,
        NightShiftFullDay,
        NightShiftHalfDay,
        Standby
    }

    public static class OTClaimAllowanceTypeExtension
    {
        /// <summary>
        /// Picks a fixed label through a switch; Standby has no case of its own and relies on the
        /// default branch.
        /// </summary>
        public static string ToSFriendlytring(this OTClaimAllowanceType type)
        {
            switch (type)
            {
                case OTClaimAllowanceType.RepairFullDay:
                    return "Repair(Full Day)";
                case OTClaimAllowanceType.RepairHalfDay:
                    return "Repair(Half Day)";
                case OTClaimAllowanceType.NightShiftFullDay:
                    return "Night Shift(Full Day)";
                case OTClaimAllowanceType.NightShiftHalfDay:
                    return "Night Shift(Half Day)";
                // Standby and any value outside the enum, such as (OTClaimAllowanceType)9, land
                // here. A new member without its own case would also read "Standby".
                default:
                    return "Standby";
            }
        }
    }
}
