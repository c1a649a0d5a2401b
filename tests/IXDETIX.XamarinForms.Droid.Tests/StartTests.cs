/*
 * Checks the Android launch sequence through Host, which records what the app shows as ordered
 * lines. Each test calls Host.Reset, optionally queues permission denials, then runs
 * Launcher.Program.Start and reads Host.Shown. Most assertions compare positions in that log, so
 * they test the order of permission results and the app load, not only that they happened.
 */
using System.Linq;
using Android;
using Xunit;
using Shared = IXDETIX.XamarinForms.Helpers;

namespace IXDETIX.XamarinForms.Droid.Tests
{
    public class StartTests
    {
        [Fact]
        public void LauncherLoadsTheAppAfterTheStorageGrantWithEveryHolderBound()
        {
            Host.Reset();
            Launcher.Program.Start();

            var shown = Host.Shown.ToList();
            // IndexOf gives -1 for a missing line, so one check covers both presence and order.
            int granted = shown.IndexOf("Permission granted: android.permission.WRITE_EXTERNAL_STORAGE");
            int loaded = shown.IndexOf("Application loaded: IXDETIX.XamarinForms.App");
            // The failure message is the whole log, which shows where the order went wrong.
            Assert.True(granted >= 0 && loaded > granted, string.Join("\n", shown));
            Assert.Contains("Activity finished: IXDETIX.XamarinForms.Droid.SplashScreen", shown);
            Assert.Contains("Permission requested: android.permission.CAMERA (code 0)", shown);
            Assert.Contains("Permission granted: android.permission.ACCESS_COARSE_LOCATION", shown);
            Assert.Equal("Android", App.CurrentPlatform);
            foreach (var holder in new[] { typeof(Shared.PCLFileSystem), typeof(Shared.PCLImages), typeof(Shared.PCLCrypto), typeof(Shared.PCLSharing),
                typeof(Shared.PCLPDFOpener), typeof(Shared.PCLDevice), typeof(Shared.PCLPhone), typeof(Shared.PCLUpload), typeof(Shared.PCLGeocoding) })
            {
                // Every public delegate-typed field of each helper holder must be set once startup
                // completes. GetValue(null) reads these fields as statics.
                foreach (var field in holder.GetFields().Where(f => typeof(System.Delegate).IsAssignableFrom(f.FieldType)))
                {
                    Assert.True(field.GetValue(null) != null, holder.Name + "." + field.Name + " is not bound");
                }
            }
            Assert.NotNull(App.NotificationsObject.RegisterDevice);
        }

        [Fact]
        public void DeniedStorageIsAskedAgainAndLoadsOnTheGrant()
        {
            Host.Reset();
            // Only the first storage request is refused, so the launcher has to ask a second time.
            Host.DenyNext("android.permission.WRITE_EXTERNAL_STORAGE", 1);
            Launcher.Program.Start();

            var shown = Host.Shown.ToList();
            int denied = shown.IndexOf("Permission denied: android.permission.WRITE_EXTERNAL_STORAGE");
            // The search starts after the denial, so only a request made after it counts. This one
            // carries code 1, where the camera request in the first test carries code 0.
            int askedAgain = shown.FindIndex(denied + 1, l => l == "Permission requested: android.permission.WRITE_EXTERNAL_STORAGE (code 1)");
            int granted = shown.IndexOf("Permission granted: android.permission.WRITE_EXTERNAL_STORAGE");
            int loaded = shown.IndexOf("Application loaded: IXDETIX.XamarinForms.App");
            Assert.True(denied >= 0 && askedAgain > denied && granted > askedAgain && loaded > granted, string.Join("\n", shown));
            // The retry must not load the application a second time.
            Assert.Single(shown, l => l.StartsWith("Application loaded"));

            // After "don't ask again" the app stops asking instead of asking on and on.
            Host.Reset();
            Host.DenyForever("android.permission.WRITE_EXTERNAL_STORAGE");
            // If Start kept asking forever, Wait would return false after 10 seconds and the test
            // would fail instead of hanging.
            Assert.True(System.Threading.Tasks.Task.Run(() => Launcher.Program.Start()).Wait(10000), "still asking");
            Assert.Single(Host.Shown, l => l.StartsWith("Permission requested: android.permission.WRITE_EXTERNAL_STORAGE"));
            Assert.DoesNotContain(Host.Shown, l => l.StartsWith("Application loaded"));
            // A plain reset and start follows the permanent denial, the same sequence the first
            // test uses.
            Host.Reset();
            Launcher.Program.Start();
        }
    }
}
