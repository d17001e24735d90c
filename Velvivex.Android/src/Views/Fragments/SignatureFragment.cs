/*
 * Collects signatures on four signature pads and returns each one as a Base64 string, for the view
 * model that it registers with in OnCreate. Init gives every pad the same stroke color, a
 * transparent signature line and empty prompt, caption and clear-label texts. The view model then
 * calls ClearPad, ClearAdditionalPad and GetSignature through the ISignatureView implementation.
 * GetSignature renders the chosen pad on white, shrinks it to fit within 480 pixels while keeping
 * its shape, and encodes the bytes.
 */
using System;
using System.Collections.Generic;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Anacle.DotNetMobile.SignaturePad;
using Velvivex.Android.Extensions;
using Velvivex.Android.Attributes;
using Velvivex.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace Velvivex.Android.Views.Fragments
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("velvivex.android.views.fragments.SignatureFragment")]
    public class SignatureFragment : BaseFragment<SignatureViewModel>, ISignatureView
    {
        /// <summary>
        /// The main pad, used by ClearPad and by GetSignature index 0; the First, Second and Third
        /// pads are reached through indexes 1, 2 and 3.
        /// </summary>
        SignaturePadView mSignaturePadView;
        SignaturePadView mSignaturePadViewFirst;
        SignaturePadView mSignaturePadViewSecond;
        SignaturePadView mSignaturePadViewThird;

        void Init(View view)
        {
            new List<View>()
            {
                view.FindViewById(Resource.Id.rootView),
                view.FindViewById(Resource.Id.btnBack),
                view.FindViewById(Resource.Id.btnClose)
            }.SetButtonEffectsByFilter("#66000000");

            this.mSignaturePadView = view.FindViewById<SignaturePadView>(Resource.Id.signaturePadView);
            this.mSignaturePadViewSecond = view.FindViewById<SignaturePadView>(Resource.Id.signaturePadViewSecond);
            this.mSignaturePadViewFirst = view.FindViewById<SignaturePadView>(Resource.Id.signaturePadViewFirst);
            this.mSignaturePadViewThird = view.FindViewById<SignaturePadView>(Resource.Id.signaturePadViewThird);

            // Chained assignments give all four pads one value: the stroke color comes from the
            // signature_color resource, and the line, prompt, caption and clear label are hidden
            // or blank.
            this.mSignaturePadViewFirst.StrokeColor = this.mSignaturePadView.StrokeColor = this.mSignaturePadViewSecond.StrokeColor = this.mSignaturePadViewThird.StrokeColor = this.Resources.GetColor(Resource.Color.signature_color);
            this.mSignaturePadViewFirst.SignatureLineColor =this.mSignaturePadView.SignatureLineColor = this.mSignaturePadViewSecond.SignatureLineColor = this.mSignaturePadViewThird.SignatureLineColor = Color.Transparent;
            this.mSignaturePadViewFirst.SignaturePromptText = this.mSignaturePadView.SignaturePromptText = this.mSignaturePadViewSecond.SignaturePromptText = this.mSignaturePadViewThird.SignaturePromptText = string.Empty;
            this.mSignaturePadViewFirst.CaptionText = this.mSignaturePadView.CaptionText = this.mSignaturePadViewSecond.CaptionText = this.mSignaturePadViewThird.CaptionText = string.Empty;
            this.mSignaturePadViewFirst.ClearLabelText = this.mSignaturePadView.ClearLabelText = this.mSignaturePadViewSecond.ClearLabelText = this.mSignaturePadViewThird.ClearLabelText = string.Empty;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Registers this fragment with the view model so the view model can call the pad
            // methods below. This runs in OnCreate, before any view exists, so the pad fields stay
            // null until OnCreateView runs Init.
            ViewModel.View = this;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.SignatureFragment, null);
            
            Init(view);
            return view;
        }

        public void ClearPad()
        {
            mSignaturePadView.Clear();
        }

        /// <summary>
        /// Index 0 selects the main pad, and 1, 2 and 3 select the First, Second and Third pads.
        /// Any other value keeps the main pad's image.
        /// </summary>
        public async System.Threading.Tasks.Task<string> GetSignature(int NoSignature)
        {
            // get the signature padView image
            var settings = new ImageConstructionSettings
            {
                BackgroundColor = Color.White
            };
            Bitmap image = mSignaturePadView.GetImage(settings);

            if(NoSignature == 0)
            {
                //First
                image = mSignaturePadView.GetImage(settings);
            }
            else if (NoSignature == 1)
            {
                //Second
                image = mSignaturePadViewFirst.GetImage(settings);
            }
            else if (NoSignature == 2)
            {
                //Third
                image = mSignaturePadViewSecond.GetImage(settings);
            }
            else if (NoSignature == 3)
            {
                //Fourth
                image = mSignaturePadViewThird.GetImage(settings);
            }

            // A null image gives a null result and no encoding.
            if (image != null)
            {
                // Images with both sides at or below 480 keep their size. Larger ones are scaled
                // so that the longer side becomes 480 and the other side keeps the aspect ratio.
                var dimen = 480;
                var newWidth = 0;
                var newHeight = 0;

                if (image.Width > dimen || image.Height > dimen)
                {
                    // For example, 960x600 gives a ratio of 1.6, so the new size is 480x300, and
                    // 600x960 gives 300x480. A square 960x960 takes the else branch and becomes
                    // 480x480.
                    var ratio = (float)image.Width / image.Height;
                    if (image.Width > image.Height)
                    {
                        newWidth = dimen;
                        newHeight = (int)(newWidth / ratio);
                    }
                    else
                    {
                        newHeight = dimen;
                        newWidth = (int)(newHeight * ratio);
                    }
                    // The matrix scales each axis by new size over old size, for example 480/960 =
                    // 0.5 and 300/600 = 0.5 in the 960x600 case.
                    var scaleWidth = ((float)newWidth) / image.Width;
                    var scaleHeight = ((float)newHeight) / image.Height;
                    Matrix mtx = new Matrix();
                    mtx.PostScale(scaleWidth, scaleHeight);
                    // RECREATE THE NEW BITMAP
                    image = Bitmap.CreateBitmap(image, 0, 0, image.Width, image.Height, mtx, true);
                }

                // The bitmap bytes come from the Bytes extension and are encoded to a Base64
                // string before the bitmap is recycled.
                byte[] image64byte = image.Bytes();
                string result = Convert.ToBase64String(image64byte);
                // Recycle frees the bitmap's pixel memory, so the image must not be used after
                // this line.
                image.Recycle();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Index 1 clears the First pad and 2 clears the Second pad. Any other value, including 0,
        /// clears the Third pad.
        /// </summary>
        public void ClearAdditionalPad(int NoClear)
        {
            if (NoClear == 1)
                mSignaturePadViewFirst.Clear();
            else if (NoClear == 2)
                mSignaturePadViewSecond.Clear();
            else
                mSignaturePadViewThird.Clear();
        }
    }
}
