/*
 * Drives the app's Android device services on the stub platform and checks what they leave in
 * Host's records: the formula evaluator with a renderer made by Platform or a browser renderer set
 * up by hand, the entry popup dialog, the scanner, sharing and other intents, opening attachments,
 * geocoding and printing. Every test starts with TestDevice.Start, which gives the context or
 * activity the services use. The tests then read Host.Shown, Host.Dialogs, Host.StartedIntents or
 * Host.PrintJobs to see what the device would have done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Widget;
using IXDETIX.XamarinForms.Helpers;
using IXDETIX.XamarinForms.Models;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace IXDETIX.XamarinForms.Droid.Tests
{
    public class DeviceServicesTests
    {
        /// <summary>
        /// Script makes tax a tenth of its argument, so "tax(200) + 5" gives 20 + 5 = 25 and
        /// "tax(50) + 1" gives 6 in the tests below.
        /// </summary>
        const string Script = "function tax(x) { return x * 0.1; }";

        /// <summary>
        /// The renderer is created with the started device as its context so that
        /// EvaluateJavascript on the returned element has a renderer behind it; the element, not
        /// the renderer, is what the tests call.
        /// </summary>
        static PCLJavascript Formulas()
        {
            var element = new PCLJavascript();
            Platform.CreateRendererWithContext(element, TestDevice.Start());
            return element;
        }

        [Fact]
        public void FormulaUsesTheScriptsFunctionsAndReturnsItsValue()
        {
            var element = Formulas();
            // With a renderer from CreateRendererWithContext the value is the return value of the
            // call, and an empty script still lets a plain expression run.
            Assert.Equal("25", element.EvaluateJavascript(new WorkItem(), Script, "tax(200) + 5", false));
            Assert.Equal("abc", element.EvaluateJavascript(new WorkItem(), "", "'a' + 'bc'", false));
        }

        [Fact]
        public void FormulaErrorsGiveEmptyOrTheErrorMessage()
        {
            var element = Formulas();
            // "tax(" fails to parse and "nothing(1)" fails when run; the last argument chooses
            // between an empty result and text starting "ERROR: ", which for the runtime case
            // names the missing function.
            Assert.Equal("", element.EvaluateJavascript(new WorkItem(), Script, "tax(", false));
            Assert.StartsWith("ERROR: ", element.EvaluateJavascript(new WorkItem(), Script, "tax(", true));
            Assert.Equal("", element.EvaluateJavascript(new WorkItem(), Script, "nothing(1)", false));
            var runtime = element.EvaluateJavascript(new WorkItem(), Script, "nothing(1)", true);
            Assert.StartsWith("ERROR: ", runtime);
            Assert.Contains("nothing", runtime);
        }

        [Fact]
        public void BrowserReportsExpressionAndFunctionFormulasThroughResultReceived()
        {
            TestDevice.Start();
            var element = new PCLJavascript();
            // With the browser renderer results arrive through ResultReceived, with the work item,
            // result and formula, while EvaluateJavascript itself returns "".
            new IXDETIX.XamarinForms.Droid.Helpers.PCLJavascriptBrowser().SetElement(element);
            var results = new List<(WorkItem, string, string)>();
            element.ResultReceived = (w, result, js, formula) => results.Add((w, result, formula));
            var item = new WorkItem();

            Assert.Equal("", element.EvaluateJavascript(item, Script, "tax(200) + 5", false));
            // A formula written as a function declaration is reported by what it returns, tax(50)
            // + 1 = 6.
            element.EvaluateJavascript(item, Script, "function f() { return tax(50) + 1; }", false);
            // An error here comes back as the browser's own message, starting "Uncaught
            // ReferenceError", not as "ERROR: " text.
            element.EvaluateJavascript(item, Script, "nothing(1)", false);

            Assert.Equal(3, results.Count);
            Assert.Equal((item, "25", "tax(200) + 5"), results[0]);
            Assert.Equal("6", results[1].Item2);
            Assert.StartsWith("Uncaught ReferenceError", results[2].Item2);

            // Shared code on a background thread asks twice before the UI thread gets to either.
            var second = new WorkItem();
            // Both calls are queued from a background thread before the UI thread runs either;
            // after RunUntilIdle the two results must come in call order, each paired with its own
            // work item and formula.
            Host.RunInBackground(() =>
            {
                element.EvaluateJavascript(item, Script, "tax(200) + 5", false);
                element.EvaluateJavascript(second, Script, "tax(50) + 1", false);
            });
            Host.RunUntilIdle();
            Assert.Equal(new[] { (item, "25", "tax(200) + 5"), (second, "6", "tax(50) + 1") }, results.Skip(3));
        }

        /// <summary>
        /// PopupClosed is subscribed before Show so the closing arguments are caught; the newest
        /// entry in Host.Dialogs is the popup's dialog, and its ContentView is the EditText being
        /// typed into.
        /// </summary>
        static (AlertDialog, EditText, List<EntryPopupClosedArgs>) ShowPopup(EntryPopup popup)
        {
            TestDevice.Start();
            var closed = new List<EntryPopupClosedArgs>();
            popup.PopupClosed += (s, e) => closed.Add(e);
            popup.Show();
            var dialog = Host.Dialogs.Last();
            return (dialog, (EditText)dialog.ContentView, closed);
        }

        [Fact]
        public void PopupOkReportsTheTypedTextToItsCaller()
        {
            var (dialog, edit, closed) = ShowPopup(new EntryPopup { Text = "old note", Title = "Note", IsSecure = true });
            Assert.Contains("Dialog: Note", Host.Shown);
            Assert.Equal("old note", edit.Text);
            // Masking with MaskClass and MaskVariation keeps only the class and variation bits, so
            // other flags can't affect the check that IsSecure gives a text password field.
            Assert.Equal(InputTypes.ClassText | InputTypes.TextVariationPassword, edit.InputType & (InputTypes.MaskClass | InputTypes.MaskVariation));

            edit.Text = "new note";
            // The positive button closes the popup with Button "OK" and the edited text, and the
            // dialog is no longer in Host.Dialogs.
            dialog.GetButton((int)DialogButtonType.Positive).PerformClick();

            Assert.Equal("OK", closed.Single().Button);
            Assert.Equal("new note", closed.Single().Text);
            Assert.DoesNotContain(dialog, Host.Dialogs);
        }

        [Fact]
        public void PopupCancelReportsTheButtonAndMultiLineInputIsKept()
        {
            var (dialog, edit, closed) = ShowPopup(new EntryPopup { Text = "line", Title = "Remarks", IsMultiline = true });
            // IsMultiline sets the multi-line flag, and without IsSecure the variation is not
            // password.
            Assert.True(edit.InputType.HasFlag(InputTypes.TextFlagMultiLine));
            Assert.NotEqual(InputTypes.TextVariationPassword, edit.InputType & InputTypes.MaskVariation);

            edit.Text = "line\nmore";
            dialog.GetButton((int)DialogButtonType.Negative).PerformClick();

            Assert.Equal("Cancel", closed.Single().Button);
            // Cancel still reports the typed text, line break included.
            Assert.Equal("line\nmore", closed.Single().Text);
            Assert.DoesNotContain(dialog, Host.Dialogs);
        }

        [Fact]
        public void ScannerOpensButTheUnlicensedSdkDecodesNothing()
        {
            TestDevice.Start();
            var scanned = new List<string>();
            var scanner = DependencyService.Get<IScanInterface>();
            scanner.SetReceiveScan((text, type) => scanned.Add(text));
            scanner.Scan(false);
            Assert.Contains("Scanner opened", Host.Shown);

            // Both held barcodes reach the scanner but neither is decoded: the QR code is turned
            // away as unlicensed and the Code 11 one as not active, so the receive callback is
            // never called.
            Host.HoldBarcode("WO-1234", "QR");
            Host.HoldBarcode("WO-1234", "Code 11");

            Assert.Contains("Scanner: unlicensed, barcode not decoded", Host.Shown);
            Assert.Contains("Scanner: Code 11 not active, barcode not decoded", Host.Shown);
            Assert.Empty(scanned);
        }

        [Fact]
        public void SharingPhoneAndMapHandIntentsToOtherApps()
        {
            TestDevice.Start();
            // A data-folder path with a space comes out as a content URI through the app's file
            // provider with %20 for the space, read permission granted, and the type taken from
            // the .pdf extension rather than the "text/plain" passed in.
            PCLSharing.ShareFile(System.IO.Path.Combine(PCLFileSystem.GetDataFolder(), "report 7.pdf"), "text/plain");
            // The comma-separated recipient list is split into the ExtraEmail array, one entry per
            // address.
            PCLSharing.EmailFile("Work order 7", "Done.", "a@example.com,b@example.com");
            PCLPhone.LaunchPhone("5551234");
            // The address is percent-encoded into a geo:0,0?q= URI.
            PCLGeocoding.LaunchMap("1 Main St");

            var intents = Host.StartedIntents;
            Assert.Equal(4, intents.Count);
            Assert.Equal((Intent.ActionView, "content://com.digital_workorder.fileprovider/external/Skender/report%207.pdf", "application/pdf"), (intents[0].Action, intents[0].Data.ToString(), intents[0].Type));
            Assert.True(intents[0].Flags.HasFlag(ActivityFlags.GrantReadUriPermission));
            Assert.Equal((Intent.ActionSend, "message/rfc822"), (intents[1].Action, intents[1].Type));
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, intents[1].Extras.GetStringArray(Intent.ExtraEmail));
            Assert.Equal("Work order 7", intents[1].Extras.GetString(Intent.ExtraSubject));
            Assert.Equal("Done.", intents[1].Extras.GetString(Intent.ExtraText));
            Assert.Equal((Intent.ActionDial, "tel:5551234"), (intents[2].Action, intents[2].Data.ToString()));
            Assert.Equal((Intent.ActionView, "geo:0,0?q=1%20Main%20St"), (intents[3].Action, intents[3].Data.ToString()));
        }

        [Fact]
        public void OpenPdfTakesTheTypeFromTheExtensionAndToastsWhenNoAppOpensIt()
        {
            TestDevice.Start();
            string data = PCLFileSystem.GetDataFolder();
            // The extension match ignores case, so .JPG gives image/jpeg; the .dwg file and the
            // file without an extension start no intent and each shows the "No Application" toast.
            PCLPDFOpener.OpenPdf(System.IO.Path.Combine(data, "photo.JPG"));
            PCLPDFOpener.OpenPdf(System.IO.Path.Combine(data, "drawing.dwg"));
            PCLPDFOpener.OpenPdf(System.IO.Path.Combine(data, "notes"));
            PCLDevice.ShowToast("Saved");

            var intent = Host.StartedIntents.Single();
            Assert.Equal(("image/jpeg", "content://com.digital_workorder.fileprovider/external/Skender/photo.JPG"), (intent.Type, intent.Data.ToString()));
            Assert.Equal(2, Host.Shown.Count(l => l == "Toast: No Application Available to View Attachment"));
            Assert.Equal("Toast: Saved", Host.Shown.Last());
        }

        [Fact]
        public void GetAddressGivesEveryLineOfTheKnownPlaceOrTheCoordinates()
        {
            TestDevice.Start();
            Host.AddPlace(41.5, -87.25, "1 Main St", "Springfield", "USA");
            var nl = Environment.NewLine;

            // GetAddress takes longitude then latitude, as its fallback text shows: called this
            // way it finds the added place and returns each address line followed by NewLine,
            // while the swapped call matches nothing and prints the coordinates as given.
            Assert.Equal("1 Main St" + nl + "Springfield" + nl + "USA" + nl, PCLGeocoding.GetAddress(-87.25, 41.5));
            Assert.Equal("Lon:41.5 Lat:-87.25", PCLGeocoding.GetAddress(41.5, -87.25));
        }

        [Fact]
        public void PrintFileQueuesTheWorkorderPage()
        {
            var activity = TestDevice.Start();
            // The HTML, with its # and %, must reach the print job unchanged under the job name
            // "Digital Workorder".
            activity.PrintFile("<html><body><h1>Work order #7</h1><p>100% done</p></body></html>");

            var job = Host.PrintJobs.Single();
            Assert.Equal("Digital Workorder", job.Name);
            Assert.Equal("<html><body><h1>Work order #7</h1><p>100% done</p></body></html>", job.Document.Html);
        }
    }
}
