/*
 * Gives views press feedback by attaching Touch handlers that either dim the view to half opacity
 * or tint it with a translucent color filter while a finger is down. The list overloads apply the
 * single-view version to each element and skip null or empty lists. Every handler leaves the event
 * unhandled, so the view's own touch processing, such as click handling, still runs. Each call
 * subscribes another handler, so calling twice on the same view stacks them.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
namespace velvivex.droid.Extensions
{
    public static class ButtonExtensions
    {
        /// <summary>
        /// ARGB color with alpha 0x66, about 40 percent opaque black; the default parameters repeat
        /// the same literal rather than referencing this constant.
        /// </summary>
        public const string FilterColor = "#66000000";

        /// <summary>
        /// Set opacity for button - Need set touchhandle for button
        /// </summary>
        /// <param name="views"></param>
        public static void SetButtonEffectsByOpacity(this List<View> views)
        {
            if (views == null || views.Count == 0)
                return;

            foreach (var v in views)
                v.SetButtonEffectByOpacity();
        }

        /// <summary>
        /// Set opacity for button - Need set touchhandle for button
        /// </summary>
        /// <param name="view"></param>
        public static void SetButtonEffectByOpacity(this View view)
        {
            if (view == null)
                return;

            view.Touch += (sender, args) =>
            {
                // Left unhandled so the event goes on to the view's normal touch handling and
                // clicks still fire.
                args.Handled = false;
                switch (args.Event.Action)
                {
                    case MotionEventActions.Down:
                        // Zero duration with FillAfter makes the alpha change immediate and keeps
                        // it after the animation ends, so the view stays at 0.5 until Up or
                        // Cancel.
                        AlphaAnimation alpha = new AlphaAnimation(1F, 0.5F);
                        alpha.Duration = 0;
                        alpha.FillAfter = true;
                        view.StartAnimation(alpha);
                        break;
                    case MotionEventActions.Up:
                        AlphaAnimation alpha_p = new AlphaAnimation(0.5F, 1F);
                        alpha_p.Duration = 0;
                        alpha_p.FillAfter = true;
                        view.StartAnimation(alpha_p);
                        break;
                    // Cancel restores full opacity as Up does, so a gesture taken over by a
                    // scrolling parent doesn't leave the view dimmed; Move events are ignored.
                    case MotionEventActions.Cancel:
                        AlphaAnimation alpha1 = new AlphaAnimation(0.5F, 1F);
                        alpha1.Duration = 0;
                        alpha1.FillAfter = true;
                        view.StartAnimation(alpha1);
                        break;
                }
            };
        }

        /// <summary>
        /// Set effect for button - Need set touchhandle for button
        /// </summary>
        /// <param name="views"></param>
        public static void SetButtonEffectsByFilter(this List<View> views, string filterColor = "#66000000")
        {
            if (views == null || views.Count == 0)
                return;

            foreach (var v in views)
                v.SetButtonEffectByFilter(filterColor);
        }

        /// <summary>
        /// Set effect for button - Need set touchhandle for button
        /// </summary>
        /// <param name="view"></param>
        public static void SetButtonEffectByFilter(this View view, string filterColor = "#66000000")
        {
            if (view == null)
                return;

            view.Touch += (sender, args) =>
            {
                args.Handled = false;
                // Image views get the filter on their image drawable; other views get it on their
                // background.
                var imageView = view as ImageView;

                switch (args.Event.Action)
                {
                    case MotionEventActions.Down:
                        if (imageView != null)
                        {
                            // With nothing to tint, this press gives no feedback.
                            if (imageView.Drawable == null)
                                break;
                            // SrcAtop paints the filter color only over the drawable's
                            // non-transparent pixels, keeping its shape; Invalidate redraws it
                            // with the tint.
                            imageView.Drawable.SetColorFilter(Android.Graphics.Color.ParseColor(filterColor), Android.Graphics.PorterDuff.Mode.SrcAtop);
                            imageView.Invalidate();
                        }
                        else
                        {
                            if (view.Background == null)
                                break;
                            view.Background.SetColorFilter(Android.Graphics.Color.ParseColor(filterColor), Android.Graphics.PorterDuff.Mode.SrcAtop);
                            view.Invalidate();
                        }
                        break;

                    case MotionEventActions.Up:
                    // Both ends of the gesture clear the filter, which also removes any color
                    // filter previously set on that drawable.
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
                }
            };
        }
    }
}
