using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Solnedor.Tests
{
    /// <summary>Debian's snmpd in the foreground on a free loopback UDP port, with tests/snmpd.conf
    /// plus the given lines; stopped by its pid on Dispose.</summary>
    public class SnmpAgent : IDisposable
    {
        public readonly int Port;
        public readonly string Dir;
        readonly Process process;

        public SnmpAgent(string inExtraConfig = "", string inHost = "127.0.0.1", int inPort = 0)
        {
            Dir = Path.Combine(Path.GetTempPath(), "df719-snmpd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Dir, "mibs"));
            string conf = "[snmp] persistentDir " + Dir + "\n" +
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "snmpd.conf")) + inExtraConfig + "\n";
            File.WriteAllText(Path.Combine(Dir, "agent.conf"), conf.Replace("$OUT", AppContext.BaseDirectory));
            Port = inPort > 0 ? inPort : FreeUdpPort();
            var psi = new ProcessStartInfo("/usr/sbin/snmpd",
                $"-f -Lo -C -c {Dir}/agent.conf -p {Dir}/pid {(inHost.Contains(':') ? "udp6:[" + inHost + "]" : "udp:" + inHost)}:{Port}")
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

    /// <summary>A UPnP device: an SSDP responder on a loopback UDP port that answers M-SEARCH with a
    /// LOCATION, and an HTTP server that serves the device XML there.</summary>
    public sealed class UpnpDevice : IDisposable
    {
        public readonly int Port;
        public readonly IPAddress Address;
        readonly UdpClient udp;
        readonly HttpListener http;

        public UpnpDevice(string inAddress = "127.0.0.1", string inName = "Test Router", int inPort = 0)
        {
            Address = IPAddress.Parse(inAddress);
            udp = new UdpClient(new IPEndPoint(Address, inPort));
            Port = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            int httpPort = TcpPeers.FreeTcpPort();
            http = new HttpListener();
            http.Prefixes.Add($"http://127.0.0.1:{httpPort}/");
            http.Start();
            string xml = "<?xml version=\"1.0\"?><root xmlns=\"urn:schemas-upnp-org:device-1-0\"><device>" +
                $"<friendlyName>{inName}</friendlyName><manufacturer>DF Labs</manufacturer><modelNumber>R-7</modelNumber></device></root>";
            Peers.Run(() =>
            {
                while (http.IsListening)
                {
                    try
                    {
                        var c = http.GetContext();
                        byte[] b = Encoding.UTF8.GetBytes(xml);
                        c.Response.OutputStream.Write(b, 0, b.Length);
                        c.Response.Close();
                    }
                    catch (Exception) { return; }
                }
            });
            Peers.Run(() =>
            {
                while (true)
                {
                    try
                    {
                        var from = new IPEndPoint(IPAddress.Any, 0);
                        string req = Encoding.UTF8.GetString(udp.Receive(ref from));
                        if (!req.StartsWith("M-SEARCH")) continue;
                        byte[] b = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nCACHE-CONTROL: max-age=1800\r\n" +
                            $"LOCATION: http://127.0.0.1:{httpPort}/device.xml\r\nST: upnp:rootdevice\r\n\r\n");
                        udp.Send(b, b.Length, from);
                    }
                    catch (Exception) { return; }
                }
            });
        }

        public void Dispose()
        {
            udp.Close();
            http.Close();
        }
    }

    public static class Peers
    {
        /// <summary>The code under test blocks pool threads while it waits on the network; with the
        /// test classes running side by side, more threads from the start keep peers answering in time.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void MoreThreads() { ThreadPool.SetMinThreads(64, 64); }

        /// <summary>Starts the DNS server on that loopback address, port 53, and waits until it listens.</summary>
        public static void ListenDns(DNS.Server.DnsServer inServer, string inAddress)
        {
            var listening = new ManualResetEventSlim();
            inServer.Listening += (s, e) => listening.Set();
            inServer.Listen(new IPEndPoint(IPAddress.Parse(inAddress), 53));
            if (!listening.Wait(5000)) throw new Exception("DNS server did not start on " + inAddress);
        }

        /// <summary>A peer's loop on its own thread, so a busy thread pool does not delay it.</summary>
        public static void Run(Action inLoop) { new Thread(() => inLoop()) { IsBackground = true }.Start(); }
    }

    public static class TcpPeers
    {
        public static int FreeTcpPort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>A listener that accepts and holds connections.</summary>
        public static TcpListener Listen(string inAddress = "127.0.0.1")
        {
            var l = new TcpListener(IPAddress.Parse(inAddress), 0);
            l.Start();
            return l;
        }

        public static int PortOf(TcpListener inListener) => ((IPEndPoint)inListener.LocalEndpoint).Port;

        /// <summary>A TLS server with a self-signed certificate for CN=device.test, O=DFLabs.</summary>
        public static TcpListener ListenTls(string inAddress)
        {
            using (var key = System.Security.Cryptography.RSA.Create(2048))
            {
                var req = new System.Security.Cryptography.X509Certificates.CertificateRequest("CN=device.test, O=DFLabs", key,
                    System.Security.Cryptography.HashAlgorithmName.SHA256, System.Security.Cryptography.RSASignaturePadding.Pkcs1);
                var made = req.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(30));
                var cert = System.Security.Cryptography.X509Certificates.X509CertificateLoader.LoadPkcs12(made.Export(
                    System.Security.Cryptography.X509Certificates.X509ContentType.Pfx), null);
                return Serve(inAddress, c =>
                {
                    var ssl = new System.Net.Security.SslStream(c.GetStream());
                    ssl.AuthenticateAsServer(cert);
                    ssl.ReadByte();
                });
            }
        }

        /// <summary>A listener that runs inHandle for each connection on its own thread.</summary>
        public static TcpListener Serve(string inAddress, Action<TcpClient> inHandle)
        {
            var l = Listen(inAddress);
            Peers.Run(() =>
            {
                while (true)
                {
                    TcpClient c;
                    try { c = l.AcceptTcpClient(); } catch (Exception) { return; }
                    Peers.Run(() => { try { using (c) inHandle(c); } catch (Exception) { } });
                }
            });
            return l;
        }
    }
}
