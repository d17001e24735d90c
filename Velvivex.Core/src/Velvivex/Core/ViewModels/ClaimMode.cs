/*
 * Claim screen modes ordered Add, View, Edit, unlike AddClaimItemMode, so equal names have
 * different integer values.
 */
namespace Velvivex.Core.ViewModels
{
    public enum ClaimMode
    {
        Add,
        View,
        Edit
    }
}
