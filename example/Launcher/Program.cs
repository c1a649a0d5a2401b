// The start: does the Android launcher's part on the stand-in device. It finds the activity marked
// MainLauncher = true, starts it through Instrumentation, lets the main queue run until the device is
// idle (permission prompts are answered there), and prints what the device showed.
using System;
using System.Linq;
using Android.App;
using Android.Content;

namespace Launcher
{
    public static class Program
    {
        /// <summary>
        /// Starts the app's launcher activity and runs until the device is idle; returns the activity.
        /// </summary>
        public static Activity Start()
        {
            Type launcher = typeof(IXDETIX.XamarinForms.Droid.MainActivity).Assembly.GetTypes()
                .First(t => t.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().Any(a => a.MainLauncher));
            Activity activity = new Instrumentation().StartActivitySync(new Intent(Application.Context, launcher));
            Android.Host.RunUntilIdle();
            return activity;
        }

        public static int Main()
        {
            Start();
            return 0;
        }
    }
}
