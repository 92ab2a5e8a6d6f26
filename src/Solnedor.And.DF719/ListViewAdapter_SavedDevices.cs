/*
 * Adapter that shows one row per saved network device, using only the first local endpoint of its
 * first interface. The label is that endpoint's address, and the description is the helper's text
 * for its detector results. Other interfaces and endpoints are not shown, and the caller's list is
 * read directly.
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
using Solnedor.NS.AppFinder;
using Solnedor.NS.DF719.AppHelper;
using Solnedor.And.DF719.AppHelper;

namespace Solnedor.And.DF719
{
    class ListViewAdapter_SavedDevices : BaseAdapter
    {

        private AppHelperAnd AppHelper;

        private Activity _activity;

        /// <summary>
        /// The caller's list itself; Count and GetView read it directly, so changes to it show
        /// after NotifyDataSetChanged.
        /// </summary>
        public List<DFNetworkDevice> _items;

        public ListViewAdapter_SavedDevices(Activity activity, List<DFNetworkDevice> items, AppHelperAnd inAppHelper)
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
            // Id comes from the address string's hash, so two rows with the same address share an
            // id; a device with no interface or endpoint gets 0.
            return (_items[position].Interfaces.FirstOrDefault()?.LocalEndPoints.FirstOrDefault()?.AddressStr)?.GetHashCode() ?? 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses convertView when given; otherwise inflates a row without attaching it,
            // because the ListView attaches rows itself.
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ListViewRow_SavedDevices, parent, false);
            try
            {
                TextView txtA = view.FindViewById<TextView>(Resource.Id.label);
                TextView txtD = view.FindViewById<TextView>(Resource.Id.description);
                DFNetworkDevice inf = _items[position];
                String detect = "";
                // With no interface or endpoint the loop has nothing to add and the row shows
                // empty texts.
                foreach (var t in inf.Interfaces.FirstOrDefault()?.LocalEndPoints.FirstOrDefault()?.DetectorInfos ?? new List<DFDetectorInfo>())
                {
                    detect += " (" + t.TypeStr + "-" + t.Port + ")";
                }
                // The ?. chain yields null when Interfaces is empty or the first interface has no
                // endpoints; Interfaces itself must be non-null.
                txtA.Text = inf.Interfaces.FirstOrDefault()?.LocalEndPoints.FirstOrDefault()?.AddressStr;
                // In that same case GetResultListAsString receives null.
                txtD.Text = AppHelper.GetResultListAsString(inf.Interfaces.FirstOrDefault()?.LocalEndPoints.FirstOrDefault()?.DetectorInfos);
                return view;

            }
            catch (Exception e)
            {
                // On an exception the view is returned as it was, possibly still showing an
                // earlier device's texts.
                return view;
            }
        }
    }
}
