/*
 * Lets the user switch single detectors of the selected detector set on or off and persist the
 * change. The adapter gets the selected set's own Detectors list. The All, None and Invert labels
 * and the list clicks therefore change Enabled on those same objects, call NotifyDataSetChanged to
 * redraw the rows, then save all sets through SaveDetectors in the background. Each label turns
 * light grayish while its save runs and back to grayish green when the save's continuation runs on
 * the UI thread.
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
using System.Threading;
using Android.Content.Res;
using Android.Support.V4.App;
using Solnedor.And.Ads;
using Android.Gms.Ads;
using Android.Location;
using Android.Support.V7.Widget;
using Solnedor.And.DF719.AppHelper;
using Solnedor.And.Common;
using Solnedor.NS.DF719.AppHelper;
using System.Threading.Tasks;
using Solnedor.NS.AppFinder;

namespace Solnedor.And.DF719
{
    [Activity(Label = "Detectors")]
    public class DetectorsActivity : DFAppCompatActivity
    {
        public AppHelperAnd AppHelper;

        public ListView listView1;

        /// <summary>
        /// Holds the same list object as the selected set's Detectors, so toggling an item here
        /// changes what SaveDetectorSets writes.
        /// </summary>
        private ListViewAdapter_SelectDetectors adapter;

        public TextView txtHeader;

        public TextView txtAll;
        public TextView txtNone;
        public TextView txtInvert;
        public FloatingActionButton fabBack;

        public FloatingActionButton fabRefresh;

        private SynchronizationContext CurrentSyncContext = SynchronizationContext.Current;
                
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_detectors);
            AppHelper = ((MainApplication)Application).AppHelper;

            txtHeader = FindViewById<TextView>(Resource.Id.textView1);
            // The header and each lookup below match the set by the name from GetSelectedSetName,
            // so a set with that name must exist; otherwise FirstOrDefault returns null and
            // reading Detectors throws.
            txtHeader.Text = AppHelper.GetSelectedSetName();
            txtAll = FindViewById<TextView>(Resource.Id.txtAll);
            txtAll.Click += (e, ea) =>
            {
                txtAll.SetTextColor(new Color(ContextCompat.GetColor(BaseContext, Resource.Color.light_grayish_color)));
                foreach (var t in AppHelper.DetectorSets.Where(aaa => aaa.Name == AppHelper.GetSelectedSetName()).FirstOrDefault().Detectors)
                {
                    t.Enabled = true;
                }
                adapter.NotifyDataSetChanged();
                // The continuation runs on the UI thread's context because it changes a view's
                // color; the None and Invert handlers do the same.
                SaveDetectors().ContinueWith(result => {

                    txtAll.SetTextColor(new Color(ContextCompat.GetColor(BaseContext, Resource.Color.grayish_green)));
                }, TaskScheduler.FromCurrentSynchronizationContext());
            };
            txtNone = FindViewById<TextView>(Resource.Id.txtNone);
            txtNone.Click += (e, ea) =>
            {
                txtNone.SetTextColor(new Color(ContextCompat.GetColor(BaseContext, Resource.Color.light_grayish_color)));
                foreach (var t in AppHelper.DetectorSets.Where(aaa => aaa.Name == AppHelper.GetSelectedSetName()).FirstOrDefault().Detectors)
                {
                    t.Enabled = false;
                }
                adapter.NotifyDataSetChanged();
                SaveDetectors().ContinueWith(result => {

                    txtNone.SetTextColor(new Color(ContextCompat.GetColor(BaseContext, Resource.Color.grayish_green)));
                }, TaskScheduler.FromCurrentSynchronizationContext());
            };
            txtInvert = FindViewById<TextView>(Resource.Id.txtInvert);
            txtInvert.Click += (e, ea) =>
            {
                txtInvert.SetTextColor(new Color(ContextCompat.GetColor(BaseContext, Resource.Color.light_grayish_color)));
                foreach (var t in AppHelper.DetectorSets.Where(aaa => aaa.Name == AppHelper.GetSelectedSetName()).FirstOrDefault().Detectors)
                {
                    // Invert flips each detector on its own, so three detectors that are on, off
                    // and on become off, on and off.
                    t.Enabled = !t.Enabled;
                }
                adapter.NotifyDataSetChanged();
                SaveDetectors().ContinueWith(result => {

                    txtInvert.SetTextColor(new Color(ContextCompat.GetColor(BaseContext, Resource.Color.grayish_green)));
                }, TaskScheduler.FromCurrentSynchronizationContext());
            };

            fabBack = FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.fabBack);
            fabBack.Click += FabBack_Click;
            
            listView1 = FindViewById<ListView>(Resource.Id.listView1);
            listView1.ItemClick += ListView1_ItemClick;
            // Clicks are only dispatched after OnCreate returns, so adapter is set by the time the
            // handlers above use it.
            adapter = new ListViewAdapter_SelectDetectors(this, AppHelper.DetectorSets.FirstOrDefault(d=>d.Name == AppHelper.GetSelectedSetName()).Detectors, AppHelper);
            listView1.Adapter = adapter;
            adapter.NotifyDataSetChanged();

            BackIntentDefaultType = typeof(SearchActivity);
        }

        /// <summary>
        /// The clicked position indexes _items directly, which lines up because Count is
        /// _items.Count; GetItem returns null and plays no part here.
        /// </summary>
        private void ListView1_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var item = adapter._items[e.Position];
            item.Enabled = !item.Enabled;
            adapter.NotifyDataSetChanged();
            SaveDetectors().ContinueWith(result => {
            });
        }

        private void FabBack_Click(object sender, EventArgs e)
        {
            DoBackClick();
        }

        /// <summary>
        /// Runs SaveDetectorSets on a thread-pool thread, then sleeps 100 ms before the task
        /// completes, so callers' continuations, and with them the restored label colors, come at
        /// least 100 ms after the save.
        /// </summary>
        private async Task SaveDetectors()
        {
            await Task.Run(() => {
                AppHelper.SaveDetectorSets();
                System.Threading.Thread.Sleep(100);
            });
        }
    }
    /// <summary>
    /// Binds DFDetectorInfo items to ListViewRow_SelectDetectors rows: full app name as label,
    /// TypeStr and Port as description, App as extra text and Enabled as the checkbox.
    /// </summary>
    public class ListViewAdapter_SelectDetectors : BaseAdapter
    {

        private AppHelperAnd AppHelper;

        private Activity _activity;

        public List<DFDetectorInfo> _items;

        public ListViewAdapter_SelectDetectors(Activity activity, List<DFDetectorInfo> items, AppHelperAnd inAppHelper)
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
            // The id is the GetHashCode of the combined Type, Port and App value, widened from int
            // to long, so equal combinations share an id.
            return (_items[position].Type + _items[position].Port + _items[position].App).GetHashCode();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled convertView is refilled in place; otherwise a row is inflated with
            // attachToRoot false because the ListView attaches rows itself.
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ListViewRow_SelectDetectors, parent, false);
            try
            {
                TextView txtA = view.FindViewById<TextView>(Resource.Id.label);
                TextView txtD = view.FindViewById<TextView>(Resource.Id.description);
                TextView txtDD = view.FindViewById<TextView>(Resource.Id.ddns);
                CheckBox ch = view.FindViewById<CheckBox>(Resource.Id.checkBox1);
                DFDetectorInfo ind = _items[position];
                txtA.Text = AppHelper.GetAppNameFull(ind.Type, ind.Port);
                // A detector with Port 22 shows as its TypeStr followed by "-22".
                txtD.Text = ind.TypeStr + "-" + ind.Port;
                txtDD.Text = ind.App;
                ch.Checked = ind.Enabled;

                return view;

            }
            catch (Exception e)
            {
                // On any exception the view comes back as it was, so a recycled row can keep texts
                // from an earlier item.
                return view;
            }
        }
    }
}
