// Stand-in for Android.App.AlertDialog and its Builder, with Android.Content's IDialogInterface,
// DialogClickEventArgs and DialogButtonType. Showing a dialog lays out its panel (title, message, the
// custom view, the buttons) over the screen, says "Dialog: <title>" through Host.Show and lists it in
// Host.Dialogs until it is dismissed; a button (GetButton) runs its handler and dismisses the dialog.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.App
{
    public class AlertDialog : Java.Lang.Object, IDialogInterface
    {
        readonly Dictionary<int, Button> buttons = new Dictionary<int, Button>();

        protected AlertDialog(Context context) { Context = context; }

        public Context Context { get; }
        public bool IsShowing { get; private set; }
        // What the dialog shows, for reading: title, message, the custom view and the laid-out panel.
        public string Title { get; private set; }
        public string Message { get; private set; }
        public View ContentView { get; private set; }
        public RelativeLayout Panel { get; private set; }

        public void SetTitle(string title) { Title = title; }
        public void SetMessage(string message) { Message = message; }
        public void SetView(View view) { ContentView = view; }

        /// <summary>The one-button form, which Android gives the positive button.</summary>
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) { SetButton((int)DialogButtonType.Positive, text, handler); }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var b = new Button(Context) { Text = text };
            b.Click += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(whichButton));
                Dismiss();
            };
            buttons[whichButton] = b;
        }

        public Button GetButton(int whichButton) => buttons.TryGetValue(whichButton, out var b) ? b : null;

        /// <summary>
        /// The panel is built on the first show, as Android's dialog builds its views then: the custom view
        /// becomes its child, so a view already in another parent can't be shown (IllegalState on Android).
        /// </summary>
        public void Show()
        {
            if (IsShowing) return;
            if (Panel == null) Build();
            IsShowing = true;
            Host.Dialogs.Add(this);
            Host.Show("Dialog: " + Title + (Message != null ? " - " + Message : ""));
        }

        void Build()
        {
            var m = Context.Resources.DisplayMetrics;
            int w = m.WidthPixels, h = m.HeightPixels, y = 0, bar = 0, x = w;
            var panel = new RelativeLayout(Context);
            void Add(View v, int left, int top, int width, int height) =>
                panel.AddView(v, new RelativeLayout.LayoutParams(width, height) { LeftMargin = left, TopMargin = top });
            foreach (var s in new[] { Title, Message })
            {
                if (s == null) continue;
                var tv = new TextView(Context) { Text = s };
                Add(tv, 0, y, w, tv.Wrap(true));
                y += tv.Wrap(true);
            }
            foreach (var b in buttons.Values) bar = Math.Max(bar, b.Wrap(true));
            if (ContentView != null) Add(ContentView, 0, y, w, h - bar - y);
            // Buttons sit at the bottom right: negative, neutral, positive from left to right.
            foreach (var which in new[] { -1, -3, -2 })
            {
                if (!buttons.TryGetValue(which, out var b)) continue;
                x -= b.Wrap(false);
                Add(b, x, h - bar, b.Wrap(false), bar);
            }
            panel.Layout(0, 0, w, h);
            Panel = panel;
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Host.Dialogs.Remove(this);
        }

        public void Cancel() { Dismiss(); }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();

            public Builder(Context context) { this.context = context; }

            Builder Step(Action<AlertDialog> step) { steps.Add(step); return this; }
            public Builder SetTitle(string title) => Step(d => d.SetTitle(title));
            public Builder SetMessage(string message) => Step(d => d.SetMessage(message));
            public Builder SetView(View view) => Step(d => d.SetView(view));
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton((int)DialogButtonType.Positive, text, handler));
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton((int)DialogButtonType.Negative, text, handler));

            /// <summary>A new dialog with everything set so far.</summary>
            public AlertDialog Create()
            {
                var d = new AlertDialog(context);
                steps.ForEach(s => s(d));
                return d;
            }

            public AlertDialog Show()
            {
                var d = Create();
                d.Show();
                return d;
            }
        }
    }
}

namespace Android
{
    public static partial class Host
    {
        /// <summary>The dialogs on the screen, the latest last.</summary>
        public static readonly List<App.AlertDialog> Dialogs = new List<App.AlertDialog>();
    }
}
