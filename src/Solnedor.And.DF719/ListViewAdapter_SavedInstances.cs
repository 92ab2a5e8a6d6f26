/*
 * Adapter that shows one row per saved instance: its address as label and the helper's text for
 * its detector results as description. The caller's list is held directly, so Count and the rows
 * follow its current contents.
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
using Newtonsoft.Json;
using Solnedor.And.CL.Telnet;

namespace Solnedor.And.DF719
{
    public class ListViewAdapter_SavedInstances : BaseAdapter
    {

        private AppHelperAnd AppHelper;

        private Activity _activity;

        public List<DFSavedInstance> _items;

        public ListViewAdapter_SavedInstances(Activity activity, List<DFSavedInstance> items, AppHelperAnd inAppHelper)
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
            // The id is the hash of AddressStr widened to long; equal addresses give equal ids,
            // and AddressStr must not be null here.
            return (_items[position].AddressStr).GetHashCode();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Recycled rows are refilled; new ones are inflated with attachToRoot false because
            // the ListView attaches rows itself.
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ListViewRow_SavedInstances, parent, false);
            try
            {
                TextView txtA = view.FindViewById<TextView>(Resource.Id.label);
                TextView txtD = view.FindViewById<TextView>(Resource.Id.description);
                DFSavedInstance inst = _items[position];

                txtA.Text = inst.AddressStr;
                txtD.Text = AppHelper.GetResultListAsString(inst.DetectorInfos);
                return view;

            }
            catch (Exception e)
            {
                // On an exception the view is returned as it was, possibly still showing an
                // earlier instance's texts.
                return view;
            }
        }
    }
}
