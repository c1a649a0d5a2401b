/*
 * Android activity that plugs device-specific code into the shared Forms helper classes and starts
 * the Forms app once storage permission is settled. OnCreate stores the static Instance and
 * Context, then assigns delegates on helper classes such as PCLFileSystem, PCLPhone and
 * App.NotificationsObject to methods here or in the Droid helpers, and only then initialises
 * Forms. Without the storage write permission it asks for it with request code 1, and
 * OnRequestPermissionsResult loads the App once it is granted; with it, the App loads at once and
 * the remaining permissions are requested with code 0. The notification methods reach the UI
 * thread through the static Instance, and PrintFile renders HTML in an off-screen WebView whose
 * client prints it when loading ends.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Net;
using PushSharp.Client;
using IXDETIX.XamarinForms.Helpers;
using IXDETIX.XamarinForms.Droid.Helpers;
using Android.Support.V4.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Print;

namespace IXDETIX.XamarinForms.Droid
{
    /// <summary>
    /// Because orientation and screen-size changes are declared as handled, rotating the device
    /// does not recreate the activity, so OnCreate, the delegate wiring and the permission requests
    /// do not run again on rotation.
    /// </summary>
    [Activity(Label = "Skender", MainLauncher = false, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MainActivity : FormsApplicationActivity, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        /// <summary>
        /// Set on every OnCreate, so it points at the newest activity; the notification, badge and
        /// print methods call RunOnUiThread through it and depend on OnCreate having run.
        /// </summary>
        public static MainActivity Instance;
        /// <summary>
        /// Holds the application context, which outlives any single activity; PrintFile builds its
        /// WebView from it.
        /// </summary>
        public static Context Context;
        public static bool RequireEncryptAtRest = true;

        /// <summary>
        /// Stays null until an App is loaded; the permission callback checks it so only one App is
        /// created per activity.
        /// </summary>
        private App formsApp = null;
        /// <summary>
        /// Being static, it survives activity recreation within the same process, which is what
        /// lets the check in OnCreate see an earlier creation.
        /// </summary>
        static bool handlersAdded;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The base call has to come first, since the Forms activity sets itself up there
            // before Init and LoadApplication.
            base.OnCreate(savedInstanceState);

            // Set before RegisterMethods because some delegates bind instance methods such as
            // LaunchMap, and they must point at this live activity.
            Instance = this;
            Context = ApplicationContext;

            // Registering before Forms.Init and before any App is built means helper calls made
            // while the App is constructed already find an implementation.
            RegisterMethods();
            // Runs before this method creates an App, so it wires the notification delegates only
            // if App.NotificationsObject is already set at that moment.
            RegisterNotifications();

            // Must come before new App() and LoadApplication, which need Forms to be initialised.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            // Without storage write access nothing is loaded here; the request with code 1 passes
            // control to OnRequestPermissionsResult, which loads the App when the user grants it.
            if (ContextCompat.CheckSelfPermission(this, "android.permission.WRITE_EXTERNAL_STORAGE") != Permission.Granted)
            {
                ActivityCompat.RequestPermissions(this, new String[] { "android.permission.WRITE_EXTERNAL_STORAGE" }, 1);
            }
            else
            {
                formsApp = new App();
                LoadApplication(formsApp);
                // The bool result is ignored; the call only starts the request for location and
                // camera, which the user answers later.
                AskForPermissions();
            }

            // Both handlers below go on static events, so only the first creation adds them; a
            // recreated activity would otherwise add another of each.
            if (handlersAdded)
                return;
            handlersAdded = true;

            // Copies a non-blank StyleId to the native ContentDescription, so a Forms view with
            // StyleId "SaveButton" can be found by that text through accessibility tools; views
            // with a blank StyleId keep their own description.
            Xamarin.Forms.Forms.ViewInitialized += (sender, e) =>
                {
                    if (!String.IsNullOrWhiteSpace(e.View.StyleId))
                    {
                        e.NativeView.ContentDescription = e.View.StyleId;
                    }
                };

            // Only logs the crash through App.LogCrash; an UnhandledException handler cannot stop
            // the process from ending.
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                var exception = (Exception)e.ExceptionObject;
                App.LogCrash(exception);
            };
        }

        /// <summary>
        /// Returns true without changing the menu, so the menu is shown as it was built.
        /// </summary>
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        /// <summary>
        /// Runs on every OnCreate, so the delegates bound to instance methods (map and phone) are
        /// rebound to the newest activity each time.
        /// </summary>
        public void RegisterMethods()
        {
            // Platform specific methods
            App.CurrentPlatform = "Android";
            // Combines the release name and API level, e.g. Release "8.1.0" and Sdk "27" give
            // "8.1.0 (27)".
            App.CurrentOS = Android.OS.Build.VERSION.Release + " (" + Android.OS.Build.VERSION.Sdk + ")";

            // GMaps
            IXDETIX.XamarinForms.Helpers.PCLGeocoding.LaunchMap = LaunchMap;
            IXDETIX.XamarinForms.Helpers.PCLGeocoding.GetAddress = IXDETIX.XamarinForms.Droid.Helpers.PCLGeocoding.GetAddress;

            // Phone
            IXDETIX.XamarinForms.Helpers.PCLPhone.LaunchPhone = LaunchPhone;

            IXDETIX.XamarinForms.Helpers.PCLUpload.BindServices = IXDETIX.XamarinForms.Droid.Helpers.PCLUpload.BindToService;

            // The remaining delegates point only at static Droid helpers, so this part is static
            // and needs no activity instance.
            RegisterMethodsEx();
        }

        /// <summary>
        /// Each line copies a static Droid helper method into the delegate of the same name on the
        /// shared helper class, and shared code calls through that delegate; a delegate left out
        /// here is never set by this method.
        /// </summary>
        public static void RegisterMethodsEx()
        {
            // FileSystem
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.GetDataFolder = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.GetDataFolder;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.GetUploadStagingFolder = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.GetUploadStagingFolder;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.GetAttachmentFolder = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.GetAttachmentFolder;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.EncodeTo64 = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.EncodeTo64;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.DecodeFrom64 = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.DecodeFrom64;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.FileToBase64String = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.FileToBase64String;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.SaveBase64StringToFile = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.SaveBase64StringToFile;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.SaveByteArrayToFile = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.SaveByteArrayToFile;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.FileToByteArray = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.FileToByteArray;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.FileToStream = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.FileToStream;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.ZipFolder = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.ZipFolder;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.SetDirty = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.SetDirty;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.SetDirtyWithFolder = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.SetDirtyWithFolder;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.SaveFile = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.SaveFile;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.SaveFileSpecifyFolder = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.SaveFileSpecifyFolder;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.CopyFile = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.CopyFile;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.ReadFile = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.ReadFile;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.FileExists = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.FileExists;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.FolderExists = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.FolderExists;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.CreateFolder = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.CreateFolder;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.FindFiles = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.FindFiles;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.FindFilesSpecifyFolder = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.FindFilesSpecifyFolder;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.FindFilesSortByDate = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.FindFilesSortByDate;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.FindFolders = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.FindFolders;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.DeleteFile = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.DeleteFile;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.DeleteFolder = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.DeleteFolder;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.DeleteFileFromPath = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.DeleteFileFromPath;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.GetCheckSum = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.GetCheckSum;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.GetFileLength = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.GetFileLength;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.GetFile = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.GetFile;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.GetFiles = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.GetFiles;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.GetFileCreationDate = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.GetFileCreationDate;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.DumpAndUploadAllData = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.DumpAndUploadAllData;
            IXDETIX.XamarinForms.Helpers.PCLFileSystem.DumpAndUploadDeleted = IXDETIX.XamarinForms.Droid.Helpers.PCLFileSystem.DumpAndUploadDeleted;

            // Images
            IXDETIX.XamarinForms.Helpers.PCLImages.RotateImage = IXDETIX.XamarinForms.Droid.Helpers.PCLImages.RotateImage;
            IXDETIX.XamarinForms.Helpers.PCLImages.ResizeImage = IXDETIX.XamarinForms.Droid.Helpers.PCLImages.ResizeImage;
            IXDETIX.XamarinForms.Helpers.PCLImages.AddTextToImage = IXDETIX.XamarinForms.Droid.Helpers.PCLImages.AddTextToImage;

            // CryptoServices.
            IXDETIX.XamarinForms.Helpers.PCLCrypto.ComputeSHA1Hash = IXDETIX.XamarinForms.Droid.Helpers.PCLCrypto.ComputeSHA1Hash;
            IXDETIX.XamarinForms.Helpers.PCLCrypto.GetASCIIBytes = IXDETIX.XamarinForms.Droid.Helpers.PCLCrypto.GetASCIIBytes;
            IXDETIX.XamarinForms.Helpers.PCLCrypto.GetHash = IXDETIX.XamarinForms.Droid.Helpers.PCLCrypto.GetHash;

            // Sharing
            IXDETIX.XamarinForms.Helpers.PCLSharing.ShareFile = IXDETIX.XamarinForms.Droid.Helpers.PCLSharing.ShareFile;
            IXDETIX.XamarinForms.Helpers.PCLSharing.EmailFile = IXDETIX.XamarinForms.Droid.Helpers.PCLSharing.EmailFile;

            // PDFs
            IXDETIX.XamarinForms.Helpers.PCLPDFOpener.OpenPdf = IXDETIX.XamarinForms.Droid.Helpers.PCLPDFOpener.OpenPdf;

            // Device
            IXDETIX.XamarinForms.Helpers.PCLDevice.ShowToast = IXDETIX.XamarinForms.Droid.Helpers.PCLDevice.ShowToast;

            // Upload
            IXDETIX.XamarinForms.Helpers.PCLUpload.UploadFile = IXDETIX.XamarinForms.Droid.Helpers.PCLUpload.UploadFile;
            IXDETIX.XamarinForms.Helpers.PCLUpload.UploadAll = IXDETIX.XamarinForms.Droid.Helpers.PCLUpload.UploadAll;
        }

        /// <summary>
        /// Reached both for the code-1 storage request from OnCreate and for the code-0 batch from
        /// AskForPermissions.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, String[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Only request code 1, the startup storage request, drives loading; the later requests
            // use code 0 and are ignored here. An interrupted request has no results and counts as
            // cancelled.
            if (requestCode == 1 && grantResults.Length > 0)
            {
                // Only the first result is read because the code-1 request always asks for a
                // single permission.
                if (grantResults[0] == Permission.Granted)
                {
                    // Request granted, chain the remaining permission requests
                    AskForPermissions();

                    // And load the application
                    if (formsApp == null)
                    {
                        // The null check prevents a second App and a second LoadApplication if a
                        // grant arrives for an activity that has already loaded.
                        formsApp = new App();
                        LoadApplication(formsApp);
                    }
                }
                else if (ActivityCompat.ShouldShowRequestPermissionRationale(this, "android.permission.WRITE_EXTERNAL_STORAGE"))
                {
                    // A denial asks again at once, so the app stays unloaded until storage is
                    // granted; after "don't ask again" Android would deny at once, so it stops asking.
                    ActivityCompat.RequestPermissions(this, new String[] { "android.permission.WRITE_EXTERNAL_STORAGE" }, 1);
                }
            }
        }

        /// <summary>
        /// Returns whether storage write is granted at the time of the call; below Android 6.0
        /// permissions are granted at install, so it returns true without asking.
        /// </summary>
        bool AskForPermissions()
        {
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // The missing permissions are requested together, since Android handles one request
                // at a time; code 0 is not acted on by the result callback.
                int PERMISSION_REQUESTS_ID = 0;
                // Collects only the permissions not yet granted; with all granted the list stays
                // empty and no request is made.
                List<String> missing = new List<String>();

                if (ContextCompat.CheckSelfPermission(this, "android.permission.WRITE_EXTERNAL_STORAGE") != Permission.Granted)
                {
                    missing.Add("android.permission.WRITE_EXTERNAL_STORAGE");
                }

                if (ContextCompat.CheckSelfPermission(this, "android.permission.ACCESS_FINE_LOCATION") != Permission.Granted)
                {
                    missing.Add("android.permission.ACCESS_FINE_LOCATION");
                }

                if (ContextCompat.CheckSelfPermission(this, "android.permission.ACCESS_COARSE_LOCATION") != Permission.Granted)
                {
                    missing.Add("android.permission.ACCESS_COARSE_LOCATION");
                }

                if (ContextCompat.CheckSelfPermission(this, "android.permission.CAMERA") != Permission.Granted)
                {
                    missing.Add("android.permission.CAMERA");
                }

                if (missing.Count > 0)
                {
                    ActivityCompat.RequestPermissions(this, missing.ToArray(), PERMISSION_REQUESTS_ID);
                }

                // The request is asynchronous, so this reflects the state before the user answers:
                // a permission just requested still reads as not granted.
                return ContextCompat.CheckSelfPermission(this, "android.permission.WRITE_EXTERNAL_STORAGE") == Permission.Granted;
            }
            else
                return true;
        }


        /// <summary>
        /// For example "12#3" becomes "tel:12%233".
        /// </summary>
        void LaunchPhone(string number)
        {
            // The number is encoded, so a '#' stays in it, and opened in the dialer, which lets the
            // user confirm before calling.
            var PhoneUri = Android.Net.Uri.Parse("tel:" + Android.Net.Uri.Encode(number));
            Intent intent = new Intent(Intent.ActionDial, PhoneUri);
            StartActivity(intent);
        }

        void LaunchMap(string address)
        {
            // The 0,0 coordinates together with the q parameter make the map app search for the
            // address text; "x y" becomes "geo:0,0?q=x%20y".
            var MapUri = Android.Net.Uri.Parse("geo:0,0?q=" + Android.Net.Uri.Encode(address));
            Intent intent = new Intent(Intent.ActionView, MapUri);
            // StartActivity throws ActivityNotFoundException when no installed app handles the
            // intent.
            StartActivity(intent);
        }

        // Push Notifications
        void RegisterNotifications()
        {
            // Any exception from these device and manifest checks is swallowed, so startup goes on
            // and the delegates below are wired whatever the outcome.
            try
            {
                PushClient.CheckDevice(this);
                PushClient.CheckManifest(this);
            }
            catch
            {
            }

            // The push delegates are assigned only when the shared notifications object exists;
            // otherwise nothing here is reachable from shared code.
            if (App.NotificationsObject != null)
            {
                App.NotificationsObject.RegisterDevice = RegisterDevice;
                App.NotificationsObject.UnRegisterDevice = UnRegisterDevice;
                App.NotificationsObject.ShowDeviceNotification = ShowDeviceNotification;
                App.NotificationsObject.SetBadgeNumber = SetBadgeNumber;
                App.NotificationsObject.IncrementBadgeNumber = IncrementBadgeNumber;
            }
        }

        void RegisterDevice()
        {
            // Registration uses the sender ids kept on the broadcast receiver class.
            PushClient.Register(this, PushHandlerBroadcastReceiver.SENDER_IDS);
        }

        void UnRegisterDevice()
        {
            PushClient.UnRegister(this);
        }

        public void ShowDeviceNotification(string title, string message)
        {
            // Posting through the static Instance keeps notification work on the UI thread
            // whatever thread the shared code calls from.
            MainActivity.Instance.RunOnUiThread(() =>
            {
                NotificationManager notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;

                Intent intent = new Intent(this, typeof(IXDETIX.XamarinForms.Droid.MainActivity));
                // Tapping the notification opens MainActivity through the PendingIntent set just
                // below.
                Notification notification = new Notification(Resource.Drawable.ddi2, title);
                // AutoCancel removes the notification once it is tapped.
                notification.Flags = NotificationFlags.AutoCancel;
                notification.SetLatestEventInfo(this, title, message, PendingIntent.GetActivity(this, 0, intent, 0));

                try
                {
                    // Using the fixed NOTIFICATION_ID means each new message replaces the previous
                    // one, and any exception from Notify is swallowed.
                    notificationManager.Notify(BackgroundSync.HttpService.NOTIFICATION_ID, notification);
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Shared by the badge methods: SetBadgeNumber overwrites it, IncrementBadgeNumber adds one
        /// to it.
        /// </summary>
        int badgeCount = 0;

        void IncrementBadgeNumber()
        {
            badgeCount++;
            // The lambda reads badgeCount when it runs, and posting under id 0 replaces any inbox
            // notification SetBadgeNumber showed under the same id.
            MainActivity.Instance.RunOnUiThread(() => { getNotificationManager().Notify(0, createNativeNotification(badgeCount, ApplicationInfo.LoadLabel(PackageManager).ToString())); });
        }

        void SetBadgeNumber(int badgeNumber, string Message, List<string> Details)
        {
            badgeCount = badgeNumber;
            // The try covers only posting the lambda to the UI thread, not its later run.
            try
            {
                MainActivity.Instance.RunOnUiThread(() =>
                {

                    // A count of zero removes the id-0 notification instead of posting one.
                    if (badgeNumber == 0)
                    {
                        ClearBadge();
                    }
                    else
                    {
                        NotificationManager mNotificationManager = getNotificationManager();

                        Intent resultIntent = new Intent(this, typeof(IXDETIX.XamarinForms.Droid.MainActivity));
                        // UpdateCurrent makes an existing PendingIntent for the same intent keep
                        // its identity and take the new extras.
                        PendingIntent resultPendingIntent = PendingIntent.GetActivity(this, 0, resultIntent, PendingIntentFlags.UpdateCurrent);

                        Notification.Builder builder = new Notification.Builder(this)
                        .SetContentIntent(resultPendingIntent)
                        .SetContentTitle(Message)
                        .SetSmallIcon(Resource.Drawable.ddi2);

                        // Create new Inbox Style Notification
                        Notification.InboxStyle inbox = new Notification.InboxStyle();

                        builder.SetContentTitle(Message);
                        builder.SetContentText("Click to view");

                        // At most four detail lines are shown: with six details four are added and
                        // the summary reads "+2 more"; with three, all are shown and no summary is
                        // set.
                        int i = 0;

                        foreach(string message in Details)
                        {
                            if (i >= 4)
                                break;

                            inbox.AddLine(message);
                            i++;
                        }

                        if (Details.Count > i)
                        {
                            inbox.SetSummaryText("+" + (Details.Count - i) + " more");
                        }
                        builder.SetStyle(inbox);

                        Notification notification = builder.Build();

                        // Id 0 is kept apart from the NOTIFICATION_ID used for single messages, so
                        // the two do not replace each other.
                        mNotificationManager.Notify(0, notification);
                    }
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a plain notification whose number field carries the count and whose title and
        /// ticker are the given text.
        /// </summary>
        private Notification createNativeNotification(int badgeNumber, string title)
        {
            Notification.Builder builder = new Notification.Builder(Android.App.Application.Context).SetContentTitle(title).SetTicker(title).SetNumber(badgeNumber).SetSmallIcon(Resource.Drawable.ddi2);
            return builder.Build();
        }

        /// <summary>
        /// Uses the application context, so it does not depend on which activity instance calls it.
        /// </summary>
        private NotificationManager getNotificationManager()
        {
            return Android.App.Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
        }

        /// <summary>
        /// Cancels only id 0, the notification shared by both badge methods; a message posted under
        /// NOTIFICATION_ID stays.
        /// </summary>
        public void ClearBadge()
        {
            MainActivity.Instance.RunOnUiThread(() => { getNotificationManager().Cancel(0); });
        }

        public void PrintFile(string html)
        {
            int sdk = 0;
            // If the SDK string does not parse, sdk stays 0 and the unsupported dialog is shown.
            int.TryParse(Android.OS.Build.VERSION.Sdk, out sdk);
            // API 19 is the first level with PrintManager and WebView.CreatePrintDocumentAdapter,
            // which the print path needs.
            if(sdk >= 19) {

                Instance.RunOnUiThread(() =>
                {
                    // The WebView is never added to a layout; it exists only to render the HTML
                    // for printing.
                    var browser = new Android.Webkit.WebView(Context);
                    // The page loads asynchronously, so PrintClient prints it once it has finished.
                    browser.SetWebViewClient(new PrintClient(this));
                    // With a null base URL, relative links in the HTML have nothing to resolve
                    // against, so the HTML is best kept self-contained.
                    browser.LoadDataWithBaseURL(null, html, "text/html", "UTF-8", null);
                });
            }
            else {
                
                // Unlike the print branch, the dialog is built on the calling thread rather than
                // posted to the UI thread.
                var builder = new Android.App.AlertDialog.Builder(this);
                builder.SetTitle("Not Supported");
                builder.SetMessage("Were Sorry. It appears that your device is using Android " + Android.OS.Build.VERSION.SdkInt.ToString() + ". Printing is only available on Android Devices with KitKat or newer.");
                builder.Show();  
            }

        }

        /// <summary>
        /// Holds the activity so the print service can be fetched once the page has loaded.
        /// </summary>
        class PrintClient : WebViewClient
        {
            readonly Activity activity;

            public PrintClient(Activity activity)
            {
                this.activity = activity;
            }

            public override void OnPageFinished(Android.Webkit.WebView view, string url)
            {
                var printManager = (PrintManager)activity.GetSystemService(Context.PrintService);
                // Null print attributes leave page size and layout to the print dialog, and the
                // job is listed under the fixed name shown.
                printManager.Print("Digital Workorder", view.CreatePrintDocumentAdapter(), null);
                view.Dispose();
            }
        }
    }
}
