/*
 * Runs JavaScript formulas for the shared PCLJavascript element in an Android WebView and delivers
 * results through the element's ResultReceived callback rather than a return value.
 * OnElementChanged creates the WebView, installs the clients and hooks EvaluateJavascript into the
 * element. EvaluateJavascript wraps the formula so that its value is printed with console.log,
 * then queues the run on the UI thread. The ChromeClient catches the console message or alert and
 * calls ReturnResult, which passes on the result together with the work item, script and formula
 * held in this renderer's fields.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using IXDETIX.XamarinForms.Droid.Helpers;
using IXDETIX.XamarinForms.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using PCLJavascript = IXDETIX.XamarinForms.Helpers.PCLJavascript;
using WebView = Android.Webkit.WebView;
using Environment = System.Environment;
namespace IXDETIX.XamarinForms.Droid.Helpers
{
    public class PCLJavascriptBrowser : ViewRenderer<PCLJavascript, WebView>
    {
        /// <summary>
        /// The element whose EvaluateJavascript and ResultReceived delegates link shared code to
        /// this renderer; it is set in OnElementChanged.
        /// </summary>
        private PCLJavascript PCLJavascriptObject;
        private  WebView _webView;
        public  WorkItem WorkItemObject;
        /// <summary>
        /// Returning true from ShouldOverrideUrlLoading keeps the WebView from navigating to any
        /// link the page opens.
        /// </summary>
        private class Client : WebViewClient
        {
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {

                return true;

            }

            public override void OnPageFinished(WebView view, string url)
            {

                base.OnPageFinished(view, url);

            }

        }

        private class JavaScriptResult : Java.Lang.Object, IValueCallback
        {

            public void OnReceiveValue(Java.Lang.Object result)
            {
                var strResult = (Java.Lang.String)result;

            }

            public IntPtr Handle
            {
                get
                {
                    return new IntPtr(0);
                }
            }

            public void Dispose()
            {
            }

        }

        /// <summary>
        /// Results are taken from the console output and alerts the script produces, caught here
        /// and forwarded to the parent renderer.
        /// </summary>
        class ChromeClient : WebChromeClient
        {
            private readonly PCLJavascriptBrowser _parent;

            public ChromeClient(PCLJavascriptBrowser parent)
            {
                _parent = parent;

            }

            /// <summary>
            /// An alert raised by the script is reported as a result in the same way as console
            /// output; returning false leaves the default alert handling in place.
            /// </summary>
            public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
            {
                _parent.ResultString = message;
                _parent.ReturnResult();
                return false;
            }

            /// <summary>
            /// Every console message becomes a result, so a script that logs its own output reports
            /// each line separately before the value of f.
            /// </summary>
            public override bool OnConsoleMessage(ConsoleMessage consoleMessage)
            {
                _parent.ResultString = consoleMessage.Message();
                _parent.ReturnResult();
                return false;
            }

        }

        protected override void OnElementChanged(ElementChangedEventArgs<PCLJavascript> e)
        {
            
            // Setup runs only for the first element; a later element change returns here without
            // wiring the new element.
            if (e.OldElement != null) return;

            _webView = new WebView(Context);
            // JavaScript is off by default in a WebView and must be enabled for the evaluations to
            // run.
            _webView.Settings.JavaScriptEnabled = true;

            _webView.SetWebViewClient(new Client());
            _webView.SetWebChromeClient(new ChromeClient(this));

            PCLJavascriptObject = e.NewElement;
            PCLJavascriptObject.EvaluateJavascript = EvaluateJavascript;

            SetNativeControl(_webView);
        }

        public void ReturnResult()
        {
            // The fields sent here belong to the evaluation that the UI thread ran last.
            if (PCLJavascriptObject.ResultReceived != null)
            {
                PCLJavascriptObject.ResultReceived(this.WorkItemObject, this.ResultString, this.JavaScriptString, this.FormulaString);
            }
        }

        public string ResultString = "";
        public string JavaScriptString = "";
        public string FormulaString= "";
        /// <summary>
        /// Returns an empty string; the actual result arrives later through ReturnResult once the
        /// page logs it.
        /// </summary>
        public string EvaluateJavascript(WorkItem workitem, string script, string formula, bool returnerrormessage = false)
        {
            this.ResultString = "";
            this.JavaScriptString = script;
            this.FormulaString = formula;
            WorkItemObject = workitem;

            // A formula that starts with function, in any case and after leading whitespace, is
            // taken as a full definition that must define f. Anything else is wrapped as an
            // expression, so the formula a+1 becomes function f(){return a+1;} followed by
            // console.log(f());.
            if (formula.ToLower().TrimStart().StartsWith("function"))
            {
                this.JavaScriptString = script + Environment.NewLine + formula + Environment.NewLine + "console.log(f());";
            }
            else
            {
                this.JavaScriptString = script + Environment.NewLine + "function f(){return " + formula + ";}" + Environment.NewLine + "console.log(f());";
            }
            string javaScript = this.JavaScriptString;
             MainActivity.Instance.RunOnUiThread(() =>
           {
               // Calls made before the UI thread gets to this one have changed the fields since,
               // so they are set again for this call's own script, formula and work item.
               this.ResultString = "";
               this.JavaScriptString = javaScript;
               this.FormulaString = formula;
               WorkItemObject = workitem;

               this._webView.LoadData("<html><head></head><body></body></html>", "text/html", "UTF-8");
               // WebView.EvaluateJavascript exists from API 19 (KitKat); older versions run the
               // script through a javascript: URL instead.
               if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
               {
                   this._webView.EvaluateJavascript(this.JavaScriptString, new JavaScriptResult());
               }
               else
               {
                   this._webView.LoadUrl(string.Format("javascript: {0}", this.JavaScriptString));
               }



           });
            return "";
        }


    }

}
