/*
 * Exercises the Android image helpers and the DrawView sketch surface against real Android
 * bitmaps, with TestDevice.Start preparing the device at the start of each test. Photo writes a
 * two-coloured test image into the data folder, and the code under test rewrites or reads it.
 * Decoding with BitmapFactory and the tolerant Is colour check then verify the sizes and where
 * each colour landed. Stroke and Frame drive a view the way a finger and a screen would, so
 * DrawView's touch handling, working-copy file and saving can be checked pixel by pixel. The last
 * test checks drawable lookup by name and the density scaling of the placeholder icons.
 */
using System;
using System.IO;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using IXDETIX.XamarinForms.Droid.Helpers;
using Xunit;
using Path = System.IO.Path;
using Shared = IXDETIX.XamarinForms.Helpers;

namespace IXDETIX.XamarinForms.Droid.Tests
{
    public class ImageTests
    {
        /// <summary>
        /// Green uses 200 rather than full intensity; both colours are only compared through Is, so
        /// JPEG drift within its tolerance still matches.
        /// </summary>
        static readonly Color Green = Color.Rgb(0, 200, 0), Blue = Color.Rgb(0, 0, 255);

        /// <summary>A new file in the data folder: the left half one colour, the right half another.</summary>
        static string Photo(int w, int h, Color left, Color right, string ext = ".jpg")
        {
            // A fresh "N"-format Guid name gives each call its own file, so tests never share or
            // overwrite an image; CreateDirectory also makes the folder on first use.
            string path = Path.Combine(Directory.CreateDirectory(Common.DataFolder).FullName, "img-" + Guid.NewGuid().ToString("N") + ext);
            using (var bitmap = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888))
            using (var canvas = new Canvas(bitmap))
            using (var stream = File.Create(path))
            {
                // The left band covers x from 0 up to w / 2: with w = 400 that is columns 0 to
                // 199, and the right band is 200 to 399.
                canvas.DrawRect(0, 0, w / 2, h, new Paint { Color = left });
                canvas.DrawRect(w / 2, 0, w, h, new Paint { Color = right });
                // Quality 100 keeps JPEG artefacts small, and only the exact extension ".png"
                // selects PNG; any other extension is written as JPEG.
                bitmap.Compress(ext == ".png" ? Bitmap.CompressFormat.Png : Bitmap.CompressFormat.Jpeg, 100, stream);
            }
            return path;
        }

        /// <summary>
        /// True only for a fully opaque pixel whose every channel differs from the expected one by
        /// less than 60; for Green (0,200,0) a pixel (40,250,10) passes, but a transparent pixel
        /// never does.
        /// </summary>
        static bool Is(Color expected, int argb)
        {
            var c = new Color(argb);
            return c.A == 255 && Math.Abs(c.R - expected.R) < 60 && Math.Abs(c.G - expected.G) < 60 && Math.Abs(c.B - expected.B) < 60;
        }

        static void Touch(View view, MotionEventActions action, float x, float y) =>
            view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, action, x, y, MetaState.None));

        /// <summary>
        /// Sends one straight stroke: Down at the start, a single Move to the end, then Up. Only
        /// whether the Down was consumed is returned, which is how the tests see whether the view
        /// accepts touches at all.
        /// </summary>
        static bool Stroke(View view, float x1, float y1, float x2, float y2)
        {
            bool taken = view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, x1, y1, MetaState.None));
            Touch(view, MotionEventActions.Move, x2, y2);
            Touch(view, MotionEventActions.Up, x2, y2);
            return taken;
        }

        /// <summary>A frame of the view, drawn as Android draws it.</summary>
        static Bitmap Frame(View view)
        {
            // The view must already be laid out, because the bitmap is sized from its current
            // Width and Height.
            var frame = Bitmap.CreateBitmap(view.Width, view.Height, Bitmap.Config.Argb8888);
            view.Draw(new Canvas(frame));
            return frame;
        }

        [Fact]
        public void RotateImageTurnsTheHalfSizePhotoAndRewritesItWhole()
        {
            TestDevice.Start();
            string path = Photo(400, 200, Color.Red, Blue);
            // Appending 64 KiB of zeros makes the file larger than any re-encoded result, so a
            // rewrite that did not truncate the file would leave this tail behind.
            using (var f = new FileStream(path, FileMode.Append)) f.Write(new byte[65536]);

            Shared.PCLImages.RotateImage(path, 90);

            var bytes = File.ReadAllBytes(path);
            // The size limit together with the JPEG start marker (FF D8) and end marker (FF D9)
            // proves that the old content, padding included, was replaced by exactly one image.
            Assert.True(bytes.Length < 65536 && bytes[0] == 0xFF && bytes[1] == 0xD8 && bytes[^2] == 0xFF && bytes[^1] == 0xD9, "not one whole JPEG: " + bytes.Length);
            using (var b = BitmapFactory.DecodeFile(path))
            {
                // 400x200 turned a quarter turn is 200x400, and at half size it decodes as
                // 100x200.
                Assert.Equal((100, 200), (b.Width, b.Height));
                // The red left half ends up on top and the blue right half at the bottom, so the
                // turn is clockwise.
                Assert.True(Is(Color.Red, b.GetPixel(50, 30)) && Is(Blue, b.GetPixel(50, 170)));
            }

            string missing = Path.Combine(Common.DataFolder, "missing-rotate.jpg");
            // A path that does not exist must be handled without an exception and without creating
            // a file.
            Shared.PCLImages.RotateImage(missing, 90);
            Assert.False(File.Exists(missing));
        }

        [Fact]
        public void ResizeImageKeepsTheAspectAtTheRequestedHeightThroughATmpFile()
        {
            TestDevice.Start();
            string path = Photo(400, 300, Color.Red, Blue);

            // The height of 60 limits: going from 300 to 60 is a factor of 0.2, so the width
            // becomes 400 × 0.2 = 80, and the 999 width never applies.
            Shared.PCLImages.ResizeImage(path, 999, 60);

            using (var b = BitmapFactory.DecodeFile(path))
            {
                Assert.Equal((80, 60), (b.Width, b.Height));
                // The colour split scales too: x 15 lies in the red band from 0 to 39, and x 65 in
                // the blue band from 40 to 79.
                Assert.True(Is(Color.Red, b.GetPixel(15, 30)) && Is(Blue, b.GetPixel(65, 30)));
            }
            // The resize goes through path + ".tmp", which must be gone afterwards.
            Assert.False(File.Exists(path + ".tmp"));

            string notImage = Path.Combine(Common.DataFolder, "img-" + Guid.NewGuid().ToString("N") + ".jpg");
            File.WriteAllText(notImage, "no image");
            Shared.PCLImages.ResizeImage(notImage, 10, 10);
            // Text that does not decode as an image must leave the file as it was.
            Assert.Equal("no image", File.ReadAllText(notImage));
        }

        [Fact]
        public void AddTextToImageWritesTheTextBottomLeftAsPng()
        {
            TestDevice.Start();
            string path = Photo(400, 200, Color.White, Color.White);

            // .Result blocks on the returned task; true means the text was written.
            Assert.True(Shared.PCLImages.AddTextToImage(path, "WWWW", "", 100, Shared.PCLImages.Color.Black).Result);

            // The output is re-encoded as PNG even though the file keeps its .jpg name, as the
            // 0x89 "PNG" signature shows.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(path).Take(4));
            using (var b = BitmapFactory.DecodeFile(path))
            {
                Assert.Equal((400, 200), (b.Width, b.Height));
                // 40 px text on the bottom edge: black ink low on the left, none above it or far right.
                var ink = (from x in Enumerable.Range(0, 400) from y in Enumerable.Range(0, 200)
                           where Is(Color.Black, b.GetPixel(x, y)) select (x, y)).ToList();
                Assert.NotEmpty(ink);
                // The message carries the measured values, so a failure shows where the ink
                // actually landed.
                Assert.True(ink.Min(p => p.x) < 10 && ink.Max(p => p.x) < 200 && ink.Min(p => p.y) > 160, $"{ink.Min(p => p.x)} {ink.Max(p => p.x)} {ink.Min(p => p.y)}");
            }

            string yellow = Photo(300, 100, Color.Black, Color.Black);
            // With the second string set, yellow ink in the bottom-left 40x20 corner of a black
            // 300x100 image shows that both colour and placement follow the arguments.
            Assert.True(Shared.PCLImages.AddTextToImage(yellow, "II", "second", 60, Shared.PCLImages.Color.Yellow).Result);
            using (var b = BitmapFactory.DecodeFile(yellow))
                Assert.Contains(Enumerable.Range(0, 40).SelectMany(x => Enumerable.Range(80, 20).Select(y => b.GetPixel(x, y))), p => Is(Color.Yellow, p));

            string untouched = Photo(50, 50, Blue, Blue);
            var before = File.ReadAllBytes(untouched);
            // Empty text returns false and must leave every byte unchanged.
            Assert.False(Shared.PCLImages.AddTextToImage(untouched, "", "", 100, Shared.PCLImages.Color.Black).Result);
            Assert.Equal(before, File.ReadAllBytes(untouched));
        }

        [Fact]
        public void DrawViewLoadsThePhotoToFitTheScreenAndSavesTheStrokesOverIt()
        {
            var activity = TestDevice.Start();
            string photo = Photo(400, 300, Green, Green);
            var view = new DrawView(activity) { BackgroundImage = photo, PenWidth = 40 };
            view.SetStrokeColor(Blue);

            view.Layout(0, 0, 1080, 1632);
            // Layout alone loads the photo and creates the working copy at photo + ".tmp".
            Assert.True(File.Exists(photo + ".tmp"));
            Assert.True(Stroke(view, 100, 200, 600, 200));

            using (var frame = Frame(view))
                Assert.True(Is(Blue, frame.GetPixel(300, 200)) && Is(Green, frame.GetPixel(300, 500)) && frame.GetPixel(300, 900) == 0);

            view.Save();
            // Save writes the working copy back over the photo and removes the .tmp file.
            Assert.False(File.Exists(photo + ".tmp"));
            using (var b = BitmapFactory.DecodeFile(photo))
            {
                // 400x300 on a 1080x1920 screen: the width limits, 1080x810.
                Assert.Equal((1080, 810), (b.Width, b.Height));
                // y 212 is within the 20 px half width of the line at y 200, y 240 is outside it,
                // and x 800 lies past the stroke's end at x 600.
                Assert.True(Is(Blue, b.GetPixel(300, 200)) && Is(Blue, b.GetPixel(300, 212)) && Is(Green, b.GetPixel(300, 240)) && Is(Green, b.GetPixel(800, 200)));
            }
        }

        [Fact]
        public void DrawViewKeepsTheWorkingCopyOnSaveFalseAndLoadFalse()
        {
            var activity = TestDevice.Start();
            string photo = Photo(300, 600, Green, Green);
            var original = File.ReadAllBytes(photo);
            var view = new DrawView(activity) { BackgroundImage = photo };
            view.Layout(0, 0, 1080, 1700);
            // No stroke colour is set, so the red checked later is the view's own default.
            Stroke(view, 100, 300, 700, 300);

            view.Save(false);
            // Save(false) writes only the working copy, and the photo keeps its original bytes.
            Assert.Equal(original, File.ReadAllBytes(photo));
            using (var tmp = BitmapFactory.DecodeFile(photo + ".tmp"))
            {
                // 300x600: 85% of the screen height limits, 816x1632.
                Assert.Equal((816, 1632), (tmp.Width, tmp.Height));
                Assert.True(Is(Color.Red, tmp.GetPixel(400, 300)));
            }

            // Load(false) reloads from the working copy, so the stroke is still there; Load() then
            // reloads the untouched photo and shows green at the same point.
            view.Load(false);
            using (var frame = Frame(view))
                Assert.True(Is(Color.Red, frame.GetPixel(400, 300)));

            view.Load();
            using (var frame = Frame(view))
                Assert.True(Is(Green, frame.GetPixel(400, 300)));
        }

        [Fact]
        public void DrawViewWithoutAPhotoIsWhiteAndCanDrawFalseIgnoresTouches()
        {
            var activity = TestDevice.Start();
            // The path names a file that does not exist, so the view starts without a photo.
            string path = Path.Combine(Common.DataFolder, "sketch-" + Guid.NewGuid().ToString("N") + ".jpg");
            var view = new DrawView(activity) { BackgroundImage = path };
            view.Layout(0, 0, 600, 800);
            // Drawn while CanDraw is still true, this stroke is the red line found in the saved
            // file.
            Stroke(view, 50, 100, 500, 100);

            view.CanDraw = false;
            // With CanDraw off, the Down is not consumed, so the second stroke at y 400 never
            // reaches the picture.
            Assert.False(Stroke(view, 50, 400, 500, 400));
            using (var frame = Frame(view))
                Assert.Equal(0, frame.GetPixel(300, 100));

            view.CanDraw = true;
            view.Save();
            using (var b = BitmapFactory.DecodeFile(path))
            {
                // Without a photo, the saved image takes the full 1080x1920 screen size on white,
                // which is larger than the 600x800 view.
                Assert.Equal((1080, 1920), (b.Width, b.Height));
                Assert.True(Is(Color.Red, b.GetPixel(300, 100)) && Is(Color.White, b.GetPixel(300, 400)) && Is(Color.White, b.GetPixel(590, 790)));
            }
        }

        [Fact]
        public void DrawablesAreFoundByNameAndLoadedFromThePlaceholderPngs()
        {
            var activity = TestDevice.Start();
            // Lookup ignores the folder and the ".png" extension, so "icons/ticket.png" and the
            // bare "ddi2" both resolve; an unknown name gives 0.
            Assert.Equal(Resource.Drawable.ticket, Helpers.Common.GetDrawingResourceByName("icons/ticket.png"));
            Assert.Equal(Resource.Drawable.ddi2, Helpers.Common.GetDrawingResourceByName("ddi2"));
            Assert.Equal(0, Helpers.Common.GetDrawingResourceByName("icons/nothing.png"));

            var res = activity.Resources;
            int id = res.GetIdentifier("ticket", "drawable", activity.PackageName);
            Assert.Equal(Resource.Drawable.ticket, id);
            Assert.Equal(0, res.GetIdentifier("nothing", "drawable", activity.PackageName));

            // Assert.IsType fails unless the resource is a BitmapDrawable, and returns it already
            // cast.
            var drawable = Assert.IsType<BitmapDrawable>(res.GetDrawable(id));
            // 48 px at medium density, shown on a 480 dpi screen.
            Assert.Equal((144, 144), (drawable.IntrinsicWidth, drawable.Bitmap.Height));
            // The centre pixel has alpha 0, so the placeholder PNG is transparent there.
            Assert.Equal(0, new Color(drawable.Bitmap.GetPixel(70, 70)).A);
            // Id 0, the value returned for unknown names, is not a valid drawable and throws.
            Assert.Throws<Android.Content.Res.Resources.NotFoundException>(() => res.GetDrawable(0));

            var iv = new ImageView(activity);
            iv.SetImageResource(Resource.Drawable.ddi2);
            Assert.Equal(144, iv.Drawable.IntrinsicHeight);
        }
    }
}
