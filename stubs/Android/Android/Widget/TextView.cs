// Stand-in for Android.Widget.TextView of .NET for Android (Mono.Android).
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public virtual string Text { get; set; }
    }
}
