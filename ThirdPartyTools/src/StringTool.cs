/*
 * Static helpers that convert between strings, bytes, numbers and versions. Most are extension
 * methods, and none keeps state between calls. Str_To_Unicode and Unicode_To_Str are inverse hex
 * encodings of UTF-16 text. HexStringToVer undoes VersionToHexString and relies on IsHex to decide
 * which parts to read as hexadecimal. The file also declares a delegate, two enums and a point
 * struct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// String 轉換工具
/// </summary>
namespace ThirdPartyTools
{
    #region Object_String段
    public static class StringTool
    {
        #region 編碼轉換

        #region Unicode
        public static string Str_To_Unicode(string inStr)
        {
            // Encoding.Unicode is UTF-16 little-endian, so each char gives two bytes, low byte
            // first, each written as two uppercase hex digits; "A" becomes "4100".
            Byte[] bytes = Encoding.Unicode.GetBytes(inStr);
            string _UnicodeStr = string.Empty;
            for (int i = 0; i < bytes.Length; i++)
            {
                _UnicodeStr += bytes[i].ToString("X2");
            }
            return _UnicodeStr;
        }
        public static string Unicode_To_Str(string inStr)
        {
            string _Str = string.Empty;
            int i = 0;
            // Only whole pairs of hex digits are read, so an odd trailing digit is dropped; a pair
            // that is not hex makes byte.Parse throw.
            byte[] bytes = new byte[inStr.Length / 2];
            while (i < inStr.Length / 2)
            {
                bytes[i] = byte.Parse(inStr.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                i++;
            }
            _Str = Encoding.Unicode.GetString(bytes);
            return _Str;
        }
        #endregion
        #endregion

        #region 加強型string

        #region String在字串右邊補齊到ding指定的長度

        public static string AppendRight(this string strKeyWord, int inlen, char ChString)
        {
            // PadRight returns the string unchanged when inlen is not greater than its length.
            return strKeyWord.PadRight(inlen, ChString);
        }
        #endregion

        #region String在字串左邊補齊到ding指定的長度
        public static string AppendLeft(string strKeyWord, int inlen, char ChString)
        {
            return strKeyWord.PadLeft(inlen, ChString);
        }
        #endregion

        #region string to double
        public static double StringToDouble(this string toDouble)
        {
            // A comma is taken as the decimal point too, so "3,25" is read like "3.25".
            toDouble = toDouble.Replace(",", ".");
            int k = 0;
            foreach (char c in toDouble)
            {
                if (c.Equals(char.Parse(".")))
                {
                    k++;
                }
            }
            // More than one separator throws a bare Exception; int.Parse also throws on an empty
            // or non-digit part.
            if (k > 1)
            {
                throw new Exception();
            }
            string[] s = toDouble.Split(char.Parse("."));
            string s0 = s[0];
            string s1 = s.Length > 1 ? s[1] : "0";
            int i0 = int.Parse(s0);
            int i1 = int.Parse(s1);

            // The fraction digits are scaled by their count, so leading zeros are kept: "1.05"
            // gives s1 "05", i1 5, and 5 × 10^-2 = 0.05.
            double fraction = i1 * (Math.Pow(10, (-(s1.Length))));
            // The sign is checked on the text because i0 is 0 for "-0.5", so "-0.5" gives 0 - 0.5;
            // "-2.5" gives -2 - 0.5 = -2.5.
            double i2 = s0.Trim().StartsWith("-") ? i0 - fraction : i0 + fraction;

            return i2;
        }
        #endregion
        #endregion

        /// <summary>
        /// String 轉 HexNumber(Int8)
        /// </summary>
        /// <param name="strHexString"></param>
        /// <returns></returns>
        public static byte? StringToByte(this string strHexString)
        {
            try
            {
                // Every "0X" is removed after upper-casing, so "0xA" becomes "A", padded to "0A"
                // and read as 10.
                if (strHexString.ToUpper().Contains("0X"))
                {
                    strHexString = strHexString.ToUpper().Replace("0X", "");
                }

                if (strHexString.Length < 2)
                    strHexString = strHexString.Insert(0, "0");

                // Only the first two hex digits are used, so "1234" gives 0x12. Any exception,
                // including empty or null input, is caught and returns null.
                byte byt = Convert.ToByte(strHexString.Substring(0, 2), 16);
                return byt;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// ListtoString 陣列轉 Formatted String (_Format:自訂連接符號)
        /// </summary>
        /// <param name="Arr">要轉換的字串List</param>
        /// <param name="_Format">自訂連接符號</param>
        /// <returns></returns>
        public static string ListToFormatString(string[] Arr, string _Format)
        {
            // Doubled braces survive string.Format, so a separator of ", " makes the template
            // "{0}, {1}". Joining ["a","b","c"] gives "a, b, c", and one element comes back as it
            // is. Aggregate without a seed throws on an empty array.
            string _Format2 = string.Format("{{0}}{0}{{1}}", _Format);
            return Arr.Aggregate((x, y) => string.Format(_Format2, x, y));
        }

        /// <summary>
        /// True when the text is one or more decimal digits.
        /// </summary>
        public static bool IsNumber(this string str)
        {
            // char.IsDigit also accepts Unicode decimal digits outside 0-9.
            return !string.IsNullOrEmpty(str) && str.All(char.IsDigit);
        }

        /// <summary>
        /// 檢查字串是否為16進位
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static bool IsHex(string hex)
        {
            if (string.IsNullOrEmpty(hex)) return false;

            hex = hex.Trim().ToUpper();
            if (hex.Contains("0X"))
            {
                hex = hex.Replace("0X", "");
            }
            // Whitespace runs may sit between digits, so "AB CD" matches. A string of only spaces
            // is trimmed to empty and fails, because the group must match at least once.
            const string pattern = @"^([A-Fa-f0-9]|\s+?)+$";
            return Regex.IsMatch(hex, pattern);
        }

        /// <summary>
        /// 判斷字串是否為八進位
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsOctal(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;

            // This method does not trim, so whitespace-only input matches here, and the same holds
            // for IsBinary and IsDecimal.
            const string pattern = @"^([0-7]|\s+?)+$";
            return Regex.IsMatch(str, pattern);
        }

        public static bool IsBinary(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;

            const string pattern = @"^([0-1]|\s+?)+$";
            return Regex.IsMatch(str, pattern);
        }

        public static bool IsDecimal(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;

            const string pattern = @"^([0-9]|\s+?)+$";
            return Regex.IsMatch(str, pattern);
        }

        #region ASCII -> String
        public static string ASCIIToString(byte[] Arr, int byteIndex, int byteCount)
        {
            // GetRange throws when byteIndex plus byteCount runs past the array.
            byte[] targetArr = Arr.ToList().GetRange(byteIndex, byteCount).ToArray();

            return ASCIIToString(targetArr);
        }
        public static string ASCIIToString(byte[] Arr)
        {
            string asciiStr = "";
            foreach (var ascii in Arr)
            {
                // Bytes above 127 and zero bytes are skipped, so embedded NUL padding vanishes
                // from the result.
                if (ascii <= 127)
                {
                    if (ascii != 0) asciiStr += Convert.ToChar(ascii);
                }
            }

            return asciiStr;
        }
        #endregion

        #region Convert version to hex string
        public static string VersionToHexString(this Version version)
        {
            List<string> retVersion = new List<string>();

            // Version reports unset Build and Revision as -1, so those parts are left out;
            // Version(1, 10, 255) gives "0x1.0xA.0xFF".
            if (version.Major != -1)
            {
                retVersion.Add(String.Format("0x{0:X}", version.Major)); // Major string
            }

            if (version.Minor != -1)
            {
                retVersion.Add(String.Format("0x{0:X}", version.Minor)); // Minor string
            }

            if (version.Build != -1)
            {
                retVersion.Add(String.Format("0x{0:X}", version.Build)); // Build string
            }

            if (version.Revision != -1)
            {
                retVersion.Add(String.Format("0x{0:X}", version.Revision)); // Revision string
            }

            return String.Join(".", retVersion);
        }

        public static Version HexStringToVer(this string str)
        {
            str = str.Trim().ToUpper();
            if (str.Contains("0X"))
            {
                str = str.Replace("0X", "");
            }

            var hexArr = str.Split(new char[] { '.' });
            List<string> retStr = new List<string>();

            foreach (var item in hexArr)
            {
                // Each part that IsHex accepts is read as base 16, and that includes all-digit
                // parts. "1.A.FF" gives "1.10.255", but a plain "10" becomes 16.
                retStr.Add((IsHex(item)) ? Convert.ToInt16(item, 16).ToString() : item);
            }


            return new Version(String.Join(".", retStr));
        }
        #endregion
    }

    public delegate bool CALLBACK();
    public enum HEX_TYPE
    {
        /// <summary>
        /// The next members continue from the last explicit value, so Hex is 2, HEX_Hex is 3, and
        /// so on.
        /// </summary>
        LITTLE_ENDIAN = 0,
        BIG_ENDIAN = 1,
        Hex,
        HEX_Hex,
        Hex_0x,
        HEX_8Bit,
        strHEX,
        without_0x,
        I2C_HEX,
        StringTo2Bytes,
        UNSIGN,
        Len_16Bit,
        __16_BIT,
        FW,
        DEC,
        int_type,
    }
    #endregion

    #region Object_Struct
    public struct POINTL
    {
        public int x;
        public int y;
    }

  

    public enum Orientations
    {
        DEGREES_CW_0 = 0,
        /// <summary>
        /// The values do not follow the angle order: 90 degrees is 3 and 270 degrees is 1.
        /// </summary>
        DEGREES_CW_90 = 3,
        DEGREES_CW_180 = 2,
        DEGREES_CW_270 = 1,
    }
    #endregion Object_Struct
}
