/*
 * Shows an EntryPopup as a native Android dialog with one text box prefilled from popup.Text. The
 * chosen button name and the current text go back through popup.OnPopupClosed. The assembly
 * attribute registers the class with the Xamarin.Forms DependencyService, so shared code reaches
 * it through IEntryPopupLoader.
 */
using Xamarin.Forms;
using Android.App;
using Android.Widget;
using Android.Content;
using Android.Text;
using Android.Views;

[assembly: Dependency(typeof(IXDETIX.XamarinForms.Droid.Helpers.EntryPopupLoader))]

namespace IXDETIX.XamarinForms.Droid.Helpers
{
    public class EntryPopupLoader : IEntryPopupLoader
    {
        public void ShowPopup(EntryPopup popup)
        {
            var alert = new AlertDialog.Builder(Forms.Context);

            EditText edit = new EditText(Forms.Context) { Text = popup.Text };
            if (popup.IsSecure)
            {
                // A password variation counts only with the text class, so both are set.
                edit.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
            }
            if (popup.IsMultiline)
            {
                // The multiline flag is ORed onto whatever type is already set, so a secure,
                // multiline box keeps its password variation.
                edit.InputType = edit.InputType | InputTypes.TextFlagMultiLine;

            }
            alert.SetView(edit);

            alert.SetTitle(popup.Title);

            alert.SetPositiveButton("OK", (senderAlert, args) =>
            {
                popup.OnPopupClosed(new EntryPopupClosedArgs() { Button = "OK", Text = edit.Text });
            });

            // Cancel also passes the edited text, so callers tell the outcomes apart by the Button
            // value.
            alert.SetNegativeButton("Cancel", (senderAlert, args) =>
            {
                popup.OnPopupClosed(new EntryPopupClosedArgs() { Button = "Cancel", Text = edit.Text });

            });
            alert.Show();
        }

    }
}
