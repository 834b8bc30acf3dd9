/*
 * Holds the process-wide settings and thresholds for log analysis as static state, and the
 * routines that load them from INI files. ReadToolSettingINI must run first: it reads the tool's
 * AnalyzerSetting.ini into the outlier, margin and default block-threshold fields, creates the
 * test-item map and resets m_V3_Uniform_Thr. GetProfileDetail then reads a per-panel profile into
 * a Threshold and writes into that V3 object, with GetNodeVal parsing each node-list section into
 * frame_spec. GenTestItemInfo and judgy_testItem_size work out each test item's grid size from the
 * panel's channel counts, and set_blk_partition splits a grid into corner, edge and center blocks.
 * The rounding helpers, message output and INI getters are shared by the rest of the code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ThirdPartyTools;
using LogAnalysisTool_Lib.Func;


namespace LogAnalysisTool_Lib.Func
{
    public class GBV
    {
        /// <summary>
        /// Used as an array index into CalcMargin's logs_bynode and logs_byblock, so up_limit is
        /// slot 0 and down_limit is slot 1.
        /// </summary>
        public enum Margin_Group
        {
            up_limit,
            down_limit
        }
        public static bool m_display_ch = false;
        public static bool m_is_v3 = false;
        /// <summary>
        /// Set as a side effect of each GetProfileDetail call, true only when the profile's
        /// V3_BK_Enable value is exactly "True".
        /// </summary>
        public static bool m_have_bk = false;
        /// <summary>
        /// Relative path, so it resolves against the process's current directory;
        /// ReadToolSettingINI appends config\AnalyzerSetting.ini to it.
        /// </summary>
        public static string m_upper_path = @"..\";			//$ToolRoot$/..
        public static string m_files_collection_path = "";
        public static int[] m_y_scale = new int[2];

        /// <summary>
        /// When m_run_ui is false, MyMessageBox writes to the console instead of opening a dialog.
        /// </summary>
        public static bool m_fromITS = false;
        public static bool m_run_ui = false;
        /// <summary>
        /// Filled by ReadToolSettingINI from Tool_Setting; the profile path defaults to a single
        /// space and the log path to the application base directory.
        /// </summary>
        public static string histroy_profile = "";
        public static string histroy_logPath = "";
        public static bool m_running = false;
        public static Stopwatch m_sw = new Stopwatch();

        public const int Uni_RawData_Max = 4500;
        public const int Uni_RawData_Min = 500;
        /// <summary>
        /// Percentage strings are the defaults for outlier fences and block thresholds: AA values
        /// fill the UF/LF ratio arrays and the center block, Edge values fill the edge ratios and
        /// the outer blocks.
        /// </summary>
        public const string Uni_RawData_AA = "15%";
        public const string Uni_RawData_Edge = "20%";
        /// <summary>
        /// Window and micro-open limits are copied into m_blk_thr_def by ReadToolSettingINI.
        /// </summary>
        public const int Uni_Win1 = 200;
        public const int Uni_Win2 = 30;
        public const int MicroRx = 200;
        public const int MicroTxAvg = 200;
        public const string TxDiff_AA = "10%";
        public const string TxDiff_Edge = "15%";
        public const string RxDiff_AA = "10%";
        public const string RxDiff_Edge = "15%";
        public const int EmptyBkIdx = 99;

        public static bool m_bModify_BlockLayout_En = true;
        /// <summary>
        /// Rebuilt by ReadToolSettingINI with exactly three entries: Uniformity_RawDataMax,
        /// Uniformity_TxDiff and Uniformity_RxDiff.
        /// </summary>
        public static Dictionary<Enum_KeyName, Outlier> m_OutlierSetting = new Dictionary<Enum_KeyName, Outlier>();
        public static Threshold m_UsedThr = new Threshold();
        /// <summary>
        /// Profile thresholds: replaced by ReadToolSettingINI and filled by ShowProfileDetail_onUI
        /// through GetProfileDetail.
        /// </summary>
        public static Threshold m_PF_Thr = new Threshold();
        public static Threshold m_Log_Thr = new Threshold();
        public static AvgType m_avgtype = AvgType.ByNode;
        public static AvgType m_avgtype_second = AvgType.ByNode;

        /// <summary>
        /// Built by CreateTestItem, one key_info list per Enum_Section.
        /// </summary>
        public static Dictionary<Enum_Section, List<key_info>> m_TestItemName;
        /// <summary>
        /// Created by ReadToolSettingINI when null and filled by GenTestItemInfo, which needs it to
        /// exist already.
        /// </summary>
        public static Dictionary<Enum_KeyName, TestItemInfo> m_TestItemInfo;
        public static int m_cdc_x = 0;
        public static int m_cdc_y = 0;
        public static bool chk_recursive = false;
        public static IntPtr CDCFormHandle;
        public static IntPtr CDC_Wait_Handle;
        public static IntPtr StatisticsFormHandle;
        public static IntPtr panel_Wait_Handle;

        public static bool m_AssignProfile = false;
        public static bool m_classfiy_byProfileName_en = false;
        public static int m_maxfilecnt = 0;
        /// <summary>
        /// Built only on the first ReadToolSettingINI call while it is null, so later calls do not
        /// reread the Calc_Margin_Files section.
        /// </summary>
        public static CalcMargin m_Margin = null;

        public static Block_TH_FromIni m_blk_thr_def = new Block_TH_FromIni();
        /// <summary>
        /// Null until ReadToolSettingINI creates it; GetProfileDetail writes through it, so a
        /// profile can only be read after the tool settings.
        /// </summary>
        public static V3_Uniformity_Threshold m_V3_Uniform_Thr = null;
        public static string m_def_ini = "";
        /// <summary>
        /// In UI mode shows a modal OK dialog; otherwise writes "Error: [title]" or "Info :[title]"
        /// followed by a CRLF and the message to the console.
        /// </summary>
        public static void MyMessageBox(string message, string title, MessageBoxIcon icon)
        {
            if (m_run_ui)
            {
                MessageBoxEx.Show(message, title,MessageBoxButtons.OK,icon,MessageBoxDefaultButton.Button1);
            }
            else
            {
                if(icon == MessageBoxIcon.Error)
                    Console.Write("Error: [" + title + "] " + "\r\n" + message);
                else
                    Console.Write("Info :[" + title + "] " + "\r\n" + message);
            }
        }

        /// <summary>
        /// Opens the INI file on each call; a missing key yields "".
        /// </summary>
        public static void Get_keyString(string filename, string section, string key, ref string val) {
            INI_Tool_LAT ini = new INI_Tool_LAT(filename);
            val = ini.IniReadValue(section, key, "");
        }

        /// <summary>
        /// A missing or empty key gives 0; any other text goes through int.Parse, so a non-integer
        /// value throws FormatException.
        /// </summary>
        public static void Get_keyVal(string filename, string section, string key, ref int val)
        {
            INI_Tool_LAT ini = new INI_Tool_LAT(filename);
            string buff = ini.IniReadValue(section, key, "");
            if (buff == "")
            {
                val = 0;
                return;
            }
            val = int.Parse(buff);
        }

        /// <summary>
        /// Parses one node-list section of a profile into data[section], each node keyed 0, 1, 2…
        /// in reading order. Each line holds ';'-separated nodes with at least four comma fields:
        /// type, max, min, checked. For example "0,4500,500,1;1,4400,600,1;" gives two NodeDesc
        /// with dmax 4500 and 4400 and davg -1. Returns false when the section is missing or has no
        /// lines, except for Uniformity_Golden.
        /// </summary>
        public static bool GetNodeVal(string profile, Enum_KeyName section, ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> data)
        {
            INI_Tool_LAT ini = new INI_Tool_LAT(profile);
            string _temp_section = "";
            switch (section)
            {
                // Raw-data max nodes are stored in the INI under the plain section name
                // Uniformity_RawData, not under the enum's name.
                case Enum_KeyName.Uniformity_RawDataMax:
                    _temp_section = "Uniformity_RawData";// Uniformity_RawData Only use once.
                    break;
                case Enum_KeyName.Uniformity_Win1:
                case Enum_KeyName.Uniformity_Win2:
                case Enum_KeyName.Uniformity_TxDiff:
                case Enum_KeyName.Uniformity_RxDiff:
                case Enum_KeyName.Uniformity_Golden:

                    _temp_section = section.ToString();
                    break;
                case Enum_KeyName.MicroOpen_RXDelta:
                    // Micro-open sections are named by the enum's description text rather than by
                    // its identifier.
                    _temp_section = EnumTool_LAT.GetEnumDescription(Enum_KeyName.MicroOpen_RXDelta);
                    break;
                case Enum_KeyName.MicroOpen_TXAvgDelta:
                    _temp_section = EnumTool_LAT.GetEnumDescription(Enum_KeyName.MicroOpen_TXAvgDelta);
                    break;
            }

            List<string> keyname = ini.IniReadAllContains(_temp_section);
            if (keyname == null)
            {
                // A missing golden section is not an error: every RawDataMax node gets davg -1, so
                // data must already hold the RawDataMax entries.
                if (section == Enum_KeyName.Uniformity_Golden) {
                    for (int i = 0; i < data[Enum_KeyName.Uniformity_RawDataMax].Count(); i++) {
                        data[Enum_KeyName.Uniformity_RawDataMax][i].davg = -1;
                    }
                    return true;
                }
                else
                    return false;
            }
            if (keyname.Count == 0) {
                return false;
            }
            // Golden values are not stored under their own key; field 1 of each node becomes the
            // davg of the RawDataMax node at the same running position t. RawDataMax must
            // therefore be loaded first, and golden nodes beyond its count have no matching key.
            if (section == Enum_KeyName.Uniformity_Golden) {
                int t = 0;
                foreach (string line in keyname)
                {
                    string trim_line = line.TrimEnd(';');
                    List<string> _node = trim_line.Split(';').ToList();
                    foreach (string item in _node)
                    {
                        string[] description = item.Split(',');
                        // Entries with fewer than four fields, such as an empty piece between
                        // doubled ';', are skipped without advancing the index.
                        if (description.Length >= 4)
                        {
                            data[Enum_KeyName.Uniformity_RawDataMax][t++].davg = Convert.ToDouble(description[1]);
                        }
                    }

                }
            }
            else
            {
                // A fresh dictionary replaces any nodes a previous call stored for this section.
                data[section] = new Dictionary<int, NodeDesc>();
                int i = 0;
                foreach (string line in keyname)
                {
                    string trim_line = line.TrimEnd(';');
                    List<string> _node = trim_line.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    foreach (string item in _node)
                    {
                        string[] description = item.Split(',');
                        if (description.Length >= 4)
                        {
                            NodeDesc node = new NodeDesc();
                            node.itype = Convert.ToInt32(description[0]);
                            node.dmax = Convert.ToDouble(description[1]);
                            node.dmin = Convert.ToDouble(description[2]);
                            node._checked = Convert.ToInt32(description[3]);
                            node.davg = -1;
                            data[section].Add(i++, node);
                        }
                    }

                }



            }
            return true;
        }

        /// <summary>
        /// AwayFromZero sends midpoints outward, e.g. MathRoundN(1.125, 2) gives 1.13 and
        /// MathRound0(2.5) gives 3, where the default banker's rounding would give 1.12 and 2.
        /// </summary>
        public static double MathRoundN(double val, int N)
        {
            return Math.Round(val, N, MidpointRounding.AwayFromZero);
        }

        public static double MathRound2(double val)
        {
            return Math.Round(val, 2, MidpointRounding.AwayFromZero);
        }
        public static double MathRound0(double val)
        {
            return Math.Round(val, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Negative input clamps to 0 before rounding, e.g. -0.3 gives 0; non-negative values round
        /// like MathRoundN.
        /// </summary>
        public static double MathRoundN_ToPostive(double val, int N)
        {
            if (val < 0)
                return 0;
            return Math.Round(val, N, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The log name of a file list line ("TP[n],   name" or "TP[n],   value,    name"): its
        /// last comma field, trimmed. A line with no comma gives "".
        /// </summary>
        public static string GetFileName(string item)
        {
            // For "TP[3],   12,    a.log" the split gives three fields and the last, trimmed, is
            // "a.log".
            string[] split = item.Split(',');
            if (split.Length < 2)
                return "";
            return split[split.Length - 1].Trim();
        }

        /// <summary>
        /// Reads the Block_TH key as ';'-separated fields and returns the trimmed field at idx.
        /// Unless the key holds exactly nine fields after trailing ';' are dropped, default_val is
        /// returned; a missing key gives "", which splits into one field and so also falls back.
        /// idx must be 0–8 when nine fields exist.
        /// </summary>
        public static string Get_Block_TH_Val(string profile, string key, int idx, string default_val)
        {
            string val = "";
            GBV.Get_keyString(profile, "Block_TH", key, ref val);
            
            string trim_line = val.TrimEnd(';');
            string[] _node = trim_line.Split(';');
            if (_node.Count()!= 9)
            {
                return default_val;
            }
            else
                return _node[idx].Trim();
            
        }
        /// <summary>
        /// Fills Thr from a profile: header and channel values, scalar thresholds and tolerances,
        /// then the node tables in frame_spec, then the shared V3 uniformity values. Absent integer
        /// keys leave 0. Returns false only when the Uniformity_RawData node section is missing or
        /// empty. The other node sections' results are ignored, so those tables may simply be
        /// absent.
        /// </summary>
        public static bool GetProfileDetail(string profile, ref Threshold Thr)
        {
            GBV.Get_keyString(profile, "System", "ProfileVersion", ref Thr.ProfileVer);
            GBV.Get_keyString(profile, "IC_Verify", "IC_Type", ref Thr.ICType);
            GBV.Get_keyVal(profile, "Panel_Info", "XChannel", ref Thr.iChannelX);
            GBV.Get_keyVal(profile, "Panel_Info", "YChannel", ref Thr.iChannelY);
            GBV.Get_keyVal(profile, "Block_Setting", "Width", ref Thr.block_ch_x);
            GBV.Get_keyVal(profile, "Block_Setting", "Height", ref Thr.block_ch_y);
            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.Short_Test), "Max_Threshold", ref Thr.ShortMaxThr);
            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.Open_Test), "Min_Threshold", ref Thr.OpenMinThr);
            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.Open_Test), "Average", ref Thr.OpenAvg);

            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_RawData_Max_Threshold_Tolerance", ref Thr.UniDataMaxTol);
            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_RawData_Min_Threshold_Tolerance", ref Thr.UniDataMinTol);
            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_Win1_Max_Threshold_Tolerance", ref Thr.UniWin1MaxTol);
            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_Win2_Max_Threshold_Tolerance", ref Thr.UniWin2MaxTol);
            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.MicroOpen_Test), "TX_Avg_Delta_Threshold", ref Thr.MicroAvgThr);
            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.MicroOpen_Test), "RX_Delta_Threshold_Tolerance", ref Thr.MicroRxTol);

            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_TxDiff_Node_Tolerance", ref Thr.TxDiffTol);
            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_RxDiff_Node_Tolerance", ref Thr.RxDiffTol);

            string buff = "";
            GBV.Get_keyString(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "V3_BK_Enable", ref buff);
            if (buff == "True") {
                m_have_bk = true;
            }
            else {
                m_have_bk = false;
            }
           
            // Existing frame_spec entries are kept; each GetNodeVal call below replaces only its
            // own key.
            if (Thr.frame_spec == null)
            {
                Thr.frame_spec = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();
            }

            // RawDataMax has to be read before Uniformity_Golden, because the golden pass writes
            // davg into these nodes.
            if (!GetNodeVal(profile, Enum_KeyName.Uniformity_RawDataMax, ref Thr.frame_spec))
                return false;
            GetNodeVal(profile, Enum_KeyName.Uniformity_Win1, ref Thr.frame_spec);
            GetNodeVal(profile, Enum_KeyName.Uniformity_Win2, ref Thr.frame_spec);
            GetNodeVal(profile, Enum_KeyName.MicroOpen_RXDelta, ref Thr.frame_spec);
            GetNodeVal(profile, Enum_KeyName.MicroOpen_TXAvgDelta, ref Thr.frame_spec);
            GetNodeVal(profile, Enum_KeyName.Uniformity_Golden, ref Thr.frame_spec);
            GetNodeVal(profile, Enum_KeyName.Uniformity_TxDiff, ref Thr.frame_spec);
            GetNodeVal(profile, Enum_KeyName.Uniformity_RxDiff, ref Thr.frame_spec);
            //V3_Uniformity_Threshold
            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "V3_Uniformity_Vref", ref m_V3_Uniform_Thr.Vref);
            GBV.Get_keyVal(profile, EnumTool_LAT.GetEnumDescription(Enum_Section.Uniformity_Test), "V3_Uniformity_Tolerance", ref m_V3_Uniform_Thr.Tolerance);
            // A Vref of 0, meaning the key is absent or set to 0, falls back to 4096 when the IC
            // type string contains "251" and to 8192 otherwise.
            if (m_V3_Uniform_Thr.Vref == 0)
            {
                if (Thr.ICType.Contains("251"))
                    m_V3_Uniform_Thr.Vref = 4096;
                else
                    m_V3_Uniform_Thr.Vref = 8192;
            }
            // A zero or absent tolerance falls back to 200.
            if (m_V3_Uniform_Thr.Tolerance == 0)
            {
                m_V3_Uniform_Thr.Tolerance = 200;
            }

            return true;
        }


        /// <summary>
        /// Rebuilds m_TestItemInfo with one entry for every Enum_KeyName value, sized from the
        /// panel's channel counts. m_TestItemInfo must be non-null, which ReadToolSettingINI
        /// ensures.
        /// </summary>
        public static void GenTestItemInfo(
          int ori_xSize,
          int ori_ySize)
        {
            m_TestItemInfo.Clear();
            foreach (Enum_KeyName el_name in Enum.GetValues(typeof(Enum_KeyName)))
            {
                TestItemInfo _item = new TestItemInfo();
                judgy_testItem_size(el_name, ori_xSize, ori_ySize, ref _item.Xch, ref _item.Ych);
                m_TestItemInfo.Add(el_name, _item);
            }
        }

        /// <summary>
        /// Maps a test item to its grid size. Difference items lose one row or column, and per-axis
        /// items become one-dimensional. For a 10×8 panel: Win1 and TxDiff are 10×7, Win2 is 9×7,
        /// RxDiff and RXDelta are 9×8, TXAvgDelta is 1×7, Open_Avg is 1×8, X shorts are 10×1 and Y
        /// shorts are 8×1. Any other item gets 0×0.
        /// </summary>
        public static void judgy_testItem_size(
          Enum_KeyName type,
          int ori_xSize,
          int ori_ySize,
          ref int xSize,
          ref int ySize)
        {
            switch (type)
            {
                case Enum_KeyName.Uniformity_Win1:
                case Enum_KeyName.Uniformity_TxDiff:
                    xSize = ori_xSize;
                    ySize = ori_ySize - 1;
                    break;
                case Enum_KeyName.Uniformity_Win2:
                    xSize = ori_xSize - 1;
                    ySize = ori_ySize - 1;
                    break;
                case Enum_KeyName.Short_XSLK:
                case Enum_KeyName.Short_XLK:
                case Enum_KeyName.Short_XDiff:
                    xSize = ori_xSize;
                    ySize = 1;
                    break;
                case Enum_KeyName.Short_YSLK:
                case Enum_KeyName.Short_YLK:
                case Enum_KeyName.Short_YDiff:
                    // Y-axis short data is laid out as one row, so the Y channel count goes into
                    // xSize.
                    xSize = ori_ySize;
                    ySize = 1;
                    break;
                case Enum_KeyName.Open_Normal:
                case Enum_KeyName.Uniformity_RawDataMax:
                case Enum_KeyName.Uniformity_RawDataMin:
                case Enum_KeyName.Uniformity_Golden:
                case Enum_KeyName.P2P:
                    xSize = ori_xSize;
                    ySize = ori_ySize;
                    break;
                case Enum_KeyName.Open_Avg:
                    xSize = 1;
                    ySize = ori_ySize;
                    break;
                case Enum_KeyName.Uniformity_RxDiff:
                case Enum_KeyName.MicroOpen_RXDelta:
                    xSize = ori_xSize - 1;
                    ySize = ori_ySize;
                    break;
                case Enum_KeyName.MicroOpen_TXAvgDelta:
                    xSize = 1;
                    ySize = ori_ySize - 1;
                    break;
                default:
                    ySize = 0;
                    xSize = 0;
                    break;
            }
        }

        /// <summary>
        /// Turns a percentage band around base_val into an absolute limit rounded to two decimals.
        /// For example 15 with base 4000 gives 4600 as the upper limit and 3400 when is_max is
        /// false. The float literals are widened to double because percentage is a double.
        /// </summary>
        public static double ConvertPercentage2Value(double percentage, double base_val, bool is_max = true)
        {
            if(is_max)
                // percentage is tw percentage value which is up range from center value.
                return MathRound2((1.0f + percentage / 100.0f) * base_val);
            else					
                // percentage is tw percentage value which is lower range from center value.
                return MathRound2((1.0f - percentage / 100.0f) * base_val);
        }

        /// <summary>
        /// Loads AnalyzerSetting.ini into the shared state: history paths and file limit, per-item
        /// outlier fences, margin settings, a new V3 threshold object and the default block
        /// thresholds. Returns false only when the file is not found, after reporting it through
        /// MyMessageBox; otherwise true.
        /// </summary>
        public static bool ReadToolSettingINI()
        {
            m_PF_Thr = new Threshold();
            if (m_TestItemInfo == null)
            {
                m_TestItemInfo = new Dictionary<Enum_KeyName, TestItemInfo>();
            }
            m_PF_Thr.ShortMaxThr = 0;
            m_PF_Thr.OpenMinThr = 0;
            // Clearing first lets the Add calls below run again on a repeat load without
            // duplicate-key failures.
            if (GBV.m_OutlierSetting.Count != 0)
                m_OutlierSetting.Clear();
            INI_Tool_LAT ini = new INI_Tool_LAT(m_upper_path + @"config\AnalyzerSetting.ini");

            if (ini.FilePath == "")
            {
                MyMessageBox(m_upper_path + "AnalyzerSetting.ini was not found", "Tool setting", MessageBoxIcon.Error);
                return false;
            }

            string _section = "Tool_Setting";


            histroy_profile = ini.IniReadValue(_section, "Profile Path", " ");
            histroy_logPath = ini.IniReadValue(_section, "Log_Path", AppDomain.CurrentDomain.BaseDirectory);
            m_maxfilecnt = ini.IniReadInt(_section, "File_Maximum_Count", 999);

            _section = "Outlier_Detection_Setting";

            // Each ratio key holds up to three ';'-separated values for RawDataMax, TxDiff and
            // RxDiff in that order. Array.Copy overwrites only as many slots as the INI gives, so
            // "12%;" sets the first slot and leaves the other two at their defaults.
            string buff = ini.IniReadValue(_section, "UF_Ratio", "15%;15%;15%;");
            string[] UF_Ratio = new string[3] { Uni_RawData_AA, Uni_RawData_AA, Uni_RawData_AA };
            string trim_buff = buff.TrimEnd(';');
            string[] ratio_array = trim_buff.Split(';');
            Array.Copy(ratio_array, 0, UF_Ratio, 0, ratio_array.Count());

            buff = ini.IniReadValue(_section, "LF_Ratio", "15%;15%;15%;");
            string[] LF_Ratio = new string[3] { Uni_RawData_AA, Uni_RawData_AA, Uni_RawData_AA };
            trim_buff = buff.TrimEnd(';');
            ratio_array = trim_buff.Split(';');
            Array.Copy(ratio_array, 0, LF_Ratio, 0, ratio_array.Count());

           

            buff = ini.IniReadValue(_section, "UF_Edge_Ratio", "20%;20%;20%;");
            string[] UF_EdgeRatio = new string[3] { Uni_RawData_Edge, Uni_RawData_Edge, Uni_RawData_Edge };
            trim_buff = buff.TrimEnd(';');
            ratio_array = trim_buff.Split(';');
            Array.Copy(ratio_array, 0, UF_EdgeRatio, 0, ratio_array.Count());

            buff = ini.IniReadValue(_section, "LF_Edge_Ratio", "20%;20%;20%;");
            string[] LF_EdgeRatio = new string[3] { Uni_RawData_Edge, Uni_RawData_Edge, Uni_RawData_Edge };
            trim_buff = buff.TrimEnd(';');
            ratio_array = trim_buff.Split(';');
            Array.Copy(ratio_array, 0, LF_EdgeRatio, 0, ratio_array.Count());

            buff = ini.IniReadValue(_section, "CornerSize", "1;1;1;");
            string[] CornerSito = new string[3] { "1", "1", "1" };
            trim_buff = buff.TrimEnd(';');
            ratio_array = trim_buff.Split(';');
            Array.Copy(ratio_array, 0, CornerSito, 0, ratio_array.Count());


            buff = ini.IniReadValue(_section, "AutoGen_UF_Ratio", "30%;30%;30%;");
            string[] AG_UF_Ratio = new string[3] { "30%", "30%", "30%" };
            trim_buff = buff.TrimEnd(';');
            ratio_array = trim_buff.Split(';');
            Array.Copy(ratio_array, 0, AG_UF_Ratio, 0, ratio_array.Count());

            buff = ini.IniReadValue(_section, "AutoGen_Edge_UF_Ratio", "40%;40%;40%;");
            string[] AG_UF_EdgeRatio = new string[3] { "40%", "40%", "40%" };
            trim_buff = buff.TrimEnd(';');
            ratio_array = trim_buff.Split(';');
            Array.Copy(ratio_array, 0, AG_UF_EdgeRatio, 0, ratio_array.Count());


            buff = ini.IniReadValue(_section, "AutoGen_LF_Ratio", "30%;30%;30%;");
            string[] AG_LF_Ratio = new string[3] { "30%", "30%", "30%" };
            trim_buff = buff.TrimEnd(';');
            ratio_array = trim_buff.Split(';');
            Array.Copy(ratio_array, 0, AG_LF_Ratio, 0, ratio_array.Count());

            buff = ini.IniReadValue(_section, "AutoGen_Edge_LF_Ratio", "40%;40%;40%;");
            string[] AG_LF_EdgeRatio = new string[3] { "40%", "40%", "40%" };
            trim_buff = buff.TrimEnd(';');
            ratio_array = trim_buff.Split(';');
            Array.Copy(ratio_array, 0, AG_LF_EdgeRatio, 0, ratio_array.Count());

            // t selects the item: 0 is RawDataMax, 1 is TxDiff, 2 is RxDiff, matching the slot
            // order of the ratio arrays.
            Enum_KeyName _current = Enum_KeyName.Uniformity_RawDataMax;
            for (int t = 0; t < 3; t++)
            {
                if (t == 0)
                    _current = Enum_KeyName.Uniformity_RawDataMax;
                else if (t == 1)
                    _current = Enum_KeyName.Uniformity_TxDiff;
                else
                    _current = Enum_KeyName.Uniformity_RxDiff;

                m_OutlierSetting.Add(_current, new Outlier(UF_Ratio[t], LF_Ratio[t], UF_EdgeRatio[t], LF_EdgeRatio[t]));
                // A single OutlierAlg flag is shared by all three items, and only the exact text
                // "True" enables it.
                m_OutlierSetting[_current].OutlierAlgEnable = ini.IniReadValue(_section, "OutlierAlg", "False") == "True" ? true : false;
                // short.Parse throws on a non-numeric CornerSize entry.
                m_OutlierSetting[_current].CornerSz = short.Parse(CornerSito[t]);
                // AutoGen limits are stored as plain numbers with '%' removed, in the Fence_Limit
                // order upper, lower, upper edge, lower edge. For example, "30%" becomes 30.
                m_OutlierSetting[_current].AuotGen_Fence_Limit[0] = Convert.ToDouble(AG_UF_Ratio[t].Trim().Replace("%", ""));
                m_OutlierSetting[_current].AuotGen_Fence_Limit[2] = Convert.ToDouble(AG_UF_EdgeRatio[t].Trim().Replace("%", "")); ;
                m_OutlierSetting[_current].AuotGen_Fence_Limit[1] = Convert.ToDouble(AG_LF_Ratio[t].Trim().Replace("%", ""));
                m_OutlierSetting[_current].AuotGen_Fence_Limit[3] = Convert.ToDouble(AG_LF_EdgeRatio[t].Replace("%", ""));
            }

            // The Enable flags are per item and are set after the loop, because the entries must
            // exist first.
            buff = ini.IniReadValue(_section, "Uniformity_Enable", "False");
            m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax].Enable = buff == "True" ? true : false;
            buff = ini.IniReadValue(_section, "TxDiff_Enable", "False");
            m_OutlierSetting[Enum_KeyName.Uniformity_TxDiff].Enable = buff == "True" ? true : false;
            buff = ini.IniReadValue(_section, "RxDiff_Enable", "False");
            m_OutlierSetting[Enum_KeyName.Uniformity_RxDiff].Enable = buff == "True" ? true : false;



            //Calc margin files
            _section = "Calc_Margin_Files";
            if (m_Margin == null)
            {
                m_Margin = new CalcMargin();
                m_Margin.Enable = ini.IniReadValue(_section, "Enable", "False") == "True" ? true : false;
                m_Margin.CornerSz = ini.IniReadInt(_section, "CornerSize", 1);
                // Points are "(x,y)" pairs separated by ';'. Splitting "(1,2)" on ',' gives "(1"
                // and "2)", and stripping the parentheses leaves 1 and 2.
                string temp = ini.IniReadValue(_section, "Pnts", "(1,1);(1,2);(1,3);(2,1);(2,2);(2,3);(3,1);(3,2);(3,3)");
                string[] _pnts = temp.Split(';');
                string[] _pnt;
                PointD _pnt_pair;
                foreach (string _ele in _pnts)
                {
                    // An empty piece, such as after a trailing ';', ends the list; later pieces
                    // are ignored.
                    if (_ele == "")
                        break;

                    _pnt = _ele.Split(',');
                    _pnt_pair = new PointD(0, 0);
                    _pnt_pair.X = short.Parse(_pnt[0].Replace("(", "").Replace(")", ""));
                    _pnt_pair.Y = short.Parse(_pnt[1].Replace("(", "").Replace(")", ""));
                    m_Margin.Pnts.Add(_pnt_pair);
                }
                m_Margin.WorstCnt = ini.IniReadInt(_section, "Worst_Count", 1);
                // Both the node and block log lists need slots for the up and down limit groups
                // before any margin logs are added.
                m_Margin.logs_bynode[(int)Margin_Group.up_limit] = new List<string>();
                m_Margin.logs_bynode[(int)Margin_Group.down_limit] = new List<string>();
                m_Margin.logs_byblock[(int)Margin_Group.up_limit] = new List<string>();
                m_Margin.logs_byblock[(int)Margin_Group.down_limit] = new List<string>();
            }

            // A new object on each load drops the Vref and Tolerance values from any previously
            // read profile.
            m_V3_Uniform_Thr = new V3_Uniformity_Threshold();

            _section = "Block_Setting_Default";
            // Only CornerSize and Open come from the INI; every other default block threshold is
            // taken from the constants.
            m_blk_thr_def.icor_sz = short.Parse(ini.IniReadValue(_section, "CornerSize", "1"));
            m_blk_thr_def.open = ini.IniReadValue(_section, "Open", "50%");
            m_blk_thr_def.unimax = Uni_RawData_AA;
            m_blk_thr_def.unimin = Uni_RawData_AA;
            m_blk_thr_def.unimax_e = Uni_RawData_Edge;
            m_blk_thr_def.unimin_e = Uni_RawData_Edge;
            m_blk_thr_def.rxdiff = RxDiff_AA;
            m_blk_thr_def.rxdiff_e = RxDiff_Edge;
            m_blk_thr_def.txdiff = TxDiff_AA;
            m_blk_thr_def.txdiff_e = TxDiff_Edge;
            m_blk_thr_def.win1_max = Uni_Win1;
            m_blk_thr_def.win2_max = Uni_Win2;
            m_blk_thr_def.microrx_max = MicroRx;
            m_blk_thr_def.P2P_thr = 0;
            
            return true;
        }

        /// <summary>
        /// Sets m_PF_Thr from the profile and formats its version and channel strings for display.
        /// A missing file yields N/A text and clears m_PF_Thr.file. GetProfileDetail's result is
        /// not checked, so header values still show when the node tables fail to load.
        /// </summary>
        public static void ShowProfileDetail_onUI(string profile, ref string profile_ver, ref string channel)
        {
            if (!File.Exists(profile))
            {
                profile_ver = string.Format(" N/A");
                channel = string.Format("XChannel: N/A, YChannel:N/A");
                m_PF_Thr.file = "";
                return;
            }

            m_PF_Thr.file = profile;
            GetProfileDetail(m_PF_Thr.file, ref m_PF_Thr);
            profile_ver = string.Format("V{0}", m_PF_Thr.ProfileVer);
            channel = string.Format("IC type:{0} XChannel: {1}, YChannel:{2}", m_PF_Thr.ICType, m_PF_Thr.iChannelX.ToString(), m_PF_Thr.iChannelY.ToString());
        }

        /// <summary>
        /// Returns the product name joined by "_" to a ProductVersion. With is_dll true, the
        /// version comes from this library's own file. Otherwise it comes from
        /// LogAnalysis_Tool.exe, a relative path resolved against the current directory.
        /// </summary>
        public static string GetAppVersion(bool is_dll)
        {
            string proName = "WelroVik - Log Analysis Tool";
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Diagnostics.FileVersionInfo _file;

            if (is_dll)
            {
                _file = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
            }
            else
            {
                _file = System.Diagnostics.FileVersionInfo.GetVersionInfo("LogAnalysis_Tool.exe");
            }

            string version = _file.ProductVersion;
            var dateTime = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).LastWriteTime;
            proName = proName + "_" + version;
            return proName;
        }

        /// <summary>
        /// Groups every Enum_KeyName under the Enum_Section whose name, less "_Test", equals the
        /// key's text before its first '_'. For example, Uniformity_Test becomes "Uniformity" and
        /// takes Uniformity_Win1 and Uniformity_Golden. The match is case-sensitive, and a key
        /// whose prefix matches no section goes into no group.
        /// </summary>
        public static void CreateTestItem()
        {
            m_TestItemName = new Dictionary<Enum_Section, List<key_info>>();
            m_TestItemName.Clear();

            foreach (var item_name in Enum.GetNames(typeof(Enum_Section)))
            {
                var test_group = new List<key_info>();
                    foreach (var key_ele in Enum.GetValues(typeof(Enum_KeyName)))
                    {
                        string[] description = key_ele.ToString().Split('_');
                        if (string.Compare(description[0], item_name.ToString().Trim().Replace("_Test", "")) == 0)
                        {
                            var key_info = new key_info();
                            key_info.key_idx = (Enum_KeyName)key_ele;
                            // The log key name is the enum value's description text, with
                            // data_exist starting false.
                            key_info.log_key_name = Utility.GetDescriptionFromEnumValue(key_info.key_idx);
                            key_info.data_exist = false;
                            test_group.Add(key_info);
                        }

                    }
                // Enum.Parse turns the section name back into its enum value; every section gets a
                // list, even an empty one.
                m_TestItemName.Add((Enum_Section)Enum.Parse(typeof(Enum_Section), item_name, true), test_group);
            }

        }


        /// <summary>
        /// Appends blocks with 1-based inclusive channel ranges to _bkInfo.Partition. With
        /// m_blk_thr_def.icor_sz 0, one block covers the whole grid with the center thresholds.
        /// Otherwise it adds nine blocks, indexed 0–8 row by row from the top-left, with corner
        /// width c = icor_sz. Only the center block gets max/min; the corners and edges get
        /// max_e/min_e.
        /// </summary>
        public static void set_blk_partition(ref BlockInfo _bkInfo, string max, string min, string max_e, string min_e)
        {
            Block_Detail _blk_info = new Block_Detail();
            int idx = 0;
            if (m_blk_thr_def.icor_sz == 0)
            {
                _blk_info._idx = idx;
                _blk_info.sx = 1;
                _blk_info.sy = 1;
                _blk_info.ex = _bkInfo.Xch;
                _blk_info.ey = _bkInfo.Ych;
                _blk_info.thr.max_th = max;
                _blk_info.thr.min_th = min;
                _bkInfo.Partition.Add(_blk_info);
            }
            else
            {//corner
                _blk_info._idx = idx++;
                _blk_info.sx = 1;
                _blk_info.sy = 1;
                _blk_info.ex = m_blk_thr_def.icor_sz;
                _blk_info.ey = m_blk_thr_def.icor_sz;
                _blk_info.thr.max_th = max_e;
                _blk_info.thr.min_th = min_e;
                _bkInfo.Partition.Add(_blk_info);

                //edge_u
                _blk_info = new Block_Detail();
                _blk_info._idx = idx++;
                _blk_info.sx = m_blk_thr_def.icor_sz + 1;
                _blk_info.sy = 1;
                _blk_info.ex = _bkInfo.Xch - m_blk_thr_def.icor_sz;
                _blk_info.ey = m_blk_thr_def.icor_sz;
                _blk_info.thr.max_th = max_e;
                _blk_info.thr.min_th = min_e;
                _bkInfo.Partition.Add(_blk_info);

                //ico
                _blk_info = new Block_Detail();
                _blk_info._idx = idx++;
                // The top-right corner starts c channels before the last X channel, so it spans
                // exactly c columns.
                _blk_info.sx = _bkInfo.Xch - m_blk_thr_def.icor_sz + 1;
                _blk_info.sy = 1;
                _blk_info.ex = _bkInfo.Xch;
                _blk_info.ey = m_blk_thr_def.icor_sz;
                _blk_info.thr.max_th = max_e;
                _blk_info.thr.min_th = min_e;
                _bkInfo.Partition.Add(_blk_info);

                //edge_l
                _blk_info = new Block_Detail();
                _blk_info._idx = idx++;
                _blk_info.sx = 1;
                _blk_info.sy = m_blk_thr_def.icor_sz + 1;
                _blk_info.ex = m_blk_thr_def.icor_sz;
                _blk_info.ey = _bkInfo.Ych - m_blk_thr_def.icor_sz;
                _blk_info.thr.max_th = max_e;
                _blk_info.thr.min_th = min_e;
                _bkInfo.Partition.Add(_blk_info);

                //center
                _blk_info = new Block_Detail();
                _blk_info._idx = idx++;
                _blk_info.sx = m_blk_thr_def.icor_sz + 1;
                _blk_info.sy = m_blk_thr_def.icor_sz + 1;
                _blk_info.ex = _bkInfo.Xch - m_blk_thr_def.icor_sz;
                _blk_info.ey = _bkInfo.Ych - m_blk_thr_def.icor_sz;
                _blk_info.thr.max_th = max;
                _blk_info.thr.min_th = min;
                _bkInfo.Partition.Add(_blk_info);

                //edge_r
                _blk_info = new Block_Detail();
                _blk_info._idx = idx++;
                _blk_info.sx = _bkInfo.Xch - m_blk_thr_def.icor_sz + 1;
                _blk_info.sy = m_blk_thr_def.icor_sz + 1;
                _blk_info.ex = _bkInfo.Xch;
                _blk_info.ey = _bkInfo.Ych - m_blk_thr_def.icor_sz;
                _blk_info.thr.max_th = max_e;
                _blk_info.thr.min_th = min_e;
                _bkInfo.Partition.Add(_blk_info);

                //ico
                _blk_info = new Block_Detail();
                _blk_info._idx = idx++;
                _blk_info.sx = 1;
                // Bottom rows start at Ych - c + 1, mirroring the top edge, so the nine blocks
                // tile the grid without overlap when both dimensions exceed 2c.
                _blk_info.sy = _bkInfo.Ych - m_blk_thr_def.icor_sz + 1;
                _blk_info.ex = m_blk_thr_def.icor_sz;
                _blk_info.ey = _bkInfo.Ych;
                _blk_info.thr.max_th = max_e;
                _blk_info.thr.min_th = min_e;
                _bkInfo.Partition.Add(_blk_info);

                //edge_d
                _blk_info = new Block_Detail();
                _blk_info._idx = idx++;
                _blk_info.sx = m_blk_thr_def.icor_sz + 1;
                _blk_info.sy = _bkInfo.Ych - m_blk_thr_def.icor_sz + 1;
                _blk_info.ex = _bkInfo.Xch - m_blk_thr_def.icor_sz;
                _blk_info.ey = _bkInfo.Ych;
                _blk_info.thr.max_th = max_e;
                _blk_info.thr.min_th = min_e;
                _bkInfo.Partition.Add(_blk_info);

                //ico
                _blk_info = new Block_Detail();
                _blk_info._idx = idx++;
                _blk_info.sx = _bkInfo.Xch - m_blk_thr_def.icor_sz + 1;
                _blk_info.sy = _bkInfo.Ych - m_blk_thr_def.icor_sz + 1;
                _blk_info.ex = _bkInfo.Xch;
                _blk_info.ey = _bkInfo.Ych;
                _blk_info.thr.max_th = max_e;
                _blk_info.thr.min_th = min_e;
                _bkInfo.Partition.Add(_blk_info);

            }
        }
    }

}
