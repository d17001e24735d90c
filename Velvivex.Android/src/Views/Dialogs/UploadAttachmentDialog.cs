using Android.App;
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace Velvivex.Android.Views.Dialogs
{
    /// <summary>
    /// Upload popup of a job's or a claim's attachments: the layout binds the view model's upload
    /// members (type, resolution, file name and description, camera or gallery, Done, Close).
    /// </summary>
    public class UploadAttachmentDialog : MvxDialogFragment
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet();

            var view = this.BindingInflate(Resource.Layout.UploadAttachmentDialog, null);

            var dialog = base.OnCreateDialog(savedInstanceState);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.Window.SetBackgroundDrawableResource(global::Android.Resource.Color.Transparent);
            dialog.SetContentView(view);

            return dialog;
        }
    }
}
