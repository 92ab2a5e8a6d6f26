// Stand-in for Xamarin.Android (Mono.Android), the Android Support libraries and Google Mobile Ads:
// only the types and members that the app's code calls. Platform is the bridge to the host program
// (stubs/AndroidHost), which plays the Android system: it starts activities and shows the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Widget;

namespace Android.StandIn
{
    public static class Platform
    {
        public static Application Application;
        public static Resources Resources = new Resources(new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3, ScaledDensity = 3 });
        /// <summary>Set by the host: starts the activity or opens the URI of an intent.</summary>
        public static Action<Context, Intent> StartActivityHandler;
        /// <summary>Set by the host: closes an activity.</summary>
        public static Action<Activity> FinishHandler;
        public static PopupWindow OpenPopup;
        /// <summary>The folder that holds layout/ and values/.</summary>
        public static string ResourcesDir = Path.Combine(AppContext.BaseDirectory, "Resources");

        static Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>();
        static Type resourceType;

        /// <summary>The app's R class (its nested Id, Layout, Color and Drawable classes name the ids).</summary>
        public static Type ResourceType
        {
            get { return resourceType; }
            set { resourceType = value; names.Clear(); }
        }

        public static string NameOf(string inKind, int inValue)
        {
            if (!names.TryGetValue(inKind, out var map))
            {
                map = new Dictionary<int, string>();
                Type t = resourceType?.GetNestedType(inKind);
                if (t != null)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                        map[(int)f.GetValue(null)] = f.Name;
                if (inKind == "Id") map[Android.Views.LayoutInflater.Text1] = "text1";
                names[inKind] = map;
            }
            return map.TryGetValue(inValue, out string n) ? n : null;
        }

        public static int IdOf(string inKind, string inName)
        {
            NameOf(inKind, 0);
            foreach (var kv in names[inKind]) if (kv.Value == inName) return kv.Key;
            return 0;
        }

        public static void Create(Activity inActivity)
        {
            inActivity.CallOnCreate();
        }

        /// <summary>Colours by name from values/colors.xml, as ARGB.</summary>
        public static int ColorByName(string inName)
        {
            var doc = XDocument.Load(Path.Combine(ResourcesDir, "values", "colors.xml"));
            string v = doc.Root.Elements("color").First(e => (string)e.Attribute("name") == inName).Value.Trim().TrimStart('#');
            uint argb = Convert.ToUInt32(v, 16);
            if (v.Length == 6) argb |= 0xFF000000;
            return unchecked((int)argb);
        }
    }
}
