/*
 * Judges whether the soft keyboard is open by comparing the root view's height with the visible
 * window frame; a gap larger than 100dp, converted to pixels, counts as open. SetEventListener
 * checks both arguments, then hooks a global layout listener that notifies the listener only when
 * the open state flips. IsKeyboardVisible runs the same test once.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using System;

namespace Velvivex.Android.Extensions
{
    public static class KeyboardVisibility
    {
        private static readonly int KEYBOARD_VISIBLE_THRESHOLD_DP = 100;

        public static void SetEventListener(this global::Android.App.Activity activity,
                     IKeyboardVisibility listener)
        {
            if (activity == null)
            {
                throw new Java.Lang.NullPointerException("Parameter:activity must not be null");
            }
            if (listener == null)
            {
                throw new Java.Lang.NullPointerException("Parameter:listener must not be null");
            }

            // Root is the first child of the content frame, so the activity's content view must
            // already be set.
            var activityRoot = GetActivityRoot(activity);
            var r = new Rect();
            // Rounded to whole pixels once, when subscribing.
            var visibleThreshold = System.Math.Round(ConvertDpToPx(activity, KEYBOARD_VISIBLE_THRESHOLD_DP));
            // wasOpened starts false, so the first layout reports only if the keyboard is already
            // open; each subscription keeps its own state in the closure.
            var wasOpened = false;
            activityRoot.ViewTreeObserver.GlobalLayout += (sender, args) =>
            {
                activityRoot.GetWindowVisibleDisplayFrame(r);

                // Example: root height 2000px and visible frame 1400px give a gap of 600, above
                // the 200px threshold at density 2, so the keyboard is open.
                var isOpen = activityRoot.RootView.Height - r.Height() > visibleThreshold;
                if (isOpen == wasOpened)
                {
                    // Keyboard state has not changed
                    return;
                }
                // Keyboard state has changed
                wasOpened = isOpen;
                listener.OnKeyboardVisibilityChanged(isOpen);
            };
        }

        public static bool IsKeyboardVisible(global::Android.App.Activity activity)
        {
            var r = new Rect();
            var activityRoot = GetActivityRoot(activity);
            var visibleThreshold = System.Math.Round(ConvertDpToPx(activity, KEYBOARD_VISIBLE_THRESHOLD_DP));
            activityRoot.GetWindowVisibleDisplayFrame(r);

            var isOpen = activityRoot.RootView.Height - r.Height() > visibleThreshold;
            return isOpen;
        }

        private static View GetActivityRoot(global::Android.App.Activity activity)
                    => ((ViewGroup)activity.FindViewById(global::Android.Resource.Id.Content)).GetChildAt(0);

        public static float ConvertDpToPx(Context context, float dp)
        {
            var resources = context.Resources;
            // With a density bucket of 320 and the default density of 160, density is 2, so 100dp gives 200px.
            float density = resources.DisplayMetrics.Density;
            return dp * density;
        }
    }
}
