using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using AndroidHost;
using DNS.Server;
using Solnedor.NS.NDE;
using Xunit;

namespace Solnedor.Tests
{
    /// <summary>The app on the Android stand-in, driven through the host's commands, with its own
    /// data folder; Restart starts a new host on the same folder.</summary>
    public sealed class App : IDisposable
    {
        public readonly string Dir;
        readonly Host host;
        public string Screen;

        public App(string inDir = null, string inDetectorsJson = null)
        {
            Dir = inDir ?? Path.Combine(Path.GetTempPath(), "df719-app-" + Guid.NewGuid().ToString("N"));
            if (inDetectorsJson != null)
            {
                Directory.CreateDirectory(Path.Combine(Dir, "AppSettings"));
                File.WriteAllText(Path.Combine(Dir, "AppSettings", "DetectorSets.json"), inDetectorsJson);
            }
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Dir);
            // Reverse lookups of a device go to a loopback DNS server, not to this machine's, and the
            // public address is asked of a loopback responder (a closed port unless a test starts one).
            Environment.SetEnvironmentVariable("DF719_DNS_SERVERS", "127.0.0.21");
            if (Environment.GetEnvironmentVariable("DF719_RESPONDER_URL") == null)
                Environment.SetEnvironmentVariable("DF719_RESPONDER_URL", "http://127.0.0.1:9/api");
            host = new Host(null);
            Screen = host.Start();
        }

        /// <summary>Runs the commands; returns what the last one printed.</summary>
        public string Do(params string[] inCommands)
        {
            foreach (string c in inCommands) Screen = host.Execute(c);
            return Screen;
        }

        public App Restart()
        {
            host.Dispose();
            return new App(Dir);
        }

        /// <summary>Lets the app run until the condition holds on the screen, for at most inSeconds.</summary>
        public void Until(Func<App, bool> inCondition, int inSeconds = 20)
        {
            for (int i = 0; i < inSeconds * 2 && !inCondition(this); i++) Do("wait 0.5");
        }

        /// <summary>The text after "id Type: " on the screen, or null when the view is not shown.</summary>
        public string Text(string inId)
        {
            string line = Screen.Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith(inId + " "));
            if (line == null) return null;
            int i = line.IndexOf(": ");
            return i < 0 ? "" : line.Substring(i + 2);
        }

        public string[] Rows(string inList) =>
            Screen.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(inList + "[")).Select(l => l.Substring(l.IndexOf("]: ") + 3)).ToArray();

        public void Dispose()
        {
            host.Dispose();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", TestData.Home);
            Environment.SetEnvironmentVariable("DF719_DNS_SERVERS", null);
            if (Environment.GetEnvironmentVariable("DF719_RESPONDER_URL") == "http://127.0.0.1:9/api")
                Environment.SetEnvironmentVariable("DF719_RESPONDER_URL", null);
            try { Directory.Delete(Dir, true); } catch (Exception) { }
        }
    }

    [Collection(TestData.Collection)]
    public class AppTests
    {
        [Fact]
        public void StartShowsMainWhoseButtonsSwitchListsAndMenuOpensScreens()
        {
            using (var app = new App())
            {
                Assert.StartsWith("== MainActivity \"DF719\"", app.Screen);
                Assert.Equal("Saved", app.Text("textHeader"));
                Assert.Equal("Current", (app.Do("click fabCurrent"), app.Text("textHeader")).Item2);
                Assert.Equal("Saved devices", (app.Do("click fabSavedDevices"), app.Text("textHeader")).Item2);
                Assert.Equal("Current devices", (app.Do("click fabCurrentDevices"), app.Text("textHeader")).Item2);
                app.Do("click fabMenu");
                Assert.Equal(new[] { "text1: Search", "text1: Connection info", "text1: About" }, app.Rows("listView1"));
                Assert.StartsWith("== SearchActivity", app.Do("item listView1 0"));
                Assert.StartsWith("== MainActivity", app.Do("back"));
                Assert.StartsWith("== ConnectionInfoActivity", app.Do("click fabMenu", "item listView1 1"));
                Assert.StartsWith("== MainActivity", app.Do("click fabBack"));
                Assert.StartsWith("== AboutActivity", app.Do("click fabMenu", "item listView1 2"));
                Assert.StartsWith("== MainActivity", app.Do("back"));
                Assert.DoesNotContain("-- popup", app.Do("click fabMenu", "click txtCancel"));
            }
        }

        [Fact]
        public void AboutListsLinksThatOpenTheirAddress()
        {
            using (var app = new App())
            {
                app.Do("click fabMenu", "item listView1 2");
                Assert.Equal("textView31: Web site | textView101: News, help and other apps", app.Rows("listView1")[0]);
                Assert.StartsWith(">> open https://solnedor.example/privacy\n", app.Do("item listView1 1").Replace("\r", ""));
                Assert.StartsWith(">> open https://solnedor.example/\n", app.Do("click textView31").Replace("\r", ""));
                Assert.StartsWith("== MainActivity", app.Do("click fabBack"));
            }
        }

        [Fact]
        public void ConnectionInfoShowsThisMachineIspAndHidesTheOpenedBanner()
        {
            int port = TcpPeers.FreeTcpPort();
            var responder = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Responder.dll")}\" {port}")
            { RedirectStandardOutput = true, UseShellExecute = false });
            responder.StandardOutput.ReadLine();
            try
            {
                Environment.SetEnvironmentVariable("DF719_RESPONDER_URL", $"http://127.0.0.1:{port}/api");
                using (var app = new App())
                {
                    app.Do("click fabMenu", "item listView1 1");
                    app.Until(a => a.Text("txtISP") != "" && a.Text("textView1") != "");
                    Assert.Equal(IPGlobalProperties.GetIPGlobalProperties().HostName, app.Text("txtHostName"));
                    Assert.Contains("127.0.0.1/8", app.Text("textView1"));
                    Assert.Equal("ISP: 127.0.0.1", app.Text("txtISP"));
                    Assert.Equal("ad", app.Text("adView1"));
                    app.Do("click fabRefresh");
                    app.Until(a => a.Text("txtISP") != "" && a.Text("textView1") != "");
                    Assert.Equal("ISP: 127.0.0.1", app.Text("txtISP"));
                    Assert.Contains("127.0.0.1/8", app.Text("textView1"));
                    app.Do("click adView1");
                    Assert.Null(app.Text("adView1"));
                    using (var again = app.Restart())
                    {
                        again.Do("click fabMenu", "item listView1 1");
                        Assert.Null(again.Text("adView1"));
                    }
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("DF719_RESPONDER_URL", null);
                if (!responder.HasExited) responder.Kill();
            }
        }

        [Fact]
        public void DetectorsToggleAndKeepTheirStateAcrossRestarts()
        {
            using (var app = new App())
            {
                app.Do("click fabMenu", "item listView1 0");
                Assert.Equal("Default", app.Text("txtDetectorSetName"));
                app.Do("click txtDetectorSetName");
                string[] rows = app.Rows("listView1");
                Assert.Equal("label: Telnet | description: tcp-23 | ddns | checkBox1: [x]", rows[1]);
                Assert.Equal("label: SNMP agent | description: udp-161 | ddns: snmp v2 | checkBox1: [x]", rows[4]);
                Assert.Equal(7, rows.Length);
                Assert.EndsWith("[ ]", app.Do("item listView1 1").Split('\n').First(l => l.StartsWith("listView1[1]")).TrimEnd('\r'));
                app.Do("click txtNone");
                Assert.All(app.Rows("listView1"), r => Assert.EndsWith("[ ]", r));
                app.Do("click txtAll", "click txtInvert", "item listView1 2");
                app.Until(a => a.Rows("listView1")[2].EndsWith("[x]"));
                Assert.Equal(new[] { false, false, true, false, false, false, false }, app.Rows("listView1").Select(r => r.EndsWith("[x]")));
                Assert.StartsWith("== SearchActivity", app.Do("back"));
                Assert.StartsWith("== MainActivity", app.Do("back"));
                using (var again = app.Restart())
                {
                    again.Do("click fabMenu", "item listView1 0", "click txtDetectorSetName");
                    Assert.Equal(new[] { false, false, true, false, false, false, false }, again.Rows("listView1").Select(r => r.EndsWith("[x]")));
                    Assert.StartsWith("== SearchActivity", again.Do("click fabBack"));
                }
            }
        }
    
        /// <summary>A detector set with a TCP port, SNMP v2 and v3 on the agent's port and UPnP on the
        /// responder's port, and a TCP port that nothing listens on.</summary>
        static string Detectors(int inTcp, int inSnmp, int inUpnp) =>
            "{\"SelectedSetName\":\"Lab\",\"DetectorSets\":[{\"Name\":\"Lab\",\"Detectors\":[" +
            $"{{\"Type\":0,\"Port\":{inTcp}}},{{\"Type\":1,\"Port\":{inSnmp},\"App\":\"snmp v2\",\"Prms\":\"public\"}}," +
            $"{{\"Type\":1,\"Port\":{inSnmp},\"App\":\"snmp v3\"}},{{\"Type\":1,\"Port\":{inUpnp},\"App\":\"upnp\"}}," +
            $"{{\"Type\":0,\"Port\":{TcpPeers.FreeTcpPort()}}}]}}]}}";

        [Fact]
        public void SearchListsTheServicesThatAnswer()
        {
            var tcp = TcpPeers.Listen();
            using (var agent = new SnmpAgent())
            using (var upnp = new UpnpDevice())
            using (var app = new App(inDetectorsJson: Detectors(TcpPeers.PortOf(tcp), agent.Port, upnp.Port)))
            {
                app.Do("click fabMenu", "item listView1 0");
                Assert.Equal("Lab", app.Text("txtDetectorSetName"));
                app.Do("click txtTargetNetwork", "type txtValue 127.0.0.0/30", "click txtOK");
                Assert.Equal("127.0.0.0/30", app.Text("txtTargetNetwork"));
                Assert.Equal("2 addresses", app.Text("txtTargetCount"));
                app.Do("click fabSearch");
                app.Until(a => a.Text("txtProgress").StartsWith("Done"));
                Assert.Equal("Done: 1 found", app.Text("txtProgress"));
                Assert.Equal("2/2", app.Text("progressBar1"));
                string row = app.Rows("listView1").Single();
                Assert.StartsWith("list_sr_title: 127.0.0.1 | list_sr_resultlist: ", row);
                foreach (string found in new[] { $"tcp-{TcpPeers.PortOf(tcp)}", $"udp-{agent.Port} (snmp v2)", $"udp-{agent.Port} (snmp v3)", $"udp-{upnp.Port} (upnp)" })
                    Assert.Contains(found, row);
                Assert.EndsWith("| list_sr_description: df719-agent", row);
                Assert.Equal(4, row.Split(", ").Length);
            }
            tcp.Stop();
        }

        [Fact]
        public void InvalidTargetIsRefusedWithItsError()
        {
            using (var app = new App())
            {
                app.Do("click fabMenu", "item listView1 0", "click txtTargetNetwork", "type txtValue 10.0.0.1/33", "click txtOK");
                Assert.Contains("-- popup", app.Screen);
                Assert.Equal("Invalid mask bit count", app.Text("txtError"));
                app.Do("type txtValue 10.0.0.300");
                Assert.Equal("", app.Text("txtError"));
                app.Do("click txtOK");
                Assert.NotEqual("", app.Text("txtError"));
                app.Do("click txtCancel");
                Assert.DoesNotContain("-- popup", app.Screen);
                Assert.NotEqual("10.0.0.300", app.Text("txtTargetNetwork"));
                app.Do("click txtTargetNetwork", "type txtValue 127.0.0.9", "click txtOK");
                Assert.Equal("1 addresses", app.Text("txtTargetCount"));
            }
        }

        [Fact]
        public void StopEndsARunningSearch()
        {
            var tcp = TcpPeers.Listen();
            using (var app = new App(inDetectorsJson: Detectors(TcpPeers.PortOf(tcp), SnmpAgent.FreeUdpPort(), SnmpAgent.FreeUdpPort())))
            {
                app.Do("click fabMenu", "item listView1 0", "click txtTargetNetwork", "type txtValue 127.0.0.0/24", "click txtOK");
                app.Do("click fabSearch");
                Assert.StartsWith("Checked ", app.Text("txtProgress"));
                app.Do("click fabSearch");
                app.Until(a => a.Text("txtProgress").StartsWith("Stopped: "));
                Assert.True(int.Parse(app.Text("progressBar1").Split('/')[0]) < 254);
                string[] rows = app.Rows("listView1");
                // Checks still running at the stop end within the 3 s timeout; none of them may add a row
                // or end the search, so this waits a fixed time for what must not happen.
                app.Do("wait 3.5");
                Assert.Equal(rows, app.Rows("listView1"));
                Assert.StartsWith("Stopped: ", app.Text("txtProgress"));
            }
            tcp.Stop();
        }
    
        [Fact]
        public void DevicePagesShowTheDevicesValues()
        {
            string dir = Path.Combine(Path.GetTempPath(), "df719-dev-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a"), ".1.3.6.1.2.1.17.1.1.0 octet 02 00 00 00 00 0A\n.1.3.6.1.2.1.17.4.3.1.2.2.0.0.0.0.10 integer 5\n");
            File.WriteAllText(Path.Combine(dir, "b"), ".1.3.6.1.2.1.17.1.1.0 octet 02 00 00 00 00 0B\n.1.3.6.1.2.1.17.4.3.1.2.2.0.0.0.0.10 integer 7\n");
            int port = SnmpAgent.FreeUdpPort();
            var masterFile = new MasterFile();
            masterFile.AddPointerResourceRecord("127.0.0.1", "lab-device.test");
            var tls = TcpPeers.ListenTls("127.0.0.1");
            try
            {
                using (var dns = new DnsServer(masterFile))
                using (var agent = new SnmpAgent("pass .1.3.6.1.2.1.17 /usr/bin/python3 $OUT/snmp-bridge.py " + Path.Combine(dir, "a"), "127.0.0.1", port))
                using (var peer = new SnmpAgent("pass .1.3.6.1.2.1.17 /usr/bin/python3 $OUT/snmp-bridge.py " + Path.Combine(dir, "b"), "127.0.0.2", port))
                using (var upnp = new UpnpDevice("127.0.0.1", "Lab Router", 1900))
                using (var app = new App(inDetectorsJson: Detectors(TcpPeers.PortOf(tls), port, 1900)))
                {
                    Peers.ListenDns(dns, "127.0.0.21");
                    app.Do("click fabMenu", "item listView1 0", "click txtTargetNetwork", "type txtValue 127.0.0.1", "click txtOK", "click fabSearch");
                    app.Until(a => a.Text("txtProgress").StartsWith("Done"));
                    app.Do("item listView1 0");
                    app.Until(a => a.Rows("listView1").Length == 5 && a.Rows("listView1").Skip(2).All(r => !r.Contains("textView101 |")));
                    Assert.Equal("127.0.0.1 - Info", app.Text("textHeader"));
                    string[] info = app.Rows("listView1");
                    Assert.StartsWith("textView31: DNS | textView101: lab-device.test (127.0.0.21)", info[2]);
                    Assert.StartsWith($"textView31: SSL | textView101: {TcpPeers.PortOf(tls)}: device.test by DFLabs until ", info[3]);
                    Assert.StartsWith("textView31: UPnP | textView101: Lab Router (DF Labs R-7)", info[4]);

                    app.Do("click fabServices");
                    app.Until(a => a.Text("textStatus").EndsWith(" services"));
                    Assert.Equal("4 services", app.Text("textStatus"));
                    Assert.Contains(app.Rows("listView1"), r => r.StartsWith($"textView31: SNMP agent | textView101: udp-{port} (snmp v2)") || r.Contains($"udp-{port} (snmp v2)"));

                    app.Do("click fabSnmp");
                    app.Until(a => a.Text("textStatus").EndsWith(" interfaces"));
                    Assert.Matches(@"^df719-agent: \d+ interfaces$", app.Text("textStatus"));
                    Assert.Contains(app.Rows("listView1"), r => r.StartsWith("textView31: #1 lo | ") && r.Contains("127.0.0.1") && r.Contains("ic_network_black_24dp"));
                    app.Do("click fabSnmpDisks");
                    app.Until(a => a.Text("textStatus").EndsWith(" disks"));
                    Assert.Contains(app.Rows("listView1"), r => r.StartsWith("textView31: Physical memory (Physical Memory) | textView101: Size/Used:"));

                    app.Do("click fabSnmpFDB");
                    app.Until(a => a.Text("textStatus").EndsWith(" switches"));
                    Assert.Equal("2 switches", app.Text("textStatus"));
                    string[] fdb = app.Rows("listView1").OrderBy(r => r).ToArray();
                    Assert.StartsWith("textView31: 127.0.0.1::df719-agent (test-lab) | textView101: PORT #5 <- 127.0.0.1 / \t02-00-00-00-00-0A", fdb[0]);
                    Assert.StartsWith("textView31: 127.0.0.2::df719-agent (test-lab) | textView101: UpLink #7 <- 127.0.0.1", fdb[1]);

                    app.Do("click fabSave");
                    Assert.Equal("baseline_star_black_24", app.Text("fabSave"));
                    Assert.StartsWith("== SearchActivity", app.Do("back"));
                    app.Do("back", "click fabCurrentDevices");
                    Assert.StartsWith("textView31: 127.0.0.1 | textView101: ", app.Rows("listView1").Single());
                    using (var again = app.Restart())
                    {
                        again.Do("click fabSavedDevices");
                        string saved = again.Rows("listView1").Single();
                        Assert.StartsWith("label: 127.0.0.1 | description: ", saved);
                        Assert.Contains($"tcp-{TcpPeers.PortOf(tls)}", saved);
                        Assert.Equal("127.0.0.1 - Info", (again.Do("item listView1 0"), again.Text("textHeader")).Item2);
                        again.Do("click fabSave", "back", "click fabSavedDevices");
                        Assert.Empty(again.Rows("listView1"));
                    }
                }
            }
            finally
            {
                tls.Stop();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SavedDeviceWithNoInterfaceHasARowId()
        {
            var adapter = (Android.Widget.BaseAdapter)Activator.CreateInstance(typeof(Solnedor.And.DF719.MainActivity).Assembly
                .GetType("Solnedor.And.DF719.ListViewAdapter_SavedDevices"), null, new List<DFNetworkDevice> { new DFNetworkDevice() }, null);
            Assert.Equal(0, adapter.GetItemId(0));
        }

        [Fact]
        public void DeviceWithNoAgentShowsTheError()
        {
            var tcp = TcpPeers.Listen();
            using (var app = new App(inDetectorsJson: Detectors(TcpPeers.PortOf(tcp), SnmpAgent.FreeUdpPort(), SnmpAgent.FreeUdpPort())))
            {
                app.Do("click fabMenu", "item listView1 0", "click txtTargetNetwork", "type txtValue 127.0.0.1", "click txtOK", "click fabSearch");
                app.Until(a => a.Text("txtProgress").StartsWith("Done"));
                app.Do("item listView1 0");
                app.Do("click fabSnmp");
                app.Until(a => a.Text("textStatus") != "Updating");
                Assert.Equal("No SNMP data", app.Text("textStatus"));
                Assert.NotEqual("", app.Text("textMessage"));
                Assert.Empty(app.Rows("listView1"));
            }
            tcp.Stop();
        }
    
        [Fact]
        public void TelnetSessionEchoesAndItsStarFollowsTheLists()
        {
            var received = new System.Collections.Concurrent.ConcurrentQueue<byte>();
            var echo = TcpPeers.Serve("127.0.0.1", c =>
            {
                var st = c.GetStream();
                st.Write(new byte[] { 255, 253, 24, 255, 251, 1, 255, 250, 24, 1, 255, 240 });
                st.Write(System.Text.Encoding.ASCII.GetBytes("Welcome\r\n"));
                var buf = new byte[256];
                int n;
                bool telnet = false;
                while ((n = st.Read(buf, 0, buf.Length)) > 0)
                {
                    // The device screen's TLS probe connects here too; only telnet clients count.
                    telnet = telnet || buf[0] == 255;
                    if (telnet) foreach (byte b in buf.Take(n)) received.Enqueue(b);
                    byte[] text = buf.Take(n).Where(b => b == 10 || b == 13 || (b >= 32 && b < 127)).ToArray();
                    st.Write(text, 0, text.Length);
                }
            });
            int port = TcpPeers.PortOf(echo);
            string json = "{\"SelectedSetName\":\"T\",\"DetectorSets\":[{\"Name\":\"T\",\"Detectors\":[{\"Type\":0,\"Port\":" + port + "}]}]}";
            string searchRow(App a)
            {
                a.Do("click fabMenu", "item listView1 0", "click txtTargetNetwork", "type txtValue 127.0.0.1", "click txtOK", "click fabSearch");
                a.Until(x => x.Text("txtProgress").StartsWith("Done"));
                return a.Rows("listView1").Single();
            }
            using (var app = new App(inDetectorsJson: json))
            {
                Assert.DoesNotContain("list_sr_img_saved_open", searchRow(app));
                app.Do("item listView1 0", "click fabTerminal");
                Assert.Equal($"127.0.0.1:{port}", app.Text("textHeader"));
                app.Do("click fabConnect");
                app.Until(a => a.Text("textStatus") == "Connected");
                app.Do("type editText1 hello", "click fabSend", "type editText1 world", "click fabSend");
                app.Until(a => a.Rows("listView1").Length == 3);
                Assert.Equal(new[] { "textView1: Welcome", "textView1: hello", "textView1: world" }, app.Rows("listView1"));
                Assert.Equal(new byte[] { 255, 252, 24, 255, 254, 1 }, received.Take(6));
                app.Do("click fabStar");
                Assert.Equal("baseline_star_black_24", app.Text("fabStar"));
                app.Do("back", "back", "back");
                Assert.Contains($"list_sr_resultlist: tcp-{port} | list_sr_description: localhost | list_sr_img_saved_open: #FFE53935 | list_sr_img_star_white", searchRow(app));
                app.Do("back", "click fabSaved");
                Assert.Equal($"label: 127.0.0.1 | description: tcp-{port}", app.Rows("listView1").Single());
                app.Do("click fabCurrent");
                Assert.Equal($"label: 127.0.0.1 | description: (tcp-{port})", app.Rows("listView1").Single());
                app.Do("item listView1 0", "click fabConnect");
                Assert.Equal("Disconnected", app.Text("textStatus"));
                app.Do("back");
                Assert.Contains("list_sr_img_saved_open: #FF1E88E5 | list_sr_img_star_white", searchRow(app));
                using (var again = app.Restart())
                {
                    again.Do("click fabSaved");
                    Assert.Equal($"label: 127.0.0.1 | description: tcp-{port}", again.Rows("listView1").Single());
                    again.Do("item listView1 0");
                    Assert.Equal("baseline_star_black_24", again.Text("fabStar"));
                    again.Do("click fabStar", "back");
                    Assert.Empty(again.Rows("listView1"));
                    Assert.DoesNotContain("list_sr_img_star_white", searchRow(again));
                }
            }
            echo.Stop();
        }

        [Fact]
        public void ConnectingToAClosedPortShowsTheError()
        {
            int port = TcpPeers.FreeTcpPort();
            string dir = Path.Combine(Path.GetTempPath(), "df719-app-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "AppSettings"));
            File.WriteAllText(Path.Combine(dir, "AppSettings", "SavedInstances.json"),
                "[{\"AddressStr\":\"127.0.0.1\",\"DetectorInfos\":[{\"Type\":0,\"Port\":" + port + ",\"App\":\"\"}]}]");
            using (var app = new App(dir))
            {
                app.Do("item listView1 0", "click fabConnect");
                app.Until(a => a.Text("textStatus") != "Connecting");
                Assert.StartsWith("Error: ", app.Text("textStatus"));
                app.Do("back", "click fabCurrent");
                Assert.Equal($"label: 127.0.0.1 | description: (tcp-{port})", app.Rows("listView1").Single());
                app.Do("click fabMenu", "item listView1 0", "click txtTargetNetwork", "type txtValue 127.0.0.1", "click txtOK");
                Assert.Empty(app.Rows("listView1"));
            }
        }
    }
}
