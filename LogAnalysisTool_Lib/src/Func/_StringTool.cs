/*
 * Converts a string to and from a hex dump of its UTF-16 little-endian bytes, two uppercase hex
 * digits per byte, e.g. "A" becomes "4100".
 */
using System;
using System.Text;


namespace LogAnalysisTool_Lib.Func
{
    public static class _StringTool
    {
        public static string Str_To_Unicode(string inStr)
        {
            byte[] bArr = Encoding.Unicode.GetBytes(inStr);
            string retStr = string.Empty;

            for (int i = 0; i < bArr.Length; i++)
            {
                retStr += bArr[i].ToString("X2");
            }

            return retStr;
        }

        public static string Unicode_To_Str(string inStr)
        {
            string retStr = string.Empty;

            int j = 0;
            // Integer division drops a trailing odd character, so "41001" decodes only "4100".
            byte[] bArr = new byte[inStr.Length / 2];
            for (int k = 0; k < inStr.Length / 2; k++)
            {
                // Non-hex pairs make byte.Parse throw FormatException.
                bArr[k] = byte.Parse(inStr.Substring(j, 2), System.Globalization.NumberStyles.HexNumber);
                j = j + 2;
            }
            retStr = Encoding.Unicode.GetString(bArr);

            return retStr;
        }

    }
}
