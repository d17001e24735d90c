/*
 * OT request screens have only Add and View; unlike ClaimMode, there is no Edit.
 */
namespace Velvivex.Core.ViewModels
{
    public enum OTRequestMode
    {
        Add,
        View
    }
}
