/*
 * Job screen contract: tab navigation by TabType, a show and hide pair for a tab menu, and
 * separate date-only and date-and-time pickers, each reporting the chosen value through its
 * callback.
 */
using System;

namespace Velvivex.Core.ViewModels
{
    public interface ICreateJobView
    {
        void GoToTab(TabType tab);
        void ShowTabAllsMenu();
        void HideTabAllsMenu();
        void ShowDatePicker(DateTime? date, Action<DateTime> action);
        void ShowDateTimePicker(DateTime? datetime, Action<DateTime> action);
    }
}
