// Stand-in for Android.Text of .NET for Android: input types and text-change events.
using System;
using System.Collections.Generic;

namespace Android.Text
{
    /// <summary>
    /// Holds only some of Android's input types, with Android's values.
    /// </summary>
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        TextVariationEmailAddress = 0x20,
        TextVariationPassword = 0x80,
        TextVariationVisiblePassword = 0x90,
        NumberFlagDecimal = 0x2000,
        TextFlagMultiLine = 0x20000,
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text)
        {
            Text = text;
        }

        public IEnumerable<char> Text { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
    }
}
