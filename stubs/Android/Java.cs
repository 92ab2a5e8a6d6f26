// Stand-in for Mono.Android (see Platform.cs): Java.Lang, Android.Runtime, Android.OS, Android.Net,
// Android.Util, Android.Graphics, Android.Text and namespaces that the app imports without using.
using System;

namespace Java.Lang
{
    public class Object
    {
        readonly object inner;
        public Object() { }
        internal Object(object inInner) { inner = inInner; }
        public override string ToString() { return inner != null ? inner.ToString() : base.ToString(); }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;
        Uri(string inText) { text = inText; }
        public static Uri Parse(string uriString) { return new Uri(uriString); }
        public override string ToString() { return text; }
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public static Color Silver { get { return new Color(unchecked((int)0xFFC0C0C0)); } }
        public static Color Red { get { return new Color(unchecked((int)0xFFFF0000)); } }
        public static Color Gray { get { return new Color(unchecked((int)0xFF808080)); } }
        public override string ToString() { return "#" + argb.ToString("X8"); }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        /// <summary>The resource name the drawable was made from.</summary>
        public string Name { get; }
        public Drawable(string inName) { Name = inName; }
        public override string ToString() { return Name; }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs { }
}

// Imported by the app with no type used; a namespace exists only with a type in it.
namespace Android.Content.PM { internal static class NamespaceMarker { } }
namespace Android.Text.Format { internal static class NamespaceMarker { } }
namespace Android.Location { internal static class NamespaceMarker { } }
namespace Android.Provider { internal static class NamespaceMarker { } }
namespace Android.Support.V4.App { internal static class NamespaceMarker { } }
namespace Android.Support.V4.Graphics.Drawable { internal static class NamespaceMarker { } }
namespace Android.Support.V7.Widget { internal static class NamespaceMarker { } }
