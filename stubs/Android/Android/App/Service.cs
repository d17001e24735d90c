// Stand-in for Android.App.Service of .NET for Android: a context the device creates for [Service] classes.
using Android.Content;

namespace Android.App
{
    public class Service : ContextWrapper
    {
    }
}
