// Stand-in for Android.Provider (MediaStore, OpenableColumns, Settings) of .NET for Android (Mono.Android).
namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class MediaColumns
        {
            public const string Data = "_data";
        }

        public static class Images
        {
            public static class Media
            {
                public static readonly Android.Net.Uri ExternalContentUri = Android.Net.Uri.Parse("content://media/external/images/media");
            }

            public static class ImageColumns
            {
                public const string DateTaken = "datetaken";
            }
        }
    }

    public static class OpenableColumns
    {
        public const string DisplayName = "_display_name";
    }

    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
    }
}
