// Stand-in for AndroidX.DrawerLayout.Widget.DrawerLayout (Xamarin.AndroidX.DrawerLayout): children with a
// layout_gravity are drawers, hidden until opened.
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, index, @params);
            if ((@params as LayoutParams)?.Gravity != GravityFlags.NoGravity)
                child.Visibility = ViewStates.Gone;
        }

        public bool IsDrawerOpen(View drawer) => drawer.Visibility == ViewStates.Visible;
        /// <summary>
        /// Opening and closing only switch visibility at once; AndroidX slides the drawer with an
        /// animation and notifies drawer listeners.
        /// </summary>
        public void OpenDrawer(View drawer) => drawer.Visibility = ViewStates.Visible;
        public void CloseDrawer(View drawer) => drawer.Visibility = ViewStates.Gone;

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                Gravity = attrs?.GetAttributeValue(AndroidNs, "layout_gravity") switch
                {
                    "start" => GravityFlags.Start,
                    "left" => GravityFlags.Left,
                    "end" => GravityFlags.End,
                    "right" => GravityFlags.Right,
                    _ => GravityFlags.NoGravity,
                };
            }

            public GravityFlags Gravity { get; set; }
        }
    }
}
