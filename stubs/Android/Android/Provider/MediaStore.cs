// Stand-in for Android.Provider (MediaStore, OpenableColumns, Settings, Settings.Secure) of .NET for Android (Mono.Android).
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
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";

        // The device's settings: its id (made once, kept in the device's data folder).
        public static class Secure
        {
            public const string AndroidId = "android_id";

            public static string GetString(Android.Content.ContentResolver resolver, string name)
            {
                var file = System.IO.Path.Combine(Android.Stubs.DeviceHost.DataDir, name);
                if (!System.IO.File.Exists(file))
                {
                    System.IO.Directory.CreateDirectory(Android.Stubs.DeviceHost.DataDir);
                    System.IO.File.WriteAllText(file, System.Guid.NewGuid().ToString("N").Substring(0, 16));
                }
                return System.IO.File.ReadAllText(file);
            }
        }
    }
}
