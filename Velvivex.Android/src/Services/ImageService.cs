using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Provider;
using AndroidX.Core.App;
using MvvmCross;
using Velvivex.Core.Models;
using Velvivex.Core.Services;

namespace Velvivex.Android.Services
{
    /// <summary>
    /// Gallery and camera pictures, through the current activity. The activity completes the waiting
    /// task from its results: Tcs from the gallery pick (request 1234), Tcss after the camera
    /// permission (request 11), the capture into PhotoFile (4321) and the photo editor (1212).
    /// </summary>
    public class ImageService : IImageService
    {
        public Java.IO.File PhotoFile { get; set; }

        public TaskCompletionSource<AttachmentInfo> Tcs { get; set; }

        public TaskCompletionSource<byte[]> Tcss { get; set; }

        private static Activity CurrentActivity => Mvx.IoCProvider.Resolve<IDroidService>().CurrentContext as Activity;

        public Task<AttachmentInfo> SelectPhotoFromLibrary(int size = 0)
        {
            Tcs?.TrySetResult(null);
            Tcs = new TaskCompletionSource<AttachmentInfo>();
            var activity = CurrentActivity;
            if (activity == null)
                Tcs.TrySetResult(null);
            else
                activity.StartActivityForResult(new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri), 1234);
            return Tcs.Task;
        }

        public Task<byte[]> TakePicture(int size = 0)
        {
            Tcss?.TrySetResult(null);
            Tcss = new TaskCompletionSource<byte[]>();
            var activity = CurrentActivity;
            if (activity == null)
                Tcss.TrySetResult(null);
            else
                ActivityCompat.RequestPermissions(activity, new[] { global::Android.Manifest.Permission.Camera }, 11);
            return Tcss.Task;
        }
    }
}
