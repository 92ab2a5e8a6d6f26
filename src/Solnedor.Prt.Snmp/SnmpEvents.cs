/*
 * Callback signatures receiving a DFSnmpPRT sender and a send result or SNMPv3 message.
 */
namespace Solnedor.Prt.Snmp
{
    public delegate void SnmpSendAsyncCompleted(DFSnmpPRT Sender, SnmpSendResult ResultObject);
    public delegate void SnmpSendv3PingAsyncCompleted(DFSnmpPRT Sender, SNMPv3Message ResultObject);
}
