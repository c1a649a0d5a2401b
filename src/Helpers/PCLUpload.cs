/*
 * Client side of the background upload service, plus push notification handling. UploadFile and
 * UploadAll bind to HttpService through a single static HttpServiceConnection, fill a bundle with
 * data folder, URL and security token, and send What 1 or What 2 through the Messenger that the
 * connection obtained. Only UploadFile attaches a reply Messenger, whose HttpServiceClientHandler
 * turns What 2 replies into device notifications and What 1 into a data download. The push classes
 * take GCM broadcasts, copy recognised extras into a NotificationPackage, and pass it, or the
 * registration id, to App.NotificationsObject callbacks when those are set.
 */
using System;
using Android.Content;
using IXDETIX.XamarinForms.Droid.BackgroundSync;
using Android.OS;
using Android.Util;
using ICSharpCode.SharpZipLib.Zip;
using PushSharp.Client;
using Android.App;
using Android.Content.PM;
using IXDETIX.XamarinForms.Classes;

namespace IXDETIX.XamarinForms.Droid.Helpers
{
    public class PCLUpload
    {
        /// <summary>
        /// Shared by all calls and never cleared here, so later calls reuse the first binding.
        /// </summary>
        private static IServiceConnection serviceConnection;

        public static void BindToService()
        {
            // The service is bound once; its connection carries every later upload message.
            if (serviceConnection == null)
            {
                serviceConnection = new HttpServiceConnection(MainActivity.Instance);
                // BindService returns before the connection exists; OnServiceConnected sets the
                // Messenger later, and AutoCreate starts the service if it is not running.
                MainActivity.Context.BindService(new Intent(MainActivity.Context, typeof(HttpService)), serviceConnection, Bind.AutoCreate);
            }
        }

        public class HttpServiceConnection : Java.Lang.Object, IServiceConnection
        {
            private MainActivity mainActivity;
            private Messenger messenger;
            static readonly string TAG = typeof(HttpServiceConnection).FullName;

            public HttpServiceConnection(MainActivity activity)
            {
                IsConnected = false;
                mainActivity = activity;
            }

            public bool IsConnected { get; private set; }
            public Messenger Messenger { get; private set; }
            public void OnServiceConnected(ComponentName name, IBinder service)
            {
                Log.Debug(TAG, "OnServiceConnected " + name.ClassName);
                // The Messenger wraps the service's binder and is what UploadFile and UploadAll
                // send through; it stays null until this callback runs.
                IsConnected = (service != null);

                Messenger = new Messenger(service);
            }

            public void OnServiceDisconnected(ComponentName name)
            {
                Log.Debug(TAG, "OnServiceDisconnected " + name.ClassName);
                // While Messenger is null, sends are skipped; the binding stays registered, so a
                // later OnServiceConnected sets it again.
                IsConnected = false;
                Messenger = null;
            }
        }


        /// <summary>
        /// Runs in the app process on the looper of the thread that created it; it reads Title and
        /// MessageText, the keys that SendToClient in the service writes.
        /// </summary>
        public class HttpServiceClientHandler : Handler
        {
            public override void HandleMessage(Message msg)
            {
                string TempTag = "IXDETIXHttpService" + ".HttpServiceClientHandler";

                Android.Util.Log.Debug(TempTag, "here");

                int messageType = msg.What;

                try
                {
                    Android.Util.Log.Debug(TempTag, "here1");

                    switch (messageType)
                    {
                        case 1:
                            // What 1 arrives only after the service has reported "Done" for a
                            // single-file upload.
                            Synchronization.Instance.DownloadNewData(false, false);
                            break;
                        case 2:
                            string title = msg.Data.Get("Title").ToString();
                            string message = msg.Data.Get("MessageText").ToString();
                            MainActivity.Instance.ShowDeviceNotification(title, message);
                            break;

                        default:
                            Log.Warn(TempTag, string.Format("Unknown messageType, ignoring the value {0}.", messageType));
                            base.HandleMessage(msg);
                            break;
                    }
                }
                catch (Exception tmpEx)
                {
                    // A missing key or a failing notification is only logged, and that reply is
                    // dropped.
                    Log.Debug(TempTag, "1.5:" + tmpEx.Message);
                }
                finally
                {
                    Log.Debug(TempTag, "here done");
                }
            }

        }
        public static string UploadFile(string filePath, string description, string url)
        {
            BindToService();

            // Done on the UI thread because a parameterless Handler needs the current thread's
            // Looper; RunOnUiThread may post the work, so the method can return before anything is
            // sent.
            MainActivity.Instance.RunOnUiThread(() =>
            {
                Messenger messenger = new Messenger(new HttpServiceClientHandler());

                var msg = Message.Obtain(null, 1);
                var bundle = new Bundle();
                bundle.PutString("FilePath", filePath);
                bundle.PutString("DataFolder", PCLFileSystem.GetDataFolder());
                bundle.PutString("Description", description);
                // A URL containing /Upload.aspx is sent with /Interface30.aspx in its place; any
                // other URL passes unchanged.
                bundle.PutString("APIUrl", url.Replace("/Upload.aspx", "/Interface30.aspx"));
                bundle.PutString("SecurityToken", App.CurrentUser.SecurityToken);
                msg.Data = bundle;
                // ReplyTo is where the service sends its "Upload", progress and "Done"
                // notifications, then What 1 to download new data; without it, the service runs
                // the upload but reports nothing back and nothing is downloaded.
                msg.ReplyTo = messenger;
                try
                {
                    // Nothing is sent while the connection has no Messenger, as right after the
                    // first BindToService; no error is raised and the message is not kept.
                    if (serviceConnection != null && ((HttpServiceConnection)serviceConnection).Messenger != null)
                        ((HttpServiceConnection)serviceConnection).Messenger.Send(msg);
                }
                catch (RemoteException ex)
                {
                    Log.Error(typeof(HttpServiceConnection).FullName, ex, "There was a error trying to send the message.");
                }
            });


            // The empty string is returned in all cases; results arrive only as notifications
            // through the reply Messenger.
            return "";
        }

        public static string UploadAll(string url)
        {
            BindToService();
            // What 2 makes the service upload every file in its upload staging folder; with no
            // ReplyTo set, no progress or result comes back and no download follows.
            var msg = Message.Obtain(null, 2);
            var bundle = new Bundle();
            bundle.PutString("APIUrl", url);
            bundle.PutString("SecurityToken", App.CurrentUser.SecurityToken);
            // Needed because the service runs in its own process and sets its data folder from
            // each message.
            bundle.PutString("DataFolder", PCLFileSystem.GetDataFolder());

            msg.Data = bundle;
            try
            {
                if (serviceConnection != null && ((HttpServiceConnection)serviceConnection).Messenger != null)
                    ((HttpServiceConnection)serviceConnection).Messenger.Send(msg);
            }
            catch (RemoteException ex)
            {
                Log.Error(typeof(HttpServiceConnection).FullName, ex, "There was a error trying to send the message.");
            }

            return "";

        }

        public static string DownloadFile(string url)
        {
            return "";
        }



    }

    /// <summary>
    /// Only senders holding the C2DM SEND permission can deliver to this receiver; the three
    /// filters cover incoming messages, registration results and retries.
    /// </summary>
    [BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND")]
    [IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new[] { "com.google.android.gcm.intent.RETRY" }, Categories = new[] { "@PACKAGE_NAME@" })]
    public class PushHandlerBroadcastReceiver : PushHandlerBroadcastReceiverBase<PushHandlerService>
    {
        public const string TAG = "PushSharp-GCM";
        public static string[] SENDER_IDS = new string[] { "YOUR_GCM_SENDER_ID" };
    }


    [Service]
    public class PushHandlerService : PushHandlerServiceBase
    {

        /// <summary>
        /// Gives the base service the sender ids declared on the receiver.
        /// </summary>
        public PushHandlerService() : base(PushHandlerBroadcastReceiver.SENDER_IDS) { }
        protected override void OnRegistered(Context context, string registrationId)
        {
            Android.Util.Log.Verbose(PushHandlerBroadcastReceiver.TAG, "GCM Registered: " + registrationId);

            //send device registered event to library
            if (App.NotificationsObject != null && App.NotificationsObject.DeviceRegistered != null)
                App.NotificationsObject.DeviceRegistered(registrationId);
        }
        protected override void OnUnRegistered(Context context, string registrationId)
        {
            Android.Util.Log.Verbose(PushHandlerBroadcastReceiver.TAG, "GCM Unregistered: " + registrationId);
        }
        protected override void OnMessage(Context context, Intent intent)
        {
            try
            {
                Android.Util.Log.Info(PushHandlerBroadcastReceiver.TAG, "GCM Message Received!");

                var package = new NotificationPackage();

                // With no intent or no extras, an empty package is still passed to
                // NotificationReceived.
                if (intent != null && intent.Extras != null)
                {
                    foreach (var key in intent.Extras.KeySet())
                    {
                        // Keys are lowercased before matching, so "Alert" and "alert" both fill
                        // Alert; unlisted keys are ignored.
                        switch (key.ToLower())
                        {
                            case ("alert"):
                                package.Alert = intent.Extras.Get(key).ToString();
                                break;

                            case ("badge"):
                                package.Badge = intent.Extras.Get(key).ToString();
                                break;

                            case ("o"):
                                package.OrganizationID = intent.Extras.Get(key).ToString();
                                break;

                            case ("t"):
                                package.Task = intent.Extras.Get(key).ToString();
                                break;

                            case ("i"):
                                package.WorkID = intent.Extras.Get(key).ToString();
                                break;

                            case ("u"):
                                package.UserID = intent.Extras.Get(key).ToString();
                                break;
                        }
                    }
                }

                //send notifcation to library
                if (App.NotificationsObject != null && App.NotificationsObject.NotificationReceived != null)
                    App.NotificationsObject.NotificationReceived(package);

            }
            catch (Exception ex)
            {
                // Any failure, such as a null extra value making ToString throw, is logged, and
                // the package is not delivered.
                Android.Util.Log.Error(PushHandlerBroadcastReceiver.TAG, "GCM Message not handled: " + ex.Message);
            }
        }

        protected override bool OnRecoverableError(Context context, string errorId)
        {
            Android.Util.Log.Warn(PushHandlerBroadcastReceiver.TAG, "Recoverable Error: " + errorId);
            // Returns the base class's answer unchanged; this override only adds a warning log.
            return base.OnRecoverableError(context, errorId);
        }
        protected override void OnError(Context context, string errorId)
        {
            // Errors are only logged; no callback on App.NotificationsObject is told.
            Android.Util.Log.Error(PushHandlerBroadcastReceiver.TAG, "GCM Error: " + errorId);
        }
    }
}
