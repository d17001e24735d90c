// Stand-in for Android.Net.Uri of .NET for Android (Mono.Android).
using System;
using System.Web;
using Android.OS;

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object, IParcelable
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public string Scheme => text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null;
        public string Path => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? System.Uri.UnescapeDataString(u.AbsolutePath) : null;

        public string GetQueryParameter(string key) =>
            System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? HttpUtility.ParseQueryString(u.Query)[key] : null;

        // The file on the device's disk a file:// or FileProvider content:// URI stands for.
        internal string FilePath => Scheme == "content" && Path.StartsWith("/files/") ? Path.Substring("/files".Length) : Path;

        public override string ToString() => text;
    }
}
