using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DNS.Server;
using Solnedor.NS.DF719.AppHelper;
using Solnedor.NS.NDE;
using Solnedor.Prt.NetTools;
using Solnedor.Prt.Snmp;
using Xunit;

namespace Solnedor.Tests
{
    public class DeviceProbeTests
    {
        /// <summary>Runs one update of a device and returns the events it raised, in order.</summary>
        static List<string> Update(DFNetworkDevice inDevice, Action inUpdate)
        {
            var events = new ConcurrentQueue<string>();
            var done = new ManualResetEventSlim();
            inDevice.OnUpdateInfoAir += (t, o) => events.Enqueue("air " + t);
            inDevice.OnUpdateInfoCompleted += t => { events.Enqueue("completed " + t); done.Set(); };
            inUpdate();
            Assert.True(done.Wait(15000));
            Thread.Sleep(300);
            return events.ToList();
        }

        [Fact]
        public void DeviceGetsDnsSslAndUpnpInfoFromEachAddress()
        {
            // Ten addresses, so that lookups finish side by side and each must still land in its list.
            string[] addresses = Enumerable.Range(30, 10).Select(i => "127.0.0." + i).ToArray();
            var masterFile = new MasterFile();
            foreach (string a in addresses) masterFile.AddPointerResourceRecord(a, "host" + a.Substring(8) + ".test");
            var upnps = addresses.Select(a => new UpnpDevice(a, "Lab Router", 1900)).ToList();
            using (var dns = new DnsServer(masterFile))
            {
                Peers.ListenDns(dns, "127.0.0.20");
                var tls = TcpPeers.ListenTls("127.0.0.30");
                var device = DFNetworkDevice.FromIPAddress(IPAddress.Parse("127.0.0.30"));
                foreach (string a in addresses.Skip(1)) device.Interfaces[0].LocalEndPoints.Add(new DFSavedInstance { AddressStr = a });
                var air = Enumerable.Repeat("air ", 10);

                for (int run = 0; run < 3; run++)
                {
                    Assert.Equal(air.Select(e => e + "DnsInfo").Append("completed DnsInfo"),
                        Update(device, () => device.UpdateDnsInfo(new List<IPAddress> { IPAddress.Parse("127.0.0.20") })));
                    Assert.Equal(addresses.Select(a => "host" + a.Substring(8) + ".test"), device.DnsInfoResults.Select(r => r.ReversDnsName).OrderBy(n => n));

                    Assert.Equal(air.Select(e => e + "SslInfo").Append("completed SslInfo"),
                        Update(device, () => device.UpdateSslInfo(new List<int> { TcpPeers.PortOf(tls) })));
                    Assert.Equal(10, device.SslInfoResults.Count);
                    DFNetworkDeviceSslInfoResult ssl = device.SslInfoResults.Single(r => r.Cert != null);
                    Assert.Equal(new[] { "device.test" }, ssl.CommonNames);
                    Assert.Equal("DFLabs", ssl.IssuedBy);
                    Assert.Equal("DFLabs", ssl.IssuedTo);
                    Assert.True(ssl.sslPolicyErrors.HasFlag(SslPolicyErrors.RemoteCertificateChainErrors));

                    Assert.Equal(air.Select(e => e + "Upnp").Append("completed Upnp"), Update(device, () => device.UpdateUpnpHeaders()));
                    Assert.Equal(10, device.UpnpHeaders.Count);
                    DFUpnpHeader h = device.UpnpHeaders[0];
                    Assert.Equal(("Lab Router", "DF Labs", "R-7"), (h.FName, h.Vendor, h.ModelNumber));
                }
                tls.Stop();
            }
            upnps.ForEach(u => u.Dispose());
        }

        [Fact]
        public async Task SslCheckTellsTlsPlainAndClosedPortsApart()
        {
            var tls = TcpPeers.ListenTls("127.0.0.1");
            var plain = TcpPeers.Serve("127.0.0.1", c => { c.GetStream().Write(Encoding.ASCII.GetBytes("SSH-2.0-Test\r\n")); Thread.Sleep(200); });
            DFSslCheckResult r = await new DFSslChecker().SslCheck("127.0.0.1", TcpPeers.PortOf(tls));
            Assert.Equal(0, r.Error);
            Assert.Equal("CN=device.test, O=DFLabs", r.Cert.Subject);
            r = await new DFSslChecker().SslCheck("127.0.0.1", TcpPeers.PortOf(plain));
            Assert.True(r.Error == 1 || r.Error == 2);
            Assert.Null(r.Cert);
            r = await new DFSslChecker().SslCheck("127.0.0.1", TcpPeers.FreeTcpPort());
            Assert.Equal(-1, r.Error);
            tls.Stop();
            plain.Stop();
        }

        [Fact]
        public void MSearchLocationKeepsItsLastCharacter()
        {
            Assert.Equal("http://10.0.0.1:80/d.xml", DFUPnP.ParseMSEARCH("HTTP/1.1 200 OK\r\nLocation: http://10.0.0.1:80/d.xml\r\n\r\n").xmlAddress);
            Assert.Equal("http://10.0.0.1:80/d.xml", DFUPnP.ParseMSEARCH("HTTP/1.1 200 OK\nLOCATION: http://10.0.0.1:80/d.xml").xmlAddress);
            Assert.Null(DFUPnP.ParseMSEARCH("HTTP/1.1 200 OK\r\nST: x\r\n").xmlAddress);
        }

        [Fact]
        public async Task UnansweredUpnpAskClosesItsSocket()
        {
            using (var silent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                Task<UdpReceiveResult> ask = silent.ReceiveAsync();
                Assert.Null(await new DFUPnP().GetHeader(IPAddress.Loopback, ((IPEndPoint)silent.Client.LocalEndPoint).Port));
                // The port that the ask came from is free again once it returns.
                new UdpClient(new IPEndPoint(IPAddress.Loopback, (await ask).RemoteEndPoint.Port)).Dispose();
            }
        }

        [Fact]
        public async Task MacVendorsLoadFromTheEmbeddedList()
        {
            var macs = new DF729MacDataProvider();
            macs.LoadData();
            for (int i = 0; i < 100 && macs.GetVendor("00:22:72:01:02:03") == ""; i++) await Task.Delay(100);
            Assert.Equal("American Micro-Fuel Device Corp.", macs.GetVendor("00-22-72-01-02-03"));
            Assert.Equal("", macs.GetVendor("FF:FF:FF:01:02:03"));
            Assert.Equal("", macs.GetVendor("00:22:72"));
        }
    }

    public class SnmpDeviceTests
    {
        [Fact]
        public async Task DeviceInfoFillsHeaderInterfacesAndDisks()
        {
            using (var agent = new SnmpAgent())
            {
                var info = new DFSnmpDeviceInfo { SnmpAgent = new SNMPv3agent("127.0.0.1") { port = agent.Port, version = 1 } };
                var progress = new ConcurrentBag<DFSnmpDeviceUpdateType>();
                var completed = new ConcurrentBag<DFSnmpDeviceUpdateType>();
                info.OnUpdateProgressAir += (t, o, s) => progress.Add(t);
                info.OnUpdateCompletedAir += (t, s) => completed.Add(t);
                await info.UpdateSnmpHeader();
                await info.UpdateSnmpHeader2();
                await info.UpdateSnmpHeader3();
                await info.UpdateSnmpHeader4();
                await info.UpdateIfIndexList();
                await info.UpdateIfTable();
                await info.UpdateIpAddresses();
                await info.UpdateBWUsage(1);
                await info.UpdateDiskIndexList();
                await info.UpdateDiskTable();
                Assert.Equal("", info.LastError);
                Assert.Equal(("df719-agent", "test-lab", "admin@test", "DF719 test agent"), (info.Name, info.Location, info.Contact, info.Description));
                Assert.Equal(int.Parse(info.IfCount), info.SnmpInterfaces.Count);
                DFSnmpDeviceInterface lo = info.SnmpInterfaces.Single(i => i.Name == "lo");
                Assert.Equal("1", lo.AdminState);
                Assert.Contains("127.0.0.1", lo.AddressesStr);
                Assert.NotNull(lo.InBWbitsPerSecond);
                Assert.All(info.SnmpInterfaces, i => Assert.NotNull(i.LinkSpeed));
                DFSnmpDeviceDisk mem = info.SnmpDisks.First(d => d.TypeStr == "Physical Memory");
                Assert.True(ulong.Parse(mem.Size) > 0);
                Assert.NotEqual("Unknown", mem.UsedStr);
                Assert.Equal(Enum.GetValues<DFSnmpDeviceUpdateType>().OrderBy(t => t), completed.OrderBy(t => t));
                Assert.Contains(DFSnmpDeviceUpdateType.IfTable, progress);
                Assert.Contains(DFSnmpDeviceUpdateType.DiskTable, progress);

                SnmpSendResult failed = null;
                info.OnUpdateProgressAir += (t, o, s) => failed = (SnmpSendResult)o;
                info.SnmpAgent.port = SnmpAgent.FreeUdpPort();
                await info.UpdateSnmpHeader();
                Assert.Equal(SnmpSendResultType.Error, failed.transportErrorType);
                Assert.Equal("df719-agent", info.Name);
            }
        }

        static string BridgeConfig(string inDir, string inName, string inRows)
        {
            File.WriteAllText(Path.Combine(inDir, inName), inRows);
            return "pass .1.3.6.1.2.1.17 /usr/bin/python3 $OUT/snmp-bridge.py " + Path.Combine(inDir, inName);
        }

        [Fact]
        public async Task SwitchPortFinderFindsPortsAndUplinks()
        {
            string dir = Path.Combine(Path.GetTempPath(), "df719-fdb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            int port = SnmpAgent.FreeUdpPort();
            // Switch A (02-..-0A) sees switch B on port 24 and the host AA:BB:CC:00:00:01 on port 3;
            // switch B sees switch A on port 1.
            using (var a = new SnmpAgent(BridgeConfig(dir, "a", ".1.3.6.1.2.1.17.1.1.0 octet 02 00 00 00 00 0A\n" +
                ".1.3.6.1.2.1.17.4.3.1.2.2.0.0.0.0.11 integer 24\n.1.3.6.1.2.1.17.4.3.1.2.170.187.204.0.0.1 integer 3\n"), "127.0.0.9", port))
            using (var b = new SnmpAgent(BridgeConfig(dir, "b", ".1.3.6.1.2.1.17.1.1.0 octet 02 00 00 00 00 0B\n" +
                ".1.3.6.1.2.1.17.4.3.1.2.2.0.0.0.0.10 integer 1\n"), "127.0.0.10", port))
            {
                var finder = new DFSwitchPortFinder();
                var template = new SNMPv3agent("") { port = port, version = 1 };
                DFSwitchPortFinderResult r = await finder.GetPort(new SNMPv3agent("127.0.0.9") { port = port, version = 1 }, "aa:bb:cc:00:00:01");
                Assert.Equal((DFSwitchPortFinderResultErrorType.NoError, "3"), (r.Error, r.PortNumber));
                r = await finder.GetPort(new SNMPv3agent("127.0.0.10") { port = port, version = 1 }, "aa:bb:cc:00:00:01");
                Assert.Equal(DFSwitchPortFinderResultErrorType.Warning, r.Error);

                List<SNMPv3agent> agents = finder.CreateAgentsListForSubnetByTemplate("127.0.0.8/30", template);
                Assert.Equal(new[] { "127.0.0.8", "127.0.0.9", "127.0.0.10", "127.0.0.11" }, agents.Select(x => x.host));
                List<DFSwitchPortFinderFDBDevice> found = await finder.GetFDBsBatchAsync(agents);
                Assert.Equal(new[] { "127.0.0.10", "127.0.0.9" }, found.Select(d => d.agent.host).OrderBy(h => h));
                DFSwitchPortFinderFDBDevice sa = found.Single(d => d.agent.host == "127.0.0.9"), sb = found.Single(d => d.agent.host == "127.0.0.10");
                Assert.Equal("02-00-00-00-00-0A", sa.SystemMAC);
                Assert.Equal("df719-agent", sa.Name);
                Assert.Equal(new[] { "24" }, sa.UpLinksPortNumbers);
                Assert.Equal(new[] { "1" }, sb.UpLinksPortNumbers);
            }
            Directory.Delete(dir, true);
        }
    }
}
