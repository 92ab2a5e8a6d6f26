/*
 * Static string helpers that parse delimited hex text into bytes, shorten text with an ellipsis,
 * and replace null strings; they share no state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Solnedor.Prt.Common
{
    public class DFHelperPRT
    {
        public static byte[] HexStringToByteArray(string inString, bool throwException)
        {
            List<byte> outStr = new List<byte>();
            try
            {
                string strByte = "";
                // Colons and dashes are removed first, so "0A:FF" becomes "0AFF", which the loop
                // below reads as pairs giving {0x0A, 0xFF}.
                while (inString.Contains(':'))
                {
                    inString = inString.Remove(inString.IndexOf(':'), 1);
                }
                while (inString.Contains('-'))
                {
                    inString = inString.Remove(inString.IndexOf('-'), 1);
                }
                // An odd length makes Substring throw on the last character, and null input fails
                // at Contains; both reach the catch.
                for (int n = 0; n < inString.Length; n = n + 2)
                {
                    strByte = inString.Substring(n, 2);
                    outStr.Add(byte.Parse(strByte, NumberStyles.HexNumber));
                }
                return outStr.ToArray();
            }
            catch (Exception)
            {
                // An empty array returned here cannot be told apart from the result of parsing
                // empty input.
                if (throwException)
                    throw;
                else
                    return new byte[0];
            }
        }

        public static string GetStringLtdLen(string inString, int inCount)
        {
            string sRet = "";
            try
            {
                // The ellipsis goes after the cut, so "abcdef" with inCount 3 gives "abc..."; null
                // input or a negative inCount returns "".
                if (inString.Length > inCount)
                {
                    sRet = inString.Substring(0, inCount) + "...";
                }
                else
                {
                    sRet = inString;
                }
                return sRet;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static string IsNull(string inString, string inStringForNullValue)
        {
            if (inString == null)
                if (inStringForNullValue != null)
                    return inStringForNullValue;
                else
                    return "";
            else
                return inString;
        }
    }
}
