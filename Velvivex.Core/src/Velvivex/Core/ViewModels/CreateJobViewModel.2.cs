/*
 * Declares the job screen's view hooks for tab switching, the all-tabs menu and date or date-time
 * pickers, and lists the eleven job tabs.
 */
using velvivex.core.Enums;
using velvivex.core.Messengers;
using velvivex.core.Models;
using velvivex.core.Navigation;
using velvivex.core.Services;
using velvivex.core.Validators;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using System;
using System.Net.Http;
using velvivex.core.Helpers;
using MvvmCross.Core.ViewModels;
using Debugger = System.Diagnostics.Debug;

namespace velvivex.core.ViewModels
{
    public interface ICreateJobView
    {
        void GoToTab(TabType tab);

        void ShowTabAllsMenu();

        void HideTabAllsMenu();

        /// <summary>
        /// The date-only and date-time pickers both hand the chosen value back through the
        /// callback.
        /// </summary>
        void ShowDatePicker(DateTime? date, Action<DateTime> action);

        void ShowDateTimePicker(DateTime? datetime, Action<DateTime> action);

    }

    public enum TabType
    {
        Details,
        Resolution,
        Technicians,
        WorkAssignmentHistory,
        TechnicianTrackingHistory,
        Checklist,
        ChecklistForSafety,
        Signature,
        Comment,
        Attachment,
        EquipmentMaintenanceHistory
    }
}
