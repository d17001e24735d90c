/*
 * Lets the OT request screen ask its view for a date-time picker that returns its result through
 * the callback, and names the Add and View modes.
 */
using velvivex.core.Enums;
using velvivex.core.Services;
using velvivex.core.Validators;
using velvivex.core.Navigation;
using velvivex.core.Messengers;
using velvivex.core.Models;
using MvvmCross.Plugins.Messenger;
using System;
using velvivex.core.Helpers;
using Debugger = System.Diagnostics.Debug;
using MvvmCross.Core.ViewModels;

namespace velvivex.core.ViewModels
{
    public interface ICreateOTRequestView
    {
        void ShowDateTimePicker(DateTime? datetime, Action<DateTime> action);
    }

    public enum OTRequestMode
    {
        Add,
        View,
    }
}
