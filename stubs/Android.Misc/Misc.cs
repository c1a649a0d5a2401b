// Stand-in for the smaller Android pieces the app uses: Android.Util.Log (to standard error), Android.Net.Uri,
// Android.Locations (a geocoder that answers from the places given through Host.AddPlace), Android.Print (the
// print service queues the job), Android.Runtime, Android.Support.V4 permissions (answered through the main
// queue) and FileProvider, Android.Widget.Toast, and namespaces the app names only in usings.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Android.Util
{
    public static class Log
    {
        static int Write(string level, string tag, string msg)
        {
            var line = level + "/" + tag + ": " + msg;
            Console.Error.WriteLine(line);
            return line.Length;
        }

        public static int Verbose(string tag, string msg) => Write("V", tag, msg);
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
        public static int Error(string tag, Java.Lang.Throwable tr, string msg) => Write("E", tag, msg + Environment.NewLine + tr);
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        /// <summary>Percent-encodes each UTF-8 byte but letters, digits and -._~ (Android also leaves !'()*).</summary>
        public static string Encode(string s) => s == null ? null : System.Uri.EscapeDataString(s);
        /// <summary>The part before the first ':', null when there is none.</summary>
        public string Scheme => text.IndexOf(':') > 0 ? text.Substring(0, text.IndexOf(':')) : null;
        public override string ToString() => text;
    }
}

namespace Android.Locations
{
    public class Address : Java.Lang.Object
    {
        readonly string[] lines;
        internal Address(double latitude, double longitude, string[] lines) { Latitude = latitude; Longitude = longitude; this.lines = lines; }
        public double Latitude { get; }
        public double Longitude { get; }
        /// <summary>The index of the last address line (inclusive), -1 when there is none.</summary>
        public int MaxAddressLineIndex => lines.Length - 1;
        public string GetAddressLine(int index) => index < lines.Length ? lines[index] : null;
    }

    public class Geocoder : Java.Lang.Object
    {
        public Geocoder(Context context, Java.Util.Locale locale) { }

        /// <summary>The known places within 0.01 degrees of the point, nearest first.</summary>
        public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults) =>
            Host.places.Where(a => Math.Abs(a.Latitude - latitude) <= 0.01 && Math.Abs(a.Longitude - longitude) <= 0.01)
                .OrderBy(a => Math.Abs(a.Latitude - latitude) + Math.Abs(a.Longitude - longitude)).Take(maxResults).ToList();
    }
}

namespace Android.Print
{
    public class PrintAttributes : Java.Lang.Object { }

    public class PrintDocumentAdapter : Java.Lang.Object
    {
        public PrintDocumentAdapter(string html) { Html = html; }
        /// <summary>The page to print.</summary>
        public string Html { get; }
    }

    public class PrintJob : Java.Lang.Object
    {
        internal PrintJob(string name, PrintDocumentAdapter document) { Name = name; Document = document; }
        public string Name { get; }
        public PrintDocumentAdapter Document { get; }
    }

    public class PrintManager : Java.Lang.Object
    {
        /// <summary>Queues the job with the print service (Host.PrintJobs).</summary>
        public PrintJob Print(string printJobName, PrintDocumentAdapter documentAdapter, PrintAttributes attributes)
        {
            var job = new PrintJob(printJobName, documentAdapter);
            Host.PrintJobs.Add(job);
            Host.Show("Print job: " + printJobName);
            return job;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        /// <summary>Resource ids are fixed at build time here, so there is nothing to update.</summary>
        public static void UpdateIdValues() { }
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission) =>
            Host.granted.Contains(permission) ? Permission.Granted : Permission.Denied;
    }

    /// <summary>
    /// Content URIs that let other apps read the app's files: a file under an external-path root of the paths
    /// resource that the manifest's provider for the authority names gets content://authority/name/relative-path.
    /// </summary>
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            string resource = AppManifest.ProviderResource(authority, "android.support.FILE_PROVIDER_PATHS")
                ?? throw new Java.Lang.IllegalArgumentException("Couldn't find meta-data for provider with authority " + authority);
            var paths = System.Xml.Linq.XDocument.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "xml", resource.Replace("@xml/", "") + ".xml"));
            string path = System.IO.Path.GetFullPath(file.Path);
            foreach (var root in paths.Root.Elements("external-path"))
            {
                string dir = System.IO.Path.GetFullPath(System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, (string)root.Attribute("path") ?? ".")).TrimEnd('/') + "/";
                if (path.StartsWith(dir))
                    return Android.Net.Uri.Parse("content://" + authority + "/" + (string)root.Attribute("name") + "/"
                        + string.Join("/", path.Substring(dir.Length).Split('/').Select(Android.Net.Uri.Encode)));
            }
            throw new Java.Lang.IllegalArgumentException("Failed to find configured root that contains " + path);
        }
    }
}

namespace Android.Support.V4.App
{
    public class ActivityCompat : Support.V4.Content.ContextCompat
    {
        public interface IOnRequestPermissionsResultCallback
        {
            void OnRequestPermissionsResult(int requestCode, string[] permissions, [Runtime.GeneratedEnum] Permission[] grantResults);
        }

        /// <summary>
        /// Prompts for each permission declared in the manifest, not yet granted and not denied for good; the answers
        /// come after the current callback returns (the main queue) and go to the activity's OnRequestPermissionsResult.
        /// Undeclared permissions are denied without a prompt. As on Android, one request is handled at a time: a
        /// request made while another waits is answered at once with no permissions and no results.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            if (Host.permissionRequestPending)
            {
                Android.Util.Log.Warn("Activity", "Can request only one set of permissions at a time");
                activity.OnRequestPermissionsResult(requestCode, new string[0], new Permission[0]);
                return;
            }
            Host.permissionRequestPending = true;
            var ask = permissions.Where(p => !Host.granted.Contains(p) && !Host.neverAsk.Contains(p) && AppManifest.Names("uses-permission").Contains(p)).ToList();
            foreach (var p in ask) Host.Show("Permission requested: " + p + " (code " + requestCode + ")");
            Host.Post(() =>
            {
                Host.permissionRequestPending = false;
                var results = permissions.Select(p => Host.granted.Contains(p) || ask.Contains(p) && Host.Answer(p) ? Permission.Granted : Permission.Denied);
                activity.OnRequestPermissionsResult(requestCode, permissions, results.ToArray());
            });
        }

        /// <summary>True after a denial, unless "don't ask again" was ticked.</summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) =>
            Host.denied.Contains(permission) && !Host.neverAsk.Contains(permission);
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public void Show() { Host.Show("Toast: " + text); }
    }
}

// Named only in usings; each namespace needs a type to exist.
namespace Android.Media { class NamespaceMarker { } }
namespace Android.Gestures { class NamespaceMarker { } }
namespace Java.Net { class NamespaceMarker { } }
