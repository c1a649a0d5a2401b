/*
 * Applies BPPicker settings to the native Android picker field whenever an element change leaves a
 * control in place. It maps the element's FontColor choice to a native text colour and copies its
 * Hint into the field's hint. These values are read once per element change.
 */
using Android.Graphics.Drawables;
using Android.Widget;
using IXDETIX.XamarinForms.Droid.Renderers;
using IXDETIX.XamarinForms.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Graphics;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(BPPicker), typeof(BPPickerRenderer))]

namespace IXDETIX.XamarinForms.Droid.Renderers
{
    public class BPPickerRenderer : Xamarin.Forms.Platform.Android.PickerRenderer
    {
        BPPicker picker;
       
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Picker> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                picker = e.NewElement as BPPicker;
                // When the new element is not a BPPicker, the old one is used; the FontColor
                // switch and Hint below then read from it.
                if (picker == null) picker = e.OldElement as BPPicker;

                // Black and White map directly, while Green is rendered as Silver. Any value not
                // listed leaves the platform's default text colour in place.
                switch (picker.FontColor)
                {
                    case BPPicker.BPFontColor.Black:
                        Control.SetTextColor(global::Android.Graphics.Color.Black);
                        break;
                    case BPPicker.BPFontColor.White:
                        Control.SetTextColor(global::Android.Graphics.Color.White);
                        break;
                    case BPPicker.BPFontColor.Green:
                        Control.SetTextColor(global::Android.Graphics.Color.Silver);
                        break; 
                }

                //Xamarin.Forms.Platform.Android.PickerRenderer does not support the much needed Placeholder option. 
                //Xamarin.Forms.Platform.Android.PickerRenderer does  support a dynamic hint
                Control.Hint = picker.Hint; 
            }
        }
    }
}
