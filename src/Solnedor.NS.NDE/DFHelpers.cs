/*
 * Probes a host's TLS endpoint to capture its certificate and policy errors, and finds which
 * switch port a MAC address is learned on by querying switch forwarding tables over SNMP.
 * DFSslChecker connects with a timeout and runs a TLS client handshake whose validation callback
 * accepts any certificate while recording its policy errors, then packs the outcome into a
 * DFSslCheckResult with a numeric error code. DFSwitchPortFinder.GetPort sends one SNMP GET with
 * the MAC encoded into the instance part of three forwarding-table OIDs and takes the first
 * non-empty answer. GetFDBsBatchAsync sends GETNEXT requests to many agents, lets a completion
 * handler collect responding switches into DiscoveredFDBs during a fixed wait, then MarkUpLinks
 * asks each switch on which port every other switch's bridge MAC appears. Batch state lives in
 * shared fields, and a busy flag guards against a second run.
 */
using System;
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Linq;
using Solnedor.Prt.Common;
using Solnedor.Prt.NetTools;
using Solnedor.NS.AppFinder;
using Solnedor.Prt.Snmp;


namespace Solnedor.NS.NDE
{
    #region .: Network Device :.
    /// <summary>
    /// Outcome of one SslCheck. An instance returned untouched keeps Error -1 and the text Unknown
    /// error, which is what the outer catch in SslCheck returns.
    /// </summary>
    public class DFSslCheckResult
    {
        public string HostAddress;
        public int Port;
        public X509Certificate2 Cert;
        public int Error { get; set; } = -1;         // -1: Exception. See .ErrorString, 0: No error, 1: Unable to get cert details, with ssl, 2: Unable to get cert details, no ssl (Server is listen but does not support SSL)
        private string ErrorString = "Unknown error";
        public string ErrorText { set { ErrorString = value; } }
        internal SslProtocols SslProtocol { set { SslProtocol_r = value; } }
        private SslProtocols SslProtocol_r;
        /// <summary>
        /// Stays RemoteCertificateNotAvailable unless a handshake completes, in which case SslCheck
        /// copies the checker's value in.
        /// </summary>
        public SslPolicyErrors sslPolicyErrors = SslPolicyErrors.RemoteCertificateNotAvailable;
    }


    /// <summary>
    /// The sslPolicyErrors field is shared by every call on one instance: the validation callback
    /// writes it during the handshake and SslCheck copies it into the result afterwards.
    /// </summary>
    public class DFSslChecker
    {
        /// <summary>
        /// Milliseconds, fixed at 4000. It limits only the wait for the TCP connect; the handshake
        /// itself is not bounded by it here.
        /// </summary>
        public int Timeout { get { return Timeout_r; } }
        private int Timeout_r = 4000;

        public SslPolicyErrors sslPolicyErrors = SslPolicyErrors.RemoteCertificateNotAvailable;


        /// <summary>
        /// Does the blocking connect and handshake on a thread-pool thread and reports every
        /// outcome through the result's Error code instead of throwing: 0 success, 1 or 2 handshake
        /// failure, -1 any other exception.
        /// </summary>
        public virtual async Task<DFSslCheckResult> SslCheck(string inAddress, int inPort)
        {
            try
            {
                DFSslCheckResult ret = await Task.Run<DFSslCheckResult>(() =>
                {
                    DFSslCheckResult res = new DFSslCheckResult();
                    res.HostAddress = inAddress;
                    res.Port = inPort;

                    IPAddress ip;
                    // A non-literal address is resolved by DNS and sorted by AddressFamily;
                    // InterNetwork sorts before InterNetworkV6, so IPv4 is preferred. A failed
                    // lookup throws outside the inner try, so it reaches the outer catch and
                    // yields the default Error -1 result with no host or port.
                    if (!IPAddress.TryParse(inAddress, out ip))
                        ip = Dns.GetHostEntry(inAddress).AddressList.OrderBy(aaa => aaa.AddressFamily).FirstOrDefault();

                    TcpClient client;
                    SslStream ssl;
                    try
                    {
                        client = new TcpClient();
                        // Wait returns false on timeout, which becomes Connection failure with
                        // Error -1. A refused connect makes Wait throw, and the outer catch stores
                        // that exception's message.
                        if (!client.ConnectAsync(ip, inPort).Wait(Timeout))
                            throw new Exception("Connection failure");

                        // leaveInnerStreamOpen is false, so closing ssl also closes the network
                        // stream. The callback accepts any certificate, so untrusted or mismatched
                        // certificates still complete the handshake and only show up in the policy
                        // errors.
                        ssl = new SslStream(client.GetStream(), false, new RemoteCertificateValidationCallback(ValidateServerCertificate), null);

                        try
                        {
                            // inAddress is the target host name, so when an IP literal is given, a
                            // name mismatch appears in the recorded policy errors rather than
                            // failing the handshake.
                            ssl.AuthenticateAsClient(inAddress);
                            res.SslProtocol = ssl.SslProtocol;
                            if (ssl.RemoteCertificate != null)
                            {
                                // Copied into X509Certificate2 so callers can read Subject, Issuer
                                // and the other certificate details.
                                res.Cert = new X509Certificate2(ssl.RemoteCertificate);
                            }
                            // Reads the value the callback wrote during AuthenticateAsClient
                            // above.
                            res.sslPolicyErrors = sslPolicyErrors;
                            res.Error = 0;
                            res.ErrorText = "";

                            ssl.Flush();
                            ssl.Close();
                            client.Close();
                        }
                        catch (Exception exc)
                        {
                            // The type test is exact, so a subclass of AuthenticationException
                            // falls to code 1 (3). A message containing ssl error at either of two
                            // nesting levels gives code 2, which the Error field's comment reads
                            // as a listener without TLS.
                            if (exc.InnerException?.GetType() == typeof(System.Security.Authentication.AuthenticationException))
                            {
                                string s1 = exc.InnerException.Message.ToLower();
                                // A missing second-level inner exception becomes an empty string,
                                // so only the first message is tested.
                                string s2 = exc.InnerException.InnerException?.Message.ToLower() ?? "";
                                if (s1.Contains("ssl error") || s2.Contains("ssl error"))
                                {
                                    res.Error = 2;
                                    res.ErrorText = "Unable to get certificate details (1)";
                                }
                                else
                                {
                                    res.Error = 1;
                                    res.ErrorText = "Unable to get certificate details (2)";
                                }
                            }
                            else
                            {
                                res.Error = 1;
                                res.ErrorText = "Unable to get certificate details (3)";
                            }

                            // The stream is closed on failure too. If Flush or Close throws here,
                            // the outer catch replaces the 1 or 2 code with -1 and that
                            // exception's message.
                            ssl.Flush();
                            ssl.Close();
                            client.Close();
                        }
                    }
                    catch (Exception exc)
                    {
                        // Reached on connect timeout, refused connection, a null resolved address
                        // or a failure while closing.
                        res.Error = -1;
                        res.ErrorText = exc.Message;
                        return res;
                    }
                    return res;
                });
                return ret;
            }
            catch (Exception)
            {
                // Only reached when the task itself faults, such as a DNS failure; the result then
                // carries neither host nor port.
                return new DFSslCheckResult();
            }
        }

        /// <summary>
        /// Returning true accepts every certificate; the errors are only recorded in the shared
        /// field for SslCheck to copy.
        /// </summary>
        public bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors inSslPolicyErrors)
        {
            sslPolicyErrors = inSslPolicyErrors;
            return true;
        }
    }

    public class DFNetworkDeviceDnsInfoResult
    {
        public string HostAddress;
        public string DnsServerAddress;
        public string ReversDnsName;
    }

    /// <summary>
    /// Certificate view whose name properties are recomputed on every read by splitting Subject or
    /// Issuer.
    /// </summary>
    public class DFNetworkDeviceSslInfoResult
    {
        public string HostAddress;
        public int Port;
        public X509Certificate2 Cert;
        public List<string> CommonNames
        {
            get
            {
                List<string> ret = new List<string>();
                if (Cert == null)
                    return ret;

                // Splitting on spaces as well as commas cuts values that contain spaces: Subject
                // "CN=My Host, O=Org" gives tokens CN=My, Host and O=Org, so CommonNames is just
                // My.
                string[] strs = Cert.Subject.Split(new string[] { ",", " " }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str in strs)
                {
                    if (str.StartsWith("CN=", StringComparison.OrdinalIgnoreCase))
                        ret.Add(str.Substring(3));
                }
                return ret;
            }
        }

        /// <summary>
        /// The last CN or O token in Issuer order wins, so "CN=Root, O=Org" yields Org. With
        /// neither present, the whole Issuer string is returned.
        /// </summary>
        public string IssuedBy
        {
            get
            {
                string issuedby = "";
                if (Cert == null)
                    return issuedby;

                string[] strs = Cert.Issuer.Split(new string[] { ",", " " }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str in strs)
                {
                    if (str.StartsWith("CN=", StringComparison.OrdinalIgnoreCase))
                        issuedby = str.Substring(3);
                    if (str.StartsWith("O=", StringComparison.OrdinalIgnoreCase))
                        issuedby = str.Substring(2);
                }
                if (issuedby == "")
                    issuedby = Cert.Issuer.ToString();
                return issuedby;
            }
        }

        /// <summary>
        /// Same token parsing as IssuedBy, applied to Subject.
        /// </summary>
        public string IssuedTo
        {
            get
            {
                string issuedto = "";
                if (Cert == null)
                    return issuedto;

                string[] strs = Cert.Subject.Split(new string[] { ",", " " }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str in strs)
                {
                    if (str.StartsWith("CN=", StringComparison.OrdinalIgnoreCase))
                        issuedto = str.Substring(3);
                    if (str.StartsWith("O=", StringComparison.OrdinalIgnoreCase))
                        issuedto = str.Substring(2);
                }
                if (issuedto == "")
                    issuedto = Cert.Issuer.ToString();
                return issuedto;
            }
        }

        public SslPolicyErrors sslPolicyErrors = SslPolicyErrors.RemoteCertificateNotAvailable;
    }

    public class DFNetworkDeviceInterface
    {
        /// <summary>
        /// Returns the backing list itself, so callers add and remove endpoints in place; the field
        /// is created once and not replaced within this class.
        /// </summary>
        public virtual List<DFSavedInstance> LocalEndPoints { get { return _LocalEndPoints; } }
        private string _Index = "";
        private string _Name = "";
        private List<DFSavedInstance> _LocalEndPoints = new List<DFSavedInstance>();
    }

    /// <summary>
    /// Class of saved application instance of network device
    /// </summary>
    public class DFSavedInstance
    {
        public string AddressStr { get; set; }
        /// <summary>
        /// Returns the live backing list, like LocalEndPoints.
        /// </summary>
        public List<DFDetectorInfo> DetectorInfos { get { return _DetectorInfos; } }
        private List<DFDetectorInfo> _DetectorInfos = new List<DFDetectorInfo>();
    }

    #region .: MAC-Port :.
    public enum DFSwitchPortFinderResultErrorType
    {
        Error = -1,
        NoError = 0,
        Warning = 1
    }

    /// <summary>
    /// Result Of Switch Port Finding
    /// </summary>
    public class DFSwitchPortFinderResult
    {
        /// <summary>
        /// Starts as Error, so a result returned before the parser sets it reads as a failure.
        /// </summary>
        public DFSwitchPortFinderResultErrorType Error { get; set; } = DFSwitchPortFinderResultErrorType.Error;
        private string ErrorString = "Unknown Error";
        public string ErrorText { set { ErrorString = value; } }
        private string SwitchName_r;
        private string SwitchLocation_r;
        private string SwitchAddress_r;
        private byte[] MACbuf = new byte[0];
        public string SwitchName { set { SwitchName_r = value; } }
        public string SwitchLocation { set { SwitchLocation_r = value; } }
        public string SwitchAddress { set { SwitchAddress_r = value; } }
        /// <summary>
        /// Port value as returned by the switch, or empty when the MAC was not found.
        /// </summary>
        public string PortNumber { set; get; }
    }

    /// <summary>
    /// FDB Device
    /// </summary>
    public class DFSwitchPortFinderFDBDevice
    {
        /// <summary>
        /// Host and Name joined with "::", each passed through DFHelperPRT.IsNull with an empty
        /// fallback; agent may be null because of ?..
        /// </summary>
        public string DeviceID { get { return DFHelperPRT.IsNull(agent?.host, "") + "::" + DFHelperPRT.IsNull(Name, ""); } }
        public string Name { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Filled from the bridge address bytes as uppercase hyphenated pairs, such as
        /// 00-1A-2B-3C-4D-5E, a form GetPortVBLs can split again.
        /// </summary>
        public string SystemMAC { get; set; } = "";
        public SNMPv3agent agent;

        /// <summary>
        /// Cleared and refilled by MarkUpLinks on each run.
        /// </summary>
        public List<string> UpLinksPortNumbers = new List<string>();    // Port numbers of this switch which linked to other switches of Batch
    }

    /// <summary>
    /// An one connection details of devices
    /// </summary>
    public class DFFDBConnection
    {
        public DFSwitchPortFinderFDBDevice device;
        public string Message { get; set; } = "";
        public List<DFFDBConnectionMACInfo> connections = new List<DFFDBConnectionMACInfo>();
    }
    public class DFFDBConnectionMACInfo
    {
        public string Port = "";
        public string MAC = "";
        public List<string> InterfacesWithMAC = new List<string>();
    }

    /// <summary>
    /// Port Finders
    /// </summary>
    public class DFSwitchPortFinder : IDisposable
    {
        #region .: 1 IP :.
        /// <summary>
        /// Single agent port finder. Search device MAC in Qbdtp. Q-BDTP, BDTP and BTP.
        /// </summary>
        /// <param name="inSwitchAgent"></param>
        /// <param name="inMAC"></param>
        /// <returns></returns>
        public async Task<DFSwitchPortFinderResult> GetPort(SNMPv3agent inSwitchAgent, string inMAC)
        {
            DFSwitchPortFinderResult vl_ret = new DFSwitchPortFinderResult();

            try
            {
                // The SNMP helper lives for this one request and is disposed when it completes or
                // throws.
                using (DFSnmpPRT vl_snmp = new DFSnmpPRT())
                {
                    vl_snmp.Timeout = 3000;
                    SnmpSendResult vl_res = await vl_snmp.SnmpSend(inSwitchAgent, SNMPv3pduType.SNMP_MSG_GET, GetPortVBLs(inMAC));
                    return GetPortParseResult(vl_res);
                }
            }
            catch (Exception)
            {
                // Any exception, including a MAC that GetPortVBLs cannot parse, gives a default
                // Error result without switch name or address.
                return new DFSwitchPortFinderResult();
            }
        }

        /// <summary>
        /// Turns the MAC into a dotted-decimal OID suffix: "00:1A:2B:3C:4D:5E" becomes
        /// .0.26.43.60.77.94. The binding order is fixed because GetPortParseResult reads results
        /// by index 0 to 4.
        /// </summary>
        private List<SNMPv3varBind> GetPortVBLs(string inMAC)
        {
            string vl_key = "";
            // Colons or hyphens separate the octets. A MAC written without separators is a single
            // token; byte.Parse then throws OverflowException and GetPort returns its default
            // error result.
            string[] vl_ids = inMAC.ToUpper().Split(new string[] { ":", "-" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string vl_bb in vl_ids) vl_key = vl_key + "." + byte.Parse(vl_bb, System.Globalization.NumberStyles.HexNumber).ToString();

            string vl_Qbdtp_OIDmask = "1.3.6.1.2.1.17.7.1.2.2.1.2.1" + vl_key;
            string vl_bdtp_OIDmask = "1.3.6.1.2.1.17.4.3.1.2" + vl_key;
            string vl_bdtp_noFDB_selfMac_OIDmask = "1.3.6.1.2.1.17.4.3.1.2.1" + vl_key;

            List<SNMPv3varBind> ret = new List<SNMPv3varBind>();
            ret.Add(new SNMPv3varBind("1.3.6.1.2.1.1.5.0", SNMPv3dataType.Null, ""));          // Name
            ret.Add(new SNMPv3varBind("1.3.6.1.2.1.1.6.0", SNMPv3dataType.Null, ""));          // Location
            ret.Add(new SNMPv3varBind(vl_Qbdtp_OIDmask, SNMPv3dataType.Null, ""));             // 1 QBDTP (vlanID=1)
            ret.Add(new SNMPv3varBind(vl_bdtp_OIDmask, SNMPv3dataType.Null, ""));              // 2 BDTP
            ret.Add(new SNMPv3varBind(vl_bdtp_noFDB_selfMac_OIDmask, SNMPv3dataType.Null, ""));// 3 BDTP (no FDB table. For Cisco 3600)
            return ret;
        }

        /// <summary>
        /// Picks the first non-empty answer among indexes 2, 3 and 4 in that priority. If the reply
        /// has fewer bindings, the exception returns res as built so far, still carrying the
        /// default Error.
        /// </summary>
        private DFSwitchPortFinderResult GetPortParseResult(SnmpSendResult inResultObject)
        {
            DFSwitchPortFinderResult res = new DFSwitchPortFinderResult();
            try
            {
                res.SwitchAddress = inResultObject.peerAddress;
                // An empty transportError means the switch answered; only then are the bindings
                // read.
                if (inResultObject.transportError == "")
                {
                    res.SwitchName = inResultObject.VarBindList[0].Value;         // System.Name
                    res.SwitchLocation = inResultObject.VarBindList[1].Value;     // System.Location

                    // --- QBDTP ---
                    if (inResultObject.VarBindList[2].InnerBytes.Length != 0)
                    {
                        res.Error = DFSwitchPortFinderResultErrorType.NoError;
                        res.ErrorText = "No Error. Q-B.";
                        res.PortNumber = inResultObject.VarBindList[2].Value;
                    }
                    // --- BDTP ---
                    else if (inResultObject.VarBindList[3].InnerBytes.Length != 0)
                    {
                        res.Error = DFSwitchPortFinderResultErrorType.NoError;
                        res.ErrorText = "No Error. B-DL.";
                        res.PortNumber = inResultObject.VarBindList[3].Value;
                    }
                    // --- BTP (BDTP with no FDB mac table response. For Cisco 3600(mac is port 1)) ---                        
                    else if (inResultObject.VarBindList[4].InnerBytes.Length != 0)
                    {
                        res.Error = DFSwitchPortFinderResultErrorType.NoError;
                        res.ErrorText = "No Error. B-TP.";
                        res.PortNumber = inResultObject.VarBindList[4].Value;
                    }
                    // --- Not found ---
                    else
                    {
                        // Warning separates a reachable switch that does not know the MAC from a
                        // transport failure.
                        res.Error = DFSwitchPortFinderResultErrorType.Warning;
                        res.ErrorText = "Not found";
                        res.PortNumber = "";
                    }
                }
                else
                {
                    res.Error = DFSwitchPortFinderResultErrorType.Error;
                    // Formatted as the error text followed by its parameter in parentheses.
                    res.ErrorText = inResultObject.transportError + " (" + inResultObject.transportErrorPrm + ")";
                    res.SwitchAddress = inResultObject.peerAddress;
                }
                return res;
            }
            catch (Exception)
            {
                return res;
            }
        }
        #endregion



        #region .: Batch :.
        /// <summary>
        /// Makes one agent per address returned for the subnet, copying version, community, port
        /// and the SNMPv3 security fields from the template. On an exception, the agents built so
        /// far are returned.
        /// </summary>
        public List<SNMPv3agent> CreateAgentsListForSubnetByTemplate(string inSubnet, SNMPv3agent inTemplateAgent)
        {
            List<SNMPv3agent> ret = new List<SNMPv3agent>();

            try
            {
                List<IPAddress> ips = DFNetCalc.GetIPAddrList(inSubnet, true, 256);
                foreach (IPAddress ip in ips)
                {
                    SNMPv3agent newAgent = new SNMPv3agent(ip.ToString());
                    newAgent.version = inTemplateAgent.version;
                    newAgent.community = inTemplateAgent.community;
                    newAgent.port = inTemplateAgent.port;

                    newAgent.secLevel = inTemplateAgent.secLevel;
                    newAgent.userName = inTemplateAgent.userName;
                    newAgent.pwdAuth = inTemplateAgent.pwdAuth;
                    newAgent.pwdPriv = inTemplateAgent.pwdPriv;
                    newAgent.context = inTemplateAgent.context;
                    ret.Add(newAgent);
                }
                return ret;
            }
            catch (Exception)
            {
                return ret;
            }
        }


        /// <summary>
        /// Set at the start of a batch and cleared on completion, on failure and in
        /// GetFDBsBatchClose; the completion handler drops replies once it is false.
        /// </summary>
        public bool GetFDBsBatchBusy { get; set; } = false;
        private bool GetPortBatchBusy_r = false;
        private int GetPortBatchCloseAllTimeout_r = 4000;           // milliseconds
        private int GetFDBsBatchCloseAllTimeout_r = 4000;           // milliseconds
        private List<DFSnmpPRT> GetPortBatchSNMPs = new List<DFSnmpPRT>();
        /// <summary>
        /// Every helper started by the current batch, kept so GetFDBsBatchClose can dispose of them
        /// all.
        /// </summary>
        private List<DFSnmpPRT> GetFDBsBatchSNMPs = new List<DFSnmpPRT>();
        /// <summary>
        /// Filled by the completion handler and cleared at the start of each batch; callers receive
        /// this same list.
        /// </summary>
        public List<DFSwitchPortFinderFDBDevice> DiscoveredFDBs = new List<DFSwitchPortFinderFDBDevice>();

        /// <summary>
        /// Sends a request to each agent without awaiting it, waits a fixed 4000 ms for replies,
        /// disposes all helpers, then runs MarkUpLinks. Replies arriving after the wait are lost.
        /// The busy check sits before the try, so a second run throws to the caller.
        /// </summary>
        public async Task<List<DFSwitchPortFinderFDBDevice>> GetFDBsBatchAsync(List<SNMPv3agent> inAgents)
        {
            if (GetFDBsBatchBusy)
                throw new Exception("Second run");
            try
            {
                GetFDBsBatchBusy = true;
                DiscoveredFDBs.Clear();
                GetFDBsBatchSNMPs.Clear();

                await Task.Run(() =>
                {
                    foreach (SNMPv3agent agent in inAgents)
                    {
                        DFSnmpPRT snmpPRT = new DFSnmpPRT();
                        snmpPRT.SendAsyncCloseByParent = true;
                        snmpPRT.OnSnmpSendAsyncCompleted += Snmp_OnSnmpSendAsyncCompleted;

                        List<SNMPv3varBind> VBL = new List<SNMPv3varBind>();
                        // GETNEXT returns the first object after each given OID, so a switch with
                        // any entry in one of these tables answers with an OID still under that
                        // prefix. The handler relies on this order: indexes 0 to 2 are tables, 3
                        // and 4 name and location, 5 the bridge address.
                        VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.17.7.1.2.2.1.2", SNMPv3dataType.Null, ""));
                        VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.17.4.3.1.2", SNMPv3dataType.Null, ""));
                        VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.17.4.3.1.2.1", SNMPv3dataType.Null, ""));
                        // GetNext, so the system name and location are asked without their ".0".
                        VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.1.5", SNMPv3dataType.Null, ""));
                        VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.1.6", SNMPv3dataType.Null, ""));
                        VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.17.1.1", SNMPv3dataType.Null, ""));


                        // Fire-and-forget: the reply arrives through OnSnmpSendAsyncCompleted.
                        snmpPRT.SnmpSendAsyncV2(agent, SNMPv3pduType.SNMP_MSG_GETNEXT, VBL);

                        GetFDBsBatchSNMPs.Add(snmpPRT);
                        // With 256 agents, this pause alone stretches the send loop to about 0.77
                        // s before the fixed wait starts.
                        Thread.Sleep(3);
                    }
                });

                await Task.Delay(GetFDBsBatchCloseAllTimeout);
                await GetFDBsBatchClose();
                // Cleared before MarkUpLinks, so any late batch reply is ignored while the uplink
                // queries run.
                GetFDBsBatchBusy = false;

                return await MarkUpLinks(DiscoveredFDBs);
            }
            catch (Exception)
            {
                // On failure, the started helpers are disposed and the devices collected so far
                // are returned without uplink marking.
                await GetFDBsBatchClose();
                GetFDBsBatchBusy = false;
                return DiscoveredFDBs;
            }
        }

        /// <summary>
        /// For each ordered pair of devices, asks the peer switch where the other device's bridge
        /// MAC is learned; a hit adds that port to the peer's uplinks. N devices mean N×(N−1)
        /// sequential GETs of up to 3000 ms each, for example 90 for 10 switches. The same port can
        /// be added more than once.
        /// </summary>
        public async Task<List<DFSwitchPortFinderFDBDevice>> MarkUpLinks(List<DFSwitchPortFinderFDBDevice> inList)
        {
            try
            {
                // Clearing first keeps repeated calls from piling up ports.
                foreach (DFSwitchPortFinderFDBDevice dvc in inList)
                    dvc.UpLinksPortNumbers.Clear();

                foreach (DFSwitchPortFinderFDBDevice dvc in inList)
                {
                    // Excludes the device itself by reference.
                    List<DFSwitchPortFinderFDBDevice> peers = inList.Where(aaa => aaa != dvc).ToList();
                    foreach (DFSwitchPortFinderFDBDevice peer in peers)
                    {
                        DFSwitchPortFinderResult ret = await GetPort(peer.agent, dvc.SystemMAC);
                        if (ret.Error == DFSwitchPortFinderResultErrorType.NoError)
                        {
                            peer.UpLinksPortNumbers.Add(ret.PortNumber);
                        }
                    }
                }
                return inList;
            }
            catch (Exception)
            {
                return inList;
            }
        }

        public int GetFDBsBatchCloseAllTimeout { get { return GetFDBsBatchCloseAllTimeout_r; } }


        /// <summary>
        /// Runs once per reply. It keeps a device only if at least one table probe returned an OID
        /// still under its requested prefix with a non-empty value, so a GETNEXT that ran past a
        /// table into unrelated objects does not count. The sender is disposed whether or not the
        /// device was kept.
        /// </summary>
        private void Snmp_OnSnmpSendAsyncCompleted(DFSnmpPRT Sender, SnmpSendResult ResultObject)
        {
            if (!GetFDBsBatchBusy)
                return;
            // Drops replies once this finder has been disposed.
            if (disposedValue)
                return;
            if (ResultObject != null && (ResultObject.transportErrorType != SnmpSendResultType.Error))
            {
                if (ResultObject.VarBindList[0].OID.StartsWith("1.3.6.1.2.1.17.7.1.2.2.1.2") && ResultObject.VarBindList[0].Value != "" ||
                    ResultObject.VarBindList[1].OID.StartsWith("1.3.6.1.2.1.17.4.3.1.2") && ResultObject.VarBindList[1].Value != "" ||
                    ResultObject.VarBindList[2].OID.StartsWith("1.3.6.1.2.1.17.4.3.1.2.1") && ResultObject.VarBindList[2].Value != "")
                {

                    // Index 5 is used only if the GETNEXT stayed under the bridge-address prefix;
                    // its bytes become hyphenated uppercase text, otherwise SystemMAC is empty.
                    DiscoveredFDBs.Add(new DFSwitchPortFinderFDBDevice()
                    {
                        agent = Sender.lastAgent,
                        Name = DFHelperPRT.IsNull(ResultObject.VarBindList[3].Value, ""),             // System.Name
                        Location = DFHelperPRT.IsNull(ResultObject.VarBindList[4].Value, ""),         // System.Location
                        SystemMAC = ResultObject.VarBindList[5].OID.StartsWith("1.3.6.1.2.1.17.1.1") ? DFHelperPRT.IsNull(BitConverter.ToString(ResultObject.VarBindList[5].InnerBytes), "").ToUpper() : "",         // BridgeAddress
                    });
                }
            }
            // GetFDBsBatchClose may dispose this helper again later, inside its own try.
            Sender?.Dispose();
        }

        /// <summary>
        /// Disposes every helper on a worker thread, ignoring exceptions from each one, and clears
        /// the busy flag.
        /// </summary>
        private async Task GetFDBsBatchClose()
        {
            await Task.Run(() =>
            {
                foreach (DFSnmpPRT snmp in GetFDBsBatchSNMPs)
                {
                    try { snmp?.Dispose(); } catch (Exception) { }
                }
                GetFDBsBatchBusy = false;
            });
        }
        #endregion



        #region IDisposable Support
        private bool disposedValue = false;

        // This code added to correctly implement the disposable pattern.
        protected virtual void Dispose(bool disposing)
        {
            // Later calls do nothing. Only the flag changes here, which makes the completion
            // handler stop adding devices.
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        void IDisposable.Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }
        #endregion

    }
    #endregion
    #endregion
}
