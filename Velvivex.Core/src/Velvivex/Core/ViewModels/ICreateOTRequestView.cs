/*
 * One date-and-time picker, seeded with an optional value, with the pick returned through the
 * callback.
 */
using System;

namespace Velvivex.Core.ViewModels
{
    public interface ICreateOTRequestView
    {
        void ShowDateTimePicker(DateTime? datetime, Action<DateTime> action);
    }
}
