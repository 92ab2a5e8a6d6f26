/*
 * Data containers for network state and search results. An address carries its prefix length, a
 * link groups interface details with its addresses, DNS servers and gateways, and the connection
 * summary holds a list of links and default DNS servers. Some values are backed by private fields
 * that have only setters.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Linq;
using Solnedor.Prt.Common;
using static System.Environment;
using Solnedor.Prt.Snmp;

namespace Solnedor.NS.DF719.AppHelper
{

    /// <summary>
    /// SearchString, ResolveError and ReversDns can only be assigned; of the members here, only
    /// Addresses can be read back.
    /// </summary>
    public class DFSearchTargetResolved
    {
        private string searchString = "";
        public string SearchString { set { searchString = value; } }

        private string resolveError = "";
        public string ResolveError { set { resolveError = value; } }

        private string reversDns = "";
        public string ReversDns { set { reversDns = value; } }

        public List<IPAddress> Addresses { get; set; } = new List<IPAddress>();
    }

    public class DFNetworkAddress
    {
        public IPAddress Address { get; set; }
        /// <summary>
        /// Prefix length stored as a plain int; nothing in this class checks its range against the
        /// address family.
        /// </summary>
        public int AddressMask { get; set; }

        public string AddressStr { get { return Address.ToString(); } }

        public string NetworkStr { get { return (Address.ToString() + "/" + AddressMask.ToString()); } }

        public DFNetworkAddress(IPAddress inAddress, int inMask)
        {
            Address = inAddress;
            AddressMask = inMask;
        }

    }

    public class DFNetworkLink
    {
        public string Name { get; set; }

        private NetworkInterfaceType networkInterfaceType = NetworkInterfaceType.Unknown;
        public NetworkInterfaceType NetworkInterfaceType { set { networkInterfaceType = value; } }

        public OperationalStatus OperationalStatus { get; set; } = OperationalStatus.Unknown;

        public string MAC { get; set; }

        public List<DFNetworkAddress> Addresses = new List<DFNetworkAddress>();
        public List<IPAddress> DNSs = new List<IPAddress>();
        public List<IPAddress> GWs = new List<IPAddress>();

        /// <summary>
        /// Both flags default to false, and nothing in this class sets them.
        /// </summary>
        public bool IsDefaultGatewayV4 { get; set; } = false;
        public bool IsDefaultGatewayV6 { get; set; } = false;
    }

    public class DFCurrentConnectionInfo
    {
        public string HostName { get; set; } = "";
        public string DomainName { get; set; } = "";

        /// <summary>
        /// The field initializer takes a snapshot of the interfaces once, when the object is built,
        /// so interface changes made later are not reflected.
        /// </summary>
        private List<NetworkInterface> networkInterfaces = NetworkInterface.GetAllNetworkInterfaces().ToList();

        public List<DFNetworkLink> Links = new List<DFNetworkLink>();

        public List<IPAddress> DefaultLinkDNSs = new List<IPAddress>();
    }

}
