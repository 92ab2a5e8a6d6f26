using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Widget;
using Solnedor.And.Common;
using Solnedor.And.DF719.AppHelper;
using Solnedor.NS.AppFinder;
using Solnedor.NS.DF719.AppHelper;
using Solnedor.NS.NDE;
using Solnedor.Prt.NetTools;

namespace Solnedor.And.DF719
{
    /// <summary>
    /// The search screen: scans the target (an address or a subnet) with the enabled detectors of
    /// the selected set and lists each address that answers.
    /// </summary>
    [Activity(Label = "Search")]
    public class SearchActivity : DFAppCompatActivity
    {
        public AppHelperAnd AppHelper;
        public TextView txtTargetNetwork;
        public TextView txtTargetCount;
        public TextView txtDetectorSetName;
        public TextView txtProgress;
        public ProgressBar progressBar1;
        public ListView listView1;
        public ListViewAdapter_SearchResult adapter;
        public List<DFSearchResultItem> Results = new List<DFSearchResultItem>();
        public DF719BatchAppSearcher searcher;

        /// <summary>The most addresses one search takes from the target.</summary>
        public const int MaxTargets = 4096;
        private static DF729MacDataProvider MacData;
        private SynchronizationContext CurrentSyncContext = SynchronizationContext.Current;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_search);
            AppHelper = ((MainApplication)Application).AppHelper;
            if (MacData == null)
            {
                MacData = new DF729MacDataProvider();
                MacData.LoadData();
            }

            txtTargetNetwork = FindViewById<TextView>(Resource.Id.txtTargetNetwork);
            txtTargetCount = FindViewById<TextView>(Resource.Id.txtTargetCount);
            txtTargetNetwork.Click += (s, e) =>
            {
                DFPopoverAskString vl_ask = new DFPopoverAskString();
                vl_ask.OnValueValidate += ValidateTarget;
                vl_ask.ShowAskString("Target", "An address or a subnet, e.g. 192.168.1.0/24", AppHelper.SearchTarget, txtTargetNetwork, SetTarget, this, Resource.Id.rootView);
            };
            if (AppHelper.SearchTarget == "") AppHelper.SearchTarget = GetDefaultTarget();
            SetTarget(AppHelper.SearchTarget);

            txtDetectorSetName = FindViewById<TextView>(Resource.Id.txtDetectorSetName);
            txtDetectorSetName.Text = AppHelper.GetSelectedSetName();
            txtDetectorSetName.Click += (s, e) => StartActivity(new Intent(this, typeof(DetectorsActivity)));

            txtProgress = FindViewById<TextView>(Resource.Id.txtProgress);
            progressBar1 = FindViewById<ProgressBar>(Resource.Id.progressBar1);
            listView1 = FindViewById<ListView>(Resource.Id.listView1);
            adapter = new ListViewAdapter_SearchResult(this, Results, AppHelper, ((MainApplication)Application).telnetSessions);
            listView1.Adapter = adapter;
            listView1.ItemClick += (s, e) =>
            {
                DFSearchResultItem vl_item = Results[e.Position];
                DFNetworkDevice vl_device = DFNetworkDevice.FromIPAddress(IPAddress.Parse(vl_item.Title));
                vl_device.ArpMAC = vl_item.ArpMAC;
                vl_device.Interfaces.First().LocalEndPoints.First().DetectorInfos.AddRange(vl_item.Results);
                DeviceActivity.Open(this, AppHelper, vl_device);
            };

            FindViewById<FloatingActionButton>(Resource.Id.fabSearch).Click += (s, e) =>
            {
                if (searcher != null && searcher.State == DF719BatchAppSearcherState.Running) searcher.Stop();
                else StartSearch();
            };
            FindViewById<FloatingActionButton>(Resource.Id.fabBack).Click += (s, e) => DoBackClick();
            BackIntentDefaultType = typeof(MainActivity);
        }

        /// <summary>
        /// A bare address is a /32.
        /// </summary>
        public static string GetTargetSubnet(string inTarget)
        {
            return inTarget.Contains("/") ? inTarget.Trim() : inTarget.Trim() + "/32";
        }

        /// <summary>
        /// "" for a valid target, otherwise DFNetCalc's error text.
        /// </summary>
        public string ValidateTarget(string inValue)
        {
            return DFNetCalc.GetIPAddressRange(GetTargetSubnet(inValue)).ErrorMessage;
        }

        private void SetTarget(string inValue)
        {
            AppHelper.SearchTarget = inValue.Trim();
            txtTargetNetwork.Text = AppHelper.SearchTarget;
            txtTargetCount.Text = DFNetCalc.GetIPAddrList(GetTargetSubnet(AppHelper.SearchTarget), false, MaxTargets).Count + " addresses";
        }

        /// <summary>
        /// The network of this machine's first IPv4 address that is not a loopback one.
        /// </summary>
        private string GetDefaultTarget()
        {
            DFNetworkAddress vl_addr = AppHelper.GetCurrentConnectionInfo().Links.SelectMany(aaa => aaa.Addresses)
                .FirstOrDefault(aaa => aaa.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(aaa.Address));
            if (vl_addr == null) return "127.0.0.1";
            DFSubnetInfo vl_si = DFNetCalc.GetIPAddressRange(vl_addr.NetworkStr);
            return new IPAddress(BitConverter.GetBytes(vl_si.iNetworkAddr).Reverse().ToArray()) + "/" + vl_addr.AddressMask;
        }

        private void StartSearch()
        {
            List<IPAddress> vl_targets = DFNetCalc.GetIPAddrList(GetTargetSubnet(AppHelper.SearchTarget), false, MaxTargets);
            List<DFDetectorInfo> vl_detectors = AppHelper.GetEnabledDetectors();
            Results.Clear();
            adapter.NotifyDataSetChanged();
            progressBar1.Max = vl_targets.Count;
            progressBar1.Progress = 0;

            searcher = new DF719BatchAppSearcher(vl_targets, vl_detectors);
            DF719BatchAppSearcher vl_searcher = searcher;
            searcher.OnCheckCompleted += (r) => CurrentSyncContext.Post(_ => AddResult(r), null);
            searcher.OnAddressCompleted += (c) => CurrentSyncContext.Post(_ => ShowProgress(vl_searcher), null);
            searcher.OnStateChanged += (st) => CurrentSyncContext.Post(_ => ShowProgress(vl_searcher), null);
            searcher.Start();
        }

        private void ShowProgress(DF719BatchAppSearcher inSearcher)
        {
            if (inSearcher != searcher) return;
            progressBar1.Progress = inSearcher.CheckedCount;
            switch (inSearcher.State)
            {
                case DF719BatchAppSearcherState.Running:
                    txtProgress.Text = "Checked " + inSearcher.CheckedCount + " of " + inSearcher.Targets.Count;
                    break;
                case DF719BatchAppSearcherState.Completed:
                    txtProgress.Text = "Done: " + Results.Count + " found";
                    break;
                case DF719BatchAppSearcherState.Stopped:
                    txtProgress.Text = "Stopped: " + Results.Count + " found";
                    break;
            }
        }

        private void AddResult(DFAppCheckerResult inResult)
        {
            string vl_addr = inResult.Address.ToString();
            DFSearchResultItem vl_item = Results.FirstOrDefault(aaa => aaa.Title == vl_addr);
            if (vl_item == null)
            {
                vl_item = new DFSearchResultItem() { Title = vl_addr };
                vl_item.ArpMAC = GetArpMac(vl_addr);
                vl_item.MacVendor = MacData.GetVendor(vl_item.ArpMAC);
                Results.Add(vl_item);
                Results.Sort((a, b) => DFNetCalc.IP2Int(a.Title).CompareTo(DFNetCalc.IP2Int(b.Title)));
                DFSearchResultItem vl_found = vl_item;
                Dns.GetHostEntryAsync(inResult.Address).ContinueWith(t =>
                {
                    if (t.Status != TaskStatus.RanToCompletion || t.Result.HostName == vl_addr) return;
                    vl_found.RevDNS = t.Result.HostName;
                    adapter.NotifyDataSetChanged();
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            vl_item.Results.Add(DFDetectorInfo.FromResult(inResult));
            adapter.NotifyDataSetChanged();
        }

        public static string GetMacVendor(string inMac)
        {
            return MacData?.GetVendor(inMac) ?? "";
        }

        /// <summary>
        /// The MAC that this machine's ARP cache holds for the address, or "".
        /// </summary>
        public static string GetArpMac(string inAddress)
        {
            try
            {
                foreach (string vl_line in File.ReadAllLines("/proc/net/arp").Skip(1))
                {
                    string[] vl_cols = vl_line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (vl_cols.Length > 3 && vl_cols[0] == inAddress && vl_cols[3] != "00:00:00:00:00:00") return vl_cols[3].ToUpper();
                }
            }
            catch (Exception) { }
            return "";
        }
    }
}
