// Platform services as static delegates; the platform head binds each to its own method.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using IXDETIX.XamarinForms.Classes;
using IXDETIX.XamarinForms.Models;
using Xamarin.Forms;

namespace IXDETIX.XamarinForms.Helpers
{
    /// <summary>
    /// Every field is a null delegate until the platform head assigns it, and calling it before
    /// then throws NullReferenceException; App's constructor calls CreateFolder,
    /// GetUploadStagingFolder and GetAttachmentFolder, so the head must bind these three before it
    /// creates App.
    /// </summary>
    public static class PCLFileSystem
    {
        /// <summary>
        /// App's log writer calls this inside its try block, so while it is unbound only the log
        /// line is lost; Common.DataFolder, and through it Synchronization.DownloadNewData, call it
        /// with no such guard.
        /// </summary>
        public static Func<string> GetDataFolder;
        public static Func<string> GetUploadStagingFolder;
        public static Func<string> GetAttachmentFolder;
        public static Func<string, string> EncodeTo64;
        public static Func<string, string> DecodeFrom64;
        public static Func<string, string> FileToBase64String;
        public static Action<string, string> SaveBase64StringToFile;
        public static Action<string, byte[], bool> SaveByteArrayToFile;
        public static Func<string, byte[]> FileToByteArray;
        public static Func<string, MemoryStream> FileToStream;
        public static Func<bool, string, string, string, string, string> ZipFolder;
        public static Action<string> SetDirty;
        public static Action<string, string> SetDirtyWithFolder;
        public static Action<string, string, bool, bool> SaveFile;
        public static Func<string, string, string, bool, bool, bool> SaveFileSpecifyFolder;
        public static Action<string, string> CopyFile;
        public static Func<string, string> ReadFile;
        public static Func<string, bool> FileExists;
        public static Func<string, bool> FolderExists;
        /// <summary>
        /// App's constructor calls this twice, once with the upload staging folder and once with
        /// the attachment folder, each taken from the getters above.
        /// </summary>
        public static Action<string> CreateFolder;
        public static Func<string, string[]> FindFiles;
        public static Func<string, string, string[]> FindFilesSpecifyFolder;
        public static Func<string, string[]> FindFilesSortByDate;
        public static Func<string, string[]> FindFolders;
        public static Action<string> DeleteFile;
        public static Action<string> DeleteFolder;
        public static Action<string> DeleteFileFromPath;
        public static Func<string, string> GetCheckSum;
        public static Func<string, long> GetFileLength;
        public static Func<string, Stream> GetFile;
        public static Func<string, string[]> GetFiles;
        public static Func<string, DateTime> GetFileCreationDate;
        public static Func<string> DumpAndUploadAllData;
        public static Func<string> DumpAndUploadDeleted;
    }

    public static class PCLImages
    {
        /// <summary>
        /// This nested enum hides Xamarin.Forms.Color inside PCLImages, so AddTextToImage accepts
        /// only these two values.
        /// </summary>
        public enum Color { Yellow, Black }

        public static Action<string, int> RotateImage;
        public static Action<string, int, int> ResizeImage;
        /// <summary>
        /// This is the only delegate among these classes that returns a Task, so its bool result is
        /// awaited rather than returned directly.
        /// </summary>
        public static Func<string, string, string, int, Color, Task<bool>> AddTextToImage;
    }

    public static class PCLCrypto
    {
        public static Func<byte[], string, string> ComputeSHA1Hash;
        public static Func<string, byte[]> GetASCIIBytes;
        public static Func<string, string> GetHash;
    }

    public static class PCLSharing
    {
        public static Action<string, string> ShareFile;
        public static Action<string, string, string> EmailFile;
    }

    public static class PCLPDFOpener
    {
        public static Action<string> OpenPdf;
    }

    public static class PCLDevice
    {
        public static Action<string> ShowToast;
    }

    public static class PCLPhone
    {
        public static Action<string> LaunchPhone;
    }

    public static class PCLUpload
    {
        public static Action BindServices;
        public static Func<string, string, string, string> UploadFile;
        public static Func<string, string> UploadAll;
    }

    public static class PCLGeocoding
    {
        public static Action<string> LaunchMap;
        // Longitude, then latitude.
        public static Func<double, double, string> GetAddress;
    }

    /// <summary>
    /// Push notifications: the head binds the first five, the shared code the last two.
    /// </summary>
    public class PCLNotifications
    {
        /// <summary>
        /// Unlike the static holders above, these are instance fields, reached through
        /// App.NotificationsObject, so each binding belongs to that single object.
        /// </summary>
        public Action RegisterDevice;
        public Action UnRegisterDevice;
        public Action IncrementBadgeNumber;
        public Action<string, string> ShowDeviceNotification;
        public Action<int, string, List<string>> SetBadgeNumber;
        public Action<string> DeviceRegistered;
        /// <summary>
        /// NotificationPackage holds every field as a string, Badge included, so any number has to
        /// be parsed from it.
        /// </summary>
        public Action<NotificationPackage> NotificationReceived;
    }

    /// <summary>
    /// Evaluates formulas in JavaScript; its renderer sets EvaluateJavascript.
    /// </summary>
    public class PCLJavascript : View
    {
        /// <summary>
        /// The WorkItem goes in with two strings and a bool and comes back out as a string;
        /// ResultReceived gets the same kinds of WorkItem with three strings.
        /// </summary>
        public Func<WorkItem, string, string, bool, string> EvaluateJavascript;
        public Action<WorkItem, string, string, string> ResultReceived;
    }

    /// <summary>
    /// Here the platform supplies an implementing class instead of binding delegates, and scan
    /// results come back through the two-string receiver given to SetReceiveScan.
    /// </summary>
    public interface IScanInterface
    {
        void Scan(bool IsContinuous);
        void SetReceiveScan(Action<string, string> Receiver);
    }
}
