/*
 * Shows alerts, option dialogs and toasts on whatever context the registered IDroidService holds
 * at the moment of the call, falling back to the application context when none is set. Each public
 * method passes its work to RunOnUiThread, which posts it to the current activity's UI thread, or
 * runs it at once when no activity is available. The Task overload of ShowOptions completes its
 * task only from a button handler, so the task stays pending until a button is pressed.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;
using MvvmCross;
using Velvivex.Core.Services;

namespace Velvivex.Android.Services
{
    /// <summary>
    /// Alerts, option dialogs and toasts, shown on the current activity's UI thread.
    /// </summary>
    public class MessageboxService : IMessageboxService
    {
        /// <summary>
        /// Resolved again on every access, so each call uses the context current at that moment.
        /// </summary>
        private static Context CurrentContext => Mvx.IoCProvider.Resolve<IDroidService>().CurrentContext ?? Application.Context;

        private static void RunOnUiThread(Action action)
        {
            // The application context is not an Activity, so then the action runs on the calling
            // thread.
            if (CurrentContext is Activity activity)
                activity.RunOnUiThread(action);
            else
                action();
        }

        public void Show(string title, string message)
        {
            RunOnUiThread(() => new AlertDialog.Builder(CurrentContext)
                .SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton("OK", (EventHandler<DialogClickEventArgs>)null)
                .Show());
        }

        /// <summary>
        /// The options become the dialog's buttons: a Cancel option the negative one, the others the
        /// positive and then the neutral one. The task gives the index of the option pressed.
        /// </summary>
        public Task<int> ShowOptions(string title, string message, MessageboxShowType showType, params MessageboxOption[] options)
        {
            // Completed by whichever button is pressed first; TrySetResult ignores any later
            // completion.
            var chosen = new TaskCompletionSource<int>();
            RunOnUiThread(() =>
            {
                // Not cancellable, so the back key or a tap outside cannot close the dialog and
                // leave the task pending.
                var builder = new AlertDialog.Builder(CurrentContext).SetTitle(title).SetMessage(message).SetCancelable(false);
                bool hasPositive = false;
                for (int i = 0; i < options.Length; i++)
                {
                    // A copy per iteration; handlers capturing i itself would all see
                    // options.Length.
                    int index = i;
                    EventHandler<DialogClickEventArgs> handler = (s, e) => chosen.TrySetResult(index);
                    // For options [Yes, No, Cancel], Yes becomes positive, No neutral and Cancel
                    // negative, and pressing No gives 1. A later option in an already filled slot
                    // replaces the earlier one.
                    if (options[i].Type == MessageboxOptionType.Cancel)
                        builder.SetNegativeButton(options[i].Text, handler);
                    else if (!hasPositive)
                        builder.SetPositiveButton(options[i].Text, handler);
                    else
                        builder.SetNeutralButton(options[i].Text, handler);
                    // Updated after the branch, so the first non-Cancel option takes the positive
                    // slot and every later one the neutral slot.
                    hasPositive |= options[i].Type != MessageboxOptionType.Cancel;
                }
                builder.Show();
            });
            return chosen.Task;
        }

        public void ShowOptions(string title, string message, string negativeButtonText, Action negativeButtonAction, string positiveButtonText, Action positiveButtonAction, bool cancellable = true)
        {
            RunOnUiThread(() => new AlertDialog.Builder(CurrentContext)
                .SetTitle(title)
                .SetMessage(message)
                .SetCancelable(cancellable)
                .SetNegativeButton(negativeButtonText, (s, e) => negativeButtonAction?.Invoke())
                .SetPositiveButton(positiveButtonText, (s, e) => positiveButtonAction?.Invoke())
                .Show());
        }

        public void ShowToast(string message, int timeoutMs = 1500)
        {
            // Toasts have only two lengths: more than 2000 ms gives Long, anything else Short, so
            // the default 1500 is Short.
            RunOnUiThread(() => Toast.MakeText(CurrentContext, message, timeoutMs > 2000 ? ToastLength.Long : ToastLength.Short).Show());
        }
    }
}
