// Stand-in for what a person and the outside world do to the device, and what it keeps showing: started
// intents, notifications, print jobs, permission answers and the places the geocoder knows.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Print;

namespace Android
{
    public static partial class Host
    {
        /// <summary>Implicit intents handed to other apps.</summary>
        public static readonly List<Intent> StartedIntents = new List<Intent>();
        /// <summary>The notifications showing, by id.</summary>
        public static readonly Dictionary<int, Notification> Notifications = new Dictionary<int, Notification>();
        public static readonly List<PrintJob> PrintJobs = new List<PrintJob>();
        /// <summary>How a person answers a permission prompt: true grants.</summary>
        public static bool AnswerPermissions = true;

        internal static readonly HashSet<string> granted = new HashSet<string>(), denied = new HashSet<string>(), neverAsk = new HashSet<string>();
        internal static bool permissionRequestPending;
        internal static readonly List<Address> places = new List<Address>();
        static readonly Dictionary<string, int> denials = new Dictionary<string, int>();
        static readonly HashSet<string> denyForever = new HashSet<string>();

        /// <summary>The next <paramref name="times"/> prompts for this permission are denied.</summary>
        public static void DenyNext(string permission, int times) { denials[permission] = times; }

        /// <summary>The next prompt for this permission is denied with "don't ask again" ticked: later requests are denied without a prompt.</summary>
        public static void DenyForever(string permission) { denyForever.Add(permission); }

        /// <summary>A place the geocoder knows, with its address lines.</summary>
        public static void AddPlace(double latitude, double longitude, params string[] addressLines)
        {
            places.Add(new Address(latitude, longitude, addressLines));
        }

        /// <summary>A person answers the prompt for this permission; a grant is kept.</summary>
        internal static bool Answer(string permission)
        {
            bool grant = AnswerPermissions;
            if (denials.TryGetValue(permission, out int n) && n > 0)
            {
                denials[permission] = n - 1;
                grant = false;
            }
            if (denyForever.Remove(permission))
            {
                grant = false;
                neverAsk.Add(permission);
            }
            Show("Permission " + (grant ? "granted" : "denied") + ": " + permission);
            if (grant) granted.Add(permission); else denied.Add(permission);
            return grant;
        }

        /// <summary>Clears what the device shows and keeps, granted permissions, places, push registration and the open scanner.</summary>
        public static void Reset()
        {
            lock (Shown) Shown.Clear();
            StartedIntents.Clear();
            Notifications.Clear();
            PrintJobs.Clear();
            AnswerPermissions = true;
            granted.Clear();
            denied.Clear();
            neverAsk.Clear();
            permissionRequestPending = false;
            denials.Clear();
            denyForever.Clear();
            places.Clear();
            PushSharp.Client.PushClient.RegistrationId = null;
            MWBarcodeScanner.Scanner.Open = null;
        }
    }
}
