// Stand-in for Android.App.AlertDialog of .NET for Android: title, message, item list and buttons as views
// (button1 positive, button2 negative, button3 neutral); a button click runs its handler and dismisses.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        readonly Dictionary<int, Button> buttons = new Dictionary<int, Button>();
        readonly LinearLayout layout;

        protected AlertDialog(Context context) : base(context)
        {
            layout = new LinearLayout(context) { Orientation = Orientation.Vertical };
            SetContentView(layout);
        }

        public TextView Title { get; private set; }
        public TextView Message { get; private set; }
        public ListView ListView { get; private set; }

        public Button GetButton(int whichButton) => buttons.TryGetValue(whichButton, out var b) ? b : null;

        /// <summary>
        /// Views are appended in the order the builder steps were set, so a title set after the
        /// message appears below it; Android always places the title above the message.
        /// </summary>
        internal void SetTitle(string title) => layout.AddView(Title = new TextView(Context) { Text = title });

        internal void SetMessage(string message) => layout.AddView(Message = new TextView(Context) { Text = message });

        internal void AddButton(int which, string text, Action<IDialogInterface, int> handler)
        {
            var button = new Button(Context) { Text = text, Id = global::Android.Resource.Id.Button1 - which - 1 };
            button.Click += (s, e) =>
            {
                handler?.Invoke(this, which);
                Dismiss();
            };
            // Setting a slot twice adds a second view here, though GetButton returns the later
            // one; Android's builder keeps a single button per slot, the last one set.
            buttons[which] = button;
            layout.AddView(button);
        }

        internal void SetMultiChoiceItems(string[] items, bool[] checkedItems, IDialogInterfaceOnMultiChoiceClickListener listener)
        {
            ListView = new ListView(Context);
            for (int i = 0; i < items.Length; i++)
            {
                int which = i;
                var row = new CheckBox(Context) { Text = items[i], Checked = checkedItems != null && checkedItems[i] };
                row.CheckedChange += (s, e) =>
                {
                    if (checkedItems != null)
                        checkedItems[which] = e.IsChecked;
                    listener.OnClick(this, which, e.IsChecked);
                };
                ListView.AddView(row);
            }
            layout.AddView(ListView);
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();
            bool cancelable = true;

            public Builder(Context context)
            {
                this.context = context;
            }

            Builder Step(Action<AlertDialog> step)
            {
                steps.Add(step);
                return this;
            }

            public Builder SetTitle(string title) => Step(d => d.SetTitle(title));
            public Builder SetMessage(string message) => Step(d => d.SetMessage(message));
            public Builder SetCancelable(bool cancelable)
            {
                this.cancelable = cancelable;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.AddButton(-1, text, (i, w) => handler?.Invoke(i, new DialogClickEventArgs(w))));
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.AddButton(-2, text, (i, w) => handler?.Invoke(i, new DialogClickEventArgs(w))));
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.AddButton(-3, text, (i, w) => handler?.Invoke(i, new DialogClickEventArgs(w))));
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => Step(d => d.AddButton(-1, text, listener.OnClick));
            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, IDialogInterfaceOnMultiChoiceClickListener listener) =>
                Step(d => d.SetMultiChoiceItems(items, checkedItems, listener));

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context);
                dialog.SetCancelable(cancelable);
                foreach (var step in steps)
                    step(dialog);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
