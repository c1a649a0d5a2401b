// Stand-in for Android.Graphics.Drawables (Drawable, BitmapDrawable, ColorDrawable, ShapeDrawable) and
// Android.Graphics.Drawables.Shapes (Shape, RectShape): things that draw themselves into their bounds on a Canvas.
using Android.Graphics.Drawables.Shapes;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; set; } = new Rect();
        public void SetBounds(int left, int top, int right, int bottom) { Bounds = new Rect(left, top, right, bottom); }
        /// <summary>-1 when the drawable has no size of its own.</summary>
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public abstract void Draw(Canvas canvas);
    }

    public class BitmapDrawable : Drawable
    {
        readonly Android.Content.Res.Resources res;
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) { this.res = res; Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public Paint Paint { get; } = new Paint(PaintFlags.FilterBitmap | PaintFlags.Dither);
        // Sized for the screen's density, as Android does.
        public override int IntrinsicWidth => Bitmap.GetScaledWidth(res.DisplayMetrics);
        public override int IntrinsicHeight => Bitmap.GetScaledHeight(res.DisplayMetrics);
        public override void Draw(Canvas canvas) { canvas.DrawBitmap(Bitmap, null, Bounds, Paint); }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
        public override void Draw(Canvas canvas)
        {
            var paint = new Paint { Color = Color };
            canvas.DrawRect(Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom, paint);
        }
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable(Shape s) { Shape = s; }
        public Shape Shape { get; set; }
        /// <summary>Black and filled until changed, as on Android.</summary>
        public Paint Paint { get; } = new Paint();
        public override void Draw(Canvas canvas)
        {
            canvas.Save();
            canvas.Translate(Bounds.Left, Bounds.Top);
            Shape.Resize(Bounds.Width(), Bounds.Height());
            Shape.Draw(canvas, Paint);
            canvas.Restore();
        }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object
    {
        public float Width { get; private set; }
        public float Height { get; private set; }
        public void Resize(float width, float height) { Width = width; Height = height; }
        public abstract void Draw(Canvas canvas, Paint paint);
    }

    public class RectShape : Shape
    {
        public override void Draw(Canvas canvas, Paint paint) { canvas.DrawRect(0, 0, Width, Height, paint); }
    }
}
