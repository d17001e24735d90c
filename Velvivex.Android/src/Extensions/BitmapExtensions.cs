using System;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Media;

namespace Velvivex.Android.Extensions
{
    /// <summary>
    /// Picture files in the app's own Pictures folder (one sub-folder per kind, e.g. "Images") and
    /// the bitmap helpers the camera and signature screens use.
    /// </summary>
    public static class BitmapExtensions
    {
        public static string GetImagesPath(Context context, string folder)
        {
            var path = System.IO.Path.Combine(context.GetExternalFilesDir(global::Android.OS.Environment.DirectoryPictures).AbsolutePath, folder);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// A new file name in the folder, for the camera to write to; the file is not created.
        /// </summary>
        public static Java.IO.File GetOutputMediaFile(Context context, string folder, string extension)
        {
            return new Java.IO.File(GetImagesPath(context, folder) + Java.IO.File.Separator + "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff") + "." + extension);
        }

        /// <summary>
        /// Null when the file is missing or is no picture.
        /// </summary>
        public static Bitmap LoadImage(Context context, string folder, string fileName)
        {
            return BitmapFactory.DecodeFile(GetImagesPath(context, folder) + Java.IO.File.Separator + fileName);
        }

        public static int ExifToDegrees(this Orientation orientation)
        {
            switch (orientation)
            {
                case Orientation.Rotate90: return 90;
                case Orientation.Rotate180: return 180;
                case Orientation.Rotate270: return 270;
                default: return 0;
            }
        }

        /// <summary>
        /// The bitmap as JPEG bytes (the pictures are named and sent as .jpg, image/jpeg).
        /// </summary>
        public static byte[] Bytes(this Bitmap bitmap)
        {
            using var stream = new MemoryStream();
            bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
            return stream.ToArray();
        }
    }
}
