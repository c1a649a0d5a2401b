/*
 * Lets the user draw freehand strokes over an image loaded from a file, and writes the result back
 * as JPEG. Load copies BackgroundImage to a ".tmp" working copy, decodes it, scales it to fit the
 * screen, and wraps it in a mutable bitmap and canvas. Touch events build a Path that is painted
 * into that bitmap on finger-up. OnDraw shows the bitmap plus any stroke in progress. Save(false)
 * keeps a draft in the working copy, and Save(true) replaces the original. BackgroundImage must be
 * set before the first layout, because the first size change triggers Load.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Util;

namespace IXDETIX.XamarinForms.Droid.Helpers
{
    public class DrawView : View
    {
        /// <summary>
        /// Holds the stroke in progress from finger-down until finger-up, when it is painted into
        /// CanvasBitmap and reset.
        /// </summary>
        Path DrawPath;
        Paint DrawPaint;
        Paint CanvasPaint;
        Canvas DrawCanvas;
        /// <summary>
        /// Holds the background plus every committed stroke. It stays null until Load runs with a
        /// non-zero size, and it is the bitmap that Save compresses.
        /// </summary>
        Bitmap CanvasBitmap;
        public Color CurrentLineColor { get; set; }
        /// <summary>
        /// Only SetStrokeColor reads this, when it builds DrawPaint, so a new width shows only
        /// after the next SetStrokeColor call.
        /// </summary>
        public float PenWidth { get; set; }
        public string BackgroundImage { 
            get
            {
                return _BackgroundImage; 
            } 
            set
            {
                _BackgroundImage = value;
                // The working-copy path comes from the image path, so "a.jpg" gives "a.jpg.tmp".
                BackgroundImageTmp = value + ".tmp";
            } 
        }
        private string BackgroundImageTmp = "";

        

        /// <summary>
        /// Set by OnSizeChanged. Both stay 0 until the first layout, and Load does nothing while
        /// either is 0.
        /// </summary>
        int _w;
        int _h;
        private string _BackgroundImage = "";
        private bool _CanDraw = true;

        public DrawView(Context context) : base(context)
        {
            Start();
        }

        public bool CanDraw
        {
            get
            {
                return _CanDraw;
            }
            set
            {
                _CanDraw = value;
            }
        }



        /// <summary>
        /// PenWidth must be set before SetStrokeColor, since the new paint copies the width when it
        /// is created.
        /// </summary>
        void Start()
        {
            CurrentLineColor = Android.Graphics.Color.Red;
            PenWidth = 8;

            DrawPath = new Path();
            SetStrokeColor(CurrentLineColor);


            CanvasPaint = new Paint {
                Dither = true,
            };
        }

        /// <summary>
        /// Builds a new round-capped, anti-aliased stroke paint. Strokes already committed to the
        /// bitmap keep the color they were drawn with.
        /// </summary>
        public void SetStrokeColor(Color color)
        {
            CurrentLineColor = color;
            DrawPaint = new Paint
            {
                Color = CurrentLineColor,
                AntiAlias = true,
                StrokeWidth= PenWidth,
            };
            DrawPaint.SetStyle(Paint.Style.Stroke);
            DrawPaint.StrokeJoin = Paint.Join.Round;
            DrawPaint.StrokeCap = Paint.Cap.Round;
        }


        public void Save()
        {
            Save(true);
        }

        /// <summary>
        /// With false, the bitmap goes to the working copy only, as a draft. With true, it
        /// overwrites BackgroundImage and the working copy is deleted. Both write JPEG at quality
        /// 30.
        /// </summary>
        public void Save(bool Commit)
        {
            if (Commit == true)
            {
                using (var stream = new System.IO.FileStream(BackgroundImage, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    CanvasBitmap.Compress(Bitmap.CompressFormat.Jpeg, 30, stream);
                    stream.Close();
                    stream.Dispose();
                }
                PCLFileSystem.DeleteFile(BackgroundImageTmp);
            }
            else
            {
                using (var stream = new System.IO.FileStream(BackgroundImageTmp, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    CanvasBitmap.Compress(Bitmap.CompressFormat.Jpeg, 30, stream);
                    stream.Close();
                    stream.Dispose();
                }
            }
  
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            _w = w;
            _h = h;
            // Every resize reloads with reload true, so strokes not yet saved with Save(true) are
            // dropped.
            Load();
        }

        public void Load()
        {
            Load(true);
        }

        /// <summary>
        /// With reload true, any working copy is deleted and BackgroundImage is copied over it,
        /// discarding drafts. With false, an existing working copy is reused, such as one written
        /// by Save(false).
        /// </summary>
        public void Load(bool reload)
        {
            if (_w == 0 || _h == 0)
            {
                return;
            }
            DisplayMetrics metrics = this.Resources.DisplayMetrics;
            if (reload)
            {
                if (PCLFileSystem.FileExists(BackgroundImageTmp))
                {
                    PCLFileSystem.DeleteFile(BackgroundImageTmp);
                }
                PCLFileSystem.CopyFile(BackgroundImage, BackgroundImageTmp);
            }
            if (PCLFileSystem.FileExists(BackgroundImageTmp))
            {
                // The decoded bitmap is mutable and not subsampled, so the full-resolution image
                // is decoded before scaling.
                var options = new BitmapFactory.Options() { InMutable = true, InSampleSize = 1 };
                using (var sourceBitmap = BitmapFactory.DecodeFile(BackgroundImageTmp, options))
                {
                    if (sourceBitmap != null)
                    {
                        float maxheight = metrics.HeightPixels * 0.85f;
                        float maxwidth = metrics.WidthPixels;

                        float imageheight = sourceBitmap.GetScaledHeight(metrics);
                        float imagewidth = sourceBitmap.GetScaledWidth(metrics);

                        // This reduces to maxheight/imageheight, and the smaller of the two ratios
                        // wins. Example: a 1080x1920 screen gives limits 1080 wide and 1632 high.
                        // A 2000x1000 image gives heightscale 1.632 and widthscale 0.54, so it
                        // becomes 1080x540. Images smaller than both limits are scaled up.
                        float heightscale = 1 - ((imageheight - maxheight) / imageheight);
                        float widthscale = 1 - ((imagewidth - maxwidth) / imagewidth);
                        if (heightscale < widthscale)
                        {
                            imageheight *= heightscale;
                            imagewidth *= heightscale;
                        }
                        else
                        {
                            imageheight *= widthscale;
                            imagewidth *= widthscale;
                        }
                        // The sizes are floored, so the bitmap never exceeds the limits by a
                        // rounding pixel.
                        this.CanvasBitmap = Bitmap.CreateScaledBitmap(sourceBitmap, Convert.ToInt32(Math.Floor(imagewidth)), Convert.ToInt32(Math.Floor(imageheight)), false);
                        sourceBitmap.Dispose();
                    }
                    else
                    {
                        // A working copy that cannot be decoded yields a blank bitmap the size of
                        // the view.
                        this.CanvasBitmap = Bitmap.CreateBitmap(_w, _h, Bitmap.Config.Argb8888);
                    }
                }
                this.DrawCanvas = new Canvas(this.CanvasBitmap);
                ReLoad();
            }
            else
            {
                // With no working copy, because BackgroundImage did not exist for CopyFile, the
                // canvas is a screen-sized bitmap painted white over the view's area.
                this.CanvasBitmap = Bitmap.CreateBitmap(metrics.WidthPixels, metrics.HeightPixels, Bitmap.Config.Argb8888);
                DrawCanvas = new Canvas(CanvasBitmap);
                Paint background;
                background = new Paint();
                background.Color = Color.White;
                background.SetStyle(Paint.Style.Fill);
                DrawCanvas.DrawRect(0, 0, _w, _h, background);
                ReLoad();

            }
        }

        /// <summary>
        /// Draws the bitmap onto the canvas that wraps it and adds the pending path. Invalidate
        /// then makes OnDraw repaint the view.
        /// </summary>
        public void ReLoad()
        {
            DrawCanvas.DrawBitmap(CanvasBitmap, 0, 0, CanvasPaint);
            DrawCanvas.DrawPath(DrawPath, DrawPaint);
            this.Invalidate();
        }

        protected override void OnDraw(Canvas canvas)
        {
            // When drawing is disabled, nothing is painted at all, not even the background image.
            if (_CanDraw == false)
            {
                return;
            }
            base.OnDraw(canvas);
            // The color is reapplied each frame from CurrentLineColor, but the width is not.
            this.DrawPaint.Color = CurrentLineColor;
            canvas.DrawBitmap(CanvasBitmap, 0, 0, CanvasPaint);

            canvas.DrawPath(DrawPath, DrawPaint);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (_CanDraw == false)
            {
                // Returning false leaves the touch unconsumed, so other views can handle it.
                return false;
            }
            float x = e.GetX();
            float y = e.GetY();
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    DrawPath.MoveTo(x, y);
                    break;
                case MotionEventActions.Move:
                    DrawPath.LineTo(x, y);
                    break;
                case MotionEventActions.Up:
                    // Commits the stroke into CanvasBitmap so it survives the path reset and is
                    // included by Save.
                    DrawCanvas.DrawPath(DrawPath, DrawPaint);
                    DrawPath.Reset();
                    break;
                default:
                    // Other actions are not consumed and cause no redraw.
                    return false;
            }
            this.Invalidate();
            return true;
        }

        /// <summary>
        /// Because "new" hides View.Dispose, only a call made through a DrawView reference reaches
        /// this method. It releases the drawing objects and then the base view.
        /// </summary>
        public new void Dispose()
        {
            DrawPath.Dispose();
            DrawPaint.Dispose();
            CanvasPaint.Dispose();
            DrawCanvas.Dispose();
            CanvasBitmap.Dispose();
            base.Dispose();
        }
    }
}
