/*
 * Hosts the job screen as a tab container and handles the device side of photo capture and image
 * picking. GoToTab swaps a fragment into the container, bound to the matching child view model,
 * while a toggleable tab menu animates in and out over it. Once the camera permission is granted,
 * OnRequestPermissionsResult launches the camera. OnActivityResult then resizes, rotates and
 * watermarks captured photos, or resizes picked images, and completes pending tasks held by the
 * shared ImageService. Cancelled results, the failure checks below and OnDestroy complete those
 * tasks with null, so awaiting code is not left waiting.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Widget;
using velvivex.core.Helpers;
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.ViewModels;
using velvivex.droid.Extensions;
using velvivex.droid.Services;
using velvivex.droid.Views.Fragments;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;

namespace velvivex.droid.Views
{
    [Activity(Theme = "@style/AppTheme", WindowSoftInputMode = Android.Views.SoftInput.StateHidden, LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait)]
    public class CreateJobView : BaseView<CreateJobViewModel>, ICreateJobView
    {
        #region Widget
        Android.Support.V4.View.ViewPager mViewPager;
        LinearLayout mTabMenuBg;
        LinearLayout mTabMenuContent;
        /// <summary>
        /// The open and close animations for the tab menu are loaded once in Init and reused on
        /// every toggle.
        /// </summary>
        Android.Views.Animations.Animation animIn, animOut;
        #endregion
        #region Init
        public void Init()
        {
            mTabMenuBg = FindViewById<LinearLayout>(Resource.Id.mTabMenuBg);
            mTabMenuContent = FindViewById<LinearLayout>(Resource.Id.mTabMenuContent);

            animIn = Android.Views.Animations.AnimationUtils.LoadAnimation(ApplicationContext, Resource.Animation.animation_tab_all_open);
            animOut = Android.Views.Animations.AnimationUtils.LoadAnimation(ApplicationContext, Resource.Animation.animation_tab_all_close);
        }
        #endregion
        /// <summary>
        /// Completes the pending pick-image task on the shared ImageService with the result, where
        /// null means cancelled or failed, then clears the task. A second call for the same request
        /// therefore does nothing. The as-cast and null checks also make this a no-op when no
        /// request is pending.
        /// </summary>
        private void SetImageResult(AttachmentInfo result)
        {
            var imageService = Mvx.Resolve<IImageService>() as ImageService;
            if (imageService != null && imageService.Tcs != null)
            {
                imageService.Tcs.TrySetResult(result);
                imageService.Tcs = null;
            }
        }

        /// <summary>
        /// Prefers the provider's display name for content URIs and otherwise falls back to the
        /// last path segment. A URI whose path is /a/b/photo.png yields photo.png, and a path with
        /// no slash is returned whole.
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
                        result = (cursor.GetString(cursor.GetColumnIndex("_display_name")));
                    }
                }
                finally
                {
                    // Closes the cursor even if reading the column throws; the null-conditional
                    // covers a query that returned no cursor.
                    cursor?.Close();
                }
            }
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

        private string GetMineType(Android.Net.Uri uri)
        {
            try
            {
                if (uri.Scheme.Equals("content"))
                {
                    return ContentResolver.GetType(uri);
                }
            }
            catch (Exception)
            {
            }
            return "image/*";
        }

        /// <summary>
        /// Copies src onto a new width-by-height bitmap with src's config. It draws text with its
        /// baseline at (locationX, locationY), and text2 one text size plus 10 px lower. With size
        /// 21 and locationY 498, the second line sits at 529. The result is a new bitmap, and src
        /// is not drawn on.
        /// </summary>
        public Bitmap DrawStringOnBitmap(Bitmap src, string text, string text2, int locationX, int locationY,
            Color color, int size, int width, int height)
        {
            Bitmap dest = Bitmap.CreateBitmap(width, height, src.GetConfig());
            Canvas canvas = new Canvas(dest);
            canvas.DrawBitmap(src, 0, 0, null);
            Paint paint = new Paint();
            paint.Color = color;
            paint.TextSize = (float)size;
            paint.AntiAlias = true;
            canvas.DrawText(text, locationX, locationY, paint);
            canvas.DrawText(text2, locationX, locationY + size + 10, paint);
            return dest;
        }

        /// <summary>
        /// Same handshake as SetImageResult, but for the camera flow: it completes the pending
        /// byte-array task Tcss and clears it.
        /// </summary>
        private void SetTakePictureResult(byte[] rs)
        {
            var imageService = Mvx.Resolve<IImageService>() as ImageService;
            if (imageService != null && imageService.Tcss != null)
            {
                imageService.Tcss.TrySetResult(rs);
                imageService.Tcss = null;
            }
        }

        /// <summary>
        /// Replaces whatever is in the container with the fragment, under the fixed tag 123. With
        /// hasAnimation, the enter, exit, pop-enter and pop-exit animations apply. With
        /// addBackStack, the transaction is kept on the back stack, named after the fragment's full
        /// type name.
        /// </summary>
        public void ShowFragment(MvxFragment fragment, bool hasAnimation, bool addBackStack)
        {
            var fragmentManager = SupportFragmentManager;
            var transaction = fragmentManager.BeginTransaction();
            if (hasAnimation)
            {
                transaction.SetCustomAnimations(Resource.Animation.fade_in, Resource.Animation.fade_out, Resource.Animation.pop_enter, Resource.Animation.pop_exit);
            }
            if (addBackStack)
            {
                transaction.AddToBackStack(fragment.GetType().FullName);
            }
            transaction.Replace(Resource.Id.container, fragment, "123").Commit();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.View = this;
            // The layout must be set here, before Init looks up the tab menu views by id.
            SetContentView(Resource.Layout.activity_create_job);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }

        /// <summary>
        /// Declared async void, so the method returns to Android at the watermark await and the
        /// rest of the camera branch resumes afterwards. Each handled request code ends by
        /// completing its pending task, except code 4321 with a photo file, which hands the photo
        /// to EditImageActivity.
        /// </summary>
        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled or failed activity releases both pending tasks with null, whichever
            // request it was.
            if (resultCode != Result.Ok)
            {
                SetTakePictureResult(null);
                SetImageResult(null);
                return;
            }

            if (resultCode == Result.Ok)
            {
                // width and height stay 0 unless an image needs shrinking, and they are read only
                // in that case.
                var width = 0;
                var height = 0;
                ImageService imageService = Mvx.Resolve<IImageService>() as ImageService;
                // This branch handles the capture launched from OnRequestPermissionsResult. The
                // photo file the camera wrote is passed by name to EditImageActivity, and the
                // pending task is not completed in this branch.
                if (requestCode == 4321)
                {
                    if (imageService != null)
                    {
                        if (imageService.PhotoFile != null)
                            EditImageActivity.Show(this, imageService.PhotoFile.Name);
                        else
                            SetTakePictureResult(null);
                    }
                    else
                    {
                        SetTakePictureResult(null);
                    }
                }
                else if (requestCode == 1212)
                {
                    // Request 1212 reloads the saved photo from the Images folder, then shrinks,
                    // rotates and watermarks it. It hands back the resulting bytes and deletes the
                    // file.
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
                            // Any resolution string other than the three listed keeps the High
                            // defaults of 1080 px and font ratio 1.
                            int maxDimension = 1080;
                            float fontRatio = 1;
                            Matrix matrix = new Matrix();
                            switch (ViewModel.AttachmentVm.SelectedResolution)
                            {
                                case "High":
                                    maxDimension = 1080;
                                    fontRatio = 1;
                                    break;
                                case "Medium":
                                    maxDimension = 720;
                                    fontRatio = 0.7f;
                                    break;
                                case "Low":
                                    maxDimension = 480;
                                    fontRatio = 0.4f;
                                    break;
                            }
                            // Only images whose width or height exceeds the limit are scaled,
                            // keeping their aspect ratio. A 4000 x 3000 photo at Medium gets ratio
                            // 1.333, width 720 and height (int)(720 / 1.333) = 540, so both scale
                            // factors are 0.18. Smaller images keep an identity scale.
                            if (bitmap.Width > maxDimension || bitmap.Height > maxDimension)
                            {
                                var imageRatio = (float)bitmap.Width / (float)bitmap.Height;
                                if (bitmap.Width > bitmap.Height)
                                {
                                    width = maxDimension;
                                    height = (int)(width / imageRatio);
                                }
                                else
                                {
                                    height = maxDimension;
                                    width = (int)(height * imageRatio);
                                }
                                var scaleWidth = ((float)width) / bitmap.Width;
                                var scaleHeight = ((float)height) / bitmap.Height;
                                matrix.PostScale(scaleWidth, scaleHeight);
                            }

                            // The orientation is read from the photo file on disk. A missing tag
                            // reads as 0, and the rotation is then skipped.
                            ExifInterface exif = new ExifInterface(
          BitmapExtensions.GetImagesPath(this, "Images") +
          Java.IO.File.Separator +
          imageService.PhotoFile.Name);

                            float orientation = exif.GetAttributeInt(ExifInterface.TagOrientation, 0);

                            // Calculates the new rotation to degrees
                            int rotationInDegrees = ((Android.Media.Orientation)(int)orientation).ExifToDegrees();

                            // Rotate the current bitmap if needed
                            if (orientation != 0f) matrix.PreRotate(rotationInDegrees);

                            // PreRotate places the rotation ahead of the scale in the matrix, so
                            // one filtered CreateBitmap call both rotates and shrinks the photo.
                            Bitmap bm = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                            int offsetX = 30;
                            int offsetY = 60;
                            // The progress indicator covers only the awaited second watermark
                            // line; the first line is computed before it without waiting.
                            Mvx.Resolve<IProgressService>().ShowProgress();
                            var watermarkLine1 = WatermarkHelper.GetWaterMarkLine1();
                            var watermarkLine2 = await WatermarkHelper.GetWaterMarkLine2();
                            Mvx.Resolve<IProgressService>().HideProgress();
                            // Text size and offsets shrink with the font ratio. At Medium the size
                            // is 21 px, x is 21, the first baseline is 42 px above the bottom and
                            // the second line is 31 px below it, 11 px above the bottom. bm is
                            // replaced by the watermarked copy.
                            bm = DrawStringOnBitmap(bm, watermarkLine1, watermarkLine2, (int)(offsetX * fontRatio), bm.Height - (int)(offsetY * fontRatio), Resources.GetColor(Resource.Color.line_sperator), (int)(30 * fontRatio), bm.Width, bm.Height);
                            if (bm != null)
                            {
                                // The loaded source is recycled once the watermarked copy exists,
                                // and the copy is recycled after its bytes have been handed to the
                                // pending task.
                                bitmap.Recycle();
                                var by = bm.Bytes();
                                SetTakePictureResult(by);
                                bm.Recycle();
                            }
                            else
                            {
                                SetTakePictureResult(null);
                            }

                            // The temporary photo file is deleted and cleared from the service
                            // whether or not a watermarked bitmap was produced. The next capture
                            // then starts without a leftover file.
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
                    // Request 1234 handles a picked image. A null Intent or a missing service
                    // completes the pick task with null.
                    if (imageService == null || data == null)
                    {
                        SetImageResult(null);
                        return;
                    }
                    try
                    {
                        // Decodes straight from the content stream. An undecodable image gives
                        // null, which is completed as a failed pick.
                        var bm = BitmapFactory.DecodeStream(ContentResolver.OpenInputStream(data.Data));
                        if (bm == null)
                        {
                            SetImageResult(null);
                            return;
                        }

                        // Uses the same limits and aspect-ratio scaling as the camera branch, but
                        // with no font ratio, rotation or watermark. The scaled copy replaces bm.
                        int maxDimension = 1080;
                        Matrix matrix = new Matrix();
                        switch (ViewModel.AttachmentVm.SelectedResolution)
                        {
                            case "High":
                                maxDimension = 1080;
                                break;
                            case "Medium":
                                maxDimension = 720;
                                break;
                            case "Low":
                                maxDimension = 480;
                                break;
                        }
                        if (bm.Width > maxDimension || bm.Height > maxDimension)
                        {
                            var imageRatio = (float)bm.Width / (float)bm.Height;
                            if (bm.Width > bm.Height)
                            {
                                width = maxDimension;
                                height = (int)(width / imageRatio);
                            }
                            else
                            {
                                height = maxDimension;
                                width = (int)(height * imageRatio);
                            }
                            var scaleWidth = ((float)width) / bm.Width;
                            var scaleHeight = ((float)height) / bm.Height;
                            matrix.PostScale(scaleWidth, scaleHeight);
                            Bitmap b = Bitmap.CreateBitmap(bm, 0, 0, bm.Width, bm.Height, matrix, true);
                            bm = b;
                        }

                        // The attachment carries the image bytes together with the MIME type and
                        // file name taken from the picked URI.
                        var by = bm.Bytes();
                        var imagePick = new AttachmentInfo
                        {
                            File = by,
                            ContentType = GetMineType(data.Data),
                            FileName = GetFileName(data.Data)
                        };

                        SetImageResult(imagePick);

                        bm.Recycle();
                    }
                    catch (Java.IO.FileNotFoundException ex)
                    {
                        // A missing file or an I/O failure completes the pick with null instead of
                        // leaving it pending.
                        ex.PrintStackTrace();
                        SetImageResult(null);
                    }
                    catch (Java.IO.IOException ex)
                    {
                        Android.Util.Log.Error("Select Photo", "Failed to get Exif data", new object[] { ex });
                        SetImageResult(null);
                    }
                }
            }
        }

        /// <summary>
        /// Request 11 continues the camera flow after the permission prompt. If the first
        /// permission was granted and some app can handle the capture intent, a new PNG output file
        /// is created and the camera starts with request 4321. Any step that does not get that far
        /// falls through to completing the camera task with null.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (requestCode == 11)
            {
                if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    ImageService imageService = (ImageService)Mvx.Resolve<IImageService>();
                    if (imageService != null)
                    {
                        var intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
                        if (intent.ResolveActivity(PackageManager) != null)
                        {
                            imageService.PhotoFile = BitmapExtensions.GetOutputMediaFile(this, "Images", "png");
                            if (imageService.PhotoFile != null)
                            {
                                Android.Net.Uri uri;
                                // Above API 23, the camera is given a FileProvider content URI
                                // with authority packageName.provider, because file URIs passed to
                                // other apps are rejected from API 24 on. Older versions use the
                                // file URI directly.
                                if ((int)Android.OS.Build.VERSION.SdkInt > 23)
                                {
                                    uri = FileProvider.GetUriForFile(this,
                                        ApplicationContext.PackageName + ".provider",
                                        imageService.PhotoFile);
                                }
                                else
                                {
                                    uri = Android.Net.Uri.FromFile(imageService.PhotoFile);
                                }
                                // The output extra tells the camera app to write the full-size
                                // photo into PhotoFile, which request 4321 later passes on by
                                // name.
                                intent.PutExtra("output", uri);

                                StartActivityForResult(intent, 4321);
                                return;
                            }
                        }
                    }
                }
                SetTakePictureResult(null);
            }
        }

        /// <summary>
        /// Completes both pending tasks with null before teardown, so awaiting code is not left
        /// waiting on a destroyed activity.
        /// </summary>
        protected override void OnDestroy()
        {
            SetTakePictureResult(null);
            SetImageResult(null);
            base.OnDestroy();
        }

        /// <summary>
        /// Builds the fragment for the tab, bound to the matching child view model; any unlisted
        /// tab value shows the attachment tab. After a 300 ms wait, the fragment replaces the
        /// container with no animation or back-stack entry. Because the method is async void,
        /// callers return before the swap and cannot observe its failures.
        /// </summary>
        public async void GoToTab(TabType tab)
        {
            MvxFragment fragment;
            switch (tab)
            {
                case TabType.Details:
                    fragment = new JobDetailsFragment { ViewModel = ViewModel.DetailsVm };
                    break;
                case TabType.Resolution:
                    fragment = new ResolutionFragment { ViewModel = ViewModel.ResolutionVm };
                    break;
                case TabType.Technicians:
                    fragment = new TechniciansFragment { ViewModel = ViewModel.TechniciansVm };
                    break;
                case TabType.WorkAssignmentHistory:
                    fragment = new WorkAssignmentHistoryFragment { ViewModel = ViewModel.WorkAssignmentHistoryVm };
                    break;
                case TabType.TechnicianTrackingHistory:
                    fragment = new TechnicianTrackingHistoryFragment { ViewModel = ViewModel.TechnicianTrackingHistoryVm };
                    break;
                case TabType.Checklist:
                    fragment = new ChecklistFragment { ViewModel = ViewModel.ChecklistVm };
                    break;
                case TabType.ChecklistForSafety:
                    fragment = new ChecklistForSafetyFragment { ViewModel = ViewModel.ChecklistForSafetyVm };
                    break;
                case TabType.Signature:
                    fragment = new SignatureFragment { ViewModel = ViewModel.SignatureVm };
                    break;
                case TabType.Comment:
                    fragment = new CommentFragment { ViewModel = ViewModel.CommentVm };
                    break;
                case TabType.Attachment:
                    fragment = new AttachmentFragment { ViewModel = ViewModel.AttachmentVm };
                    break;
                case TabType.EquipmentMaintenanceHistory:
                    fragment = new EquipmentMaintenanceHistoryFragment { ViewModel = ViewModel.EquipmentMaintenanceHistoryVm };
                    break;
                default:
                    fragment = new AttachmentFragment { ViewModel = ViewModel.AttachmentVm };
                    break;
            }

            await Task.Delay(300);
            ShowFragment(fragment, false, false);
        }

        /// <summary>
        /// Toggles the menu, using the background's visibility as its state. Gone means closed, so
        /// the menu opens with the in animation; any other state closes it.
        /// </summary>
        public void ShowTabAllsMenu()
        {
            if (mTabMenuBg.Visibility == Android.Views.ViewStates.Gone)
            {
                mTabMenuBg.Visibility = Android.Views.ViewStates.Visible;
                mTabMenuContent.Visibility = Android.Views.ViewStates.Visible;

                mTabMenuContent.StartAnimation(animIn);
            }
            else
            {
                HideTabAllsMenu();
            }
        }

        /// <summary>
        /// The content is hidden at once while the out animation plays. The background is set to
        /// Gone only when the animation ends, and that is what lets the next toggle open the menu
        /// again.
        /// </summary>
        public void HideTabAllsMenu()
        {
            mTabMenuContent.Visibility = Android.Views.ViewStates.Gone;
            mTabMenuContent.StartAnimation(animOut);
            animOut.AnimationEnd += (a, b) =>
             {
                 mTabMenuBg.Visibility = Android.Views.ViewStates.Gone;
             };
        }

        public void SetAnimationMenu()
        {
        }

        /// <summary>
        /// A single date picker seeded with the given date or today, passing Month - 1 because
        /// Android months are zero-based. The callback receives the picked date from the event
        /// args.
        /// </summary>
        public void ShowDatePicker(DateTime? date, Action<DateTime> action)
        {
            RunOnUiThread(() =>
            {
                var temp = date ?? DateTime.Now;
                Dialog date_dialog = new DatePickerDialog(this, (e, args) =>
                {
                    if (action != null)
                        action.Invoke(args.Date);
                }, temp.Year, temp.Month - 1, temp.Day);
                date_dialog.RequestWindowFeature(1);
                date_dialog.Show();
            });
        }

        /// <summary>
        /// Works the same way as the add-claim-item screen's picker. The guard opens at most one
        /// 24-hour time dialog, and the result joins the picked date with the hour and minute at
        /// zero seconds. Exceptions from building the value or from the callback are swallowed.
        /// </summary>
        public void ShowDateTimePicker(DateTime? datetime, Action<DateTime> action)
        {
            RunOnUiThread(() =>
            {
                var shownTimePicker = false;
                var temp = datetime ?? DateTime.Now;
                Dialog date_dialog = new DatePickerDialog(this, (e, args) =>
                {
                    if (shownTimePicker) return;
                    shownTimePicker = true;
                    Dialog time_dialog = new TimePickerDialog(this, (e1, args1) =>
                    {
                        if (action != null)
                            try
                            {
                                action.Invoke(new DateTime(args.Year, args.Month + 1, args.DayOfMonth, args1.HourOfDay, args1.Minute, 0));
                            }
                            catch (Exception)
                            {

                            }
                    }, temp.Hour, temp.Minute, true);
                    time_dialog.RequestWindowFeature(1);
                    time_dialog.Show();
                }, temp.Year, temp.Month - 1, temp.Day);
                date_dialog.RequestWindowFeature(1);
                date_dialog.Show();
            });
        }
    }
}
