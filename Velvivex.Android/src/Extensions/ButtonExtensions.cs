/*
 * Extension methods that give views touch feedback, either by dropping them to half opacity or by
 * tinting their drawable or background with a color filter while pressed. Each list method skips a
 * null or empty list and applies the single-view method to every item. Each single-view call
 * subscribes a new Touch handler, so calling it twice on the same view attaches two handlers. The
 * handlers never consume the touch, so click listeners still receive it.
 */
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using System.Collections.Generic;

namespace Velvivex.Android.Extensions
{
    public static class ButtonExtensions
    {
        /// <summary>
        /// Default tint in ARGB hex: alpha 0x66 (102 of 255, about 40%) over black.
        /// </summary>
        public const string FilterColor = "#66000000";

        public static void SetButtonEffectsByOpacity(this List<View> views)
        {
            if (views == null || views.Count == 0)
                return;

            // A null item is passed through and returns at the single-view method's own null
            // check.
            foreach (var button in views)
                button.SetButtonEffectByOpacity();
        }

        public static void SetButtonEffectByOpacity(this View view)
        {
            if (view == null)
                return;

            view.Touch += (object sender, View.TouchEventArgs args) =>
            {
                // Leaving Handled false lets the view's own touch handling, such as click
                // detection, run after this handler.
                args.Handled = false;
                AlphaAnimation alphaUp;
                switch (args.Event.Action)
                {
                    case MotionEventActions.Down:
                        // Duration 0 with FillAfter sets the view to 0.5 alpha at once and holds
                        // it there until the next animation replaces it.
                        var alphaDown = new AlphaAnimation(1, 0.5f) { Duration = 0, FillAfter = true };
                        view.StartAnimation(alphaDown);
                        break;

                    case MotionEventActions.Up:
                        alphaUp = new AlphaAnimation(0.5f, 1) { Duration = 0, FillAfter = true };
                        view.StartAnimation(alphaUp);
                        break;

                    // Cancel restores full opacity as well, so a gesture taken over by a parent,
                    // such as a scroll, does not leave the view dimmed.
                    case MotionEventActions.Cancel:
                        alphaUp = new AlphaAnimation(0.5f, 1) { Duration = 0, FillAfter = true };
                        view.StartAnimation(alphaUp);
                        break;

                    default:
                        break;
                }
            };
        }

        public static void SetButtonEffectsByFilter(this List<View> views, string filterColor = FilterColor)
        {
            if (views == null || views.Count == 0)
                return;

            foreach (var button in views)
                button.SetButtonEffectByFilter(filterColor);
        }

        public static void SetButtonEffectByFilter(this View view, string filterColor = FilterColor)
        {
            if (view == null)
                return;

            view.Touch += (object sender, View.TouchEventArgs args) =>
            {
                args.Handled = false;
                // Image views are tinted through their drawable, any other view through its
                // background; a view lacking either gets no effect.
                ImageView imageView = view as ImageView;
                switch (args.Event.Action)
                {
                    case MotionEventActions.Down:
                        if (imageView != null) 
                        {
                            if (imageView.Drawable != null)
                            {
                                // SrcAtop paints the filter color only over the drawable's
                                // non-transparent pixels, so transparent areas stay clear. The
                                // color string is parsed again on every press.
                                imageView.Drawable.SetColorFilter(Color.ParseColor(filterColor), PorterDuff.Mode.SrcAtop);
                                imageView.Invalidate();
                            }

                        }
                        else
                        {
                            if (view.Background != null)
                            {
                                view.Background.SetColorFilter(Color.ParseColor(filterColor), PorterDuff.Mode.SrcAtop);
                                view.Invalidate();
                            }

                        }

                        break;

                    case MotionEventActions.Up:
                    // Up and Cancel both clear the filter; ClearColorFilter removes whatever
                    // filter the drawable has, not only the one set here.
                    case MotionEventActions.Cancel:
                        if (imageView != null)
                        {
                            if (imageView.Drawable != null)
                            {
                                imageView.Drawable.ClearColorFilter();
                                imageView.Invalidate();
                            }

                        }
                        else
                        {
                            if (view.Background != null)
                            {
                                view.Background.ClearColorFilter();
                                view.Invalidate();
                            }
                        }
                        break;

                    default:
                        break;
                }
            };
        }
    }
}
