/*
 * Runs JavaScript formulas for the shared PCLJavascript element synchronously with the Jint
 * interpreter, and is registered as that element's renderer. OnElementChanged hooks
 * EvaluateJavascript into the element and shows an empty TextView as the native control.
 * EvaluateJavascript joins the script and formula, runs them in a new engine and returns the
 * completion value, which is the value of the last statement run.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using IXDETIX.XamarinForms.Droid.Helpers;
using IXDETIX.XamarinForms.Models;
using Android.Content;
using Android.Widget;
using Jint;
using Jint.Parser;
using Jint.Runtime;
using PCLJavascript = IXDETIX.XamarinForms.Helpers.PCLJavascript;

[assembly: ExportRenderer(typeof(PCLJavascript), typeof(PCLJavascriptJint))]


namespace IXDETIX.XamarinForms.Droid.Helpers
{
    public class PCLJavascriptJint : ViewRenderer<PCLJavascript, TextView>
    {
        private PCLJavascript PCLJavascriptObject;
        public WorkItem WorkItemObject;

        protected override void OnElementChanged(ElementChangedEventArgs<PCLJavascript> e)
        {
            // Only the first element is wired; a later element change returns here.
            if (e.OldElement != null) return;

            PCLJavascriptObject = e.NewElement;
            PCLJavascriptObject.EvaluateJavascript = EvaluateJavascript;

            SetNativeControl(new TextView(Context));
        }

        public string ResultString = "";
        public string JavaScriptString = "";
        public string FormulaString = "";

        public string EvaluateJavascript(WorkItem workitem, string script, string formula, bool returnerrormessage = false)
        {
            this.ResultString = "";
            this.JavaScriptString = script;
            this.FormulaString = formula;
            WorkItemObject = workitem;

            // With a script present, the formula follows it on a new line so that its value is the
            // final completion value: script a1=2; and formula a1*3 return 6.
            if (script != "")
            {
                this.JavaScriptString = script + Environment.NewLine + formula;
            }
            else
            {
                this.JavaScriptString = formula;
            }

            try
            {
                // A new engine for each call carries no variables over from earlier evaluations.
                var engine = new Engine();

                engine.Execute(this.JavaScriptString);

                this.ResultString = engine.GetCompletionValue().ToString();
            }
            catch (ParserException ex)
            {
                // Without returnerrormessage, every failure returns an empty string, the same as a
                // blank result.
                if (returnerrormessage)
                {
                    this.ResultString = "ERROR: " + ex.Description;
                }
            }
            catch (JavaScriptException ex)
            {
                if (returnerrormessage)
                {
                    this.ResultString = "ERROR: " + ex;
                }
            }
            catch (System.Exception ex)
            {
                if (returnerrormessage)
                {
                    this.ResultString = "ERROR: " + ex.Message;
                }
            }
            return ResultString;
        }
    }
}
