/*
 * Shows a job's attachments in a list with a bound header and footer. It also acts as the view
 * model's IAttachmentView, which lets the view model open or close the upload dialog, save bytes
 * to disk and register a file with the media store. OnCreate gives the fragment to the view model.
 * OnCreateView then builds the bound layout and runs Init to set up the tabs and the list.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using velvivex.core.ViewModels;
using velvivex.droid.Extensions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using velvivex.droid.Controls;
using System;
using System.IO;
using velvivex.core.Consts;
using velvivex.droid.Views.Dialogs;

namespace velvivex.droid.Views.Fragments
{
    public class AttachmentFragment : BaseFragment<AttachmentViewModel>, IAttachmentView
    {
        HeaderAndFooterListView mAttachmentLv;
        /// <summary>
        /// Dialog from the last ShowUploadPopup call; it is only touched inside RunOnUiThread
        /// callbacks.
        /// </summary>
        UploadAttachmentDialog mUploadDialog;

        void Init(View view)
        {
            // Init button color animation
            List<View> buttons = new List<View>();
            buttons.Add(view.FindViewById(Resource.Id.tblDetailsTab));
            buttons.Add(view.FindViewById(Resource.Id.tblAttachmentTab));
            buttons.Add(view.FindViewById(Resource.Id.tblCommentTab));

            buttons.SetButtonEffectsByFilter("#66000000");

            var headerView = this.BindingInflate(Resource.Layout.list_view_header_attachment, null);
            var footerView = this.BindingInflate(Resource.Layout.list_view_footer, null);

            mAttachmentLv = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lstAttachments);
            mAttachmentLv.Setup(headerView, footerView);
		}
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Gives the view model its reference to this fragment. This runs in OnCreate, before
            // OnCreateView builds any layout.
            ViewModel.View = this;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // BindingInflate needs a binding context that holds the inflater, so this call must
            // come first.
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_attachment, null);
            Init(view);
            return view;
        }

        public void ShowUploadPopup()
        {
            // Both callbacks go through RunOnUiThread in call order, so an earlier dialog is
            // dismissed before the field points to the new one.
            HideUploadPopup();
            Activity.RunOnUiThread(() => 
            {
                mUploadDialog = new UploadAttachmentDialog() { ViewModel = ViewModel };
                mUploadDialog.Show(ChildFragmentManager, "UploadAttachmentDialog");
            });
        }

        public void HideUploadPopup()
        {
            Activity.RunOnUiThread(() =>
            {
                if (mUploadDialog != null)
                {
                    mUploadDialog.Dismiss();
                }
            });
        }

        /// <summary>
        /// Writes the bytes to the public Pictures directory and replaces any file with the same
        /// name. For name "a.jpg" the path is that directory's absolute path plus "/a.jpg". Returns
        /// false for a null array, a null or empty name, or any exception while writing.
        /// </summary>
        public bool SaveFile(byte[] file, string name)
        {
            if (file == null || string.IsNullOrEmpty(name))
                return false;

            try
            {
                File.WriteAllBytes(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath + "/" + name, file);
                return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Adds a row for the file at url to the external images table of MediaStore, with the
        /// current time and contentType as its MIME type. Any exception is swallowed and the caller
        /// is not told.
        /// </summary>
        public void RefreshGalleryAndroid(string url, string contentType)
        {
            try
            {
                var values = new Android.Content.ContentValues();
                // The value stored is Unix milliseconds.
                values.Put("datetaken", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                values.Put("mime_type", contentType);
                values.Put("_data", url);

                Activity.ContentResolver.Insert(Android.Provider.MediaStore.Images.Media.ExternalContentUri, values);
            }
            catch (Exception) { }
        }
    }
}
