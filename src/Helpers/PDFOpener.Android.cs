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
            // Other apps get a content URI from the app's FileProvider, since file URIs given to
            // them fail from Android 7.
            Uri parsed = Android.Support.V4.Content.FileProvider.GetUriForFile(Forms.Context, Forms.Context.PackageName + ".fileprovider", new File(filePath));
            Intent intent = new Intent(Intent.ActionView);

            //file extension
            var extension = Path.GetExtension(filePath).ToLower();

            //file Mime type 
            var mimetype = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension.TrimStart('.'));

            //open file
            intent.SetDataAndType(parsed, mimetype);

            // NewTask is needed because the start goes through an application context rather than
            // an activity; the viewer is granted reading the content URI.
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset | ActivityFlags.GrantReadUriPermission);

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
