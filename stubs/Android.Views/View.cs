// Stand-in for Android.Views: View and ViewGroup (size and layout, drawing, touch dispatch, click, focus,
// visibility, layout parameters), MotionEvent, IViewParent, IMenu and the enums the app names. Views are
// plain in-memory objects: a layout pass runs when Layout is called, a frame is drawn when Draw is called
// on a Canvas, a tap is DispatchTouchEvent with MotionEvent.Obtain, as a phone's input and frames do.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public partial class View
    {
        EventHandler click;
        bool pressed;

        public Resources Resources => Context.Resources;

        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int MinimumWidth { get; private set; }
        public int MinimumHeight { get; private set; }

        public IViewParent Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool IsFocused { get; private set; }
        public string ContentDescription { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public virtual TextAlignment TextAlignment { get; set; }
        public LayerType LayerType { get; private set; }
        public Drawable Background { get; set; }

        /// <summary>Android's setBackgroundColor: the background becomes a ColorDrawable of that colour.</summary>
        public virtual void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); }
        /// <summary>The colour of a ColorDrawable background, else null (a reading aid for tests).</summary>
        public Color? BackgroundColor => (Background as ColorDrawable)?.Color;
        public void SetBackgroundDrawable(Drawable d) { Background = d; }
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void SetMinimumWidth(int minWidth) { MinimumWidth = minWidth; }
        public void SetMinimumHeight(int minHeight) { MinimumHeight = minHeight; }
        public virtual void SetLayerType(LayerType layerType, Paint paint) { LayerType = layerType; }
        /// <summary>Nothing is on a screen to refresh; the next Draw shows the current state.</summary>
        public void Invalidate() { }

        /// <summary>Sets the frame; OnSizeChanged runs when the size changes, then OnLayout, as on Android.</summary>
        public void Layout(int l, int t, int r, int b)
        {
            int oldw = Width, oldh = Height;
            bool changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l; Top = t; Right = r; Bottom = b;
            if (Width != oldw || Height != oldh) OnSizeChanged(Width, Height, oldw, oldh);
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        /// <summary>The size WRAP_CONTENT gives: the content plus padding, at least the minimum.</summary>
        internal int Wrap(bool height) => Math.Max(height ? MinimumHeight : MinimumWidth,
            (height ? PaddingTop + PaddingBottom : PaddingLeft + PaddingRight) + Content(height));
        internal virtual int Content(bool height) => 0;

        /// <summary>Background, then OnDraw, then the children, as Android's View.draw.</summary>
        public virtual void Draw(Canvas canvas)
        {
            if (Background != null)
            {
                Background.SetBounds(0, 0, Width, Height);
                Background.Draw(canvas);
            }
            OnDraw(canvas);
            DispatchDraw(canvas);
        }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void DispatchDraw(Canvas canvas) { }

        public virtual bool DispatchTouchEvent(MotionEvent e) => OnTouchEvent(e);

        /// <summary>
        /// A clickable view takes the gesture; lifting the finger where it went down clicks it, unless that
        /// tap gave it focus (a focusable-in-touch-mode view such as an EditText). A disabled clickable view
        /// takes the gesture and does nothing.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Clickable) return false;
            if (!Enabled) return true;
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down: pressed = true; break;
                case MotionEventActions.Move:
                    if (e.GetX() < 0 || e.GetY() < 0 || e.GetX() >= Width || e.GetY() >= Height) pressed = false;
                    break;
                case MotionEventActions.Cancel: pressed = false; break;
                case MotionEventActions.Up:
                    if (!pressed) break;
                    pressed = false;
                    if (!(FocusableInTouchMode && !IsFocused && RequestFocus())) PerformClick();
                    break;
            }
            return true;
        }

        /// <summary>Adding a handler makes the view clickable, as setOnClickListener does.</summary>
        public event EventHandler Click { add { click += value; Clickable = true; } remove { click -= value; } }

        /// <summary>Runs the click handlers (as on Android, whether enabled or not); true if there were any.</summary>
        public virtual bool PerformClick()
        {
            if (click == null) return false;
            click(this, EventArgs.Empty);
            return true;
        }

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        /// <summary>Takes the focus from whichever view in the same tree holds it.</summary>
        public bool RequestFocus()
        {
            if (!FocusableInTouchMode || !Enabled || Visibility != ViewStates.Visible) return false;
            if (IsFocused) return true;
            View root = this;
            while (root.Parent is View p) root = p;
            root.FindFocus()?.ClearFocus();
            IsFocused = true;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        public void ClearFocus()
        {
            if (!IsFocused) return;
            IsFocused = false;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
        }

        public virtual View FindFocus() => IsFocused ? this : null;

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }
    }

    public partial class ViewGroup : IViewParent
    {
        readonly List<View> children = new List<View>();
        View touchTarget;

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        internal IEnumerable<View> Shown => children.Where(c => c.Visibility != ViewStates.Gone).ToArray();

        public void AddView(View child) { AddView(child, child.LayoutParameters ?? GenerateDefaultLayoutParams()); }

        public void AddView(View child, LayoutParams lp)
        {
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = lp;
            child.Parent = this;
            children.Add(child);
        }

        public void RemoveView(View child)
        {
            if (!children.Remove(child)) return;
            child.ClearFocus();
            child.Parent = null;
            if (touchTarget == child) touchTarget = null;
        }

        public void RemoveAllViews() { foreach (var c in children.ToArray()) RemoveView(c); }

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public override View FindFocus() => base.FindFocus() ?? children.Select(c => c.FindFocus()).FirstOrDefault(f => f != null);

        /// <summary>
        /// Places each child at its margins from the top left, sized by its layout parameters (a stand-in
        /// for the layout a subclass does; RelativeLayout without rules lays out the same way).
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var c in Shown)
            {
                var m = Margins(c);
                int x = PaddingLeft + m.LeftMargin, y = PaddingTop + m.TopMargin;
                c.Layout(x, y, x + Size(c.LayoutParameters.Width, r - l - PaddingRight - m.RightMargin - x, c.Wrap(false)),
                    y + Size(c.LayoutParameters.Height, b - t - PaddingBottom - m.BottomMargin - y, c.Wrap(true)));
            }
        }

        internal override int Content(bool height) => Shown.Select(c => Extent(c, height)).DefaultIfEmpty().Max();

        internal static MarginLayoutParams Margins(View c) => c.LayoutParameters as MarginLayoutParams ?? new MarginLayoutParams(0, 0);

        /// <summary>The room a child takes along one axis, margins included.</summary>
        internal static int Extent(View c, bool height)
        {
            var m = Margins(c);
            int spec = height ? c.LayoutParameters.Height : c.LayoutParameters.Width;
            return (spec >= 0 ? spec : c.Wrap(height)) + (height ? m.TopMargin + m.BottomMargin : m.LeftMargin + m.RightMargin);
        }

        /// <summary>An exact size as given; MATCH_PARENT takes the room; WRAP_CONTENT the content, at most the room.</summary>
        internal static int Size(int spec, int room, int wrap) =>
            spec >= 0 ? spec : spec == LayoutParams.MatchParent ? Math.Max(0, room) : Math.Min(wrap, Math.Max(0, room));

        protected override void DispatchDraw(Canvas canvas)
        {
            long time = Environment.TickCount64;
            foreach (var c in children.ToArray())
                if (c.Visibility == ViewStates.Visible) DrawChild(canvas, c, time);
        }

        /// <summary>Draws the child in its own coordinates.</summary>
        protected virtual bool DrawChild(Canvas canvas, View child, long drawingTime)
        {
            canvas.Save();
            canvas.Translate(child.Left, child.Top);
            child.Draw(canvas);
            canvas.Restore();
            return false;
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        /// <summary>
        /// As Android: a Down goes to the topmost visible child under it that takes it (unless this group
        /// intercepts), and the rest of the gesture follows to that child in its coordinates; intercepting
        /// later sends the child a Cancel and keeps the gesture here. Otherwise OnTouchEvent gets it.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            var action = e.ActionMasked;
            if (action == MotionEventActions.Down) touchTarget = null;
            if (action == MotionEventActions.Down || touchTarget != null)
            {
                if (OnInterceptTouchEvent(e))
                {
                    if (touchTarget != null)
                    {
                        var cancel = ForChild(e, touchTarget);
                        cancel.Action = MotionEventActions.Cancel;
                        touchTarget.DispatchTouchEvent(cancel);
                        touchTarget = null;
                        return true;
                    }
                }
                else if (touchTarget != null)
                {
                    var target = touchTarget;
                    if (action == MotionEventActions.Up || action == MotionEventActions.Cancel) touchTarget = null;
                    return target.DispatchTouchEvent(ForChild(e, target));
                }
                else
                {
                    for (int i = children.Count - 1; i >= 0; i--)
                    {
                        var c = children[i];
                        if (c.Visibility != ViewStates.Visible || e.GetX() < c.Left || e.GetX() >= c.Right || e.GetY() < c.Top || e.GetY() >= c.Bottom) continue;
                        if (c.DispatchTouchEvent(ForChild(e, c))) { touchTarget = c; return true; }
                    }
                }
            }
            return OnTouchEvent(e);
        }

        static MotionEvent ForChild(MotionEvent e, View c)
        {
            var copy = MotionEvent.Obtain(e);
            copy.OffsetLocation(-c.Left, -c.Top);
            return copy;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public int Width, Height;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public int LeftMargin, TopMargin, RightMargin, BottomMargin;
            public MarginLayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public interface IViewParent { }

    public interface IMenu { }

    public sealed class MotionEvent : Java.Lang.Object
    {
        float x, y;

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaState metaState) =>
            new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, x = x, y = y, MetaState = metaState };
        public static MotionEvent Obtain(MotionEvent other) => Obtain(other.DownTime, other.EventTime, other.Action, other.x, other.y, other.MetaState);

        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        public MotionEventActions Action { get; set; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public MetaState MetaState { get; private set; }
        public float GetX() => x;
        public float GetY() => y;
        public void OffsetLocation(float deltaX, float deltaY) { x += deltaX; y += deltaY; }
        public void Recycle() { }
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, Mask = 0xff }

    [Flags]
    public enum MetaState { None = 0, ShiftOn = 1, AltOn = 2 }

    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum LayerType { None = 0, Software = 1, Hardware = 2 }

    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, FillHorizontal = 7, HorizontalGravityMask = 7,
        CenterVertical = 0x10, Top = 0x30, Bottom = 0x50, FillVertical = 0x70, VerticalGravityMask = 0x70,
        Center = 0x11, Fill = 0x77, RelativeLayoutDirection = 0x800000, Start = 0x800003, End = 0x800005
    }
}

namespace Android.Views.InputMethods
{
    // Only named in usings by the app.
    public enum ImeAction { }
}
