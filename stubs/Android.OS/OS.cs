// Stand-in for Android.OS: Bundle, Message, Messenger, Handler and IBinder as in-memory objects (a message sent
// through a Messenger reaches its Handler at once, as when binding a service in the same process), Build (the
// device runs API 28, Android 9), Environment (external storage is the folder named by EXTERNAL_STORAGE, or a
// folder under the temp folder), Process, RemoteException and FileUriExposedException.
using System.Collections.Generic;
using System.IO;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        public void PutString(string key, string value) { map[key] = value; }
        public void PutStringArray(string key, string[] value) { map[key] = value; }
        public string GetString(string key) => map.TryGetValue(key, out var v) ? v as string : null;
        public string[] GetStringArray(string key) => map.TryGetValue(key, out var v) ? v as string[] : null;
        /// <summary>The value under key as a Java object (an array reads "a,b"), null when there is none.</summary>
        public Java.Lang.Object Get(string key) =>
            map.TryGetValue(key, out var v) && v != null ? new Java.Lang.String(v as string ?? string.Join(",", (string[])v)) : null;
        public ICollection<string> KeySet() => map.Keys;
    }

    public interface IBinder { }

    public class Handler : Java.Lang.Object
    {
        public virtual void HandleMessage(Message msg) { }
    }

    public sealed class Message : Java.Lang.Object
    {
        Bundle data;
        public int What { get; set; }
        public Handler Target { get; set; }
        public Messenger ReplyTo { get; set; }
        public Bundle Data { get => data ?? (data = new Bundle()); set => data = value; }
        public static Message Obtain(Handler h, int what) => new Message { Target = h, What = what };
    }

    public sealed class Messenger : Java.Lang.Object
    {
        class HandlerBinder : Java.Lang.Object, IBinder { public Handler Handler; }

        readonly HandlerBinder binder;
        public Messenger(Handler target) { binder = new HandlerBinder { Handler = target }; }
        public Messenger(IBinder target) { binder = target as HandlerBinder; }
        public IBinder Binder => binder;

        /// <summary>Hands the message to the target Handler at once; RemoteException when there is no target.</summary>
        public void Send(Message message)
        {
            if (binder?.Handler == null) throw new RemoteException("DeadObjectException");
            binder.Handler.HandleMessage(message);
        }
    }

    public class RemoteException : Java.Lang.Exception
    {
        public RemoteException() { }
        public RemoteException(string message) : base(message) { }
    }

    public enum BuildVersionCodes { Froyo = 8, JellyBeanMr1 = 17, JellyBeanMr2 = 18, Kitkat = 19, M = 23, P = 28 }

    public static class Build
    {
        public static class VERSION
        {
            public static string Release => "9";
            public static string Sdk => "28";
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    /// <summary>Thrown when a file: URI leaves an app that targets API 24 or later.</summary>
    public class FileUriExposedException : Java.Lang.RuntimeException
    {
        public FileUriExposedException(string message) : base(message) { }
    }

    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var path = global::System.Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "sdcard");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }
    }

    public static class Process
    {
        public static int MyPid() => global::System.Environment.ProcessId;
    }
}
