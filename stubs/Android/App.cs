// Stand-in for Mono.Android (see Platform.cs): Android.App, Android.Content, Android.Content.Res and
// the Support library's activity and ContextCompat.
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { ClearTop = 0x04000000 }

    public abstract class Context
    {
        public virtual Context ApplicationContext { get { return Platform.Application; } }
        public virtual Resources Resources { get { return Platform.Resources; } }
        public virtual void StartActivity(Intent intent)
        {
            Platform.StartActivityHandler?.Invoke(this, intent);
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public Type Component { get; }
        public Android.Net.Uri Data { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(string action) { }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; }
        public Resources(Android.Util.DisplayMetrics inMetrics) { DisplayMetrics = inMetrics; }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { }

    public class Application : Context
    {
        protected Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }
        public virtual void OnCreate() { }
    }

    public class Activity : Context
    {
        LayoutInflater inflater;
        /// <summary>The view tree set by SetContentView.</summary>
        public View ContentView { get; private set; }

        public Application Application { get { return Platform.Application; } }
        public Context BaseContext { get { return this; } }
        public LayoutInflater LayoutInflater { get { return inflater ?? (inflater = new LayoutInflater(this)); } }

        public View FindViewById(int id) { return ContentView?.FindViewById(id); }
        public T FindViewById<T>(int id) where T : View { return FindViewById(id) as T; }

        public void SetContentView(int layoutResID)
        {
            ContentView = LayoutInflater.Inflate(layoutResID, null, false);
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        internal void CallOnCreate() { OnCreate(null); }

        public virtual void OnBackPressed()
        {
            Platform.FinishHandler?.Invoke(this);
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.App.Activity { }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        /// <summary>The colour of that id, from the app's values/colors.xml.</summary>
        public static int GetColor(Context context, int id)
        {
            return Platform.ColorByName(Platform.NameOf("Color", id));
        }

        /// <summary>A drawable that names its resource; there are no image files.</summary>
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id)
        {
            return new Android.Graphics.Drawables.Drawable(Platform.NameOf("Drawable", id) ?? id.ToString());
        }
    }
}
