/*
 * Extension methods that render nullable and plain DateTime values as day-first text, with or
 * without a 24-hour time, and compare two DateTimes by calendar day alone.
 */
using System;

namespace Velvivex.Core.Helpers
{
    public static class DateHelper
    {
        /// <summary>
        /// A null value gives an empty string. The "/" in the pattern is replaced by the current
        /// culture's date separator, so the output is not fixed text.
        /// </summary>
        public static string ToDateTimeString(this DateTime? dateTime)
        {
            if (!dateTime.HasValue)
            {
                return string.Empty;
            }

            return dateTime.Value.ToString("dd/MM/yyyy HH:mm");
        }

        public static string ToDateTimeString(this DateTime dateTime)
        {
            return dateTime.ToString("dd/MM/yyyy HH:mm");
        }

        public static string ToDateString(this DateTime? dateTime)
        {
            if (!dateTime.HasValue)
            {
                return string.Empty;
            }

            return dateTime.Value.ToString("dd/MM/yyyy");
        }

        public static string ToDateString(this DateTime dateTime)
        {
            return dateTime.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Both values are rebuilt at midnight so only year, month and day count. For example, 10
        /// Mar 23:59 against 10 Mar 00:01 returns 0, and against 11 Mar it returns a negative
        /// number.
        /// </summary>
        public static int DateCompareTo(this DateTime date,DateTime date2)
        {
            var date1 = new DateTime(date.Year, date.Month, date.Day,0,0,0);

            var target = new DateTime(date2.Year, date2.Month, date2.Day,0,0,0);

            return date1.CompareTo(target);
        }
    }
}
