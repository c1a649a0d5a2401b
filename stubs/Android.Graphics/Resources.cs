// Stand-in for Android.Content.Res.Resources (the screen's DisplayMetrics, GetIdentifier, GetDrawable) and
// Android.Util.DisplayMetrics: a fixed phone screen, and the app's drawables found through its Resource class
// and loaded from Resources/drawable/NAME.png beside the program.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public partial class Resources
    {
        /// <summary>The device's resources; Context.Resources hands this out.</summary>
        public static Resources System { get; } = new Resources();

        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string name) : base(name) { }
        }

        static readonly DisplayMetrics phone = new DisplayMetrics
        {
            WidthPixels = 1080, HeightPixels = 1920, Density = 3, ScaledDensity = 3,
            DensityDpi = DisplayMetricsDensity.Xxhigh, Xdpi = 480, Ydpi = 480
        };
        public DisplayMetrics DisplayMetrics => phone;

        static Type resource;
        /// <summary>The app's generated Resource class: a class named Resource in a namespace ending in ".Droid".</summary>
        static Type Resource => resource ?? (resource = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }).FirstOrDefault(t => t.Name == "Resource" && (t.Namespace ?? "").EndsWith(".Droid")));

        /// <summary>The id of resource NAME of type defType (e.g. "drawable": Resource.Drawable.NAME), 0 when there is none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var field = Resource?.GetNestedTypes().FirstOrDefault(t => string.Equals(t.Name, defType, StringComparison.OrdinalIgnoreCase))?.GetField(name);
            return field == null ? 0 : Convert.ToInt32(field.GetValue(null));
        }

        /// <summary>
        /// The drawable with this id, decoded from Resources/drawable/NAME.png as a medium-density (160 dpi)
        /// image scaled to the screen's density; NotFoundException when there is none.
        /// </summary>
        public Drawable GetDrawable(int id)
        {
            var field = Resource?.GetNestedType("Drawable")?.GetFields().FirstOrDefault(f => Convert.ToInt32(f.GetValue(null)) == id);
            var bitmap = field == null ? null : BitmapFactory.DecodeFile(global::System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", field.Name + ".png"),
                new BitmapFactory.Options { InDensity = (int)DisplayMetricsDensity.Medium, InTargetDensity = (int)DisplayMetrics.DensityDpi });
            if (bitmap == null) throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            return new BitmapDrawable(this, bitmap);
        }
    }
}

namespace Android.Util
{
    public enum DisplayMetricsDensity
    {
        Low = 120, Medium = 160, Tv = 213, High = 240, D260 = 260, D280 = 280, D300 = 300, Xhigh = 320,
        D340 = 340, D360 = 360, D400 = 400, D420 = 420, D440 = 440, Xxhigh = 480, D560 = 560, Xxxhigh = 640
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public DisplayMetricsDensity DensityDpi { get; set; }
        public float ScaledDensity { get; set; }
        public float Xdpi { get; set; }
        public float Ydpi { get; set; }
    }
}
