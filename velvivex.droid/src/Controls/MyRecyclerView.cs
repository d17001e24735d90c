/*
 * MvvmCross bindable RecyclerView subclass that adds no behavior and offers only the constructors
 * taking layout attributes, as used when inflating from XML.
 */
using Android.Content;
using Android.Util;

using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace velvivex.droid.Controls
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
