using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Solnedor.Tests
{
    /// <summary>Debian's snmpd in the foreground on a free loopback UDP port, with tests/snmpd.conf
    /// plus the given lines; stopped by its pid on Dispose.</summary>
    public class SnmpAgent : IDisposable
    {
        public readonly int Port;
        public readonly string Dir;
        readonly Process process;

        public SnmpAgent(string inExtraConfig = "", string inHost = "127.0.0.1")
        {
            Dir = Path.Combine(Path.GetTempPath(), "df719-snmpd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Dir, "mibs"));
            string conf = "[snmp] persistentDir " + Dir + "\n" +
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "snmpd.conf")) + inExtraConfig + "\n";
            File.WriteAllText(Path.Combine(Dir, "agent.conf"), conf.Replace("$OUT", AppContext.BaseDirectory));
            Port = FreeUdpPort();
            var psi = new ProcessStartInfo("/usr/sbin/snmpd",
                $"-f -Lo -C -c {Dir}/agent.conf -p {Dir}/pid udp:{inHost}:{Port}")
            { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            psi.Environment["MIBDIRS"] = Path.Combine(Dir, "mibs");
            psi.Environment["MIBS"] = "";
            psi.Environment["SNMP_PERSISTENT_DIR"] = Dir;
            process = Process.Start(psi);
            var started = new ManualResetEventSlim();
            process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("NET-SNMP version")) started.Set(); };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            if (!started.Wait(10000)) throw new Exception("snmpd did not start");
        }

        public static int FreeUdpPort()
        {
            using (var u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)u.Client.LocalEndPoint).Port;
        }

        public void Dispose()
        {
            try { process.Kill(); process.WaitForExit(5000); } catch (Exception) { }
            try { Directory.Delete(Dir, true); } catch (Exception) { }
        }
    }
}
