/*
 * Hosts the claim-creation screen: a tabbed pager of claim pages, plus the Android side of
 * picking, capturing and post-processing photos. Photo results go back through task completion
 * sources held on the resolved ImageService. A granted permission request 11 starts the camera
 * under request code 4321. Under request code 1212 the capture file is scaled, rotated from its
 * EXIF tag, watermarked and returned as bytes, while a gallery pick under 1234 is scaled and
 * returned as an AttachmentInfo. The checked failure paths and OnDestroy complete pending sources
 * with null, so awaiting callers resume; the view model also calls back here for dialogs, date
 * pickers, tabs and file saving.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using velvivex.core.Helpers;
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.ViewModels;
using velvivex.droid.Controls;
using velvivex.droid.Extensions;
using velvivex.droid.Services;
using velvivex.droid.Views.Dialogs;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;

namespace velvivex.droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class CreateClaimView : BaseView<CreateClaimViewModel>, ICreateClaimView
    {
        /// <summary>
        /// Kept so HideUploadPopup can dismiss the dialog created by ShowUploadPopup; it stays null
        /// until the popup is first shown.
        /// </summary>
        UploadAttachmentDialog mUploadDialog;
        /// <summary>
        /// Set in Init; GoToTab relies on Init having run first.
        /// </summary>
        ViewPager mViewPager;
        public void Init()
        {
            var adapter = new CreateClaimPagerAdapter(SupportFragmentManager, ViewModel);
            mViewPager = FindViewById<ViewPager>(Resource.Id.pager);
            // Keeps up to three pages on each side of the current one alive, so switching tabs
            // does not destroy and recreate their fragments.
            mViewPager.OffscreenPageLimit = 3;
            mViewPager.Adapter = adapter;
        }

        /// <summary>
        /// Completes the pending gallery-pick task with the attachment or null and then clears it,
        /// so a second call, such as the one from OnDestroy, finds nothing to complete. Nothing
        /// happens when the resolved service is not an ImageService or no pick is pending.
        /// </summary>
        void SetImageResult(AttachmentInfo result)
        {
            var imageService = Mvx.Resolve<IImageService>() as ImageService;
            if (imageService != null && imageService.Tcs != null)
            {
                imageService.Tcs.TrySetResult(result);
                imageService.Tcs = null;
            }
        }

        /// <summary>
        /// Prefers the provider's display name for content URIs and falls back to the last path
        /// segment, e.g. a path of /storage/pics/a.jpg gives a.jpg, while a path with no slash is
        /// returned whole. The cursor is closed in finally even if reading the column throws.
        /// </summary>
        public string GetFileName(Android.Net.Uri uri)
        {
            string result = null;
            if (uri.Scheme.Equals("content"))
            {
                var cursor = ContentResolver.Query(uri, null, null, null, null);

                try
                {
                    if (cursor != null && cursor.MoveToFirst())
                    {
                        result = cursor.GetString(cursor.GetColumnIndex(OpenableColumns.DisplayName));
                    }
                }
                finally
                {
                    cursor?.Close();
                }
            }

            if (result == null)
            {
                result = uri.Path;
                var cut = result.LastIndexOf('/');

                if (cut != -1)
                {
                    result = result.Substring(cut + 1);
                }
            }

            return result;
        }

        string GetMineType(Android.Net.Uri uri)
        {
            try
            {
                if (uri.Scheme.Equals("content"))
                {
                    return ContentResolver.GetType(uri);
                }
            }
            catch (Exception) { }

            return "image/*";
        }

        /// <summary>
        /// Returns a new width-by-height bitmap with src drawn at the origin and two text lines on
        /// top, the second baseline size + 10 pixels below the first; src itself is not modified or
        /// recycled here.
        /// </summary>
        public Bitmap DrawStringOnBitmap(Bitmap src, string text, string text2, int locationX, int locationY, Color color, int size, int width, int height)
        {
            // Uses src's pixel configuration so the overlay matches the source format.
            Bitmap bmOverlay = Bitmap.CreateBitmap(width, height, src.GetConfig());
           

            Canvas canvas = new Canvas(bmOverlay);

            canvas.DrawBitmap(src, 0, 0, null);

            Paint fontPaint = new Paint();
            fontPaint.Color = color;
            fontPaint.TextSize = size;
            fontPaint.AntiAlias = true;

            // DrawText takes y as the text baseline, so locationY marks the bottom of the first
            // line's letters rather than their top.
            canvas.DrawText(text, locationX, locationY, fontPaint);
            canvas.DrawText(text2, locationX, locationY + size + 10, fontPaint);
          
            return bmOverlay;
        }

        /// <summary>
        /// Camera counterpart of SetImageResult: completes the pending capture task in Tcss with
        /// the processed bytes or null, then clears it so later calls do nothing.
        /// </summary>
        void SetTakePictureResult(byte[] rs)
        {
            var imageService = Mvx.Resolve<IImageService>() as ImageService;
            if (imageService != null && imageService.Tcss != null)
            {
                imageService.Tcss.TrySetResult(rs);
                imageService.Tcss = null;
            }
        }

        /// <summary>
        /// Sets the layout and registers this activity as the view model's view; Init's
        /// FindViewById calls need this layout to be in place first.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.View = this;
            SetContentView(Resource.Layout.CreateClaimView);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }

        /// <summary>
        /// Dispatches on the request code, and any non-Ok result releases both pending tasks with
        /// null. The method is async void because the camera branch awaits the second watermark
        /// line, so the rest of that branch may run after OnActivityResult has returned.
        /// </summary>
        protected async override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode != Result.Ok)
            {
                SetTakePictureResult(null);
                SetImageResult(null);
            }
            if (resultCode == Result.Ok)
            {
                int newWidth = 0;
                int newHeight = 0;
                var imageService = Mvx.Resolve<IImageService>() as ImageService;

                // Camera branch: loads the file named by PhotoFile from the Images folder; a
                // missing service, missing file or undecodable image completes the capture with
                // null.
                if (requestCode == 1212)
                {
                    if (imageService != null)
                    {
                        if (imageService.PhotoFile != null)
                        {
                            var bitmap = BitmapExtensions.LoadImage(this, "Images", imageService.PhotoFile.Name);

                            if (bitmap == null)
                            {
                                SetTakePictureResult(null);
                                return;
                            }
                            int maxSize = 1080;
                            float fontRatio = 1.0f;
                            var matrix = new Matrix();

                            // The resolution picks the longest allowed side and the factor for
                            // watermark offsets and text size; an unrecognised or null value keeps
                            // the High defaults of 1080 and 1.0.
                            switch (ViewModel.SelectedResolution)
                            {
                                case "High":
                                    maxSize = 1080;
                                    fontRatio = 1.0f;
                                    break;
                                case "Medium":
                                    maxSize = 720;
                                    fontRatio = 0.7f;
                                    break;
                                case "Low":
                                    maxSize = 480;
                                    fontRatio = 0.4f;
                                    break;
                                default:
                                    break;
                            }

                            // Only downscales: the longer side becomes maxSize and the other
                            // follows the aspect ratio. A 4000x2000 photo at High has aspectRatio
                            // 2.0, so it becomes 1080x540 with scales of 0.27 on both axes; a
                            // 3000x4000 photo at Medium becomes 540x720.
                            if (bitmap.Width > maxSize || bitmap.Height > maxSize)
                            {
                                float aspectRatio = bitmap.Width / (float)bitmap.Height;
                                if (bitmap.Width > bitmap.Height)
                                {
                                    newWidth = maxSize;
                                    newHeight = (int)(newWidth / aspectRatio);
                                }
                                else
                                {
                                    newHeight = maxSize;
                                    newWidth = (int)(newHeight * aspectRatio);
                                }
                                float scaleWidth = ((float)newWidth) / bitmap.Width;
                                float scaleHeight = ((float)newHeight) / bitmap.Height;
                                matrix.PostScale(scaleWidth, scaleHeight);
                            }

                            // Rebuilds the path the photo was loaded from so the EXIF orientation
                            // tag can be read; a missing tag reads as 0 and leaves the image
                            // unrotated.
                            var exifInterface = new ExifInterface(BitmapExtensions.GetImagesPath(this, "Images") + Java.IO.File.Separator + imageService.PhotoFile.Name);
                            var orientationExif = (float)exifInterface.GetAttributeInt(ExifInterface.TagOrientation, 0);
                            var orientationExifDegree = (float)BitmapExtensions.ExifToDegrees((Android.Media.Orientation)(int)orientationExif);

                            if (orientationExif != 0f)
                            {
                                // Prepended so the rotation is applied to the pixels before the
                                // downscale already held in the matrix.
                                matrix.PreRotate(orientationExifDegree);
                            }
                            // One CreateBitmap call applies both the scale and the rotation; true
                            // enables filtering for smoother scaled pixels.
                            var newBitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);

                            int offsetX = 30;
                            int offsetY = 60;

                            // The progress indicator covers only the await for the second
                            // watermark line; the first line is obtained synchronously.
                            Mvx.Resolve<IProgressService>().ShowProgress();

                            var watermarkLine1 = WatermarkHelper.GetWaterMarkLine1();
                            var watermarkLine2 = await WatermarkHelper.GetWaterMarkLine2();

                            Mvx.Resolve<IProgressService>().HideProgress();

                            // Offsets and text size shrink with fontRatio, and the text is placed
                            // relative to the bottom edge. At High the text starts 30 px from the
                            // left, its first baseline 60 px above the bottom, in 30 px type, with
                            // the second baseline 20 px above the bottom; at Low these become 12,
                            // 24 and 12 px, with the second baseline 2 px from the bottom.
                            newBitmap = DrawStringOnBitmap(newBitmap,
                                                                 watermarkLine1,
                                                                watermarkLine2,
                                                                (int)(offsetX * fontRatio),
                                                                newBitmap.Height - (int)(offsetY * fontRatio),
                                                              Resources.GetColor(Resource.Color.color_watermask),
                                                             (int)(30 * fontRatio), newBitmap.Width, newBitmap.Height);

                            // The camera bitmap is recycled, and the watermarked one is recycled
                            // only after its bytes are taken, so only the byte array leaves this
                            // method.
                            if (newBitmap != null)
                            {
                                bitmap.Recycle();

                                var byteArray = BitmapExtensions.Bytes(newBitmap);
                                SetTakePictureResult(byteArray);
                                newBitmap.Recycle();
                            }
                            else
                            {
                                SetTakePictureResult(null);
                            }

                            // Once processed, the temporary capture file is deleted and PhotoFile
                            // cleared, so the next capture starts from a new file.
                            imageService.PhotoFile.Delete();
                            imageService.PhotoFile = null;
                        }
                        else
                        {
                            SetTakePictureResult(null);
                        }

                    }
                    else
                    {
                        SetTakePictureResult(null);
                    }
                }
                else if (requestCode == 4321)
                {
                    // On this request code the capture file is handed by name to EditImageActivity
                    // and the pending capture task is left open; it is completed with null only
                    // when the service or the file is missing.
                    if (imageService != null)
                    {
                        if (imageService.PhotoFile != null)
                        {
                            EditImageActivity.Show(this, imageService.PhotoFile.Name);
                        }
                        else
                        {
                            SetTakePictureResult(null);
                        }
                    }
                    else
                    {
                        SetTakePictureResult(null);
                    }
                }
                else if (requestCode == 1234)
                {
                    // Gallery branch: data.Data is the chosen item's URI, and with no data or no
                    // service the pick completes with null.
                    if (imageService == null || data == null)
                    {
                        SetImageResult(null);
                        return;
                    }
                    try
                    {
                        // DecodeStream returns null for content it cannot decode, which is
                        // reported as a null result.
                        var bitmap = BitmapFactory.DecodeStream(ContentResolver.OpenInputStream(data.Data));

                        if (bitmap == null)
                        {
                            SetImageResult(null);
                            return;
                        }

                        // Same size limits as the camera branch, but there is no watermark or EXIF
                        // rotation here, so no font ratio is needed.
                        int maxSize = 1080;

                        var matrix = new Matrix();

                        switch (ViewModel.SelectedResolution)
                        {
                            case "High":
                                maxSize = 1080;
                                break;
                            case "Medium":
                                maxSize = 720;
                                break;
                            case "Low":
                                maxSize = 480;
                                break;
                            default:
                                break;
                        }

                        if (bitmap.Width > maxSize || bitmap.Height > maxSize)
                        {
                            float aspectRatio = bitmap.Width / (float)bitmap.Height;
                            if (bitmap.Width > bitmap.Height)
                            {
                                newWidth = maxSize;
                                newHeight = (int)(newWidth / aspectRatio);
                            }
                            else
                            {
                                newHeight = maxSize;
                                newWidth = (int)(newHeight * aspectRatio);
                            }
                            float scaleWidth = ((float)newWidth) / bitmap.Width;
                            float scaleHeight = ((float)newHeight) / bitmap.Height;
                            matrix.PostScale(scaleWidth, scaleHeight);
                            bitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                        }

                        byte[] byteArray = BitmapExtensions.Bytes(bitmap);

                        // Content type and file name come from the picked URI, not from the
                        // re-encoded bytes.
                        var  attachment = new AttachmentInfo()
                        {
                            File = byteArray,
                            ContentType = GetMineType(data.Data),
                            FileName = GetFileName(data.Data)
                        };

                        // The bitmap is no longer needed once its bytes are copied into the
                        // attachment, so recycling follows the hand-off.
                        SetImageResult(attachment);
                        bitmap.Recycle();
                    }
                    catch (Java.IO.FileNotFoundException e)
                    {
                        // A missing file ends the pick with null so the caller resumes.
                        e.PrintStackTrace();
                        SetImageResult(null);
                    }
                    catch (Java.IO.IOException e)
                    {
                        // Any other I/O failure likewise ends the pick with null.
                        Log.Error("Select Photo", "Failed to get Exif data", e);
                        SetImageResult(null);
                    }
                }
            }
        }

        /// <summary>
        /// Handles request code 11; only the first entry of grantResults is checked, and an empty
        /// array counts as not granted.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (requestCode == 11)
            {
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    var imageService = (ImageService)Mvx.Resolve<IImageService>();
                    if (imageService != null)
                    {
                        // The camera is started only when some activity can handle the capture
                        // intent.
                        Intent takePictureIntent = new Intent(MediaStore.ActionImageCapture);
                        if (takePictureIntent.ResolveActivity(PackageManager) != null)
                        {
                            // Creates the file the camera writes into; its name is what the 4321
                            // and 1212 branches later read.
                            imageService.PhotoFile = BitmapExtensions.GetOutputMediaFile(this, "Images", "png");
                            if (imageService.PhotoFile != null)
                            {
                                Android.Net.Uri photoUri;
                                if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.N)
                                {
                                    photoUri = FileProvider.GetUriForFile(this, PackageName + ".provider", imageService.PhotoFile);
                                }
                                else
                                {
                                    photoUri = Android.Net.Uri.FromFile(imageService.PhotoFile);
                                }
                                // "output" is the key that MediaStore.ExtraOutput names, telling
                                // the camera to write the full image to photoUri instead of
                                // returning a thumbnail.
                                takePictureIntent.PutExtra("output", photoUri);
                                this.StartActivityForResult(takePictureIntent, 4321);
                                return;
                            }
                        }
                    }
                }
                // Reached on denial or on any failed step above; the launch path returns early, so
                // the capture is released with null only when no camera was started.
                SetTakePictureResult(null);
            }
        }

        /// <summary>
        /// Completes both pending tasks with null before the activity goes away, so callers
        /// awaiting a capture or a pick resume.
        /// </summary>
        protected override void OnDestroy()
        {
            SetTakePictureResult(null);
            SetImageResult(null);
            base.OnDestroy();
        }

        /// <summary>
        /// Runs on the UI thread so the view model can call it from any thread; starts at today
        /// when no date is given.
        /// </summary>
        public void ShowDatePicker(DateTime? date, System.Action<DateTime> action)
        {
            RunOnUiThread(() =>
            {
                DateTime defaultDate = date ?? DateTime.Now;
                // DatePickerDialog counts months from 0 to 11, hence Month - 1; the chosen value
                // reaches action as a DateTime.
                var dpd = new DatePickerDialog(this, (sender, args) =>
                {
                    action?.Invoke(args.Date);
                }, defaultDate.Year, defaultDate.Month - 1, defaultDate.Day);
                dpd.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dpd.Show();
            });
        }

        /// <summary>
        /// Creates a new dialog on each call and shares this view model with it; the field keeps
        /// only the latest one.
        /// </summary>
        public void ShowUploadPopup()
        {
            RunOnUiThread(() =>
            {
                mUploadDialog = new UploadAttachmentDialog()
                {
                  ViewModel = ViewModel,
                };
                mUploadDialog.Show(SupportFragmentManager, "UploadAttachmentDialog");
            });
        }

        /// <summary>
        /// Dismisses the last shown popup and does nothing if none was shown; the field is not
        /// cleared afterwards.
        /// </summary>
        public void HideUploadPopup()
        {
            RunOnUiThread(() =>
            {
                if(mUploadDialog!=null)
                   mUploadDialog.Dismiss();
            });
        }

        /// <summary>
        /// Writes the bytes under name into the public Pictures directory, replacing any file of
        /// that name; returns false for null bytes, an empty name or any exception.
        /// </summary>
        public bool SaveFile(byte[] file, string name)
        {
            if (file == null || string.IsNullOrEmpty(name))
            {
                return false;
            }

            try
            {
                File.WriteAllBytes(Android.OS.Environment.GetExternalStoragePublicDirectory
                                  (Android.OS.Environment.DirectoryPictures).AbsolutePath + "/" + name, file);
                return true;
            }
            catch(Exception) { }
            return false;
        }

        /// <summary>
        /// The ClaimTab value is used directly as the page index, so the enum order must match the
        /// pager adapter's page order; false switches without the scroll animation.
        /// </summary>
        public void GoToTab(ClaimTab tab)
        {
            mViewPager.SetCurrentItem((int)tab, false);
        }

        /// <summary>
        /// Adds a row for the file at url to the MediaStore images table so gallery apps can list
        /// it; any failure is ignored.
        /// </summary>
        public void RefreshGalleryAndroid(string url, string contentType)
        {
            try
            {
                ContentValues _CV = new ContentValues();
                _CV.Put("datetaken", DateTime.Now.Ticks);
                _CV.Put("mime_type", contentType);
                _CV.Put("_data", url);
                ContentResolver.Insert(Android.Provider.MediaStore.Images.Media.ExternalContentUri, _CV);
            }
            catch (Exception)
            {
            }
        }

    }
}
