/*
 * Turns a string into hex text of its UTF-16 little-endian bytes, two uppercase digits per byte,
 * so "A" becomes "4100", and Unicode_To_Str parses that text back. A trailing odd hex digit is
 * dropped, and a pair that is not hex makes Byte.Parse throw FormatException.
 */
using System;
using System.Text;

namespace ThirdPartyTools
{
    public static class StringTool
    {
        public static string Str_To_Unicode(string inStr)
        {
            byte[] binarybuf = System.Text.Encoding.Unicode.GetBytes(inStr);

            string outStr = string.Empty;
            for (int idx = 0; idx < binarybuf.Length; idx++)
            {
                outStr += binarybuf[idx].ToString("X2");
            }
            return outStr;
        }

        public static string Unicode_To_Str(string inStr)
        {
            string outStr = string.Empty;
            int index = 0;
            byte[] binarybuf = new byte[(int)inStr.Length / 2];
            for (int idx = 0; idx < (inStr.Length / 2); idx++)
            {
                binarybuf[idx] = System.Byte.Parse(inStr.Substring(index, 2), System.Globalization.NumberStyles.HexNumber);
                index += 2;
            }
            outStr = System.Text.Encoding.Unicode.GetString(binarybuf);
            return outStr;
        }
    }
}
