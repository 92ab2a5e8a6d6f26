using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solnedor.Prt.Snmp;
using Xunit;

namespace Solnedor.Tests
{
    public class SnmpV3Tests : IClassFixture<SnmpV3Tests.Agent>
    {
        public class Agent : SnmpAgent { }
        const string SysName = "1.3.6.1.2.1.1.5.0", IfDescr = "1.3.6.1.2.1.2.2.1.2";
        readonly Agent agent;
        public SnmpV3Tests(Agent inAgent) { agent = inAgent; }

        SNMPv3agent Dst(string inUser, SNMPv3secLevel inLevel, string inAuth = "authpass123", string inPriv = "privpass123") =>
            new SNMPv3agent("127.0.0.1") { port = agent.Port, version = 3, userName = inUser, secLevel = inLevel, pwdAuth = inAuth, pwdPriv = inPriv };

        static List<SNMPv3varBind> Vbl(params string[] inOids) =>
            inOids.Select(o => new SNMPv3varBind(o, SNMPv3dataType.Null, "")).ToList();

        [Fact]
        public async Task PingsReturnEngineIdBootsAndTime()
        {
            var snmp = new DFSnmpPRT();
            SNMPv3Message m = await snmp.SendV3ping(Dst("noauthuser", SNMPv3secLevel.noAuthNoPriv));
            Assert.Equal(SnmpSendResultType.NoError, m.transportErrorType);
            Assert.NotEmpty(m.msgSecurityParametersSeq.msgAuthoritativeEngineID);
            Assert.True(m.msgSecurityParametersSeq.msgAuthoritativeEngineBoots >= 1);

            SNMPv3Message got = null;
            var done = new ManualResetEventSlim();
            snmp.OnSnmpSendv3PingAsyncCompleted += (s, r) => { got = r; done.Set(); };
            snmp.SnmpSendAsyncV3ping(Dst("noauthuser", SNMPv3secLevel.noAuthNoPriv));
            Assert.True(done.Wait(5000));
            Assert.Equal(SnmpSendResultType.NoError, got.transportErrorType);
            Assert.Equal(m.msgSecurityParametersSeq.msgAuthoritativeEngineID, got.msgSecurityParametersSeq.msgAuthoritativeEngineID);
            Assert.Equal(m.msgSecurityParametersSeq.msgAuthoritativeEngineBoots, got.msgSecurityParametersSeq.msgAuthoritativeEngineBoots);
            Assert.StartsWith("127.0.0.1", got.peerAddress);
        }

        [Theory]
        [InlineData("noauthuser", SNMPv3secLevel.noAuthNoPriv)]
        [InlineData("md5user", SNMPv3secLevel.authNoPriv)]
        [InlineData("desuser", SNMPv3secLevel.authPriv)]
        public async Task EachSecurityLevelGetsWalks(string inUser, SNMPv3secLevel inLevel)
        {
            var snmp = new DFSnmpPRT();
            SnmpSendResult r = await snmp.SnmpSend(Dst(inUser, inLevel), SNMPv3pduType.SNMP_MSG_GET, Vbl(SysName));
            Assert.Equal(SnmpSendResultType.NoError, r.transportErrorType);
            Assert.Equal("df719-agent", r.VarBindList.Single().Value);
            r = await snmp.SnmpSend(Dst(inUser, inLevel), SNMPv3pduType.SNMP_MSG_GETNEXT, Vbl("1.3.6.1.2.1.1.4"));
            Assert.Equal("admin@test", r.VarBindList.Single().Value);
            List<SnmpTableRow> rows = await snmp.SnmpGetTable(Dst(inUser, inLevel), IfDescr);
            Assert.Contains(rows, row => row.val == "lo");
        }

        [Fact]
        public async Task LongRequestsAreWellFormed()
        {
            // 10 varbinds of 14 bytes: the varbind list is over 127 bytes, so it needs a long length.
            var snmp = new DFSnmpPRT();
            var oids = Enumerable.Range(0, 10).Select(i => SysName).ToArray();
            SnmpSendResult r = await snmp.SnmpSend(Dst("desuser", SNMPv3secLevel.authPriv), SNMPv3pduType.SNMP_MSG_GET, Vbl(oids));
            Assert.Equal(SnmpSendResultType.NoError, r.transportErrorType);
            Assert.Equal(10, r.VarBindList.Count(v => v.Value == "df719-agent"));
        }

        [Fact]
        public async Task WrongPasswordOrUserGivesNoResult()
        {
            var snmp = new DFSnmpPRT() { Timeout = 1500 };
            foreach (SNMPv3agent dst in new[] { Dst("md5user", SNMPv3secLevel.authNoPriv, "wrongpass1"),
                                                Dst("desuser", SNMPv3secLevel.authPriv, inPriv: "wrongpriv1") })
            {
                SnmpSendResult r = await snmp.SnmpSend(dst, SNMPv3pduType.SNMP_MSG_GET, Vbl(SysName));
                Assert.NotEqual(SnmpSendResultType.NoError, r.transportErrorType);
                Assert.DoesNotContain(r.VarBindList, v => v.Value == "df719-agent");
            }
            SnmpSendResult u = await snmp.SnmpSend(Dst("nosuchuser", SNMPv3secLevel.noAuthNoPriv), SNMPv3pduType.SNMP_MSG_GET, Vbl(SysName));
            Assert.Equal(SnmpSendResultType.Report, u.transportErrorType);
            Assert.Contains("usmStatsUnknownUserNames", u.transportErrorPrm);
        }

        [Fact]
        public async Task IntegerTypesReadBack()
        {
            var snmp = new DFSnmpPRT();
            const string B = "1.3.6.1.4.1.99999.1.";
            SnmpSendResult r = await snmp.SnmpSend(Dst("md5user", SNMPv3secLevel.authNoPriv), SNMPv3pduType.SNMP_MSG_GET,
                Vbl(B + "1.0", B + "2.0", B + "3.0", B + "4.0", B + "5.0"));
            Assert.Equal(new[] { "-5", "4294967295", "200", "12345", "18446744073709551615" }, r.VarBindList.Select(v => v.Value));
            Assert.Equal(new[] { SNMPv3dataType.Integer, SNMPv3dataType.Counter, SNMPv3dataType.Unsigned, SNMPv3dataType.Timeticks, SNMPv3dataType.Counter64 },
                r.VarBindList.Select(v => v.VarType));
        }

        // Engine boots and time of 128-254, 32768-65534, ... went out negative, so the agent dropped the request.
        [Theory]
        [InlineData(127, new byte[] { 0x7F })]
        [InlineData(128, new byte[] { 0x00, 0x80 })]
        [InlineData(-129, new byte[] { 0xFF, 0x7F })]
        public void IntegersEncodeWithTheirSignAndReadBack(int inValue, byte[] inExpected)
        {
            byte[] bytes = new SNMPv3int(inValue, SNMPv3dataType.Integer).GetBytes();
            Assert.Equal(new byte[] { 0x02, (byte)inExpected.Length }.Concat(inExpected), bytes);
            Assert.Equal(inValue, new SNMPv3int(bytes, out int n).AsInteger());
        }
    }
}
