/*
 * Renders a BPCircle as an Android RelativeLayout holding an image, a one-line label and a
 * transparent button, all clipped to a circle when they are drawn. OnElementChanged builds the
 * layout once, for the first element, through CreateCircle. Changes to Text, TextRGB,
 * BackgroundRGB, FileImageSource and TouchAction update the current child views in place; any
 * other property rebuilds the whole layout. DrawChild recomputes every child's layout parameters
 * on each child draw from the view size, the screen density and the element's ratio and offset
 * properties, then clips to a circle and reveals the children. The button's Click is routed to the
 * element's TouchAction and is detached in Dispose.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using IXDETIX.XamarinForms.Droid.Helpers;
using IXDETIX.XamarinForms.Droid.Renderers;
using IXDETIX.XamarinForms.Renderers;
using Xamarin.Forms;
 
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using RelativeLayout = Android.Widget.RelativeLayout;
using Button = Android.Widget.Button;

[assembly: ExportRenderer(typeof(BPCircle), typeof(BPCircleRenderer))]

namespace IXDETIX.XamarinForms.Droid.Renderers
{
    public class BPCircleRenderer : ViewRenderer<BPCircle, RelativeLayout>
    {
        /// <summary>
        /// DerivedHeight and DerivedWidth are overwritten in DrawChild from the view's pixel size,
        /// and scaled on some densities; the value 100 only stands before the first draw.
        /// </summary>
        int DerivedHeight = 100;
        int DerivedWidth = 100;
        /// <summary>
        /// CreateCircle replaces these views on every rebuild, and the property handlers always
        /// write to whichever set is current.
        /// </summary>
        RelativeLayout MainLayout; 
        ImageView iv;
        TextView lbl;
        Button btn;
        /// <summary>
        /// Captured from Element by CreateCircle; DrawChild reads the image ratio, the offsets, the
        /// image source and the text from it.
        /// </summary>
        BPCircle circle;

        protected override void OnElementChanged(ElementChangedEventArgs<BPCircle> e)
        {
            base.OnElementChanged(e);
             
            //not sure why this gets called twice but we need to check or bad things can happen.
            if (e.OldElement != null || Element == null) return;

            // The OldElement test always passes here because of the early return. Below API 18,
            // software rendering is chosen because hardware-accelerated canvases there do not
            // support the ClipPath call used in DrawChild.
            if(e.OldElement==null && Build.VERSION.SdkInt < BuildVersionCodes.JellyBeanMr2)
                this.SetLayerType(LayerType.Software, null);

           
            CreateCircle();
        }

        /// <summary>
        /// Each case relies on the child fields that CreateCircle set, and casts sender to BPCircle
        /// to read the new value.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e); 
            switch (e.PropertyName)
            {
                case "Text":
                    lbl.Text = ((BPCircle)sender).Text;
                    break;
                case "TextRGB":
                    // A null or empty TextRGB falls back to white, the same default that
                    // CreateCircle uses.
                    lbl.SetTextColor(!string.IsNullOrEmpty(((BPCircle)sender).TextRGB) ? Helpers.Common.GetColorFromRGBString(((BPCircle)sender).TextRGB) : Color.White);
                    break;
                // A null or empty BackgroundRGB falls back to black, matching the initial build.
                case "BackgroundRGB":
                    // message/count/notification badge
                    MainLayout.SetBackgroundColor(!string.IsNullOrEmpty(((BPCircle)sender).BackgroundRGB) ? Helpers.Common.GetColorFromRGBString(((BPCircle)sender).BackgroundRGB) : Color.Black);
                    break;
                case "FileImageSource":
                    string image = ((BPCircle)sender).FileImageSource; 
                    // A name such as "icon.png" is looked up as the drawable "icon", because
                    // GetIdentifier takes resource names without an extension. An empty source
                    // falls back to "ticket", which the initial build does not do.
                    if (string.IsNullOrEmpty(image)) image = "ticket";
                    //ok to just add it, it only contains one image
                    int imageResourceId = Resources.GetIdentifier(image.Replace(".png", ""), "drawable", Context.PackageName);
                    // A name with no drawable (id 0) clears the image.
                    iv.SetImageDrawable(imageResourceId != 0 ? Resources.GetDrawable(imageResourceId) : null);

                    break;
                case "TouchAction":
                    // Removing before adding keeps exactly one handler attached, however often the
                    // property changes; none is attached while TouchAction is null.
                    btn.Click -= TouchAction;
                    if (((BPCircle)sender).TouchAction != null)
                        btn.Click += TouchAction;
                    break;
                default :
                    // Every property not listed above, including the base view's layout
                    // properties, triggers a full rebuild, and the new layout replaces the native
                    // control.
                    CreateCircle();
                    break;
            }
        }

        /// <summary>
        /// Replaces all child views and the native control, so any earlier references to iv, lbl or
        /// btn become stale. Errors are logged, leaving the previous control in place while the
        /// fields may hold the new, unattached views.
        /// </summary>
        private void CreateCircle()
        {
            try
            {
 
                // The element is captured once per build, so DrawChild reads the properties of the
                // element that was present at the last rebuild.
                circle = Element;
                MainLayout = new RelativeLayout(Context);
                iv = new ImageView(Context);
                lbl = new TextView(Context);
                btn = new Button(Context);

                // initially set all the ckild control invisible for a smoother transition
                iv.Visibility = ViewStates.Invisible;
                lbl.Visibility = ViewStates.Invisible;
                btn.Visibility = ViewStates.Invisible;

                // The label is centred and limited to one line, and its size is taken straight
                // from TextSize.
                lbl.TextAlignment = Android.Views.TextAlignment.Center;
                lbl.SetMaxLines(1); 
                lbl.TextSize = (float)circle.TextSize;
                lbl.SetTextColor(!string.IsNullOrEmpty(circle.TextRGB) ? Helpers.Common.GetColorFromRGBString(circle.TextRGB) : Color.White);
                // The button is transparent so the image and label stay visible beneath it while
                // it still receives taps.
                btn.SetBackgroundColor(Color.Transparent);

                // Children stack in the order they are added, so the button ends up on top and
                // catches touches over the image and label.
                MainLayout.AddView(iv);
                MainLayout.AddView(lbl);
                MainLayout.AddView(btn);
  
                // Unlike the FileImageSource change handler, an empty or unknown name here leaves
                // the image blank, with no "ticket" fallback.
                if(!string.IsNullOrEmpty(circle.FileImageSource))
                {
                    //ok to just add it, it only contains one image
                    int imageResourceId = Resources.GetIdentifier(circle.FileImageSource.Replace(".png", ""), "drawable", Context.PackageName);
                    if (imageResourceId != 0)
                        iv.SetImageDrawable(Resources.GetDrawable(imageResourceId));
                }
                if (circle.Text!="")
                {
                    lbl.Text = circle.Text;
                }
                // Click is wired only when TouchAction is set at build time; later changes go
                // through the TouchAction case in OnElementPropertyChanged.
                if (circle.TouchAction != null)
                { 
                    btn.Click += TouchAction;
                } 
                MainLayout.SetBackgroundColor(!string.IsNullOrEmpty(circle.BackgroundRGB) ? Helpers.Common.GetColorFromRGBString(circle.BackgroundRGB) : Color.Black);

                // The new layout replaces any previous native control, which keeps existing
                // property handlers pointed at the current views.
                SetNativeControl(MainLayout);
               
             
            }
            catch (Exception ex)
            { 
                // Failures are only logged, so a rebuild that throws leaves the old native control
                // on screen.
                Log.Error("BPCircleRenderer", ex.ToString());
            }
        }

        /// <summary>
        /// Divides by the density and truncates, so 300 px at density 2.0 gives 150.
        /// </summary>
        int ConvertPixelsToDp(float pixelValue)
        {
            return (int)((pixelValue) / Resources.DisplayMetrics.Density);
        }

        /// <summary>
        /// Forwards a button click to the element's TouchAction delegate, and is attached only
        /// while that delegate is non-null.
        /// </summary>
        void TouchAction(object sender,System.EventArgs e)
        {
            Element.TouchAction();
        }

         

        /// <summary>
        /// This runs once per child on every draw pass. Each call recomputes the layout parameters
        /// for all three children, not only the child being drawn.
        /// </summary>
        protected override bool DrawChild(Canvas canvas, Android.Views.View child, long drawingTime)
        {

            try
            {
                DerivedWidth = Width;
                DerivedHeight = Height;
                // The buffer is 3 dp in whole pixels, because Convert.ToInt32 rounds the density
                // to the nearest integer with ties to even: 2.0 gives 6, 1.5 rounds to 2 and gives
                // 6, and 2.625 rounds to 3 and gives 9.
                int buffer = 3;
                buffer *= Convert.ToInt32(Resources.DisplayMetrics.Density);
                // allows for a countainer child control to be set in the center of a radial view
                RelativeLayout.LayoutParams ImageLayoutParams = new RelativeLayout.LayoutParams(
                LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);

                RelativeLayout.LayoutParams LabelLayoutParams = new RelativeLayout.LayoutParams(
                LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);

                RelativeLayout.LayoutParams ButtonLayoutParams = new RelativeLayout.LayoutParams(
                LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);

                int mystarty = 0;
            
                // This stays 0 in the default branch, so there a non-positive icon offset and an
                // image-present label adjustment add nothing.
                int FinalForcedOffset = 0;
                // some screen densities need the inner controls offset and scaled
                switch (this.Resources.DisplayMetrics.DensityDpi)
                {
                    // Only these density buckets take the scaled path; every other DensityDpi
                    // value uses the default branch.
                    case DisplayMetricsDensity.Low: // 120
                    case DisplayMetricsDensity.Medium: // 160
                    case DisplayMetricsDensity.Tv:  // 213
                    case DisplayMetricsDensity.D280: // 280
                    case DisplayMetricsDensity.D360: // 360
                        // a manual pixel offset times the density of the screen
                        FinalForcedOffset = -8;
                                              
                        // The scaled sizes feed only the final image and button dimensions; the
                        // margins in this branch centre against the unscaled Width and Height.
                        DerivedWidth = Convert.ToInt32(Width * this.Resources.DisplayMetrics.ScaledDensity);
                        DerivedHeight = Convert.ToInt32(Height * this.Resources.DisplayMetrics.ScaledDensity);
                        // Worked example: with Width 100 and ImgRatio 0.6, the margin is (100 -
                        // 60) / 2 = 20, and IconLeftOffset is then added to it.
                        ImageLayoutParams.LeftMargin = Convert.ToInt32(Width - (Width * circle.ImgRatio)) / 2;
                        ImageLayoutParams.LeftMargin = ImageLayoutParams.LeftMargin + Convert.ToInt32(circle.IconLeftOffset);
                        ImageLayoutParams.TopMargin = Convert.ToInt32(Height - (Height * circle.ImgRatio)) / 2;
                        // The icon offset is pushed one buffer further in the direction of its
                        // sign. With a buffer of 6, an offset of 4 gives 10, an offset of -4 gives
                        // -10, and 0 stays 0.
                        mystarty = Convert.ToInt32(circle.IconTopOffset) + (circle.IconTopOffset == 0 ? 0 : circle.IconTopOffset < 0 ? buffer * -1 : buffer);
                        // Only a positive result is applied. A zero or negative mystarty is
                        // replaced by FinalForcedOffset, which is -8 here, so negative icon
                        // offsets have no further effect.
                        if (mystarty > 0)
                            ImageLayoutParams.TopMargin = ImageLayoutParams.TopMargin + mystarty;
                        else
                            ImageLayoutParams.TopMargin = ImageLayoutParams.TopMargin + FinalForcedOffset;
                        LabelLayoutParams.LeftMargin = Convert.ToInt32(Width - lbl.Width) / 2;
                        LabelLayoutParams.LeftMargin = LabelLayoutParams.LeftMargin + Convert.ToInt32(circle.TextLeftOffset);
                        LabelLayoutParams.TopMargin = Convert.ToInt32(Height - lbl.Height) / 2;
                        // Unlike the icon, the label's top offset and its buffer are applied
                        // whatever their sign.
                        LabelLayoutParams.TopMargin = LabelLayoutParams.TopMargin + Convert.ToInt32(circle.TextTopOffset) + (circle.TextTopOffset == 0 ? 0 : circle.TextTopOffset < 0 ? buffer * -1 : buffer);

                        // A non-empty image source lifts the label by the forced offset, on top of
                        // its centred and offset position.
                        if (circle.FileImageSource != "")
                        {
                            //still need to layou the properties but this should offset past the first
                            LabelLayoutParams.TopMargin = LabelLayoutParams.TopMargin + FinalForcedOffset;
                        }
                        else
                        {
                            // no icon is defined which means it should be a simple number or letter
                            // some of the smaller charcters need more of an offset
                            string sOffsetChars = "+-.,=";
                            // This is a substring test on the set, so a label of "+" or "="
                            // matches, as does any adjacent run from the set such as ".,".
                            if (sOffsetChars.Contains(lbl.Text))
                            {
                                // this is a special case for the regular kindle fire
                                if(Resources.DisplayMetrics.Xdpi == 160f)
                                {
                                    // These values replace the computed label top margin outright
                                    // instead of adding to it.
                                    LabelLayoutParams.TopMargin = -15;
                                }
                                else
                                {
                                    LabelLayoutParams.TopMargin = -4;
                                }
                            }
                        }
                        break;
                    default:
                        // Does not seem to need this adjustements
                        ImageLayoutParams.LeftMargin = Convert.ToInt32(DerivedWidth - (DerivedWidth * circle.ImgRatio)) / 2;
                        ImageLayoutParams.LeftMargin = ImageLayoutParams.LeftMargin + Convert.ToInt32(circle.IconLeftOffset);
                        ImageLayoutParams.TopMargin = Convert.ToInt32(DerivedHeight - (DerivedHeight * circle.ImgRatio)) / 2;
                        mystarty = Convert.ToInt32(circle.IconTopOffset) + (circle.IconTopOffset == 0 ? 0 : circle.IconTopOffset < 0 ? buffer * -1 : buffer);
                        if (mystarty > 0) 
                            ImageLayoutParams.TopMargin = ImageLayoutParams.TopMargin + mystarty;
                        else
                            ImageLayoutParams.TopMargin = ImageLayoutParams.TopMargin + FinalForcedOffset;
                        LabelLayoutParams.LeftMargin = Convert.ToInt32(DerivedWidth - lbl.Width) / 2;
                        LabelLayoutParams.LeftMargin = LabelLayoutParams.LeftMargin + Convert.ToInt32(circle.TextLeftOffset);
                        LabelLayoutParams.TopMargin = Convert.ToInt32(DerivedHeight - lbl.Height) / 2;
                        LabelLayoutParams.TopMargin = LabelLayoutParams.TopMargin + Convert.ToInt32(circle.TextTopOffset) + (circle.TextTopOffset == 0 ? 0 : circle.TextTopOffset < 0 ? buffer * -1 : buffer);

                        // it has an image
                        if (circle.FileImageSource != "")
                        {
                            // With an image present, the image top is fixed at 20% of the height,
                            // overriding both the centring and IconTopOffset; a Height of 200
                            // gives 40.
                            ImageLayoutParams.TopMargin = Convert.ToInt32(Height * .2);
                            LabelLayoutParams.TopMargin = LabelLayoutParams.TopMargin + FinalForcedOffset;
                            
                        }
                        break;
                }  

                // In the scaled branch the size can exceed the space the margins were centred for.
                // Width 100 at ScaledDensity 1.5 gives 150, so a ratio of 0.6 yields a 90 px image
                // beside margins computed for a 60 px one.
                ImageLayoutParams.Width = Convert.ToInt32(DerivedWidth * circle.ImgRatio);
                ImageLayoutParams.Height = Convert.ToInt32(DerivedHeight * circle.ImgRatio); 
                // The button spans the derived area so taps anywhere over the circle reach
                // TouchAction.
                ButtonLayoutParams.Width = DerivedWidth;
                ButtonLayoutParams.Height = DerivedHeight;
               
                iv.LayoutParameters = ImageLayoutParams;
                lbl.LayoutParameters = LabelLayoutParams; 
                btn.LayoutParameters = ButtonLayoutParams;
               
                // The radius is half the width, so a view that is not square is clipped to a
                // circle sized by its width and centred in the view.
                var radius = Width / 2; 
                var path = new Path();
                path.AddCircle(Width / 2, Height / 2, radius, Android.Graphics.Path.Direction.Ccw);
                // Save and Restore bracket the clip so that it affects only this child's drawing
                // and not later drawing on the canvas.
                canvas.Save();
                canvas.ClipPath(path);

                bool val = base.DrawChild(canvas, child, drawingTime);
                canvas.Restore();

                // after painting show all children
                iv.Visibility = ViewStates.Visible;
                lbl.Visibility = ViewStates.Visible; 
                btn.Visibility = ViewStates.Visible;

                // Path wraps a native object, so it is disposed explicitly after each draw.
                path.Dispose();
                
                return val;
            }
            catch (Exception)
            {
            }
            
           
           // Any exception in the layout math, for instance from a null circle, falls through to
           // an unclipped base draw that leaves the children's visibility unchanged.
           return  base.DrawChild(canvas, child, drawingTime);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the current button is unhooked; the null check covers a renderer whose
            // CreateCircle never assigned btn.
            if (btn != null)
                btn.Click -= TouchAction;
            base.Dispose(disposing);
        }
    }
}
