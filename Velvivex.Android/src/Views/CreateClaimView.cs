/*
 * The create-claim screen shows the claim's tabs in a ViewPager and acts as the view model's
 * ICreateClaimView. Through that interface it offers a date picker, an upload dialog, file saving,
 * tab switching and gallery registration. It also finishes the camera and album requests the
 * ImageService waits on. A granted camera permission launches capture into ImageService.PhotoFile
 * under REQUEST_EDIT_IMAGE, which opens EditImageActivity. The REQUEST_IMAGE_CAPTURE result loads
 * that photo, scales it by SelectedResolution, rotates it by EXIF and watermarks it. The bytes
 * then go to Tcss, while album picks go to Tcs as an AttachmentInfo. Failures and cancels complete
 * the awaited task with null.
 */
using System;
using System.IO;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Velvivex.Android.Controls;
using Velvivex.Android.Extensions;
using Velvivex.Android.Services;
using Velvivex.Android.Views.Dialogs;
using Velvivex.Core;
using Velvivex.Core.Helpers;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels;
using Java.IO;
using MvvmCross;
using IMvxIoCProvider = MvvmCross.IoC.IMvxIoCProvider;
using File = System.IO.File;
using Stream = System.IO.Stream;
using Uri = Android.Net.Uri;
using Object = Java.Lang.Object;
using MvvmCross.Plugin.Messenger;
using Velvivex.Core.Models;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Icu.Util;
using Serilog;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden)]
    public class CreateClaimView : BaseView<CreateClaimViewModel>, ICreateClaimView
    {
        UploadAttachmentDialog mUploadDialog;
        ViewPager mViewPager;
        public void Init()
        {
            // The adapter gets the view model so each tab page can bind to the same claim.
            var pageAdapter = new CreateClaimPagerAdapter(SupportFragmentManager, ViewModel);
            mViewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
            mViewPager.OffscreenPageLimit = 3; // to prevent destroy fragment with the fragment attachment
            mViewPager.Adapter = pageAdapter;
        }

        #region Override Methods
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Hands the view model this ICreateClaimView before the layout is set, so it can call
            // the dialog and tab methods.
            ViewModel.View = this;

            SetContentView(Resource.Layout.action_create_claim);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Init();
        }

        private void SetImageResult(AttachmentInfo result)
        {
            // Completes the album-pick task with the given result, or with null for failure or
            // cancel. It then clears Tcs so a later result cannot complete the same request twice.
            if (Mvx.IoCProvider.Resolve<IImageService>() is ImageService service)
            {
                service.Tcs?.TrySetResult(result);
                service.Tcs = null;
            }
        }

        public String GetFileName(Uri uri)
        {
            string result = null;
            // For content URIs, the provider's display-name column is tried first.
            if (uri.Scheme.Equals("content"))
            {
                ICursor cursor = ContentResolver.Query(uri, null, null, null, null);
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
            // Otherwise, or when no display name came back, the last path segment is used. For
            // example, the path "/storage/DCIM/a.jpg" gives "a.jpg", and a path without '/' is
            // returned whole.
            if (result == null)
            {
                result = uri.Path;
                int cut = result.LastIndexOf('/');
                if (cut != -1)
                {
                    result = result.Substring(cut + 1);
                }
            }
            return result;
        }

        private string GetMineType(Uri uri)
        {
            try
            {
                if (uri.Scheme.Equals("content"))
                {
                    return ContentResolver.GetType(uri);
                }
            }
            catch (Exception ex)
            {

            }
            return "image/*";
        }

        /// <summary>
        /// Copies src onto a new bitmap of the given width and height, at the origin, using src's
        /// pixel config. It then draws text at (locationX, locationY) and text2 size + 10 pixels
        /// lower, all with one anti-aliased paint.
        /// </summary>
        public Bitmap DrawStringOnBitmap(Bitmap src, string text, string text2, int locationX, int locationY, Color color, int size, int width, int height)
        {
            //create a new bitmap with config and size
            Bitmap bitmap = Bitmap.CreateBitmap(width, height, src.GetConfig());
            Canvas canvas = new Canvas(bitmap);
            canvas.DrawBitmap(src, 0, 0, null);
            Paint paint = new Paint();
            paint.Color = color;//Set paint color.
            paint.TextSize = size;// Set paint font size.
            paint.AntiAlias = true;
            canvas.DrawText(text, locationX, locationY, paint);
            canvas.DrawText(text2, locationX, locationY + size + 10, paint);//drawing text on bitmap
            return bitmap;
        }
        private void SetTakePictureResult(byte[] rs)
        {
            // This is the camera counterpart of SetImageResult. It completes Tcss with the photo
            // bytes, or null, and clears it.
            if (Mvx.IoCProvider.Resolve<IImageService>() is ImageService service)
            {
                service.Tcss?.TrySetResult(rs);
                service.Tcss = null;
            }
        }

        /// <summary>
        /// These distinct codes tell OnActivityResult and OnRequestPermissionsResult which request
        /// a result belongs to.
        /// </summary>
        const int REQUEST_CAMERA = 11;
        const int REQUEST_SELECT_IMAGE_IN_ALBUM = 1234;
        const int REQUEST_IMAGE_CAPTURE = 1212;
        const int REQUEST_EDIT_IMAGE = 4321;
        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Any non-OK result completes both pending image tasks with null, whatever the request
            // code.
            if (resultCode != Result.Ok) // cancel or false
            {
                SetTakePictureResult(null);
                SetImageResult(null);
            }
            else if (resultCode == Result.Ok)
            {
                int targetW = 0;
                int targetH = 0;
                var imageService = Mvx.IoCProvider.Resolve<IImageService>() as ImageService;
                if (requestCode == REQUEST_IMAGE_CAPTURE)
                {
                    if (imageService != null)
                    {
                        if (imageService.PhotoFile != null)
                        {
                            var bmp = BitmapExtensions.LoadImage(this, "Images", imageService.PhotoFile.Name);
                            if (bmp == null)
                            {
                                SetTakePictureResult(null);
                            }
                            else
                            {
                                // High is the default, so an unknown resolution string keeps the
                                // full-size limit and a font ratio of 1.
                                int maxSize = AppConstants.HighImageSize;
                                float fontRatio = 1;
                                var matrix = new Matrix();
                                switch (ViewModel.SelectedResolution)
                                {
                                    case "High":
                                        maxSize = AppConstants.HighImageSize;
                                        fontRatio = 1;
                                        break;
                                    case "Medium":
                                        maxSize = AppConstants.MediumImageSize;
                                        fontRatio = 0.7f;
                                        break;
                                    case "Low":
                                        maxSize = AppConstants.LowImageSize;
                                        fontRatio = 0.4f;
                                        break;
                                }

                                // This shrinks the longer side to maxSize and keeps the aspect
                                // ratio. For example, a 4000x3000 photo with a maxSize of 1600 has
                                // a ratio of 1.333, so the target is 1600x1200. Both scale factors
                                // are then 0.4. Images within the limit are left unscaled.
                                if (bmp.Width > maxSize || bmp.Height > maxSize)
                                {
                                    // Determine how much to scale down the image
                                    float ratio = (float)bmp.Width / (float)bmp.Height;
                                    if (bmp.Width > bmp.Height)
                                    {
                                        targetW = maxSize;
                                        targetH = (int)((float)targetW / ratio);
                                    }
                                    else
                                    {
                                        targetH = maxSize;
                                        targetW = (int)((float)targetH * ratio);
                                    }
                                    float scaleWidth = ((float)targetW) / bmp.Width;
                                    float scaleHeight = ((float)targetH) / bmp.Height;
                                    matrix.PostScale(scaleWidth, scaleHeight);
                                }

                                // The EXIF tag is read from the saved file itself, since the
                                // decoded bitmap carries no orientation. A missing tag reads as 0
                                // and adds no rotation.
                                ExifInterface exif = new ExifInterface(BitmapExtensions.GetImagesPath(this, "Images") + Java.IO.File.Separator + imageService.PhotoFile.Name);
                                int rotation = (int)exif.GetAttributeInt(ExifInterface.TagOrientation, 0);
                                int rotationInDegrees = ((Orientation)rotation).ExifToDegrees();
                                if (rotation != 0f)
                                {
                                    matrix.PreRotate(rotationInDegrees);
                                }

                                // A single CreateBitmap call applies the scale and rotation held
                                // in the matrix, with filtering.
                                Bitmap bm = Bitmap.CreateBitmap(bmp, 0, 0, bmp.Width, bmp.Height, matrix, true);
                                var offsetX = 30;
                                var offsetY = 60;

                                // The progress indicator covers the awaited second watermark line.
                                // This method is async void, so the rest of the work continues
                                // after that await.
                                MvvmCross.Mvx.IoCProvider.Resolve<IProgressService>().ShowProgress();
                                var watermarkLine1 = WatermarkHelper.GetWaterMarkLine1();
                                var watermarkLine2 = await WatermarkHelper.GetWaterMarkLine2();
                                MvvmCross.Mvx.IoCProvider.Resolve<IProgressService>().HideProgress();

                                // The watermark is anchored at the bottom-left and scaled by
                                // fontRatio. On High, text size is 30 at x 30, with lines at
                                // Height-60 and Height-20. On Medium, size 21 at x 21, with lines
                                // at Height-42 and Height-11. On Low, size 12 at x 12, with lines
                                // at Height-24 and Height-2.
                                bm = DrawStringOnBitmap(
                                    bm,
                                    watermarkLine1,
                                    watermarkLine2,
                                    (int)(offsetX * fontRatio),
                                    bm.Height - (int)(offsetY * fontRatio),
                                    Resources.GetColor(Resource.Color.watermark_color),
                                    (int)(30 * fontRatio),
                                    bm.Width,
                                    bm.Height);
                                if (bm != null)
                                {
                                    // The source bitmap is recycled once the watermarked copy
                                    // exists. The copy is recycled only after its bytes are handed
                                    // to the waiting task.
                                    bmp.Recycle();
                                    var bytes = bm.Bytes();
                                    SetTakePictureResult(bytes);
                                    bm.Recycle();
                                }
                                else
                                {
                                    SetTakePictureResult(null);
                                }
                                // The temporary capture file is deleted and PhotoFile cleared, so
                                // the next capture starts fresh.
                                imageService.PhotoFile.Delete();
                                imageService.PhotoFile = null;
                            }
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
                else if (requestCode == REQUEST_EDIT_IMAGE)
                {
                    if (imageService != null)
                    {
                        if (imageService.PhotoFile != null)
                        {
                            // The camera result opens the editor on the saved file. Tcss stays
                            // pending here and is completed later by the REQUEST_IMAGE_CAPTURE
                            // branch or OnDestroy.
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
                else if (requestCode == REQUEST_SELECT_IMAGE_IN_ALBUM)
                {

                    // A null data intent means no picked URI exists, so the request ends with
                    // null.
                    if (imageService == null || data == null)
                    {
                        SetImageResult(null);
                        return;
                    }

                    try
                    {
                        var bitmap = BitmapFactory.DecodeStream(ContentResolver.OpenInputStream(data.Data));
                        if (bitmap == null)
                        {
                            SetImageResult(null);
                            return;
                        }

                        int maxSize = AppConstants.HighImageSize;
                        var matrix = new Matrix();

                        // Album images use the same size limits but no font ratio, since nothing
                        // is drawn on them.
                        switch (ViewModel.SelectedResolution)
                        {
                            case "High":
                                maxSize = AppConstants.HighImageSize;
                                break;
                            case "Medium":
                                maxSize = AppConstants.MediumImageSize;
                                break;
                            case "Low":
                                maxSize = AppConstants.LowImageSize;
                                break;
                        }

                        if (bitmap.Width > maxSize || bitmap.Height > maxSize)
                        {
                            // Determine how much to scale down the image
                            float ratio = (float)bitmap.Width / (float)bitmap.Height;
                            if (bitmap.Width > bitmap.Height)
                            {
                                targetW = maxSize;
                                targetH = (int)((float)targetW / ratio);
                            }
                            else
                            {
                                targetH = maxSize;
                                targetW = (int)((float)targetH * ratio);
                            }

                            float scaleWidth = ((float)targetW) / bitmap.Width;
                            float scaleHeight = ((float)targetH) / bitmap.Height;
                            matrix.PostScale(scaleWidth, scaleHeight);
                            // The bitmap is only re-created when scaling is needed. Otherwise the
                            // decoded bitmap is used as is.
                            bitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                        }

                        byte[] rs = bitmap.Bytes();
                        // The content type and name come from the picked URI, while the bytes come
                        // from the possibly scaled bitmap.
                        var result = new AttachmentInfo()
                        {
                            File = rs,
                            ContentType = this.GetMineType(data.Data),
                            FileName = this.GetFileName(data.Data),
                        };

                        SetImageResult(result);

                        bitmap.Recycle();
                    }
                    catch (Java.IO.FileNotFoundException e)
                    {
                        e.PrintStackTrace();
                        SetImageResult(null);
                    }
                    catch (Java.IO.IOException e)
                    {
                        global::Android.Util.Log.Error("Select Photo", "Failed to get Exif data", e);

                        SetImageResult(null);
                    }
                }
            }
        }

        /// <summary>
        /// Only the first grant result is checked. Every path that does not launch the camera ends
        /// with a null photo result.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (requestCode == REQUEST_CAMERA)
            {
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    if (Mvx.IoCProvider.Resolve<IImageService>() is ImageService service)
                    {
                        var imageCaptureIntent = new Intent(MediaStore.ActionImageCapture);
                        // This only proceeds if some installed app can handle the capture intent.
                        if (imageCaptureIntent.ResolveActivity(PackageManager) != null)
                        {
                            service.PhotoFile = BitmapExtensions.GetOutputMediaFile(this, "Images", "png");
                            if (service.PhotoFile != null)
                            {
                                // From Android 7 (API 24) onward, file URIs may not be shared with
                                // other apps, so a FileProvider URI is built with the authority
                                // "<package>.provider". Older versions use a plain file URI.
                                var photoURI = Build.VERSION.SdkInt > BuildVersionCodes.M
                                    ? FileProvider.GetUriForFile(this, $"{this.PackageName}.provider", service.PhotoFile)
                                    : Uri.FromFile(service.PhotoFile);
                                imageCaptureIntent.PutExtra(MediaStore.ExtraOutput, photoURI);
                                // The capture is started under REQUEST_EDIT_IMAGE so its result
                                // opens the editor before any bytes are returned.
                                StartActivityForResult(imageCaptureIntent, REQUEST_EDIT_IMAGE);
                                return;
                            }

                        }
                    }
                }
                SetTakePictureResult(null);
            }
        }

        protected override void OnDestroy()
        {
            // Both pending tasks are completed with null so no awaiting caller is left waiting
            // after the screen is gone.
            SetTakePictureResult(null);
            SetImageResult(null);
            base.OnDestroy();
        }
        #endregion

        #region ICreateClaimView
        public void ShowDatePicker(DateTime? date, Action<DateTime> action)
        {
            // Runs on the UI thread so the view model may call this from any thread.
            RunOnUiThread(()=>
            {

                // With no date given, the picker opens on today.
                var dateTime = date ?? DateTime.Now;
                // DatePickerDialog counts months from 0, hence Month - 1. The chosen date goes to
                // the callback, and action may be null.
                Dialog dialog = new DatePickerDialog(this, (EventHandler<DatePickerDialog.DateSetEventArgs>)((e, args) =>
                {
                    action?.Invoke(args.Date);
                }), dateTime.Year, dateTime.Month - 1, dateTime.Day);

                dialog.RequestWindowFeature(1);
                dialog.Show();
            });
        }

        public void ShowUploadPopup()
        {
            RunOnUiThread(()=>
            {

                // A new dialog is made on each call and kept in mUploadDialog so HideUploadPopup
                // can dismiss the latest one.
                mUploadDialog = new UploadAttachmentDialog()
                {
                    ViewModel = ViewModel
                };
                mUploadDialog.Show(SupportFragmentManager, nameof(UploadAttachmentDialog));
            });

        }

        public void HideUploadPopup()
        {
            RunOnUiThread(() =>
            {
                // Does nothing if the popup was never shown.
                if (mUploadDialog != null)
                    mUploadDialog.Dismiss();
            });
        }

        public bool SaveFile(byte[] file, string name)
        {
            // A null file or empty name returns false without touching storage.
            if (file == null || string.IsNullOrEmpty(name))
            {
                return false;
            }

            try
            {
                // Writes into the public Pictures directory, replacing any file with the same
                // name. Any exception makes the method return false.
                global::System.IO.File.WriteAllBytes(global::Android.OS.Environment.GetExternalStoragePublicDirectory(global::Android.OS.Environment.DirectoryPictures).AbsolutePath + "/" + name, file);
                return true;
            }
            catch (Exception e)
            {
            }

            return false;
        }

        public void GoToTab(ClaimTab tab)
        {
            // The ClaimTab value is used as the page index and the switch happens without a scroll
            // animation. mViewPager is only set in Init, so this needs Init to have run.
            mViewPager.SetCurrentItem((int)tab, false);
        }

        public void RefreshGalleryAndroid(string url, string contentType)
        {
            try
            {

                // Registers the file at url in the MediaStore image table so gallery apps can list
                // it. Any failure is ignored.
                ContentValues values = new ContentValues();

                values.Put("datetaken", System.DateTime.Now.Ticks);
                values.Put("mime_type", contentType);
                values.Put("_data", url);

                ContentResolver.Insert(MediaStore.Images.Media.ExternalContentUri, values);
            }
            catch(Exception ex)
            {
            }
        }

        #endregion
    }
}
