/*
 * Declares a Forms RelativeLayout subclass whose only members are constant width and height
 * offsets of 10.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Widget;
using View = Android.Views.View;

namespace Xamarin.Forms.Platform.Android.Renderers
{
    public class ScrollImage : Xamarin.Forms.RelativeLayout
    {
        public const int WidthOffset = 10;
        public const int HeightOffset = 10;
    }

}
