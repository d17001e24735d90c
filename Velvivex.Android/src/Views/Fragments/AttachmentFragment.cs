/*
 * Shows the attachment list and acts as AttachmentViewModel's IAttachmentView. OnCreate hands the
 * view model this fragment, through which it can open or close the upload dialog, save a file into
 * the public Pictures directory and add it to the media store. OnCreateView inflates the bound
 * layout, and Init attaches the list's header and footer. The upload dialog is given this
 * fragment's view model, so it works on the same state as the list.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;

using Velvivex.Android.Controls;
using Velvivex.Android.Views.Dialogs;
using Velvivex.Core;
using Velvivex.Core.Enums;
using Velvivex.Core.Models;
using Velvivex.Core.ViewModels;

using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

using AndroidX.Fragment.App;
using Velvivex.Android.Extensions;

namespace Velvivex.Android.Views.Fragments
{
    public class AttachmentFragment : BaseFragment<AttachmentViewModel>, IAttachmentView
    {
        private HeaderAndFooterListView mAttachmentLv;
        private UploadAttachmentDialog mUploadDialog;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The view model keeps this reference so it can call the IAttachmentView methods
            // below.
            ViewModel.View = this;
        }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context must exist before BindingInflate, which resolves the layout's
            // bindings against ViewModel.
            this.EnsureBindingContextIsSet(inflater);

            var view = this.BindingInflate(Resource.Layout.view_attachment, null);
            Init(view);

            return view;
        }

        private void Init(global::Android.Views.View view)
        {
            new List<global::Android.Views.View>()
                    {
                        view.FindViewById(Resource.Id.btnSave),
                        view.FindViewById(Resource.Id.btnCreate),
                        view.FindViewById(Resource.Id.btnCancel)
                    }
                    .SetButtonEffectsByFilter("#66000000");

            // These are inflated through this fragment's binding context, so the header and footer
            // bind to AttachmentViewModel before Setup adds them to the list.
            var headerView = this.BindingInflate(Resource.Layout.view_list_header_attachment, null);
            var footerView = this.BindingInflate(Resource.Layout.view_list_footer_loading, null);

            mAttachmentLv = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lvAttachments);
            mAttachmentLv.Setup(headerView, footerView);
        }

        public void ShowUploadPopup()
        {
            // Any earlier dialog is dismissed first. Both steps go through RunOnUiThread in call
            // order, so the hide runs before the new dialog is created.
            HideUploadPopup();

            Activity.RunOnUiThread(() =>
            {
                mUploadDialog = new UploadAttachmentDialog()
                {
                    ViewModel = ViewModel as IMvxViewModel
                };
                mUploadDialog.Show(ChildFragmentManager, typeof(UploadAttachmentDialog).Name);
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
        /// Writes to &lt;Pictures directory&gt;/name; for example, name "a.jpg" gives
        /// .../Pictures/a.jpg, and an existing file of that name is overwritten. Returns false for
        /// a null array, a null or empty name, or any exception, which is swallowed.
        /// </summary>
        public bool SaveFile(byte[] file, string name)
        {
            if (file != null && !string.IsNullOrEmpty(name))
            {
                try
                {
                    System.IO.File.WriteAllBytes(global::Android.OS.Environment.GetExternalStoragePublicDirectory($"{(global::Android.OS.Environment.DirectoryPictures)}").AbsolutePath + $"/{name}", file);
                    return true;
                }
                catch (Exception) { }
            }

            return false;
        }

        /// <summary>
        /// Adds a MediaStore row for url with the given MIME type so the image is listed in the
        /// device's image collection. Any exception is swallowed, so the caller gets no sign of
        /// failure.
        /// </summary>
        public void RefreshGalleryAndroid(string url, string contentType)
        {
            try
            {
                ContentValues values = new ContentValues();
                // DateTaken gets Unix milliseconds.
                values.Put(MediaStore.Images.ImageColumns.DateTaken, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                values.Put("mime_type", contentType);
                values.Put(MediaStore.MediaColumns.Data, url);
                Activity.ContentResolver.Insert(MediaStore.Images.Media.ExternalContentUri, values);
            }
            catch (Exception) { }
        }
    }
}
