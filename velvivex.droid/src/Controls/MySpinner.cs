/*
 * MvxSpinner subclass with only pass-through constructors; the IntPtr and JniHandleOwnership one
 * lets the Xamarin runtime wrap an existing Java instance of this view.
 */
using System;
using Android.Content;
using Android.Util;
using MvvmCross.Binding.Droid.Views;

namespace velvivex.droid.Controls
{
    public class MySpinner : MvxSpinner
    {
        public MySpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MySpinner(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
        }

        public MySpinner(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
