/*
 * Shows a message as a long Android toast, using the main activity's context.
 */
using Android.Widget;

namespace IXDETIX.XamarinForms.Droid.Helpers
{
    class PCLDevice
    {
        public static void ShowToast(string Message)
        {
            Toast.MakeText(MainActivity.Context, Message, ToastLength.Long).Show();
        }
    }
}
