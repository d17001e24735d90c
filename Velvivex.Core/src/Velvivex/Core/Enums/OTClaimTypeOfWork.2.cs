/*
 * Thirteen two-letter type-of-work codes, given display text by OTClaimTypeOfWorkExtension.
 */
namespace velvivex.core.Enums
{
    public enum OTClaimTypeOfWork
    {
        AM,
        AT,
        CB,
        CW,
        DC,
        MR,
        MS,
        PR,
        RS,
        SB,
        UG,
        WA,
        WI
    }
}
