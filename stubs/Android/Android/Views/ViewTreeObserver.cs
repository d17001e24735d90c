// Stand-in for Android.Views.ViewTreeObserver of .NET for Android (no layout passes run here, so GlobalLayout never fires).
using System;

namespace Android.Views
{
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        public event EventHandler GlobalLayout { add { } remove { } }
    }
}
