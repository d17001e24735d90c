// Stand-in for Android.Views.Window of .NET for Android: the decor view holding the content frame
// (android:id/content), the focused view and the window flags.
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;

namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            Content = new FrameLayout(context) { Id = global::Android.Resource.Id.Content };
            DecorView = new Decor(context, this);
            DecorView.AddView(Content);
        }

        public FrameLayout DecorView { get; }
        internal FrameLayout Content { get; }
        internal IBinder Token { get; } = new WindowToken();
        public View CurrentFocus { get; internal set; }
        public WindowManagerFlags Flags { get; private set; }
        public Drawable Background { get; private set; }

        internal static Window Of(View view) => (view.RootView as Decor)?.Window;

        internal void SetContentView(View view)
        {
            Content.RemoveAllViews();
            Content.AddView(view);
        }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void SetBackgroundDrawable(Drawable drawable) => Background = drawable;
        public void SetBackgroundDrawableResource(int resId) => Background = Content.Context.Resources.GetDrawable(resId);

        /// <summary>
        /// Ignored here; Android sets the window's width and height.
        /// </summary>
        public void SetLayout(int width, int height)
        {
        }

        sealed class Decor : FrameLayout
        {
            public Decor(Context context, Window window) : base(context)
            {
                Window = window;
            }

            public Window Window { get; }
        }

        sealed class WindowToken : Java.Lang.Object, IBinder
        {
        }
    }
}
