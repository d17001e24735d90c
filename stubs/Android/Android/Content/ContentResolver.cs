// Stand-in for Android.Content.ContentResolver of .NET for Android: content and file URIs read from the
// device's disk; MediaStore inserts are kept in a list.
using System.Collections.Generic;
using System.IO;
using Android.Database;
using Android.Provider;
using Uri = Android.Net.Uri;

namespace Android.Content
{
    public sealed class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Device = new ContentResolver();
        readonly List<ContentValues> inserted = new List<ContentValues>();

        public Stream OpenInputStream(Uri uri) => File.OpenRead(uri.FilePath);

        /// <summary>
        /// Guesses from the file extension alone, whereas Android asks the URI's provider.
        /// </summary>
        public string GetType(Uri uri) => Path.GetExtension(uri.FilePath).ToLowerInvariant() switch
        {
            ".png" => "image/png",
            ".jpg" or ".jpeg" => "image/jpeg",
            ".gif" => "image/gif",
            ".pdf" => "application/pdf",
            _ => "application/octet-stream",
        };

        /// <summary>
        /// Ignores projection, selection and sort order and always gives one row with these two
        /// columns, unlike Android, which queries the URI's content provider.
        /// </summary>
        public ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) =>
            new Cursor(new Dictionary<string, string>
            {
                [OpenableColumns.DisplayName] = Path.GetFileName(uri.FilePath),
                [MediaStore.MediaColumns.Data] = uri.FilePath,
            });

        public Uri Insert(Uri url, ContentValues values)
        {
            lock (inserted)
            {
                inserted.Add(values);
                return Uri.Parse(url + "/" + inserted.Count);
            }
        }

        sealed class Cursor : Java.Lang.Object, ICursor
        {
            readonly List<string> columns;
            readonly List<string> row;

            public Cursor(Dictionary<string, string> values)
            {
                columns = new List<string>(values.Keys);
                row = new List<string>(values.Values);
            }

            public bool MoveToFirst() => true;
            public int GetColumnIndex(string columnName) => columns.IndexOf(columnName);
            public string GetString(int columnIndex) => row[columnIndex];
            public void Close() { }
        }
    }
}
