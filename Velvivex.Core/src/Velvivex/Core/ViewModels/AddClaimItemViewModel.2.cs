/*
 * Lets the add-claim-item screen ask its view for a date-time picker, and names the View, Add and
 * Edit modes.
 */
using velvivex.core.Enums;
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.Validators;
using velvivex.core.Messengers;
using System;

namespace velvivex.core.ViewModels
{
    public interface IAddClaimItemView
    {
        void ShowDateTimePicker(DateTime? datetime, Action<DateTime> action);
    }

    public enum AddClaimItemMode
    {
        View,
        Add,
        Edit
    }
}
