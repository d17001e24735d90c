/*
 * Hides the soft keyboard when the user taps outside text fields. SetupHideKeyboard walks a view
 * tree recursively and gives each non-EditText view a Touch handler that hides the keyboard when
 * Down and Up land within CLICK_ACTION_THRESHOLD pixels of each other; views in ignoredViews are
 * skipped along with their whole subtree. The dialog variant does the same for a dialog's views
 * but hides on any touch while the dialog has a focused view. Both leave touches unhandled, so the
 * views keep working normally.
 */
using System;
using System.Collections.Generic;

using Android.Views;
using Android.App;
using Android.Content;
using Android.Views.InputMethods;
using Android.Graphics;
using Android.Widget;

using Java.Lang;
using System.Linq;

namespace velvivex.droid.Extensions
{
    public static class KeyboardExtensions
    {
        public const int CLICK_ACTION_THRESHOLD = 200;

        public static void SetupHideKeyboard(this View view, Activity activity, List<View> ignoredViews)
        {
            if (view == null)
                return;

            // Returning here also skips the recursion, so children of an ignored view get no
            // handler.
            if (ignoredViews != null && ignoredViews.Any(item => item.Equals(view)))
                return;

            if (!(view is EditText))
            {
                // The start point is captured per view by the closure, set on Down and compared on
                // Up.
                float startX = 0, startY = 0;

                view.Touch += (sender, args) =>
                {
                    var ev = args.Event;

                    switch (ev.Action)
                    {
                        case MotionEventActions.Down:
                            startX = ev.GetX();
                            startY = ev.GetY();
                            break;
                        case MotionEventActions.Up:
                            float endX = ev.GetX();
                            float endY = ev.GetY();
                            if (isAClick(startX, endX, startY, endY))
                                HideKeyboardFromWindow(activity);
                            break;
                    }
                    args.Handled = false;
                };
            }

            if (view is ViewGroup)
            {
                for (int i = 0; i < ((ViewGroup)view).ChildCount; i++)
                {
                    var innerView = ((ViewGroup)view).GetChildAt(i);
                    innerView.SetupHideKeyboard(activity, ignoredViews);
                }
            }
        }

        public static void SetupHideKeyboardFromDialog(this View view, Dialog dialog)
        {
            if (!(view is EditText))
            {
                view.Touch += (sender, args) =>
                {
                    // Runs on every touch action, including Move; dialog.OwnerActivity must be
                    // set, since the keyboard is hidden through that activity.
                    if (dialog.CurrentFocus != null)
                        HideKeyboardFromWindow(dialog.OwnerActivity);
                    args.Handled = false;
                };
            }

            if (view is ViewGroup)
            {
                for (int i = 0; i < ((ViewGroup)view).ChildCount; i++)
                {
                    var innerView = ((ViewGroup)view).GetChildAt(i);
                    innerView.SetupHideKeyboardFromDialog(dialog);
                }
            }
        }

        public static void HideKeyboardFromWindow(this Activity activity)
        {
            var manager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);

            if (activity.CurrentFocus != null)
            {
                manager.HideSoftInputFromWindow(activity.CurrentFocus.WindowToken, 0);
            }
            else
            {
                // With no focused view, the window token of a new, unattached View is passed
                // instead.
                manager.HideSoftInputFromWindow(new View(activity).WindowToken, 0);
            }

            activity.OnWindowFocusChanged(true);
        }

        public static bool isAClick(float startX, float endX, float startY, float endY)
        {
            float differenceX = Java.Lang.Math.Abs(startX - endX);
            float differenceY = Java.Lang.Math.Abs(startY - endY);
            // Pixel distances are checked per axis, and exactly 200 still counts. From (10,10) to
            // (150,40) the differences 140 and 30 make a click; to (260,10) the 240 on X does not.
            if (differenceX > CLICK_ACTION_THRESHOLD || differenceY > CLICK_ACTION_THRESHOLD)
            {
                return false;
            }
            return true;
        }
    }
}
