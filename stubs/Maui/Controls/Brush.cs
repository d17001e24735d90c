// Stand-in for Microsoft.Maui.Controls.Brush / SolidColorBrush of MAUI: a fill of one colour.
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}
