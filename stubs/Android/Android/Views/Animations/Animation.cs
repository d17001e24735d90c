// Stand-in for Android.Views.Animations.Animation of .NET for Android: nothing is drawn, so an animation
// starts and ends on the UI loop right after StartAnimation.
using System;
using Android.Stubs;

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
        public bool FillAfter { get; set; }
        public int ResourceId { get; internal set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal virtual void Start(View view)
        {
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            DeviceHost.Loop.Post(() => AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this)));
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }
    }

    public class AlphaAnimation : Animation
    {
        readonly float toAlpha;

        public AlphaAnimation(float fromAlpha, float toAlpha)
        {
            this.toAlpha = toAlpha;
        }

        internal override void Start(View view)
        {
            if (FillAfter)
                view.Alpha = toAlpha;
            base.Start(view);
        }
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// Reads no animation resource: any id gives a plain Animation. Android builds the
        /// animation the XML describes and throws for an unknown id.
        /// </summary>
        public static Animation LoadAnimation(Android.Content.Context context, int id) => new Animation { ResourceId = id };
    }
}
