/*
 * Collects general helpers in one instance class: Stopwatch-timed busy waits, single-bit reads and
 * writes, conversions between integers and hex strings or byte lists, CRC16 over part of a byte
 * array through CRC_CCITT, path conversion, a timestamped debug log, and merging of numbered split
 * files. The methods keep no state between calls. The instance itself serves only as the lock for
 * log appends, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace ThirdPartyTools
{
    /// <summary>
    /// 常用工具 (延遲, 位元, 十六進位轉換, CRC, 路徑, 檔案合併)
    /// </summary>
    public class DynamicTool
    {
        /// <summary>
        /// Passed as the rule argument to every CRC_CCITT update made here.
        /// </summary>
        private const uint CRC16_RULE = 0x8408;

        public void Delay_ms(long ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Sleeps 1 ms while more than 10 ms remain, then switches to Sleep(0) yields so the
            // wait ends close to the target. A value of zero or less returns at once.
            while (sw.ElapsedMilliseconds < ms)
                Thread.Sleep(ms - sw.ElapsedMilliseconds > 10 ? 1 : 0);
        }

        public void Delay_us(long us)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Converts microseconds to Stopwatch ticks: at a Frequency of 10,000,000, 50 us is 500
            // ticks. The loop spins without sleeping, so one core stays busy for the whole wait.
            long ticks = us * Stopwatch.Frequency / 1000000;
            while (sw.ElapsedTicks < ticks)
                Thread.SpinWait(10);
        }

        /// <summary>
        /// 清除命令緩衝: 索引歸零, 內容清空
        /// </summary>
        public void ClearBuff(ref int idx, ref string[,] buff)
        {
            idx = 0;
            // Array.Clear over buff.Length covers every cell of the 2-D array and sets it to null.
            Array.Clear(buff, 0, buff.Length);
        }

        /// <summary>
        /// 清除命令緩衝: 索引歸零, 內容填入 DefaultValue (空字串或 null 時清為 null)
        /// </summary>
        public void ClearBuff(ref int idx, ref string[,] buff, string DefaultValue)
        {
            ClearBuff(ref idx, ref buff);
            // A null or empty default leaves the cells as the null values set by the clear above.
            if (string.IsNullOrEmpty(DefaultValue))
                return;
            for (int i = 0; i < buff.GetLength(0); i++)
                for (int j = 0; j < buff.GetLength(1); j++)
                    buff[i, j] = DefaultValue;
        }

        public int GetIntegerSomeBit(int value, int bit)
        {
            // C# masks an int shift count to its low 5 bits, so bit 32 reads bit 0.
            return (value >> bit) & 0x1;
        }

        public int GetIntegerSomeBit(uint value, int bit)
        {
            return (int)((value >> bit) & 0x1);
        }

        public int SetIntegerSomeBit(int value, int bit, bool flag)
        {
            // ORs in the mask to set, or ANDs with its complement to clear: value 5, bit 1, true
            // gives 7; value 5, bit 0, false gives 4.
            return flag ? (value | (1 << bit)) : (value & ~(1 << bit));
        }

        public uint SetIntegerSomeBit(uint value, int bit, bool flag)
        {
            return flag ? (value | (1u << bit)) : (value & ~(1u << bit));
        }

        /// <summary>
        /// 十六進位字串 (可帶 0x) 轉整數; int_type / DEC 為十進位. 失敗時回傳 0, strMsg 為錯誤訊息
        /// </summary>
        public int HexStringToInt(string strHex, HEX_TYPE type, out string strMsg)
        {
            strMsg = string.Empty;
            // A null input becomes an empty string and all spaces are removed. Any parse exception
            // below is caught, including the one an empty string causes.
            string str = (strHex ?? string.Empty).Trim().Replace(" ", "");
            try
            {
                if (type == HEX_TYPE.int_type || type == HEX_TYPE.DEC)
                    return Convert.ToInt32(str);
                if (str.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    str = str.Substring(2);
                // Base-16 parsing reads two's complement, so "FFFFFFFF" gives -1.
                return Convert.ToInt32(str, 16);
            }
            catch (Exception ex)
            {
                // A result of 0 looks the same as parsing "0", so callers must test whether strMsg
                // is non-empty.
                strMsg = string.Format("{0} : {1}", strHex, ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// 整數轉十六進位字串, 長度為 iByteLen 個 byte (例: 33, 1 => "0x21"); without_0x 不加前綴
        /// </summary>
        public string IntToHexStr(int value, int iByteLen, HEX_TYPE type = HEX_TYPE.Hex_0x)
        {
            // The cast to uint prints negative values in two's complement. The digit count is a
            // minimum, not a cap: (0x1234, 1) gives "0x1234", and (-1, 2) gives "0xFFFFFFFF".
            string str = ((uint)value).ToString("X" + (iByteLen * 2));
            return (type == HEX_TYPE.without_0x) ? str : "0x" + str;
        }

        /// <summary>
        /// 整數拆成 iByteLen 個 byte (低位在前)
        /// </summary>
        public int[] DecToHex(int value, int iByteLen, HEX_TYPE type = HEX_TYPE.LITTLE_ENDIAN)
        {
            int[] result = new int[iByteLen];
            for (int i = 0; i < iByteLen; i++)
                result[i] = (value >> (8 * i)) & 0xFF;
            if (type == HEX_TYPE.BIG_ENDIAN)
                Array.Reverse(result);
            return result;
        }

        public uint ReturnCRC16_byRange(byte[] data, uint offset, uint size)
        {
            // A new CRC_CCITT is made for each call, so no digest carries over between calls.
            CRC_CCITT crc = new CRC_CCITT();
            crc.Update_Range(data, offset, size, CRC16_RULE);
            return crc.GetDigest();
        }

        public uint ReturnCRC16_byAddress(byte[] data, uint StartAddr, uint EndAddr)
        {
            CRC_CCITT crc = new CRC_CCITT();
            crc.Update_Addr(data, StartAddr, EndAddr, CRC16_RULE);
            return crc.GetDigest();
        }

        /// <summary>
        /// 絕對路徑轉成相對於 basePath 的路徑
        /// </summary>
        public string GetRelativePath(string basePath, string absPath)
        {
            // The trailing separator makes Uri treat the base as a directory. Without it, base
            // C:\a\b and path C:\a\b\c.txt would give "b\c.txt" instead of "c.txt".
            // UnescapeDataString then restores characters such as spaces that the Uri escaped.
            string strBase = Path.GetFullPath(basePath).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            Uri uriBase = new Uri(strBase);
            Uri uriPath = new Uri(Path.GetFullPath(absPath));
            return Uri.UnescapeDataString(uriBase.MakeRelativeUri(uriPath).ToString()).Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// 相對路徑接在 basePath 之後, 回傳絕對路徑
        /// </summary>
        public string CombineAbsolutePath(string basePath, string relativePath)
        {
            // A rooted path is returned unchanged. Otherwise GetFullPath normalizes the combined
            // path, which resolves ".." segments.
            if (Path.IsPathRooted(relativePath))
                return relativePath;
            return Path.GetFullPath(Path.Combine(basePath.TrimEnd('\\', '/'), relativePath));
        }

        /// <summary>
        /// 呼叫者的呼叫者 (類別.方法)
        /// </summary>
        public string GetParentInfo()
        {
            // Frame 0 is this method and frame 1 its caller, so frame 2 is the caller's caller. A
            // shallower stack yields an empty string.
            var method = new StackTrace().GetFrame(2)?.GetMethod();
            return (method == null) ? string.Empty : string.Format("{0}.{1}", method.DeclaringType?.Name, method.Name);
        }

        public void Save_DBG_Log(string strMsg)
        {
            // The log is written to the current working directory. The lock serializes appends
            // only among threads that share this instance.
            string path = Path.Combine(Directory.GetCurrentDirectory(), "DBG_Log.txt");
            lock (this)
                File.AppendAllText(path, string.Format("[{0:yyyy-MM-dd HH:mm:ss.fff}] {1}\r\n", DateTime.Now, strMsg));
        }

        /// <summary>
        /// 依分割檔序號 (名稱中 pattern 的部分, 例 ".Part2_5.vin") 合併, 去掉 pattern 為合併後檔名; 合併後刪除分割檔
        /// </summary>
        public string MergeFiles(List<string> lsFiles, string pattern)
        {
            Regex reg = new Regex(pattern);
            // The pattern's first capture group is taken from each file name, and its first run of
            // digits sorts the list numerically. With pattern \.Part(\d+)_\d+, a.Part2_5.vin
            // therefore comes before a.Part10_5.vin. If a name does not match, int.Parse throws
            // before anything is written.
            var ordered = lsFiles.OrderBy(x => int.Parse(Regex.Match(reg.Match(Path.GetFileName(x)).Groups[1].Value, @"\d+").Value)).ToList();
            // The merged file goes in the first part's folder, named after it with every pattern
            // match removed; in the example above that is a.vin.
            string mergeFile = Path.Combine(Path.GetDirectoryName(ordered[0]), reg.Replace(Path.GetFileName(ordered[0]), ""));
            using (FileStream output = new FileStream(mergeFile, FileMode.Create))
            {
                foreach (string part in ordered)
                {
                    byte[] data = File.ReadAllBytes(part);
                    output.Write(data, 0, data.Length);
                }
            }
            // Parts are deleted only after the output stream is closed. Any exception while
            // reading or writing leaves every part in place.
            foreach (string part in ordered)
                File.Delete(part);
            return mergeFile;
        }
    }
}
