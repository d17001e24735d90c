// Stand-in for Google.Android.Material.BottomSheet (Xamarin.Google.Android.Material): a dialog fragment shown
// as a bottom sheet.
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetDialogFragment : DialogFragment
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(Activity, Theme);
    }

    public class BottomSheetDialog : Dialog
    {
        public BottomSheetDialog(Context context, int theme) : base(context, theme)
        {
        }
    }
}
