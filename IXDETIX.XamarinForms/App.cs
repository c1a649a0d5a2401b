// The app's shared Xamarin.Forms application: the statics the Android head sets and reads.
using System;
using System.IO;
using IXDETIX.XamarinForms.Helpers;
using Xamarin.Forms;

namespace IXDETIX.XamarinForms
{
    /// <summary>
    /// The signed-in user; empty until the shared code signs someone in.
    /// </summary>
    public class User
    {
        public string EmailAddress { get; set; } = "";
        public string SecurityToken { get; set; } = "";
    }

    public class App : Application
    {
        public const string LogFileName = "ErrorLog.txt";
        static readonly object logLock = new object();

        public static string CurrentPlatform = "";
        public static string CurrentOS = "";
        public static User CurrentUser = new User();
        // Exists before the app is created, since the head binds its handlers first.
        public static PCLNotifications NotificationsObject = new PCLNotifications();

        public App()
        {
            // The data folder and its upload staging and attachment folders exist from the start.
            PCLFileSystem.CreateFolder(PCLFileSystem.GetUploadStagingFolder());
            PCLFileSystem.CreateFolder(PCLFileSystem.GetAttachmentFolder());
            MainPage = new ContentPage();
        }

        public static void LogError(string message) => WriteLog("ERROR", message);

        public static void LogCrash(Exception exception) => WriteLog("CRASH", exception.ToString());

        /// <summary>
        /// Appends one dated line to the log in the data folder; logging never throws.
        /// </summary>
        static void WriteLog(string kind, string text)
        {
            try
            {
                string folder = PCLFileSystem.GetDataFolder();
                Directory.CreateDirectory(folder);
                lock (logLock)
                {
                    File.AppendAllText(Path.Combine(folder, LogFileName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + kind + " " + text + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
