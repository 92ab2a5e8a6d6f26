// Stand-in for Mono.Android (see Platform.cs): Android.Views, Android.Widget, the Support library's
// FloatingActionButton and Google Mobile Ads. A view holds its id, text, visibility and colour;
// events fire when the host raises them. LayoutInflater builds views from the app's layout XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Gone = 8 }

    [Flags]
    public enum GravityFlags { Left = 3 }

    public class View
    {
        public int Id { get; set; }
        public ViewStates Visibility { get; set; } = ViewStates.Visible;
        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams();
        public event EventHandler Click;

        public virtual View FindViewById(int id) { return Id == id ? this : null; }
        public T FindViewById<T>(int id) where T : View { return FindViewById(id) as T; }

        public virtual bool PerformClick()
        {
            if (Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }
    }

    public class ViewGroup : View
    {
        public class LayoutParams
        {
            public int Width { get; set; } = -1;
        }

        public List<View> Children { get; } = new List<View>();

        public void AddView(View child) { Children.Add(child); }

        public override View FindViewById(int id)
        {
            if (Id == id) return this;
            foreach (View c in Children)
            {
                View v = c.FindViewById(id);
                if (v != null) return v;
            }
            return null;
        }
    }

    public class LayoutInflater
    {
        internal const int Text1 = 16908308;
        readonly Context context;
        public LayoutInflater(Context inContext) { context = inContext; }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            View v;
            if (resource == Android.Resource.Layout.SimpleListItem1)
                v = new TextView { Id = Text1 };
            else
            {
                string name = Platform.NameOf("Layout", resource) ?? throw new InvalidOperationException("No layout " + resource);
                v = Build(XDocument.Load(Path.Combine(Platform.ResourcesDir, "layout", name + ".xml")).Root);
            }
            if (root != null && attachToRoot) root.AddView(v);
            return v;
        }

        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

        static View Build(XElement e)
        {
            View v;
            switch (e.Name.LocalName)
            {
                case "TextView": v = new TextView(); break;
                case "EditText": v = new EditText(); break;
                case "CheckBox": v = new CheckBox(); break;
                case "ImageView": v = new ImageView(); break;
                case "ListView": v = new ListView(); break;
                case "ProgressBar": v = new ProgressBar(); break;
                case "android.support.design.widget.FloatingActionButton": v = new Android.Support.Design.Widget.FloatingActionButton(); break;
                case "com.google.android.gms.ads.AdView": v = new Android.Gms.Ads.AdView(); break;
                default: v = new LinearLayout(); break;
            }
            string id = (string)e.Attribute(A + "id");
            if (id != null) v.Id = Platform.IdOf("Id", id.Substring(id.IndexOf('/') + 1));
            string text = (string)e.Attribute(A + "text");
            if (text != null && v is TextView tv) tv.Text = text;
            if ((string)e.Attribute(A + "visibility") == "gone") v.Visibility = ViewStates.Gone;
            if (v is ViewGroup g)
                foreach (XElement c in e.Elements()) g.AddView(Build(c));
            return v;
        }
    }
}

namespace Android
{
    // Android.Resource is the platform's R class; here its Layout class stands in a namespace of that
    // name, so that no type is called Resource.
    namespace Resource
    {
        public static class Layout
        {
            public const int SimpleListItem1 = 17367043;
        }
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs());
            }
        }

        public void SetTextColor(Color color) { }
    }

    public class EditText : TextView
    {
        public void SetSelection(int index) { }
    }

    public class CheckBox : TextView
    {
        public bool Checked { get; set; }
    }

    public class ImageView : View
    {
        public Drawable Drawable { get; private set; }
        public Color? ColorFilter { get; private set; }
        public void SetImageDrawable(Drawable drawable) { Drawable = drawable; }
        public void SetColorFilter(Color color) { ColorFilter = color; }
    }

    public class LinearLayout : ViewGroup { }

    public class ProgressBar : View
    {
        public int Max { get; set; } = 100;
        public int Progress { get; set; }
    }

    public interface IListAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        /// <summary>The host draws every list anew after each command, so there is nothing to do here.</summary>
        public void NotifyDataSetChanged() { }
    }

    public class ArrayAdapter<T> : BaseAdapter
    {
        readonly Context context;
        readonly int resource;
        readonly IList<T> items;

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            this.context = context;
            resource = textViewResourceId;
            items = objects;
        }

        public override int Count { get { return items.Count; } }
        public override Java.Lang.Object GetItem(int position) { return new Java.Lang.Object(items[position]); }
        public override long GetItemId(int position) { return position; }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView ?? new LayoutInflater(context).Inflate(resource, parent, false);
            ((TextView)v.FindViewById(LayoutInflater.Text1)).Text = items[position]?.ToString();
            return v;
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        public class ItemClickEventArgs : EventArgs
        {
            public int Position { get; }
            public ItemClickEventArgs(int position) { Position = position; }
        }
    }

    public class ListView : AdapterView
    {
        public IListAdapter Adapter { get; set; }
        public event EventHandler<ItemClickEventArgs> ItemClick;

        public bool PerformItemClick(int position)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(position));
            return true;
        }
    }

    public class PopupWindow
    {
        public View ContentView { get; }
        public bool Showing { get; private set; }
        public event EventHandler DismissEvent;

        public PopupWindow(View contentView, int width, int height, bool focusable) { ContentView = contentView; }

        public void ShowAsDropDown(View anchor, int xoff, int yoff) { Show(); }
        public void ShowAsDropDown(View anchor, int xoff, int yoff, GravityFlags gravity) { Show(); }

        void Show()
        {
            Showing = true;
            Platform.OpenPopup = this;
        }

        public void Dismiss()
        {
            if (!Showing) return;
            Showing = false;
            if (Platform.OpenPopup == this) Platform.OpenPopup = null;
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Android.Support.Design.Widget
{
    public class FloatingActionButton : ImageView { }
}

namespace Android.Gms.Ads
{
    /// <summary>No ad network is contacted: LoadAd reports a loaded ad, and a click on the banner
    /// reports it opened and the app left.</summary>
    public class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded() { }
        public virtual void OnAdOpened() { }
        public virtual void OnAdLeftApplication() { }
        public virtual void OnAdClosed() { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdView : ViewGroup
    {
        public AdListener AdListener { get; set; }
        public bool Loaded { get; private set; }

        public void LoadAd(AdRequest request)
        {
            Loaded = true;
            AdListener?.OnAdLoaded();
        }

        public override bool PerformClick()
        {
            base.PerformClick();
            AdListener?.OnAdOpened();
            AdListener?.OnAdLeftApplication();
            return true;
        }
    }
}
