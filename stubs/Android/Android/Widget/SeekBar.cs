// Stand-in for Android.Widget.ProgressBar and SeekBar of .NET for Android: max and progress from the layout;
// a finger on the bar sets the progress to its x position (the bar counts as Max pixels wide).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ProgressBar : View
    {
        int progress;

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (int.TryParse(attrs?.GetAttributeValue(AndroidNs, "max"), out var max))
                Max = max;
            // The progress from the layout is stored as it is, even outside 0 to Max; Android's
            // ProgressBar clamps it like any other progress it is given.
            int.TryParse(attrs?.GetAttributeValue(AndroidNs, "progress"), out progress);
        }

        /// <summary>
        /// Setting Max leaves Progress unchanged, even above the new maximum; Android's setMax
        /// lowers the progress to fit.
        /// </summary>
        public int Max { get; set; } = 100;

        public int Progress
        {
            get => progress;
            set => SetProgress(value, false);
        }

        internal virtual void SetProgress(int value, bool fromUser) => progress = Math.Clamp(value, 0, Max);
    }

    public class SeekBar : ProgressBar
    {
        IOnSeekBarChangeListener listener;

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public void SetOnSeekBarChangeListener(IOnSeekBarChangeListener l) => listener = l;

        internal override void SetProgress(int value, bool fromUser)
        {
            var old = Progress;
            base.SetProgress(value, fromUser);
            if (Progress == old)
                return;
            listener?.OnProgressChanged(this, Progress, fromUser);
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, fromUser));
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled)
                return false;
            if (e.Action == MotionEventActions.Down)
                listener?.OnStartTrackingTouch(this);
            SetProgress((int)e.GetX(), true);
            if (e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel)
                listener?.OnStopTrackingTouch(this);
            return true;
        }

        public interface IOnSeekBarChangeListener : IJavaObject
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
            void OnStartTrackingTouch(SeekBar seekBar);
            void OnStopTrackingTouch(SeekBar seekBar);
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }
}
