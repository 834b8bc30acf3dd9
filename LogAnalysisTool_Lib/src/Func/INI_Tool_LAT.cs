/*
 * Wraps an INI reader base class to list a section's keys and values, fill setting lists and parse
 * doubles. Get_SectionAllVal gets key names from IniReadAllKeys, which splits the raw "key=value"
 * lines from IniReadAllContains, then looks up each value by key. Lines whose key contains '#'
 * count as remarks and are dropped. The one exception is the section "P2P_Test", which keeps them.
 * Disposal only sets a flag.
 */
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
    public class INI_Tool_LAT : ThirdPartyTools.INI_Tool
    {
        #region constructor/destructor

        /// <summary>
        /// INI檔類別存取子 - Class instance constructor
        /// </summary>
        /// <param name="path"></param>
        public INI_Tool_LAT(string path)
            : base(File.Exists(path) ? path : string.Empty)
        {
        }
        
        /// <summary>
        /// 解構子 - Destructor
        /// </summary>
        ~INI_Tool_LAT()
        {
            // Finalizer path passes false, so Dispose(bool) knows it was not called by user code.
            Dispose(false);
        }

        #endregion constructor/destructor

        #region public Function
        
        /// <summary>
        /// 釋放資源 - Release resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is no longer needed once an explicit Dispose has run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Setting is cleared before the null check, so when false is returned (section not found)
        /// the caller's list is left empty rather than holding stale entries.
        /// </summary>
        public bool Get_SectionAllVal(string strSec, ref List<ThrSetting> Setting)
        {
            bool regardMark = true;
            // Only for this section are '#'-marked keys kept, so their values are read too.
            if (strSec == "P2P_Test")
                regardMark = false;

            List<string> strKeys = IniReadAllKeys(strSec, regardMark);
            Setting.Clear();
            if (strKeys == null)
                return false;

            int idx = 0;
            foreach (string val in strKeys)
            {
                Setting.Add(new ThrSetting(strSec, val, string.Empty, string.Empty));
                // idx counts the entries added so far, so Setting[idx++] is always the item just
                // added.
                Setting[idx++].strValue = IniReadValue(strSec, val, "");        //get value
            }

            return true;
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
            // A line is a remark when '#' appears anywhere before its first '=', e.g. "#baud=1" or
            // "ba#ud=1" are dropped but "baud=1#x" is kept as key "baud".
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

            // Returns an empty list, not null, when the section is missing, unlike IniReadAllKeys.
            if (IniReadAllContains(section) != null)
            {
                string[] ss = IniReadAllContains(section).ToArray();                                // EX: ss={"baud=57600", "port=1"...}
                // The text after the first '=' is kept whole, and an entry without '=' yields an
                // empty value.
                svalues.AddRange(ss.Where(s => s.Split('=')[0].IndexOf("#") == -1)
                                   .Select(x => x.Split(new char[] { '=' }, 2).ElementAtOrDefault(1) ?? string.Empty).ToArray());
            }

            return svalues;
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
            string temp = IniReadValue(section, key, "");
            if (temp.Length > 0)
                return Convert.ToDouble(temp.ToString());
            else
                return defValue;
        }

        #endregion public Function

        #region Member variables
        private bool bDisposed;

        #endregion Member variables

        protected virtual void Dispose(bool IsDisposing)
        {
            // Repeat calls return at once, so the body runs at most once.
            if (bDisposed)
                return;
            bDisposed = true;
        }

    }

}
