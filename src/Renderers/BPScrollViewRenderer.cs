/*
 * Gives BPScrollView a switch for touch scrolling. When the first element arrives, the renderer
 * hands two of its methods to the element as callbacks. Shared code calls them to set flags here,
 * and the touch overrides read the scrolling flag on every event.
 */
using System; 
using Android.Gestures;
using Android.Views;
using IXDETIX.XamarinForms.Droid.Renderers;
using IXDETIX.XamarinForms.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android; 
    
[assembly:ExportRenderer(typeof(BPScrollView), typeof(BPScrollViewRenderer))]

namespace IXDETIX.XamarinForms.Droid.Renderers
{
    public class BPScrollViewRenderer : ScrollViewRenderer
    {
        bool isenabled = true;
        Boolean? allowparentintercept = null;
        BPScrollView scrollview;

        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);

            if (e.OldElement == null)
            {
                // The renderer's private methods are assigned as delegates, so shared code calling
                // ScrollEnable(false) flips this renderer's flag directly.
                scrollview = (e.NewElement as BPScrollView);
                scrollview.ScrollEnable = this.EnableScrolling;
                scrollview.AllowParentToIntercept = this.AllowParentToIntercept;
            }
        }


        public override bool OnTouchEvent(MotionEvent e)
        {
            // While disabled, both touch handling and interception return false without calling
            // base, so the view neither scrolls nor takes gestures from its children.
            return (this.isenabled) && base.OnTouchEvent(e);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return (this.isenabled) && base.OnInterceptTouchEvent(ev);
        }

        private void AllowParentToIntercept(bool enable)
        {
            // The callback only records the value.
            this.allowparentintercept = enable; 
        }

        private void EnableScrolling(bool enable)
        {
            try
            {
                this.isenabled = enable; 
            }
            catch { }
        }
    }
}
