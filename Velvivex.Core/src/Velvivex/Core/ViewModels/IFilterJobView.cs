/*
 * Job filter screen hook: a date picker whose chosen date is passed to the callback.
 */
using System;

namespace Velvivex.Core.ViewModels
{
    public interface IFilterJobView
    {
        void ShowDatePicker(DateTime? date, Action<DateTime> action);
    }
}
