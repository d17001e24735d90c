// Stand-in for Android.Views.MotionEvent of .NET for Android: one finger event (the device makes them).
namespace Android.Views
{
    public sealed class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;

        MotionEvent(MotionEventActions action, float x, float y, long eventTime)
        {
            Action = action;
            this.x = x;
            this.y = y;
            EventTime = eventTime;
        }

        /// <summary>
        /// This stub drops downTime and metaState, so unlike Android they cannot be read back.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent(action, x, y, eventTime);

        public MotionEventActions Action { get; }
        public long EventTime { get; }
        public float GetX() => x;
        public float GetY() => y;
    }
}
