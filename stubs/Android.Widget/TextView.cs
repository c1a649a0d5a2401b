// Stand-in for Android.Widget's text and button widgets: TextView, EditText, Button, CompoundButton and
// CheckBox, plus Android.Util.ComplexUnitType. Text is measured and drawn with the stand-in Paint/Canvas;
// AfterTextChanged fires on every Text set, re-entrantly when a handler sets Text, as Android's TextWatcher.
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        float textSize = -1;
        Color textColor = Color.Black;

        public TextView(Context context) : base(context) { }

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public string Text
        {
            get => text;
            set { text = value ?? ""; AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs()); }
        }

        public string Hint { get; set; }
        public virtual InputTypes InputType { get; set; }
        public int MaxLines { get; set; } = int.MaxValue;
        public void SetMaxLines(int maxLines) { MaxLines = maxLines; }

        /// <summary>In pixels; setting it takes scaled pixels (sp), as Android's TextSize. 14sp until set.</summary>
        public float TextSize { get => textSize < 0 ? ToPixels(ComplexUnitType.Sp, 14) : textSize; set => textSize = ToPixels(ComplexUnitType.Sp, value); }
        public void SetTextSize(ComplexUnitType unit, float size) { textSize = ToPixels(unit, size); }

        float ToPixels(ComplexUnitType unit, float v)
        {
            var m = Resources.DisplayMetrics;
            switch (unit)
            {
                case ComplexUnitType.Dip: return v * m.Density;
                case ComplexUnitType.Sp: return v * m.ScaledDensity;
                case ComplexUnitType.Pt: return v * m.Xdpi / 72;
                case ComplexUnitType.In: return v * m.Xdpi;
                case ComplexUnitType.Mm: return v * m.Xdpi / 25.4f;
                default: return v;
            }
        }

        public void SetTextColor(Color color) { textColor = color; }
        public int CurrentTextColor => textColor.ToArgb();

        /// <summary>Single line clears, and multi-line sets, the multi-line flag of a text input type.</summary>
        public void SetSingleLine(bool singleLine)
        {
            if ((InputType & InputTypes.MaskClass) == InputTypes.ClassText)
                InputType = singleLine ? InputType & ~InputTypes.TextFlagMultiLine : InputType | InputTypes.TextFlagMultiLine;
            MaxLines = singleLine ? 1 : int.MaxValue;
        }

        string[] Lines() => text.Split('\n').Take(Math.Max(1, MaxLines)).ToArray();
        // A line is taken as 1.2 text sizes high, near the line spacing of common fonts.
        int LineHeight => (int)Math.Ceiling(TextSize * 1.2f);
        Paint TextPaint() => new Paint(PaintFlags.AntiAlias) { Color = textColor, TextSize = TextSize };

        static int TextWidth(Paint p, string s)
        {
            if (s.Length == 0) return 0;
            var r = new Rect();
            p.GetTextBounds(s, 0, s.Length, r);
            return r.Right;
        }

        internal override int Content(bool height)
        {
            if (height) return Lines().Length * LineHeight;
            using (var p = TextPaint()) return Lines().Max(s => TextWidth(p, s));
        }

        protected override void OnDraw(Canvas canvas)
        {
            using (var p = TextPaint())
            {
                var lines = Lines();
                for (int i = 0; i < lines.Length; i++)
                {
                    float x = TextAlignment == TextAlignment.Center ? (Width - TextWidth(p, lines[i])) / 2f : PaddingLeft;
                    canvas.DrawText(lines[i], x, PaddingTop + i * LineHeight + TextSize, p);
                }
            }
        }
    }

    public class EditText : TextView
    {
        /// <summary>Editable text: clickable, focusable on touch, input type text and multi-line, as Android's default.</summary>
        public EditText(Context context) : base(context)
        {
            Clickable = true;
            FocusableInTouchMode = true;
            InputType = InputTypes.ClassText | InputTypes.TextFlagMultiLine;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>CheckedChange fires only when the state changes.</summary>
        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public virtual void Toggle() { Checked = !Checked; }

        /// <summary>A click toggles first, then runs the click handlers, as on Android.</summary>
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        // The box is 32dp square, beside any text.
        internal override int Content(bool height)
        {
            int box = (int)(32 * Resources.DisplayMetrics.Density);
            return height ? Math.Max(box, Text == "" ? 0 : base.Content(true)) : box + (Text == "" ? 0 : base.Content(false));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }
}
