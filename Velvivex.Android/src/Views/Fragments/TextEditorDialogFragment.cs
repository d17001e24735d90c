/*
 * Shows a full-screen, transparent dialog for typing text and choosing its color from a horizontal
 * color list, then returns both through OnDone. Show stores the starting text and color in the
 * fragment's Arguments, and OnViewCreated reads them back. Arguments are restored by the
 * framework, so this setup also works after the fragment is recreated. Color taps arrive through
 * OnColorPickerClickListener and update mColorCode along with the text color. The done button
 * hides the keyboard, dismisses the dialog and reports non-empty text.
 */
using System;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Velvivex.Android.Extensions;

namespace Velvivex.Android.Views.Fragments
{
    public class TextEditorDialogFragment : DialogFragment, ColorPickerAdapter.IOnColorPickerClickListener
    {
        /// <summary>
        /// Used as the fragment manager tag when Show adds the dialog.
        /// </summary>
        public static String TAG = "TextEditorDialogFragment";
        public static String EXTRA_INPUT_TEXT = "extra_input_text";
        public static String EXTRA_COLOR_CODE = "extra_color_code";
        private global::Android.Widget.EditText mAddTextEditText;
        private global::Android.Widget.TextView mAddTextDoneTextView;
        private global::Android.Views.InputMethods.InputMethodManager mInputMethodManager;
        /// <summary>
        /// Packed color int that the done button reports. It starts from the Arguments value and
        /// changes with each color tap.
        /// </summary>
        private int mColorCode;

        public Action<String, int> OnDone { get; set; }

        public TextEditorDialogFragment()
        {
        }

        /// <summary>
        /// Puts the text and color into a Bundle instead of fields, so the values survive when the
        /// framework recreates the fragment.
        /// </summary>
        public static TextEditorDialogFragment Show(FragmentActivity appCompatActivity, String inputText, Int32 colorCode)
        {
            var args = new Bundle();
            args.PutString(EXTRA_INPUT_TEXT, inputText);
            args.PutInt(EXTRA_COLOR_CODE, colorCode);
            var fragment = new TextEditorDialogFragment();
            fragment.Arguments = args;
            fragment.Show(appCompatActivity.SupportFragmentManager, TAG);
            return fragment;
        }

        public static TextEditorDialogFragment Show(FragmentActivity appCompatActivity)
        {
            // Defaults to empty text in the color of the white color resource.
            return Show(appCompatActivity, "", ContextCompat.GetColor(appCompatActivity, Resource.Color.white));
        }

        /// <summary>
        /// The dialog's window is sized after base.OnStart; Dialog is null when the fragment is not
        /// shown as a dialog, hence the check.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            global::Android.App.Dialog dialog = Dialog;
            if (dialog != null)
            {
                int width = ViewGroup.LayoutParams.MatchParent;
                int height = ViewGroup.LayoutParams.MatchParent;
                dialog.Window.SetLayout(width, height);
                dialog.Window.SetBackgroundDrawable(new global::Android.Graphics.Drawables.ColorDrawable(global::Android.Graphics.Color.Transparent));
            }
        }

        public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.AddTextView, container, false);
        }

        public override void OnViewCreated(global::Android.Views.View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            mAddTextEditText = view.FindViewById<global::Android.Widget.EditText>(Resource.Id.add_text_edit_text);
            // The input method manager is used to force the keyboard open below and to hide it
            // when done is pressed.
            mInputMethodManager = (global::Android.Views.InputMethods.InputMethodManager)Activity.GetSystemService(global::Android.Content.Context.InputMethodService);
            mAddTextDoneTextView = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.add_text_done_tv);
            var rvColors = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.rvColors);
            // A horizontal, non-reversed layout places the color swatches in one scrolling row.
            var colorPickerLayoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(Activity, AndroidX.RecyclerView.Widget.LinearLayoutManager.Horizontal, false);
            rvColors.SetLayoutManager(colorPickerLayoutManager);
            rvColors.HasFixedSize = true;
            var adapter = new ColorPickerAdapter(Activity, this);
            rvColors.SetAdapter(adapter);

            mAddTextEditText.Text = Arguments.GetString(EXTRA_INPUT_TEXT);
            mColorCode = Arguments.GetInt(EXTRA_COLOR_CODE);
            // The Color constructor reads mColorCode as a packed ARGB int.
            mAddTextEditText.SetTextColor(new global::Android.Graphics.Color(mColorCode));
            // Forces the soft keyboard open so typing can begin as soon as the dialog appears.
            mInputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
            mAddTextDoneTextView.Click += (sender, e) => {
                mInputMethodManager.HideSoftInputFromWindow(view.WindowToken, 0);
                Dismiss();
                String inputText = mAddTextEditText.Text;
                // Empty or null text closes the dialog without calling OnDone, so the caller
                // receives only non-empty text along with the last chosen color.
                if (!String.IsNullOrEmpty(inputText))
                {
                    if (OnDone != null)
                    {
                        OnDone(inputText, mColorCode);
                    }
                }
            };
        }

        /// <summary>
        /// Called by ColorPickerAdapter for each color tap. It updates both the stored color and
        /// the preview, so the latest tap wins.
        /// </summary>
        public void OnColorPickerClickListener(int colorCode)
        {
            mColorCode = colorCode;
            mAddTextEditText.SetTextColor(new global::Android.Graphics.Color(colorCode));
        }
    }
}
