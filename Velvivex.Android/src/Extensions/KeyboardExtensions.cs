/*
 * Hides the soft keyboard when the user taps outside a text field. SetupHideKeyboard walks a view
 * tree depth first and gives every non-EditText view outside the ignore list a Touch handler that
 * hides the keyboard when a press ends within 200 pixels of its start on each axis. The dialog
 * variant attaches handlers without that tap test, hiding on every touch event while something in
 * the dialog has focus. No handler consumes the touch.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velvivex.Android.Extensions
{
    public static class KeyboardExtensions
    {
        /// <summary>
        /// Largest movement, in pixels along each axis, between Down and Up for a touch to still
        /// count as a tap in isAClick.
        /// </summary>
        public const int CLICK_ACTION_THRESHOLD = 200;

        public static void SetupHideKeyboard(this View view, Activity activity, List<View> ignoredViews)
        {
            if (view == null)
                return;

            // An ignored view returns before the recursion, so its whole subtree is left without
            // handlers.
            if (ignoredViews != null && ignoredViews.Any(item => item.Equals(view)))
                return;

            if (!(view is EditText))
            {
                // Each view's closure keeps its own start point, overwritten on every Down.
                float startX = 0, startY = 0;
                view.Touch += (object sender, View.TouchEventArgs args) =>
                {
                    var e = args.Event;
                    switch (e.Action)
                    {
                        case MotionEventActions.Down:
                            startX = e.GetX();
                            startY = e.GetY();
                            break;
                        case MotionEventActions.Up:
                            var endX = e.GetX();
                            var endY = e.GetY();
                            if (isAClick(startX, endX, startY, endY))
                                activity.HideKeyboardFromWindow();
                            break;
                    }
                    args.Handled = false;
                };
            }

            // Only children present at call time are visited; views added to the tree later get no
            // handler.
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
                view.Touch += (object sender, View.TouchEventArgs args) =>
                {
                    // This handler runs for every touch action (down, move, up), hiding the
                    // keyboard each time while the dialog has a focused view.
                    if (dialog.CurrentFocus != null)
                    {
                        dialog.OwnerActivity.HideKeyboardFromWindow();
                    }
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
            InputMethodManager imm = (InputMethodManager)activity.GetSystemService(global::Android.Content.Context.InputMethodService);
            if (activity.CurrentFocus != null)
                imm.HideSoftInputFromWindow(activity.CurrentFocus.WindowToken, 0);
            else
                imm.HideSoftInputFromWindow(new View(activity).WindowToken, 0);

            // Called directly after hiding, this runs the activity's own focus-change handling as
            // if it had just gained window focus.
            activity.OnWindowFocusChanged(true);
        }
        public static bool isAClick(float startX, float endX, float startY, float endY)
        {
            float differenceX = Java.Lang.Math.Abs(startX - endX);
            float differenceY = Java.Lang.Math.Abs(startY - endY);
            // Example: a press from (10,10) to (150,260) moves 140 and 250; 250 exceeds 200, so it
            // is not a click. A move of exactly 200 still counts as a click.
            if (differenceX > CLICK_ACTION_THRESHOLD || differenceY > CLICK_ACTION_THRESHOLD)
            {
                return false;
            }
            return true;
        }
    }
}
