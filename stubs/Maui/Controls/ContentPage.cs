// Stand-in for Microsoft.Maui.Controls.Page / ContentPage of MAUI: a page showing one view.
namespace Microsoft.Maui.Controls
{
    public class Page : VisualElement
    {
    }

    public class ContentPage : Page
    {
        public View Content { get; set; }
    }
}
