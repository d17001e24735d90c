/*
 * An MvvmCross value converter that maps a bool source value to its negation, e.g. true becomes
 * false.
 */
using MvvmCross.Converters;
using System;

namespace Velvivex.Android.Converters
{
    public class BoolReverseConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !value;
        }
    }
}
