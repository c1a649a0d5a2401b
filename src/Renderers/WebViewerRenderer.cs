/*
 * Hosts the BPWebViewer element in an Android WebView with JavaScript turned on and reports the
 * height of the loaded content back to the element. The element receives LoadHTML and LoadURL
 * delegates; each one loads content and then injects a JavaScript Native(action, data) function
 * that forwards to the registered "Xamarin" bridge object. When a page finishes loading, Client
 * reads document.body.offsetHeight: from KitKat it uses EvaluateJavascript, and below that it
 * calls Native('height', …) so that the bridge's Call receives the value. LoadFinished then passes
 * the height plus 10 to the element on the UI thread. Client and the bridge hold the renderer only
 * through weak references.
 */
using System;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Webkit;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using IXDETIX.XamarinForms.Renderers;
using WebView = Android.Webkit.WebView;

[assembly: ExportRenderer(typeof(BPWebViewer), typeof(IXDETIX.XamarinForms.Droid.Renderers.WebViewerRenderer))]

namespace IXDETIX.XamarinForms.Droid.Renderers
{
  public class WebViewerRenderer : ViewRenderer<BPWebViewer, WebView>
  {

    WebView webView;
    BPWebViewer webviewer;
    protected override void OnElementChanged(ElementChangedEventArgs<BPWebViewer> e)
    {
      base.OnElementChanged(e);
      {
        // The WebView and delegates are created only once, while no native control exists yet.
        if (Control == null)
        {
          webviewer = e.NewElement;
          webviewer.LoadHTML = LoadHTML;
          webviewer.LoadURL = LoadURL;
          webView = new WebView(Context);
          webView.Settings.JavaScriptEnabled = true;
          webView.SetWebViewClient(new Client(this));
          webView.SetWebChromeClient(new ChromeClient());
          // The injected Native() script calls Xamarin.call, so the name registered here must stay
          // "Xamarin". Below API 17 a page could reach every public method of the object through
          // reflection, so it is registered only from API 17.
          if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1)
            webView.AddJavascriptInterface(new Xamarin(this), "Xamarin");
          // Before any content loads, the element's PreferredHeight is reported back to it as the
          // starting height.
          webviewer.LoadFinished(webviewer.PreferredHeight);
          SetNativeControl(webView);
        }
      }
    }


    #region JS Communication
    /// <summary>
    /// Bridge calls arrive off the UI thread, so the element is updated through RunOnUiThread. A
    /// height of 0 is ignored, and any other is raised by 10, so 300 becomes 310. Exceptions, such
    /// as a Context that is not an Activity, are swallowed.
    /// </summary>
    void LoadFinished(int height)
    {
      try
      {
        if (webviewer != null)
        {
          ((Android.App.Activity)Context).RunOnUiThread(() =>
          {
            if (height != 0)
            {
              webviewer.LoadFinished(height + 10);
            }
          });
        }
      }
      catch
      {
      }
    }
    #endregion



    void LoadURL(string url)
    {
      // The script is injected right after the load starts; pages that replace the current
      // document need it again, which Client handles below KitKat.
      webView.LoadUrl(url);
      this.InjectNativeFunctionScript();
    }

    void LoadHTML(string html)
    {
      // With no base URL or encoding given, the string is loaded as text/html.
      webView.LoadDataWithBaseURL(null, html, "text/html", null, null);
      this.InjectNativeFunctionScript();
    }

    #region JS Function Event Handlers

    void InjectNativeFunctionScript()
    {
      StringBuilder scriptBuilder = new StringBuilder();

      // Object arguments are JSON-stringified and other values are passed as they are, so
      // Native('height', 480) reaches the bridge as the string "480".
      scriptBuilder.Append("function Native(action, data){ ");
      scriptBuilder.Append("Xamarin.call(action,  (typeof data == \"object\") ? JSON.stringify(data) : data);");
      scriptBuilder.Append("}");

      // A javascript: URL runs the script in the current page rather than navigating away.
      webView.LoadUrl(string.Format("javascript: {0}", scriptBuilder.ToString()));
    }

    #endregion

    #region NativeJSInterface

    class Client : WebViewClient
    {
      /// <summary>
      /// Weak, so the WebView's client does not keep the renderer alive.
      /// </summary>
      readonly WeakReference<WebViewerRenderer> webViewer;

      public Client(WebViewerRenderer webviewer)
      {

        webViewer = new WeakReference<WebViewerRenderer>(webviewer);
      }

      public override void OnPageFinished(WebView view, string url)
      {
        base.OnPageFinished(view, url);

        if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
        {
          WebViewerRenderer renderer;
          if (webViewer.TryGetTarget(out renderer))
          {
            // The result comes back JSON-encoded, so a body height of 480 arrives as "480".
            view.EvaluateJavascript("document.body.offsetHeight;", new JavaScriptResult(renderer));
          }
        }
        else
        {
          // The new page has replaced the one Native() was injected into, so it is injected again.
          WebViewerRenderer renderer;
          if (webViewer.TryGetTarget(out renderer))
            renderer.InjectNativeFunctionScript();
          view.LoadUrl("javascript:Native('height',document.body.offsetHeight);");
        }
      }


    }

    //Height Callback Code
    class JavaScriptResult : Java.Lang.Object, IValueCallback
    {
      WebViewerRenderer webViewer;
      public JavaScriptResult(WebViewerRenderer webviewer)
      {
        webViewer = webviewer;
      }

      public void OnReceiveValue(Java.Lang.Object result)
      {

        Java.Lang.String json = (Java.Lang.String)result;
        var val = 0;

        // A result that is not an integer, such as "null", falls back to 200, which LoadFinished
        // reports as 210.
        if (Int32.TryParse(json.ToString(), out val))
        {
          webViewer.LoadFinished(val);
        }
        else
        {
          webViewer.LoadFinished(200);
        }
      }
    }

    //Message Box Callback Code
    class ChromeClient : WebChromeClient
    {
      public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
      {
        // Alerts get the default WebView handling.
        return base.OnJsAlert(view, url, message, result);
      }
    }
    //Generic Callback Code
    public class Xamarin : Java.Lang.Object
    {
      readonly WeakReference<WebViewerRenderer> webViewer;
      public Xamarin(WebViewerRenderer webviewer)
      {
        webViewer = new WeakReference<WebViewerRenderer>(webviewer);
      }

      /// <summary>
      /// The exported name "call" must match Xamarin.call in the injected script, and
      /// JavascriptInterface is what exposes the method to pages from API 17.
      /// </summary>
      [JavascriptInterface, Export("call")]
      public void Call(string function, string data)
      {
        WebViewerRenderer renderer;

        // Only the "height" action is handled; any other action is ignored.
        switch (function)
        {
          case "height":

            if (webViewer.TryGetTarget(out renderer))
            {
              renderer.LoadFinished(System.Convert.ToInt32(data));

            }
            break;
        }
      }
    }
    #endregion

  }
}
