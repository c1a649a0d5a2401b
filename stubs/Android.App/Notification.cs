// Stand-in for Android.App notifications: Notification (with Builder and InboxStyle), NotificationManager
// (shows each notification as a line and keeps the current ones in Host.Notifications by id) and PendingIntent
// (keeps the intent a notification opens).
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Android.App
{
    public class Notification : Java.Lang.Object
    {
        public Notification(int icon, string tickerText) { Icon = icon; TickerText = tickerText; }
        Notification() { }

        public int Icon { get; set; }
        public string TickerText { get; set; }
        public NotificationFlags Flags { get; set; }
        public int Number { get; set; }
        public PendingIntent ContentIntent { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public List<string> Lines { get; set; } = new List<string>();
        public string Summary { get; set; }

        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            Title = contentTitle;
            Text = contentText;
            ContentIntent = contentIntent;
        }

        /// <summary>Title, text, lines, summary and number, those present, " | " apart.</summary>
        internal string Describe() => string.Join(" | ", new[] { Title, Text }.Concat(Lines)
            .Concat(new[] { Summary, Number > 0 ? "#" + Number : null }).Where(s => !string.IsNullOrEmpty(s)));

        public abstract class Style : Java.Lang.Object { }

        public class InboxStyle : Style
        {
            internal readonly List<string> lines = new List<string>();
            internal string summary;
            public InboxStyle AddLine(string cs) { lines.Add(cs); return this; }
            public InboxStyle SetSummaryText(string cs) { summary = cs; return this; }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            Style style;
            public Builder(Context context) { }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetSmallIcon(int icon) { n.Icon = icon; return this; }
            public Builder SetTicker(string tickerText) { n.TickerText = tickerText; return this; }
            public Builder SetNumber(int number) { n.Number = number; return this; }
            public Builder SetStyle(Style style) { this.style = style; return this; }

            public Notification Build()
            {
                if (style is InboxStyle inbox)
                {
                    n.Lines = inbox.lines.ToList();
                    n.Summary = inbox.summary;
                }
                return n;
            }
        }
    }

    [System.Flags]
    public enum NotificationFlags { AutoCancel = 16 }

    public class NotificationManager : Java.Lang.Object
    {
        /// <summary>Shows the notification, replacing any with the same id.</summary>
        public void Notify(int id, Notification notification)
        {
            Host.Notifications[id] = notification;
            Host.Show("Notification " + id + ": " + notification.Describe());
        }

        public void Cancel(int id)
        {
            if (Host.Notifications.Remove(id)) Host.Show("Notification " + id + " cancelled");
        }
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent) { Intent = intent; }
        /// <summary>The intent started when the pending intent is sent (e.g. the notification is tapped).</summary>
        public Intent Intent { get; }

        /// <summary>
        /// This stub ignores requestCode and flags and returns a new PendingIntent on each call; on
        /// Android an equal intent with the same request code gives the same PendingIntent, and
        /// UpdateCurrent replaces its extras.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
    }

    [System.Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x8000000 }
}
