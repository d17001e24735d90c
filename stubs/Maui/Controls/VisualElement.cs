// Stand-in for Microsoft.Maui.Controls.VisualElement / View / BoxView of MAUI: elements with a
// background colour, visibility and layout options; each makes the Android view that shows it
// (ToPlatform), a plain view unless the element draws itself.
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    public class VisualElement
    {
        public Color BackgroundColor { get; set; }
        public bool IsVisible { get; set; } = true;

        internal virtual Android.Views.View CreatePlatformView(Android.Content.Context context) => new Android.Views.View(context);
    }

    public class View : VisualElement
    {
        public LayoutOptions HorizontalOptions { get; set; }
        public LayoutOptions VerticalOptions { get; set; }
    }

    public class BoxView : View
    {
    }
}
