using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Solnedor.Prt.NetTools
{
    /// <summary>
    /// Holds the gathered info about a subnet
    /// </summary>
    public class DFSubnetInfo
    {
        /// <summary>
        /// Returns a block of the range that is short enough to not wrap in a desktop resolution
        /// </summary>
        public string RangeShortString
        {
            get
            {
                try
                {
                    return StartIP + "-" + EndIP.Split(new char[] { '.' })[3];
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Holds any error messages from getting the subnet info
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;
        /// <summary>
        /// Returns the start IP (other than the network address)
        /// </summary>
        public String StartIP { get; set; }
        /// <summary>
        /// Returns the start IP (other than the network address) at integer format
        /// </summary>
        public uint iStartIP { get; set; }
        /// <summary>
        /// Returns the end IP (other than the broadcast address)
        /// </summary>
        public String EndIP { get; set; }
        /// <summary>
        /// Returns the end IP (other than the broadcast address) at integer format
        /// </summary>
        public uint iEndIP { get; set; }
        /// <summary>
        /// Returns the broadcast address at integer format
        /// </summary>
        public uint iBroadcastAddr { get; set; }
        /// <summary>
        /// Returns the network address at integer format
        /// </summary>
        public uint iNetworkAddr { get; set; }
        /// <summary>
        /// Holds the broadcast address
        /// </summary>
        public string BroadcastAddr { set; private get; }
        /// <summary>
        /// Holds the network address
        /// </summary>
        public string NetworkAddr { set; private get; }
        /// <summary>
        /// Holds the subnet mask
        /// </summary>
        public string Mask { set; private get; }
        /// <summary>
        /// Holds the subnet mask (Cisco syntax)
        /// </summary>
        public string MaskCisco { set; private get; }
        /// <summary>
        /// Holds the count of IPs available for allocation
        /// </summary>
        public uint UsableIPCount { get; set; }

        /// <summary>
        /// Starts at 32, so it stays 32 if GetIPAddressRange fails before setting MaskBits.
        /// </summary>
        private int iMaskBits = 32;
        /// <summary>
        /// Holds the bit count for the mask (CIDR)
        /// </summary>
        public int MaskBits
        {
            set { iMaskBits = value; }
        }
    }

    /// <summary>
    /// Provides methods to get info about a subnet, network node details, etc
    /// </summary>
    public class DFNetCalc
    {
        /// <summary>
        /// Does a quick conversion to an IP in string nnn.nnn.nnn.nnn format
        /// </summary>
        /// <param name="inBytes">Byte array containing the IP</param>
        /// <param name="inStart">Start position of IP in the byte array</param>
        /// <returns>IP in string IPv4 format</returns>
        public static string ToIP4String(byte[] inBytes, int inStart)
        {
            // The format ends with a space that TrimEnd removes. inBytes must hold at least four
            // bytes from inStart, or this throws.
            return String.Format("{0:G}.{1:G}.{2:G}.{3:G} ", inBytes[inStart], inBytes[inStart + 1], inBytes[inStart + 2], inBytes[inStart + 3]).TrimEnd();
        }

        /// <summary>
        /// Gets the count of subnet mask bits from a subnet mask in string form
        /// </summary>
        /// <param name="inMask">Subnet mask in string form</param>
        /// <returns>Bit count of mask</returns>
        public static int Mask255_to_CIDR_bitCount(string inMask)
        {
            switch (inMask)
            {
                case "255.255.255.255": return 32;
                case "255.255.255.254": return 31;
                case "255.255.255.252": return 30;
                case "255.255.255.248": return 29;
                case "255.255.255.240": return 28;
                case "255.255.255.224": return 27;
                case "255.255.255.192": return 26;
                case "255.255.255.128": return 25;
                case "255.255.255.0": return 24;
                case "255.255.254.0": return 23;
                case "255.255.252.0": return 22;
                case "255.255.248.0": return 21;
                case "255.255.240.0": return 20;
                case "255.255.224.0": return 19;
                case "255.255.192.0": return 18;
                case "255.255.128.0": return 17;
                case "255.255.0.0": return 16;
                case "255.254.0.0": return 15;
                case "255.252.0.0": return 14;
                case "255.248.0.0": return 13;
                case "255.240.0.0": return 12;
                case "255.224.0.0": return 11;
                case "255.192.0.0": return 10;
                case "255.128.0.0": return 9;
                case "255.0.0.0": return 8;
                case "254.0.0.0": return 7;
                case "252.0.0.0": return 6;
                case "248.0.0.0": return 5;
                case "240.0.0.0": return 4;
                case "224.0.0.0": return 3;
                case "192.0.0.0": return 2;
                case "128.0.0.0": return 1;
                case "0.0.0.0": return 0;
                default: return 0;
            }
        }

        /// <summary>
        /// Does the IP calcs and returns an instance of the DFSubnetInfo class with the subnet's info
        /// </summary>
        /// <param name="inNetwork">Network in a string format: x.x.x.x/bits</param>
        /// <returns>An instance of the DFSubnetInfo class. If something fails, the class's ErrorMessage property has the details</returns>
        public static DFSubnetInfo GetIPAddressRange(string inNetwork)
        {
            DFSubnetInfo si = new DFSubnetInfo();
            try
            {
                String[] parts = inNetwork.Split(new char[] { '/' });

                // The IP is parsed before the mask is checked, so a malformed IP is reported
                // before a missing or invalid mask.
                uint ipInt = IP2Int(parts[0]);
                if ((parts.Count() < 2) || (parts[1] == String.Empty))
                    throw new Exception("No subnet specified");

                int maskBits = Convert.ToInt32(parts[1]);
                // /31, negative counts and anything above 32 are rejected. Convert.ToInt32 throws on
                // non-numeric text, and the catch below records that message.
                if ((maskBits == 31) || (maskBits > 32) || (maskBits < 0))
                    throw new Exception("Invalid mask bit count");

                // C# masks a uint shift count to its low 5 bits, so a shift by 32 acts as a shift
                // by 0. At /32 netMask comes out as 0 here, which is why /32 has its own branch
                // below that ignores these values. Example for /24: uint.MaxValue >> 24 = 0xFF, so
                // netMask = 0xFFFFFF00 and cisMask (the wildcard form) = 0x000000FF.
                uint netMask = ~(uint.MaxValue >> maskBits);
                uint cisMask = uint.MaxValue >> maskBits;
                uint ipNetwork = ipInt & netMask;
                uint ipBCast = ipNetwork + ~netMask;
                // Excludes the network and broadcast addresses. /24: 255 - 0 - 1 = 254. /0:
                // 0xFFFFFFFF - 0 - 1 = 4294967294, which still fits in a uint.
                uint usableIPs = maskBits > 30 ? 0 : (ipBCast - ipNetwork) - 1;

                // A /32 is a single host, so every address field is the input IP itself and the
                // count is 1.
                if (maskBits == 32)
                {
                    si.iStartIP = ipInt;
                    si.iEndIP = ipInt;
                    si.iNetworkAddr = ipInt;
                    si.iBroadcastAddr = ipInt;
                    si.UsableIPCount = 1;
                    // BitConverter returns the bytes in machine order. Reversing them puts the
                    // most significant octet first on a little-endian machine, which is the order
                    // ToIP4String prints.
                    si.StartIP = ToIP4String(BitConverter.GetBytes(ipInt).Reverse().ToArray(), 0);
                    si.EndIP = ToIP4String(BitConverter.GetBytes(ipInt).Reverse().ToArray(), 0);
                    si.NetworkAddr = ToIP4String(BitConverter.GetBytes(ipInt).Reverse().ToArray(), 0);
                    si.BroadcastAddr = ToIP4String(BitConverter.GetBytes(ipInt).Reverse().ToArray(), 0);
                    si.Mask = "255.255.255.255";
                    si.MaskCisco = "0.0.0.0";
                    si.MaskBits = maskBits;
                    return si;
                }

                uint ipStart, ipEnd;
                if (usableIPs == 0)
                {
                    ipStart = (ipEnd = 0);
                }
                else
                {
                    ipStart = ipNetwork + 1;
                    ipEnd = ipBCast - 1;
                }

                si.iStartIP = ipStart;
                si.iEndIP = ipEnd;
                si.iNetworkAddr = ipNetwork;
                si.iBroadcastAddr = ipBCast;
                si.UsableIPCount = usableIPs;
                si.StartIP = ToIP4String(BitConverter.GetBytes(ipStart).Reverse().ToArray(), 0);
                si.EndIP = ToIP4String(BitConverter.GetBytes(ipEnd).Reverse().ToArray(), 0);
                si.NetworkAddr = ToIP4String(BitConverter.GetBytes(ipNetwork).Reverse().ToArray(), 0);
                si.BroadcastAddr = ToIP4String(BitConverter.GetBytes(ipBCast).Reverse().ToArray(), 0);
                si.Mask = ToIP4String(BitConverter.GetBytes(netMask).Reverse().ToArray(), 0);
                si.MaskCisco = ToIP4String(BitConverter.GetBytes(cisMask).Reverse().ToArray(), 0);
                si.MaskBits = maskBits;
                return si;
            }
            catch (Exception ex)
            {
                // On failure the integer fields stay 0 and the string fields stay null. Only
                // ErrorMessage carries the cause.
                si.ErrorMessage = ex.Message;
                return si;
            }
        }

        /// <summary>
        /// Converts an IPv4 string to an Int32 that can be assigned to a NetworkNode instance's IPInt field
        /// </summary>
        /// <exception cref="System.Exception">Thrown if the IP is invalid</exception>
        public static uint IP2Int(string IPNumber)
        {
            uint retVal = 0;
            String[] ips = IPNumber.Split('.');

            if (ips.Length == 4)
            {
                // Convert.ToByte throws on values above 255 or on non-numeric octets, so each
                // octet must be 0-255. The first octet becomes the top 8 bits.
                retVal = (uint)Convert.ToByte(ips[0]) << 24;
                retVal += (uint)Convert.ToByte(ips[1]) << 16;
                retVal += (uint)Convert.ToByte(ips[2]) << 8;
                retVal += (uint)Convert.ToByte(ips[3]);
            }
            else
            {
                throw new Exception("Invalid IP");
            }
            return retVal;
        }

        /// <summary>
        /// Receives an uint with byte data and translate it to a readable format KB/MB/GB:
        /// If the data is 1024... prints a 1 followed by the type of measure (B/KB/MB/GB)
        /// </summary>
        /// <param name="inBytes">Bytes to convert to short string</param>
        /// <returns>String containing the byte data short format</returns>
        public static string BytesToShortString(ulong inBytes)
        {
            string retVal = inBytes.ToString();

            try
            {
                // The thresholds are strictly greater-than, so exactly 1024 stays "1024". Integer
                // division truncates, e.g. 1536 becomes "1KB" and 1048577 becomes "1MB". Later
                // lines overwrite earlier ones, so the largest unit that applies wins.
                if (inBytes > 1024) retVal = (inBytes / 1024) + "KB";
                if (inBytes > (1024 * 1024)) retVal = (inBytes / (1024 * 1024)) + "MB";
                // 1024*1024*1024 = 1073741824, which still fits in an int before it is compared
                // with the ulong.
                if (inBytes > (1024 * 1024 * 1024)) retVal = (inBytes / (1024 * 1024 * 1024)) + "GB";
                return retVal;
            }
            catch (Exception)
            {
                return "-";
            }
        }

        /// <summary>
        /// Receives a bits per second string and converts it to KB/MB/GB
        /// </summary>
        /// <param name="inBitsStr">Bits string with rate data</param>
        /// <returns>String containing the rate data short format</returns>
        public static string BitsToShortString(string inBitsStr)
        {
            string retVal = inBitsStr;

            try
            {
                long inBits;
                if (Int64.TryParse(inBitsStr, out inBits))
                {
                    // Uses decimal steps of 1000, unlike the byte version. 1500 becomes "1K". Text
                    // that does not parse as Int64 is returned unchanged.
                    if (inBits > 1000) retVal = (inBits / 1000) + "K";
                    if (inBits > (1000 * 1000)) retVal = (inBits / (1000 * 1000)) + "M";
                    if (inBits > (1000 * 1000 * 1000)) retVal = (inBits / (1000 * 1000 * 1000)) + "G";
                }

                return retVal;
            }
            catch (Exception)
            {
                return "-";
            }
        }

        /// <summary>
        /// Gets a list of IP Addresses
        /// </summary>
        /// <param name="inSubnet">Subnet to get IPs from</param>
        /// <param name="inIncludeAllAddresses">True: Include bcast and network addr. False: Only subnets</param>
        /// <param name="inMaxCount">Max addresses to get</param>
        /// <returns></returns>
        public static List<System.Net.IPAddress> GetIPAddrList(string inSubnet, bool inIncludeAllAddresses, int inMaxCount)
        {
            List<System.Net.IPAddress> retVal = new List<IPAddress>();

            try
            {
                DFSubnetInfo calc = DFNetCalc.GetIPAddressRange(inSubnet);
                if (calc.ErrorMessage != String.Empty) return retVal;
                uint curBase, maxHost = 0;

                if (inIncludeAllAddresses)
                {
                    curBase = calc.iNetworkAddr;
                    maxHost = calc.iBroadcastAddr;
                }
                else
                {
                    curBase = calc.iStartIP;
                    maxHost = calc.iEndIP;
                }

                // A ulong counter, so the loop ends after 255.255.255.255 instead of wrapping to 0.
                for (ulong i = curBase; i <= maxHost; i++)
                {
                    // An inMaxCount of zero or less returns an empty list.
                    if (retVal.Count() >= inMaxCount) break;
                    // Reversed so the most significant octet comes first on a little-endian
                    // machine, which is the byte order IPAddress expects.
                    byte[] host = BitConverter.GetBytes((uint)i).Reverse().ToArray();
                    retVal.Add(new System.Net.IPAddress(host));
                }
                return retVal;
            }
            catch (Exception)
            {
                return retVal;
            }
        }
    }


    /// <summary>
    /// A UPnP M-SEARCH result, not the full UPnP header data.
    /// </summary>
    public class DFUPnP_MSearchResult
    {
        /// <summary>
        /// The UPnP XML Device definition file URL
        /// </summary>
        public string xmlAddress { get; set; }

        string iIp;
        /// <summary>
        /// The UPnP device's IP
        /// </summary>
        public string HostIP { set { iIp = value; } }
    }

    /// <summary>
    /// Holds packet state for async UPnP discovery
    /// </summary>
    public class DFUPnPStateObject
    {
        /// <summary>
        /// Holds the Target IP
        /// </summary>
        public IPAddress Target;
        /// <summary>
        /// Holds the Target Port
        /// </summary>
        public int Port;
        /// <summary>
        /// Holds the UdpClient instance
        /// </summary>
        public UdpClient UdpSocket;
        /// <summary>
        /// Holds the full result header after decoding the M-SEARCH result
        /// </summary>
        public DFUpnpHeader ResultHeader;
        /// <summary>
        /// Signaled when a response has been handled, so the waiting task
        /// can return before the timeout.
        /// </summary>
        public ManualResetEvent ResponseEvent = new ManualResetEvent(false);

        /// <summary>
        /// Sets this packet's state
        /// </summary>
        /// <param name="inUdp">UdpClient instance</param>
        /// <param name="inTarget">Target IP</param>
        /// <param name="inPort">Target Port</param>
        public DFUPnPStateObject(UdpClient inUdp, IPAddress inTarget, int inPort)
        {
            this.UdpSocket = inUdp;
            this.Target = inTarget;
            this.Port = inPort;
        }

    }

    /// <summary>
    /// Full UPnP header data
    /// </summary>
    public class DFUpnpHeader
    {
        /// <summary>
        /// Device name
        /// </summary>
        public string FName { get; set; } = "";

        private string strFAddress = "";
        /// <summary>
        /// XML definition address
        /// </summary>
        public string XmlAddress { set { strFAddress = value; } }

        /// <summary>
        /// UPnP Vendor
        /// </summary>
        public string Vendor { get; set; } = "";
        /// <summary>
        /// UPnP Device Model Number
        /// </summary>
        public string ModelNumber { get; set; } = "";
    }

    /// <summary>
    /// Provides methods to discover and manage UPnP devices
    /// </summary>
    public class DFUPnP
    {
        /// <summary>
        /// The value is in milliseconds. It is longer than the 3-second MX in the search request.
        /// </summary>
        private int iTimeout = 4000;
        /// <summary>
        /// UPnP discover timeout
        /// </summary>
        public int Timeout
        {
            get { return iTimeout; }
        }

        /// <summary>
        /// Sends a UPnP discover packet and tries to match the device's IP. If there are more
        /// than one UPnP device in the network, the first to respond that gets a match will
        /// be returned.
        /// </summary>
        /// <param name="inTarget">Target IP address</param>
        /// <param name="inPort">UPnP discovery port</param>
        /// <returns>UPnP Header data, or null if timeout is reached without a valid response</returns>
        public virtual async Task<DFUpnpHeader> GetHeader(IPAddress inTarget, int inPort)
        {
            // A standard SSDP search for root devices. HOST names the SSDP multicast group, but
            // the packet is sent only to inTarget and inPort. MX:3 lets a device delay its reply
            // by up to 3 seconds.
            string searchString = "M-SEARCH * HTTP/1.1\r\n" +
                                  "HOST:239.255.255.250:1900\r\n" +
                                  "MAN:\"ssdp:discover\"\r\n" +
                                  "ST:upnp:rootdevice\r\n" +
                                  "MX:3\r\n\r\n";

            byte[] data = Encoding.UTF8.GetBytes(searchString);
            // Matches the socket family to the target, so IPv4 and IPv6 targets both work.
            UdpClient vl_udp = new UdpClient(inTarget.AddressFamily);
            try
            {
                IPEndPoint vl_ep = new IPEndPoint(inTarget, inPort);
                vl_udp.Send(data, data.Length, vl_ep);

                DFUPnPStateObject vl_state = new DFUPnPStateObject(vl_udp, inTarget, inPort);
                // Only one receive is started, so only the first datagram that arrives is handled.
                // Receiving starts after the send, on the same socket, so replies come to the port
                // the request used.
                vl_udp.BeginReceive(new AsyncCallback(ReceiveCallback), vl_state);
                return await Task.Factory.StartNew((st) =>
               {
                   ((DFUPnPStateObject)st).ResponseEvent.WaitOne(this.Timeout);
                   return vl_state.ResultHeader;
               }, vl_state);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // Closed whatever the outcome, so a target that never answers leaves no socket
                // or pending receive behind.
                vl_udp.Close();
            }
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            DFUPnPStateObject state = (DFUPnPStateObject)ar.AsyncState;

            try
            {
                IPEndPoint RemoteIpEndPoint = new IPEndPoint(state.Target, state.Port);
                var receiveBytes = state.UdpSocket.EndReceive(ar, ref RemoteIpEndPoint);

                if (receiveBytes.Length > 0)
                {
                    string MSEARCH_Result = Encoding.UTF8.GetString(receiveBytes);
                    DFUPnP_MSearchResult m = DFUPnP.ParseMSEARCH(MSEARCH_Result);
                    // Blocks the receive callback until the device XML has been fetched.
                    // ResultHeader is assigned before the event is set, so the waiting task sees
                    // it.
                    state.ResultHeader = this.GetDeviceData(m).Result;
                    state.UdpSocket.Close();
                    // Set only after a non-empty datagram has been handled. After an error the
                    // waiter runs to the full timeout.
                    state.ResponseEvent.Set();
                }
                return;
            }
            catch (Exception)
            {
                // Closing the socket here stops any further receive on it.
                state.UdpSocket.Close();
            }
        }

        /// <summary>
        /// Requests the XML file with the UPnP device definition and extracts all info
        /// Retrieves the XML file with the remote UPnP device definition. (AsyncTask)
        /// </summary>
        /// <param name="inMSearchResult">The M-SEARCH result instance with the manufacturer definition file address</param>
        /// <returns>UPnP Header data, empty if the manufacturer definition file can't be retrieved</returns>
        public async Task<DFUpnpHeader> GetDeviceData(DFUPnP_MSearchResult inMSearchResult)
        {
            DFUpnpHeader ret = new DFUpnpHeader();
            try
            {
                return await Task<DFUpnpHeader>.Run(() =>
                     {
                         HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(inMSearchResult.xmlAddress));
                         using WebResponse response = request.GetResponse();
                         using StreamReader reader = new StreamReader(response.GetResponseStream());

                         string xmlString = reader.ReadToEnd();

                         XmlDocument xdoc = new XmlDocument();
                         // With no resolver, external DTDs and entities in the device XML are not
                         // fetched.
                         xdoc.XmlResolver = null;
                         xdoc.LoadXml(xmlString);

                         // local-name() matches root/device whatever namespace the device
                         // declares.
                         XmlNode node = xdoc.SelectSingleNode("/*[local-name()='root']/*[local-name()='device']");
                         // A missing element throws a NullReferenceException. The catch then
                         // returns the header with only the fields set before the failure.
                         ret.FName = node["friendlyName"].InnerText;
                         ret.Vendor = node["manufacturer"].InnerText;
                         ret.ModelNumber = node["modelNumber"].InnerText;
                         ret.XmlAddress = inMSearchResult.xmlAddress;
                         return ret;
                     }).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Returns the same instance, which may be partly filled if parsing stopped midway.
                // ConfigureAwait(false) here and above: ReceiveCallback blocks on this task, and it can
                // run inline on the caller's context when the reply is already there.
                return await Task<DFUpnpHeader>.Run(() => ret).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Extracts the header data from the UPnP discover result
        /// </summary>
        /// <param name="inString">UPnP discover string</param>
        /// <returns>Instance of the extracted header</returns>
        public static DFUPnP_MSearchResult ParseMSEARCH(string inString)
        {
            DFUPnP_MSearchResult retVal = new DFUPnP_MSearchResult();
            try
            {
                // Splitting on \n leaves a trailing \r on each line of a CRLF response; it is trimmed.
                string[] searchResults = inString.Split(new char[] { '\n' });
                // Header names are matched regardless of case. If there is no LOCATION line, this
                // yields null, the Substring below throws, and xmlAddress stays null.
                string requiredResult = searchResults.Where(aaa => aaa.ToUpper().StartsWith("LOCATION")).
                                           FirstOrDefault()?.ToString();

                retVal.xmlAddress = requiredResult.Substring(requiredResult.IndexOf("http")).TrimEnd('\r');
                UriBuilder uriBuilder = new UriBuilder(retVal.xmlAddress);
                // UriBuilder gives just the host part of the location URL.
                retVal.HostIP = uriBuilder.Host;

                return retVal;
            }
            catch (Exception)
            {
                return retVal;
            }
        }

    }

}
