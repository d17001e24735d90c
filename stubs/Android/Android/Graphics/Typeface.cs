// Stand-in for Android.Graphics.Typeface of .NET for Android: a font named by its asset (text is drawn plain).
using Android.Content.Res;

namespace Android.Graphics
{
    public class Typeface : Java.Lang.Object
    {
        Typeface(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static Typeface CreateFromAsset(AssetManager mgr, string path) => new Typeface(path);
    }

    public enum TypefaceStyle
    {
        Normal = 0,
    }
}
