// Stand-in for Android.Views.View of .NET for Android (Mono.Android).
using Android.Content;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
    }
}
