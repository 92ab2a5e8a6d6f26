namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// What to detect (protocol type, port, application, parameters such as the SNMP community) and,
    /// after a scan, what was found. Saved as JSON, so every stored value is a settable property.
    /// </summary>
    public class DFDetectorInfo
    {
        public const int TypeTcp = 0;
        public const int TypeUdp = 1;

        public int Type { get; set; } = TypeTcp;
        public int Port { get; set; }
        public string App { get; set; } = "";
        public string Prms { get; set; } = "";
        public bool Enabled { get; set; } = true;
        public object ResultObject { get; set; }

        public string TypeStr
        {
            get { return Type == TypeUdp ? "udp" : "tcp"; }
        }

        public DFDetectorInfo() { }

        public DFDetectorInfo(int inPort, int inProtoTypeNum, string inApp)
        {
            Port = inPort;
            Type = inProtoTypeNum;
            App = inApp;
        }

        /// <summary>
        /// The detector that a result answers: its engine's type and application, with the
        /// engine's result object.
        /// </summary>
        public static DFDetectorInfo FromResult(DFAppCheckerResult inResult)
        {
            DFDetectorInfo ret = new DFDetectorInfo(inResult.Port, inResult.Sender.ProtoType == "udp" ? TypeUdp : TypeTcp, inResult.Sender.App);
            ret.Prms = inResult.Prms as string ?? "";
            ret.ResultObject = inResult.CheckResultObject;
            return ret;
        }

        /// <summary>
        /// The engine that checks this detector: a TCP connect, or the UDP engine named by App.
        /// </summary>
        public DFAppCheckerEngine CreateEngine()
        {
            if (Type == TypeTcp) return new DFAppCheckerEngine_Tcp();
            switch (App)
            {
                case "snmp v2": return new DFAppCheckerEngine_SnmpV2();
                case "snmp v3": return new DFAppCheckerEngine_SnmpV3();
                case "upnp": return new DFAppCheckerEngine_UPnP();
                default: return null;
            }
        }
    }
}
