/*
 * Provides the About screen and a set of ListView adapters that turn device, link and monitoring
 * records into two-line rows. AboutActivity inflates its layout and takes the shared helper from
 * the application object. It wires tap handlers that open web addresses through view intents, and
 * binds its link list through ListViewAdapter_AboutBoxLinks. Every adapter follows the same
 * pattern: it keeps the activity for inflation, exposes its backing list as _items and reports
 * Count from that list. It also returns null from GetItem, derives a row id by hashing item
 * fields, and fills a recycled or freshly inflated row in GetView. The device adapters also show
 * or hide status icons based on values in each item.
 */
namespace Solnedor.And.DF719
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Support.Design.Widget;
    using Android.Support.V7.App;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Collections.Generic;

    using Solnedor.Prt.Crypto;
    using System.Collections.ObjectModel;
    using Solnedor.And.Common;
    using Solnedor.NS.DF719.AppHelper;
    using Solnedor.NS.NDE;
    using Solnedor.Prt.Common;
    using Solnedor.Prt.NetTools;

    /// <summary>
    /// Screen listing the about-box links. It depends on the Application being a MainApplication,
    /// because OnCreate reads the shared helper from it.
    /// </summary>
    [Activity(Label = "About")]
    public class AboutActivity : DFAppCompatActivity
    {
        /// <summary>
        /// Shared helper taken from the application object in OnCreate; it supplies the
        /// serial-number web address and the link list.
        /// </summary>
        public Solnedor.And.DF719.AppHelper.AppHelperAnd AppHelper;

        public ListView listView1;
        /// <summary>
        /// Kept as a field because the list's click handler reads adapter._items by position
        /// instead of calling GetItem, which returns null.
        /// </summary>
        public ListViewAdapter_AboutBoxLinks adapter;
        public FloatingActionButton fabBack;
        public TextView textSN;

        private SynchronizationContext CurrentSyncContext = SynchronizationContext.Current;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_about);

            // The 'as' cast yields null if the application object is of another type, and the
            // dereference that follows then throws.
            AppHelper = (this.Application as MainApplication).AppHelper;

            textSN = FindViewById<TextView>(Resource.Id.textView31);
            // Tapping the text parses AppHelper.SNWebAddress into a URI and starts an ACTION_VIEW
            // intent, leaving the system to choose the app that opens it.
            textSN.Click += (e, @as) => { Android.Net.Uri uri = Android.Net.Uri.Parse(AppHelper.SNWebAddress); Intent intent = new Intent(Intent.ActionView); intent.SetData(uri); StartActivity(intent); };

            listView1 = FindViewById<ListView>(Resource.Id.listView1);
            // The handler is attached before the adapter exists, which works because it reads the
            // adapter field only when a click arrives, and by then the field is set below.
            // e.Position indexes straight into the backing list.
            listView1.ItemClick += (sender, e) =>
            {
                Solnedor.NS.DF719.AppHelper.DFLinkRecord item = adapter._items[e.Position];

                // Each link record's Ref becomes the intent's data URI; if no installed app
                // handles that URI, StartActivity throws ActivityNotFoundException.
                Android.Net.Uri uri = Android.Net.Uri.Parse(item.Ref);
                Intent intent = new Intent(Intent.ActionView);
                intent.SetData(uri);
                StartActivity(intent);
            };

            // The list returned by GetAboutBoxLinks is stored as the adapter's _items without
            // being copied, so row positions match indexes into it.
            adapter = new ListViewAdapter_AboutBoxLinks(this, AppHelper.GetAboutBoxLinks(), AppHelper);
            listView1.Adapter = adapter;
            adapter.NotifyDataSetChanged();

            fabBack = FindViewById<FloatingActionButton>(Resource.Id.fabBack);
            // The floating back button defers to the inherited DoBackClick.
            fabBack.Click += (e, @as) => {
                DoBackClick();
            };
            BackIntentDefaultType = typeof(MainActivity);
        }
    }

    /// <summary>
    /// Adapter for discovered network devices. Each row shows the address of the first local
    /// endpoint of the device's first interface, and the detector results for that endpoint as
    /// text.
    /// </summary>
    class ListViewAdapter_CurrentDevices : Android.Widget.BaseAdapter
    {
        private Solnedor.And.DF719.AppHelper.AppHelperAnd AppHelper;

        private Android.App.Activity _activity;
        public List<DFNetworkDevice> _items;

        public ListViewAdapter_CurrentDevices(Android.App.Activity activity, List<DFNetworkDevice> items, Solnedor.And.DF719.AppHelper.AppHelperAnd inAppHelper)
        {
            _activity = activity;
            _items = items;
            AppHelper = inAppHelper;
        }

        public override int Count
        {
            get { return _items.Count(); }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // Row id is the hash of the first interface's first endpoint address. The
            // null-conditional chain turns a device with no interface, no endpoint or a null
            // address into id 0, so several such devices share that id.
            return _items[position].Interfaces.FirstOrDefault()?.LocalEndPoints.FirstOrDefault()?.AddressStr.GetHashCode() ?? 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses the recycled row when the ListView passes one; otherwise it inflates a new
            // row without attaching it to parent, since the ListView attaches it itself.
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ListViewRow_CurrentDevices, parent, false);
            try
            {
                TextView textView1 = view.FindViewById<TextView>(Resource.Id.textView31);
                TextView textView2 = view.FindViewById<TextView>(Resource.Id.textView101);

                DFNetworkDevice item = _items[position];

                textView1.Text = item.Interfaces.FirstOrDefault()?.LocalEndPoints.FirstOrDefault()?.AddressStr;
                // Follows the same first-interface, first-endpoint path as the id; when that path
                // breaks, null detector infos are passed to GetResultListAsString.
                textView2.Text = AppHelper.GetResultListAsString(item.Interfaces.FirstOrDefault()?.LocalEndPoints.FirstOrDefault()?.DetectorInfos);
                return view;
            }
            catch (Exception)
            {
                // If filling fails, the row is returned with whatever its views already held,
                // which for a recycled row is the earlier item's content.
                return view;
            }
        }
    }

    /// <summary>
    /// Adapter for the about-box link records; each row shows a title and a text, with both status
    /// icons hidden.
    /// </summary>
    public class ListViewAdapter_AboutBoxLinks : Android.Widget.BaseAdapter
    {
        private Solnedor.And.DF719.AppHelper.AppHelperAnd AppHelper;

        private Android.App.Activity _activity;
        public List<DFLinkRecord> _items;

        public ListViewAdapter_AboutBoxLinks(Android.App.Activity activity, List<DFLinkRecord> items, Solnedor.And.DF719.AppHelper.AppHelperAnd inAppHelper)
        {
            _activity = activity;
            _items = items;
            AppHelper = inAppHelper;
        }

        public override int Count
        {
            get { return _items.Count(); }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // Row id is the hash of the title, so links with equal titles get equal ids.
            return _items[position].Title.GetHashCode();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ListViewRow_DF2Line, parent, false);
            try
            {
                TextView textView1 = view.FindViewById<TextView>(Resource.Id.textView31);
                TextView textView2 = view.FindViewById<TextView>(Resource.Id.textView101);
                ImageView imageView3 = view.FindViewById<ImageView>(Resource.Id.imageView3);
                // Hides both icons of the shared two-line row layout, since link rows use none;
                // doing it on every call also clears icons left on a recycled row.
                imageView3.Visibility = ViewStates.Gone;
                ImageView imageView4 = view.FindViewById<ImageView>(Resource.Id.imageView4);
                imageView4.Visibility = ViewStates.Gone;

                DFLinkRecord item = _items[position];

                textView1.Text = item.Title;
                textView2.Text = item.Text;

                return view;
            }
            catch (Exception)
            {
                return view;
            }
        }

    }

    /// <summary>
    /// Adapter for forwarding-database results: one row per device, listing each port and the MAC
    /// address seen on it.
    /// </summary>
    public class ListViewAdapter_DeviceSnmpFDB : Android.Widget.BaseAdapter
    {
        private Solnedor.And.DF719.AppHelper.AppHelperAnd AppHelper;

        private Android.App.Activity _activity;
        public List<Solnedor.NS.NDE.DFFDBConnection> _items;
        /// <summary>
        /// Display metrics are read once in the constructor and consulted in every GetView to
        /// choose the name length limit.
        /// </summary>
        private Android.Util.DisplayMetrics _dm;

        public ListViewAdapter_DeviceSnmpFDB(Android.App.Activity activity, List<Solnedor.NS.NDE.DFFDBConnection> items, Solnedor.And.DF719.AppHelper.AppHelperAnd inAppHelper)
        {
            _activity = activity;
            _items = items;
            AppHelper = inAppHelper;
            _dm = _activity.ApplicationContext.Resources.DisplayMetrics;
        }

        public override int Count
        {
            get { return _items.Count(); }
        }


        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return _items[position].device.DeviceID.GetHashCode();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ListViewRow_DF2Line, parent, false);
            try
            {
                // Limit passed to GetStringLtdLen for the first interface name: 24 by default, 36
                // when the display is more than 1.2 times wider than tall. For 1920x1080, 1920 >
                // 1296 gives 36; for 1080x1920 it stays 24.
                int pppTextColumnMax = 24;
                if ((((double)_dm.WidthPixels) > (((double)_dm.HeightPixels) * 1.2)))
                {
                    pppTextColumnMax = 36;
                }

                TextView textView1 = view.FindViewById<TextView>(Resource.Id.textView31);
                // Both texts are cleared first because textView2 is built by appending and the row
                // may be recycled.
                textView1.Text = "";
                TextView textView2 = view.FindViewById<TextView>(Resource.Id.textView101);
                textView2.Text = "";
                ImageView imageView3 = view.FindViewById<ImageView>(Resource.Id.imageView3);
                imageView3.Visibility = ViewStates.Gone;
                ImageView imageView4 = view.FindViewById<ImageView>(Resource.Id.imageView4);
                imageView4.Visibility = ViewStates.Gone;

                Solnedor.NS.NDE.DFFDBConnection item = _items[position];

                textView1.Text = item.device.DeviceID + " (" + item.device.Location + ")";

                // Each connection adds two lines: the port type, '#', the port and '<-' with the
                // shortened first interface name, then a tab-indented MAC with ': +N' when N more
                // interfaces share it. Three interfaces give ': +2'. A null list makes the count
                // comparison false, so no suffix is added. A CR LF separator goes before every
                // entry except the first, found by the text still being empty.
                foreach (var macInfo in item.connections)
                {
                    // A port is labelled an uplink only if it appears in the device's
                    // UpLinksPortNumbers.
                    var portTypeStr = item.device.UpLinksPortNumbers.Contains(macInfo.Port) ? "UpLink" : "PORT";
                    textView2.Text +=
                        (textView2.Text == ""?"":"\r\n") + portTypeStr
                        + " #" + macInfo.Port
                        + " <- "
                        + DFHelperPRT.GetStringLtdLen((DFHelperPRT.IsNull(macInfo.InterfacesWithMAC?.FirstOrDefault(), "")), pppTextColumnMax)
                        + "\r\n\t" + macInfo.MAC + (macInfo.InterfacesWithMAC?.Count() > 1 ? ": +" + (macInfo.InterfacesWithMAC.Count() - 1).ToString() : "");
                }
                // A non-empty Message goes on its own line after the port list.
                if (item.Message != "") textView2.Text += "\r\n" + item.Message;

                return view;
            }
            catch (Exception)
            {
                return view;
            }
        }

    }
    /// <summary>
    /// Adapter for storage entries read over SNMP. It shows the name and type, the size and used
    /// amounts, the usage percent, and a warning icon driven by that percent.
    /// </summary>
    public class ListViewAdapter_DeviceSnmpDisks : Android.Widget.BaseAdapter
    {
        private Solnedor.And.DF719.AppHelper.AppHelperAnd AppHelper;

        private Android.App.Activity _activity;
        public List<Solnedor.NS.NDE.DFSnmpDeviceDisk> _items;

        public ListViewAdapter_DeviceSnmpDisks(Android.App.Activity activity, List<Solnedor.NS.NDE.DFSnmpDeviceDisk> items, Solnedor.And.DF719.AppHelper.AppHelperAnd inAppHelper)
        {
            _activity = activity;
            _items = items;
            AppHelper = inAppHelper;
        }

        public override int Count
        {
            get { return _items.Count(); }
        }


        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // Row id is the hash of the entry's Index.
            return _items[position].Index.GetHashCode();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ListViewRow_DF2Line, parent, false);
            try
            {
                TextView textView1 = view.FindViewById<TextView>(Resource.Id.textView31);
                TextView textView2 = view.FindViewById<TextView>(Resource.Id.textView101);
                ImageView imageView3 = view.FindViewById<ImageView>(Resource.Id.imageView3);
                imageView3.Visibility = ViewStates.Gone;
                ImageView imageView4 = view.FindViewById<ImageView>(Resource.Id.imageView4);
                imageView4.Visibility = ViewStates.Gone;

                Solnedor.NS.NDE.DFSnmpDeviceDisk item = _items[position];

                textView1.Text = item.Name + " (" + item.TypeStr + ")";
                textView2.Text =
                    "Size/Used:\t\t" + item.SizeStr + "/" + item.UsedStr + "\r\n";
                textView2.Text +=
                    "Used %:\t\t\t" + item.UsedProc + "\r\n";

                // UsedProc is a string parsed with double.TryParse under the current culture. If
                // parsing fails, no icon shows, because imageView3 was hidden above.
                double used;
                if (double.TryParse(item.UsedProc, out used))
                {
                    // The two bands exclude each other: above 75 up to and including 90 gives a
                    // yellow warning, above 90 a red one. So 75 shows nothing, 80 shows yellow and
                    // 90.5 shows red.
                    if(used > 75 && used<=90)
                    {
                        imageView3.SetImageDrawable(Android.Support.V4.Content.ContextCompat.GetDrawable(_activity.BaseContext, Resource.Drawable.ic_warning_black_24dp));
                        imageView3.SetColorFilter(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(_activity.BaseContext, Resource.Color.Yellow)));
                        imageView3.Visibility = ViewStates.Visible;
                    }
                    if (used > 90)
                    {
                        imageView3.SetImageDrawable(Android.Support.V4.Content.ContextCompat.GetDrawable(_activity.BaseContext, Resource.Drawable.ic_warning_black_24dp));
                        imageView3.SetColorFilter(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(_activity.BaseContext, Resource.Color.Red)));
                        imageView3.Visibility = ViewStates.Visible;
                    }
                }
                return view;
            }
            catch (Exception)
            {
                return view;
            }
        }

    }

    /// <summary>
    /// Adapter for network interfaces read over SNMP. It shows index, name, MAC, link speed,
    /// traffic and addresses, with icons set from the administrative and operational states.
    /// </summary>
    public class ListViewAdapter_DeviceSnmpInterfaces : Android.Widget.BaseAdapter
    {
        private Solnedor.And.DF719.AppHelper.AppHelperAnd AppHelper;

        private Android.App.Activity _activity;
        public List<Solnedor.NS.NDE.DFSnmpDeviceInterface> _items;

        public ListViewAdapter_DeviceSnmpInterfaces(Android.App.Activity activity, List<Solnedor.NS.NDE.DFSnmpDeviceInterface> items, Solnedor.And.DF719.AppHelper.AppHelperAnd inAppHelper)
        {
            _activity = activity;
            _items = items;
            AppHelper = inAppHelper;
        }

        public override int Count
        {
            get { return _items.Count(); }
        }


        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return _items[position].Index.GetHashCode();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Uses its own row layout, ListViewRow_SnmpInterface, which carries the same text and
            // image ids as the two-line layout.
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ListViewRow_SnmpInterface, parent, false);
            try
            {
                TextView textView1 = view.FindViewById<TextView>(Resource.Id.textView31);
                TextView textView2 = view.FindViewById<TextView>(Resource.Id.textView101);
                ImageView imageView3 = view.FindViewById<ImageView>(Resource.Id.imageView3);
                imageView3.Visibility = ViewStates.Gone;
                ImageView imageView4 = view.FindViewById<ImageView>(Resource.Id.imageView4);
                imageView4.Visibility = ViewStates.Gone;

                Solnedor.NS.NDE.DFSnmpDeviceInterface item = _items[position];

                textView1.Text = "#" + item.Index + " " + item.Name;
                textView2.Text = "";
                // The MAC is added to the title only when bytes exist. BitConverter.ToString
                // writes them as hyphen-separated hex pairs, so bytes 00 1A 2B become '00-1A-2B'.
                if(item.MACbytes.Length!=0) textView1.Text += "\r\n" + BitConverter.ToString(item.MACbytes);
                // Speeds are formatted by DFNetCalc.BitsToShortString; the bandwidth line shows
                // inbound, then outbound, separated by a slash.
                textView2.Text =
                    "Link, bits/sec:\t" + DFNetCalc.BitsToShortString(item.LinkSpeed) + "\r\n";
                textView2.Text +=
                    "BW, bits/sec:\t" + DFNetCalc.BitsToShortString(item.InBWbitsPerSecond) + " / " + DFNetCalc.BitsToShortString(item.OutBWbitsPerSecond) + "\r\n";

                // Each address string gets its own tab-indented line.
                foreach (var ip in item.AddressesStr)
                {
                    textView2.Text +=
                        "\t" + ip + "\r\n";
                }
                // State codes are compared as strings. AdminState '1' with OperState '1' gets a
                // green network icon, and AdminState '1' with any other OperState a red warning.
                // AdminState '2' gets a gray help icon; any other AdminState leaves both icons
                // hidden.
                if (item.AdminState == "1")
                {
                    if(item.OperState=="1")
                    {
                        imageView3.SetImageDrawable(Android.Support.V4.Content.ContextCompat.GetDrawable(_activity.BaseContext, Resource.Drawable.ic_network_black_24dp));
                        imageView3.SetColorFilter(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(_activity.BaseContext, Resource.Color.GreenYellow)));
                        imageView3.Visibility = ViewStates.Visible;

                        // While the interface is up, a second yellow icon marks it when either
                        // direction's bandwidth string is exactly '0'; a value such as '0.0' would
                        // not match.
                        if(item.InBWbitsPerSecond=="0" || item.OutBWbitsPerSecond == "0")
                        {
                            imageView4.SetImageDrawable(Android.Support.V4.Content.ContextCompat.GetDrawable(_activity.BaseContext, Resource.Drawable.ic_highlight_off_black_24dp));
                            imageView4.SetColorFilter(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(_activity.BaseContext, Resource.Color.Yellow)));
                            imageView4.Visibility = ViewStates.Visible;
                        }
                    } else
                    {
                        imageView3.SetImageDrawable(Android.Support.V4.Content.ContextCompat.GetDrawable(_activity.BaseContext, Resource.Drawable.ic_warning_black_24dp));
                        imageView3.SetColorFilter(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(_activity.BaseContext, Resource.Color.Red)));
                        imageView3.Visibility = ViewStates.Visible;
                    }
                }
                if (item.AdminState == "2")
                {
                    imageView3.SetImageDrawable(Android.Support.V4.Content.ContextCompat.GetDrawable(_activity.BaseContext, Resource.Drawable.ic_help_black_24dp));
                    imageView3.SetColorFilter(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(_activity.BaseContext, Resource.Color.Gray)));
                    imageView3.Visibility = ViewStates.Visible;
                }
                return view;
            }
            catch (Exception)
            {
                return view;
            }
        }

    }


    /// <summary>
    /// Adapter for the services detected on a device, showing a full application name and a
    /// type-port-name line.
    /// </summary>
    public class ListViewAdapter_DeviceServices : Android.Widget.BaseAdapter
    {
        private Solnedor.And.DF719.AppHelper.AppHelperAnd AppHelper;

        private Android.App.Activity _activity;
        public List<Solnedor.NS.AppFinder.DFDetectorInfo> _items;

        public ListViewAdapter_DeviceServices(Android.App.Activity activity, List<Solnedor.NS.AppFinder.DFDetectorInfo> items, Solnedor.And.DF719.AppHelper.AppHelperAnd inAppHelper)
        {
            _activity = activity;
            _items = items;
            AppHelper = inAppHelper;
        }

        public override int Count
        {
            get { return _items.Count(); }
        }


        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // Row id hashes App, Type and Port joined with colons, so two entries that differ only
            // in other fields share an id.
            return (_items[position].App+":"+_items[position].Type+":"+_items[position].Port).GetHashCode();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ListViewRow_DF2Line, parent, false);
            try
            {
                TextView textView1 = view.FindViewById<TextView>(Resource.Id.textView31);
                TextView textView2 = view.FindViewById<TextView>(Resource.Id.textView101);

                Solnedor.NS.AppFinder.DFDetectorInfo item = _items[position];

                // Both names come from AppHelper lookups keyed by Type and Port.
                textView1.Text = AppHelper.GetAppNameFull(item.Type, item.Port);
                var shortName = AppHelper.GetAppNameShort(item.Type, item.Port);

                // The subtitle is TypeStr, a dash and the port, then in parentheses App, or the
                // short name when App is empty. TypeStr 'TCP', Port 22, App '' and short name
                // 'SSH' give 'TCP-22 (SSH)'.
                textView2.Text = item.TypeStr + "-" + item.Port+" ("+(item.App=="" ? shortName: item.App) +")";
                return view;
            }
            catch (Exception)
            {
                return view;
            }
        }

    }
    /// <summary>
    /// Adapter for the title-subtitle details of one device. It also holds that device so the SSL
    /// row can flag expired certificates.
    /// </summary>
    public class ListViewAdapter_DeviceInfo : Android.Widget.BaseAdapter
    {
        private Solnedor.And.DF719.AppHelper.AppHelperAnd AppHelper;

        private Android.App.Activity _activity;
        /// <summary>
        /// May be null, in which case the SSL expiry check is skipped.
        /// </summary>
        private DFNetworkDevice _device = null;
        /// <summary>
        /// Count and every row read this collection directly at call time.
        /// </summary>
        public ObservableCollection<DFSimpleListItem2> _items;

        public ListViewAdapter_DeviceInfo(Android.App.Activity activity, ObservableCollection<DFSimpleListItem2> items, Solnedor.And.DF719.AppHelper.AppHelperAnd inAppHelper, DFNetworkDevice inDevice)
        {
            _activity = activity;
            _items = items;
            AppHelper = inAppHelper;
            _device = inDevice;
        }

        public override int Count
        {
            get { return _items.Count(); }
        }


        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return _items[position].Title.GetHashCode();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ListViewRow_DF2Line, parent, false);
            try
            {
                TextView textView1 = view.FindViewById<TextView>(Resource.Id.textView31);
                TextView textView2 = view.FindViewById<TextView>(Resource.Id.textView101);
                ImageView imageView3 = view.FindViewById<ImageView>(Resource.Id.imageView3);
                imageView3.Visibility = ViewStates.Gone;

                DFSimpleListItem2 item = _items[position];

                textView1.Text = item.Title;
                textView2.Text = item.Subtitle;

                // The expiry check runs only for the row whose title is exactly 'SSL', matched
                // case-sensitively.
                if (textView1.Text == "SSL")
                {
                    DateTime? certexpitreWarn = null;
                    // Holds the lock on SslInfoResults while scanning, so the scan excludes other
                    // code that locks the same list. Min over the nullable NotAfter values skips
                    // nulls. It yields null when the list is empty or no result has a certificate,
                    // which leaves the icon hidden.
                    if (_device != null) lock (_device.SslInfoResults) certexpitreWarn = _device.SslInfoResults.Min((aaa) => aaa?.Cert?.NotAfter);
                    // Only a certificate already past its NotAfter, compared with the local
                    // DateTime.Now, shows the red warning; a certificate that expires soon does
                    // not.
                    if (certexpitreWarn.HasValue)
                        if (certexpitreWarn < DateTime.Now)
                        {
                            imageView3.SetImageDrawable(Android.Support.V4.Content.ContextCompat.GetDrawable(_activity.BaseContext, Resource.Drawable.ic_warning_black_24dp));
                            imageView3.SetColorFilter(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(_activity.BaseContext, Resource.Color.Red)));
                            imageView3.Visibility = ViewStates.Visible;
                        }
                }
                return view;
            }
            catch (Exception)
            {
                return view;
            }
        }

    }
}
