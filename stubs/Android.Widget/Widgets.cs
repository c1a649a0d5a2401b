// Stand-in for Android.Widget's image views, layouts and list: ImageView, ImageButton, LinearLayout,
// RelativeLayout, ListView, BaseAdapter and Orientation. A ListView's rows are the adapter's GetView
// views, made in a layout pass (as when the list is shown) and read with GetChildAt.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public Drawable Drawable { get; private set; }
        public int MaxWidth { get; private set; } = int.MaxValue;
        public int MaxHeight { get; private set; } = int.MaxValue;
        public void SetMaxWidth(int maxWidth) { MaxWidth = maxWidth; }
        public void SetMaxHeight(int maxHeight) { MaxHeight = maxHeight; }

        public void SetImageDrawable(Drawable drawable) { Drawable = drawable; }
        public void SetImageResource(int resId) { Drawable = Resources.GetDrawable(resId); }

        /// <summary>
        /// The view keeps its own copy of the pixels: callers dispose their Bitmap right after, which on
        /// Android frees only the managed peer while the view still holds the image.
        /// </summary>
        public void SetImageBitmap(Bitmap bm)
        {
            if (bm == null) { Drawable = null; return; }
            var copy = Bitmap.CreateBitmap(bm.Width, bm.Height, Bitmap.Config.Argb8888);
            using (var c = new Canvas(copy)) c.DrawBitmap(bm, 0, 0, null);
            copy.Density = bm.Density;
            Drawable = new BitmapDrawable(Resources, copy);
        }

        internal override int Content(bool height) =>
            Math.Min(Math.Max(0, Drawable == null ? 0 : height ? Drawable.IntrinsicHeight : Drawable.IntrinsicWidth), height ? MaxHeight : MaxWidth);

        /// <summary>Scales the image to fit inside the padding, centred and keeping its shape (FIT_CENTER).</summary>
        protected override void OnDraw(Canvas canvas)
        {
            if (Drawable == null) return;
            int w = Width - PaddingLeft - PaddingRight, h = Height - PaddingTop - PaddingBottom;
            int iw = Drawable.IntrinsicWidth, ih = Drawable.IntrinsicHeight;
            if (iw > 0 && ih > 0)
            {
                float s = Math.Min((float)w / iw, (float)h / ih);
                iw = (int)(iw * s); ih = (int)(ih * s);
            }
            else { iw = w; ih = h; }
            int x = PaddingLeft + (w - iw) / 2, y = PaddingTop + (h - ih) / 2;
            Drawable.SetBounds(x, y, x + iw, y + ih);
            Drawable.Draw(canvas);
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }
    }

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; set; }
        public void SetVerticalGravity(GravityFlags verticalGravity) { Gravity = Gravity & ~GravityFlags.VerticalGravityMask | verticalGravity & GravityFlags.VerticalGravityMask; }
        public void SetHorizontalGravity(GravityFlags horizontalGravity)
        {
            const GravityFlags mask = GravityFlags.HorizontalGravityMask | GravityFlags.RelativeLayoutDirection;
            Gravity = Gravity & ~mask | horizontalGravity & mask;
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            new LayoutParams(Orientation == Orientation.Vertical ? LayoutParams.MatchParent : LayoutParams.WrapContent, LayoutParams.WrapContent);

        internal override int Content(bool height)
        {
            int s = 0;
            foreach (var c in Shown) s = height == (Orientation == Orientation.Vertical) ? s + Extent(c, height) : Math.Max(s, Extent(c, height));
            return s;
        }

        // Gravity bits along one axis: 1 centres, 5 pulls to the end (right or bottom), else the start.
        static int Align(int bits, int space) => (bits & 7) == 1 ? space / 2 : (bits & 7) == 5 ? space : 0;

        /// <summary>Stacks the children along the orientation, each taking the room the earlier ones left, and places the stack by gravity.</summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            bool v = Orientation == Orientation.Vertical;
            int w = r - l - PaddingLeft - PaddingRight, h = b - t - PaddingTop - PaddingBottom, used = 0, g = (int)Gravity;
            var kids = new System.Collections.Generic.List<(View c, int w, int h)>();
            foreach (var c in Shown)
            {
                var m = Margins(c);
                int cw = Size(c.LayoutParameters.Width, (v ? w : w - used) - m.LeftMargin - m.RightMargin, c.Wrap(false));
                int ch = Size(c.LayoutParameters.Height, (v ? h - used : h) - m.TopMargin - m.BottomMargin, c.Wrap(true));
                used += v ? ch + m.TopMargin + m.BottomMargin : cw + m.LeftMargin + m.RightMargin;
                kids.Add((c, cw, ch));
            }
            int pos = v ? PaddingTop + Align(g >> 4, h - used) : PaddingLeft + Align(g, w - used);
            foreach (var (c, cw, ch) in kids)
            {
                var m = Margins(c);
                int x = v ? PaddingLeft + m.LeftMargin + Align(g, w - cw - m.LeftMargin - m.RightMargin) : pos + m.LeftMargin;
                int y = v ? pos + m.TopMargin : PaddingTop + m.TopMargin + Align(g >> 4, h - ch - m.TopMargin - m.BottomMargin);
                c.Layout(x, y, x + cw, y + ch);
                pos += v ? ch + m.TopMargin + m.BottomMargin : cw + m.LeftMargin + m.RightMargin;
            }
        }
    }

    /// <summary>Children sit at their margins from the top left (no rules), as ViewGroup's layout places them.</summary>
    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;
        public virtual bool IsEmpty => Count == 0;
    }

    public class ListView : ViewGroup
    {
        BaseAdapter adapter;
        bool dataChanged;
        IViewParent filledFor;

        public ListView(Context context) : base(context) { }

        public BaseAdapter Adapter { get => adapter; set { adapter = value; dataChanged = true; } }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);

        /// <summary>
        /// Rows are made anew through the adapter's GetView after a new adapter or when the list is laid out
        /// under a new parent (Android marks the data changed when a list is attached); then rows are added
        /// while they fit, stacked top to bottom across the full width.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            if (dataChanged || Parent != filledFor) RemoveAllViews();
            dataChanged = false;
            filledFor = Parent;
            int y = PaddingTop;
            for (int i = 0; i < ChildCount || adapter != null && i < adapter.Count && y < b - t - PaddingBottom; i++)
            {
                if (i == ChildCount) AddView(adapter.GetView(i, null, this));
                var row = GetChildAt(i);
                int h = Size(row.LayoutParameters.Height, b - t - y, row.Wrap(true));
                row.Layout(PaddingLeft, y, r - l - PaddingRight, y + h);
                y += h;
            }
        }
    }
}
