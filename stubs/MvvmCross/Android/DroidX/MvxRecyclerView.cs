// Stand-in for MvvmCross.DroidX.RecyclerView.MvxRecyclerView of MvvmCross 9.0: the recycler view the app's
// MyRecyclerView derives from (no layout inflates one, so it holds only the constructors MyRecyclerView calls).
using Android.Content;
using Android.Util;
using RecyclerViewBase = AndroidX.RecyclerView.Widget.RecyclerView;

namespace MvvmCross.DroidX.RecyclerView
{
    public class MvxRecyclerView : RecyclerViewBase
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }
    }
}
