// Stand-in for Android.OS.Environment of .NET for Android: shared storage lives in the device's data folder.
using System.IO;
using Android.Stubs;

namespace Android.OS
{
    public static class Environment
    {
        public static readonly string DirectoryPictures = "Pictures";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var dir = Path.Combine(DeviceHost.DataDir, type);
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }
    }
}
