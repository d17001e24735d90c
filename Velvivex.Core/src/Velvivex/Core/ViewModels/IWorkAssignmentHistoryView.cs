/*
 * Only a show and hide pair for a breakdown popup.
 */
namespace Velvivex.Core.ViewModels
{
    public interface IWorkAssignmentHistoryView
    {
        void ShowBreakdownPopup();
        void HideBreakdownPopup();
    }
}
