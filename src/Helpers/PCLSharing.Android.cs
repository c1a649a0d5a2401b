/*
 * Opens files and composes email through Android intents started from the main activity. ShareFile
 * turns the path into a content URI from the app's FileProvider, asks a viewer to open it as a PDF
 * with read access granted, and shows a toast when no app can handle it. EmailFile fills an email
 * intent's fields.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Webkit;
using Java.Net;

namespace IXDETIX.XamarinForms.Droid.Helpers
{
    public class PCLSharing
    {
        public static void ShareFile(string file, string mimetype)
        {
            // The authority must match the package name plus .fileprovider as declared for the
            // provider, and the file must lie in a folder the provider exposes, or GetUriForFile
            // throws.
            Android.Net.Uri path = Android.Support.V4.Content.FileProvider.GetUriForFile(MainActivity.Instance, MainActivity.Instance.PackageName + ".fileprovider", new Java.IO.File(file));

            Intent pdfIntent = new Intent(Intent.ActionView);
            pdfIntent.SetDataAndType(path, "application/pdf");
            pdfIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset | ActivityFlags.GrantReadUriPermission);

            try
            {
                // StartActivity throws when no installed app handles the intent, and the catch
                // turns that into a toast.
                MainActivity.Instance.StartActivity(pdfIntent);
            }
            catch
            {
                Android.Widget.Toast.MakeText(Xamarin.Forms.Forms.Context, "No Application Available to View PDF", Android.Widget.ToastLength.Short).Show();
            }

        }

        /// <summary>
        /// Hands the subject, body and comma-separated recipients to an email app.
        /// </summary>
        public static void EmailFile(string subject, string body, string recipients)
        {
            Intent email = new Intent(Intent.ActionSend);
            email.SetType("message/rfc822");
            // Recipients are split on commas without trimming, so a list written with spaces after
            // the commas keeps a leading space on each later recipient.
            email.PutExtra(Intent.ExtraEmail, recipients.Split(','));
            email.PutExtra(Intent.ExtraSubject, subject);
            email.PutExtra(Intent.ExtraText, body);
            email.SetFlags(ActivityFlags.NewTask);
            MainActivity.Instance.StartActivity(email);
        }
    }
}
