/*
 * MvvmCross value converter that hands the view the negation of a bound bool, so true becomes
 * false.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace velvivex.droid.Converters
{
    public class BoolReverseConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value);
        }
    }
}
