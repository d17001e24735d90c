// Stand-in for Microsoft.Maui.Platform.ElementExtensions of MAUI's Android build: ToPlatform turns a
// MAUI element into the Android view that shows it, made in the MAUI context's Android context.
namespace Microsoft.Maui.Platform
{
    public static class ElementExtensions
    {
        public static Android.Views.View ToPlatform(this Microsoft.Maui.Controls.VisualElement element, IMauiContext context)
            => element.CreatePlatformView(context.Context);
    }
}
