using Android.App;
using Android.Widget;
using MvvmCross;
using Velvivex.Android.Views.Dialogs;
using Velvivex.Core.Services;

namespace Velvivex.Android.Services
{
    /// <summary>
    /// One progress dialog (a spinning indicator in a BaseDialog) over the current activity, shown
    /// until HideProgress. Both run on the UI thread, in the order they were asked for.
    /// </summary>
    public class ProgressDialogService : IProgressService
    {
        private BaseDialog mDialog;

        private static void RunOnUiThread(System.Action action)
        {
            if (Mvx.IoCProvider.Resolve<IDroidService>().CurrentContext is Activity activity)
                activity.RunOnUiThread(action);
            else
                action();
        }

        public void ShowProgress()
        {
            RunOnUiThread(() =>
            {
                if (mDialog != null || Mvx.IoCProvider.Resolve<IDroidService>().CurrentContext is not Activity activity)
                    return;
                mDialog = new BaseDialog(activity);
                mDialog.SetContentView(new ProgressBar(activity, null));
                mDialog.SetCancelable(false);
                mDialog.Show();
            });
        }

        public void HideProgress()
        {
            RunOnUiThread(() =>
            {
                mDialog?.Dismiss();
                mDialog = null;
            });
        }
    }
}
