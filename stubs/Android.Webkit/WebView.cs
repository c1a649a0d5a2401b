// Stand-in for Android.Webkit (WebView, WebSettings, WebViewClient, WebChromeClient, ConsoleMessage, JsResult,
// IValueCallback, JavascriptInterfaceAttribute, MimeTypeMap) and Java.Interop.ExportAttribute. A WebView has no
// layout engine: each page is a fresh Jint engine with a `document.body.offsetHeight` measured from the page's
// text, `console.log` and `alert` handed to the WebChromeClient, and the objects given to AddJavascriptInterface.
// Everything runs inline on the caller's thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Jint;
using Jint.Native;
using Jint.Native.Json;
using Jint.Native.Object;
using Jint.Runtime;
using Jint.Runtime.Interop;

namespace Java.Interop
{
    /// <summary>Names the method under which Java (and so a page's script) sees it.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace Android.Webkit
{
    [AttributeUsage(AttributeTargets.Method)]
    public class JavascriptInterfaceAttribute : Attribute { }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class WebSettings : Java.Lang.Object
    {
        /// <summary>Off by default, as on Android: page scripts and "javascript:" URLs then do not run.</summary>
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        /// <summary>False lets the WebView show the alert itself.</summary>
        public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result) => false;
        public virtual bool OnConsoleMessage(ConsoleMessage consoleMessage) => false;
    }

    public class ConsoleMessage : Java.Lang.Object
    {
        readonly string message;
        public ConsoleMessage(string message, string sourceId, int lineNumber) { this.message = message; }
        public string Message() => message;
    }

    public class JsResult : Java.Lang.Object { }

    public class WebView : Android.Views.View
    {
        WebViewClient client;
        WebChromeClient chrome;
        Engine engine;
        string url, html;
        readonly Dictionary<string, Java.Lang.Object> interfaces = new Dictionary<string, Java.Lang.Object>();

        public WebView(Android.Content.Context context) : base(context) { NewPage("about:blank", ""); }

        public WebSettings Settings { get; } = new WebSettings();
        public void SetWebViewClient(WebViewClient client) { this.client = client; }
        public void SetWebChromeClient(WebChromeClient client) { chrome = client; }
        /// <summary>As on Android, the object appears in the next page loaded.</summary>
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) { interfaces[interfaceName] = obj; }

        /// <summary>
        /// The data is read as a data: URL, as on Android: a '#' ends the page and %XX escapes are decoded.
        /// </summary>
        public void LoadData(string data, string mimeType, string encoding)
        {
            Load("data:" + mimeType + "," + data, System.Uri.UnescapeDataString((data ?? "").Split('#')[0]));
        }

        /// <summary>The data is the page as it is.</summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) { Load(baseUrl ?? "about:blank", data ?? ""); }

        /// <summary>"javascript:" runs the script in the current page; any other URL loads an empty page.</summary>
        public void LoadUrl(string url)
        {
            if (url.StartsWith("javascript:"))
            {
                if (Settings.JavaScriptEnabled) Run(url.Substring("javascript:".Length));
            }
            else Load(url, "");
        }

        /// <summary>Runs the script in the current page and hands its completion value, as JSON, to the callback ("null" on an error).</summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            string json = "null";
            var value = Run(script);
            try
            {
                var s = value == null ? JsValue.Undefined : new JsonSerializer(engine).Serialize(value, JsValue.Undefined, JsValue.Undefined);
                if (!s.IsUndefined()) json = s.AsString();
            }
            catch (Exception) { }
            resultCallback?.OnReceiveValue(new Java.Lang.String(json));
        }

        public Android.Print.PrintDocumentAdapter CreatePrintDocumentAdapter() => new Android.Print.PrintDocumentAdapter(html);

        protected override void Dispose(bool disposing) { engine = null; base.Dispose(disposing); }

        void Load(string pageUrl, string page)
        {
            NewPage(pageUrl, page);
            if (Settings.JavaScriptEnabled)
                foreach (Match m in Regex.Matches(page, "<script[^>]*>(.*?)</script>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                    Run(m.Groups[1].Value);
            client?.OnPageFinished(this, url);
        }

        void NewPage(string pageUrl, string page)
        {
            url = pageUrl;
            html = page;
            engine = new Engine();
            // The page's height is 20 px a line of its text: scripts and styles are dropped, <br> and the ends
            // of p, div, li, tr and h1-h6 break lines, the other tags are removed, and the lines that hold
            // text are counted (at least one).
            var text = Regex.Replace(page, "<(script|style)[^>]*>.*?</\\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, "<br[^>]*>|</(p|div|li|tr|h[1-6])>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            int lines = Math.Max(1, text.Split('\n').Count(l => l.Trim() != ""));
            engine.Execute("var window = this, document = { body: { offsetHeight: " + lines * 20 + " } };");

            var console = NewObject();
            console.FastAddProperty("log", Function(args => Console(string.Join(" ", args.Select(TypeConverter.ToString)))), true, false, true);
            engine.SetValue("console", console);
            engine.SetValue("alert", Function(args =>
            {
                var message = args.Length == 0 ? "undefined" : TypeConverter.ToString(args[0]);
                if (chrome != null && !chrome.OnJsAlert(this, url, message, new JsResult()))
                    Host.Show("Web page alert: " + message);
            }));

            // Only methods marked both [JavascriptInterface] and [Export] are reachable, under the exported name.
            foreach (var pair in interfaces)
            {
                var obj = NewObject();
                foreach (var method in pair.Value.GetType().GetMethods())
                {
                    var export = method.GetCustomAttribute<Java.Interop.ExportAttribute>();
                    if (export == null || method.GetCustomAttribute<JavascriptInterfaceAttribute>() == null) continue;
                    var target = pair.Value;
                    obj.FastAddProperty(export.Name ?? method.Name, new ClrFunctionInstance(engine, (self, args) =>
                    {
                        var parameters = method.GetParameters().Select((p, i) => Argument(i < args.Length ? args[i] : JsValue.Undefined, p.ParameterType)).ToArray();
                        var result = method.Invoke(target, parameters);
                        return result == null ? JsValue.Undefined : JsValue.FromObject(engine, result);
                    }), true, false, true);
                }
                engine.SetValue(pair.Key, obj);
            }
        }

        /// <summary>A string parameter gets the value's string form (null for null), others a plain conversion.</summary>
        static object Argument(JsValue value, Type type)
        {
            if (type == typeof(string)) return value.IsNull() ? null : TypeConverter.ToString(value);
            return Convert.ChangeType(value.ToObject(), type);
        }

        ObjectInstance NewObject() => engine.Object.Construct(Arguments.Empty);
        ClrFunctionInstance Function(Action<JsValue[]> action) => new ClrFunctionInstance(engine, (self, args) => { action(args); return JsValue.Undefined; });

        void Console(string message) { chrome?.OnConsoleMessage(new ConsoleMessage(message, url, 0)); }

        /// <summary>The completion value, or null when the script failed; the failure goes to the console as "Uncaught ...".</summary>
        JsValue Run(string script)
        {
            try { return engine.Execute(script).GetCompletionValue(); }
            catch (JavaScriptException e) { Console("Uncaught " + TypeConverter.ToString(e.Error)); }
            catch (Jint.Parser.ParserException e) { Console("Uncaught SyntaxError: " + e.Message); }
            catch (Exception e) { Console("Uncaught Error: " + (e.InnerException ?? e).Message); }
            return null;
        }
    }

    /// <summary>The MIME types of the file extensions the app hands to other apps; null for any other.</summary>
    public class MimeTypeMap : Java.Lang.Object
    {
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            ["pdf"] = "application/pdf", ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["png"] = "image/png",
            ["txt"] = "text/plain", ["html"] = "text/html", ["htm"] = "text/html", ["doc"] = "application/msword",
            ["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            ["xls"] = "application/vnd.ms-excel", ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"
        };
        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();
        public string GetMimeTypeFromExtension(string extension) => extension != null && types.TryGetValue(extension, out var type) ? type : null;
    }
}
