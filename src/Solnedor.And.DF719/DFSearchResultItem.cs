using System.Collections.Generic;
using Solnedor.And.CL.Telnet;
using Solnedor.NS.AppFinder;

namespace Solnedor.And.DF719
{
    /// <summary>
    /// One answering address of a search: the detectors that answered and what else is known of it.
    /// </summary>
    public class DFSearchResultItem
    {
        public string Title { get; set; } = "";
        public List<DFDetectorInfo> Results { get; set; } = new List<DFDetectorInfo>();
        public string ArpMAC { get; set; } = "";
        public string MacVendor { get; set; } = "";
        public string RevDNS { get; set; } = "";
        public string Description { get; set; } = "";
    }

    /// <summary>
    /// The telnet sessions to one remote address.
    /// </summary>
    public class DFCurrentConnectionItem
    {
        public string Address { get; set; } = "";
        public List<DFTelnetSession> Sessions { get; set; } = new List<DFTelnetSession>();
    }
}
