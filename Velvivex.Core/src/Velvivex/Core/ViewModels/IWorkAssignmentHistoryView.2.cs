/*
 * Lets the work assignment history screen show and hide a breakdown popup in its view.
 */
using velvivex.core.Enums;
using velvivex.core.Models;
using velvivex.core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;

namespace velvivex.core.ViewModels
{
    public interface IWorkAssignmentHistoryView
    {
        void ShowBreakdownPopup();

        void HideBreakdownPopup();
    }
}
