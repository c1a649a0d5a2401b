using System;
using Android.Content;
using Android.Net;
using Android.Webkit;
using Java.Net;

namespace IXDETIX.XamarinForms.Droid.Helpers
{
    public class PCLSharing
    {
        /// <summary>
        /// Ignores mimetype and always asks for a PDF viewer, despite the method name.
        /// </summary>
        public static void ShareFile(string file, string mimetype)
        {
            Android.Net.Uri path = Android.Net.Uri.Parse(@"file:///" + file);

            Intent intentScrubberPDF = new Intent(Intent.ActionView);
            intentScrubberPDF.SetDataAndType(path, "application/pdf");
            intentScrubberPDF.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);

            try
            {
                MainActivity.Instance.StartActivity(intentScrubberPDF);
            }
            catch
            {
                Android.Widget.Toast.MakeText(Xamarin.Forms.Forms.Context, "No Application Available to View PDF", Android.Widget.ToastLength.Short).Show();
            }

        }

        /// <summary>
        /// Does nothing; calling it sends no email.
        /// </summary>
        public static void EmailFile(string subject, string body, string recipients)
        {
        }
    }
}
