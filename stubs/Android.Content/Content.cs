// Stand-in for Android.Content: the members of Context the app uses (package and label from the app's
// AndroidManifest.xml, system services, starting activities, binding services in the same process), Intent,
// ComponentName, IServiceConnection, BroadcastReceiver and ActivityNotFoundException; and Android.Content.PM
// (Permission, ConfigChanges, PackageManager, ApplicationInfo, and the manifest itself).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Print;
using Uri = Android.Net.Uri;

namespace Android.Content
{
    public abstract partial class Context
    {
        public const string NotificationService = "notification";
        public const string PrintService = "print";

        static readonly NotificationManager notificationManager = new NotificationManager();
        static readonly PrintManager printManager = new PrintManager();
        static readonly ApplicationInfo applicationInfo = new ApplicationInfo();
        static readonly PackageManager packageManager = new PackageManager();
        /// <summary>The binder of each service bound so far: a service is created once and stays running.</summary>
        internal static readonly Dictionary<Type, IBinder> services = new Dictionary<Type, IBinder>();

        public string PackageName => AppManifest.Package;
        public ApplicationInfo ApplicationInfo => applicationInfo;
        public PackageManager PackageManager => packageManager;
        public Context ApplicationContext => Application.Context;
        public Resources Resources => Resources.System;

        public Java.Lang.Object GetSystemService(string name) =>
            name == NotificationService ? notificationManager : name == PrintService ? (Java.Lang.Object)printManager : null;

        // Other apps: an implicit intent finds one when its action is view, dial, send or sendto and it names a MIME
        // type, or a data URI whose scheme an app opens (http, https, tel, geo, mailto); a file with no type does not.
        static readonly string[] actions = { Intent.ActionView, Intent.ActionDial, Intent.ActionSend, Intent.ActionSendto };
        static readonly string[] schemes = { "http", "https", "tel", "geo", "mailto" };

        /// <summary>
        /// An explicit intent starts the app's activity once the current callback returns (the main queue), as on
        /// a phone; an implicit one is handed to another app or throws ActivityNotFoundException.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            if (intent.Component != null)
            {
                Host.Post(() => Activity.Launch(intent));
                return;
            }
            if (intent.Data?.Scheme == "file" && AppManifest.TargetSdk >= 24)
                throw new Android.OS.FileUriExposedException(intent.Data + " exposed beyond app through Intent.getData()");
            if (!actions.Contains(intent.Action) || intent.Type == null && !schemes.Contains(intent.Data?.Scheme))
                throw new ActivityNotFoundException("No Activity found to handle " + intent);
            Host.StartedIntents.Add(intent);
            Host.Show("Intent: " + intent.Describe());
        }

        /// <summary>Creates the service named by the intent (once), binds it and connects at once.</summary>
        public bool BindService(Intent service, IServiceConnection conn, Bind flags)
        {
            var type = service.Component.Class;
            if (!services.TryGetValue(type, out var binder))
            {
                var s = (Service)Activator.CreateInstance(type);
                s.OnCreate();
                services[type] = binder = s.OnBind(service);
            }
            conn.OnServiceConnected(service.Component, binder);
            return true;
        }
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    [Flags]
    public enum Bind { AutoCreate = 1 }

    [Flags]
    public enum ActivityFlags { GrantReadUriPermission = 0x1, ClearWhenTaskReset = 0x80000, NewTask = 0x10000000 }

    public class ComponentName : Java.Lang.Object
    {
        internal readonly Type Class;
        public ComponentName(Context context, Type type) { Class = type; }
        public string PackageName => AppManifest.Package;
        public string ClassName => Class.FullName;
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }

        public string Action { get; set; }
        public Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }
        /// <summary>The extras, null when none were put.</summary>
        public Bundle Extras { get; private set; }

        public Intent SetDataAndType(Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetType(string type) { Data = null; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent PutExtra(string name, string value) { (Extras ?? (Extras = new Bundle())).PutString(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { (Extras ?? (Extras = new Bundle())).PutStringArray(name, value); return this; }

        /// <summary>Action, data, type, component and extras (key=value), those present, one space apart.</summary>
        internal string Describe() => string.Join(" ", new[] { Action, Data?.ToString(), Type, Component?.ClassName }
            .Concat(Extras?.KeySet().Select(k => k + "=" + Extras.Get(k)) ?? Enumerable.Empty<string>()).Where(p => p != null));

        public override string ToString() => "Intent { " + Describe() + " }";
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public class PackageManager : Java.Lang.Object { }

    public class ApplicationInfo : Java.Lang.Object
    {
        /// <summary>The application's label from the manifest, else its package name.</summary>
        public string LoadLabel(PackageManager pm) => AppManifest.Label ?? AppManifest.Package;
    }

    /// <summary>The app's AndroidManifest.xml, read from beside the program.</summary>
    internal static class AppManifest
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static XElement root;
        static XElement Root => root ?? (root = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root);

        public static string Package => (string)Root.Attribute("package");
        public static int TargetSdk => (int?)Root.Element("uses-sdk")?.Attribute(android + "targetSdkVersion") ?? 1;
        /// <summary>The android:resource of the meta-data the provider with this authority names, null when there is none.</summary>
        public static string ProviderResource(string authority, string metaData) => (string)Root.Descendants("provider")
            .Where(p => (string)p.Attribute(android + "authorities") == authority).Elements("meta-data")
            .FirstOrDefault(m => (string)m.Attribute(android + "name") == metaData)?.Attribute(android + "resource");
        public static string Label => (string)Root.Element("application")?.Attribute(android + "label");
        /// <summary>The android:name of every element of this kind (uses-permission, receiver, service).</summary>
        public static IEnumerable<string> Names(string element) => Root.Descendants(element).Select(e => (string)e.Attribute(android + "name"));
        /// <summary>Whether a receiver or service element names this class (fully, or as ".ClassName").</summary>
        public static bool Declares(string element, Type type) => type != null && Names(element).Any(n => n == type.FullName || n.EndsWith("." + type.Name));
    }
}
