// Stand-in for the "Visibility" / "InvertedVisibility" value converters MvvmCross ships: a true, non-null,
// non-empty or non-zero value shows the view (ViewStates.Visible), anything else removes it (Gone); inverted
// the other way round.
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Converters;

namespace MvvmCross.Platforms.Android.Converters
{
    public class MvxVisibilityValueConverter : IMvxValueConverter
    {
        private readonly bool mInverted;

        public MvxVisibilityValueConverter(bool inverted)
        {
            mInverted = inverted;
        }

        public static bool IsTruthy(object value) => value switch
        {
            null => false,
            bool b => b,
            string s => s.Length > 0,
            int i => i > 0,
            _ => true,
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => IsTruthy(value) != mInverted ? ViewStates.Visible : ViewStates.Gone;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => value is ViewStates state && (state == ViewStates.Visible) != mInverted;
    }
}
