/*
 * Runs uploads in a separate process and reports back to the app over Android Messenger IPC. A
 * client binds to HttpService, whose OnBind hands out the binder of a Messenger wrapping
 * HttpServiceRequestHandler. Each incoming message carries a data folder and selects either a
 * single-file upload (What 1) or an upload of every staged file (What 2), run synchronously
 * through Synchronization.Instance. While a message is handled, the handler listens to the
 * synchronization status, alert and progress events and relays them as What 2 notifications to the
 * message's ReplyTo, then drops those subscriptions in finally.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using IXDETIX.XamarinForms.Droid.Helpers;
using System;
using Android.Net;
using IXDETIX.XamarinForms.Classes;

namespace IXDETIX.XamarinForms.Droid.BackgroundSync
{
    /// <summary>
    /// Process gives the service its own process, so static state such as the folder set through
    /// PCLFileSystem is not shared with the app and has to arrive in every message; Exported =
    /// false keeps other apps from binding.
    /// </summary>
    [Service(Name = "com.digital_workorder.IXDETIXHttpService", Process = "com.digital_workorder.IXDETIXHttpService", IsolatedProcess = false, Exported = false)]
    public class HttpService : IntentService
    {
        public const int NOTIFICATION_ID = 52273;
        Messenger messenger;
        String TAG = "IXDETIXHttpService";


        public HttpService() : base("HttpService")
        { }

        public override IBinder OnBind(Intent intent)
        {
            Android.Util.Log.Debug(TAG, "OnBind");
            // OnCreate runs before OnBind, so messenger is already set here, and every bound
            // client gets the same Messenger and handler.
            return messenger.Binder;
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // The Handler attaches to the looper of the thread running OnCreate, the service
            // process's main thread, so requests and their blocking uploads are handled there one
            // after another.
            messenger = new Messenger(new HttpServiceRequestHandler());
            Log.Info(TAG, string.Format("TimestampService is running in process id {0}.", global::Android.OS.Process.MyPid()));
            MainActivity.RegisterMethodsEx();
        }

        protected override void OnHandleIntent(Intent intent)
        {
            Log.Info(TAG, "Handle Intent");
        }

    }

    public class HttpServiceRequestHandler : Handler
    {
        Messenger clientMessenger = null;
        string TAG = "IXDETIXHttpService.HttpServiceRequestHandler";
        public override void HandleMessage(Message msg)
        {
            Android.Util.Log.Debug(TAG, "here");

            int messageType = msg.What;
            string Datafolder = "";
            // Replaced on every message, so status and progress go to the sender of the request
            // being handled; a message without ReplyTo leaves it null, and SendToClient then sends
            // nothing.
            clientMessenger = msg.ReplyTo;

            try
            {
                Android.Util.Log.Debug(TAG, "here1");
                Datafolder = msg.Data.Get("DataFolder").ToString();
                Android.Util.Log.Debug(TAG, "here2");


                PCLFileSystem.SetDataFolder(Datafolder);
                Log.Debug(TAG, Datafolder);

                // Subscribing per message and unsubscribing in finally keeps handlers from piling
                // up across requests; alerts go through the same method as status text.
                Synchronization.Instance.Event_SendStatus_Triggered += Instance_Event_SendStatus_Triggered;
                Synchronization.Instance.Event_SendAlert_Triggered += Instance_Event_SendStatus_Triggered;
                Synchronization.Instance.Event_ChunkUploadProgress_Triggered += Instance_Event_ChunkUploadProgress_Triggered;

                switch (messageType)
                {
                    case 1:
                        string description = msg.Data.Get("Description").ToString();

                        // Single-file sequence: "Upload", the upload itself, a toast, "Done", then
                        // What 1, which makes the client download new data; if ChunkUpload throws,
                        // the catch sends "Failed" and no download is requested.
                        SendToClient(2, "Upload", description);
                        Android.Util.Log.Debug(TAG, msg.Data.Get("FilePath").ToString());
                        Android.Util.Log.Debug(TAG, msg.Data.Get("APIUrl").ToString());

                        Synchronization.Instance.ChunkUpload(msg.Data.Get("FilePath").ToString(), msg.Data.Get("APIUrl").ToString(), msg.Data.Get("SecurityToken").ToString(), true);
                        IXDETIX.XamarinForms.Droid.Helpers.PCLDevice.ShowToast("Upload " + description + " is Complete");
                        SendToClient(2, "Done", description);
                        SendToClient(1, "Download", description);
                        break;

                    case 2:

                        Android.Util.Log.Debug(TAG, msg.Data.Get("APIUrl").ToString());
                        // Every file waiting in the upload staging folder is sent in turn.
                        foreach (string file in PCLFileSystem.GetFiles(PCLFileSystem.GetUploadStagingFolder()))
                        {
                            Synchronization.Instance.ChunkUpload(file, msg.Data.Get("APIUrl").ToString(), msg.Data.Get("SecurityToken").ToString(), true);
                        }
                        break;

                    default:
                        Log.Warn(TAG, string.Format("Unknown messageType, ignoring the value {0}.", messageType));
                        base.HandleMessage(msg);
                        break;
                }
            }
            catch (Exception tmpEx)
            {
                Log.Debug(TAG, "1.5:" + tmpEx.Message);
                // The client is told, so its upload status does not stay at "Upload".
                SendToClient(2, "Failed", tmpEx.Message);
            }
            finally
            {
                Log.Debug(TAG, "here done");
                Synchronization.Instance.Event_SendStatus_Triggered -= Instance_Event_SendStatus_Triggered;
                Synchronization.Instance.Event_SendAlert_Triggered -= Instance_Event_SendStatus_Triggered;
                Synchronization.Instance.Event_ChunkUploadProgress_Triggered -= Instance_Event_ChunkUploadProgress_Triggered;

            }



        }

        private void SendToClient(int What, string Title, string MessageText)
        {
            if (clientMessenger != null)
            {
                try
                {
                    Android.Util.Log.Debug(TAG, "Sending to Client");
                    // What 2 carries the Title and MessageText the client shows as a notification,
                    // and What 1 triggers the client's download; a failed send is only logged, so
                    // it never aborts the upload.
                    Message msg = Message.Obtain(null, What);
                    var bundle = new Bundle();
                    bundle.PutString("Title", Title);
                    bundle.PutString("MessageText", MessageText);

                    msg.Data = bundle;
                    clientMessenger.Send(msg);
                }
                catch (Exception ex)
                {
                    Android.Util.Log.Debug(TAG, "There was a problem sending the message. " + ex.Message);
                }
            }
        }

        private void Instance_Event_ChunkUploadProgress_Triggered(string description, string filename, int current, int total)
        {
            Android.Util.Log.Debug(TAG, description + " " + current.ToString() + " of " + total.ToString());
            // With current 1 and total 3, 1/3*100 rounded to two places is 33.33, giving "Upload
            // (33.33%)"; a total of 0 makes the decimal division throw DivideByZeroException.
            decimal percentage = Math.Round(Convert.ToDecimal(current) / Convert.ToDecimal(total) * 100, 2);
            SendToClient(2, "Upload (" + percentage.ToString() + "%)", description);
        }

        private void Instance_Event_SendStatus_Triggered(string statustext)
        {
            Android.Util.Log.Debug(TAG, statustext);
            SendToClient(2, "Upload", statustext);
        }



    }
}
