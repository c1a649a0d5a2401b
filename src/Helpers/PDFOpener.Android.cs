using System.IO;
using Android.Content;
using Android.Net;
using Android.Webkit;
using IXDETIX.XamarinForms.Helpers;
using Xamarin.Forms;
using Environment = Android.OS.Environment;
using File = Java.IO.File;

namespace IXDETIX.XamarinForms.Droid.Helpers
{
    public class PCLPDFOpener
    {
        /// <summary>
        /// Opens any file with whatever app handles its MIME type, derived from the extension.
        /// </summary>
        public static void OpenPdf(string filePath)
        {
            // Three slashes plus an absolute path yields four; file URIs given to other apps fail
            // on newer Android versions.
            Uri parsed = Uri.Parse("file:///" + filePath);
            Intent intent = new Intent(Intent.ActionView);

            //file extension
            var extension = Path.GetExtension(filePath).ToLower();

            //file Mime type 
            var mimetype = MimeTypeMap.Singleton.GetMimeTypeFromExtension(Path.GetExtension(filePath).ToLower().Substring(1));

            //open file
            intent.SetDataAndType(parsed, mimetype);

            // NewTask is needed because the start goes through an application context rather than
            // an activity.
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);

            try
            {
                Forms.Context.StartActivity(intent);
            }
            catch (System.Exception ex)
            {
                // Any failure to start, not only a missing handler app, shows this toast.
                Android.Widget.Toast.MakeText(Forms.Context, "No Application Available to View Attachment", Android.Widget.ToastLength.Short).Show();
            }
        }
    }
}
