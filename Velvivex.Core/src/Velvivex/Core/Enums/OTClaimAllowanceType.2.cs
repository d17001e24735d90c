/*
 * Lists the five OT allowance kinds; ToSFriendlytring gives each display text.
 */
namespace velvivex.core.Enums
{
    public enum OTClaimAllowanceType
    {
        RepairFullDay,
        RepairHalfDay,
        NightShiftFullDay,
        NightShiftHalfDay,
        Standby
    }
}
