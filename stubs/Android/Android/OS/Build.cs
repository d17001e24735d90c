// Stand-in for Android.OS.Build of .NET for Android: the device runs Android 14.
namespace Android.OS
{
    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
        }
    }

    public enum BuildVersionCodes
    {
        M = 23,
        UpsideDownCake = 34,
    }
}
