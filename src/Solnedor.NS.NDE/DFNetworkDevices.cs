/*
 * Models a discovered network device and runs background lookups against each of its addresses,
 * plus two record types for interfaces and storage reported by SNMP. A device's addresses are the
 * AddressStr values of every endpoint in every interface. UpdateDnsInfo, UpdateSslInfo and
 * UpdateUpnpHeaders each clear their own result list, start one task per address (or per address
 * and port, or per address and DNS server), and add results as the tasks finish. Each result is
 * reported through OnUpdateInfoAir, and a watcher task raises OnUpdateInfoCompleted once all of
 * that call's tasks are done. The disk class turns raw string counters into display text.
 */
namespace Solnedor.NS.NDE
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using Newtonsoft.Json;
    using DNS.Client;
    using Solnedor.NS.AppFinder;
    using Solnedor.Prt.NetTools;
    using System.Net.NetworkInformation;
    using System.Threading.Tasks;
    using System.Threading;

    public class DFNetworkDevice
    {
        /// <summary>
        /// Excluded from JSON serialization, as is FDBConnections; the three result lists below are
        /// serialized.
        /// </summary>
        [JsonIgnore]
        public DF719BatchAppSearcher searcher;

        public virtual string ArpMAC { get; set; } = "";

        public virtual List<DFNetworkDeviceInterface> Interfaces { get; } = new List<DFNetworkDeviceInterface>();

        [JsonIgnore]
        public List<DFFDBConnection> FDBConnections = new List<DFFDBConnection>();
        public List<DFNetworkDeviceDnsInfoResult> DnsInfoResults = new List<DFNetworkDeviceDnsInfoResult>();
        public List<DFNetworkDeviceSslInfoResult> SslInfoResults = new List<DFNetworkDeviceSslInfoResult>();
        public List<DFUpnpHeader> UpnpHeaders = new List<DFUpnpHeader>();

        /// <summary>
        /// Builds a device with one interface holding one endpoint whose text is the given address,
        /// so the Update methods have a single address to work on.
        /// </summary>
        public static DFNetworkDevice FromIPAddress(IPAddress inAddress)
        {
            DFNetworkDevice ret = new DFNetworkDevice();
            DFNetworkDeviceInterface vl_int = new DFNetworkDeviceInterface();
            ret.Interfaces.Add(vl_int);
            DFSavedInstance vl_in = new DFSavedInstance();
            vl_in.AddressStr = inAddress.ToString();
            vl_int.LocalEndPoints.Add(vl_in);
            return ret;
        }

        public event DFNetworkDeviceUpdateInfoEventHandler OnUpdateInfoAir;
        public event DFNetworkDeviceUpdateInfoCompletedEventHandler OnUpdateInfoCompleted;

        /// <summary>
        /// Starts one reverse lookup for each pair of address and DNS server: two addresses and
        /// three servers give six tasks, six results and six OnUpdateInfoAir calls. The method
        /// returns before any result arrives.
        /// </summary>
        public virtual void UpdateDnsInfo(List<IPAddress> inDnsServers)
        {
            try
            {
                List<Task> vl_tsks = new List<Task>();
                DnsInfoResults.Clear();
                foreach (var vl_loc in Interfaces.SelectMany(aaa => from bbb in aaa.LocalEndPoints select (bbb.AddressStr)))
                {

                    foreach (var vl_dns_srv in inDnsServers)
                    {
                        DFNetworkDeviceDnsInfoResult vl_object = new DFNetworkDeviceDnsInfoResult();
                        vl_object.DnsServerAddress = vl_dns_srv.ToString();
                        vl_object.HostAddress = vl_loc;
                        // StartNew around an async method yields a task wrapping the lookup task,
                        // so the continuation unwraps twice with Result.Result and blocks until
                        // the lookup itself ends.
                        var vl_tsk = Task.Factory.StartNew(() => GetDnsInfo(vl_object)).ContinueWith((result) =>
                        {
                            DFNetworkDeviceDnsInfoResult vl_ret = result.Result.Result;
                            // Results are added as each lookup finishes, so their order is not the
                            // loop order; lookups finish side by side, so the list is locked for each add.
                            lock (DnsInfoResults) DnsInfoResults.Add(vl_ret);
                            if (OnUpdateInfoAir != null) OnUpdateInfoAir(DFNetworkDeviceUpdateInfoType.DnsInfo, vl_ret);
                        });
                        vl_tsks.Add(vl_tsk);
                    }
                }

                // Raises the completion event from a separate watcher that checks every 250 ms.
                // Every task that has not completed holds it back.
                Task.Run(() =>
                {
                    // The first check waits 250 ms even when there is nothing to wait for, so with
                    // no addresses or no servers the completion event fires after about 250 ms
                    // with an empty list.
                    Thread.Sleep(250);
                    while (vl_tsks.Where(aaa => !aaa.IsCompleted).Count() > 0) Thread.Sleep(250);
                }).ContinueWith((result) =>
                {

                    if (OnUpdateInfoCompleted != null) OnUpdateInfoCompleted(DFNetworkDeviceUpdateInfoType.DnsInfo);
                });
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Takes an object so it can serve as task state; the argument must be a
        /// DFNetworkDeviceDnsInfoResult or the cast throws. It fills ReversDnsName on that same
        /// object and returns it.
        /// </summary>
        public async Task<DFNetworkDeviceDnsInfoResult> GetDnsInfo(Object inObject)
        {

            DFNetworkDeviceDnsInfoResult vl_stateObject = (DFNetworkDeviceDnsInfoResult)inObject;

            // Queries the given server on the standard DNS port 53.
            var client = new DnsClient(vl_stateObject.DnsServerAddress, 53);
            string vl_rev_dns = await client.Reverse(vl_stateObject.HostAddress);

            vl_stateObject.ReversDnsName = vl_rev_dns;

            return vl_stateObject;
        }

        /// <summary>
        /// Starts one certificate check for each pair of address and port, for example two
        /// addresses and three ports give six checks. Results arrive in completion order, and
        /// OnUpdateInfoCompleted carries the SslInfo type.
        /// </summary>
        public virtual void UpdateSslInfo(List<int> inPorts)
        {
            try
            {
                List<Task> vl_tsks = new List<Task>();
                SslInfoResults.Clear();
                foreach (var vl_loc in Interfaces.SelectMany(aaa => from bbb in aaa.LocalEndPoints select bbb.AddressStr))
                {
                    foreach (var vl_port in inPorts)
                    {
                        DFNetworkDeviceSslInfoResult vl_param = new DFNetworkDeviceSslInfoResult();
                        vl_param.HostAddress = vl_loc;
                        vl_param.Port = vl_port;
                        // The result object is passed as StartNew state rather than captured, and
                        // the lambda returns that same object after filling it in.
                        var vl_tsk = Task.Factory.StartNew(async (object inObject) =>
                        {
                            DFNetworkDeviceSslInfoResult vl_ret = inObject as DFNetworkDeviceSslInfoResult;
                            DFSslChecker vl_checker = new DFSslChecker();
                            DFSslCheckResult vl_result = await vl_checker.SslCheck(vl_ret.HostAddress, vl_ret.Port);
                            // A negative Error leaves sslPolicyErrors and Cert unset, but the
                            // object is still added to the list and reported.
                            if (vl_result.Error >= 0)
                            {
                                vl_ret.sslPolicyErrors = vl_result.sslPolicyErrors;
                                vl_ret.Cert = vl_result.Cert;
                            }
                            return vl_ret;
                        }, vl_param)

                        .ContinueWith((result) =>
                        {
                            // As in the DNS path, the outer task wraps the async lambda's task, so
                            // Result.Result waits for the check itself.
                            DFNetworkDeviceSslInfoResult vl_ret = result.Result.Result;
                            lock (SslInfoResults) SslInfoResults.Add(vl_ret);
                            if (OnUpdateInfoAir != null) OnUpdateInfoAir(DFNetworkDeviceUpdateInfoType.SslInfo, vl_ret);
                        });

                        vl_tsks.Add(vl_tsk);
                    }
                }

                Task.Run(() =>
                {
                    Thread.Sleep(250);
                    while (vl_tsks.Where(aaa => !aaa.IsCompleted).Count() > 0) Thread.Sleep(250);
                }).ContinueWith((result) =>
                {

                    if (OnUpdateInfoCompleted != null) OnUpdateInfoCompleted(DFNetworkDeviceUpdateInfoType.SslInfo);
                });
            }
            catch (Exception)
            {

            }
        }



        /// <summary>
        /// Asks each address for a UPnP header on port 1900, with one task per address.
        /// </summary>
        public virtual void UpdateUpnpHeaders()
        {
            try
            {
                List<Task> vl_tsks = new List<Task>();
                UpnpHeaders.Clear();
                foreach (var vl_loc in Interfaces.SelectMany(aaa => from bbb in aaa.LocalEndPoints select bbb.AddressStr))
                {
                    DFUPnP vl_upnp = new DFUPnP();
                    // IPAddress.Parse throws on text that is not an address. That ends the loop
                    // and lands in the empty catch, so tasks already started keep running but no
                    // completion event is raised for this call.
                    var vl_tsk= vl_upnp.GetHeader(IPAddress.Parse(vl_loc), 1900).ContinueWith((result) =>
                    {
                        // A null header is left out of the list but is still reported through
                        // OnUpdateInfoAir.
                        if (result.Result != null) lock (UpnpHeaders) UpnpHeaders.Add(result.Result);
                        if (OnUpdateInfoAir != null) OnUpdateInfoAir(DFNetworkDeviceUpdateInfoType.Upnp, result.Result);
                    });
                    vl_tsks.Add(vl_tsk);
                }

                Task.Run(() =>
                {
                    Thread.Sleep(250);
                    while (vl_tsks.Where(aaa => !aaa.IsCompleted).Count() > 0) Thread.Sleep(250);
                }).ContinueWith((result) =>
                {

                    if (OnUpdateInfoCompleted != null) OnUpdateInfoCompleted(DFNetworkDeviceUpdateInfoType.Upnp);
                });

            }
            catch (Exception)
            {

            }

        }
    }

    /// <summary>
    /// Holds the values read for one interface, all kept as strings except the MAC bytes and the
    /// address list.
    /// </summary>
    public class DFSnmpDeviceInterface
    {
        private string lastChange;

        public string Index { get; set; }
        public string Name { get; set; }
        public string LinkSpeed { get; set; }
        public string AdminState { get; set; }
        public string OperState { get; set; }
        public string LastChange { set { lastChange = value; } }
        public byte[] MACbytes { get; set; }
        public string LastGetOctets { get; set; }
        public string InOctets { get; set; }
        public string OutOctets { get; set; }
        public string InBWbitsPerSecond { get; set; }
        public string OutBWbitsPerSecond { get; set; }
        /// <summary>
        /// Builds a new list of address strings on each read, so changing the returned list does
        /// not change Addresses.
        /// </summary>
        public List<string> AddressesStr
        {
            get
            {
                return Addresses.Select(aaa => aaa.ToString()).ToList();
            }
        }

        public List<IPAddress> Addresses = new List<IPAddress>();

        public DFSnmpDeviceInterface(string inIndex)
        {
            Index = inIndex;
        }


    }

    public class DFSnmpDeviceDisk
    {

        public string Index { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Maps the Type value to a display label by exact string match, falling back to "Unknown".
        /// </summary>
        public string TypeStr
        {
            get
            {
                if (Type == "1.3.6.1.2.1.25.2.1.7")
                    return "DVD";
                else if (Type == "1.3.6.1.2.1.25.2.1.4")
                    return "HDD";
                else if (Type == "1.3.6.1.2.1.25.2.1.5")
                    return "FDD";
                else if (Type == "1.3.6.1.2.1.25.2.1.3")
                    return "Virtual Memory";
                else if (Type == "1.3.6.1.2.1.25.2.1.2")
                    return "Physical Memory";
                else return "Unknown";
            }
        }
        public string Name { get; set; }
        public string SectorSize { get; set; }
        public string Size { get; set; }
        /// <summary>
        /// Total bytes are Size times SectorSize, for example 1000 units of 4096 bytes give
        /// 4,096,000 bytes for BytesToShortString. Null or non-numeric text makes the parse throw,
        /// and "Unknown" is returned.
        /// </summary>
        public string SizeStr
        {
            get
            {
                try
                {
                    return Solnedor.Prt.NetTools.DFNetCalc.BytesToShortString(UInt64.Parse(Size) * UInt64.Parse(SectorSize));
                }
                catch (Exception)
                {
                    return "Unknown";
                }
            }
        }

        public string Used { get; set; }
        /// <summary>
        /// Computed like SizeStr but from Used, so both share the same sector size.
        /// </summary>
        public string UsedStr
        {
            get
            {
                try
                {
                    return Solnedor.Prt.NetTools.DFNetCalc.BytesToShortString(UInt64.Parse(Used) * UInt64.Parse(SectorSize));
                }
                catch (Exception)
                {
                    return "Unknown";
                }
            }
        }

        /// <summary>
        /// Percentage of units used, rounded to a whole number: Used 250 of Size 1000 gives "25".
        /// Math.Round rounds halves to the even neighbour, so 12.5 gives "12". A Size of zero does
        /// not throw, because double division returns infinity or NaN and that value is returned as
        /// text.
        /// </summary>
        public string UsedProc
        {
            get
            {
                try
                {
                    double proc = Math.Round(((Double.Parse(Used) * 100) / Double.Parse(Size)));
                    return proc.ToString();
                }
                catch (Exception)
                {

                    return "Unknown";
                }
            }
        }

        /// <summary>
        /// Only Index is set here; every other value is filled in later through the setters.
        /// </summary>
        public DFSnmpDeviceDisk(string inIndex)
        {
            Index = inIndex;
        }
    }
}
