/*
 * Holds one SNMP PDU's header fields and var-binds, and converts the var-binds between BER bytes
 * and SNMPv3varBind objects. ParseVBL walks the PDU bytes field by field. Each wrapper constructor
 * reports through its out argument how many bytes it consumed, and those bytes are then skipped so
 * the next field starts at index 0. It fills Type, ReqID, Error, ErrorIndex and appends to
 * VarBindList without clearing it. GetVBListBytes does the reverse: it encodes VarBindList as a
 * BER sequence of per-binding sequences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Solnedor.Prt.Snmp
{
    public class SNMP_PDU
    {
        public SNMPv3pduType Type = SNMPv3pduType.SNMP_MSG_GET;
        public int ReqID = 0;
        /// <summary>
        /// Left unset, this is the enum default 0, which is SNMP_ERR_NOERROR.
        /// </summary>
        public SNMPv3pduError Error;
        public int ErrorIndex = 0;
        public List<SNMPv3varBind> VarBindList = new List<SNMPv3varBind>();
        public byte[] data = new byte[0];

        protected void ParseVBL(byte[] inBytes)
        {
            byte[] tmpBytes = inBytes;
            // The first byte is the PDU tag and becomes Type. The Value of the SNMPv3seq built
            // over the same bytes is then taken as the PDU body.
            Type = (SNMPv3pduType)tmpBytes[0];
            int rp = 0;
            tmpBytes = new SNMPv3seq(tmpBytes, out rp).Value;
            rp = 0;
            ReqID = new SNMPv3int(tmpBytes, out rp).AsInteger();
            // Drops the bytes the request-id integer took, so the error status now begins at index
            // 0.
            tmpBytes = tmpBytes.Skip(rp).ToArray();
            rp = 0;
            // Only the low 8 bits of the decoded integer survive the cast to byte.
            Error = (SNMPv3pduError)(byte)new SNMPv3int(tmpBytes, out rp).AsInteger();
            tmpBytes = tmpBytes.Skip(rp).ToArray();
            rp = 0;
            ErrorIndex = new SNMPv3int(tmpBytes, out rp).AsInteger();
            tmpBytes = tmpBytes.Skip(rp).ToArray();
            rp = 0;
            byte[] vbList = new SNMPv3seq(tmpBytes, out rp).Value;
            // Each pass decodes the first var-bind and then removes rp bytes from vbList. The loop
            // ends when the list is empty.
            while (vbList.Length != 0)
            {
                rp = 0;
                // rp here is the whole length this var-bind occupies in vbList, and it is what
                // gets skipped at the end of the pass.
                byte[] vb = new SNMPv3seq(vbList, out rp).Value;
                int pos = 0;
                string oid = new SNMPv3oid(vb, out pos).AsString();
                vb = vb.Skip(pos).ToArray();
                // The tag byte just after the OID selects the decoder. Any tag without a case
                // leaves the text "" and the bytes empty, but the var-bind is still added.
                SNMPv3dataType dataType = (SNMPv3dataType)vb[0];
                string dataString = "";
                byte[] dataBytes = new byte[0];
                pos = 0;
                switch (dataType)
                {
                    case SNMPv3dataType.Integer:
                    case SNMPv3dataType.Counter:
                    case SNMPv3dataType.Unsigned:
                    case SNMPv3dataType.Timeticks:
                    case SNMPv3dataType.Float32:
                    case SNMPv3dataType.Float64:
                    case SNMPv3dataType.Counter64:
                    case SNMPv3dataType.UInteger32:
                        // All numeric-like tags, including Float32, Float64 and Counter64, are
                        // read through SNMPv3int. The value is decoded twice, once for its raw
                        // bytes and once for its text.
                        dataBytes = new SNMPv3int(vb, out pos).Value;
                        dataString = new SNMPv3int(vb, out pos).AsString();
                        break;
                    case SNMPv3dataType.OctetString:
                        dataBytes = new SNMPv3octetString(vb, out pos).Value;
                        // Octet strings are turned into text as UTF-8.
                        dataString = Encoding.UTF8.GetString(dataBytes, 0, dataBytes.Length);
                        break;
                    case SNMPv3dataType.Null:
                        dataString = "null";
                        dataBytes = new byte[0];
                        break;
                    case SNMPv3dataType.Oid:
                        dataString = new SNMPv3oid(vb, out pos).AsString();
                        dataBytes = new SNMPv3oid(vb, out pos).Value;
                        break;
                    case SNMPv3dataType.Sequence:
                        // The content of a nested sequence is shown as UTF-8 text, while its raw
                        // content is kept in dataBytes.
                        dataString = Encoding.UTF8.GetString(new SNMPv3seq(vb, out pos).Value);
                        dataBytes = new SNMPv3seq(vb, out pos).Value;
                        break;
                    case SNMPv3dataType.IpAddress:
                        dataString = new SNMPv3ipAddress(vb, out pos).AsString();
                        dataBytes = new SNMPv3ipAddress(vb, out pos).Value;
                        break;
                    case SNMPv3dataType.NoSuchObject:
                        // NoSuchObject is reported as the text "no access" and NoSuchInstance as
                        // "prms required", both with no bytes.
                        dataString = "no access";
                        dataBytes = new byte[0];
                        break;
                    case SNMPv3dataType.NoSuchInstance:
                        dataString = "prms required";
                        dataBytes = new byte[0];
                        break;
                }
                SNMPv3varBind varBind = new SNMPv3varBind(oid, dataType, dataString);
                // The binding keeps the text form as its value and also carries the decoded raw
                // bytes.
                varBind.InnerBytes = dataBytes;
                VarBindList.Add(varBind);
                vbList = vbList.Skip(rp).ToArray();
            }
        }

        /// <summary>
        /// Wraps the concatenated var-binds in an outer sequence. For 20 bytes of bindings, the
        /// result is 0x30, then the BER length bytes for 20, then those 20 bytes. GetVBbytes runs
        /// twice, once for the length and once for the content.
        /// </summary>
        protected byte[] GetVBListBytes()
        {
            List<byte> vbListBytes = new List<byte>();
            vbListBytes.Add((byte)SNMPv3dataType.Sequence);
            vbListBytes.AddRange(SNMPv3helper.GetBERsizeBytes(GetVBbytes().Length));
            vbListBytes.AddRange(GetVBbytes());
            return vbListBytes.ToArray();
        }

        /// <summary>
        /// Each binding becomes 0x30, then its BER length, then the OID bytes followed by the value
        /// bytes.
        /// </summary>
        protected byte[] GetVBbytes()
        {
            List<byte> vbBytes = new List<byte>();
            foreach (SNMPv3varBind varBind in VarBindList)
            {
                List<byte> vb = new List<byte>();
                vb.AddRange(new SNMPv3oid(varBind.OID).GetBytes());
                switch (varBind.VarType)
                {
                    case SNMPv3dataType.Integer:
                    case SNMPv3dataType.Counter:
                    case SNMPv3dataType.Unsigned:
                    case SNMPv3dataType.Timeticks:
                    case SNMPv3dataType.Float32:
                    case SNMPv3dataType.Float64:
                    case SNMPv3dataType.Counter64:
                    case SNMPv3dataType.UInteger32:
                        // The value text goes through Convert.ToInt32, so non-numeric or
                        // out-of-range text throws here. The binding's VarType is passed along
                        // with the number.
                        vb.AddRange(new SNMPv3int(Convert.ToInt32(varBind.Value), varBind.VarType).Value);
                        break;
                    case SNMPv3dataType.OctetString:
                        vb.AddRange(new SNMPv3octetString(Encoding.UTF8.GetBytes(varBind.Value).ToList()).GetBytes());
                        break;
                    case SNMPv3dataType.Null:
                        // Null is written as tag 0x05 with length 0.
                        vb.Add((byte)SNMPv3dataType.Null);
                        vb.Add(0x00);
                        break;
                    case SNMPv3dataType.Oid:
                        vb.AddRange(new SNMPv3oid(varBind.Value).GetBytes());
                        break;
                    case SNMPv3dataType.Sequence:
                        vb.AddRange(new SNMPv3seq(Encoding.UTF8.GetBytes(varBind.Value).ToList()).GetBytes());
                        break;
                    case SNMPv3dataType.IpAddress:
                        byte[] vl_ip = varBind.Value.Split('.').Select(part => byte.Parse(part)).ToArray();
                        vb.Add((byte)SNMPv3dataType.IpAddress);
                        vb.AddRange(SNMPv3helper.GetBERsizeBytes(vl_ip.Length));
                        vb.AddRange(vl_ip);
                        break;
                }
                // NoSuchObject and NoSuchInstance have no case above, so for them only the OID
                // goes into the sequence.
                vbBytes.Add((byte)SNMPv3dataType.Sequence);
                vbBytes.AddRange(SNMPv3helper.GetBERsizeBytes(vb.Count));
                vbBytes.AddRange(vb);
            }
            return vbBytes.ToArray();
        }
    }
}
