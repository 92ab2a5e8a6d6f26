/*
 * Encodes and decodes SNMP messages in BER. Each element class has a constructor that parses bytes
 * beginning at its tag and reports processed_bytes, plus a GetBytes that writes tag, length and
 * content. Composite parsers walk left to right: they parse one field, Skip its processed_bytes
 * and parse the next field from what remains. SNMPv3Message nests a header sequence, security
 * parameters carried as an OctetString around a sequence, and scoped PDU data that is either an
 * encrypted OctetString or a plaintext ScopedPDU. SNMPv2Message holds version, community and PDU,
 * and both PDU classes rely on SNMP_PDU for the PDU type and varbind handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Solnedor.Prt.Snmp
{
    /// <summary>
    /// Holds the tag and content bytes of any integer-like element, so one class serves Integer and
    /// the application types such as Counter, Timeticks and Counter64. The tag decides whether
    /// reads sign-extend.
    /// </summary>
    public class SNMPv3int
    {
        /// <summary>
        /// Content bytes only, big-endian, without tag or length.
        /// </summary>
        public byte[] Value = new byte[0];
        public SNMPv3dataType IntType = SNMPv3dataType.Integer;

        public SNMPv3int(int inValue, SNMPv3dataType inType)
        {
            IntType = inType;
            // Big-endian two's complement in as few bytes as keep the sign: 128 is { 0x00, 0x80 },
            // -5 is { 0xFB }, 300 (0x012C) is { 0x01, 0x2C }.
            byte[] be = BitConverter.GetBytes(inValue).Reverse().ToArray();
            int skip = 0;
            // skip < 3 keeps at least one byte, so 0 becomes { 0x00 } and -1 becomes { 0xFF }. A
            // leading byte is dropped only when it merely repeats the sign of the next byte's top
            // bit. In 0x00 0x80 the zero must stay, or 128 would read as negative.
            while (skip < 3 && ((be[skip] == 0x00 && be[skip + 1] < 0x80) || (be[skip] == 0xFF && be[skip + 1] >= 0x80)))
                skip++;
            Value = be.Skip(skip).ToArray();
        }

        /// <summary>
        /// Parses an element that starts at index 0 with its tag, taking the length from the single
        /// byte at index 1, so the header is always two bytes. Example: a tag byte followed by 02
        /// 01 2C gives Value { 0x01, 0x2C } and processed_bytes 4, which the caller skips to reach
        /// the next field.
        /// </summary>
        public SNMPv3int(byte[] inBytes, out int processed_bytes)
        {
            byte[] inb = inBytes;
            // Any tag outside the listed integer-like types throws, so parsing the wrong field
            // fails here instead of yielding a number.
            if (inb[0] != (byte)SNMPv3dataType.Integer && inb[0] != (byte)SNMPv3dataType.Counter && inb[0] != (byte)SNMPv3dataType.Unsigned &&
                inb[0] != (byte)SNMPv3dataType.Timeticks && inb[0] != (byte)SNMPv3dataType.Counter64 && inb[0] != (byte)SNMPv3dataType.UInteger32 &&
                inb[0] != (byte)SNMPv3dataType.Float32 && inb[0] != (byte)SNMPv3dataType.Float64)
                throw new Exception("Unable to create SNMPv3 int. Error at type marker");
            if (inb.Length < 2)
                throw new Exception("Unable to create SNMPv3 integer. Wrong data length");
            int sz = inb[1];
            // The declared length must fit in the array; bytes beyond it are allowed and are left
            // to the caller.
            if (inb.Length < sz + 2)
                throw new Exception("Unable to create SNMPv3 integer. Data length too small");
            IntType = (SNMPv3dataType)inb[0];

            Value = inb.Skip(2).Take(sz).ToArray();
            processed_bytes = 2 + sz;
        }

        /// <summary>
        /// Goes through AsInt64, so Convert.ToInt32 throws OverflowException for values outside
        /// int. For example, a Counter with content FF FF FF FF reads as 4294967295 and does not
        /// fit.
        /// </summary>
        public int AsInteger()
        {
            return Convert.ToInt32(AsInt64());
        }

        public Int64 AsInt64()
        {
            // Value bytes are read big-endian. An Integer with a leading byte of 0x80 or more is
            // negative, so it is sign extended; the application types are unsigned.
            Int64 retVal = (IntType == SNMPv3dataType.Integer && Value.Length > 0 && Value[0] >= 0x80) ? -1 : 0;
            // Each byte shifts the running value left by 8 and is ORed in. Example: Integer {
            // 0xFF, 0x38 } starts at -1, stays -1 after 0xFF, then becomes -200 after 0x38.
            // Counter { 0x80 } gives 128, because only Integer is sign extended.
            foreach (byte b in Value)
                retVal = (retVal << 8) | b;
            return retVal;
        }

        public UInt64 AsUInt64()
        {
            // A 9-byte Counter64 has a leading zero byte, which shifts out.
            UInt64 retVal = 0;
            // No sign handling: every tag reads as unsigned, and only the last eight bytes survive
            // the shifts.
            foreach (byte b in Value)
                retVal = (retVal << 8) | b;
            return retVal;
        }

        /// <summary>
        /// Up to four content bytes go through AsInt64, so an Integer keeps its sign. Longer
        /// contents read as unsigned, which lets a Counter64 above Int64.MaxValue print correctly.
        /// </summary>
        public string AsString()
        {
            if (Value.Length > 4)
                return AsUInt64().ToString();
            else
                return AsInt64().ToString();
        }

        /// <summary>
        /// Writes tag, one length byte and the content. One byte is enough for values from the int
        /// constructor, which are one to four bytes long, and for parsed values, whose length came
        /// from one byte.
        /// </summary>
        public byte[] GetBytes()
        {
            var data = new List<byte>();
            data.Add((byte)IntType);
            data.Add((byte)Value.Length);
            data.AddRange(Value);
            return data.ToArray();
        }
    }

    /// <summary>
    /// Holds the raw content of an OctetString. Text fields such as user, community and context
    /// names are decoded from Value by callers using UTF-8.
    /// </summary>
    public class SNMPv3octetString
    {
        public byte[] Value = new byte[0];

        /// <summary>
        /// Unlike SNMPv3int, the length field may span several bytes. GetBERsize reads the content
        /// length from index 1, and GetBERsizeLength gives the size of that field; adding the tag
        /// byte gives the offset where content begins. processed_bytes covers tag, length field and
        /// content.
        /// </summary>
        public SNMPv3octetString(byte[] inOuterBytes, out int processed_bytes)
        {
            var res = new List<byte>();
            byte[] inb = inOuterBytes;
            if (inb[0] != (byte)SNMPv3dataType.OctetString)
            {
                throw new Exception("Unable to create SNMPv3 octet string. Error at type marker");
            }

            int szValue = SNMPv3helper.GetBERsize(inb, 1);
            int szLength = 1 + SNMPv3helper.GetBERsizeLength(inb, 1);
            res.AddRange(inb.Skip(szLength).Take(szValue));
            processed_bytes = szLength + szValue;
            Value = res.ToArray();
        }

        /// <summary>
        /// Takes content that is already built; the list must not include a tag or length.
        /// </summary>
        public SNMPv3octetString(List<byte> inInnerBytes)
        {
            Value = inInnerBytes.ToArray();
        }

        /// <summary>
        /// The length is written through GetBERsizeBytes, matching the multi-byte form the parser
        /// reads.
        /// </summary>
        public byte[] GetBytes()
        {
            var data = new List<byte>();
            data.Add((byte)SNMPv3dataType.OctetString);
            data.AddRange(SNMPv3helper.GetBERsizeBytes(Value.Length));
            data.AddRange(Value);
            return data.ToArray();
        }
    }

    /// <summary>
    /// Unwraps or builds a constructed element. Value is the concatenated encodings of its
    /// children, which callers parse one after another.
    /// </summary>
    public class SNMPv3seq
    {
        public byte[] Value = new byte[0];

        public SNMPv3seq(byte[] inOuterBytes, out int processed_bytes)
        {
            byte[] inb = inOuterBytes;
            // Besides the universal Sequence tag, every PDU type tag is accepted, so PDU bodies
            // unwrap with the same code. The tag itself is not stored.
            if (inb[0] != (byte)SNMPv3dataType.Sequence && inb[0] != (byte)SNMPv3pduType.SNMP_MSG_GET && inb[0] != (byte)SNMPv3pduType.SNMP_MSG_GETNEXT && inb[0] != (byte)SNMPv3pduType.SNMP_MSG_RESPONSE &&
                inb[0] != (byte)SNMPv3pduType.SNMP_MSG_SET && inb[0] != (byte)SNMPv3pduType.SNMP_MSG_INFORM && inb[0] != (byte)SNMPv3pduType.SNMP_MSG_TRAP &&
                inb[0] != (byte)SNMPv3pduType.SNMP_MSG_GETBULK && inb[0] != (byte)SNMPv3pduType.SNMP_MSG_TRAP2 && inb[0] != (byte)SNMPv3pduType.SNMP_MSG_REPORT)
                throw new Exception("Unable to create SNMPv3 seq. Error at type marker");
            
            if (inb.Length < 2)
                throw new Exception("Unable to create SNMPv3 seq. Wrong data length");
            int szValue = SNMPv3helper.GetBERsize(inb, 1);
            int szLength = 1 + SNMPv3helper.GetBERsizeLength(inb, 1);
            // Rejects a declared length that runs past the array before Skip and Take would return
            // less content than declared.
            if (inb.Length < szValue + szLength)
                throw new Exception("Unable to create SNMPv3 seq. Data length too small");

            Value = inb.Skip(szLength).Take(szValue).ToArray();
            processed_bytes = szLength + szValue;
        }

        public SNMPv3seq(List<byte> inInnerBytes)
        {
            Value = inInnerBytes.ToArray();
        }

        /// <summary>
        /// Always writes the Sequence tag; SNMPv2PDU.GetBytes overwrites byte 0 afterwards to turn
        /// the result into a PDU.
        /// </summary>
        public byte[] GetBytes()
        {
            var data = new List<byte>();
            data.Add((byte)SNMPv3dataType.Sequence);
            data.AddRange(SNMPv3helper.GetBERsizeBytes(Value.Length));
            data.AddRange(Value);
            return data.ToArray();
        }
    }

    /// <summary>
    /// Keeps an object identifier as dotted text and, when parsed, as raw content bytes. The string
    /// constructor sets only the text, and GetBytes works from the text alone.
    /// </summary>
    public class SNMPv3oid
    {
        public byte[] Value = new byte[0];
        private string _Value = "";

        public string AsString()
        {
            return _Value;
        }

        public SNMPv3oid(string inValue)
        {
            _Value = inValue;
        }

        public SNMPv3oid(byte[] inBytes, out int processed_bytes)
        {
            byte[] inb = inBytes;
            if (inb[0] != (byte)SNMPv3dataType.Oid)
                throw new Exception("Unable to create SNMPv3 oid. Error at type marker");
            if (inb.Length < 2)
                throw new Exception("Unable to create SNMPv3 oid. Wrong data length");
            int szValue = SNMPv3helper.GetBERsize(inb, 1);
            int szLength = 1 + SNMPv3helper.GetBERsizeLength(inb, 1);
            processed_bytes = szLength + szValue;
            Value = inb.Skip(szLength).Take(szValue).ToArray();
            // The first content byte packs two arcs. Example: 80 gives X = 2, Y = 0, so "2.0". 120
            // gives 120 / 40 = 3, capped to 2, and Y = 120 - 80 = 40, so "2.40".
            _Value = "";

            // 1.3., else the first two arcs X.Y from the first byte 40*X+Y (X at most 2).
            if (inb[szLength] == 0x2b) _Value = "1.3";
            else _Value = Math.Min(inb[szLength] / 40, 2) + "." + (inb[szLength] - Math.Min(inb[szLength] / 40, 2) * 40);

            // Each later arc is a base-128 number split over bytes. A byte with the top bit set
            // carries 7 bits and continues; a byte of 0x7F or less ends the arc. Example: 0x86
            // stores 6, then 0x48 adds 72 and yields 6*128+72 = 840.
            List<byte> element = new List<byte>();
            for (int i = szLength + 1; i < szValue + szLength; i++)
            {
                // Номер объекта
                if (inb[i] <= 0x7F)
                {
                    element.Add(inb[i]);
                    // Получаем текущий элемент OID в виде целочисленного значения и добавляем к результату
                    int ElementValue = 0;
                    for (int b = 0; b < element.Count(); b++)
                    {
                        // Each stored group is weighted by 128 to the power of its distance from
                        // the end, so the last group has weight 1.
                        ElementValue += element[b] * (int)Math.Pow(128, element.Count() - 1 - b);
                    }
                    _Value = _Value + "." + Convert.ToString(ElementValue);
                    element.Clear();
                    continue;
                }
                // Reached only for bytes above 0x7F; subtracting 0x80 clears the continuation bit
                // and keeps the 7 data bits.
                if ((inb[i] & 0x80) != 0)
                {
                    element.Add((byte)(inb[i] - 0x80));
                    continue;
                }
            }
        }

        /// <summary>
        /// Rebuilds content from the text. Arcs one and two are taken to be 1.3 and written as the
        /// fixed byte 0x2B, and arcs from the third on follow one by one. Example: "1.3.6.1.2.1"
        /// gives content 2B 06 01 02 01, five bytes, and GetBERsizeBytes writes that count after
        /// the tag.
        /// </summary>
        public byte[] GetBytes()
        {
            List<byte> data;
            data = new List<byte>();
            data.Add((byte)SNMPv3dataType.Oid);

            string[] ar = _Value.Split('.');
            if (ar.Count() == 0)
            {
                data.Add(0);
                return data.ToArray();
            }

            List<byte> ardata = new List<byte>();
            ardata.Add(0x2B);
            for (int i = 2; i < ar.Count(); i++)
            {
                // Convert.ToInt32 throws FormatException on an empty or non-numeric arc, so a
                // trailing or doubled dot in the text fails here.
                int numb = Convert.ToInt32(ar[i]);
                // Arcs above 127 need several base-128 bytes, which GetBER_OID_Element_Bytes
                // produces; smaller arcs fit in one byte.
                if (numb > 127)
                    ardata.AddRange(SNMPv3helper.GetBER_OID_Element_Bytes(numb));
                else
                    ardata.Add(Convert.ToByte(numb));
            }

            data.AddRange(SNMPv3helper.GetBERsizeBytes(ardata.Count));
            data.AddRange(ardata);
            return data.ToArray();
        }
    }

    /// <summary>
    /// Only parses an IpAddress element, into its raw bytes and dotted-decimal text.
    /// </summary>
    public class SNMPv3ipAddress
    {
        public byte[] Value = new byte[0];
        private string _Value = "";

        public string AsString()
        {
            return _Value;
        }

        public SNMPv3ipAddress(byte[] inBytes, out int processed_bytes)
        {
            byte[] inb = inBytes;
            if (inb[0] != (byte)SNMPv3dataType.IpAddress)
                throw new Exception("Unable to create SNMPv3 ip address. Error at type marker");
            if (inb.Length < 2)
                throw new Exception("Unable to create SNMPv3 ip address. Wrong data length");
            int szValue = SNMPv3helper.GetBERsize(inb, 1);
            int szLength = 1 + SNMPv3helper.GetBERsizeLength(inb, 1);
            processed_bytes = szLength + szValue;
            Value = inb.Skip(szLength).Take(szValue).ToArray();
            _Value = "";
            // Each content byte becomes one decimal group; groups are joined by dots, with none
            // before the first.
            for (int i = szLength; i < szValue + szLength; i++)
            {
                _Value = _Value + (_Value == "" ? "" : ".") + Convert.ToString(inb[i]);
            }
        }    
    }

    /// <summary>
    /// Holds one variable binding as text: OID, value type and value. The constructor leaves
    /// InnerBytes empty.
    /// </summary>
    public class SNMPv3varBind
    {
        public string OID = "";
        public SNMPv3dataType VarType;
        public string Value = "";

        public byte[] InnerBytes = new byte[0];

        public SNMPv3varBind(string inOID, SNMPv3dataType inVarType, string inValue)
        {
            OID = inOID;
            VarType = inVarType;
            Value = inValue;
        }
    }

    /// <summary>
    /// Connection and security settings for one agent. Only host is set by the constructor; port
    /// defaults to 161 and community to "public", and the rest start empty or at noAuthNoPriv.
    /// </summary>
    public class SNMPv3agent
    {
        public string host = "";
        public int port = 161;
        public int version = 0;
        public string community = "public";
        public string userName = "";
        public SNMPv3secLevel secLevel = SNMPv3secLevel.noAuthNoPriv;
        public string pwdAuth = "";
        public string pwdPriv = "";
        public string context = "";

        public SNMPv3agent(string inHost) { host = inHost; }
    }

    /// <summary>
    /// Top-level v3 message. The transport error fields and peerAddress are not touched by parsing
    /// or GetBytes.
    /// </summary>
    public class SNMPv3Message
    {
        public SNMPv3HeaderData msgGlobalData;
        public SNMPv3SecurityParametersSeq msgSecurityParametersSeq;
        public SNMPv3scopedPduData msgData;
        public string peerAddress = "";
        public SnmpSendResultType transportErrorType = SnmpSendResultType.NoError;
        public string transportError = "";
        public string transportErrorPrm = "";
        public int msgVersion = 0x03; // версия SNMP - v3

        /// <summary>
        /// Both building constructors give a header with max size 65535 and noAuthNoPriv, empty
        /// security parameters and a plaintext ScopedPDU. Only the message ID differs: 0 here,
        /// inReqID in the next constructor.
        /// </summary>
        public SNMPv3Message()
        {
            msgGlobalData = new SNMPv3HeaderData(0, 65535, SNMPv3secLevel.noAuthNoPriv);
            msgSecurityParametersSeq = new SNMPv3SecurityParametersSeq("", new byte[0], new byte[0], new byte[0]);
            msgData = new SNMPv3scopedPduData();
        }

        public SNMPv3Message(int inReqID)
        {
            msgGlobalData = new SNMPv3HeaderData(inReqID, 65535, SNMPv3secLevel.noAuthNoPriv);
            msgSecurityParametersSeq = new SNMPv3SecurityParametersSeq("", new byte[0], new byte[0], new byte[0]);
            msgData = new SNMPv3scopedPduData();
        }

        /// <summary>
        /// Peels the outer sequence, then parses version, header and security parameters in that
        /// order, each time skipping the bytes the previous parser reports. Whatever remains is the
        /// scoped PDU data.
        /// </summary>
        public SNMPv3Message(byte[] inBytes)
        {
            int processed_bytes = 0;
            SNMPv3seq seq = new SNMPv3seq(inBytes, out processed_bytes);
            byte[] innerbytes = seq.Value;
            processed_bytes = 0;
            SNMPv3int lVersion = new SNMPv3int(innerbytes, out processed_bytes);
            msgVersion = lVersion.AsInteger();
            innerbytes = innerbytes.Skip(processed_bytes).ToArray();
            processed_bytes = 0;

            // HeaderData reports the full size of its own sequence, so the following Skip lands on
            // the security parameters.
            msgGlobalData = new SNMPv3HeaderData(innerbytes, out processed_bytes);
            innerbytes = innerbytes.Skip(processed_bytes).ToArray();
            processed_bytes = 0;

            // header
            msgSecurityParametersSeq = new SNMPv3SecurityParametersSeq(innerbytes, out processed_bytes);

            // body
            innerbytes = innerbytes.Skip(processed_bytes).ToArray();

            // Which form of scoped PDU is built depends on the tag of the remaining bytes.
            msgData = new SNMPv3scopedPduData(msgGlobalData, msgSecurityParametersSeq, innerbytes);
        }

        /// <summary>
        /// Writes the four parts in parse order and wraps them in one Sequence. Security parameters
        /// get their OctetString wrapper here, because SNMPv3SecurityParametersSeq.GetBytes yields
        /// only the inner sequence.
        /// </summary>
        public byte[] GetBytes()
        {
            List<byte> res = new List<byte>();

            res.AddRange(new SNMPv3int(msgVersion, SNMPv3dataType.Integer).GetBytes());
            res.AddRange(msgGlobalData.GetBytes());
            res.AddRange(new SNMPv3octetString(msgSecurityParametersSeq.GetBytes().ToList()).GetBytes());
            // The encrypted form is written only when msgFlags equals authPriv; every other level
            // writes the plaintext ScopedPDU.
            res.AddRange(msgData.GetBytes(msgGlobalData.msgFlags == SNMPv3secLevel.authPriv));

            return new SNMPv3seq(res).GetBytes();
        }
    }

    public class SNMPv3HeaderData
    {
        public int msgID;               // идентификатор запроса
        public int msgMaxSize;          // макс.размер - всегда 65535
        public SNMPv3secLevel msgFlags;      // уровни безопасности, на всех пакетах кроме Discovery должно быть authNoPriv, authPriv, noAuthNoPriv
        public int msgSecurityModel;         //  в RFC - 3, дополнительные значения зарезервированы - не используем
        public bool ReportRequest = true;

        public SNMPv3HeaderData(int inID, int inMaxSize, SNMPv3secLevel inSecLevel)
        {
            msgID = inID;
            msgMaxSize = inMaxSize;
            msgFlags = inSecLevel;
            msgSecurityModel = 3;
        }

        /// <summary>
        /// processed_bytes comes from the outer sequence at once, so it counts the whole header
        /// even though the fields are read from its Value.
        /// </summary>
        public SNMPv3HeaderData(byte[] inBytes, out int processed_bytes)
        {
            processed_bytes = 0;
            int szOutput = 0;

            SNMPv3seq s = new SNMPv3seq(inBytes, out szOutput);
            processed_bytes = szOutput;
            byte[] inb = s.Value;
            szOutput = 0;

            SNMPv3int msgID = new SNMPv3int(inb, out szOutput);
            this.msgID = msgID.AsInteger();
            inb = inb.Skip(szOutput).ToArray();
            szOutput = 0;

            SNMPv3int msgMaxSize = new SNMPv3int(inb, out szOutput);
            this.msgMaxSize = msgMaxSize.AsInteger();
            inb = inb.Skip(szOutput).ToArray();
            szOutput = 0;

            SNMPv3octetString msgFlags = new SNMPv3octetString(inb, out szOutput);
            // Only the first flags byte is read; an empty flags string throws
            // IndexOutOfRangeException here.
            byte bytes = msgFlags.Value[0];

            // msgFlags is built as noAuthNoPriv plus 1 for bit 0 and plus 2 for bit 1. GetBytes
            // writes the enum's number back as those bits, so a round trip keeps the byte only
            // while noAuthNoPriv has the value 0.
            this.msgFlags = SNMPv3secLevel.noAuthNoPriv;
            // (b ^ mask) < b is true exactly when the mask bit is set in b, since clearing a set
            // bit lowers the value and setting a clear bit raises it. Example: 0x07 adds 1 and 2
            // and sets ReportRequest, while 0x04 only sets ReportRequest.
            if ((bytes ^ 0x01) < bytes)
                this.msgFlags += 1;
            if ((bytes ^ 0x02) < bytes)
                this.msgFlags += 2;
            this.ReportRequest = (bytes ^ 0x04) < bytes;
            inb = inb.Skip(szOutput).ToArray();
            szOutput = 0;

            SNMPv3int msgSecurityModel = new SNMPv3int(inb, out szOutput);
            this.msgSecurityModel = msgSecurityModel.AsInteger();
        }

        /// <summary>
        /// ReportRequest starts true and the building constructor leaves it so, so bit 0x04 is
        /// written unless a caller clears it.
        /// </summary>
        public byte[] GetBytes()
        {
            List<byte> inner = new List<byte>();

            inner.AddRange(new SNMPv3int(msgID, SNMPv3dataType.Integer).GetBytes());
            inner.AddRange(new SNMPv3int(msgMaxSize, SNMPv3dataType.Integer).GetBytes());
            inner.AddRange(new SNMPv3octetString(new List<byte> { (byte)((byte)msgFlags + (ReportRequest ? 0x04 : 0)) }).GetBytes());
            inner.AddRange(new SNMPv3int(msgSecurityModel, SNMPv3dataType.Integer).GetBytes());

            return new SNMPv3seq(inner).GetBytes();
        }
    }

    /// <summary>
    /// User-based security parameters, on the wire an OctetString holding a sequence. The parser
    /// unwraps both layers, but GetBytes produces only the inner sequence.
    /// </summary>
    public class SNMPv3SecurityParametersSeq // ~USM
    {
        public byte[] msgAuthoritativeEngineID;
        public int msgAuthoritativeEngineBoots;
        public int msgAuthoritativeEngineTime;
        public string msgUserName;
        public byte[] MD5digest;
        public byte[] salt;

        /// <summary>
        /// Boots and time start at 0; the engine ID, digest and salt arrays are stored as passed,
        /// not copied.
        /// </summary>
        public SNMPv3SecurityParametersSeq(string inUser, byte[] inEngineID, byte[] inMD5digest, byte[] inSalt)
        {
            msgAuthoritativeEngineID = inEngineID;
            msgAuthoritativeEngineBoots = 0;
            msgAuthoritativeEngineTime = 0;
            msgUserName = inUser;
            MD5digest = inMD5digest;
            salt = inSalt;
        }

        /// <summary>
        /// processed_bytes is the size of the outer OctetString. The six fields are then read
        /// positionally from the inner sequence: engine ID, boots, time, user name, digest, salt.
        /// </summary>
        public SNMPv3SecurityParametersSeq(byte[] inBytes, out int processed_bytes)
        {
            processed_bytes = 0;
            int processed_bytes_sub = 0;

            SNMPv3octetString seq = new SNMPv3octetString(inBytes, out processed_bytes_sub);
            processed_bytes = processed_bytes_sub;

            processed_bytes_sub = 0;
            SNMPv3seq s = new SNMPv3seq(seq.Value, out processed_bytes_sub);
            byte[] inb = s.Value;

            processed_bytes_sub = 0;
            SNMPv3octetString amei = new SNMPv3octetString(inb, out processed_bytes_sub);
            msgAuthoritativeEngineID = amei.Value;
            inb = inb.Skip(processed_bytes_sub).ToArray();
            processed_bytes_sub = 0;

            SNMPv3int v1 = new SNMPv3int(inb, out processed_bytes_sub);
            msgAuthoritativeEngineBoots = v1.AsInteger();
            inb = inb.Skip(processed_bytes_sub).ToArray();
            processed_bytes_sub = 0;

            SNMPv3int v2 = new SNMPv3int(inb, out processed_bytes_sub);
            msgAuthoritativeEngineTime = v2.AsInteger();
            inb = inb.Skip(processed_bytes_sub).ToArray();
            processed_bytes_sub = 0;

            SNMPv3octetString sun = new SNMPv3octetString(inb, out processed_bytes_sub);
            byte[] un = sun.Value;
            msgUserName = Encoding.UTF8.GetString(un, 0, un.Length);
            inb = inb.Skip(processed_bytes_sub).ToArray();
            processed_bytes_sub = 0;

            SNMPv3octetString sdig = new SNMPv3octetString(inb, out processed_bytes_sub);
            MD5digest = sdig.Value;
            inb = inb.Skip(processed_bytes_sub).ToArray();
            processed_bytes_sub = 0;

            SNMPv3octetString ssalt = new SNMPv3octetString(inb, out processed_bytes_sub);
            salt = ssalt.Value;
            inb = inb.Skip(processed_bytes_sub).ToArray();
        }

        /// <summary>
        /// Field order must match the parser, which reads by position.
        /// </summary>
        public byte[] GetBytes()
        {
            List<byte> inner = new List<byte>();

            inner.AddRange(new SNMPv3octetString(msgAuthoritativeEngineID.ToList()).GetBytes());
            inner.AddRange(new SNMPv3int(msgAuthoritativeEngineBoots, SNMPv3dataType.Integer).GetBytes());
            inner.AddRange(new SNMPv3int(msgAuthoritativeEngineTime, SNMPv3dataType.Integer).GetBytes());
            inner.AddRange(new SNMPv3octetString(Encoding.UTF8.GetBytes(msgUserName).ToList()).GetBytes());
            inner.AddRange(new SNMPv3octetString(MD5digest.ToList()).GetBytes());
            inner.AddRange(new SNMPv3octetString(salt.ToList()).GetBytes());

            return new SNMPv3seq(inner).GetBytes();
        }
    }

    /// <summary>
    /// Carries the scoped PDU either as raw encrypted OctetString bytes or as a plaintext
    /// ScopedPDU; nothing here encrypts or decrypts.
    /// </summary>
    public class SNMPv3scopedPduData
    {
        public SNMPv3octetString encryptedPDU;
        public ScopedPDU plaintext;

        public SNMPv3scopedPduData() 
        { 
            // плейн-текст по умолчанию
            plaintext = new ScopedPDU();
            encryptedPDU = new SNMPv3octetString(new byte[0].ToList());
        }

        /// <summary>
        /// Only the field matching the tag is set and the other stays null, so GetBytes must later
        /// be called with the matching flag.
        /// </summary>
        public SNMPv3scopedPduData(SNMPv3HeaderData header, SNMPv3SecurityParametersSeq secPrm, byte[] inBytes)
        {
            byte[] inb = inBytes;

            switch (inb[0])
            {
                case (byte)SNMPv3dataType.OctetString:
                    {
                        int bytesProcessed = 0;
                        encryptedPDU = new SNMPv3octetString(inBytes, out bytesProcessed);
                        break;
                    }
                case (byte)SNMPv3dataType.Sequence:
                    {
                        plaintext = new ScopedPDU(inb);
                        break;
                    }
                default:
                    throw new Exception("Unable to create SNMPv3 SNMPv3scopedPduData. Error at type marker");
            }
        }

        /// <summary>
        /// The plaintext path wraps ScopedPDU.GetBytes in a Sequence, because that method returns
        /// only the inner fields; the encrypted path writes the stored OctetString as it is.
        /// </summary>
        public byte[] GetBytes(bool encrypted)
        {
            if (encrypted)
            {
                return encryptedPDU.GetBytes();
            }
            else
            {
                List<byte> inner = new List<byte>();
                inner.AddRange(plaintext.GetBytes());
                return new SNMPv3seq(inner).GetBytes();
            }
        }
    }

    /// <summary>
    /// Plaintext scoped PDU: a context engine ID and a context name ahead of a PDU whose type and
    /// varbinds come from SNMP_PDU.
    /// </summary>
    public class ScopedPDU : SNMP_PDU // SNMPv3 - SNMPv3scopedPduData - plaintext
    {
        public byte[] contextEngineID = new byte[0];
        public string contextName = "";

        public ScopedPDU() : base() { }

        /// <summary>
        /// After the outer sequence and the two context strings, the remaining bytes start at the
        /// PDU's own tag; they are kept in data and handed to ParseVBL.
        /// </summary>
        public ScopedPDU(byte[] inBytes)
        {
            int bytesProcessed = 0;

            SNMPv3seq seq = new SNMPv3seq(inBytes, out bytesProcessed);
            byte[] innerBytes = seq.Value;

            bytesProcessed = 0;
            SNMPv3octetString oCID = new SNMPv3octetString(innerBytes, out bytesProcessed);
            contextEngineID = oCID.Value;
            innerBytes = innerBytes.Skip(bytesProcessed).ToArray();
            bytesProcessed = 0;

            SNMPv3octetString seqName = new SNMPv3octetString(innerBytes, out bytesProcessed);
            var un = seqName.Value;
            contextName = Encoding.UTF8.GetString(un, 0, un.Length);
            innerBytes = innerBytes.Skip(bytesProcessed).ToArray();
            bytesProcessed = 0;
            
            // метод определяет элемент PDU
            data = innerBytes; // байты - для парсинга

            // Заполняем VarBindList
            ParseVBL(data);
        }

        /// <summary>
        /// Returns sequence content without the Sequence header, which SNMPv3scopedPduData.GetBytes
        /// adds. The PDU header is Type as one tag byte followed by a length from GetBERsizeBytes.
        /// </summary>
        public byte[] GetBytes()
        {
            List<byte> inner = new List<byte>();

            inner.AddRange(new SNMPv3octetString(contextEngineID.ToList()).GetBytes());
            inner.AddRange(new SNMPv3octetString(Encoding.UTF8.GetBytes(contextName).ToList()).GetBytes());

            inner.Add((byte)Type);
            // GetPDUbytes runs twice, once for the length and once for the content, so both calls
            // must produce the same bytes.
            inner.AddRange(SNMPv3helper.GetBERsizeBytes(GetPDUbytes().Length));
            inner.AddRange(GetPDUbytes());
            return inner.ToArray();
        }

        /// <summary>
        /// Request ID, two zero integers in the error positions, then the varbind list from the
        /// base class; the caller writes the PDU tag.
        /// </summary>
        private byte[] GetPDUbytes()
        {
            List<byte> data = new List<byte>();

            // add request ID
            data.AddRange(new SNMPv3int(ReqID, SNMPv3dataType.Integer).GetBytes());

            // эти значения должны быть по умолчанию нули
            data.AddRange(new SNMPv3int(0, SNMPv3dataType.Integer).GetBytes()); // errors
            data.AddRange(new SNMPv3int(0, SNMPv3dataType.Integer).GetBytes()); // errors

            // add varbinds
            data.AddRange(GetVBListBytes());

            return data.ToArray();
        }
    }

    /// <summary>
    /// Community-based message: version, community string and PDU in one sequence, with msgVersion
    /// defaulting to 1.
    /// </summary>
    public class SNMPv2Message
    {
        public string peerAddress = "";
        public SnmpSendResultType transportErrorType = SnmpSendResultType.NoError;
        public string transportError = "";
        public string transportErrorPrm = "";
        public int msgVersion = 1;
        public string msgCommunity = "public";
        public SNMPv2PDU msgPDU = new SNMPv2PDU();

        public SNMPv2Message() { }

        /// <summary>
        /// Uses the same left-to-right walk as the v3 parser. The remaining bytes, starting at the
        /// PDU tag, go to SNMPv2PDU.
        /// </summary>
        public SNMPv2Message(byte[] inBytes)
        {
            int processed_bytes = 0;
            SNMPv3seq inpSequence = new SNMPv3seq(inBytes, out processed_bytes);
            byte[] innerbytes = inpSequence.Value;

            processed_bytes = 0;
            SNMPv3int lVersion = new SNMPv3int(innerbytes, out processed_bytes);
            msgVersion = lVersion.AsInteger();
            innerbytes = innerbytes.Skip(processed_bytes).ToArray();

            processed_bytes = 0;
            SNMPv3octetString lCommunity = new SNMPv3octetString(innerbytes, out processed_bytes);
            msgCommunity = Encoding.UTF8.GetString(lCommunity.Value, 0, lCommunity.Value.Length);
            innerbytes = innerbytes.Skip(processed_bytes).ToArray();

            // body
            msgPDU = new SNMPv2PDU(innerbytes);
        }

        /// <summary>
        /// The request ID is supplied at serialization and passed to the PDU, not stored on the
        /// message.
        /// </summary>
        public byte[] GetBytes(int inReqID)
        {
            List<byte> outputSequence = new List<byte>();

            outputSequence.AddRange(new SNMPv3int(msgVersion, SNMPv3dataType.Integer).GetBytes());
            outputSequence.AddRange(new SNMPv3octetString(Encoding.UTF8.GetBytes(msgCommunity).ToList()).GetBytes());
            outputSequence.AddRange(msgPDU.GetBytes(inReqID));

            return new SNMPv3seq(outputSequence).GetBytes();
        }
    }

    public class SNMPv2PDU : SNMP_PDU
    {
        public SNMPv2PDU() : base() { }

        /// <summary>
        /// As in ScopedPDU, ParseVBL receives bytes that begin at the PDU tag.
        /// </summary>
        public SNMPv2PDU(byte[] inBytes)
        {
            ParseVBL(inBytes);
        }

        public byte[] GetBytes(int inReqID) 
        {
            List<byte> data = new List<byte>();

            data.AddRange(new SNMPv3int(inReqID, SNMPv3dataType.Integer).GetBytes());
            // эти значения должны быть по умолчанию нули
            data.AddRange(new SNMPv3int(0, SNMPv3dataType.Integer).GetBytes()); // errors
            data.AddRange(new SNMPv3int(0, SNMPv3dataType.Integer).GetBytes()); // errors

            data.AddRange(GetVBListBytes());

            byte[] retVal = new SNMPv3seq(data).GetBytes();
            // SNMPv3seq wrote the Sequence tag and length. Replacing byte 0 with Type turns it
            // into the PDU tag while the length bytes stay valid.
            retVal[0] = (byte)Type;

            return retVal;
        }
    }
}
