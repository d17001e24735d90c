/*
 * Gives the claim filter screen a date picker; the current value, possibly null, is passed in and
 * the chosen date comes back through the action.
 */
using velvivex.core.Enums;
using velvivex.core.Containers;
using velvivex.core.Helpers;
using velvivex.core.Messengers;
using velvivex.core.Models;
using velvivex.core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;
using System;

namespace velvivex.core.ViewModels
{
    public interface IFilterClaimView
    {
        void ShowDatePicker(DateTime? date, Action<DateTime> action);
    }
}
