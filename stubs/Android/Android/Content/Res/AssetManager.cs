// Stand-in for Android.Content.Res.AssetManager of .NET for Android: files in the Assets folder next to the app.
using System.IO;
using Android.Stubs;

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager App = new AssetManager();

        internal static string PathOf(string fileName) => Path.Combine(DeviceHost.AppDir, "Assets", fileName);

        public Stream Open(string fileName) => File.OpenRead(PathOf(fileName));
    }
}
