/*
 * Adapter that shows one row per current connection. The label is the address, and the description
 * holds one "(tcp-port)" entry per session's remote port. Rows reuse convertView when given, and
 * the caller's list is held itself, so rows follow its current contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

using Android.Support.V4.Graphics.Drawable;
using Android.Graphics;
using Solnedor.NS.NDE;
using Solnedor.NS.DF719.AppHelper;
using Solnedor.And.DF719.AppHelper;
using Solnedor.And.CL.Telnet;

namespace Solnedor.And.DF719
{
    public class ListViewAdapter_CurrentConnections : BaseAdapter
    {
        private AppHelperAnd AppHelper;

        private Activity _activity;

        public List<DFCurrentConnectionItem> _items;

        public ListViewAdapter_CurrentConnections(Activity activity, List<DFCurrentConnectionItem> items, AppHelperAnd inAppHelper)
        {
            _activity = activity;

            _items = items;
            AppHelper = inAppHelper;

        }

        public override int Count
        {
            get
            {
                return _items.Count();
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // The id is the Address string's hash widened to long, so rows with the same address
            // share an id, and Address must not be null here.
            return (_items[position].Address).GetHashCode();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ListViewRow_CurrentConnections, parent, false);
            try
            {
                TextView txtA = view.FindViewById<TextView>(Resource.Id.label);
                TextView txtD = view.FindViewById<TextView>(Resource.Id.description);

                DFCurrentConnectionItem conn = _items[position];
                String detect = "";
                // Sessions with remote ports 80 and 443 build " (tcp-80) (tcp-443)", which Trim
                // turns into "(tcp-80) (tcp-443)"; with no sessions the description is empty.
                foreach (var t in conn.Sessions)
                {
                    detect += " (tcp-" + t.RemotePort + ")";
                }
                txtA.Text = conn.Address;
                txtD.Text = detect.Trim();
                return view;

            }
            catch (Exception e)
            {
                // An exception leaves the view as it was, so a recycled row can keep an earlier
                // item's texts.
                return view;
            }
        }
    }
}
