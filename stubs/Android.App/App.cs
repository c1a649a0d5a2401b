// Stand-in for Android.App: the Activity members and lifecycle the app uses, Application (the application
// context), Instrumentation (starts an activity as the launcher does), Service and IntentService, and the
// Activity/Service/BroadcastReceiver/IntentFilter attributes Xamarin.Android builds the manifest from.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public partial class Activity
    {
        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual bool OnPrepareOptionsMenu(Android.Views.IMenu menu) => true;

        /// <summary>On the main thread the action runs at once; from a background thread it waits on the main queue.</summary>
        public void RunOnUiThread(Action action) { if (Host.OnMainThread) action(); else Host.Post(action); }

        public void Finish()
        {
            IsFinishing = true;
            Host.Show("Activity finished: " + GetType().FullName);
        }

        /// <summary>Creates the activity the intent names and runs its OnCreate.</summary>
        internal static Activity Launch(Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Component.Class);
            activity.Intent = intent;
            Host.Show("Activity started: " + activity.GetType().FullName);
            activity.OnCreate(null);
            return activity;
        }
    }

    public class Application : ContextWrapper
    {
        static Application application;
        /// <summary>The application context.</summary>
        public static Context Context => application ?? (application = new Application());
    }

    public class Instrumentation : Java.Lang.Object
    {
        /// <summary>Starts the activity the intent names and returns it once its OnCreate has run.</summary>
        public Activity StartActivitySync(Intent intent) => Activity.Launch(intent);
    }

    public abstract class Service : ContextWrapper
    {
        public virtual void OnCreate() { }
        public abstract IBinder OnBind(Intent intent);
    }

    public abstract class IntentService : Service
    {
        protected IntentService(string name) { }
        public override IBinder OnBind(Intent intent) => null;
        protected abstract void OnHandleIntent(Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public string Process { get; set; }
        public bool IsolatedProcess { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
    }
}
