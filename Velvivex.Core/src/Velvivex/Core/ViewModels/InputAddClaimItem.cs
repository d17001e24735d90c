/*
 * Carries a brief claim, a claim item and an editable flag together.
 */
using Velvivex.Core.Models;

namespace Velvivex.Core.ViewModels
{
    public class InputAddClaimItem
    {
        public BriefClaim Claim { get; set; }
        public ClaimItem ClaimItem { get; set; }
        public bool IsEditable { get; set; }
    }
}
