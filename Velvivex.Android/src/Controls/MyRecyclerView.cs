/*
 * Subclass of MvxRecyclerView that adds no behaviour and forwards only the two attribute-taking
 * constructors used by layout inflation.
 */
using Android.Content;
using Android.Util;
using MvvmCross.DroidX.RecyclerView;

namespace Velvivex.Android.Controls
{
    public class MyRecyclerView : MvxRecyclerView
    {
        public MyRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MyRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }
    }
}
