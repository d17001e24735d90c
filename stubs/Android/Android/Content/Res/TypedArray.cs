// Stand-in for Android.Content.Res.TypedArray of .NET for Android: styled attributes read from a layout element.
using Android.Graphics.Drawables;
using Android.Stubs;
using Android.Util;

namespace Android.Content.Res
{
    public sealed class TypedArray : Java.Lang.Object
    {
        readonly IAttributeSet set;
        readonly int[] attrs;

        internal TypedArray(IAttributeSet set, int[] attrs)
        {
            this.set = set;
            this.attrs = attrs;
        }

        /// <summary>
        /// Reads only the layout element's own attribute, unlike Android, which also resolves
        /// styles and themes.
        /// </summary>
        string Value(int index) => set?.GetAttributeValue(null, AppResources.Name(attrs[index]));

        public Drawable GetDrawable(int index)
        {
            var value = Value(index);
            var id = value == null ? 0 : AppResources.Id(value);
            return id == 0 ? null : Resources.App.GetDrawable(id);
        }
    }
}
