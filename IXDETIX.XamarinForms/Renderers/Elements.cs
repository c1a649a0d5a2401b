// The custom views that the platform renderers draw.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace IXDETIX.XamarinForms.Renderers
{
    /// <summary>
    /// A round badge with an image and a one-line label; every property is bindable, since its
    /// renderer follows changes.
    /// </summary>
    public class BPCircle : View
    {
        static BindableProperty P(string name, Type type, object value) => BindableProperty.Create(name, type, typeof(BPCircle), value);

        public static readonly BindableProperty TextProperty = P(nameof(Text), typeof(string), "");
        public static readonly BindableProperty TextRGBProperty = P(nameof(TextRGB), typeof(string), "");
        public static readonly BindableProperty BackgroundRGBProperty = P(nameof(BackgroundRGB), typeof(string), "");
        public static readonly BindableProperty FileImageSourceProperty = P(nameof(FileImageSource), typeof(string), "");
        public static readonly BindableProperty TouchActionProperty = P(nameof(TouchAction), typeof(Action), null);
        public static readonly BindableProperty TextSizeProperty = P(nameof(TextSize), typeof(double), 14.0);
        public static readonly BindableProperty ImgRatioProperty = P(nameof(ImgRatio), typeof(double), 0.6);
        public static readonly BindableProperty IconLeftOffsetProperty = P(nameof(IconLeftOffset), typeof(double), 0.0);
        public static readonly BindableProperty IconTopOffsetProperty = P(nameof(IconTopOffset), typeof(double), 0.0);
        public static readonly BindableProperty TextLeftOffsetProperty = P(nameof(TextLeftOffset), typeof(double), 0.0);
        public static readonly BindableProperty TextTopOffsetProperty = P(nameof(TextTopOffset), typeof(double), 0.0);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string TextRGB { get => (string)GetValue(TextRGBProperty); set => SetValue(TextRGBProperty, value); }
        public string BackgroundRGB { get => (string)GetValue(BackgroundRGBProperty); set => SetValue(BackgroundRGBProperty, value); }
        public string FileImageSource { get => (string)GetValue(FileImageSourceProperty); set => SetValue(FileImageSourceProperty, value); }
        public Action TouchAction { get => (Action)GetValue(TouchActionProperty); set => SetValue(TouchActionProperty, value); }
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
        public double ImgRatio { get => (double)GetValue(ImgRatioProperty); set => SetValue(ImgRatioProperty, value); }
        public double IconLeftOffset { get => (double)GetValue(IconLeftOffsetProperty); set => SetValue(IconLeftOffsetProperty, value); }
        public double IconTopOffset { get => (double)GetValue(IconTopOffsetProperty); set => SetValue(IconTopOffsetProperty, value); }
        public double TextLeftOffset { get => (double)GetValue(TextLeftOffsetProperty); set => SetValue(TextLeftOffsetProperty, value); }
        public double TextTopOffset { get => (double)GetValue(TextTopOffsetProperty); set => SetValue(TextTopOffsetProperty, value); }
    }

    public class BPEditor : Editor
    {
    }

    public class BPPicker : Picker
    {
        public enum BPFontColor { Black, White, Green }

        public BPFontColor FontColor { get; set; }
        public string Hint { get; set; } = "";
    }

    /// <summary>
    /// The renderer sets both switches.
    /// </summary>
    public class BPScrollView : ScrollView
    {
        public Action<bool> ScrollEnable;
        public Action<bool> AllowParentToIntercept;
    }

    /// <summary>
    /// An image button, with a bordered label when ButtonText is set; the renderer sets Reload and
    /// the setters.
    /// </summary>
    public class ImageButton : View
    {
        public new enum Style { PrimaryRounded, WhiteRounded, Rounded, Borderless, Bordered }

        public string ButtonText { get; set; } = "";
        public string FileImageSource { get; set; } = "";
        public double ImageScaleHeight { get; set; }
        public double ImageScaleWidth { get; set; }
        public bool IsBorderless { get; set; }
        public Style ButtonStyle { get; set; }
        public Action Clicked;
        public Action Reload;
        public Action<string> SetButtonText;
        public Action<bool> SetEnabled;
        public Action<string> SetFileImageSource;
    }

    /// <summary>
    /// Picks several of Items' values, kept comma-separated in SelectedValues.
    /// </summary>
    public class PickerMultiple : View
    {
        public Dictionary<string, string> Items { get; set; } = new Dictionary<string, string>();
        public string SelectedValues { get; set; } = "";
        public string Title { get; set; } = "";
        public Action<string> SelectedValuesChanged;
        public Action<double> SetHeight;
        public Action Load;
    }

    /// <summary>
    /// A thumbnail of a file, else of DefaultImageSource, else of the drawable DefaultImageFile;
    /// Clicked gets the file's path.
    /// </summary>
    public class ThumbnailButton : View
    {
        public string FileImageSource { get; set; } = "";
        public string DefaultImageFile { get; set; } = "";
        public byte[] DefaultImageSource { get; set; }
        public Action<string> Clicked;
        public Action Reload;
        public Action<bool> SetEnabled;
        public Action<string> SetFileImageSource;
    }

    /// <summary>
    /// A web view whose height follows its page; the renderer sets LoadHTML and LoadURL.
    /// </summary>
    public class BPWebViewer : View
    {
        public Action<string> LoadHTML;
        public Action<string> LoadURL;
        // -1 leaves the height unset until a page reports its own.
        public int PreferredHeight { get; set; } = -1;

        public void LoadFinished(int height)
        {
            HeightRequest = height;
        }
    }
}
