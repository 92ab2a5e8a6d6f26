using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using AndroidHost;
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

        public App(string inDir = null)
        {
            Dir = inDir ?? Path.Combine(Path.GetTempPath(), "df719-app-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Dir);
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
            Thread.Sleep(300);
            return new App(Dir);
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
                Assert.StartsWith("== (no activity)", app.Do("back"));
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
                    app.Do("click fabMenu", "item listView1 1", "wait 1");
                    Assert.Equal(IPGlobalProperties.GetIPGlobalProperties().HostName, app.Text("txtHostName"));
                    Assert.Contains("127.0.0.1/8", app.Text("textView1"));
                    Assert.Equal("ISP: 127.0.0.1", app.Text("txtISP"));
                    Assert.Equal("ad", app.Text("adView1"));
                    responder.Kill();
                    responder.WaitForExit();
                    app.Do("click fabRefresh", "wait 1");
                    Assert.Equal("", app.Text("txtISP"));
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
                app.Do("click txtAll", "click txtInvert", "item listView1 2", "wait 0.5");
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
    }
}
