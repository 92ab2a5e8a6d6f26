/*
 * Plain data types passed between the SNMP send methods and their callers, plus static BER helpers
 * for length and OID sub-identifier encoding and a lookup from SNMP report OIDs to names.
 * SendResult carries raw reply bytes out of Send. SnmpSendResult is returned by SnmpSend and the
 * async callbacks, and table walks return lists of SnmpTableRow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Solnedor.Prt.Crypto;

namespace Solnedor.Prt.Snmp
{
    
    /// <summary>
    /// One row of a table walk: the returned OID, its value text and the binding's InnerBytes.
    /// </summary>
    public struct SnmpTableRow
    {
        public string oid;
        public string val;
        public byte[] innerBytes;

        public SnmpTableRow(string inOID, string inVal, byte[] inInnerBytes)
        {
            oid = inOID;
            val = inVal;
            innerBytes = inInnerBytes;
        }

    }
    //For SnmpSend and all Send... based method
    public sealed class SnmpSendResult
    {
        public List<SNMPv3varBind> VarBindList = new List<SNMPv3varBind>();

        /// <summary>
        /// Starts as NoError with empty strings, and the send methods overwrite these fields. A
        /// table walk treats any non-empty transportError as the end.
        /// </summary>
        public SnmpSendResultType transportErrorType = SnmpSendResultType.NoError;
        public string transportError = "";
        public string transportErrorPrm = "";
        public string peerAddress = "";
    }
    //Internal for SnmpSend and all Send... based method
    public sealed class SendResult
    {
        /// <summary>
        /// An error of 0 means buff holds an accepted reply. Send sets -1, with errorMessage, on
        /// any failure.
        /// </summary>
        public int error = 0;
        public string errorMessage = "";
        public byte[] buff = new byte[0];
        public string address = "";
    }



    public struct SNMPv3helper
    {
        /// <summary>
        /// Reads a BER length at offset. A byte below 0x81 is the length itself; otherwise its low
        /// bits count the big-endian length bytes that follow. Example: 82 01 2C gives retByte 2,
        /// ret 0x2C = 44, then adds 0x01 * 256, so the result is 300.
        /// </summary>
        public static int GetBERsize(byte[] inBytes, int offset)
        {
            if (inBytes[offset] >= 0x81)
            {
                int retByte = inBytes[offset] - 0x80;
                int ret = inBytes[retByte + offset];
                int pow = 1;
                for (int ik = retByte - 1; ik > 0; ik--)
                {
                    ret = ret + inBytes[ik + offset] * Convert.ToInt32(Math.Pow(0x100, pow));
                    pow++;
                }
                return ret;
            }

            return (inBytes[offset]);
        }
        /// <summary>
        /// Size of the length field itself: 1 for the short form, otherwise 1 plus the count, for
        /// example 3 for 82 01 2C.
        /// </summary>
        public static int GetBERsizeLength(byte[] inBytes, int offset)
        {
            if (inBytes[offset] >= 0x81)
            {
                int retByte = inBytes[offset] - 0x80;
                return (retByte + 1);
            }

            return (1);
        }
        /// <summary>
        /// Encodes one OID sub-identifier in base 128: high groups first, skipping leading zero
        /// groups, with the top bit set on every byte but the last. Example: 300 gives retByte2 =
        /// 2, so 0x82, and a last byte of 300 - 256 = 44, so 0x2C.
        /// </summary>
        public static byte[] GetBER_OID_Element_Bytes(int inLength)
        {
            if (inLength >= 0x80)
            {
                List<byte> retV = new List<byte>();
                byte retByte4 = (byte)(inLength / 128 / 128 / 128);
                bool isSecondByteNeed = false;
                if (retByte4 != 0x00)
                {
                    retV.Add((byte)(retByte4 + 0x80));
                    isSecondByteNeed = true;
                }
                byte retByte3 = (byte)(inLength / 128 / 128 % 128);
                if ((retByte3 != 0x00) || isSecondByteNeed)
                {
                    retV.Add((byte)(retByte3 + 0x80));
                    isSecondByteNeed = true;
                }
                byte retByte2 = (byte)(inLength / 128 % 128);
                if ((retByte2 != 0x00) || isSecondByteNeed)
                {
                    retV.Add((byte)(retByte2 + 0x80));
                    isSecondByteNeed = true;
                }

                retV.Add((byte)(inLength - retByte4 * 128 * 128 * 128 - retByte3 * 128 * 128 - retByte2 * 128));
                return retV.ToArray<byte>();
            }

            return (new byte[] { Convert.ToByte(inLength) });
        }
        /// <summary>
        /// Encodes a BER length: short form below 128, otherwise 0x80 plus the count of significant
        /// big-endian bytes, followed by those bytes. On a little-endian machine the reversal
        /// yields big-endian order, so 300 gives 82 01 2C.
        /// </summary>
        public static byte[] GetBERsizeBytes(int inLength)
        {
            if (inLength >= 0x80)
            {
                byte[] arr0 = BitConverter.GetBytes(inLength).Reverse<byte>().ToArray<byte>(); //inLength in a 4 bytes array
                int retByte = 4;

                for (int ik = 0; ik < arr0.Length; ik++)
                {
                    if (arr0[ik] == 0) retByte--;
                    else break;
                }

                List<byte> ret = new List<byte>();
                ret.Add((byte)(128 + retByte));
                for (int ik = 4 - retByte; ik < 4; ik++) ret.Add(arr0[ik]);

                return ret.ToArray<byte>();
            }

            return (new byte[] { Convert.ToByte(inLength) });
        }
        /// <summary>
        /// Maps the first OID of a v3 report to the counter it names; any other OID gives "unknown
        /// report".
        /// </summary>
        public static string SNMPv3getReportString(string inOID)
        {
            if (inOID == "1.3.6.1.6.3.15.1.1.1.0") return ("usmStatsUnsupportedSecLevels");
            else if (inOID == "1.3.6.1.6.3.15.1.1.2.0") return ("usmStatsNotInTimeWindows");
            else if (inOID == "1.3.6.1.6.3.15.1.1.3.0") return ("usmStatsUnknownUserNames");
            else if (inOID == "1.3.6.1.6.3.15.1.1.4.0") return ("usmStatsUnknownEngineIDs");
            else if (inOID == "1.3.6.1.6.3.15.1.1.5.0") return ("usmStatsWrongDigests");
            else if (inOID == "1.3.6.1.6.3.15.1.1.6.0") return ("usmStatsDecryptionErrors");
            else if (inOID == "1.3.6.1.6.3.12.1.4.0") return ("oidSnmpUnavailableContexts");
            else if (inOID == "1.3.6.1.6.3.12.1.5.0") return ("oidSnmpUnknownContexts");
            return ("unknown report");
        }
    }


}
