// Stand-in for the Xamarin.Forms Android platform's start (Xamarin.Forms.Platform.Android assembly, namespace
// Xamarin.Forms): Forms.Init hands Xamarin.Forms core the platform services and system resources it needs
// before `new Application()`, Forms.Context, Forms.ViewInitialized, ExportRendererAttribute.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    /// <summary>
    /// Init stores the activity as Context and gives Xamarin.Forms core its platform services,
    /// idiom and system resources; OnViewInitialized raises ViewInitialized.
    /// </summary>
    public static class Forms
    {
        public static Context Context { get; private set; }
        public static bool IsInitialized { get; private set; }
        public static event EventHandler<ViewInitializedEventArgs> ViewInitialized;

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            // Always Phone in this stub, unlike Xamarin.Forms, which picks Tablet when the
            // smallest screen width is 600 dp or more.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<SystemResourcesProvider>();
            IsInitialized = true;
        }

        internal static void OnViewInitialized(VisualElement view, global::Android.Views.View nativeView)
        {
            ViewInitialized?.Invoke(nativeView, new ViewInitializedEventArgs { View = view, NativeView = nativeView });
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class AndroidPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            // Callers are on the main thread (IsInvokeRequired is false), so the action runs at once.
            public void BeginInvokeOnMainThread(Action action) => action();
            public Ticker CreateTicker() => new TimerTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Title: return 24;
                    case NamedSize.Caption: return 12;
                    default: return 16;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
            /// <summary>
            /// Throws in this stub, unlike Xamarin.Forms, which returns the app's isolated storage.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            public void OpenUriAction(Uri uri)
            {
                Context.StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri.ToString())));
            }

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                // Callbacks run on pool threads here, while Xamarin.Forms runs them on the main
                // looper.
                Task.Run(async () => { do await Task.Delay(interval); while (callback()); });
            }

            public void QuitApplication() => (Context as global::Android.App.Activity)?.Finish();

            // No layout engine: a native view asks for no room of its own.
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
        }

        class TimerTicker : Ticker
        {
            Timer timer;
            protected override void EnableTimer() => timer = new Timer(_ => SendSignals(16), null, 16, 16);
            protected override void DisableTimer() => timer?.Dispose();
        }
    }

    public class ViewInitializedEventArgs : EventArgs
    {
        public VisualElement View { get; internal set; }
        public global::Android.Views.View NativeView { get; internal set; }
    }

    /// <summary>
    /// Names the renderer class (second) that draws an element type (first, which Xamarin.Forms calls the
    /// handled type); read by Platform.CreateRendererWithContext.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        internal readonly Type Element, Renderer;

        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
            Element = handler;
            Renderer = target;
        }
    }
}
