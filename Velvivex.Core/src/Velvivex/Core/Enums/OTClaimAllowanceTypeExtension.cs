/*
 * Maps each OTClaimAllowanceType to the label shown to users through a single switch.
 */
using System;

namespace velvivex.core.Enums
{
    public static class OTClaimAllowanceTypeExtension
    {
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
                // Catches Standby and also any integer cast to the enum outside the five defined
                // values, so every input yields the text Standby.
                default:
                    return "Standby";
            }
        }
    }
}
