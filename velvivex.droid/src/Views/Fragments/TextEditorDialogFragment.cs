/*
 * A full-screen text entry dialog with a row of color swatches. It opens with the text and color
 * from its arguments, recolors the text when a swatch is tapped and, on Done, passes the text and
 * current color to OnDone. The static Show methods are the entry point, because they fill the
 * argument bundle that OnViewCreated reads. The keyboard is forced open when the view is created
 * and hidden when Done is tapped.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using System;


namespace velvivex.droid.Views.Fragments
{
    [Register("velvivex.droid.Views.Fragments.TextEditorDialogFragment")]
    public class TextEditorDialogFragment : Android.Support.V4.App.DialogFragment, ColorPickerAdapter.IOnColorPickerClickListener
    {
        /// <summary>
        /// Fragment manager tag used by Show.
        /// </summary>
        public static string TAG = "TextEditorDialogFragment";
        /// <summary>
        /// Argument bundle keys, written by Show and read back in OnViewCreated.
        /// </summary>
        public static string EXTRA_INPUT_TEXT = "extra_input_text";
        public static string EXTRA_COLOR_CODE = "extra_color_code";

        EditText mAddTextEditText;
        TextView mAddTextDoneTextView;

        InputMethodManager mInputMethodManager;
        int mColorCode;

        //Used to send edited text (if any) and selected color code to the parent Activity
        public Action<string,int> OnDone { get;set;}

        public TextEditorDialogFragment()
        {
        }

        /// <summary>
        /// The arguments are set before Show, so the text and color stay with the fragment if it is
        /// recreated.
        /// </summary>
        public static TextEditorDialogFragment Show(FragmentActivity appCompatActivity, string inputText, int colorCode)
        {
            var args = new Bundle();
            args.PutString(EXTRA_INPUT_TEXT, inputText);
            args.PutInt(EXTRA_COLOR_CODE, colorCode);
            TextEditorDialogFragment fragment = new TextEditorDialogFragment();
            fragment.Arguments = args;
            fragment.Show(appCompatActivity.SupportFragmentManager, TAG);
            return fragment;
        }

        public static TextEditorDialogFragment Show(FragmentActivity appCompatActivity)
        {
           // Defaults to empty text and the white resource color, for entering new text.
           return Show(appCompatActivity, "", ContextCompat.GetColor(appCompatActivity, Resource.Color.white));
        }

        public override void OnStart()
        {
            base.OnStart();
            var dialog = Dialog;
            if (dialog != null)
            {
                // Sized in OnStart because the dialog's window exists by then. MatchParent on both
                // axes fills the screen, and the transparent drawable removes the default dialog
                // background.
                int width = ViewGroup.LayoutParams.MatchParent;
                int height = ViewGroup.LayoutParams.MatchParent;
                dialog.Window.SetLayout(width, height);
                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the dialog fragment adds the returned view itself.
            return inflater.Inflate(Resource.Layout.fragment_edit_image, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            mAddTextEditText = view.FindViewById<EditText>(Resource.Id.add_text_edit_text);
            mInputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            mAddTextDoneTextView = view.FindViewById<TextView>(Resource.Id.add_text_done_tv);
            var colorPickerRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.add_text_color_picker_recycler_view);

            //RecyclerView
            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Horizontal, false);
            colorPickerRecyclerView.SetLayoutManager(layoutManager);
            // The list's size does not depend on adapter contents, so RecyclerView can skip
            // re-measuring itself when items change.
            colorPickerRecyclerView.HasFixedSize = true;
            // Passing this routes swatch taps to OnColorPickerClickListener below; the adapter
            // uses its default palette.
            var colorPickerAdapter = new ColorPickerAdapter(Activity, this);
            colorPickerRecyclerView.SetAdapter(colorPickerAdapter);

            // Requires the arguments set by Show. mColorCode keeps this initial color until a
            // swatch is tapped.
            mAddTextEditText.Text = Arguments.GetString(EXTRA_INPUT_TEXT);
            mColorCode = Arguments.GetInt(EXTRA_COLOR_CODE);
            mAddTextEditText.SetTextColor(new Color(mColorCode));
            // Forces the keyboard up so typing can start at once; the Done handler hides it again.
            mInputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);

            mAddTextDoneTextView.Click += (sender, e) =>
            {
                // The keyboard is hidden with the view's window token before the dialog is
                // dismissed.
                mInputMethodManager.HideSoftInputFromWindow(view.WindowToken, 0);
                Dismiss();
                string inputText = mAddTextEditText.Text;
                // Empty text is dropped, so OnDone never receives an empty string. For example,
                // clearing the field and tapping Done just closes the dialog.
                if (!TextUtils.IsEmpty(inputText) && OnDone != null)
                {
                    OnDone.Invoke(inputText, mColorCode);
                }
            };
        }

        /// <summary>
        /// Only the local color and the text's display change here; the new color reaches OnDone
        /// when Done is tapped.
        /// </summary>
        public void OnColorPickerClickListener(int colorCode)
        {
            mColorCode = colorCode;
            mAddTextEditText.SetTextColor(new Color(colorCode));
        }
    }
}
