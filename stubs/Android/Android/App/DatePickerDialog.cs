// Stand-in for Android.App.DatePickerDialog of .NET for Android: the device sets the date (UpdateDate) and
// clicks OK (button1).
using System;
using Android.Content;

namespace Android.App
{
    public class DatePickerDialog : AlertDialog
    {
        internal int year, month, day;

        /// <summary>
        /// No DatePicker view is built here, unlike Android; the date is held only in year, month
        /// and day.
        /// </summary>
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            UpdateDate(year, monthOfYear, dayOfMonth);
            AddButton(-1, "OK", (d, w) => callBack?.Invoke(this, new DateSetEventArgs(this.year, month, day)));
            AddButton(-2, "Cancel", null);
        }

        // monthOfYear counts from 0, as on Android.
        public void UpdateDate(int year, int monthOfYear, int dayOfMonth)
        {
            this.year = year;
            month = monthOfYear;
            day = dayOfMonth;
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year;
                Month = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; }
            public int Month { get; }
            public int DayOfMonth { get; }
            public DateTime Date => new DateTime(Year, Month + 1, DayOfMonth);
        }
    }
}
