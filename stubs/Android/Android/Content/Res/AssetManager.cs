// Stand-in for Android.Content.Res.AssetManager of .NET for Android: files in the Assets folder next to the app
// (a missing one throws Java.IO.FileNotFoundException).
using System.IO;
using Android.Stubs;

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager App = new AssetManager();

        internal static string PathOf(string fileName) => Path.Combine(DeviceHost.AppDir, "Assets", fileName);

        public Stream Open(string fileName) =>
            File.Exists(PathOf(fileName)) ? File.OpenRead(PathOf(fileName)) : throw new Java.IO.FileNotFoundException(fileName);
    }
}
