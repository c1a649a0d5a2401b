/*
 * Builds Xamarin.Forms custom controls through Platform.CreateRendererWithContext and checks the
 * native Android views their renderers produce. Each test sets properties on the Forms element,
 * then reads the renderer's Control and its children. It taps or drags them with synthetic
 * MotionEvents, or draws them with Frames to check layout and pixels. Property changes made after
 * rendering show whether a renderer updates its native view in place or rebuilds it. Sizes assume
 * the test device's 480 dpi screen, where a 48 px medium-density drawable reports 144 px; one test
 * switches the shared display metrics to medium density and then restores them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using Android.Widget;
using IXDETIX.XamarinForms.Droid.Renderers;
using IXDETIX.XamarinForms.Renderers;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Color = Android.Graphics.Color;
using ImageButton = IXDETIX.XamarinForms.Renderers.ImageButton;
using View = Android.Views.View;

namespace IXDETIX.XamarinForms.Droid.Tests
{
    public class RendererTests
    {
        /// <summary>
        /// Each call starts the test device and uses its activity as the context; "as T" gives null
        /// when the renderer is of another type.
        /// </summary>
        static T Render<T>(Xamarin.Forms.VisualElement element) where T : class =>
            Platform.CreateRendererWithContext(element, TestDevice.Start()) as T;

        /// <summary>
        /// Returns whether the view consumed the event, which the scroll test checks directly.
        /// </summary>
        static bool Touch(View v, MotionEventActions a, float x, float y) => v.DispatchTouchEvent(MotionEvent.Obtain(0, 0, a, x, y, MetaState.None));

        static void Tap(View v, float x, float y)
        {
            Touch(v, MotionEventActions.Down, x, y);
            Touch(v, MotionEventActions.Up, x, y);
        }

        // Two frames, as a phone draws them: BPCircle places its children in the first and shows them in the next.
        static Bitmap Frames(View v, int w, int h)
        {
            var bitmap = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888);
            for (int i = 0; i < 2; i++)
            {
                // Laying out again before each draw lets the second draw use positions the first
                // draw set.
                v.Layout(0, 0, w, h);
                using (var c = new Canvas(bitmap)) v.Draw(c);
            }
            return bitmap;
        }

        static string ImageFile(string name, int w, int h)
        {
            TestDevice.Start();
            var path = System.IO.Path.Combine(Common.DataFolder, name + Guid.NewGuid().ToString("N") + ".png");
            // A new ARGB bitmap is fully transparent, so the file holds a blank PNG of the
            // requested size.
            var bitmap = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888);
            using (var f = File.Create(path)) bitmap.Compress(Bitmap.CompressFormat.Png, 100, f);
            return path;
        }

        /// <summary>
        /// Reads the decoded bitmap's own pixel size, not the view's; the cast fails for any
        /// drawable that is not a BitmapDrawable.
        /// </summary>
        static (int, int) Size(ImageView v) => (((BitmapDrawable)v.Drawable).Bitmap.Width, ((BitmapDrawable)v.Drawable).Bitmap.Height);

        /// <summary>
        /// These are packed ARGB ints, so they compare directly with GetPixel and CurrentTextColor.
        /// </summary>
        static readonly int Red = Color.Rgb(255, 0, 0), Blue = Color.Rgb(0, 0, 255);

        [Fact]
        public void BPCircleUpdatesTextColoursAndImageInPlaceAndRebuildsOnOtherChanges()
        {
            var circle = new BPCircle { Text = "7", TextRGB = "rgb(255,0,0)", BackgroundRGB = "rgb(0,0,255)" };
            var r = Render<BPCircleRenderer>(circle);
            var layout = r.Control;
            // In the circle layout, child 0 is the image, child 1 the label and child 2 a
            // transparent view on top.
            var lbl = (TextView)layout.GetChildAt(1);
            // The "rgb(r,g,b)" strings become the label colour and the layout background, and the
            // label is limited to one line.
            Assert.Equal(("7", 1, Red, Blue), (lbl.Text, lbl.MaxLines, lbl.CurrentTextColor, layout.BackgroundColor?.ToArgb()));
            Assert.Equal(Color.Transparent, layout.GetChildAt(2).BackgroundColor);

            circle.Text = "12";
            circle.TextRGB = "rgb(0,128,0)";
            circle.BackgroundRGB = "rgb(10,20,30)";
            circle.FileImageSource = "ddi2.png";
            // The ddi2 drawable is kept here to compare against after the image source is cleared.
            var ddi2 = ((ImageView)layout.GetChildAt(0)).Drawable;
            circle.FileImageSource = "";
            // Text, colour and image changes all keep the same layout.
            Assert.Same(layout, r.Control);
            Assert.Equal(("12", Color.Rgb(0, 128, 0).ToArgb(), Color.Rgb(10, 20, 30).ToArgb()), (lbl.Text, lbl.CurrentTextColor, layout.BackgroundColor?.ToArgb()));
            Assert.NotNull(ddi2);
            // Clearing the source to "" replaces ddi2 with the ticket drawable rather than leaving
            // the image empty.
            Assert.NotSame(ddi2, ((ImageView)layout.GetChildAt(0)).Drawable);
            Assert.Equal(144, ((ImageView)layout.GetChildAt(0)).Drawable.IntrinsicWidth); // ticket: 48 px at 160 dpi on a 480 dpi screen

            circle.FileImageSource = "no-such-image.png";
            // A name with no matching drawable leaves the image empty.
            Assert.Null(((ImageView)layout.GetChildAt(0)).Drawable);

            circle.TextSize = 20;
            // A text size change rebuilds the layout: a new Control, still the renderer's only
            // child, that carries the current text.
            Assert.NotSame(layout, r.Control);
            Assert.Equal((r, 1), (r.Control.Parent, r.ChildCount));
            Assert.Equal("12", ((TextView)r.Control.GetChildAt(1)).Text);

            // Null colours and image build the control with the defaults, and later changes reach it.
            var unset = new BPCircle { TextRGB = null, BackgroundRGB = null, FileImageSource = null };
            var built = Render<BPCircleRenderer>(unset);
            // A null background colour falls back to black.
            Assert.Equal(Color.Black, built.Control.BackgroundColor);
            unset.Text = "3";
            Assert.Equal("3", ((TextView)built.Control.GetChildAt(1)).Text);
        }

        [Fact]
        public void BPCircleIsClippedToACircleWhenDrawnAndATapRunsTouchActionOnce()
        {
            int taps = 0, first = 0;
            // This first action is assigned before rendering, and a tap must run only the action
            // that is current at the time.
            var circle = new BPCircle { BackgroundRGB = "rgb(0,0,255)", TouchAction = () => first++ };
            var r = Render<BPCircleRenderer>(circle);
            circle.TouchAction = () => taps++;
            circle.TouchAction = () => taps++;
            var bitmap = Frames(r, 300, 300);

            // >>> 24 keeps only the alpha byte: 0 at the corner shows the clip to a circle, while
            // the top and bottom centre stay blue.
            Assert.Equal(0, bitmap.GetPixel(2, 2) >>> 24);
            Assert.Equal((Blue, Blue), (bitmap.GetPixel(150, 20), bitmap.GetPixel(150, 280)));
            // At 480 dpi the image is ImgRatio of the size, centred.
            var iv = r.Control.GetChildAt(0);
            // 180 of 300 is a ratio of 0.6, and (300 − 180) / 2 = 60 centres the image.
            Assert.Equal((60, 60, 180, 180), (iv.Left, iv.Top, iv.Width, iv.Height));

            Tap(r, 150, 150);
            // Assigning an action twice and replacing the first still runs only the latest one,
            // once.
            Assert.Equal((1, 0), (taps, first));
            circle.TouchAction = null;
            Tap(r, 150, 150);
            // With TouchAction null, a tap does nothing.
            Assert.Equal(1, taps);
        }

        [Fact]
        public void BPCircleAtMediumDensityScalesByScaledDensityAndNudgesTheImageUp()
        {
            // These metrics are process-wide, so the old values are saved and restored in finally
            // to keep 480 dpi for other tests.
            var m = Android.Content.Res.Resources.System.DisplayMetrics;
            var (dpi, scaled) = (m.DensityDpi, m.ScaledDensity);
            m.DensityDpi = Android.Util.DisplayMetricsDensity.Medium;
            m.ScaledDensity = 1.5f;
            try
            {
                var r = Render<BPCircleRenderer>(new BPCircle { ImgRatio = 0.5 });
                Frames(r, 200, 200);
                var iv = r.Control.GetChildAt(0);
                // ImgRatio 0.5 of 200 gives 100, centred at 50. Width and height are 100 × 1.5 =
                // 150, and the top at 42 is 8 px above the centred 50.
                Assert.Equal((50, 42, 150, 150), (iv.Left, iv.Top, iv.Width, iv.Height));
            }
            finally { (m.DensityDpi, m.ScaledDensity) = (dpi, scaled); }
        }

        [Fact]
        public void BPEditorAndBPPickerSetTheirNativeFields()
        {
            var e = Render<BPEditorRenderer>(new BPEditor { Placeholder = "Notes" }).Control;
            // The editor takes text input with sentence capitals on multiple lines, and the
            // placeholder becomes the native hint.
            Assert.Equal(InputTypes.ClassText | InputTypes.TextFlagCapSentences | InputTypes.TextFlagMultiLine, e.InputType);
            Assert.Equal("Notes", e.Hint);

            var picker = new BPPicker { FontColor = BPPicker.BPFontColor.Green, Hint = "Pick one", ItemsSource = new List<string> { "x", "y" } };
            var p = Render<BPPickerRenderer>(picker).Control;
            // FontColor and Hint reach the native text colour and hint.
            Assert.Equal((Color.Silver.ToArgb(), "Pick one"), (p.CurrentTextColor, p.Hint));
            picker.SelectedIndex = 1;
            // The native text follows SelectedIndex into ItemsSource.
            Assert.Equal("y", p.Text);
        }

        [Fact]
        public void BPScrollViewScrollEnableStopsAndRestoresTouchesAndIntercepts()
        {
            var view = new BPScrollView();
            var r = Render<BPScrollViewRenderer>(view);
            var child = new Button(r.Context);
            int clicks = 0;
            child.Click += (s, a) => clicks++;
            r.AddView(child);
            r.Layout(0, 0, 400, 800);
            // The child covers only the top 100 px, so a touch at y 500 hits the scroll view
            // itself.
            child.Layout(0, 0, 400, 100);
            // A small drag on the child: the scroll view takes it unless scrolling is off.
            void Drag()
            {
                Touch(r, MotionEventActions.Down, 50, 50);
                Touch(r, MotionEventActions.Move, 50, 55);
                Touch(r, MotionEventActions.Up, 50, 55);
            }

            // A 5 px drag is enough for the scroll view to take the gesture, so the button sees no
            // click.
            Drag();
            Assert.Equal(0, clicks);
            Assert.True(Touch(r, MotionEventActions.Down, 50, 500));
            view.ScrollEnable(false);
            // With scrolling off, the drag reaches the button as a click, and a Down on the empty
            // area is no longer consumed.
            Drag();
            Assert.Equal(1, clicks);
            Assert.False(Touch(r, MotionEventActions.Down, 50, 500));
            view.ScrollEnable(true);
            // Turning scrolling back on restores the interception.
            Drag();
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void LabelledImageButtonRaisesClickedFromImageAndLabelAndFollowsItsSetters()
        {
            int clicks = 0;
            var button = new ImageButton { FileImageSource = "ticket.png", ButtonText = "Go", ButtonStyle = ImageButton.Style.WhiteRounded, HeightRequest = 80 };
            button.Clicked = () => clicks++;
            var r = Render<ImageButtonRenderer>(button);
            var image = (Android.Widget.ImageButton)r.Control.GetChildAt(0);
            var label = (TextView)r.Control.GetChildAt(1);
            // The renderer lowers the requested height from 80 to 52 and pads the text with a
            // space on each side; WhiteRounded gives a white background with black text.
            Assert.Equal((52.0, " Go ", Color.Black.ToArgb()), (button.HeightRequest, label.Text, label.CurrentTextColor));
            Assert.Equal((Color.White, Color.Black), (r.BackgroundColor, ((ShapeDrawable)r.Control.Background).Paint.Color));
            Assert.Equal(144, image.Drawable.IntrinsicWidth);

            // 156 px is 52 × 3 at 480 dpi.
            Frames(r, 600, 156);
            Tap(r, image.Left + 5, image.Top + 5);
            Tap(r, label.Left + 5, label.Top + 5);
            // Taps on the image and on the label each raise Clicked.
            Assert.Equal(2, clicks);

            button.SetButtonText("Stop");
            button.SetEnabled(false);
            Assert.Equal("Stop", label.Text);
            Tap(r, image.Left + 5, image.Top + 5);
            // While the button is disabled, taps raise nothing.
            Assert.Equal(2, clicks);

            button.SetFileImageSource(ImageFile("button", 30, 20));
            // SetFileImageSource alone leaves the shown image as it was; only Reload loads the new
            // 30x20 file.
            Assert.Equal(144, image.Drawable.IntrinsicWidth);
            button.Reload();
            Assert.Equal((30, 20), Size(image));
        }

        [Fact]
        public void PickerMultipleEditsSelectedValuesThroughItsDialog()
        {
            string changed = null;
            var picker = new PickerMultiple { Title = "Crew", Items = new Dictionary<string, string> { ["1"] = "A", ["2"] = "AB", ["3"] = "C" } };
            picker.SelectedValuesChanged = v => changed = v;
            var r = Render<PickerMultipleRenderer>(picker);
            picker.Load();
            var field = (EditText)r.Control.GetChildAt(0);
            r.Layout(0, 0, 600, 120);

            Tap(r, 10, 10);
            var dialog = Host.Dialogs.Last();
            Assert.Equal("Crew", dialog.Title);
            var list = (ListView)dialog.ContentView;
            // Each list row is a view group whose first child is the checkbox.
            CheckBox Box(int i) => (CheckBox)((ViewGroup)list.GetChildAt(i)).GetChildAt(0);
            Assert.Equal(3, list.ChildCount);
            // "A" is part of "AB": each is checked and unchecked on its own.
            Box(1).PerformClick();
            Box(0).PerformClick();
            // Values are joined with commas in click order, so AB comes first.
            Assert.Equal("AB,A", picker.SelectedValues);
            Box(2).PerformClick();
            Box(0).PerformClick();
            Assert.Equal("AB,C", picker.SelectedValues);
            // Checking boxes leaves the field alone until the choice is confirmed.
            Assert.Equal("", field.Text);
            // −1 is Android's positive button: it copies the selection to the field and to
            // SelectedValuesChanged, and closes the dialog.
            dialog.GetButton(-1).PerformClick();
            Assert.Equal(("AB,C", "AB,C"), (field.Text, changed));
            Assert.False(dialog.IsShowing);

            field.Text = "typed";
            // Typed text is reverted, because the field only takes values from the dialog.
            Assert.Equal("AB,C", field.Text);

            // The first tap opened it through the focus; a tap on the focused field clicks it open again.
            Tap(r, 10, 10);
            list = (ListView)Host.Dialogs.Last().ContentView;
            // Reopening sets the boxes from SelectedValues: A off, AB and C on.
            Assert.Equal(new[] { false, true, true }, Enumerable.Range(0, 3).Select(i => Box(i).Checked));
        }

        [Fact]
        public void ThumbnailButtonPrefersTheFileThenTheBytesThenTheDrawable()
        {
            string clicked = null;
            var path = ImageFile("thumb", 400, 200);
            var thumb = new ThumbnailButton { FileImageSource = path, WidthRequest = 80, HeightRequest = 60, DefaultImageFile = "ticket" };
            thumb.Clicked = p => clicked = p;
            var r = Render<ThumbnailButtonRenderer>(thumb);
            // The 400x200 file is scaled to exactly the requested 80x60, without keeping its
            // aspect.
            Assert.Equal((80, 60), Size(r.Control));
            Frames(r, 80, 60);
            Tap(r, 10, 10);
            // Clicked receives the file path.
            Assert.Equal(path, clicked);

            var bytes = File.ReadAllBytes(ImageFile("bytes", 7, 5));
            var fromBytes = Render<ThumbnailButtonRenderer>(new ThumbnailButton { FileImageSource = path + ".gone", DefaultImageSource = bytes, DefaultImageFile = "ticket" });
            // With the file missing, the byte array is decoded at its own 7x5 size.
            Assert.Equal((7, 5), Size(fromBytes.Control));

            var fromDrawable = Render<ThumbnailButtonRenderer>(new ThumbnailButton { DefaultImageFile = "ticket" });
            // With no file and no bytes, the named drawable is shown.
            Assert.Equal(144, fromDrawable.Control.Drawable.IntrinsicWidth);
        }

        [Fact]
        public void BPWebViewerTakesThePageHeightPlusTenAndInjectsNative()
        {
            var viewer = new BPWebViewer { PreferredHeight = 150 };
            var r = Render<WebViewerRenderer>(viewer);
            // Before any content loads, HeightRequest is PreferredHeight.
            Assert.Equal(150, viewer.HeightRequest);

            viewer.LoadHTML("<p>one</p><p>two</p><p>three</p>");
            // Three paragraphs measure 60 px on this device, and adding 10 gives 70.
            Assert.Equal(70, viewer.HeightRequest);
            viewer.LoadHTML("<p>#1</p><p>100%</p><p>three</p>");
            // # and %, which have meaning in a URL, must not cut the page short: the height
            // matches the plain version.
            Assert.Equal(70, viewer.HeightRequest);

            r.Control.LoadUrl("javascript:Native('height', 333)");
            // The page's Native('height', h) call sets HeightRequest to h + 10, so 333 gives 343.
            Assert.Equal(343, viewer.HeightRequest);
            r.Control.LoadUrl("javascript:Native('height', 0)");
            // A height of 0 is ignored, so the height stays at 343.
            Assert.Equal(343, viewer.HeightRequest);

            viewer.LoadURL("https://example.com/");
            // Loading a URL re-measures the page, here giving 30.
            Assert.Equal(30, viewer.HeightRequest);
        }

        [Fact]
        public void StyleIdBecomesTheNativeContentDescription()
        {
            var r = Platform.CreateRendererWithContext(new BPCircle { StyleId = "badge-count" }, TestDevice.Start());
            // StyleId is copied to ContentDescription, and an element with no StyleId leaves it
            // null.
            Assert.Equal("badge-count", r.View.ContentDescription);
            Assert.Null(Platform.CreateRendererWithContext(new BPCircle(), TestDevice.Start()).View.ContentDescription);
        }
    }
}
