/*
 * Renders the shared ImageButton element as a horizontal LinearLayout that holds a native image
 * button and, when the element has button text, a text view inside a stroked rectangle border
 * colored by ButtonStyle. On first attach, OnElementChanged copies the text, image source and
 * borderless flag from the element. It then hands the element delegates so shared code can drive
 * the native views, and loads the image. Reload resolves the source first as a drawable resource
 * name and then as a file path. Clicks on the image, and in text mode on the bordered layout, both
 * call the element's Clicked callback.
 */
using System;
using IXDETIX.XamarinForms;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Widget;
using IXDETIX.XamarinForms.Renderers;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.OS;
using IXDETIX.XamarinForms.Droid.Helpers;
using Android.Text.Method;
using Android.Text;
using Android.Views.InputMethods;
using Rect = Android.Graphics.Rect;
using Android.Views;
using ImageButton = IXDETIX.XamarinForms.Renderers.ImageButton;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(IXDETIX.XamarinForms.Renderers.ImageButton), typeof(IXDETIX.XamarinForms.Droid.Renderers.ImageButtonRenderer))]
namespace IXDETIX.XamarinForms.Droid.Renderers
{

  public class ImageButtonRenderer : ViewRenderer<ImageButton, LinearLayout>
  {
    bool isBorderless = false;
    Android.Widget.ImageButton MainImageButton;
    ImageButton imagebutton;
    string FileImageSource = "";
    string buttonText = "";
    LinearLayout mainLayout;
    Context context;
    TextView tv;


    /// <summary>
    /// Controls are built only when there is no old element; re-targeting to another element keeps
    /// the existing views and delegates.
    /// </summary>
    protected override void OnElementChanged(ElementChangedEventArgs<ImageButton> e)
    {
      // Init all naive UI components
      base.OnElementChanged(e);
      {
        if (e.OldElement == null)
        {
          this.context = base.Context;
          this.imagebutton = e.NewElement;

          this.buttonText = imagebutton.ButtonText;

          mainLayout = new LinearLayout(context);
          mainLayout.Orientation = Orientation.Horizontal;

          MainImageButton = new Android.Widget.ImageButton(context);
          // A zero or negative scale leaves the native size unconstrained; a positive value is
          // used as both minimum and maximum, which pins that dimension.
          if (imagebutton.ImageScaleHeight > 0)
          {
            MainImageButton.SetMinimumHeight(System.Convert.ToInt32(imagebutton.ImageScaleHeight));
            MainImageButton.SetMaxHeight(System.Convert.ToInt32(imagebutton.ImageScaleHeight));
          }
          if (imagebutton.ImageScaleWidth > 0)
          {
            MainImageButton.SetMinimumWidth(System.Convert.ToInt32(imagebutton.ImageScaleWidth));
            MainImageButton.SetMaxWidth(System.Convert.ToInt32(imagebutton.ImageScaleWidth));
          }

          //Init variables
          imagebutton.Reload = Reload;
          // SetFileImageSource only stores the new path, so the element must call Reload
          // afterwards for the image to change.
          imagebutton.SetButtonText = SetButtonText;
          imagebutton.SetEnabled = SetEnabled;
          imagebutton.SetFileImageSource = SetFileImageSource;
          FileImageSource = imagebutton.FileImageSource;
          isBorderless = imagebutton.IsBorderless;

          // Reload runs after FileImageSource, isBorderless and buttonText are set, because it
          // reads all three to decide whether to clear the image background.
          Reload();

          //Is this button just an image button or is wrapped with a border and button text
          if ((buttonText ?? "") != "")
          {

            // In text mode the whole layout is clickable, so a tap on the border area or on the
            // text fires the same handler as the image.
            mainLayout.SetPadding(20, 0, 20, 0);
            mainLayout.Clickable = true;
            mainLayout.Click += MainImageButton_Click;
            mainLayout.SetVerticalGravity(GravityFlags.CenterVertical);
            mainLayout.SetHorizontalGravity(GravityFlags.CenterHorizontal);
            var shapeDrawable = new ShapeDrawable(new RectShape());
            var paint = shapeDrawable.Paint;
            paint.SetStyle(Paint.Style.Stroke);
            paint.StrokeWidth = 3;
            paint.Dither = true;
            mainLayout.SetBackgroundDrawable(shapeDrawable);

            tv = new TextView(context);
            // The label is padded with one space on each side, and the element's HeightRequest is
            // forced to 52 whatever was requested.
            tv.Text = " " + buttonText + " ";
            tv.SetTextSize(Android.Util.ComplexUnitType.Dip, 20);
            imagebutton.HeightRequest = 52;

            // A style not listed here leaves the stroke and text at their default colors and the
            // renderer background unchanged.
            switch (imagebutton.ButtonStyle)
            {
              case ImageButton.Style.PrimaryRounded:
                paint.Color = Color.White;
                tv.SetTextColor(Color.White);
                this.SetBackgroundColor(Color.Gray);
                break;
              case ImageButton.Style.WhiteRounded:
                paint.Color = Color.Black;
                tv.SetTextColor(Color.Black);
                this.SetBackgroundColor(Color.White);
                break;
              case ImageButton.Style.Rounded:
                paint.Color = Color.Snow;
                tv.SetTextColor(Color.Snow);
                this.SetBackgroundColor(Color.Transparent);
                break;
              case ImageButton.Style.Borderless:
                paint.Color = Color.Gray;
                tv.SetTextColor(Color.Gray);
                this.SetBackgroundColor(Color.Transparent);
                break;
              case ImageButton.Style.Bordered:
                paint.Color = Color.Black;
                tv.SetTextColor(Color.Black);
                this.SetBackgroundColor(Color.Transparent);
                break;
            }

            MainImageButton.Click += MainImageButton_Click;
            mainLayout.AddView(MainImageButton);
            mainLayout.AddView(tv);
          }
          else
          {
            MainImageButton.Click += MainImageButton_Click;
            mainLayout.AddView(MainImageButton);
          }
          SetNativeControl(mainLayout);
        }
      }
    }

    /// <summary>
    /// The element's Clicked callback is optional; without one, taps do nothing.
    /// </summary>
    private void MainImageButton_Click(object sender, EventArgs e)
    {
      if (imagebutton.Clicked != null)
        imagebutton.Clicked();
    }

    private void Reload()
    {
      if (FileImageSource != "")
      {
        // The source is tried as a drawable resource name first; 0 means no such resource, and the
        // code falls back to treating it as a file path.
        int resourceid = IXDETIX.XamarinForms.Droid.Helpers.Common.GetDrawingResourceByName(FileImageSource);
        if (resourceid > 0)
        {
          MainImageButton.SetImageResource(resourceid);
          // In borderless or text mode the image button's own background and padding are removed,
          // so the image sits directly on the layout and its border.
          if (isBorderless || buttonText != "")
          {
            MainImageButton.SetBackgroundColor(Color.Transparent);
            MainImageButton.SetPadding(0, 0, 0, 0);
          }
        }
        else if (Common.FileExists(FileImageSource))
        {
          using (Bitmap bitmap = BitmapFactory.DecodeFile(FileImageSource))
          {
            // DecodeFile returns null for data it cannot decode, which leaves the current image in
            // place.
            if (bitmap != null)
            {
              MainImageButton.SetImageBitmap(bitmap);
              bitmap.Dispose();
              MainImageButton.SetPadding(0, 0, 0, 0);
            }
          }
        }
      }
    }

    private void SetFileImageSource(string text)
    {
      FileImageSource = text;
    }

    private void SetButtonText(string text)
    {
      // tv exists only in text mode, so in image-only mode SetButtonText has no effect.
      if (tv != null)
      {
        // The new text replaces the old without the padding spaces added at creation.
        tv.Text = text;
      }
    }

    private void SetEnabled(bool enabled)
    {
      MainImageButton.Enabled = enabled;
    }

    /// <summary>
    /// Both click handlers are detached before base disposal so the native views no longer call
    /// back into this renderer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      MainImageButton.Click -= MainImageButton_Click;
      mainLayout.Click -= MainImageButton_Click;
      base.Dispose(disposing);
    }
  }
}
