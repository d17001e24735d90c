/*
 * Two-letter overtime reason codes, numbered 0 to 16 in declaration order, with an extension that
 * turns each code into its display text.
 */
namespace Velvivex.Core.Enums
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

    public static class OTClaimReasonExtension
    {
        /// <summary>
        /// Returns a fixed label per code through a switch; for example, OTClaimReason.MC gives
        /// "Sick leave". TR has no case and relies on the default branch.
        /// </summary>
        public static string ToFriendlyString(this OTClaimReason type)
        {
            switch (type)
            {
                case OTClaimReason.AL:
                    return "Annual leave";
                case OTClaimReason.AR:
                    return "ARD repair";
                case OTClaimReason.CB:
                    return "High incoming calls";
                case OTClaimReason.CC:
                    return "Child care leave";
                case OTClaimReason.CP:
                    return "Compassionate leave";
                case OTClaimReason.DF:
                    return "Defect correction(Customer)";
                case OTClaimReason.DY:
                    return "Scheduled jobs(Callback or Servicing)";
                case OTClaimReason.ET:
                    return "Defects correction under Error Trouble";
                case OTClaimReason.IA:
                    return "Industrial accident";
                case OTClaimReason.MC:
                    return "Sick leave";
                // This OT is unrelated to ClaimType.OT; the two enums are separate types, so a
                // value of one cannot stand in for the other without a cast.
                case OTClaimReason.OT:
                    return "Others";
                case OTClaimReason.PB:
                    return "Problematic lifts";
                case OTClaimReason.PC:
                    return "Piece Job(Part change)";
                case OTClaimReason.PJ:
                    return "Lift problems under new projects";
                case OTClaimReason.SB:
                    return "Special standby requested by client";
                case OTClaimReason.SM:
                    return "Short month(less than 20 working days in a month)";
                // TR and any undefined value, such as (OTClaimReason)40, return "Company
                // Training". A new member needs its own case above this line, or it will return
                // that label too.
                default:
                    return "Company Training";
            }
        }
    }
}
