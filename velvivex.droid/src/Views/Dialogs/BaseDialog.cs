/*
 * Dialog that applies the BaseDialog style resource in its constructor, so every instance gets
 * that theme.
 */
using Android.App;
using Android.Content;
using Android.Runtime;

namespace velvivex.droid.Views.Dialogs
{
    [Register("velvivex.droid.Views.Dialogs.BaseDialog")]
    public class BaseDialog : Dialog 
    {
        public BaseDialog(Context context) : base(context, Resource.Style.BaseDialog)
        {
        }
    }
}
