/*
 * Runs the job screen, a portrait activity that hands itself to its view model as View. It swaps
 * one fragment per tab into a single frame container, toggles a sliding tab menu and opens date
 * and date-time pickers. It also finishes image requests left pending on the resolved
 * ImageService. Camera and picked-image results that reach OnActivityResult are scaled to the
 * selected resolution, and the camera picture is also rotated by its EXIF orientation and stamped
 * with two watermark lines. The bytes, or the attachment info, go back through the service's Tcss
 * or Tcs, and each is cleared after use. OnDestroy completes both with null.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Core.Content;
using Velvivex.Android.Extensions;
using Velvivex.Android.Services;
using Velvivex.Core;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Velvivex.Android.Views
{
    /// <summary>
    /// Portrait only. AdjustPan pans the window instead of resizing it when the keyboard opens, and
    /// SingleTop reuses the instance already on top of the task.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan, Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop)]
    public class CreateJobView : BaseView<CreateJobViewModel>, ICreateJobView
    {
        private AndroidX.ViewPager.Widget.ViewPager mViewPager;

        /// <summary>
        /// Backdrop and sliding panel of the tab menu, toggled by ShowTabAllsMenu and
        /// HideTabAllsMenu.
        /// </summary>
        private LinearLayout mTabMenuBg;
        private LinearLayout mTabMenuContent;

        /// <summary>
        /// Slide animations for mTabMenuContent, loaded once in Init and reused on every toggle.
        /// </summary>
        private Animation animIn;
        private Animation animOut;

        /// <summary>
        /// Needs the layout set in OnViewModelSet to be in place, because FindViewById returns null
        /// otherwise. OnCreate calls this only after base.OnCreate.
        /// </summary>
        public void Init()
        {
            // Tab menu
            mTabMenuBg = FindViewById<LinearLayout>(Resource.Id.tabMenuBg);
            mTabMenuContent = FindViewById<LinearLayout>(Resource.Id.tabMenuContent);
            animIn = AnimationUtils.LoadAnimation(ApplicationContext, Resource.Animation.anim_slide_in_left);
            animOut = AnimationUtils.LoadAnimation(ApplicationContext, Resource.Animation.anim_slide_out_left);
        }

        /// <summary>
        /// Completes the pending Tcs with result, which is null on cancel or failure, then clears
        /// it. A later call, such as the one in OnDestroy, then does nothing. Nothing happens if
        /// the resolved service is not the concrete ImageService.
        /// </summary>
        private void SetImageResult(AttachmentInfo result)
        {
            if (Mvx.IoCProvider.Resolve<IImageService>() is ImageService imageService && imageService.Tcs != null)
            {
                imageService.Tcs.TrySetResult(result);
                imageService.Tcs = null;
            }
        }

        /// <summary>
        /// For content URIs, reads the display-name column of the provider's first row. Otherwise,
        /// or when that gives null, it falls back to the last path segment. For example,
        /// /storage/x/IMG_1.jpg gives IMG_1.jpg, and a path with no slash is returned whole.
        /// </summary>
        public string GetFileName(global::Android.Net.Uri uri)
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
                    // Closed in finally, so the cursor is released even when reading the column
                    // throws.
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
        private string GetMineType(global::Android.Net.Uri uri)
        {
            try
            {
                if (uri.Scheme.Equals("content"))
                {
                    return this.ContentResolver.GetType(uri);
                }
            }
            catch (System.Exception)
            {
            }
            return "image/*";
        }
        /// <summary>
        /// Copies src onto a new width×height bitmap of the same config, then draws text with its
        /// baseline at (locationX, locationY). text2 goes size+10 pixels lower. For example, size
        /// 12 with a baseline at 976 puts the second baseline at 998. Callers pass src's own size,
        /// so nothing is cropped. src is not recycled here.
        /// </summary>
        public Bitmap DrawStringOnBitmap(Bitmap src, string text, string text2, int locationX, int locationY, Color color, int size, int width, int height)
        {
            Bitmap output = Bitmap.CreateBitmap(width, height, src.GetConfig());
            Canvas canvas = new Canvas(output);
            canvas.DrawBitmap(src, 0, 0, null);
            Paint paint = new Paint
            {
                Color = color,
                TextSize = size,
                AntiAlias = true,
            };

            canvas.DrawText(text, locationX, locationY, paint);
            canvas.DrawText(text2, locationX, locationY + size + 10, paint);
            return output;
        }
        /// <summary>
        /// Same pattern as SetImageResult, but for the camera request's Tcss, which carries the
        /// image bytes.
        /// </summary>
        private void SetTakePictureResult(byte[] rs)
        {
            if (Mvx.IoCProvider.Resolve<IImageService>() is ImageService imageService && imageService.Tcss != null)
            {
                imageService.Tcss.TrySetResult(rs);
                imageService.Tcss = null;
            }
        }

        /// <summary>
        /// Replaces whatever fills frame_container, using the tag "123". With hasAnimation, enter
        /// and exit use bottom_in and bottom_out, and back-stack pops use top_in and top_out. With
        /// addBackStack, the entry is named after the fragment's full type name, so Back restores
        /// the previous fragment.
        /// </summary>
        public void ShowFragment(MvxFragment fragment, bool hasAnimation, bool addBackStack)
        {
            var transaction = SupportFragmentManager.BeginTransaction();

            if (hasAnimation)
            {
                transaction.SetCustomAnimations(Resource.Animation.bottom_in, Resource.Animation.bottom_out, Resource.Animation.top_in, Resource.Animation.top_out);
            }
            if (addBackStack)
            {
                transaction.AddToBackStack(fragment.GetType().FullName);
            }

            transaction
              .Replace(Resource.Id.frame_container, fragment, "123")
              .Commit();
        }

        /// <summary>
        /// Links the view model to this view before the layout is inflated. Init depends on this
        /// layout.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.View = this;
            SetContentView(Resource.Layout.ViewCreateJob);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }

        /// <summary>
        /// async void, so the activity goes on while the watermark text is awaited. On the camera
        /// path, Tcss is completed only after that await.
        /// </summary>
        protected async override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Any result other than OK, including cancel, fails both pending requests with null,
            // whichever one was asked for.
            if ((int)resultCode != (int)Result.Ok)
            {
                SetTakePictureResult(null);
                SetImageResult(null);
                return;
            }

            if ((int)resultCode == (int)Result.Ok)
            {
                // Set only when a picture exceeds the size limit, and then used to work out the
                // scale factors.
                int newWidth = 0;
                int newHeight = 0;
                var imageService = Mvx.IoCProvider.Resolve<IImageService>() as ImageService;

                // 4321 is the capture request started in OnRequestPermissionsResult. The photo's
                // file name goes to EditImageActivity, and Tcss is left open here.
                if (requestCode == 4321)
                {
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
                else if (requestCode == 1212)
                {
                    // Loads the photo from the Images folder by file name, then scales it, rotates
                    // it, watermarks it and returns its bytes through Tcss.
                    if (imageService != null)
                    {
                        if (imageService.PhotoFile != null)
                        {
                            Bitmap bitmap = BitmapExtensions.LoadImage(this, "Images", imageService.PhotoFile.Name);
                            if (bitmap == null)
                            {
                                SetTakePictureResult(null);
                                return;
                            }

                            // fontRatio scales the watermark's offsets and text size with the
                            // resolution: High 1, Medium 0.7, Low 0.4. Any other selection keeps
                            // the High limit and a ratio of 1.
                            float fontRatio = 1;
                            var maxPictureSize = AppConstants.HighImageSize;
                            var matrix = new Matrix();
                            switch (ViewModel.AttachmentVm.SelectedResolution)
                            {
                                case "High":
                                    maxPictureSize = AppConstants.HighImageSize;
                                    fontRatio = 1;
                                    break;
                                case "Medium":
                                    maxPictureSize = AppConstants.MediumImageSize;
                                    fontRatio = 0.7f;
                                    break;
                                case "Low":
                                    maxPictureSize = AppConstants.LowImageSize;
                                    fontRatio = 0.4f;
                                    break;
                            }

                            // The longer side becomes maxPictureSize and the other side keeps the
                            // aspect ratio. For example, 4000x3000 with a limit of 1600 gives
                            // ratio 1.333, a new size of 1600x1200 and a scale of 0.4 both ways. A
                            // square picture takes the else branch.
                            if (bitmap.Width > maxPictureSize || bitmap.Height > maxPictureSize)
                            {
                                float ratio = ((float)bitmap.Width) / ((float)bitmap.Height);
                                if (bitmap.Width > bitmap.Height)
                                {
                                    newWidth = maxPictureSize;
                                    newHeight = (int)(newWidth / ratio);
                                }
                                else
                                {
                                    newHeight = maxPictureSize;
                                    newWidth = (int)(newHeight * ratio);
                                }
                                var ratioWidth = (float)newWidth / (float)bitmap.Width;
                                var ratioHeight = (float)newHeight / (float)bitmap.Height;
                                matrix.PostScale(ratioWidth, ratioHeight);
                            }

                            // EXIF orientation is read from the file itself, in the same folder
                            // under the same name. A missing tag gives 0.
                            var orientation = new ExifInterface(BitmapExtensions.GetImagesPath(this, "Images") + Java.IO.File.Separator + imageService.PhotoFile.Name).GetAttributeInt(ExifInterface.TagOrientation, 0);

                            var rotationInDegrees = BitmapExtensions.ExifToDegrees((global::Android.Media.Orientation)orientation);
                            // PreRotate puts the rotation before the scale already in the matrix,
                            // so the picture is turned first and then shrunk by the factors
                            // computed on its unrotated size.
                            if (orientation != 0f)
                            {
                                matrix.PreRotate(rotationInDegrees);
                            }

                            // filter true smooths the scaled and rotated copy.
                            var bm = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                            var offsetX = 30;
                            var offsetY = 60;
                            // The progress indicator is shown only while the second watermark line
                            // is awaited.
                            Mvx.IoCProvider.Resolve<IProgressService>().ShowProgress();
                            var line1 = Core.Helpers.WatermarkHelper.GetWaterMarkLine1();
                            var line2 = await Core.Helpers.WatermarkHelper.GetWaterMarkLine2();
                            Mvx.IoCProvider.Resolve<IProgressService>().HideProgress();
                            // The watermark sits at the bottom-left: x 30, a baseline 60 above the
                            // bottom edge and text size 30, each times fontRatio. For example, Low
                            // gives x 12, a baseline at Height-24 and size 12, which puts the
                            // second line at Height-2.
                            bm = DrawStringOnBitmap(bm, line1, line2, (int)(offsetX * fontRatio), bm.Height - (int)(offsetY * fontRatio), Resources.GetColor(Resource.Color.conditionWordColor), (int)(30 * fontRatio), bm.Width, bm.Height);
                            if (bm != null)
                            {
                                // The source is released once the watermarked copy exists, and bm
                                // is recycled only after its bytes are taken.
                                bitmap.Recycle();
                                var imageToSave = bm.Bytes();
                                SetTakePictureResult(imageToSave);
                                bm.Recycle();
                            }
                            else
                            {
                                SetTakePictureResult(null);
                            }
                            // The temporary photo file is deleted and cleared once a result has
                            // been set.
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
                else if (requestCode == 1234)
                {
                    // Here the image comes from data.Data. Without the service or the intent data,
                    // the image request ends with null.
                    if (imageService == null || data == null)
                    {
                        SetImageResult(null);
                        return;
                    }
                    try
                    {
                        // A stream that is not an image decodes to null, which is handled below.
                        Bitmap bitmap = BitmapFactory.DecodeStream(ContentResolver.OpenInputStream(data.Data));
                        if (bitmap == null)
                        {
                            SetImageResult(null);
                            return;
                        }

                        // Same size-limit rule as the camera path, but with no rotation, watermark
                        // or fontRatio.
                        var maxPictureSize = AppConstants.HighImageSize;
                        var matrix = new Matrix();
                        switch (ViewModel.AttachmentVm.SelectedResolution)
                        {
                            case "High":
                                maxPictureSize = AppConstants.HighImageSize;
                                break;
                            case "Medium":
                                maxPictureSize = AppConstants.MediumImageSize;
                                break;
                            case "Low":
                                maxPictureSize = AppConstants.LowImageSize;
                                break;
                        }

                        if (bitmap.Width > maxPictureSize || bitmap.Height > maxPictureSize)
                        {
                            float ratio = ((float)bitmap.Width) / ((float)bitmap.Height);
                            if (bitmap.Width > bitmap.Height)
                            {
                                newWidth = maxPictureSize;
                                newHeight = (int)((float)newWidth / ratio);
                            }
                            else
                            {
                                newHeight = maxPictureSize;
                                newWidth = (int)((float)newHeight * ratio);
                            }
                            var ratioWidth = (float)newWidth / (float)bitmap.Width;
                            var ratioHeight = (float)newHeight / (float)bitmap.Height;
                            matrix.PostScale(ratioWidth, ratioHeight);
                            // The scaled copy replaces bitmap, so the copy is what gets encoded
                            // and recycled.
                            bitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                        }
                        var imageToSave = bitmap.Bytes();
                        // Content type and file name come from the source URI, not from the
                        // re-encoded bytes.
                        var imageInfo = new AttachmentInfo
                        {
                            File = imageToSave,
                            ContentType = GetMineType(data.Data),
                            FileName = GetFileName(data.Data)
                        };

                        SetImageResult(imageInfo);
                        bitmap.Recycle();
                    }
                    catch (Java.IO.FileNotFoundException fnfex)
                    {
                        // A missing or unreadable source ends the request with null instead of
                        // propagating.
                        fnfex.PrintStackTrace();
                        SetImageResult(null);
                    }
                    catch (Java.IO.IOException ioex)
                    {
                        // IO errors are logged under the "Select Photo" tag, and the request ends
                        // with null.
                        global::Android.Util.Log.Error("Select Photo", "Failed to get Exif data", new object[] { ioex });
                        SetImageResult(null);
                    }
                }
            }
        }

        /// <summary>
        /// Handles only request 11. If the first permission is granted and a camera app resolves, a
        /// new file is made in Images and passed as the capture output. Above API M it is shared
        /// through the FileProvider authority PackageName + ".provider", and otherwise as a file
        /// URI. Any failed step falls through to a null picture result.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            if (requestCode == 11)
            {
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    var imageService = (ImageService)Mvx.IoCProvider.Resolve<IImageService>();
                    if (imageService != null)
                    {
                        Intent takePictureIntent = new Intent(MediaStore.ActionImageCapture);
                        if (takePictureIntent.ResolveActivity(PackageManager) != null)
                        {
                            imageService.PhotoFile = BitmapExtensions.GetOutputMediaFile(this, "Images", "png");
                            if (imageService.PhotoFile != null)
                            {
                                global::Android.Net.Uri photoURI = Build.VERSION.SdkInt > BuildVersionCodes.M ? FileProvider.GetUriForFile(this, PackageName + ".provider", imageService.PhotoFile) : global::Android.Net.Uri.FromFile(imageService.PhotoFile);
                                takePictureIntent.PutExtra(MediaStore.ExtraOutput, photoURI);

                                StartActivityForResult(takePictureIntent, 4321);
                                return;
                            }
                        }
                    }
                }

                SetTakePictureResult(null);
            }
        }

        /// <summary>
        /// Fails both pending requests before teardown. Results already delivered are unaffected,
        /// since each source was cleared when it was set.
        /// </summary>
        protected override void OnDestroy()
        {
            SetTakePictureResult(null);
            SetImageResult(null);
            base.OnDestroy();
        }

        /// <summary>
        /// Builds a new fragment bound to the tab's child view model, and any unlisted tab falls
        /// back to attachments. After 300 ms it is shown with no animation and no back-stack entry.
        /// </summary>
        public async void GoToTab(TabType tab)
        {
            MvxFragment fragment;

            switch (tab)
            {
                case TabType.Details:
                    fragment = new Fragments.JobDetailsFragment() { ViewModel = ViewModel.DetailsVm };
                    break;
                case TabType.Resolution:
                    fragment = new Fragments.ResolutionFragment() { ViewModel = ViewModel.ResolutionVm };
                    break;
                case TabType.Technicians:
                    fragment = new Fragments.TechniciansFragment() { ViewModel = ViewModel.TechniciansVm };
                    break;
                case TabType.WorkAssignmentHistory:
                    fragment = new Fragments.WorkAssignmentHistoryFragment() { ViewModel = ViewModel.WorkAssignmentHistoryVm };
                    break;
                case TabType.TechnicianTrackingHistory:
                    fragment = new Fragments.TechnicianTrackingHistoryFragment() { ViewModel = ViewModel.TechnicianTrackingHistoryVm };
                    break;
                case TabType.Checklist:
                    fragment = new Fragments.ChecklistFragment() { ViewModel = ViewModel.ChecklistVm };
                    break;
                case TabType.ChecklistForSafety:
                    fragment = new Fragments.ChecklistForSafetyFragment() { ViewModel = ViewModel.ChecklistForSafetyVm };
                    break;
                case TabType.Signature:
                    fragment = new Fragments.SignatureFragment() { ViewModel = ViewModel.SignatureVm };
                    break;
                case TabType.Comment:
                    fragment = new Fragments.CommentFragment() { ViewModel = ViewModel.CommentVm };
                    break;
                case TabType.Attachment:
                    fragment = new Fragments.AttachmentFragment() { ViewModel = ViewModel.AttachmentVm };
                    break;
                case TabType.EquipmentMaintenanceHistory:
                    fragment = new Fragments.EquipmentMaintenanceHistoryFragment() { ViewModel = ViewModel.EquipmentMaintenanceHistoryVm };
                    break;
                default:
                    fragment = new Fragments.AttachmentFragment() { ViewModel = ViewModel.AttachmentVm };
                    break;
            }

            await Task.Delay(300);

            ShowFragment(fragment, false, false);
        }

        /// <summary>
        /// When the backdrop is hidden, both views are shown and the panel slides in. Otherwise the
        /// menu is hidden.
        /// </summary>
        public void ShowTabAllsMenu()
        {
            if (mTabMenuBg.Visibility == ViewStates.Gone)
            {
                mTabMenuBg.Visibility = ViewStates.Visible;
                mTabMenuContent.Visibility = ViewStates.Visible;
                mTabMenuContent.StartAnimation(animIn);
            }
            else
            {
                HideTabAllsMenu();
            }
        }

        /// <summary>
        /// The panel disappears at once while the slide-out plays, and the backdrop is hidden when
        /// the animation ends.
        /// </summary>
        public void HideTabAllsMenu()
        {
            mTabMenuContent.Visibility = ViewStates.Gone;
            mTabMenuContent.StartAnimation(animOut);

            animOut.AnimationEnd += (s, b) =>
            {
                mTabMenuBg.Visibility = ViewStates.Gone;
            };
        }

        public void SetAnimationMenu()
        {
        }

        /// <summary>
        /// Dialogs are built on the UI thread. DatePickerDialog months are zero-based, so March (3)
        /// opens at index 2, and a null date opens at today. args.Date is passed on as it is.
        /// </summary>
        public void ShowDatePicker(DateTime? date, Action<DateTime> action)
        {
            RunOnUiThread(() =>
            {
                var baseDate = date ?? DateTime.Now;
                var dlgDate = new DatePickerDialog(this, (s, args) =>
                {
                    action?.Invoke(args.Date);
                }, baseDate.Year, baseDate.Month - 1, baseDate.Day);

                dlgDate.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dlgDate.Show();
            });
        }

        /// <summary>
        /// Opens a time picker after the date is chosen. shownTimePicker stops a second date
        /// callback from opening another time dialog. The picked zero-based month gets 1 added
        /// back, so index 2 becomes March, and seconds are 0. An exception from building the
        /// DateTime or from action is swallowed. The time dialog starts at temp's hour and minute
        /// in 24-hour mode.
        /// </summary>
        public void ShowDateTimePicker(DateTime? datetime, Action<DateTime> action)
        {
            RunOnUiThread(() =>
            {
                bool shownTimePicker = false;

                var temp = datetime ?? DateTime.Now;
                var dlgDate = new DatePickerDialog(this, (s, args) =>
                {
                    if (shownTimePicker)
                    {
                        return;
                    }
                    shownTimePicker = true;
                    var dlgTime = new TimePickerDialog(this, (s1, args1) =>
                    {
                        if (action != null)
                        {
                            try
                            {
                                action.Invoke(new DateTime(args.Year, args.Month + 1, args.DayOfMonth, args1.HourOfDay, args1.Minute, 0));
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }, temp.Hour, temp.Minute, true);

                    dlgTime.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    dlgTime.Show();
                }, temp.Year, temp.Month - 1, temp.Day);

                dlgDate.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dlgDate.Show();
            });
        }
    }
}
