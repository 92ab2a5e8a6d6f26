using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Widget;
using Solnedor.And.Common;
using Solnedor.And.DF719.AppHelper;
using Solnedor.NS.AppFinder;
using Solnedor.NS.DF719.AppHelper;
using Solnedor.NS.NDE;
using Solnedor.Prt.NetTools;
using Solnedor.Prt.Snmp;

namespace Solnedor.And.DF719
{
    /// <summary>
    /// One device: its info (address, MAC, reverse DNS, TLS, UPnP), its services, its SNMP interfaces
    /// and disks and the switch ports its MAC is on, a page each.
    /// </summary>
    [Activity(Label = "Device")]
    public class DeviceActivity : DFAppCompatActivity
    {
        public AppHelperAnd AppHelper;
        public DFNetworkDeviceInAppSettings Settings;
        public DFSnmpDeviceInfo SnmpInfo;
        public ObservableCollection<DFSimpleListItem2> InfoItems = new ObservableCollection<DFSimpleListItem2>();
        public TextView textHeader;
        public TextView textStatus;
        public TextView textMessage;
        public ListView listView1;
        public FloatingActionButton fabSave;
        private HashSet<DF719DevicePageShowState> loadedPages = new HashSet<DF719DevicePageShowState>();
        private SynchronizationContext CurrentSyncContext = SynchronizationContext.Current;

        public DFNetworkDevice Device { get { return Settings.device; } }
        public DFSavedInstance EndPoint { get { return Device.Interfaces.First().LocalEndPoints.First(); } }

        /// <summary>
        /// Shows the device, the one already open for that address if there is one.
        /// </summary>
        public static void Open(Activity inFrom, AppHelperAnd inAppHelper, DFNetworkDevice inDevice)
        {
            string vl_addr = inDevice.Interfaces.First().LocalEndPoints.First().AddressStr;
            DFNetworkDevice vl_open = inAppHelper.FindDevice(inAppHelper.OpenDevices, vl_addr);
            if (vl_open == null) inAppHelper.OpenDevices.Add(vl_open = inDevice);
            inAppHelper.CurrentDevice = new DFNetworkDeviceInAppSettings(vl_open);
            inFrom.StartActivity(new Intent(inFrom, typeof(DeviceActivity)));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_device);
            AppHelper = ((MainApplication)Application).AppHelper;
            Settings = AppHelper.CurrentDevice;
            SnmpInfo = new DFSnmpDeviceInfo() { SnmpAgent = GetAgent() };
            SnmpInfo.OnUpdateProgressAir += (t, o, s) => ShowSnmpError(o as SnmpSendResult);

            textHeader = FindViewById<TextView>(Resource.Id.textHeader);
            textStatus = FindViewById<TextView>(Resource.Id.textStatus);
            textMessage = FindViewById<TextView>(Resource.Id.textMessage);
            listView1 = FindViewById<ListView>(Resource.Id.listView1);
            FindViewById<FloatingActionButton>(Resource.Id.fabInfo).Click += (s, e) => Show(DF719DevicePageShowState.Info);
            FindViewById<FloatingActionButton>(Resource.Id.fabServices).Click += (s, e) => Show(DF719DevicePageShowState.Services);
            FindViewById<FloatingActionButton>(Resource.Id.fabSnmp).Click += (s, e) => Show(DF719DevicePageShowState.Snmp);
            FindViewById<FloatingActionButton>(Resource.Id.fabSnmpDisks).Click += (s, e) => Show(DF719DevicePageShowState.SnmpDisks);
            FindViewById<FloatingActionButton>(Resource.Id.fabSnmpFDB).Click += (s, e) => Show(DF719DevicePageShowState.SnmpFDB);
            FindViewById<FloatingActionButton>(Resource.Id.fabRefresh).Click += (s, e) => Update(Settings.pageState);
            FindViewById<FloatingActionButton>(Resource.Id.fabTerminal).Click += (s, e) =>
            {
                // Port 23 if the device has it, else its first TCP service, else 23.
                int vl_port = EndPoint.DetectorInfos.Where(aaa => aaa.Type == DFDetectorInfo.TypeTcp).Select(aaa => aaa.Port).OrderBy(aaa => aaa == 23 ? 0 : 1).FirstOrDefault();
                TelnetSessionActivity.Open(this, ((MainApplication)Application).telnetSessions.GetSession(EndPoint.AddressStr, vl_port == 0 ? 23 : vl_port, DFDetectorInfo.TypeTcp, ""));
            };
            FindViewById<FloatingActionButton>(Resource.Id.fabBack).Click += (s, e) => DoBackClick();
            fabSave = FindViewById<FloatingActionButton>(Resource.Id.fabSave);
            fabSave.Click += (s, e) => SaveOrForget();
            ShowSaved();

            Device.OnUpdateInfoAir += (t, o) => CurrentSyncContext.Post(_ => ShowInfo(), null);
            Device.OnUpdateInfoCompleted += (t) => CurrentSyncContext.Post(_ =>
            {
                if (Settings.pageState == DF719DevicePageShowState.Info) textStatus.Text = t + " done";
            }, null);

            BackIntentDefaultType = typeof(MainActivity);
            Show(Settings.pageState);
        }

        /// <summary>
        /// The agent that the device's SNMP v2 detector answered on, else port 161 and "public".
        /// </summary>
        private SNMPv3agent GetAgent()
        {
            DFDetectorInfo vl_det = EndPoint.DetectorInfos.FirstOrDefault(aaa => aaa.App == "snmp v2");
            return new SNMPv3agent(EndPoint.AddressStr) { version = 1, port = vl_det?.Port ?? 161, community = vl_det == null || vl_det.Prms == "" ? "public" : vl_det.Prms };
        }

        /// <summary>
        /// DF719_DNS_SERVERS (addresses, comma separated) if set, else the connection's DNS servers.
        /// </summary>
        private List<IPAddress> GetDnsServers()
        {
            string vl_set = Environment.GetEnvironmentVariable("DF719_DNS_SERVERS");
            if (!string.IsNullOrEmpty(vl_set)) return vl_set.Split(',').Select(aaa => IPAddress.Parse(aaa.Trim())).ToList();
            return AppHelper.GetCurrentConnectionInfo().DefaultLinkDNSs;
        }

        public void Show(DF719DevicePageShowState inState)
        {
            Settings.pageState = inState;
            textHeader.Text = EndPoint.AddressStr + " - " + inState;
            switch (inState)
            {
                case DF719DevicePageShowState.Info: listView1.Adapter = new ListViewAdapter_DeviceInfo(this, InfoItems, AppHelper, Device); break;
                case DF719DevicePageShowState.Services: listView1.Adapter = new ListViewAdapter_DeviceServices(this, EndPoint.DetectorInfos, AppHelper); break;
                case DF719DevicePageShowState.Snmp: listView1.Adapter = new ListViewAdapter_DeviceSnmpInterfaces(this, SnmpInfo.SnmpInterfaces, AppHelper); break;
                case DF719DevicePageShowState.SnmpDisks: listView1.Adapter = new ListViewAdapter_DeviceSnmpDisks(this, SnmpInfo.SnmpDisks, AppHelper); break;
                case DF719DevicePageShowState.SnmpFDB: listView1.Adapter = new ListViewAdapter_DeviceSnmpFDB(this, Device.FDBConnections, AppHelper); break;
            }
            if (loadedPages.Add(inState)) Update(inState);
        }

        public void Update(DF719DevicePageShowState inState)
        {
            textMessage.Text = "";
            textStatus.Text = "Updating";
            switch (inState)
            {
                case DF719DevicePageShowState.Info: UpdateInfo(); break;
                case DF719DevicePageShowState.Services: UpdateServices(); break;
                case DF719DevicePageShowState.Snmp: UpdateSnmp(); break;
                case DF719DevicePageShowState.SnmpDisks: UpdateDisks(); break;
                case DF719DevicePageShowState.SnmpFDB: UpdateFDB(); break;
            }
        }

        #region .: Info :.
        private void UpdateInfo()
        {
            ShowInfo();
            Device.UpdateDnsInfo(GetDnsServers());
            List<int> vl_ports = EndPoint.DetectorInfos.Where(aaa => aaa.Type == DFDetectorInfo.TypeTcp).Select(aaa => aaa.Port).Distinct().ToList();
            Device.UpdateSslInfo(vl_ports.Count > 0 ? vl_ports : new List<int> { 443 });
            Device.UpdateUpnpHeaders();
        }

        /// <summary>
        /// The info rows, from what the device's updates have found so far.
        /// </summary>
        private void ShowInfo()
        {
            InfoItems.Clear();
            InfoItems.Add(new DFSimpleListItem2("Address", EndPoint.AddressStr));
            InfoItems.Add(new DFSimpleListItem2("MAC", Device.ArpMAC == "" ? "unknown" : Device.ArpMAC + " " + SearchActivity.GetMacVendor(Device.ArpMAC)));
            InfoItems.Add(new DFSimpleListItem2("DNS", string.Join(", ", Copy(Device.DnsInfoResults).Select(aaa => aaa.ReversDnsName + " (" + aaa.DnsServerAddress + ")"))));
            InfoItems.Add(new DFSimpleListItem2("SSL", string.Join(", ", Copy(Device.SslInfoResults).Select(aaa => aaa.Port + ": " +
                (aaa.Cert == null ? "no certificate" : string.Join(" ", aaa.CommonNames) + " by " + aaa.IssuedBy + " until " + aaa.Cert.NotAfter.ToString("yyyy-MM-dd"))))));
            InfoItems.Add(new DFSimpleListItem2("UPnP", string.Join(", ", Copy(Device.UpnpHeaders).Select(aaa => aaa.FName + " (" + aaa.Vendor + " " + aaa.ModelNumber + ")"))));
        }

        /// <summary>
        /// A copy of one of the device's result lists, taken under the lock its lookups add under.
        /// </summary>
        private static List<T> Copy<T>(List<T> inList) { lock (inList) return inList.ToList(); }
        #endregion

        #region .: Services :.
        private void UpdateServices()
        {
            Device.searcher?.Stop();
            EndPoint.DetectorInfos.Clear();
            List<DFDetectorInfo> vl_detectors = AppHelper.GetEnabledDetectors();
            DF719BatchAppSearcher vl_searcher = new DF719BatchAppSearcher(new List<IPAddress> { IPAddress.Parse(EndPoint.AddressStr) }, vl_detectors);
            Device.searcher = vl_searcher;
            vl_searcher.OnCheckCompleted += (r) => CurrentSyncContext.Post(_ => EndPoint.DetectorInfos.Add(DFDetectorInfo.FromResult(r)), null);
            vl_searcher.OnAllCheckersCompleted += (s) => CurrentSyncContext.Post(_ =>
            {
                if (Settings.pageState == DF719DevicePageShowState.Services) textStatus.Text = EndPoint.DetectorInfos.Count + " services";
            }, null);
            vl_searcher.Start();
        }
        #endregion

        #region .: SNMP :.
        private void ShowSnmpError(SnmpSendResult inResponse)
        {
            if (inResponse != null && inResponse.transportErrorType != SnmpSendResultType.NoError)
                textMessage.Text = inResponse.transportError + (inResponse.transportErrorPrm == "" ? "" : " (" + inResponse.transportErrorPrm + ")");
        }

        /// <summary>
        /// The header first: if the agent does not answer, the rest is not asked.
        /// </summary>
        private async Task<bool> UpdateSnmpHeaders()
        {
            await SnmpInfo.UpdateSnmpHeader();
            if (SnmpInfo.Name == null)
            {
                textStatus.Text = "No SNMP data";
                if (SnmpInfo.LastError != "") textMessage.Text = SnmpInfo.LastError;
                return false;
            }
            await SnmpInfo.UpdateSnmpHeader2();
            await SnmpInfo.UpdateSnmpHeader4();
            return true;
        }

        private async void UpdateSnmp()
        {
            if (!await UpdateSnmpHeaders()) return;
            await SnmpInfo.UpdateIfIndexList();
            await SnmpInfo.UpdateIfTable();
            await SnmpInfo.UpdateIpAddresses();
            await SnmpInfo.UpdateBWUsage(1);
            textStatus.Text = SnmpInfo.Name + ": " + SnmpInfo.SnmpInterfaces.Count + " interfaces";
        }

        private async void UpdateDisks()
        {
            if (!await UpdateSnmpHeaders()) return;
            await SnmpInfo.UpdateDiskIndexList();
            await SnmpInfo.UpdateDiskTable();
            textStatus.Text = SnmpInfo.Name + ": " + SnmpInfo.SnmpDisks.Count + " disks";
        }
        #endregion

        #region .: Switch ports :.
        /// <summary>
        /// The switches of the device's subnet (the local network that holds its address, else its
        /// /24) and, on each, the port that the device's MAC is on.
        /// </summary>
        private async void UpdateFDB()
        {
            Device.FDBConnections.Clear();
            string vl_mac = Device.ArpMAC;
            if (vl_mac == "")
            {
                await SnmpInfo.UpdateSnmpHeader4();
                vl_mac = SnmpInfo.SystemMAC;
            }
            if (vl_mac == "")
            {
                textStatus.Text = "No MAC known for the device";
                return;
            }
            uint vl_ip = DFNetCalc.IP2Int(EndPoint.AddressStr);
            DFNetworkAddress vl_net = AppHelper.GetCurrentConnectionInfo().Links.SelectMany(aaa => aaa.Addresses).FirstOrDefault(aaa =>
            {
                DFSubnetInfo si = DFNetCalc.GetIPAddressRange(aaa.Address.ToString() + "/" + aaa.AddressMask);
                return si.ErrorMessage == "" && vl_ip >= si.iNetworkAddr && vl_ip <= si.iBroadcastAddr;
            });
            string vl_subnet = vl_net != null ? EndPoint.AddressStr + "/" + vl_net.AddressMask : EndPoint.AddressStr + "/24";

            DFSwitchPortFinder vl_finder = new DFSwitchPortFinder();
            List<DFSwitchPortFinderFDBDevice> vl_switches = await vl_finder.GetFDBsBatchAsync(vl_finder.CreateAgentsListForSubnetByTemplate(vl_subnet, SnmpInfo.SnmpAgent));
            foreach (DFSwitchPortFinderFDBDevice vl_switch in vl_switches)
            {
                DFFDBConnection vl_con = new DFFDBConnection() { device = vl_switch };
                DFSwitchPortFinderResult vl_port = await vl_finder.GetPort(vl_switch.agent, vl_mac);
                if (vl_port.Error == DFSwitchPortFinderResultErrorType.NoError)
                    vl_con.connections.Add(new DFFDBConnectionMACInfo() { Port = vl_port.PortNumber, MAC = vl_mac, InterfacesWithMAC = new List<string> { EndPoint.AddressStr } });
                else
                    vl_con.Message = vl_mac + " not found";
                Device.FDBConnections.Add(vl_con);
            }
            textStatus.Text = vl_switches.Count + " switches";
            if (vl_switches.Count == 0) textMessage.Text = "No switch found in " + vl_subnet;
        }
        #endregion

        #region .: Saved devices :.
        private void ShowSaved()
        {
            bool vl_saved = AppHelper.SavedDevicesAddressExists(AppHelper.SavedDevices, EndPoint.AddressStr);
            fabSave.SetImageDrawable(ContextCompat.GetDrawable(BaseContext, vl_saved ? Resource.Drawable.baseline_star_black_24 : Resource.Drawable.baseline_star_border_black_24));
        }

        /// <summary>
        /// Saves the device's address, MAC and services, or forgets them.
        /// </summary>
        private void SaveOrForget()
        {
            string vl_addr = EndPoint.AddressStr;
            DFNetworkDevice vl_saved = AppHelper.FindDevice(AppHelper.SavedDevices, vl_addr);
            if (vl_saved != null)
                AppHelper.SavedDevices.Remove(vl_saved);
            else
            {
                DFNetworkDevice vl_copy = DFNetworkDevice.FromIPAddress(IPAddress.Parse(vl_addr));
                vl_copy.ArpMAC = Device.ArpMAC;
                vl_copy.Interfaces.First().LocalEndPoints.First().DetectorInfos.AddRange(EndPoint.DetectorInfos.Select(aaa => new DFDetectorInfo(aaa.Port, aaa.Type, aaa.App) { Prms = aaa.Prms }));
                AppHelper.SavedDevices.Add(vl_copy);
            }
            ShowSaved();
            Task.Run(() => AppHelper.SaveSavedDevices());
        }
        #endregion
    }
}
