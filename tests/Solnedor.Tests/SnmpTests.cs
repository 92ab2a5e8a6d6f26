using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solnedor.Prt.Snmp;
using Xunit;

namespace Solnedor.Tests
{
    public class SnmpV2Tests : IClassFixture<SnmpV2Tests.Agent>
    {
        public class Agent : SnmpAgent { }
        const string SysDescr = "1.3.6.1.2.1.1.1.0", SysUpTime = "1.3.6.1.2.1.1.3.0", SysName = "1.3.6.1.2.1.1.5.0", IfDescr = "1.3.6.1.2.1.2.2.1.2";
        readonly Agent agent;
        public SnmpV2Tests(Agent inAgent) { agent = inAgent; }

        SNMPv3agent Dst(int inVersion, string inCommunity = "public") =>
            new SNMPv3agent("127.0.0.1") { port = agent.Port, version = inVersion, community = inCommunity };

        static List<SNMPv3varBind> Vbl(params string[] inOids) =>
            inOids.Select(o => new SNMPv3varBind(o, SNMPv3dataType.Null, "")).ToList();

        [Fact]
        public async Task GetAndGetNextReadTheSystemGroup()
        {
            var snmp = new DFSnmpPRT();
            SnmpSendResult r = await snmp.SnmpSend(Dst(1), SNMPv3pduType.SNMP_MSG_GET, Vbl(SysName, SysDescr, SysUpTime));
            Assert.Equal(SnmpSendResultType.NoError, r.transportErrorType);
            Assert.Equal("df719-agent", r.VarBindList[0].Value);
            Assert.Equal("DF719 test agent", r.VarBindList[1].Value);
            Assert.Equal(SNMPv3dataType.Timeticks, r.VarBindList[2].VarType);
            Assert.True(long.Parse(r.VarBindList[2].Value) >= 0);

            r = await snmp.SnmpSend(Dst(1), SNMPv3pduType.SNMP_MSG_GETNEXT, Vbl("1.3.6.1.2.1.1.4"));
            Assert.Equal("1.3.6.1.2.1.1.4.0", r.VarBindList[0].OID);
            Assert.Equal("admin@test", r.VarBindList[0].Value);
        }

        [Fact]
        public async Task AgentAnswersOverIPv6()
        {
            using (var agent6 = new SnmpAgent("rocommunity6 public ::1", "::1"))
            {
                SnmpSendResult r = await new DFSnmpPRT().SnmpSend(new SNMPv3agent("::1") { port = agent6.Port, version = 1, community = "public" },
                    SNMPv3pduType.SNMP_MSG_GET, Vbl(SysName));
                Assert.Equal(SnmpSendResultType.NoError, r.transportErrorType);
                Assert.Equal("df719-agent", r.VarBindList[0].Value);
            }
        }

        [Fact]
        public async Task TablesWalkIfDescr()
        {
            var snmp = new DFSnmpPRT();
            List<SnmpTableRow> rows = await snmp.SnmpGetTable(Dst(1), IfDescr);
            Assert.Contains(rows, r => r.val == "lo");
            Assert.All(rows, r => Assert.StartsWith(IfDescr + ".", r.oid));
            List<SnmpTableRow> one = await snmp.SnmpGetTableEx(Dst(1), IfDescr, 1);
            Assert.Single(one);
            Assert.Equal(rows[0].oid, one[0].oid);
        }

        [Fact]
        public void AsyncV2ReportsThroughItsEvent()
        {
            var snmp = new DFSnmpPRT();
            SnmpSendResult got = null;
            var done = new ManualResetEventSlim();
            snmp.OnSnmpSendAsyncCompleted += (s, r) => { got = r; done.Set(); };
            snmp.SnmpSendAsyncV2(Dst(1), SNMPv3pduType.SNMP_MSG_GET, Vbl(SysName));
            Assert.True(done.Wait(5000));
            Assert.Equal(SnmpSendResultType.NoError, got.transportErrorType);
            Assert.Equal("df719-agent", got.VarBindList[0].Value);
        }

        [Fact]
        public async Task WrongCommunityAndClosedPortGiveTheirOwnErrors()
        {
            var snmp = new DFSnmpPRT() { Timeout = 1000 };
            SnmpSendResult r = await snmp.SnmpSend(Dst(1, "wrong"), SNMPv3pduType.SNMP_MSG_GET, Vbl(SysName));
            Assert.Equal(SnmpSendResultType.Error, r.transportErrorType);
            Assert.DoesNotContain("outside the bounds", r.transportError);
            var closed = Dst(1);
            closed.port = SnmpAgent.FreeUdpPort();
            r = await snmp.SnmpSend(closed, SNMPv3pduType.SNMP_MSG_GET, Vbl(SysName));
            Assert.Equal(SnmpSendResultType.Error, r.transportErrorType);
            Assert.DoesNotContain("outside the bounds", r.transportError);
            Assert.Empty(await snmp.SnmpGetTable(closed, IfDescr));
        }
    }
}
