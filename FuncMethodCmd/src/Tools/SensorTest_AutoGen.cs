/*
 * Collects passing sensor-test CSV reports into a pass folder under a configured collection path,
 * and runs an external log analyzer on them. GenVal_fromIni loads the "Auto_Gen." settings into
 * m_setting, and when enabled it clears the pass folder before anything else runs. Get_logPassCnts
 * takes reference values from the current test results via get_profile_val, judges each CSV in the
 * collection folder with judgy_collection_log, and copies the passing ones. CopyPassReport then
 * adds later reports one at a time. Several methods do nothing while m_setting.enable is false;
 * the analyzer open threshold is read and written as a percent in an INI file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ThirdPartyTools;
using CommonExt;

using System.Windows.Forms;

using System.Data;
using System.Diagnostics;
using System.Globalization;


namespace FuncMethodCmd.Tools 
{
    /// <summary>
    /// Settings for report collection, filled by GenVal_fromIni and written back by
    /// WriteAutoGenItem under the same "Auto_Gen." keys.
    /// </summary>
    public class AutoGen
    {
        public AutoGen() { }
        /// <summary>
        /// Master switch; several methods return at once while it is false, and a V3 protocol
        /// forces it off when loading.
        /// </summary>
        public bool enable;
        public enReportPathRule path_rule;        
        public string log_path;
        public string new_ProfileName;
        /// <summary>
        /// Target number of passing logs, parsed from "Count"; a value that fails to parse becomes
        /// 0, and check_collection_logs then stops after the first passing log, since 1 &gt;= 0.
        /// </summary>
        public int counts;
        /// <summary>
        /// Overwritten by Get_logPassCnts with the number of logs it copied, then raised by one on
        /// each CopyPassReport call.
        /// </summary>
        public int pass_log_cnts;
        public bool uniformity_judgement;
        public bool addDate;
    }
    /// <summary>
    /// Open threshold as a whole percent; Modify_Open_Thr stores 50 as "50%" in the analyzer INI.
    /// </summary>
    public class AutoGenThr
    {
        public AutoGenThr() { }
        public int open;
    }

    public class SensorTest_AutoGen
    {

        public AutoGen          m_setting;
        /// <summary>
        /// Default threshold, set to 50 here and not changed by this class.
        /// </summary>
        public AutoGenThr       m_thr_def;
        /// <summary>
        /// Working threshold, read by GetCurrect_LogToolThr and written by Modify_Open_Thr.
        /// </summary>
        public AutoGenThr       m_thr_use;
        protected DynamicTool   MyTool = new DynamicTool();
        
        /// <summary>
        /// Subfolder name under log_path that holds the running profile and every copied passing
        /// report.
        /// </summary>
        public  string          m_PassFolderName    = "AutoGenPass";

        private SensorTestTool  m_sensortool;

        public SensorTest_AutoGen(SensorTestTool s_tool)
        {
            m_setting                       = new AutoGen();
            m_sensortool                    = s_tool;

            // init AutoGen
            m_setting.enable            = false;
            m_thr_def = new AutoGenThr() { open = 50 };
            m_thr_use = new AutoGenThr() { open = 50 };

        }
        /// <summary>
        /// Reads the entries whose strName is "Auto_Gen." from the tool's main settings; if none
        /// exist, collection is switched off and the other fields keep their earlier values.
        /// </summary>
        public void GenVal_fromIni(string usingProfile)
        {
            List<MultiSenTest_VAR.MainSetting> lsArray;
            string val;            
            
            // -------------------------------------------------------------------------------- for Auto_Gen.
            lsArray = m_sensortool.lsMainSetting.FindAll(item => item.strName == "Auto_Gen.");
            if (lsArray.Count() == 0)
            {
                m_setting.enable = false;
                return;
            }

            val = lsArray.Find(x => x.strKey == "Enable").strValue;
            // Only the exact string "True" enables collection, and even then a V3 protocol keeps
            // it off.
            if (val == "True")
            {
                if (m_sensortool.LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3)
                {
                    m_setting.enable = false;
                }
                else
                {
                    m_setting.enable = true;
                }
            }
            else
            {
                m_setting.enable = false;
            }

            val = lsArray.Find(x => x.strKey == "PathRule").strValue;
            // The stored value is compared with the description text of Absolute_Path; anything
            // else, including an empty value, selects Relative_Path.
            if (val == enReportPathRule.Absolute_Path.Desc())
            {
                m_setting.path_rule = enReportPathRule.Absolute_Path;
            }
            else
            {
                m_setting.path_rule = enReportPathRule.Relative_Path;
            }

            if (m_setting.path_rule == enReportPathRule.Absolute_Path)
            {
                m_setting.log_path      = lsArray.Find(x => x.strKey == "CollectionPath").strValue;
            }
            else
            {
                // Under the relative rule, a non-rooted path is resolved against the process
                // current directory. An empty value stays empty, since Path.GetFullPath throws on
                // an empty string, and Get_logPassCnts treats an empty path as having no
                // collection folder.
                if (Path.IsPathRooted(lsArray.Find(x => x.strKey == "CollectionPath").strValue) == false)
                {
                    if (lsArray.Find(x => x.strKey == "CollectionPath").strValue == "")
                    {
                        m_setting.log_path = ""; 
                    }
                    else
                    {
                        m_setting.log_path  = Path.GetFullPath(lsArray.Find(x => x.strKey == "CollectionPath").strValue);                        
                    }
                }
                else
                {
                    // A rooted path is kept as given, even under the relative rule.
                    m_setting.log_path = lsArray.Find(x => x.strKey == "CollectionPath").strValue;
                }

            }

            m_setting.new_ProfileName   = lsArray.Find(x => x.strKey == "NewProfileName").strValue;
            int.TryParse(lsArray.Find(x => x.strKey == "Count").strValue, out m_setting.counts);

            // The pass folder is cleared here, before the uniformity and date flags below are
            // read, so log_path must already be set.
            if (m_setting.enable)
            {
                Delete_AutoGenLogs(usingProfile);
            }

            // As with Enable, only the exact string "True" counts; any other text means false.
            m_setting.uniformity_judgement      = lsArray.Find(x => x.strKey == "Uniformity_Judgement").strValue == "True" ? true : false;
            m_setting.addDate                   = lsArray.Find(x => x.strKey == "AddDate_toNewProfileName").strValue == "True" ? true : false;
        }
        /// <summary>
        /// Treats a file as in use when it cannot be opened with FileShare.None; any exception
        /// counts, so a missing or access-denied file also returns true.
        /// </summary>
        bool IsFileInUse(string fileName)
        {
            bool inUse = true;

            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                inUse = false;
            }
            catch
            {}
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            return inUse;//true表示正在使用,false没有使用
        }
        /// <summary>
        /// Empties srcPath but keeps the folder itself. Subfolders are deleted recursively, and
        /// files are deleted unless their full path equals usingProfile. Files that are locked are
        /// reported and left in place.
        /// </summary>
        public void DelectDir(string srcPath, string usingProfile)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                if (!dir.Exists)
                {
                    // A missing folder is reported through a message box request to the main form,
                    // not thrown.
                    m_sensortool.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_AutoMsgBox, "The path is not exist.", srcPath);
                    return;
                }                

                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();

                foreach (FileSystemInfo i in fileinfo)
                {
                    if (i is DirectoryInfo)
                    {
                        DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                        subdir.Delete(true);
                    }
                    else
                    {
                        // Plain string comparison with FullName, so usingProfile must be a full
                        // path in the same form and case to be kept.
                        if (usingProfile != i.FullName)
                        {
                            if (IsFileInUse(i.FullName) == false)
                            {
                                File.Delete(i.FullName);
                            }
                            else
                            {
                                m_sensortool.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_AutoMsgBox, "Another program is currently using it.", i.FullName);
                            }
                        }
                    }
                }

            }
            catch (IOException ioex)
            {

                // IOExceptions are reported and then rethrown; other exception types pass up
                // without a message.
                m_sensortool.LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_AutoMsgBox, "IOException source: {0}", ioex.Source);
                throw;
            }
        }
        /// <summary>
        /// Does nothing while disabled. Otherwise it clears the pass folder, keeping usingProfile,
        /// and creates the folder; Create does nothing when the folder already exists.
        /// </summary>
        public void Delete_AutoGenLogs(string usingProfile)
        {
            if (m_setting.enable == false) { return; }            

            string PassFolder_Path  = string.Format(@"{0}\{1}", m_setting.log_path, m_PassFolderName);
            DirectoryInfo PassFolder = new DirectoryInfo(PassFolder_Path);
            if (PassFolder.Exists)
            {
                DelectDir(PassFolder_Path, usingProfile);
            }
            PassFolder.Create();
        }
        /// <summary>
        /// Recounts passing logs in the collection folder, creating that folder if it is missing,
        /// and stores the result in pass_log_cnts.
        /// </summary>
        public void Get_logPassCnts()
        {
            if (m_setting.enable == false) { return; }
            

            // string.Format turns a null log_path into an empty string, so both null and empty
            // return here with pass_log_cnts unchanged.
            string strPath = string.Format(@"{0}", m_setting.log_path);
            if (strPath == "" || strPath == null)
            {
                return;
            }
            DirectoryInfo workFolder = new DirectoryInfo(strPath);
            if (!workFolder.Exists)
            {
                workFolder.Create();
            }
            
            // we should re-check logs         
            string[] info = Directory.GetFiles(strPath);
            // Directory.GetFiles lists only the top level, so files already in the pass subfolder
            // are not judged again.
            m_setting.pass_log_cnts = check_collection_logs(info);
        }
        /// <summary>
        /// Copies the running profile into the pass folder under its own file name, without
        /// overwriting, and skips it when a file of that name is already there.
        /// </summary>
        public void CopyRunningProfile(string oldProfile)
        {
            if (m_setting.enable == false) { return; }
            string profile  = m_setting.log_path + @"\" + m_PassFolderName + @"\" + Path.GetFileName(oldProfile);
            if (File.Exists(profile))
            {
                return;
            }
            if (oldProfile != profile)
            {
                File.Copy(oldProfile, profile, false);
            }
        }
        /// <summary>
        /// Copies a finished report into the pass folder, overwriting a file of the same name, and
        /// counts it with no judging; pass_log_cnts rises by one on each call.
        /// </summary>
        public void CopyPassReport(string OutputReportPath)
        {
            if (m_setting.enable == false) { return; }

            if (m_setting.enable)
            {                
                // make sure the pass folder is exist
                if (!Directory.Exists(string.Format(m_setting.log_path + @"\" + m_PassFolderName)))
                {
                    Directory.CreateDirectory(string.Format(m_setting.log_path + @"\" + m_PassFolderName));
                }

                File.Copy(OutputReportPath, m_setting.log_path + @"\" + m_PassFolderName + @"\" + Path.GetFileName(OutputReportPath), true);
                m_setting.pass_log_cnts++;
            }
        }
        /// <summary>
        /// Fills the reference values from the current test results, in each case the first cell of
        /// the named SPEC table. Returns true without touching the arguments while disabled. It
        /// always returns true, but lookups and conversions can throw.
        /// </summary>
        public bool get_profile_val(ref string ictype,
            ref int xch, ref int ych,
            ref int short_thr, ref int open_thr,
            ref List<MultiSenTest_VAR._RawGolden_> uni_thr, 
            ref int[] crc,
            ref bool fw_verify)
        {
            if (m_setting.enable == false) { return true; }

            MultiSenTest_VAR.TestStatus tststm;
            int index;

            // all are different from test result 
            tststm                              = m_sensortool.ArrTestResult[TestItemNameDefine.Retrieve_IC_Information];

            index                               = tststm.SPEC.FindIndex(x => x.Name.Equals("IC_Type"));
            // SPEC.FindIndex gives -1 for a missing name, so each named spec must be present in
            // the item.
            ictype                              = tststm.SPEC[index].dtValue.Rows[0][0].ToString();

            index                               = tststm.SPEC.FindIndex(x => x.Name.Equals("XChannel"));
            // Channel counts use TryParse and become 0 when the cell is not a number, while the
            // thresholds below use Convert.ToInt32, which throws.
            int.TryParse(tststm.SPEC[index].dtValue.Rows[0][0].ToString(), out xch);

            index                               = tststm.SPEC.FindIndex(x => x.Name.Equals("YChannel"));
            int.TryParse(tststm.SPEC[index].dtValue.Rows[0][0].ToString(), out ych);

            TestItemNameDefine tmp              = TestItemNameDefine.Short_value_;
            tststm                              = m_sensortool.ArrTestResult[tmp];
            index                               = tststm.SPEC.FindIndex(x => x.Name.Equals("Max_Threshold"));
            short_thr                           = Convert.ToInt32(tststm.SPEC[index].dtValue.Rows[0][0].ToString());

            tmp                                 = TestItemNameDefine.Open_;
            tststm                              = m_sensortool.ArrTestResult[tmp];
            index                               = tststm.SPEC.FindIndex(x => x.Name.Equals("Min_Threshold"));
            open_thr                            = Convert.ToInt32(tststm.SPEC[index].dtValue.Rows[0][0].ToString());

            tmp                                 = TestItemNameDefine.Uniformity_RawData;
            tststm                              = m_sensortool.ArrTestResult[tmp];
            // GetSpecData replaces uni_thr with per-row min and max limits for the uniformity
            // check.
            m_sensortool.GetSpecData(tststm.SPEC, "Uniformity_RawData", out uni_thr);

            tmp                                 = TestItemNameDefine.Firmware_Infomation;
            tststm                              = m_sensortool.ArrTestResult[tmp];
            index                               = tststm.SPEC.FindIndex(x => x.Name.Equals("Master_CRC"));
            // Strips a trailing comma, spaces and "0x", then parses each field as hex; "0x1A2B,
            // 0x3C4D," becomes "1A2B,3C4D", giving 6699 and 15437. There must be no more fields
            // than crc has slots.
            string reformat                     = tststm.SPEC[index].dtValue.Rows[0][0].ToString().TrimEnd(',').Replace(" ", "").Replace("0x", "");
            string[] strary                     = reformat.Split(',').ToArray();
            for (int i = 0; i < strary.Count(); i++ )
            {
                crc[i]                          = int.Parse(strary[i], System.Globalization.NumberStyles.HexNumber);
            }
            // Firmware CRC is checked in reports only when the firmware item is enabled in the
            // current test.
            fw_verify                           = m_sensortool.ArrTestResult[TestItemNameDefine.Firmware_Infomation].bEnable;
            return true;
        }
        /// <summary>
        /// Loads one report and checks it against the reference values, returning false at the
        /// first mismatch or missing line. Most report lines are trimmed, stripped of spaces and
        /// '*', and split on commas, so field [1] holds the value.
        /// </summary>
        public bool judgy_collection_log(string log, string ictype, int xch, int ych, int short_thr, int open_thr, List<MultiSenTest_VAR._RawGolden_> uni_thr, int[] crc, bool fw_verify)
        {            
            int index;
            bool pass = true;
            if (m_sensortool.LoadReport(log) == false)
            {
                return false;
            }
            TestItemNameDefine tmpItem = TestItemNameDefine.Retrieve_IC_Information;

            // IC
            string[] IC;
            
            // skip reports of the FPC station
            index                   = m_sensortool._ReportInfo.FindIndex(x => x.Contains("Test_Station"));
            if (index == -1)
            {
                return false;
            }
            string[] station_str    = m_sensortool._ReportInfo[index].Trim().Replace(" ", "").Replace("*", "").Split(',').ToArray();
            if (station_str[1] == "FPC")
            {
                return false;
            }

            // IC_Type
            tmpItem                 = TestItemNameDefine.Retrieve_IC_Information;
            if (m_sensortool._Report.ContainsKey(tmpItem) == false)
            {
                return false;
            }
            index                   = m_sensortool._Report[tmpItem].FindIndex(x => x.Contains("IC_Type"));
            if (index == -1)
            {
                return false;
            }
            IC                      = m_sensortool._Report[tmpItem][index].Trim().Replace(" ", "").Replace("*", "").Split(',').ToArray();
            // IC type must match exactly as text, case included.
            if (ictype != IC[1])
            {
                return false;
            }

            // XYChannel
            if (m_sensortool._Report.ContainsKey(tmpItem) == false)
            {
                return false;
            }
            index                   = m_sensortool._Report[tmpItem].FindIndex(x => x.Contains("XChannel"));
            if (index == -1)
            {
                return false;
            }
            IC                      = m_sensortool._Report[tmpItem][index].Trim().Replace(" ", "").Replace("*", "").Split(',').ToArray();
            // Convert.ToInt32 throws when the channel field is not a number.
            if (xch != Convert.ToInt32(IC[1]))
            {
                return false;
            }
            if (m_sensortool._Report.ContainsKey(tmpItem) == false)
            {
                return false;
            }
            index                   = m_sensortool._Report[tmpItem].FindIndex(x => x.Contains("YChannel"));
            if (index == -1)
            {
                return false;
            }
            IC                      = m_sensortool._Report[tmpItem][index].Trim().Replace(" ", "").Replace("*", "").Replace("*", "").Split(',').ToArray();
            if (ych != Convert.ToInt32(IC[1]))
            {
                return false;
            }
            // Firmware_Info
            if (fw_verify)
            {
                tmpItem                 = TestItemNameDefine.Firmware_Infomation;
                if (m_sensortool._Report.ContainsKey(tmpItem) == false)
                {
                    return false;
                }
                // Collects the indexes of every line mentioning "IC Verify Code"; exactly two must
                // exist, and the second is used.
                int[] var_cnt           = m_sensortool._Report[tmpItem].Select((element, index2) => element.Trim().Contains("IC Verify Code") ? index2 : -1).Where(i => i >= 0).ToArray();
                if (var_cnt.Count() != 2) // program and this one
                {
                    return false;
                }
                string reformat         = m_sensortool._Report[tmpItem][var_cnt[1]].Trim().TrimEnd(',').Replace(" ", "").Replace("0x", "");
                string[] strary         = reformat.Split(',').ToArray();
                int[] crcval            = new int[strary.Count()];
                // Field 0 is the label, so crc[i] is compared with field i+1. Zero entries in crc
                // are skipped, as are entries beyond the line's fields. For "IC Verify
                // Code,0x1A2B,0x3C4D" with crc {6699,15437,0,…}, both values match.
                for (int i = 0; i < crc.Count(); i++)
                {
                    if (crc[i] != 0)
                    {
                        if (strary.Count() > i + 1)
                        {
                            crcval[i + 1]   = int.Parse(strary[i + 1], System.Globalization.NumberStyles.HexNumber);
                            if (crcval[i + 1] != crc[i])
                            {
                                return false;
                            }
                        }                        
                    }
                }
            }

            // short
            tmpItem                 = TestItemNameDefine.Short_value_;
            if (m_sensortool._Report.ContainsKey(tmpItem) == false)
            {
                return false;
            }
            // Uses the last X_SLK line. For "X_SLK,10,12,9,10,0", the loop covers fields 1 to 3
            // (10, 12 and 9), and any value above short_thr fails the log.
            index                   = m_sensortool._Report[tmpItem].FindLastIndex(x => x.Contains("X_SLK"));
            if (index == -1)
            {
                return false;
            }
            string[] Xaxis          = m_sensortool._Report[tmpItem][index].Trim().Replace(" ", "").Replace("*", "").Replace("#", "").Split(',').ToArray();
            
            // mark the last two is AVG and ND
            for (int i = 1; i < Xaxis.Count()-2; i++)
            {
                if (Convert.ToInt32(Xaxis[i]) > short_thr)
                {
                    return false;
                }
            }

            // Y_SLK is checked the same way, with the same trailing AVG and ND fields skipped.
            index                   = m_sensortool._Report[tmpItem].FindLastIndex(x => x.Contains("Y_SLK"));
            if (index == -1)
            {
                return false;
            }
            string[] Yaxis          = m_sensortool._Report[tmpItem][index].Trim().Replace(" ", "").Replace("*", "").Replace("#", "").Split(',').ToArray();
            for (int i = 1; i < Yaxis.Count() - 2; i++)
            {
                if (Convert.ToInt32(Yaxis[i]) > short_thr)
                {
                    return false;
                }
            }
            

            // open
            tmpItem                 = TestItemNameDefine.Open_;
            if (m_sensortool._Report.ContainsKey(tmpItem) == false)
            {
                return false;
            }
            // Takes ych lines starting at the first line containing "Y_"; GetRange throws if the
            // report has fewer lines after it.
            index                   = m_sensortool._Report[tmpItem].FindIndex(x => x.Contains("Y_"));
            if (index == -1)
            {
                return false;
            }
            
            List<string> val        = m_sensortool._Report[tmpItem].GetRange(index, ych);
            int openCnts            = 0;
            foreach (string str in val)
            {
                string ch_values    = Regex.Replace(str, @"\s", "");
                string[] chary      = ch_values.Replace("*", "").Replace("#","").Split(',');
                // Fields that do not parse as integers, such as row labels, are skipped; any
                // channel value below open_thr fails the log.
                foreach (string mem in chary)
                {
                    int memVal = 0;
                    if (int.TryParse(mem, out memVal))
                    {
                        if (memVal < open_thr)
                        {
                            return false;
                        }
                    }

                }
                openCnts++;
            }
            // Without uniformity judging, a log that passed all checks so far counts as passing.
            if (m_setting.uniformity_judgement == false)
            {
                return true;
            }
            // Uniformity_RawData
            tmpItem                 = TestItemNameDefine.Uniformity_RawData;
            if (m_sensortool._Report.ContainsKey(tmpItem) == false)
            {
                return false;
            }
            index                   = m_sensortool._Report[tmpItem].FindLastIndex(x => x.Trim().Replace(" ", "").Replace("*", "").Contains("RawData_Max,(X"));
            if (index == -1)
            {
                return false;
            }
            // Data rows start on the line after the last RawData_Max header, one row for each Y
            // channel.
            val                        = m_sensortool._Report[tmpItem].GetRange(index + 1, ych);
            openCnts                   = 0;
            foreach (string str in val)
            {
                string ch_values    = Regex.Replace(str, @"\s", "");
                string[] chary      = ch_values.Replace("*", "").Replace("#", "").Split(',');
                // memCnts counts only numeric fields, so a label does not shift the column. In row
                // r, the k-th number is checked against uni_thr[r].MaxValue[k] and
                // uni_thr[r].MinValue[k].
                int memCnts         = 0;
                foreach (string mem in chary)
                {
                    int memVal = 0;                    
                    if (int.TryParse(mem, out memVal))
                    {
                        if ((memVal > Convert.ToInt32(uni_thr[openCnts].MaxValue[memCnts])) || (memVal < Convert.ToInt32(uni_thr[openCnts].MinValue[memCnts])))
                        {
                            return false;
                        }
                        memCnts++;
                    }
                }
                    openCnts++;
            }
            return pass;
        }
        /// <summary>
        /// Returns 0 for an empty list. Otherwise it reads the reference values once, judges each
        /// ".csv" file in the order given, copies passing files into the pass folder with
        /// overwrite, and stops once counts is reached.
        /// </summary>
        private int check_collection_logs(string[] logs)
        {
            if (logs.Count() == 0)
            {
                // the nums of passLog
                return 0;
            }

            string ictype = "";
            
            int xch = 0, ych = 0, short_thr = 0, open_thr = 0;
            int[] crc           = new int[10];
            List<MultiSenTest_VAR._RawGolden_> uni_thr = new List<MultiSenTest_VAR._RawGolden_>();
            
            bool fw_verify = false;
            
            get_profile_val(ref ictype, ref xch, ref ych, ref short_thr, ref open_thr, ref uni_thr, ref crc, ref fw_verify);

            int passLogs = 0;
            for (int i = 0; i < logs.Count(); i++)
            {
                FileInfo fi = new FileInfo(logs[i]);
                // FileInfo.Extension keeps its case, so a ".CSV" file is not judged.
                if (fi.Extension == ".csv")
                {
                    if (judgy_collection_log(logs[i], ictype, xch, ych, short_thr, open_thr, uni_thr, crc, fw_verify) == true)
                    {
                        File.Copy(logs[i], m_setting.log_path + @"\" + m_PassFolderName + @"\" + Path.GetFileName(logs[i]), true);
                        passLogs++; 

                        if (passLogs >= m_setting.counts)
                        {
                            break;
                        }
                    }
                }
                
            }
            return passLogs;

        }

        /// <summary>
        /// Runs the analyzer with no window in the "LogAnalysisTool" working directory, relative to
        /// the current directory, and saves its standard output to AutoGen.txt. Returns true while
        /// disabled, and false on a nonzero exit code.
        /// </summary>
        public bool RunLogAnalyzerByProcess(string exePath, string argument)
        {
            if (m_setting.enable == false)
            {
                return true;
            }

            Process process                             = new Process();
            process.StartInfo.FileName                  = exePath;            
            process.StartInfo.Arguments                 = argument;

            process.StartInfo.WorkingDirectory          = "LogAnalysisTool";
            process.StartInfo.UseShellExecute           = false;
            process.StartInfo.CreateNoWindow            = true;
            process.StartInfo.RedirectStandardOutput    = true;
            process.StartInfo.RedirectStandardInput     = true;

            process.Start();
            process.StandardInput.AutoFlush             = true;

            string texts = null;
            // Output is read to the end before WaitForExit so that a full output pipe cannot block
            // the child while this side waits.
            while (!process.StandardOutput.EndOfStream)
            {
                texts = texts + process.StandardOutput.ReadLine() + Environment.NewLine;
            }
            process.WaitForExit();            
            // Overwrites AutoGen.txt in the current directory on every run.
            using (StreamWriter sw = new StreamWriter(string.Format(@"{0}\AutoGen.txt", Environment.CurrentDirectory)))
            {
                sw.WriteLine(texts);
            }

            if (process.ExitCode != 0)
            {
                // something was wrong
                return false;
            }
                        
            return true;
        }
        
        /// <summary>
        /// Uses a file dialog as a folder picker: name checks are off and a placeholder file name
        /// is set, so only the folder of the chosen name is kept. Cancelling leaves strReportPath
        /// unchanged.
        /// </summary>
        public void ChangeCollectionPath(string path_rule, ref string strReportPath)
        {
            OpenFileDialog openFile         = new OpenFileDialog();

            //We don't do validation for folders
            openFile.FileName               = "Filename will be ignored";
            openFile.CheckPathExists        = true;
            openFile.ShowReadOnly           = false;
            openFile.ReadOnlyChecked        = true;
            openFile.CheckFileExists        = false;            

            openFile.InitialDirectory       = ITS_Directory.Tool_CurrentDirectory;
            openFile.ValidateNames          = false;

            string dirName; 

            if (openFile.ShowDialog() == DialogResult.OK)
            {
                dirName = Path.GetDirectoryName(openFile.FileName);
            }
            else
            {
                return;
            }
            // path_rule is the description text of a rule, turned back into the enum; the relative
            // rule stores the folder relative to the tool directory.
            enReportPathRule Cur_Path_Rule  = EnumTool.GetValueFromDescription<enReportPathRule>(path_rule);
            if (dirName != "")
            {
                if (Cur_Path_Rule == enReportPathRule.Relative_Path)
                {                    
                    strReportPath   = MyTool.GetRelativePath(ITS_Directory.Tool_CurrentDirectory, dirName);
                }
                else
                {
                    strReportPath = dirName;
                }
            }                
        }
        /// <summary>
        /// Writes the working open threshold, with a "%" suffix, to the default block of the
        /// analyzer setting file; it always returns true.
        /// </summary>
        public bool Modify_Open_Thr()
        {
            bool result = true;
            INI_Tool myini_AnalyzerSetting                                      = new INI_Tool(@"Config\AnalyzerSetting.ini");
            myini_AnalyzerSetting.IniWriteValue("Block_Setting_Default",
                                                "Open",
                                                m_thr_use.open.ToString() + "%");
            return result;
        }
        /// <summary>
        /// Reads the analyzer's open threshold into m_thr_use.open, falling back to the current
        /// value when the key is absent. Returns false, leaving the value unchanged, when either
        /// file is missing; profile is only checked for existence.
        /// </summary>
        public bool GetCurrect_LogToolThr(string profile)
        {
            bool result = true;

            //check if the setting profile exists
            if (File.Exists(profile) == false)
            {
                return false;
            }
            //check if the analyzer setting profile exists
            if (File.Exists(ITS_Directory.AnalyzerSetting_path) == false)
            {
                return false;
            }

            INI_Tool myini_AnalyzerSetting = new INI_Tool(ITS_Directory.AnalyzerSetting_path);
            // "%" is stripped before conversion, so "45%" gives 45; Convert.ToInt32 throws on any
            // other non-numeric text.
            m_thr_use.open                  = Convert.ToInt32(myini_AnalyzerSetting.IniReadValue(
                                                                        "Block_Setting_Default",
                                                                        "Open",
                                                                        string.Format("{0}%", m_thr_use.open)).Trim().Replace("%",""));
            return result;
        }

        /// <summary>
        /// Writes m_setting back under the same keys GenVal_fromIni reads, so a round trip keeps
        /// the settings.
        /// </summary>
        public void WriteAutoGenItem(string ProfilePath)
        {
            INI_Tool myini              = new INI_Tool(ProfilePath);
            myini.IniWriteValue("Auto_Gen.", "Enable", m_setting.enable.ToString());
            myini.IniWriteValue("Auto_Gen.", "PathRule", m_setting.path_rule.Desc());
            string writevalue           = "";
            writevalue                  = string.IsNullOrEmpty(m_setting.log_path) ? "" : m_setting.log_path;
            myini.IniWriteValue("Auto_Gen.", "CollectionPath", writevalue);
            if (m_setting.path_rule == enReportPathRule.Relative_Path)
            {
                if (string.IsNullOrEmpty(writevalue) == false)
                {
                    // Under the relative rule, CollectionPath is rewritten relative to the tool
                    // directory, replacing the value written just above.
                    myini.IniWriteValue("Auto_Gen.", "CollectionPath", MyTool.GetRelativePath(ITS_Directory.Tool_CurrentDirectory, writevalue));
                }
            }
            writevalue                  = string.IsNullOrEmpty(m_setting.new_ProfileName) ? "" : m_setting.new_ProfileName;
            myini.IniWriteValue("Auto_Gen.", "NewProfileName", writevalue);
            myini.IniWriteValue("Auto_Gen.", "Count", m_setting.counts.ToString());
            myini.IniWriteValue("Auto_Gen.", "Uniformity_Judgement", m_setting.uniformity_judgement.ToString());
            myini.IniWriteValue("Auto_Gen.", "AddDate_toNewProfileName", m_setting.addDate.ToString());            

            // Turning collection off also puts the station's OP_Mode back to Module_Mode.
            if (m_setting.enable == false)
            {
                myini.IniWriteValue("OP_Mode", "SensorTestStation", "Module_Mode");
            }
        }
    }
}
