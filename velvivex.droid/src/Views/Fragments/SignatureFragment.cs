/*
 * Hosts a signature pad for SignatureViewModel and serves as that view model's view. OnCreate
 * registers the fragment on the view model, which can then call ClearPad or GetSignature.
 * GetSignature renders the strokes on white and scales the image so its longer side is at most 480
 * pixels, keeping the aspect ratio. It then returns the bitmap's bytes as a Base64 string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using velvivex.core.ViewModels;
using velvivex.droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using Xamarin.Controls;

namespace velvivex.droid.Views.Fragments
{
    [Register("velvivex.droid.Views.Fragments.SignatureFragment")]
    public class SignatureFragment : BaseFragment<SignatureViewModel>, ISignatureView
    {
        private SignaturePadView mSignaturePadView;
        void Init(View view)
        {
            List<View> buttons = new List<View>();
            buttons.Add(view.FindViewById<View>(Resource.Id.btnCancel));
            buttons.Add(view.FindViewById<View>(Resource.Id.btnSave));
            buttons.Add(view.FindViewById<View>(Resource.Id.btnClear));
            buttons.SetButtonEffectsByFilter("#66000000");

            mSignaturePadView = view.FindViewById<SignaturePadView>(Resource.Id.vSignature);
            // With a transparent signature line and empty prompt, caption and clear-label texts,
            // only the black strokes show on the pad.
            mSignaturePadView.StrokeColor = Resources.GetColor(Resource.Color.black);
            mSignaturePadView.SignatureLineColor = Resources.GetColor(Android.Resource.Color.Transparent);
            mSignaturePadView.SignaturePromptText = string.Empty;
            mSignaturePadView.CaptionText = string.Empty;
            mSignaturePadView.ClearLabelText = string.Empty; 
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // This runs before OnCreateView creates the pad, so ClearPad or GetSignature called in
            // between would find mSignaturePadView still null.
            ViewModel.View = this;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_signature, null);

            Init(view);

            return view;
        }

        public void ClearPad()
        {
            mSignaturePadView.Clear();
        }

        /// <summary>
        /// Returns null when the pad produces no image.
        /// </summary>
        public async Task<string> GetSignature()
        {
            var signatureSetting = new ImageConstructionSettings();
            signatureSetting.BackgroundColor = Color.White;

            var image = mSignaturePadView.GetImage(signatureSetting);

            if (image != null)
            {
                // Upper bound for the longer side; images within 480 by 480 keep their size.
                int dstWidth = 480;
                int targetWidth = 0;
                int targetHeight = 0;

                if (image.Width > dstWidth || image.Height > dstWidth)
                {
                    // Example: 960x480 gives a ratio of 2.0, so the target is 480x240. 300x600
                    // gives 0.5, so the target is 240x480. A square 600x600 takes the else branch
                    // and becomes 480x480.
                    var scaleRatio = (float)image.Width / image.Height;
                    if (image.Width > image.Height)
                    {
                        targetWidth = dstWidth;
                        targetHeight = (int)(targetWidth / scaleRatio);
                    }
                    else
                    {
                        targetHeight = dstWidth;
                        targetWidth = (int)(targetHeight * scaleRatio);
                    }

                    // Separate scale factors per axis, since the int truncation above can make
                    // them differ slightly.
                    var scaleWidth = (float)targetWidth / image.Width;
                    var scaleHeight = (float)targetHeight / image.Height;
                    var matrix = new Matrix();
                    matrix.PostScale(scaleWidth, scaleHeight);

                    // Produces a scaled copy through the matrix; filtering is on to smooth the
                    // downscale.
                    image = Bitmap.CreateBitmap(image, 0, 0, image.Width, image.Height, matrix, true);
                }

                // Encodes the bytes from the Bytes extension as Base64, then Recycle frees the
                // encoded bitmap's pixels, so it must not be used afterwards.
                var sig = System.Convert.ToBase64String(image.Bytes());
                image.Recycle();
                return sig;
            }
            return null;
        }
    }
}
