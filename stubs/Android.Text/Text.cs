// Stand-in for Android.Text: the input type flags (Android's values), the AfterTextChanged event's
// arguments, and Android.Text.Method, a namespace the app only names in usings.
using System;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, MaskClass = 0xf,
        TextVariationEmailAddress = 0x20, TextVariationPassword = 0x80, TextVariationVisiblePassword = 0x90, MaskVariation = 0xff0,
        TextFlagCapCharacters = 0x1000, TextFlagCapWords = 0x2000, TextFlagCapSentences = 0x4000, TextFlagAutoCorrect = 0x8000,
        TextFlagMultiLine = 0x20000, TextFlagNoSuggestions = 0x80000, MaskFlags = 0xfff000
    }

    public class AfterTextChangedEventArgs : EventArgs { }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod { }
}
