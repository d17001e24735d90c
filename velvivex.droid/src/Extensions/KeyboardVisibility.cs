/*
 * Detects the soft keyboard by comparing the height of the activity's root view with the height of
 * the window's visible display frame: a gap larger than 100 dp, converted to pixels, counts as the
 * keyboard being shown. SetEventListener rechecks on every global layout and calls the listener
 * only when that state changes, while IsKeyboardVisible checks once.
 */
using System;
using Android.App;
using Android.Content;
using static Android.App.Application;
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;


namespace velvivex.droid.Extensions
{
    public static class KeyboardVisibility
    {
        private static readonly int KEYBOARD_VISIBLE_THRESHOLD_DP = 100;

        public static void SetEventListener(this Activity activity, IKeyboardVisibility listener)
        {
            if (activity == null)
            {
                throw new Java.Lang.NullPointerException("Parameter:activity must not be null");
            }
            if (listener == null)
            {
                throw new Java.Lang.NullPointerException("Parameter:listener must not be null");
            }

            View activityRoot = GetActivityRoot(activity);

            Rect r = new Rect();
            // The threshold is computed once at subscription; at DensityDpi 420, 420/160 × 100 =
            // 262.5, which rounds half to even to 262 px.
            double visibleThreshold = Math.Round(ConvertDpToPx(activity, (float)KEYBOARD_VISIBLE_THRESHOLD_DP));
            //nasty hack to remember state
            bool wasOpened = false;
            activityRoot.ViewTreeObserver.GlobalLayout += delegate (object sender, EventArgs args)
            {
                activityRoot.GetWindowVisibleDisplayFrame(r);
                // r.bottom is the position above soft keypad or device button.
                // if keypad is shown, the r.bottom is smaller than that before.
                bool isShown = activityRoot.RootView.Height - r.Height() > visibleThreshold;
                // Starting from false, no callback fires until the keyboard first appears; with a
                // root of 1920 px and a frame of 1100 px the gap of 820 is above the threshold, so
                // the keyboard counts as shown.
                if (isShown == wasOpened)
                {
                    return;
                }
                wasOpened = isShown;
                listener.OnKeyboardVisibilityChanged(isShown);
            };
        }

        public static bool IsKeyboardVisible(Activity activity)
        {
            View activityRoot = GetActivityRoot(activity);

            Rect r = new Rect();
            double visibleThreshold = Math.Round(ConvertDpToPx(activity, (float)KEYBOARD_VISIBLE_THRESHOLD_DP));
            activityRoot.GetWindowVisibleDisplayFrame(r);
            bool isShown = activityRoot.RootView.Height - r.Height() > visibleThreshold;
            return isShown;
        }

        private static View GetActivityRoot(Activity activity)
        {
            ViewGroup root = ((ViewGroup)activity.FindViewById(Android.Resource.Id.Content));
            // Takes the first child of the content frame, so the activity must already have set
            // its content view.
            View activityRoot = root.GetChildAt(0);
            return activityRoot;
        }

        public static float ConvertDpToPx(Context context, float dp)
        {
            Android.Content.Res.Resources r = context.Resources;
            // DensityDpi divided by 160, the baseline density, gives the scale factor.
            return (float)((int)r.DisplayMetrics.DensityDpi / 160f) * dp;
        }
    }
}
