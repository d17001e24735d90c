// Stand-in for Android.Widget.TextView of .NET for Android: text, hint, input type and IME action from the
// layout; changing the text fires TextChanged/AfterTextChanged; the device's keyboard action calls OnEditorAction.
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Stubs;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr)
        {
            if (attrs == null)
                return;
            text = Resolve(attrs.GetAttributeValue(AndroidNs, "text")) ?? "";
            Hint = Resolve(attrs.GetAttributeValue(AndroidNs, "hint"));
            InputType = (attrs.GetAttributeValue(AndroidNs, "inputType") ?? "").Split('|').Aggregate(InputTypes.Null, (t, s) => t | s switch
            {
                "text" => InputTypes.ClassText,
                "textPassword" => InputTypes.ClassText | InputTypes.TextVariationPassword,
                "textVisiblePassword" => InputTypes.ClassText | InputTypes.TextVariationVisiblePassword,
                "textEmailAddress" => InputTypes.ClassText | InputTypes.TextVariationEmailAddress,
                "textMultiLine" => InputTypes.ClassText | InputTypes.TextFlagMultiLine,
                "number" => InputTypes.ClassNumber,
                "numberDecimal" => InputTypes.ClassNumber | InputTypes.NumberFlagDecimal,
                "phone" => InputTypes.ClassPhone,
                _ => InputTypes.Null,
            });
            ImeOptions = attrs.GetAttributeValue(AndroidNs, "imeOptions") switch
            {
                "actionDone" => ImeAction.Done,
                "actionSearch" => ImeAction.Search,
                "actionSend" => ImeAction.Send,
                "actionNext" => ImeAction.Next,
                "actionGo" => ImeAction.Go,
                _ => ImeAction.ImeNull,
            };
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        string Resolve(string value) => value != null && value.StartsWith("@string/") ? Context.GetString(AppResources.Id(value)) : value;

        public virtual string Text
        {
            get => text;
            set
            {
                value ??= "";
                // Setting the same text again raises no events here; Android's setText calls its
                // text watchers even when the text does not change.
                if (value == text)
                    return;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs(value));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
            }
        }

        public string Hint { get; set; }
        public InputTypes InputType { get; set; }
        public ImeAction ImeOptions { get; set; }
        public Typeface Typeface { get; set; }
        public int CurrentTextColor { get; private set; } = Color.Black;

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void SetText(int resid) => Text = Context.GetString(resid);
        public void SetTextColor(Color color) => CurrentTextColor = color;
        /// <summary>
        /// The style argument is dropped; Android's setTypeface(tf, style) applies it, for example
        /// bold, to the typeface the view keeps.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;

        // The keyboard's action key (Done, Search, Send...) pressed in this view.
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            var args = new EditorActionEventArgs(true, actionCode, null);
            EditorAction?.Invoke(this, args);
            // Only Done has a default action here; Android's TextView also moves focus forward on
            // Next and back on Previous when no listener handles the key.
            if (EditorAction == null || !args.Handled)
                if (actionCode == ImeAction.Done)
                    InputMethodManager.Device.HideSoftInputFromWindow(WindowToken, 0);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }
}
