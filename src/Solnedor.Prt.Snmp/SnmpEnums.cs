/*
 * Numeric codes for SNMP value type tags, PDU error statuses, PDU type tags, v3 security levels
 * and send result kinds.
 */
namespace Solnedor.Prt.Snmp
{
    /// <summary>
    /// These are the tag bytes ParseVBL reads and GetVBbytes writes. 0x30 is the BER SEQUENCE tag,
    /// 0x40–0x47 are application-class tags, and 0x80/0x81 are context-specific exception tags.
    /// </summary>
    public enum SNMPv3dataType: byte
    {
        Integer =       0x02,
        OctetString =   0x04,
        Null =          0x05,
        Oid =           0x06,
        Sequence =      0x30,
        IpAddress =     0x40,
        Counter =       0x41,
        Unsigned =      0x42,
        Timeticks =     0x43,
        Float32 =       0x44,
        Float64 =       0x45,
        Counter64 =     0x46,
        UInteger32 =    0x47,
        NoSuchObject =  0x80,
        NoSuchInstance = 0x81
    }

    /// <summary>
    /// After SNMP_ERR_NOERROR each member counts up by one, so SNMP_ERR_TOOBIG is 1 and
    /// SNMP_ERR_INCONSISTENTNAME is 18.
    /// </summary>
    public enum SNMPv3pduError: byte
    {
        SNMP_ERR_NOERROR = 0x00,
        SNMP_ERR_TOOBIG,
        SNMP_ERR_NOSUCHNAME,
        SNMP_ERR_BADVALUE,
        SNMP_ERR_READONLY,
        SNMP_ERR_GENERR,
        SNMP_ERR_NOACCESS,
        SNMP_ERR_WRONGTYPE,
        SNMP_ERR_WRONGLENGTH,
        SNMP_ERR_WRONGENCODING,
        SNMP_ERR_WRONGVALUE,
        SNMP_ERR_NOCREATION,
        SNMP_ERR_INCONSISTENTVALUE,
        SNMP_ERR_RESOURCEUNAVAILABLE,
        SNMP_ERR_COMMITFAILED,
        SNMP_ERR_UNDOFAILED,
        SNMP_ERR_AUTHORIZATIONERROR,
        SNMP_ERR_NOTWRITABLE,
        SNMP_ERR_INCONSISTENTNAME
    }

    /// <summary>
    /// This is the first byte of a PDU, which ParseVBL casts straight into this enum.
    /// </summary>
    public enum SNMPv3pduType: byte
    {
        SNMP_MSG_GET =      0xa0,
        SNMP_MSG_GETNEXT =  0xa1,
        SNMP_MSG_RESPONSE = 0xa2,
        SNMP_MSG_SET =      0xa3,
        SNMP_MSG_TRAP =     0xa4,
        SNMP_MSG_GETBULK =  0xa5,
        SNMP_MSG_INFORM =   0xa6,
        SNMP_MSG_TRAP2 =    0xa7,
        SNMP_MSG_REPORT =   0xa8
    }

    /// <summary>
    /// authNoPriv sets only the lowest bit and authPriv (3) sets the two lowest bits. No member has
    /// the value 2.
    /// </summary>
    public enum SNMPv3secLevel: int
    {
        noAuthNoPriv =  0x00,
        authNoPriv =    0x01,
        authPriv =      0x03
    }

    /// <summary>
    /// Without explicit values, Error is 0, Report is 1 and NoError is 2.
    /// </summary>
    public enum SnmpSendResultType: int
    {
        Error,
        Report,
        NoError
    }
}
