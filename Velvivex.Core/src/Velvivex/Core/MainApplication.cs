/*
 * MAUI application whose only page is a content page holding a white BoxView.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Velvivex.Core
{
    public class MainApplication : Application
    {
        public MainApplication()
        {
			ContentPage page = new ContentPage();

			page.Content = new BoxView { BackgroundColor = Colors.White };

			MainPage = page;
		}
    }
}
