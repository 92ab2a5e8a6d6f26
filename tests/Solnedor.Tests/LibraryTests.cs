using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Solnedor.Prt.Common;
using Solnedor.Prt.Crypto;
using Solnedor.Prt.NetTools;
using Solnedor.Prt.Storage;
using Solnedor.Prt.WebApiClient;
using Xunit;

namespace Solnedor.Tests
{
    public class NetCalcTests
    {
        [Fact]
        public void SubnetsGiveTheirRangesAndAddresses()
        {
            DFSubnetInfo si = DFNetCalc.GetIPAddressRange("192.168.1.77/24");
            Assert.Equal("", si.ErrorMessage);
            Assert.Equal("192.168.1.1", si.StartIP);
            Assert.Equal("192.168.1.254", si.EndIP);
            Assert.Equal(254u, si.UsableIPCount);
            Assert.Equal(254, DFNetCalc.GetIPAddrList("192.168.1.0/24", false, 1000).Count);
            Assert.Equal(new[] { "10.0.0.5", "10.0.0.6" },
                DFNetCalc.GetIPAddrList("10.0.0.6/30", false, 100).Select(a => a.ToString()));
            Assert.Equal(new[] { "10.0.0.4", "10.0.0.5", "10.0.0.6", "10.0.0.7" },
                DFNetCalc.GetIPAddrList("10.0.0.6/30", true, 100).Select(a => a.ToString()));
            Assert.Equal(new[] { "127.0.0.1" }, DFNetCalc.GetIPAddrList("127.0.0.1/32", false, 100).Select(a => a.ToString()));
            Assert.Equal(3, DFNetCalc.GetIPAddrList("10.0.0.0/24", false, 3).Count);
        }

        [Fact]
        public void InvalidSubnetsGiveAnErrorAndNoAddresses()
        {
            foreach (string subnet in new[] { "10.0.0.1/-1", "10.0.0.1", "10.0.0.300/24", "x/24" })
            {
                Assert.NotEqual("", DFNetCalc.GetIPAddressRange(subnet).ErrorMessage);
                Assert.Empty(DFNetCalc.GetIPAddrList(subnet, true, 100));
            }
        }

        [Fact]
        public void AddressListStopsAtTheLastAddress()
        {
            var list = DFNetCalc.GetIPAddrList("255.255.255.0/24", true, 1000);
            Assert.Equal(256, list.Count);
            Assert.Equal("255.255.255.255", list.Last().ToString());
        }

        [Fact]
        public void MasksAndSizesConvert()
        {
            Assert.Equal(24, DFNetCalc.Mask255_to_CIDR_bitCount("255.255.255.0"));
            Assert.Equal(0, DFNetCalc.Mask255_to_CIDR_bitCount("255.0.255.0"));
            Assert.Equal("1024", DFNetCalc.BytesToShortString(1024));
            Assert.Equal("1KB", DFNetCalc.BytesToShortString(1536));
            Assert.Equal("3GB", DFNetCalc.BytesToShortString(3UL * 1024 * 1024 * 1024 + 5));
            Assert.Equal("1K", DFNetCalc.BitsToShortString("1500"));
            Assert.Equal("100M", DFNetCalc.BitsToShortString("100000000"));
            Assert.Equal("fast", DFNetCalc.BitsToShortString("fast"));
        }
    }

    public class CryptAndHelperTests
    {
        [Fact]
        public void PackedTextUnpacksWithItsKeyOnly()
        {
            string packed = DFCryptHelper.PckString("ads suspended until 2026-12-14", "key-1");
            Assert.Equal("ads suspended until 2026-12-14", DFCryptHelper.UnpckString(packed, "key-1"));
            Assert.Equal("", DFCryptHelper.UnpckString(packed, "key-2"));
            Assert.Equal("", DFCryptHelper.UnpckString("not base64 at all", "key-1"));
        }

        [Fact]
        public void HelperPRTConvertsAndShortens()
        {
            Assert.Equal(new byte[] { 0x00, 0x1A, 0xFF }, DFHelperPRT.HexStringToByteArray("00:1a-FF", false));
            Assert.Empty(DFHelperPRT.HexStringToByteArray("0G", false));
            Assert.ThrowsAny<Exception>(() => DFHelperPRT.HexStringToByteArray("ABC", true));
            Assert.Equal("abc...", DFHelperPRT.GetStringLtdLen("abcdef", 3));
            Assert.Equal("abc", DFHelperPRT.GetStringLtdLen("abc", 3));
            Assert.Equal("", DFHelperPRT.GetStringLtdLen(null, 3));
            Assert.Equal("x", DFHelperPRT.IsNull(null, "x"));
            Assert.Equal("", DFHelperPRT.IsNull(null, null));
            Assert.Equal("v", DFHelperPRT.IsNull("v", "x"));
        }
    }

    [Collection(TestData.Collection)]
    public class UserFilesTests
    {
        static UserFilesTests() { TestData.UseOwnDataHome(); }

        [Fact]
        public void SaveReadAndDelete()
        {
            var files = new DFUserFiles();
            string folder = "f" + Guid.NewGuid().ToString("N");
            Assert.Equal("", files.GetTextFile(folder, "a.json"));
            Assert.True(files.SaveTextFile(folder, "a.json", "{\"a\":1}"));
            Assert.Equal("{\"a\":1}", files.GetTextFile(folder, "a.json"));
            Assert.Equal("{\"a\":1}", files.GetTextFile(folder + "/a.json"));
            files.DeleteFile(folder, "a.json");
            Assert.Equal("", files.GetTextFile(folder, "a.json"));
        }

        [Fact]
        public void EmptyFolderIsTheRootForReadAndWrite()
        {
            var files = new DFUserFiles();
            string name = Guid.NewGuid().ToString("N") + ".txt";
            Assert.True(files.SaveTextFile("", name, "root text"));
            Assert.True(File.Exists(Path.Combine(TestData.Home, name)));
            Assert.Equal("root text", files.GetTextFile("", name));
            files.DeleteFile("", name);
            Assert.False(File.Exists(Path.Combine(TestData.Home, name)));
        }
    }

    public class WebServiceClientTests
    {
        static (HttpListener, string) Start(Func<HttpListenerContext, string> inReply)
        {
            for (int i = 0; ; i++)
            {
                int port = SnmpAgent.FreeUdpPort();
                var l = new HttpListener();
                l.Prefixes.Add($"http://127.0.0.1:{port}/");
                try { l.Start(); }
                catch (HttpListenerException) when (i < 5) { continue; }
                Peers.Run(() =>
                {
                    while (l.IsListening)
                    {
                        HttpListenerContext c;
                        try { c = l.GetContext(); } catch (Exception) { return; }
                        byte[] b = Encoding.UTF8.GetBytes(inReply(c));
                        c.Response.OutputStream.Write(b, 0, b.Length);
                        c.Response.Close();
                    }
                });
                return (l, $"http://127.0.0.1:{port}/api");
            }
        }

        [Fact]
        public void PostsBodyWithBasicAuthAndReturnsData()
        {
            string body = null, auth = null;
            var (l, url) = Start(c =>
            {
                body = new StreamReader(c.Request.InputStream).ReadToEnd();
                auth = c.Request.Headers["Authorization"];
                return "{\"error\":0,\"errorMessage\":\"\",\"data\":\"10.1.2.3\"}";
            });
            using (l)
            {
                var r = new DFWebServiceClient().RequestWeb(url, "a", "b", "{\"cmd\":\"GET_ISP_ADDRESS\"}");
                Assert.Equal(0, r.error);
                Assert.Equal("10.1.2.3", r.data);
                Assert.Equal("{\"cmd\":\"GET_ISP_ADDRESS\"}", body);
                Assert.Equal("Basic YTpi", auth);
            }
        }

        [Fact]
        public void ErrorReplyAndEmptyBodyGiveMinusOne()
        {
            string reply = "{\"error\":5,\"errorMessage\":\"Unknown command\",\"data\":\"x\"}";
            var (l, url) = Start(c => reply);
            using (l)
            {
                var r = new DFWebServiceClient().RequestWeb(url, "a", "b", "{}");
                Assert.Equal(-1, r.error);
                Assert.Equal("Unknown command", r.errorMessage);
                Assert.Equal("", r.data);
                reply = "";
                r = new DFWebServiceClient().RequestWeb(url, "a", "b", "{}");
                Assert.Equal(-1, r.error);
                Assert.Equal("Empty reply", r.errorMessage);
            }
        }
    }

    /// <summary>One data folder (XDG_DATA_HOME) for the whole test run.</summary>
    public static class TestData
    {
        /// <summary>Tests that change XDG_DATA_HOME or read files under it run one at a time.</summary>
        public const string Collection = "data home";
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "df719-data-" + Guid.NewGuid().ToString("N"));
        public static void UseOwnDataHome()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Home);
        }
    }
}
