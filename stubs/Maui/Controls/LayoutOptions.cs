// Stand-in for Microsoft.Maui.Controls.LayoutOptions of MAUI: how a view fills the space its
// parent gives it.
namespace Microsoft.Maui.Controls
{
    public struct LayoutOptions
    {
        public static readonly LayoutOptions Fill = new LayoutOptions(true);

        public LayoutOptions(bool expands)
        {
            Expands = expands;
        }

        public bool Expands { get; }
    }
}
