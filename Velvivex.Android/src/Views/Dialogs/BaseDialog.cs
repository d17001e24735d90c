/*
 * Creates a Dialog whose theme is always the progressingDialog style resource.
 */
using Android.App;
using Android.Content;

namespace Velvivex.Android.Views.Dialogs
{
    public class BaseDialog : Dialog
    {
        public BaseDialog(Context context)
            : base (context, Resource.Style.progressingDialog)
        {
            
        }
    }
}
