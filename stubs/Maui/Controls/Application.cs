// Stand-in for Microsoft.Maui.Controls.Application of MAUI: holds the main page.
namespace Microsoft.Maui.Controls
{
    public class Application
    {
        public Page MainPage { get; set; }
    }
}
