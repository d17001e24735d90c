/*
 * The three claim tabs that ICreateClaimView.GoToTab can switch to.
 */
namespace Velvivex.Core.ViewModels
{
    public enum ClaimTab
    {
        Details,
        Attachments,
        Comments
    }
}
