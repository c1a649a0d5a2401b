/*
 * Renders ThumbnailButton as a single native ImageButton sized to the element's WidthRequest and
 * HeightRequest. Reload picks the image in order: a file at FileImageSource, decoded at reduced
 * size and then scaled to the requested size; otherwise the DefaultImageSource bytes; otherwise a
 * drawable resource named by DefaultImageFile. The element receives SetEnabled, SetFileImageSource
 * and Reload delegates, and a click passes the current file path to its Clicked callback.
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
using ImageButton = Android.Widget.ImageButton;

[assembly: ExportRenderer(typeof(IXDETIX.XamarinForms.Renderers.ThumbnailButton), typeof(IXDETIX.XamarinForms.Droid.Renderers.ThumbnailButtonRenderer))]
namespace IXDETIX.XamarinForms.Droid.Renderers
{
  public class ThumbnailButtonRenderer : ViewRenderer<ThumbnailButton, ImageButton>
  {
    ImageButton MainImageButton;
    ThumbnailButton imagebutton;
    string FileImageSource = "";
    string DefaultImageFile = "";
    byte[] DefaultImageSource;
    Context context;


    protected override void OnElementChanged(ElementChangedEventArgs<ThumbnailButton> e)
    {
      // Init all naive UI components
      base.OnElementChanged(e);
      {
        if (e.OldElement == null)
        {
          this.context = base.Context;
          this.imagebutton = e.NewElement;

          MainImageButton = new Android.Widget.ImageButton(context);
          // The requested width and height serve both as the minimum and maximum view size and, in
          // Reload, as the target bitmap size.
          MainImageButton.SetMinimumHeight(System.Convert.ToInt32(imagebutton.HeightRequest));
          MainImageButton.SetMinimumWidth(System.Convert.ToInt32(imagebutton.WidthRequest));
          MainImageButton.SetMaxHeight(System.Convert.ToInt32(imagebutton.HeightRequest));
          MainImageButton.SetMaxWidth(System.Convert.ToInt32(imagebutton.WidthRequest));
          MainImageButton.Click += MainImageButton_Click;

          //Init variables
          imagebutton.SetEnabled = SetEnabled;
          // SetFileImageSource only stores the path, so Reload must be called afterwards to show
          // the new image.
          imagebutton.SetFileImageSource = SetFileImageSource;
          FileImageSource = imagebutton.FileImageSource;
          DefaultImageFile = imagebutton.DefaultImageFile;
          DefaultImageSource = imagebutton.DefaultImageSource;
          // The Reload delegate is handed over and first run only after all three image sources
          // have been copied from the element.
          imagebutton.Reload = Reload;
          Reload();

          SetNativeControl(MainImageButton);

        }
      }
    }

    private void SetFileImageSource(string text)
    {
      FileImageSource = text;
    }

    private void SetEnabled(bool enabled)
    {
      MainImageButton.Enabled = enabled;
    }

    private void MainImageButton_Click(object sender, EventArgs e)
    {
      if (imagebutton.Clicked != null)
        imagebutton.Clicked(FileImageSource);
    }

    private void Reload()
    {
      if (IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.FileExists(FileImageSource))
      {
        // InSampleSize 4 decodes a quarter of the width and height, so a 2000x1600 file decodes to
        // 500x400 before scaling; the equal densities mean no further density scaling.
        BitmapFactory.Options options = new BitmapFactory.Options()
        {
          InMutable = true,
          InScaled = true,
          InDensity = 120,
          InTargetDensity = 120,
          InSampleSize = 4
        };

        using (Bitmap bitmap = BitmapFactory.DecodeFile(FileImageSource, options))
        {
          if (bitmap != null)
          {
            // The bitmap is stretched to exactly the requested width and height without keeping
            // its aspect ratio; the filter flag smooths the result.
            using (Bitmap resizedbitmap = Bitmap.CreateScaledBitmap(bitmap, System.Convert.ToInt32(imagebutton.WidthRequest), System.Convert.ToInt32(imagebutton.HeightRequest), true))
            {
              MainImageButton.SetImageBitmap(resizedbitmap);
              resizedbitmap.Dispose();
            }
            bitmap.Dispose();
            // Only file images have their padding removed; default images keep the button's
            // padding.
            MainImageButton.SetPadding(0, 0, 0, 0);
          }

        }
      }
      else if (DefaultImageSource != null)
      {


        // The default bytes are shown at their decoded size with no resize; data that cannot be
        // decoded gives null and leaves the image unchanged.
        using (Bitmap bitmap = BitmapFactory.DecodeByteArray(DefaultImageSource, 0, DefaultImageSource.Length))
        {
          if (bitmap != null)
          {
            MainImageButton.SetImageBitmap(bitmap);
            bitmap.Dispose();

          }
        }
      }
      else if (DefaultImageFile != "")
      {
        int resourceid = IXDETIX.XamarinForms.Droid.Helpers.Common.GetDrawingResourceByName(DefaultImageFile);
        // 0 means no drawable with that name exists, so the current image stays.
        if (resourceid > 0)
        {
          MainImageButton.SetImageResource(resourceid);
        }
      }
      // A redraw is requested on every path, so when no source matches, the previous image stays
      // visible.
      MainImageButton.Invalidate();
    }

    protected override void Dispose(bool disposing)
    {
      // Detaches the click handler before base disposal so the native button no longer calls back
      // into this renderer.
      MainImageButton.Click -= MainImageButton_Click;
      base.Dispose(disposing);
    }
  }


}
