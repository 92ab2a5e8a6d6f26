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
        public SNMPv3pduError Error;
        public int ErrorIndex = 0;
        public List<SNMPv3varBind> VarBindList = new List<SNMPv3varBind>();
        public byte[] data = new byte[0];

        protected void ParseVBL(byte[] inBytes)
        {
            byte[] tmpBytes = inBytes;
            Type = (SNMPv3pduType)tmpBytes[0];
            int rp = 0;
            tmpBytes = new SNMPv3seq(tmpBytes, out rp).Value;
            rp = 0;
            ReqID = new SNMPv3int(tmpBytes, out rp).AsInteger();
            tmpBytes = tmpBytes.Skip(rp).ToArray();
            rp = 0;
            Error = (SNMPv3pduError)(byte)new SNMPv3int(tmpBytes, out rp).AsInteger();
            tmpBytes = tmpBytes.Skip(rp).ToArray();
            rp = 0;
            ErrorIndex = new SNMPv3int(tmpBytes, out rp).AsInteger();
            tmpBytes = tmpBytes.Skip(rp).ToArray();
            rp = 0;
            byte[] vbList = new SNMPv3seq(tmpBytes, out rp).Value;
            while (vbList.Length != 0)
            {
                rp = 0;
                byte[] vb = new SNMPv3seq(vbList, out rp).Value;
                int pos = 0;
                string oid = new SNMPv3oid(vb, out pos).AsString();
                vb = vb.Skip(pos).ToArray();
                SNMPv3dataType dataType = (SNMPv3dataType)vb[0];
                string dataString = "";
                byte[] dataBytes = new byte[0];
                pos = 0;
                switch ((byte)dataType)
                {
                    case (byte)SNMPv3dataType.Integer:
                    case (byte)SNMPv3dataType.x41:
                    case (byte)SNMPv3dataType.x42:
                    case (byte)SNMPv3dataType.x43:
                    case (byte)SNMPv3dataType.x44:
                    case (byte)SNMPv3dataType.x45:
                    case (byte)SNMPv3dataType.x46:
                    case (byte)SNMPv3dataType.x47:
                        dataBytes = new SNMPv3int(vb, out pos).Value;
                        dataString = new SNMPv3int(vb, out pos).AsString();
                        break;
                    case (byte)SNMPv3dataType.OctetString:
                        dataBytes = new SNMPv3octetString(vb, out pos).Value;
                        dataString = Encoding.UTF8.GetString(dataBytes, 0, dataBytes.Length);
                        break;
                    case (byte)SNMPv3dataType.Null:
                        dataString = "null";
                        dataBytes = new byte[0];
                        break;
                    case (byte)SNMPv3dataType.Oid:
                        dataString = new SNMPv3oid(vb, out pos).AsString();
                        dataBytes = new SNMPv3oid(vb, out pos).Value;
                        break;
                    case (byte)SNMPv3dataType.Sequence:
                        dataString = Encoding.UTF8.GetString(new SNMPv3seq(vb, out pos).Value);
                        dataBytes = new SNMPv3seq(vb, out pos).Value;
                        break;
                    case (byte)SNMPv3dataType.ipAddress:
                        dataString = new SNMPv3ipAddress(vb, out pos).AsString();
                        dataBytes = new SNMPv3ipAddress(vb, out pos).Value;
                        break;
                    case (byte)SNMPv3dataType.x80:
                        dataString = "no access";
                        dataBytes = new byte[0];
                        break;
                    case (byte)SNMPv3dataType.x81:
                        dataString = "prms required";
                        dataBytes = new byte[0];
                        break;
                }
                SNMPv3varBind varBind = new SNMPv3varBind(oid, dataType, dataString);
                varBind.InnerBytes = dataBytes;
                VarBindList.Add(varBind);
                vbList = vbList.Skip(rp).ToArray();
            }
        }

        protected byte[] GetVBListBytes()
        {
            List<byte> vbListBytes = new List<byte>();
            vbListBytes.Add(0x30);
            vbListBytes.AddRange(SNMPv3helper.GetBERsizeBytes(GetVBbytes().Length));
            vbListBytes.AddRange(GetVBbytes());
            return vbListBytes.ToArray();
        }

        protected byte[] GetVBbytes()
        {
            List<byte> bytes = new List<byte>();
            List<byte> vbBytes = new List<byte>();
            foreach (SNMPv3varBind varBind in VarBindList)
            {
                List<byte> vb = new List<byte>();
                vb.AddRange(new SNMPv3oid(varBind.OID).GetBytes());
                byte t = (byte)varBind.VarType;
                switch (t)
                {
                    case (byte)SNMPv3dataType.Integer:
                    case (byte)SNMPv3dataType.x41:
                    case (byte)SNMPv3dataType.x42:
                    case (byte)SNMPv3dataType.x43:
                    case (byte)SNMPv3dataType.x44:
                    case (byte)SNMPv3dataType.x45:
                    case (byte)SNMPv3dataType.x46:
                    case (byte)SNMPv3dataType.x47:
                        byte[] rrr = new SNMPv3int(Convert.ToInt32(varBind.Value), varBind.VarType).Value;
                        vb.AddRange(rrr);
                        break;
                    case (byte)SNMPv3dataType.OctetString:
                        vb.AddRange(new SNMPv3octetString(Encoding.UTF8.GetBytes(varBind.Value).ToList()).GetBytes());
                        break;
                    case (byte)SNMPv3dataType.Null:
                        vb.Add((byte)SNMPv3dataType.Null);
                        vb.Add((byte)0x00);
                        break;
                    case (byte)SNMPv3dataType.Oid:
                        vb.AddRange(new SNMPv3oid(varBind.Value).GetBytes());
                        break;
                    case (byte)SNMPv3dataType.Sequence:
                        vb.AddRange(new SNMPv3seq(Encoding.UTF8.GetBytes(varBind.Value).ToList()).GetBytes());
                        break;
                    case (byte)SNMPv3dataType.ipAddress:
                        byte[] vl_ip = varBind.Value.Split('.').Select(aaa => byte.Parse(aaa)).ToArray();
                        vb.Add((byte)SNMPv3dataType.ipAddress);
                        vb.AddRange(SNMPv3helper.GetBERsizeBytes(vl_ip.Length));
                        vb.AddRange(vl_ip);
                        break;
                }
                vbBytes.Add((byte)SNMPv3dataType.Sequence);
                vbBytes.AddRange(SNMPv3helper.GetBERsizeBytes(vb.ToArray().Length));
                vbBytes.AddRange(vb.ToArray());
            }
            bytes.AddRange(vbBytes);
            return bytes.ToArray();
        }
    }
}
