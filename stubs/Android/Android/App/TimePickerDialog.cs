// Stand-in for Android.App.TimePickerDialog of .NET for Android: the device sets the time (UpdateTime) and
// clicks OK (button1).
using System;
using Android.Content;

namespace Android.App
{
    public class TimePickerDialog : AlertDialog
    {
        internal int hour, minute;

        /// <summary>
        /// is24HourView is ignored here; on Android it chooses the 12- or 24-hour clock the picker
        /// shows.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            UpdateTime(hourOfDay, minute);
            AddButton(-1, "OK", (d, w) => callBack?.Invoke(this, new TimeSetEventArgs(hour, this.minute)));
            AddButton(-2, "Cancel", null);
        }

        public void UpdateTime(int hourOfDay, int minuteOfHour)
        {
            hour = hourOfDay;
            minute = minuteOfHour;
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }
}
