// Stand-in for Microsoft.Maui.Controls.VisualElement / View / BoxView of MAUI: elements with a
// background colour.
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    public class VisualElement
    {
        public Color BackgroundColor { get; set; }
    }

    public class View : VisualElement
    {
    }

    public class BoxView : View
    {
    }
}
