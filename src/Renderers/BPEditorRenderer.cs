/*
 * Configures the native Android text field behind a BPEditor once a control exists. It sets a
 * multi-line text input that capitalises sentences, makes the field fill its parent's width while
 * wrapping its height, and copies the element's Placeholder into the native hint. These settings
 * are applied on each element change.
 */
using Android.Graphics.Drawables;
using Android.Widget; 
using Android.Views; 
using IXDETIX.XamarinForms.Droid.Renderers;
using IXDETIX.XamarinForms.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Text;

[assembly: ExportRenderer(typeof(BPEditor), typeof(BPEditorRenderer))]

namespace IXDETIX.XamarinForms.Droid.Renderers
{
    public class BPEditorRenderer : Xamarin.Forms.Platform.Android.EditorRenderer
    {
        BPEditor editor;
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                editor = e.NewElement as BPEditor;
                // When the new element is not a BPEditor, the old one is used; Placeholder is then
                // read from whichever was found.
                if(editor == null) editor = e.OldElement as BPEditor;

                //Set the default keyboard
                this.Control.InputType = InputTypes.ClassText | InputTypes.TextFlagCapSentences;
                // The field fills its parent's width and wraps its height, and
                // SetSingleLine(false) below lets its text wrap onto further lines.
                this.Control.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent,
                Android.Widget.LinearLayout.LayoutParams.WrapContent);
                Control.SetSingleLine(false); 
                Control.Hint = editor.Placeholder; 
            }
        }  
    }
}
