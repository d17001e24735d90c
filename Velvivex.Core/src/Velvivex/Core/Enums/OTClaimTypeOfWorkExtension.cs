/*
 * Maps each OTClaimTypeOfWork code to its display label through a single switch, with WI left to
 * the default branch.
 */
namespace velvivex.core.Enums
{
    public static class OTClaimTypeOfWorkExtension
    {
        public static string ToFriendlyString(this OTClaimTypeOfWork type)
        {
            switch(type)
            {
                case OTClaimTypeOfWork.AM:
                    return "Admin";

                case OTClaimTypeOfWork.AT:
                    return "Annual Testing";
                    
                case OTClaimTypeOfWork.CB:
                    return "CallBack/OMS";
                    
                // CW is labelled ET Works, and the labels generally do not follow the code
                // letters, so read labels from here rather than deriving them from the code.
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
                    
                // Handles WI and any out-of-range value, and both read as Improvement.
                default:
                    return "Improvement";
            }
        }
    }
}
