/*
 * One date picker, seeded with an optional date, with the pick returned through the callback.
 */
using System;

namespace Velvivex.Core.ViewModels
{
    public interface IEquipmentMovementHistory
    {
        void ShowDatePicker(DateTime? date, Action<DateTime> action);
    }
}
