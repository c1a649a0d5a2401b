// Stand-in for PushSharp.Client (GCM push on Android): the device registers with a generated id and messages
// (Host.DeliverPush) reach the app through its own broadcast receiver and push service, as GCM delivers them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace PushSharp.Client
{
    public static class PushClient
    {
        internal const string Registration = "com.google.android.c2dm.intent.REGISTRATION";
        internal const string Receive = "com.google.android.c2dm.intent.RECEIVE";
        /// <summary>The id the push service gave this device, null while unregistered.</summary>
        internal static string RegistrationId;

        /// <summary>The app's receiver: the class derived from PushHandlerBroadcastReceiverBase&lt;T&gt;.</summary>
        static Type Receiver => AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => a.GetReferencedAssemblies().Any(n => n.Name == typeof(PushClient).Assembly.GetName().Name))
            .SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => !t.IsAbstract && t.BaseType != null && t.BaseType.IsGenericType
                && t.BaseType.GetGenericTypeDefinition() == typeof(PushHandlerBroadcastReceiverBase<>));

        /// <summary>GCM needs API 8 or later.</summary>
        public static void CheckDevice(Context context)
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.Froyo) throw new InvalidOperationException("Device must be at least API Level 8");
        }

        /// <summary>The manifest must declare the app's push receiver and its service.</summary>
        public static void CheckManifest(Context context)
        {
            var receiver = Receiver;
            if (!AppManifest.Declares("receiver", receiver)) throw new InvalidOperationException("No push receiver declared in the manifest");
            if (!AppManifest.Declares("service", receiver.BaseType.GetGenericArguments()[0])) throw new InvalidOperationException("No push service declared in the manifest");
        }

        public static void Register(Context context, params string[] senderIds)
        {
            if (RegistrationId == null) RegistrationId = Guid.NewGuid().ToString("N");
            Deliver(new Intent(Registration).PutExtra("registration_id", RegistrationId));
        }

        public static void UnRegister(Context context)
        {
            var id = RegistrationId;
            RegistrationId = null;
            Deliver(new Intent(Registration).PutExtra("unregistered", id));
        }

        /// <summary>A message arrives from the push service; dropped (false) while the device is not registered.</summary>
        internal static bool DeliverMessage(IDictionary<string, string> extras)
        {
            if (RegistrationId == null) return false;
            var intent = new Intent(Receive);
            foreach (var e in extras) intent.PutExtra(e.Key, e.Value);
            Deliver(intent);
            return true;
        }

        static void Deliver(Intent intent)
        {
            var receiver = Receiver;
            if (receiver != null) ((BroadcastReceiver)Activator.CreateInstance(receiver)).OnReceive(Application.Context, intent);
        }
    }

    public class PushHandlerBroadcastReceiverBase<T> : BroadcastReceiver where T : PushHandlerServiceBase
    {
        /// <summary>Starts the push service with the intent.</summary>
        public override void OnReceive(Context context, Intent intent)
        {
            var service = Activator.CreateInstance<T>();
            service.OnCreate();
            service.Handle(intent);
        }
    }

    public abstract class PushHandlerServiceBase : IntentService
    {
        protected PushHandlerServiceBase(params string[] senderIds) : base("PushHandlerServiceBase") { SenderIds = senderIds; }

        public string[] SenderIds { get; }

        protected abstract void OnRegistered(Context context, string registrationId);
        protected abstract void OnUnRegistered(Context context, string registrationId);
        protected abstract void OnMessage(Context context, Intent intent);
        protected abstract void OnError(Context context, string errorId);
        /// <summary>Whether to retry after a recoverable error.</summary>
        protected virtual bool OnRecoverableError(Context context, string errorId) => true;

        internal void Handle(Intent intent) { OnHandleIntent(intent); }

        protected override void OnHandleIntent(Intent intent)
        {
            var extras = intent.Extras;
            if (intent.Action == PushClient.Receive) OnMessage(this, intent);
            else if (extras.KeySet().Contains("unregistered")) OnUnRegistered(this, extras.GetString("unregistered"));
            else OnRegistered(this, extras.GetString("registration_id"));
        }
    }
}

namespace Android
{
    public static partial class Host
    {
        /// <summary>A push message with these extras arrives; false when the device is not registered.</summary>
        public static bool DeliverPush(IDictionary<string, string> extras) => PushSharp.Client.PushClient.DeliverMessage(extras);
    }
}
