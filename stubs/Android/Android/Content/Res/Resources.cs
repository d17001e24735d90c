// Stand-in for Android.Content.Res.Resources of .NET for Android: the app's values and drawables.
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Stubs;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources App = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public string GetString(int id) => AppResources.Value(id) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));

        public Color GetColor(int id) => Color.ParseColor(AppResources.Value(id) ?? throw new NotFoundException("Color resource ID #0x" + id.ToString("x")));

        // A drawable file (png/jpg) decoded, a colour resource as a ColorDrawable, or a blank placeholder.
        public Drawable GetDrawable(int id)
        {
            // Unlike Android, which throws NotFoundException for an unknown id and inflates XML
            // drawables, this stub gives a transparent ColorDrawable for both.
            var file = AppResources.File(id);
            if (file != null && !file.EndsWith(".xml"))
                return new BitmapDrawable(this, BitmapFactory.DecodeFile(file)) { ResourceId = id };
            var color = AppResources.Value(id);
            return new ColorDrawable(color != null ? Color.ParseColor(color) : Color.Transparent) { ResourceId = id };
        }

        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    public sealed class Configuration : Java.Lang.Object
    {
    }
}
