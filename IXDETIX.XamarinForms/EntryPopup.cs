// A text-entry popup that the platform shows through its IEntryPopupLoader.
using System;
using Xamarin.Forms;

namespace IXDETIX.XamarinForms
{
    public interface IEntryPopupLoader
    {
        void ShowPopup(EntryPopup popup);
    }

    public class EntryPopupClosedArgs : EventArgs
    {
        public string Button { get; set; }
        public string Text { get; set; }
    }

    public class EntryPopup
    {
        public string Text { get; set; } = "";
        public string Title { get; set; } = "";
        public bool IsSecure { get; set; }
        public bool IsMultiline { get; set; }

        public event EventHandler<EntryPopupClosedArgs> PopupClosed;

        public void Show()
        {
            // The popup hands itself to whatever platform class is registered for
            // IEntryPopupLoader, so that loader reads Text, Title, IsSecure and IsMultiline from
            // this object and reports back through OnPopupClosed.
            DependencyService.Get<IEntryPopupLoader>().ShowPopup(this);
        }

        /// <summary>
        /// Public so that code outside the popup, such as the loader, can raise PopupClosed; the
        /// popup itself is always the sender.
        /// </summary>
        public void OnPopupClosed(EntryPopupClosedArgs e)
        {
            PopupClosed?.Invoke(this, e);
        }
    }
}
