using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Newtonsoft.Json;
using Solnedor.NS.AppFinder;
using Solnedor.NS.DF719.AppHelper;
using Solnedor.NS.NDE;
using Solnedor.NS.Storage;

namespace Solnedor.And.DF719.AppHelper
{
    /// <summary>
    /// A named list of detectors; the search runs the enabled ones of the selected set.
    /// </summary>
    public class DFDetectorSet
    {
        public string Name { get; set; } = "";
        public List<DFDetectorInfo> Detectors { get; set; } = new List<DFDetectorInfo>();
    }

    /// <summary>
    /// The app's state: detector sets, saved instances and devices, kept as JSON files through
    /// UserFiles; and the texts the screens show about apps, results and this machine.
    /// </summary>
    public class AppHelperAnd
    {
        private const string SettingsFolder = "AppSettings";
        private const string DetectorsFile = "DetectorSets.json";
        private const string SavedInstancesFile = "SavedInstances.json";
        private const string SavedDevicesFile = "SavedDevices.json";
        public const string DefaultSetName = "Default";

        public DFUserFilesAbstract UserFiles;
        public bool AdsEnabled { get; set; } = true;
        public string SNWebAddress { get; } = "https://solnedor.example/";

        public List<DFDefaultAppDefInfo> DefaultAppDefs = new List<DFDefaultAppDefInfo>
        {
            new DFDefaultAppDefInfo("tcp", "22", "ssh", "Secure Shell"),
            new DFDefaultAppDefInfo("tcp", "23", "telnet", "Telnet"),
            new DFDefaultAppDefInfo("tcp", "80", "http", "Web server (HTTP)"),
            new DFDefaultAppDefInfo("tcp", "443", "https", "Web server (HTTPS)"),
            new DFDefaultAppDefInfo("udp", "161", "snmp", "SNMP agent"),
            new DFDefaultAppDefInfo("udp", "1900", "upnp", "UPnP device")
        };

        public List<DFDetectorSet> DetectorSets = new List<DFDetectorSet>();
        public string SelectedSetName { get; set; } = DefaultSetName;
        public List<DFSavedInstance> SavedInstances = new List<DFSavedInstance>();
        public List<DFNetworkDevice> SavedDevices = new List<DFNetworkDevice>();
        public List<DFNetworkDevice> OpenDevices = new List<DFNetworkDevice>();
        /// <summary>The device that the device screen shows.</summary>
        public DFNetworkDeviceInAppSettings CurrentDevice { get; set; }
        /// <summary>The search screen's target while the app runs.</summary>
        public string SearchTarget { get; set; } = "";

        public AppHelperAnd(DFUserFilesAbstract inUserFiles)
        {
            UserFiles = inUserFiles;
            LoadDetectorSets();
            SavedInstances = Load<List<DFSavedInstance>>(SavedInstancesFile) ?? new List<DFSavedInstance>();
            SavedDevices = Load<List<DFNetworkDevice>>(SavedDevicesFile) ?? new List<DFNetworkDevice>();
        }

        private T Load<T>(string inFileName) where T : class
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(UserFiles.GetTextFile(SettingsFolder, inFileName));
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void Save(string inFileName, object inValue)
        {
            lock (this)
                UserFiles.SaveTextFile(SettingsFolder, inFileName, JsonConvert.SerializeObject(inValue, Formatting.Indented));
        }

        #region .: Detectors :.
        /// <summary>
        /// The default set: one detector for each default app, SNMP asked in v2 (community
        /// "public") and v3, UPnP by M-SEARCH.
        /// </summary>
        public DFDetectorSet GetDefaultDetectorSet()
        {
            DFDetectorSet ret = new DFDetectorSet() { Name = DefaultSetName };
            foreach (DFDefaultAppDefInfo vl_def in DefaultAppDefs)
            {
                int vl_port = int.Parse(vl_def.Port);
                if (vl_def.Type == "tcp")
                    ret.Detectors.Add(new DFDetectorInfo(vl_port, DFDetectorInfo.TypeTcp, ""));
                else if (vl_def.ShortName == "snmp")
                {
                    ret.Detectors.Add(new DFDetectorInfo(vl_port, DFDetectorInfo.TypeUdp, "snmp v2") { Prms = "public" });
                    ret.Detectors.Add(new DFDetectorInfo(vl_port, DFDetectorInfo.TypeUdp, "snmp v3"));
                }
                else
                    ret.Detectors.Add(new DFDetectorInfo(vl_port, DFDetectorInfo.TypeUdp, vl_def.ShortName));
            }
            return ret;
        }

        private class DetectorSettings
        {
            public string SelectedSetName { get; set; } = DefaultSetName;
            public List<DFDetectorSet> DetectorSets { get; set; } = new List<DFDetectorSet>();
        }

        private void LoadDetectorSets()
        {
            DetectorSettings vl_set = Load<DetectorSettings>(DetectorsFile);
            if (vl_set != null) DetectorSets = vl_set.DetectorSets;
            if (DetectorSets.Count == 0) DetectorSets.Add(GetDefaultDetectorSet());
            SelectedSetName = vl_set?.SelectedSetName ?? DefaultSetName;
            if (!DetectorSets.Any(aaa => aaa.Name == SelectedSetName)) SelectedSetName = DetectorSets[0].Name;
        }

        public string GetSelectedSetName()
        {
            return SelectedSetName;
        }

        /// <summary>
        /// The enabled detectors of the selected set: what a search runs.
        /// </summary>
        public List<DFDetectorInfo> GetEnabledDetectors()
        {
            return DetectorSets.First(aaa => aaa.Name == SelectedSetName).Detectors.Where(aaa => aaa.Enabled).ToList();
        }

        public void SaveDetectorSets()
        {
            Save(DetectorsFile, new DetectorSettings() { SelectedSetName = SelectedSetName, DetectorSets = DetectorSets });
        }
        #endregion

        #region .: App names and results :.
        private DFDefaultAppDefInfo GetAppDef(int inType, int inPort)
        {
            string vl_type = inType == DFDetectorInfo.TypeUdp ? "udp" : "tcp";
            return DefaultAppDefs.FirstOrDefault(aaa => aaa.Type == vl_type && aaa.Port == inPort.ToString());
        }

        public string GetAppNameFull(int inType, int inPort)
        {
            return GetAppDef(inType, inPort)?.FullName ?? "Unknown service";
        }

        public string GetAppNameShort(int inType, int inPort)
        {
            return GetAppDef(inType, inPort)?.ShortName ?? "";
        }

        /// <summary>
        /// One "type-port (app)" entry per result, e.g. "tcp-23 (telnet), udp-161 (snmp v2)".
        /// </summary>
        public string GetResultListAsString(List<DFDetectorInfo> inResults)
        {
            if (inResults == null) return "";
            return string.Join(", ", inResults.Select(aaa =>
            {
                string vl_app = aaa.App == "" ? GetAppNameShort(aaa.Type, aaa.Port) : aaa.App;
                return aaa.TypeStr + "-" + aaa.Port + (vl_app == "" ? "" : " (" + vl_app + ")");
            }));
        }

        public List<DFLinkRecord> GetAboutBoxLinks()
        {
            return new List<DFLinkRecord>
            {
                new DFLinkRecord() { Title = "Web site", Text = "News, help and other apps", Ref = SNWebAddress },
                new DFLinkRecord() { Title = "Privacy policy", Text = "What the app keeps and sends", Ref = SNWebAddress + "privacy" },
                new DFLinkRecord() { Title = "Support", Text = "Write to us", Ref = "mailto:support@solnedor.example" }
            };
        }
        #endregion

        #region .: Saved instances and devices :.
        public bool SavedDevicesAddressExists(List<DFNetworkDevice> inDevices, string inAddress)
        {
            return FindDevice(inDevices, inAddress) != null;
        }

        /// <summary>
        /// The device of the list that has the address on one of its interfaces, or null.
        /// </summary>
        public DFNetworkDevice FindDevice(List<DFNetworkDevice> inDevices, string inAddress)
        {
            return inDevices.FirstOrDefault(aaa => aaa.Interfaces.Any(bbb => bbb.LocalEndPoints.Any(ccc => ccc.AddressStr == inAddress)));
        }

        public bool GetSavedInstanceAddressExists(string inAddress)
        {
            lock (SavedInstances) return SavedInstances.Any(aaa => aaa.AddressStr == inAddress);
        }

        private static bool IsInstance(DFDetectorInfo inInfo, int inPort, int inProtoTypeNum, string inApp)
        {
            return inInfo.Port == inPort && inInfo.Type == inProtoTypeNum && inInfo.App == inApp;
        }

        public bool GetSavedInstanceState(IPAddress inAddress, int inPort, int inProtoTypeNum, string inApp)
        {
            lock (SavedInstances)
                return SavedInstances.Any(aaa => aaa.AddressStr == inAddress.ToString() && aaa.DetectorInfos.Any(bbb => IsInstance(bbb, inPort, inProtoTypeNum, inApp)));
        }

        /// <summary>
        /// Adds the app on that address and port to the saved instances, or removes it; an address
        /// left with no app is removed too.
        /// </summary>
        public void SetSavedInstance(IPAddress inAddress, int inPort, int inProtoTypeNum, string inApp, bool inAddCommand)
        {
            SetSavedInstanceList(inAddress, inPort, inProtoTypeNum, inApp, inAddCommand);
            if (OnSavedInstancesChanged != null) OnSavedInstancesChanged();
        }

        /// <summary>Raised after SetSavedInstance.</summary>
        public event Action OnSavedInstancesChanged;

        private void SetSavedInstanceList(IPAddress inAddress, int inPort, int inProtoTypeNum, string inApp, bool inAddCommand)
        {
            lock (SavedInstances)
            {
                DFSavedInstance vl_inst = SavedInstances.FirstOrDefault(aaa => aaa.AddressStr == inAddress.ToString());
                if (inAddCommand)
                {
                    if (vl_inst == null)
                    {
                        vl_inst = new DFSavedInstance() { AddressStr = inAddress.ToString() };
                        SavedInstances.Add(vl_inst);
                    }
                    if (!vl_inst.DetectorInfos.Any(bbb => IsInstance(bbb, inPort, inProtoTypeNum, inApp)))
                        vl_inst.DetectorInfos.Add(new DFDetectorInfo(inPort, inProtoTypeNum, inApp));
                }
                else if (vl_inst != null)
                {
                    vl_inst.DetectorInfos.RemoveAll(bbb => IsInstance(bbb, inPort, inProtoTypeNum, inApp));
                    if (vl_inst.DetectorInfos.Count == 0) SavedInstances.Remove(vl_inst);
                }
            }
        }

        public void SaveSavedInstances()
        {
            lock (SavedInstances) Save(SavedInstancesFile, SavedInstances);
        }

        public void SaveSavedDevices()
        {
            Save(SavedDevicesFile, SavedDevices);
        }
        #endregion

        #region .: This machine :.
        public DFCurrentConnectionInfo GetCurrentConnectionInfo()
        {
            DFCurrentConnectionInfo ret = new DFCurrentConnectionInfo();
            IPGlobalProperties vl_props = IPGlobalProperties.GetIPGlobalProperties();
            ret.HostName = vl_props.HostName;
            ret.DomainName = vl_props.DomainName;
            foreach (NetworkInterface vl_if in NetworkInterface.GetAllNetworkInterfaces())
            {
                IPInterfaceProperties vl_ip = vl_if.GetIPProperties();
                DFNetworkLink vl_link = new DFNetworkLink()
                {
                    Name = vl_if.Name,
                    NetworkInterfaceType = vl_if.NetworkInterfaceType,
                    OperationalStatus = vl_if.OperationalStatus,
                    MAC = BitConverter.ToString(vl_if.GetPhysicalAddress().GetAddressBytes())
                };
                foreach (UnicastIPAddressInformation vl_addr in vl_ip.UnicastAddresses)
                    vl_link.Addresses.Add(new DFNetworkAddress(vl_addr.Address, vl_addr.PrefixLength));
                vl_link.DNSs.AddRange(vl_ip.DnsAddresses);
                vl_link.GWs.AddRange(vl_ip.GatewayAddresses.Select(aaa => aaa.Address));
                vl_link.IsDefaultGatewayV4 = vl_link.GWs.Any(aaa => aaa.AddressFamily == AddressFamily.InterNetwork);
                vl_link.IsDefaultGatewayV6 = vl_link.GWs.Any(aaa => aaa.AddressFamily == AddressFamily.InterNetworkV6);
                ret.Links.Add(vl_link);
            }
            DFNetworkLink vl_default = ret.Links.FirstOrDefault(aaa => aaa.IsDefaultGatewayV4) ?? ret.Links.FirstOrDefault(aaa => aaa.DNSs.Count > 0);
            if (vl_default != null) ret.DefaultLinkDNSs.AddRange(vl_default.DNSs);
            return ret;
        }

        /// <summary>
        /// A line per link (name, state, MAC), then its addresses, gateways and DNS servers.
        /// </summary>
        public string GetCurrentConnectionInfoAsString(DFCurrentConnectionInfo inInfo)
        {
            List<string> vl_lines = new List<string>();
            foreach (DFNetworkLink vl_link in inInfo.Links)
            {
                vl_lines.Add(vl_link.Name + " (" + vl_link.OperationalStatus + ")" + (vl_link.MAC == "" ? "" : " " + vl_link.MAC));
                vl_lines.AddRange(vl_link.Addresses.Select(aaa => "  " + aaa.NetworkStr));
                vl_lines.AddRange(vl_link.GWs.Select(aaa => "  GW " + aaa));
                vl_lines.AddRange(vl_link.DNSs.Select(aaa => "  DNS " + aaa));
            }
            return string.Join("\r\n", vl_lines);
        }
        #endregion
    }
}
