/*
 * Converts an OTClaimReason code to the English phrase shown to users, with one case per code
 * except TR, which the default branch handles.
 */
namespace velvivex.core.Enums
{
    public static class OTClaimReasonExtension
    {
        /// <summary>
        /// A pure switch with no lookups or side effects. A member added to OTClaimReason without a
        /// matching case falls through to the default text instead of failing.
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
                    
                // The member named OT yields the generic label Others.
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
                   
                // Reached by TR and by any value outside the defined members, so an unknown code
                // reads as Company Training rather than throwing.
                default:
                    return "Company Training";
            }
        }
    }
}
