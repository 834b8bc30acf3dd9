using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Specialized;
using System.Collections.Generic;
  
namespace LogAnalysisTool_Lib.Func 
{
    /// <summary>
    /// 操作INI文件操作类
    /// </summary>
    public class INI_Tool_LAT
    {
        #region constructor/destructor
        
        
        /// <summary>
        /// INI檔類別存取子 - Class instance constructor
        /// </summary>
        /// <param name="path"></param>
        public INI_Tool_LAT(string path)
        {   
            // A missing file leaves the path empty. The FilePath setter checks nothing, so a later
            // assignment can point at any file.
            if (File.Exists(path))
                _FilePath = path;
            else
                _FilePath = string.Empty;
        }
        
        /// <summary>
        /// 解構子 - Destructor
        /// </summary>
        ~INI_Tool_LAT()
        {
            Dispose(false);
        }
    
        
        #endregion constructor/destructor

        #region public property
        
        public string FilePath
        {
            get
            {
                // Never returns null, even after null is assigned.
                if (!String.IsNullOrEmpty(_FilePath))
                    return _FilePath;
                else
                    return string.Empty;
            }
            
            set
            {
                if (_FilePath != value)
                    _FilePath = value;
            }
        }
        #endregion


        #region public Function
        
        /// <summary>
        /// 釋放資源 - Release resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// 讀取INI檔 - Read INI file content
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="DefaultValue"></param>
        /// <returns></returns>
        public string IniReadValue(string Section, string Key, string DefaultValue)
        {
            // The empty default lets a missing key and an empty value both fall back to
            // DefaultValue. Values longer than iSize - 1 (1023) characters come back truncated.
            StringBuilder temp = new StringBuilder(iSize);
            NativeMethods.GetPrivateProfileString(Section, Key, "", temp, iSize, _FilePath);
            if (temp.Length > 0)
                return temp.ToString();
            else
                return DefaultValue;
        }

        public bool Get_SectionAllVal(string strSec, ref List<ThrSetting> Setting)
        {
            bool regardMark = true;
            // Only this section keeps keys containing '#'; every other section drops them as
            // remarks.
            if (strSec == "P2P_Test")
                regardMark = false;

            List<string> strKeys = IniReadAllKeys(strSec, regardMark);
            // Cleared before the null check, so a missing or empty section leaves Setting empty
            // and returns false.
            Setting.Clear();
            if (strKeys == null)
                return false;

            int idx = 0;
            foreach (string val in strKeys)
            {
                Setting.Add(new ThrSetting(strSec, val, string.Empty, string.Empty));
                // idx follows the entry just added; each value is read again by key rather than
                // split from the section text.
                Setting[idx++].strValue = IniReadValue(strSec, val, "");        //get value
            }

            return true;
        }

        /// <summary>
        /// 讀取INI檔(unicode - 中文) - Read INI file unicode value
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="DefaultValue"></param>
        /// <returns></returns>
        public string IniReadValue_Unicode(string Section, string Key, string DefaultValue)
        {
            StringBuilder temp = new StringBuilder(iSize);
            NativeMethods.GetPrivateProfileString(Section, Key, "", temp, iSize, _FilePath);
            // Hex needs four digits per UTF-16 unit, so with the 1023-character buffer only 255
            // units fit; a longer stored value is truncated before decoding.
            if (temp.Length > 0)
                return _StringTool.Unicode_To_Str(temp.ToString());
            else
                return DefaultValue;
        }

        /// <summary>
        /// 得到所有段落名稱 Section
        /// </summary>
        /// <param name="SectionList"></param>
        public void ReadAllSections(ref StringCollection SectionList)
        {
            int bufferSize = 1024;

            while (true)
            {
                char[] buffer = new char[bufferSize];
                // Null section and key return every section name, each followed by '\0'. The
                // char[] overload is used because a StringBuilder would stop at the first '\0'.
                int resultedSize = NativeMethods.GetPrivateProfileString(null, null, "", buffer, bufferSize, _FilePath);
                if (resultedSize == 0)
                    break;      //no sections in ini file

                // A return of bufferSize - 2 signals truncation, so only shorter results are
                // complete; otherwise the buffer doubles and the call repeats.
                if (resultedSize < (bufferSize - 2))
                {
                    string sections = new string(buffer, 0, resultedSize);
                    string[] sectionNames = sections.Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
                    // Names are appended; the caller's collection is not cleared first.
                    SectionList.AddRange(sectionNames);
                    break;
                }
                else
                    bufferSize *= 2;		//need more buffer
            }
        }

        /// <summary>
        /// 讀取段落內容
        /// </summary>
        /// <param name="section"></param>
        /// <param name="remove"></param>
        /// <returns></returns>
        public List<string> IniReadAllKeys(string section, bool remove)
        {
            List<string> skeys = new List<string>();

            List<string> contains = IniReadAllContains(section);
            if (contains == null)
                return null;

            string[] ss = contains.ToArray();                                                   // EX: ss={"baud=57600", "port=1"...}
            // With remove, any entry whose key part contains '#' is dropped. An entry without '='
            // yields the whole line as its key.
            if (remove)
                skeys.AddRange(
                ss.Where(s => s.Split('=')[0].IndexOf("#") == -1)
                .Select(x => x.Split('=')[0]).ToArray()                                         // remove remark				
                );
            else
                skeys.AddRange(ss.Select(x => x.Split('=')[0]).ToArray());

            return skeys;
        }

        /// <summary>
        /// [列舉]項目下的所有參數值 EX.go = [1], [khkhkhk],
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public List<string> IniReadAllValues(string section)
        {
            List<string> svalues = new List<string>();

            // Unlike IniReadAllKeys, a missing section yields an empty list, not null.
            if (IniReadAllContains(section) != null)
            {
                string[] ss = IniReadAllContains(section).ToArray();                                // EX: ss={"baud=57600", "port=1"...}
                // Only the text between the first and second '=' is kept, and an entry without '='
                // throws IndexOutOfRangeException.
                svalues.AddRange(ss.Where(s => s.Split('=')[0].IndexOf("#") == -1)
                                   .Select(x => x.Split('=')[1]).ToArray());
            }

            return svalues;
        }
        
        
        /// <summary>
        /// [列舉]項目下的所有參數 完整讀取 EX.go = 1, khkhkhk,
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public List<string> IniReadAllContains(string section)
        {
            IntPtr ptr;

            while (true)
            {
                // inCapacity counts characters; the byte size doubles it for UTF-16.
                ptr = Marshal.AllocCoTaskMem(inCapacity * sizeof(char));
                int size = NativeMethods.GetPrivateProfileSection(section, ptr, inCapacity, _FilePath);

                // A missing section and a section with no entries both return 0 and give null.
                if (size == 0)
                {
                    Marshal.FreeCoTaskMem(ptr);
                    return null;
                }
                else if (size < inCapacity - 2)
                {
                    // size excludes the final terminator, so size - 1 also drops the last
                    // separator: "baud=57600\0port=1\0\0" returns 18, reads 17 characters and
                    // splits into two entries.
                    string sectionData = Marshal.PtrToStringUni(ptr, size - 1);
                    Marshal.FreeCoTaskMem(ptr);
                    return sectionData.Split('\0').ToList();
                }
                else
                {
                    Marshal.FreeCoTaskMem(ptr);
                    // inCapacity is a field, so the larger buffer is kept for later calls on this
                    // instance.
                    inCapacity *= 2;
                }
            }
        }

        /// <summary>
        /// 判斷是否為Boolean格式 - Read bool value and type match (return bool)
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="bDefault"></param>
        /// <returns></returns>
        public bool IniReadBool(string section, string key, bool bDefault)
        {
            StringBuilder temp = new StringBuilder(iSize);
            NativeMethods.GetPrivateProfileString(section, key, "", temp, iSize, _FilePath);

            // Empty text matches this pattern too and returns bDefault. Digits map nonzero to true
            // and "0" to false; a number above 65535 throws OverflowException.
            if (Regex.IsMatch(temp.ToString(), "^[0-9]*$"))
            {
                if (temp.Length > 0)
                    return Convert.ToBoolean(Convert.ToUInt16(temp.ToString()));
                else
                    return bDefault;
            }
            else
            {
                // Only "true" or "false" in any case is accepted here; other text throws
                // FormatException.
                if (temp.Length > 0)
                    return Convert.ToBoolean(temp.ToString());
                else
                    return bDefault;
            }
        }
        

        /// <summary>
        /// 判斷要讀取的參數是否為整數 - Read integer value and type match (return int)
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public int IniReadInt(string section, string key, int defValue)
        {
            StringBuilder temp = new StringBuilder(iSize);
            NativeMethods.GetPrivateProfileString(section, key, "", temp, iSize, _FilePath);
            // Parsed with the current culture; non-numeric text throws FormatException and
            // out-of-range text OverflowException.
            if (temp.Length > 0)
                return Convert.ToInt32(temp.ToString());
            else
                return defValue;
        }
        

        /// <summary>
        /// 判斷要讀取的參數是否為浮點數 - Read double value and type match (return double)
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public double IniReadDouble(string section, string key, double defValue)
        {
            StringBuilder temp = new StringBuilder(iSize);
            NativeMethods.GetPrivateProfileString(section, key, "", temp, iSize, _FilePath);
            // Uses the current culture, so whether "1.5" parses depends on the system's decimal
            // separator.
            if (temp.Length > 0)
                return Convert.ToDouble(temp.ToString());
            else
                return defValue;
        }
        

        /// <summary>
        /// 寫入INI檔(副程式) 自行檢查 - Write value into specified file
        /// </summary>
        /// <param name="IN_Section"></param>
        /// <param name="IN_Value"></param>
        public void IniWriteAllSector(string IN_Section, StringBuilder IN_Value)
        {
            // Replaces the whole section. Entries are "key=value" separated by '\0'; the marshaled
            // string adds only one terminator, so IN_Value must end with '\0' to form the required
            // double terminator.
            NativeMethods.WritePrivateProfileSection(IN_Section, IN_Value.ToString(), _FilePath);
        }


        /// <summary>
        /// 寫入INI檔(一般) - no check refore write into specified file
        /// </summary>
        /// <param name="IN_Section"></param>
        /// <param name="IN_Key"></param>
        /// <param name="IN_Value"></param>
        public void IniWriteValue(string IN_Section, string IN_Key, string IN_Value)
        {
            // A null IN_Value deletes the key; a null IN_Key deletes the whole section.
            NativeMethods.WritePrivateProfileString(IN_Section, IN_Key, IN_Value, _FilePath);
        }

        /// <summary>
        /// 寫入INI檔(unicode - 中文) - unicode write into specified file
        /// </summary>
        /// <param name="IN_Section"></param>
        /// <param name="IN_Key"></param>
        /// <param name="IN_Value"></param>
        public void IniWriteValue_Unicode(string IN_Section, string IN_Key, string IN_Value)
        {
            // Read this back only with IniReadValue_Unicode; IniReadValue returns the raw hex.
            NativeMethods.WritePrivateProfileString(IN_Section, IN_Key, _StringTool.Str_To_Unicode(IN_Value), _FilePath);
        }

        /// <summary>
        /// 清除特定INI檔【段落】 - Clear entire specified section
        /// </summary>
        /// <param name="section"></param>
        public void ClearSector(string section)
        {
            NativeMethods.WritePrivateProfileSection(section, null, _FilePath);
        }

        #endregion public Function

        #region Member variables
        private string _FilePath = string.Empty;
        private bool bDisposed;

        private int iSize = 1024;
        private int inCapacity = 4096;
        //NativeMethods : Marshals the necessary APIs.
        class NativeMethods
        {
            //重載GetPrivateProfileSectionNames - 取得的section names用char[]會讀到\0而無法正確取得資料, 故需再使用此函數
            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            public static extern int GetPrivateProfileSection(string section, IntPtr keyValue, int size, string filePath);

            [DllImport("kernel32", CharSet=CharSet.Unicode)]
            public static extern int GetPrivateProfileString(String section, String key, String def, StringBuilder retVal, int size, String filePath);
            [DllImport("kernel32", CharSet=CharSet.Unicode)]
            public static extern int GetPrivateProfileString(String section, String key, String def, [MarshalAs(UnmanagedType.LPArray)] byte[] retVal, int size, String filePath);
            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            public static extern int GetPrivateProfileString(string section, string key, string defaultValue, [In, Out] char[] value, int size, string filePath);

            [DllImport("kernel32", CharSet=CharSet.Unicode)]
            public static extern int WritePrivateProfileString(String section, String key, String val, String filePath);
            //API函數聲明
            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            public static extern uint WritePrivateProfileSection(string section, string lpString, string filePath);
        }
        #endregion Member variables

        protected virtual void Dispose(bool IsDisposing)
        {
            // Only a flag is set; the class holds no native handle, because every profile call
            // takes the file path.
            if (bDisposed)
                return;
            bDisposed = true;
        }

    }

}
