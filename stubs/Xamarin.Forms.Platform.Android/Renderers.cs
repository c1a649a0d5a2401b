// Stand-in for the Xamarin.Forms Android platform's renderers (Xamarin.Forms.Platform.Android): the activity
// that loads the Forms application, the renderer bases (an Android ViewGroup holding the native control), the
// Editor, Picker and ScrollView renderers, Platform.CreateRendererWithContext and the RemoveFromParent extension.
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Views;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Editor), typeof(Xamarin.Forms.Platform.Android.EditorRenderer))]
[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Picker), typeof(Xamarin.Forms.Platform.Android.PickerRenderer))]
[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.ScrollView), typeof(Xamarin.Forms.Platform.Android.ScrollViewRenderer))]

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : global::Android.App.Activity
    {
        Application application;

        /// <summary>
        /// Loading here only sets Application.Current and reports the type to Host, whereas
        /// Xamarin.Forms also puts the application's main page on screen as the activity's content.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            if (!Forms.IsInitialized)
                throw new InvalidOperationException("Call Forms.Init() before LoadApplication()");
            if (Application.Current != application)
                Application.Current = application;
            this.application = application;
            global::Android.Host.Show("Application loaded: " + application.GetType().FullName);
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; private set; }
        public TElement NewElement { get; private set; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement) { }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        global::Android.Views.View View { get; }
        void SetElement(VisualElement element);
    }

    /// <summary>
    /// A renderer is the Android view of one element. Made without a context, it takes the one
    /// Platform.CreateRendererWithContext was given, or else Forms.Context.
    /// </summary>
    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer() : base(Platform.CreatingContext ?? Forms.Context) { }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        global::Android.Views.View IVisualElementRenderer.View => this;
        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        public void SetElement(TElement element)
        {
            var oldElement = Element;
            if (oldElement != null)
                oldElement.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            if (element != null)
                element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
                Element.PropertyChanged -= OnElementPropertyChanged;
            base.Dispose(disposing);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
    {
        public TNativeView Control { get; private set; }

        /// <summary>The control becomes the renderer's only child, in place of the one before.</summary>
        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null)
                RemoveView(Control);
            Control = control;
            AddView(control);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            Control?.Layout(0, 0, r - l, b - t);
        }
    }

    public class EditorRenderer : ViewRenderer<Editor, global::Android.Widget.EditText>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null)
            {
                SetNativeControl(new global::Android.Widget.EditText(Context));
                Control.AfterTextChanged += (s, a) => { if (Element != null) Element.Text = Control.Text; };
            }
            Control.Text = e.NewElement.Text;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Editor.TextProperty.PropertyName && Control.Text != Element.Text)
                Control.Text = Element.Text;
        }
    }

    /// <summary>Shows the picked item's text in an EditText.</summary>
    public class PickerRenderer : ViewRenderer<Picker, global::Android.Widget.EditText>
    {
        /// <summary>
        /// Tapping the EditText opens no list of items in this stub, unlike Xamarin.Forms, which
        /// shows a picker dialog when the control is clicked.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null)
                SetNativeControl(new global::Android.Widget.EditText(Context));
            Control.Text = Picked();
        }

        // Read from the index: Xamarin.Forms updates SelectedItem only after SelectedIndex's PropertyChanged.
        string Picked() => Element.SelectedIndex >= 0 && Element.SelectedIndex < Element.Items.Count ? Element.Items[Element.SelectedIndex] : "";

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Picker.SelectedIndexProperty.PropertyName)
                Control.Text = Picked();
        }
    }

    /// <summary>
    /// A scroll view takes a drag from its children (it scrolls) and lets a tap through.
    /// </summary>
    public class ScrollViewRenderer : global::Android.Views.ViewGroup, IVisualElementRenderer
    {
        public ScrollViewRenderer() : base(Platform.CreatingContext ?? Forms.Context) { }

        public VisualElement Element { get; private set; }
        global::Android.Views.View IVisualElementRenderer.View => this;

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            if (oldElement != null)
                oldElement.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            if (element != null)
                element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new VisualElementChangedEventArgs(oldElement, element));
        }

        protected virtual void OnElementChanged(VisualElementChangedEventArgs e) { }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }

        public override bool OnTouchEvent(MotionEvent e) => true;

        /// <summary>
        /// Any Move is taken from the children at once and nothing is scrolled, whereas Android's
        /// own ScrollView intercepts a drag only after it passes the touch slop and then scrolls
        /// its content.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev) => ev.ActionMasked == MotionEventActions.Move;
    }

    public static class Platform
    {
        [ThreadStatic] internal static Context CreatingContext;

        /// <summary>
        /// Creates the renderer that an [assembly: ExportRenderer] names for the element's type or its nearest
        /// base type, with the given context, and sets its element.
        /// </summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            var exports = AppDomain.CurrentDomain.GetAssemblies().SelectMany(ExportsOf).ToList();
            Type handler = null;
            for (var type = element.GetType(); handler == null && type != null; type = type.BaseType)
                handler = exports.FirstOrDefault(x => x.Element == type)?.Renderer;
            // An element type with no export throws here, where Xamarin.Forms falls back to a
            // default renderer.
            if (handler == null)
                throw new InvalidOperationException("No renderer is exported for " + element.GetType().FullName);

            IVisualElementRenderer renderer;
            CreatingContext = context;
            try { renderer = (IVisualElementRenderer)Activator.CreateInstance(handler); }
            finally { CreatingContext = null; }
            renderer.SetElement(element);
            Forms.OnViewInitialized(element, renderer.View);
            return renderer;
        }

        static ExportRendererAttribute[] ExportsOf(Assembly assembly)
        {
            try { return assembly.GetCustomAttributes<ExportRendererAttribute>().ToArray(); }
            catch (Exception) { return new ExportRendererAttribute[0]; }
        }
    }

    public static class ViewExtensions
    {
        public static void RemoveFromParent(this global::Android.Views.View view)
        {
            (view.Parent as global::Android.Views.ViewGroup)?.RemoveView(view);
        }
    }
}
