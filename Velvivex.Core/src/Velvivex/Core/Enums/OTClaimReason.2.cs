/*
 * Seventeen two-letter OT reason codes; OTClaimReasonExtension turns each into readable text.
 */
namespace velvivex.core.Enums
{
    public enum OTClaimReason
    {
        AL,
        AR,
        CB,
        CC,
        CP,
        DF,
        DY,
        ET,
        IA,
        MC,
        OT,
        PB,
        PC,
        PJ,
        SB,
        SM,
        TR
    }
}
