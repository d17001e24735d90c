/*
 * Subclass of MvxSpinner that adds no behaviour. It forwards the two attribute constructors and
 * the IntPtr/JniHandleOwnership constructor, which the runtime uses to wrap an existing Java
 * object.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using MvvmCross.Platforms.Android.Binding.Views;
using System;

namespace Velvivex.Android.Controls
{
    public class MySpinner : MvxSpinner
    {
        public MySpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MySpinner(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
        }

        public MySpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
