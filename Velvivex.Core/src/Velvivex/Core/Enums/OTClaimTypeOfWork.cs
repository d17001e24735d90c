/*
 * Two-letter work-type codes, numbered 0 to 12 in declaration order, with an extension that gives
 * each code its display label.
 */
namespace Velvivex.Core.Enums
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

    public static class OTClaimTypeOfWorkExtension
    {
        /// <summary>
        /// Looks up a fixed label per code; for example, MR gives "Repair". CB and SB share their
        /// letters with OTClaimReason but carry different labels here.
        /// </summary>
        public static string ToFriendlyString(this OTClaimTypeOfWork type)
        {
            switch (type)
            {
                case OTClaimTypeOfWork.AM:
                    return "Admin";
                case OTClaimTypeOfWork.AT:
                    return "Annual Testing";
                case OTClaimTypeOfWork.CB:
                    return "CallBack/OMS";
                case OTClaimTypeOfWork.CW:
                    return "ET Works";
                case OTClaimTypeOfWork.DC:
                    return "Driver/Cleaner";
                case OTClaimTypeOfWork.MR:
                    return "Repair";
                case OTClaimTypeOfWork.MS:
                    return "Others/Pick object/UDD";
                case OTClaimTypeOfWork.PR:
                    return "Parts Replacement";
                case OTClaimTypeOfWork.RS:
                    return "Servicing";
                case OTClaimTypeOfWork.SB:
                    return "Standby";
                case OTClaimTypeOfWork.UG:
                    return "Upgrading/Modernization";
                case OTClaimTypeOfWork.WA:
                    return "Defect/Warranty(PR= 3 mths)";
                // WI and any value outside the enum fall through to "Improvement", so a newly
                // added member must get its own case above this default.
                default:
                    return "Improvement";
            }
        }
    }
}
