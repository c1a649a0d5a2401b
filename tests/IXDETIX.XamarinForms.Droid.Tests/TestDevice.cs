using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The program keeps static state (MainActivity.Instance, the cached data folder): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXDETIX.XamarinForms.Droid.Tests
{
    /// <summary>
    /// The stand-in device the tests share: external storage in a temp folder, and the app started
    /// the way the launcher starts it.
    /// </summary>
    static class TestDevice
    {
        public static readonly string Storage = Path.Combine(Path.GetTempPath(), "ixdetix-tests-" + Environment.ProcessId);

        [ModuleInitializer]
        internal static void Init()
        {
            Directory.CreateDirectory(Storage);
            Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", Storage);
        }

        /// <summary>Starts the app through the launcher unless it runs, then clears what the device showed.</summary>
        public static MainActivity Start()
        {
            if (MainActivity.Instance == null)
            {
                Launcher.Program.Start();
            }
            Android.Host.Reset();
            return MainActivity.Instance;
        }
    }
}
