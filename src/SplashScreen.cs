/*
 * Launcher activity shown with the splash theme: it immediately starts MainActivity and finishes,
 * and NoHistory keeps it off the back stack.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace IXDETIX.XamarinForms.Droid
{
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashScreen : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.StartActivity(new Intent(this, typeof(MainActivity)));
            Finish();
        }
    }
}
