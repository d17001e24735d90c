// Stand-in for Android.Views.InputMethods of .NET for Android: the device's soft keyboard, shown or hidden.
using System;
using Android.OS;

namespace Android.Views.InputMethods
{
    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Device = new InputMethodManager();

        public bool IsAcceptingText { get; private set; }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            if (windowToken == null)
                return false;
            IsAcceptingText = false;
            return true;
        }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            IsAcceptingText = view.RequestFocus();
            return IsAcceptingText;
        }

        /// <summary>
        /// Both flag arguments are ignored, unlike Android; each call just flips IsAcceptingText.
        /// </summary>
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsAcceptingText = !IsAcceptingText;
    }

    [Flags]
    public enum ShowFlags
    {
        Forced = 2,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
    }

    public enum ImeAction
    {
        ImeNull = 0,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
    }
}
