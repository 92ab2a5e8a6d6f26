using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Solnedor.NS.AppFinder;
using Solnedor.Prt.NetTools;
using Solnedor.Prt.Snmp;
using Xunit;

namespace Solnedor.Tests
{
    public class DetectorTests
    {
        /// <summary>Runs one engine the way DFAppChecker does and returns its result, or null.</summary>
        static DFAppCheckerResult Check(DFAppCheckerEngine inEngine, string inAddress, int inPort, object inPrms, int inWait = 1500)
        {
            DFAppCheckerResult got = null;
            var done = new ManualResetEventSlim();
            inEngine.OnCheckCompletedCallback += r => { got = r; done.Set(); };
            inEngine.CheckAsync(IPAddress.Parse(inAddress), inPort, inPrms, inWait, null);
            done.Wait(inWait);
            inEngine.Dispose();
            return got;
        }

        [Fact]
        public void TcpFindsAListenerAndNotAClosedPort()
        {
            var l = TcpPeers.Listen();
            try
            {
                DFAppCheckerResult r = Check(new DFAppCheckerEngine_Tcp(), "127.0.0.1", TcpPeers.PortOf(l), null);
                Assert.True(r.Success);
                Assert.Equal(TcpPeers.PortOf(l), r.Port);
                Assert.Null(Check(new DFAppCheckerEngine_Tcp(), "127.0.0.1", TcpPeers.FreeTcpPort(), null, 500));
            }
            finally { l.Stop(); }
        }

        [Fact]
        public void UpnpAnswersFromAnSsdpResponder()
        {
            using (var dev = new UpnpDevice())
            {
                DFAppCheckerResult r = Check(new DFAppCheckerEngine_UPnP(), "127.0.0.1", dev.Port, null);
                Assert.True(r.Success);
                Assert.Contains("LOCATION: http://127.0.0.1", System.Text.Encoding.UTF8.GetString((byte[])r.CheckResultObject));
                Assert.Null(Check(new DFAppCheckerEngine_UPnP(), "127.0.0.1", SnmpAgent.FreeUdpPort(), null, 500));
            }
        }

        [Fact]
        public void SnmpEnginesAskTheAgentsPort()
        {
            using (var agent = new SnmpAgent())
            {
                DFAppCheckerResult r = Check(new DFAppCheckerEngine_SnmpV2(), "127.0.0.1", agent.Port, "public");
                Assert.True(r.Success);
                Assert.Equal("df719-agent", ((SnmpSendResult)r.CheckResultObject).VarBindList[0].Value);
                Assert.Null(Check(new DFAppCheckerEngine_SnmpV2(), "127.0.0.1", agent.Port, "wrong", 1000));

                r = Check(new DFAppCheckerEngine_SnmpV3(), "127.0.0.1", agent.Port, null);
                Assert.True(r.Success);
                Assert.NotEmpty(((SNMPv3Message)r.CheckResultObject).msgSecurityParametersSeq.msgAuthoritativeEngineID);
                Assert.Null(Check(new DFAppCheckerEngine_SnmpV3(), "127.0.0.1", SnmpAgent.FreeUdpPort(), null, 1000));
            }
        }

        [Fact]
        public void BatchSearcherReportsWhatIsThereThenCompletes()
        {
            var l = TcpPeers.Listen("127.0.0.1");
            using (var agent = new SnmpAgent(inHost: "127.0.0.2"))
            using (var dev = new UpnpDevice("127.0.0.3"))
            {
                var detectors = new List<DFDetectorInfo>
                {
                    new DFDetectorInfo(TcpPeers.PortOf(l), DFDetectorInfo.TypeTcp, ""),
                    new DFDetectorInfo(agent.Port, DFDetectorInfo.TypeUdp, "snmp v2") { Prms = "public" },
                    new DFDetectorInfo(agent.Port, DFDetectorInfo.TypeUdp, "snmp v3"),
                    new DFDetectorInfo(dev.Port, DFDetectorInfo.TypeUdp, "upnp"),
                    new DFDetectorInfo(TcpPeers.FreeTcpPort(), DFDetectorInfo.TypeTcp, "")
                };
                var searcher = new DF719BatchAppSearcher(DFNetCalc.GetIPAddrList("127.0.0.0/30", true, 10), detectors) { Timeout = 1500 };
                var found = new ConcurrentBag<string>();
                var events = new ConcurrentQueue<string>();
                var done = new ManualResetEventSlim();
                searcher.OnCheckCompleted += r => found.Add(r.Address + " " + DFDetectorInfo.FromResult(r).TypeStr + "-" + r.Port + " " + r.Sender.App);
                searcher.OnStateChanged += s => events.Enqueue(s.ToString());
                searcher.OnAllCheckersBeforeCompleted += s => { events.Enqueue("before"); return s; };
                searcher.OnAllCheckersCompleted += s => { events.Enqueue("completed"); done.Set(); };
                searcher.Start();
                Assert.True(done.Wait(10000));
                Assert.Equal(new[] { $"127.0.0.1 tcp-{TcpPeers.PortOf(l)} ", $"127.0.0.2 udp-{agent.Port} snmp v2",
                                     $"127.0.0.2 udp-{agent.Port} snmp v3", $"127.0.0.3 udp-{dev.Port} upnp" }, found.OrderBy(f => f));
                Assert.Equal(new[] { "Running", "before", "Completed", "completed" }, events);
                Assert.Equal(DF719BatchAppSearcherState.Completed, searcher.State);
                Assert.Equal(4, searcher.CheckedCount);
            }
            l.Stop();
        }
    }
}
