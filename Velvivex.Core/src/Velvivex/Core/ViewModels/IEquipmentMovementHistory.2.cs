/*
 * Lets the equipment movement history screen request a date picker, which returns the chosen date
 * through the callback.
 */
using velvivex.core.Enums;
using velvivex.core.Helpers;
using velvivex.core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System;

namespace velvivex.core.ViewModels
{
    public interface IEquipmentMovementHistory
    {
        void ShowDatePicker(DateTime? date, Action<DateTime> action);
    }
}
