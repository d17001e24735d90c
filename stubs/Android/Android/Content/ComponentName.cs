// Stand-in for Android.Content.ComponentName of .NET for Android: the class an explicit intent starts.
namespace Android.Content
{
    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public string PackageName { get; }

        // The managed type's full name (the device finds the type in the app).
        public string ClassName { get; }
    }
}
