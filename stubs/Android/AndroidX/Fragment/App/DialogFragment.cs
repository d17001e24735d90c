// Stand-in for AndroidX.Fragment.App.DialogFragment (Xamarin.AndroidX.Fragment): a fragment shown in its own
// dialog (made by OnCreateDialog, its content the fragment's view), shown when the fragment starts.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class DialogFragment : Fragment
    {
        bool dismissed;

        public DialogFragment()
        {
        }

        public Dialog Dialog { get; private set; }
        /// <summary>
        /// Changing this after the dialog exists does not reach it; AndroidX's setCancelable also
        /// passes the value to the current dialog.
        /// </summary>
        public bool Cancelable { get; set; } = true;
        public int Theme { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity, Theme);
        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void OnDismiss(IDialogInterface dialog) => Dismiss();

        public void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual void Dismiss()
        {
            if (dismissed)
                return;
            dismissed = true;
            Dialog?.Dismiss();
            FragmentManager?.BeginTransaction().Remove(this).Commit();
        }

        internal override void CreateView(ViewGroup container)
        {
            var dialog = OnCreateDialog(null);
            Dialog = dialog;
            dialog.SetCancelable(Cancelable);
            dialog.CancelEvent += (s, e) => OnCancel(dialog);
            dialog.DismissEvent += (s, e) => OnDismiss(dialog);
            View = OnCreateView(LayoutInflater.FromContext(dialog.Context), null, null);
            if (View == null)
                return;
            dialog.SetContentView(View);
            OnViewCreated(View, null);
        }

        internal override void DestroyView()
        {
            Dialog?.Dismiss();
            base.DestroyView();
        }

        internal override void Start()
        {
            base.Start();
            Dialog?.Show();
        }
    }
}
