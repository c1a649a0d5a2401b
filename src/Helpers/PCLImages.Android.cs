/*
 * Rewrites image files in place on Android by rotating, resizing or stamping text onto them. Each
 * method decodes the file at the given path into a mutable bitmap, transforms or draws on it, then
 * writes the result back under the same path, so callers keep using the same file name. Rotation
 * and resizing decode at half resolution and re-encode as JPEG at quality 30, so each call loses
 * detail. Text stamping decodes at full size and saves PNG bytes.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;
using IXDETIX.XamarinForms.Droid.Helpers;
using IXDETIX.XamarinForms.Helpers;
using Rect = Android.Graphics.Rect;

namespace IXDETIX.XamarinForms.Droid.Helpers
{
    public class PCLImages
    {

        /// <summary>
        /// Turns the image by the given degrees; the created bitmap takes the rotated bounds, so 90
        /// degrees on a 2000x1500 decode yields 1500x2000. A missing file returns without doing
        /// anything.
        /// </summary>
        public static void RotateImage(string fullpath, int degrees)
        {
            if (!PCLFileSystem.FileExists(fullpath))
                return;

            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InMutable = true;
            // InSampleSize 2 keeps every second pixel on each axis, so a 4000x3000 photo decodes
            // as 2000x1500, a quarter of the memory.
            options.InSampleSize = 2;
            using (Bitmap bitmap = BitmapFactory.DecodeFile(fullpath, options))
            {
                // DecodeFile returns null when the file can't be decoded as an image, and the file
                // is then left as it was.
                if (bitmap != null)
                {
                    Matrix matrix = new Matrix();
                    matrix.PostRotate(degrees);

                    // Filter true smooths the pixels when the angle isn't a multiple of 90
                    // degrees.
                    using (Bitmap rotatedBitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true))
                    {
                        // Create truncates, so no trailing bytes of the old file stay behind a
                        // shorter JPEG.
                        using (var stream = new FileStream(fullpath, FileMode.Create, FileAccess.Write))
                        {
                            // Quality 30 of 100 gives up detail in exchange for a small file.
                            rotatedBitmap.Compress(Bitmap.CompressFormat.Jpeg, 30, stream);
                            stream.Close(); //flush
                            stream.Dispose();
                        }
                        rotatedBitmap.Dispose();
                    }
                    bitmap.Dispose();
                }
            }
        }


        /// <summary>
        /// Scales the image to the requested height while keeping the aspect ratio, writes it to a
        /// .tmp file beside the original and then swaps that file in.
        /// </summary>
        public static void ResizeImage(string fullpath, int width, int height)
        {
            if (!PCLFileSystem.FileExists(fullpath))
                return;

            try
            {
                BitmapFactory.Options options = new BitmapFactory.Options();
                options.InMutable = true;
                options.InSampleSize = 2;
                using (Bitmap bitmap = BitmapFactory.DecodeFile(fullpath, options))
                {

                    if (bitmap != null)
                    {
                        // The ratio is taken against the half-size decode: a 4000x3000 file
                        // decodes as 2000x1500, and height 600 gives a ratio of 0.4, so the output
                        // is 800x600. Decimal.Round to 0 places rounds midpoints to even.
                        Decimal ratio = Convert.ToDecimal(height) / Convert.ToDecimal(bitmap.Height);

                        int newwidth = Convert.ToInt32(Decimal.Round(Convert.ToDecimal(bitmap.Width) * ratio, 0));
                        int newheight = Convert.ToInt32(Decimal.Round(Convert.ToDecimal(bitmap.Height) * ratio, 0));
                        // Filter false uses nearest-neighbour sampling, which is faster but
                        // rougher when shrinking.
                        using (Bitmap scaledBitmap = Bitmap.CreateScaledBitmap(bitmap, newwidth, newheight, false))
                        {
                            // Encoding into a sibling .tmp file first means the original is
                            // deleted only after the scaled JPEG has been written.
                            using (var stream = new FileStream(fullpath + ".tmp", FileMode.OpenOrCreate, FileAccess.Write))
                            {
                                scaledBitmap.Compress(Bitmap.CompressFormat.Jpeg, 30, stream);
                                stream.Close(); //flush
                                stream.Dispose();
                            }
                            scaledBitmap.Dispose();
                        }
                        bitmap.Dispose();

                        // This runs after the using blocks have closed the stream, so the copy
                        // reads the complete JPEG.
                        PCLFileSystem.DeleteFileFromPath(fullpath);
                        PCLFileSystem.CopyFile(fullpath + ".tmp", fullpath);
                        PCLFileSystem.DeleteFileFromPath(fullpath + ".tmp");

                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed: callers get no signal, and the file may be
                // in either its old or its new state.
                App.LogError(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Draws sText in the chosen colour at the bottom-left of the image and rewrites the file
        /// as PNG. Returns false without touching the file when both texts are empty, and true
        /// otherwise.
        /// </summary>
        public static async Task<bool> AddTextToImage(string ImagePath, string sText, string sText2, int iFontSize, IXDETIX.XamarinForms.Helpers.PCLImages.Color color)
        {
            if (sText == "" && sText2 == "")
                return false;

            // Yellow is the starting value, so an enum value without a case here falls back to
            // yellow.
            Android.Graphics.Color oColor = Android.Graphics.Color.Yellow;
            switch (color)
            {
                case IXDETIX.XamarinForms.Helpers.PCLImages.Color.Yellow:
                    oColor = Android.Graphics.Color.Yellow;
                    break;
                case IXDETIX.XamarinForms.Helpers.PCLImages.Color.Black:
                    oColor = Android.Graphics.Color.Black;
                    break;
            }

            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InMutable = true;
            // A full-size decode keeps the text's scale relative to the original pixels. InMutable
            // is required because a Canvas can only draw onto a mutable bitmap.
            options.InSampleSize = 1;
            using (Bitmap bitmap = BitmapFactory.DecodeFile(ImagePath, options))
            {

                Canvas canvas = new Canvas(bitmap);
                canvas.Save();
                Paint paint = new Paint(PaintFlags.AntiAlias);
                paint.SetStyle(Paint.Style.FillAndStroke);
                paint.Color = oColor;
                // The font size is scaled by 0.4, so an iFontSize of 50 gives 20-pixel text.
                paint.TextSize = iFontSize * 0.4f;
                Rect rectText = new Rect();
                paint.GetTextBounds(sText, 0, sText.Length, rectText);

                int x = 0;
                // DrawText's y is the text baseline, so a y equal to the bitmap height puts the
                // baseline on the bottom edge and descenders fall outside the image.
                int y = bitmap.Height;
                canvas.DrawText(sText, x, y, paint);

                PCLFileSystem.DeleteFileFromPath(ImagePath);
                using (var stream = File.Create(ImagePath))
                {
                    // PNG is lossless, and the quality value of 100 has no effect for it.
                    bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                    stream.Flush();
                }
                // Recycle frees the native pixel memory at once rather than waiting for the
                // garbage collector.
                bitmap.Recycle();// free resource
                bitmap.Dispose();// free resource
            }
            return true;
        }

    }


}
