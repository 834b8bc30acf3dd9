/*
 * Reads and writes INI files through the kernel32 profile functions, always against the path held
 * in _FilePath. Single values are read into a fixed buffer of iSize characters. Section-name and
 * section-content reads retry with a doubled buffer until the result fits. The whole-section
 * reader feeds the string-keyed dictionary reader, which feeds the integer-keyed one. The bool and
 * int readers parse IniReadValue's text, and the Unicode variants pass values through StringTool
 * on write and read.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace ThirdPartyTools
{
    /// <summary>
    /// 操作INI文件操作类 (the Windows profile calls of kernel32)
    /// </summary>
    public class INI_Tool
    {
        #region constructor

        /// <summary>
        /// INI檔類別存取子 - Class instance constructor
        /// </summary>
        public INI_Tool(string path)
        {
            // The path is stored unchecked. The profile functions look up a name without a full
            // path in the Windows directory, not the working directory.
            _FilePath = path;
        }

        #endregion constructor

        #region public property

        public string FilePath
        {
            // The getter never returns null.
            get { return String.IsNullOrEmpty(_FilePath) ? string.Empty : _FilePath; }
            set { _FilePath = value; }
        }
        #endregion

        #region public Function

        /// <summary>
        /// 讀取INI檔 - Read INI file content
        /// </summary>
        public string IniReadValue(string Section, string Key, string DefaultValue = "")
        {
            StringBuilder temp = new StringBuilder(iSize);
            // An empty string is passed as the API default, so a missing key and an empty value
            // both yield DefaultValue. Longer values are cut to fit iSize.
            NativeMethods.GetPrivateProfileString(Section, Key, "", temp, iSize, _FilePath);
            return (temp.Length > 0) ? temp.ToString() : DefaultValue;
        }

        /// <summary>
        /// 讀取INI檔(unicode - 中文) - Read INI file unicode value
        /// </summary>
        public string IniReadValue_Unicode(string Section, string Key, string DefaultValue = "")
        {
            StringBuilder temp = new StringBuilder(iSize);
            NativeMethods.GetPrivateProfileString(Section, Key, "", temp, iSize, _FilePath);
            // Decodes the stored text with StringTool.Unicode_To_Str, the counterpart of
            // IniWriteValue_Unicode's encoding.
            return (temp.Length > 0) ? StringTool.Unicode_To_Str(temp.ToString()) : DefaultValue;
        }

        /// <summary>
        /// 得到所有段落名稱 Section
        /// </summary>
        public void ReadAllSections(ref StringCollection SectionList)
        {
            int bufferSize = 1024;
            while (true)
            {
                char[] buffer = new char[bufferSize];
                // Null section and key make the API list all section names, separated by nulls. A
                // result of bufferSize - 2 means the list was cut off, so only a smaller result is
                // accepted; otherwise the buffer doubles (1024, 2048, ...). Names are appended
                // without clearing SectionList, which must not be null.
                int resultedSize = NativeMethods.GetPrivateProfileString(null, null, "", buffer, bufferSize, _FilePath);
                if (resultedSize == 0)
                    break;      //no sections in ini file
                if (resultedSize < (bufferSize - 2))
                {
                    string sections = new string(buffer, 0, resultedSize);
                    // RemoveEmptyEntries drops the empty strings left by the null terminators.
                    SectionList.AddRange(sections.Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries));
                    break;
                }
                bufferSize *= 2;		//need more buffer
            }
        }

        /// <summary>
        /// [列舉]項目下的所有參數 完整讀取 EX.go = 1, khkhkhk,
        /// </summary>
        public List<string> IniReadAllContains(string section)
        {
            while (true)
            {
                // The unmanaged buffer holds inCapacity characters and is freed on every exit
                // path. Because inCapacity is a field, a doubled capacity stays for later calls on
                // this instance.
                IntPtr ptr = Marshal.AllocCoTaskMem(inCapacity * sizeof(char));
                int size = NativeMethods.GetPrivateProfileSection(section, ptr, inCapacity, _FilePath);
                // A missing or empty section both return null.
                if (size == 0)
                {
                    Marshal.FreeCoTaskMem(ptr);
                    return null;
                }
                if (size < inCapacity - 2)
                {
                    // For "a=1\0b=2\0\0", size is 8. Reading 7 characters gives "a=1\0b=2", which
                    // splits into two entries.
                    string sectionData = Marshal.PtrToStringUni(ptr, size - 1);
                    Marshal.FreeCoTaskMem(ptr);
                    return sectionData.Split('\0').ToList();
                }
                Marshal.FreeCoTaskMem(ptr);
                inCapacity *= 2;
            }
        }

        /// <summary>
        /// 段落下所有 key=value, key 為整數; 段落不存在時回傳 null
        /// </summary>
        public Dictionary<int, string> IniReadAllKeysandValues(string section)
        {
            // A missing section stays null here too.
            Dictionary<string, string> dic = IniReadAllKeysandValuesByString(section);
            if (dic == null)
                return null;
            Dictionary<int, string> result = new Dictionary<int, string>();
            foreach (var pair in dic)
            {
                int iKey;
                // Keys that are not integers are skipped. "01" and "1" both map to 1, and the
                // later one wins.
                if (int.TryParse(pair.Key, out iKey))
                    result[iKey] = pair.Value;
            }
            return result;
        }

        /// <summary>
        /// 段落下所有 key=value; 段落不存在時回傳 null
        /// </summary>
        public Dictionary<string, string> IniReadAllKeysandValuesByString(string section)
        {
            List<string> contains = IniReadAllContains(section);
            if (contains == null)
                return null;
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string line in contains)
            {
                int idx = line.IndexOf('=');
                // Lines with no '=' or with '#' before the first '=' are skipped. Keys and values
                // are trimmed, and a repeated key keeps its last value.
                if (idx < 0 || line.Split('=')[0].IndexOf("#") != -1)
                    continue;           // remove remark
                result[line.Substring(0, idx).Trim()] = line.Substring(idx + 1).Trim();
            }
            return result;
        }

        /// <summary>
        /// 判斷是否為Boolean格式 - Read bool value and type match (return bool)
        /// </summary>
        public bool IniReadBool(string section, string key, bool bDefault)
        {
            string temp = IniReadValue(section, key, "");
            if (temp.Length == 0)
                return bDefault;
            // All-digit text goes through UInt16: "0" is false and any other number is true, while
            // values above 65535 throw. Other text must read "true" or "false" in any case, or
            // Convert throws.
            if (Regex.IsMatch(temp, "^[0-9]*$"))
                return Convert.ToBoolean(Convert.ToUInt16(temp));
            return Convert.ToBoolean(temp);
        }

        /// <summary>
        /// 判斷要讀取的參數是否為整數 - Read integer value and type match (return int)
        /// </summary>
        public int IniReadInt(string section, string key, int defValue)
        {
            string temp = IniReadValue(section, key, "");
            // Non-numeric text throws instead of falling back to defValue.
            return (temp.Length > 0) ? Convert.ToInt32(temp) : defValue;
        }

        /// <summary>
        /// 寫入INI檔(副程式) - replaces the whole section; entries "key=value" separated by '\0',
        /// the list ended by an empty entry (the marshalled string brings only one '\0')
        /// </summary>
        public void IniWriteAllSector(string IN_Section, StringBuilder IN_Value)
        {
            NativeMethods.WritePrivateProfileSection(IN_Section, IN_Value.ToString() + "\0", _FilePath);
        }

        /// <summary>
        /// 寫入INI檔(一般) - no check before write into specified file
        /// </summary>
        public void IniWriteValue(string IN_Section, string IN_Key, string IN_Value)
        {
            // The API's return value is ignored, so a failed write passes silently.
            NativeMethods.WritePrivateProfileString(IN_Section, IN_Key, IN_Value, _FilePath);
        }

        /// <summary>
        /// 寫入INI檔, 檔案或資料夾不存在時先建立
        /// </summary>
        public void IniWriteValueW(string IN_Section, string IN_Key, string IN_Value)
        {
            // Only the directory is created here, resolved against the working directory; the
            // profile API creates the file itself when it writes.
            string dir = Path.GetDirectoryName(Path.GetFullPath(_FilePath));
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            IniWriteValue(IN_Section, IN_Key, IN_Value);
        }

        /// <summary>
        /// 寫入INI檔(unicode - 中文) - unicode write into specified file
        /// </summary>
        public void IniWriteValue_Unicode(string IN_Section, string IN_Key, string IN_Value)
        {
            // The encoded form is what IniReadValue_Unicode decodes.
            NativeMethods.WritePrivateProfileString(IN_Section, IN_Key, StringTool.Str_To_Unicode(IN_Value), _FilePath);
        }

        /// <summary>
        /// 清除特定INI檔【段落】 - Clear entire specified section
        /// </summary>
        public void ClearSector(string section)
        {
            NativeMethods.WritePrivateProfileSection(section, null, _FilePath);
        }

        #endregion public Function

        #region Member variables
        private string _FilePath = string.Empty;
        /// <summary>
        /// Maximum characters read for one value, fixed for the instance.
        /// </summary>
        private int iSize = 1024;
        /// <summary>
        /// Starting character capacity for section reads; it only grows, by doubling.
        /// </summary>
        private int inCapacity = 4096;

        /// <summary>
        /// CharSet.Unicode binds the wide entry points, so strings are passed as UTF-16. The char[]
        /// overload carries null-separated lists, which a StringBuilder would cut at the first
        /// null.
        /// </summary>
        class NativeMethods
        {
            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            public static extern int GetPrivateProfileSection(string section, IntPtr keyValue, int size, string filePath);
            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            public static extern int GetPrivateProfileString(String section, String key, String def, StringBuilder retVal, int size, String filePath);
            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            public static extern int GetPrivateProfileString(string section, string key, string defaultValue, [In, Out] char[] value, int size, string filePath);
            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            public static extern int WritePrivateProfileString(String section, String key, String val, String filePath);
            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            public static extern uint WritePrivateProfileSection(string section, string lpString, string filePath);
        }
        #endregion Member variables
    }
}
