/*
 * A plain dialog whose back-button handler is overridden with an empty body, so pressing back
 * leaves it open.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Velvivex.Android.Views.Dialogs
{
    [Register("velvivex.droid.Views.Dialogs.UnbackableDialog")]
    public class UnbackableDialog : Dialog
    {
        public UnbackableDialog(Context context) : base(context)
        {
        }

        public override void OnBackPressed()
        {
           
        }
    }
}
