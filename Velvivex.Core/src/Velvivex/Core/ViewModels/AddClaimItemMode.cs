/*
 * Three claim-item screen modes, ordered View, Add, Edit.
 */
namespace Velvivex.Core.ViewModels
{
    public enum AddClaimItemMode
    {
        View,
        Add,
        Edit
    }
}
