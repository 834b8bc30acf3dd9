/*
 * Holds the analysis tool's process-wide settings, thresholds and lookup tables in static fields,
 * and loads them from INI files. ReadToolSettingINI reads config\AnalyzerSetting.ini into the
 * outlier, margin, V3 uniformity and default block settings. When the profile file exists, it then
 * calls GetProfileDetail, which fills a Threshold through Get_keyString, Get_keyVal and
 * GetNodeVal. CreateTestItem groups the test item keys by section, and GenTestItemInfo records
 * each key's grid size; GenTestItemInfo needs m_TestItemInfo, which ReadToolSettingINI creates.
 * Smaller helpers round values, turn percentage tolerances into limits, read enum descriptions,
 * and show messages in a dialog or on the console according to m_run_ui.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;
using Ini = ThirdPartyTools;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Diagnostics;
using System.Reflection;


namespace GlobeVariable
{
    public class GBV
    {
        public const int EmptyBkIdx = 99;
        public const int WM_USER = 0x400;

        /// <summary>
        /// GetEnumDescription returns the Description string of each member; the numeric values 0
        /// to 4 are separate from those strings.
        /// </summary>
        public enum RawName_Define
        {
            [System.ComponentModel.Description("00001b")]
            Default = 0,

            [System.ComponentModel.Description("00010b")]
            Select = 1,

            [System.ComponentModel.Description("00100b")]
            Func = 2,

            [System.ComponentModel.Description("01000b")]
            MinValue = 3,


            [System.ComponentModel.Description("10000b")]
            MaxValue = 4,


        }
        /// <summary>
        /// Private window message ids, offset from WM_USER (0x400), the start of the Windows range
        /// for application-defined messages; for example, WM_UPDATA_NODE_CHART is 0x401 and
        /// WM_BY_GOLDEN_ENABLE is 0x40C.
        /// </summary>
        public enum WM_MSG
        {
            WM_UPDATA_NODE_CHART = WM_USER + 1,
            WM_CHANGE_RUN_BTN_STATUS = WM_USER + 2,
            WM_SHOW_FILE_NAME = WM_USER + 3,
            WM_LAYOUT_RADIOBUTTON = WM_USER + 4,
            WM_PLEASE_WAIT = WM_USER + 5,
            WM_UPDATA_ByNode_RADIO = WM_USER + 6,
            WM_DISABLE_PAGE = WM_USER + 7,
            WM_ENABLE_PAGE = WM_USER + 8,
            WM_BLOCK_ADD = WM_USER + 9,
            WM_BLOCK_MODIFY = WM_USER + 10,
            WM_ZERO_VALID_FILE_CNT = WM_USER + 11,
            WM_BY_GOLDEN_ENABLE = WM_USER + 12,


        }

        /// <summary>
        /// Filled by CreateTestItem: for each section, the keys whose enum name starts with that
        /// section's name.
        /// </summary>
        public static Dictionary<Enum_Section, List<key_info>> m_TestItemName;
        /// <summary>
        /// Created empty by ReadToolSettingINI and filled by GenTestItemInfo with one entry for
        /// every Enum_KeyName value.
        /// </summary>
        public static Dictionary<Enum_KeyName, TestItemInfo> m_TestItemInfo;
        /// <summary>
        /// One node's limits as read by GetNodeVal: itype, dmax and dmin come from the first three
        /// comma fields, and davg is -1 unless a Uniformity_Golden entry sets it.
        /// </summary>
        public class NodeDesc
        {
            public double davg;
            public int itype;
            public double dmax;
            public double dmin;
            public int reserve;
        }
        public enum _STATUS_
        {
            SENDING_FILE = 0,
            PROGRAM_SLAVE,
            RECONNECTING,
            SEARCH_DEV,
            FINISH,
            SWITCH_MODE,
            PROGRAM_FAIL,
            SHOW,
            HIDE,
        }
        /// <summary>
        /// Profile values filled by GetProfileDetail; integer fields read through Get_keyVal become
        /// -1 when their key is absent.
        /// </summary>
        public class Threshold
        {
            public string file;
            public string ProfileVer;
            public string ToolVer;
            public string ICType;
            public int block_ch_x;
            public int block_ch_y;
            public int iChannelX;
            public int iChannelY;
            public int ShortMaxThr;
            public int OpenMinThr;
            public int OpenAvg;
            public string strOpenMinThr;

            public int UniDataMaxTol;
            public int UniDataMinTol;
            public int UniWin1MaxTol;
            public int UniWin2MaxTol;
            public int MicAvgThr;
            public int MicRxThr;
            public int MicRxTol;
            public string TxDiff;
            public string RxDiff;
            public string TxDiff_E;
            public string RxDiff_E;
            /// <summary>
            /// Per test item, the node limits keyed by a running node index, as built by
            /// GetNodeVal.
            /// </summary>
            public Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> frame_spec;

            /// <summary>
            /// MemberwiseClone copies the fields only, so the copy and the original share the same
            /// frame_spec dictionary; changing node entries through one is seen by the other.
            /// </summary>
            public Threshold ShallowCopy()
            {
                return (Threshold)this.MemberwiseClone();
            }
        }
        /// <summary>
        /// Outlier ratios are percentages kept as plain numbers, so "15%" is stored as 15.
        /// </summary>
        public class Outlier
        {
            public bool Enable;
            public int CornerSz;
            public bool OutlierAlgEnable;
            public double uf_ratio;
            public double lf_ratio;
            public double uf_edge_ratio;
            public double lf_edge_ratio;

            public double autogen_uf_ratio;
            public double autogen_lf_ratio;
            public double autogen_uf_edge_ratio;
            public double autogen_lf_edge_ratio;

            public Outlier(string str_uf, string str_lf, string str_uf_edge, string str_lf_edge)
            {
                this.uf_ratio = Convert.ToDouble(str_uf.Trim().Replace("%", ""));
                this.lf_ratio = Convert.ToDouble(str_lf.Trim().Replace("%", ""));
                this.uf_edge_ratio = Convert.ToDouble(str_uf_edge.Trim().Replace("%", ""));
                this.lf_edge_ratio = Convert.ToDouble(str_lf_edge.Trim().Replace("%", ""));
            }
        }



        public static int m_cdc_x;
        public static int m_cdc_y;

        /// <summary>
        /// These handles start as IntPtr.Zero until other code assigns them.
        /// </summary>
        public static IntPtr CDCFormHandle = new IntPtr();
        public static IntPtr CDC_Wait_Handle = new IntPtr();
        public static IntPtr StatisticsFormHandle = new IntPtr();
        public static IntPtr panel_Wait_Handle = new IntPtr();


        public static bool m_is_v3 = false;

        public static bool m_have_bk = false;

        /// <summary>
        /// Kept exactly as given here; its use lies outside this class.
        /// </summary>
        public static int m_2315_2312 = 8192;

        public static bool m_AssignProfile = false;

        public static bool m_classfiy_byProfileName_en = false;

        public static bool m_BlockLayout_from_profile = false;

        /// <summary>
        /// Set from File_Maximum_Count in ReadToolSettingINI, with 999 when the key is missing.
        /// </summary>
        public static int m_maxfilecnt;

        public static Outlier m_OutlierSetting;

        public static CalcMargin m_Margin;

        public class V3_Uniformity_Threshold
        {
            public int Vref;
            public int Avg;
            public int Torrance;

            /// <summary>
            /// Built by ReadToolSettingINI from the V3_Uniformity_Threshold section, with defaults
            /// 4096, 4096 and 200.
            /// </summary>
            public V3_Uniformity_Threshold(int _Vref, int _Avg, int _Tor) { Vref = _Vref; Avg = _Avg; Torrance = _Tor; }
        };


        public static V3_Uniformity_Threshold m_V3_Uniform_Thr;
        public static Threshold m_UsedThr;
        public static Threshold m_PF_Thr;
        public static Threshold m_Log_Thr;

        /// <summary>
        /// Prefix for the tool's config folder path; ReadToolSettingINI appends
        /// config\AnalyzerSetting.ini to it.
        /// </summary>
        public static string m_upper_path = @"..\";
        public static Block_TH_FromIni m_blk_thr_def = new Block_TH_FromIni();

        public static string m_def_ini = "";
        public static bool m_run_ui = false;

        public static bool m_running = false;
        public static Stopwatch m_sw = new Stopwatch();

        public static AvgType m_avgtype = AvgType.ByNode;

        /// <summary>
        /// In UI mode only the icon decides the dialog style. In console mode, Error gets an
        /// "Error:" prefix and every other icon gets "Info :". The console text has no trailing
        /// newline, so back-to-back messages run together on one line.
        /// </summary>
        public static void MyMessageBox(string message, string title, MessageBoxIcon icon)
        {
            if (GBV.m_run_ui == true)
                MessageBoxEx.Show(message, title, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1);
            else
            {
                if (icon == MessageBoxIcon.Error)
                    Console.Write("Error: [" + title + "] " + "\r\n" + message);
                else
                    Console.Write("Info :[" + title + "] " + "\r\n" + message);
            }

        }

        /// <summary>
        /// Opens the INI file on each call and gives val the raw string, or "" when the key is
        /// absent.
        /// </summary>
        public static void Get_keyString(string filename, string section, string key, ref string val)
        {
            Ini.INI_Tool reader = new Ini.INI_Tool(filename);
            val = reader.IniReadValue(section, key, "");
        }
        public static void Get_keyVal(string filename, string section, string key, ref int val)
        {
            Ini.INI_Tool reader = new Ini.INI_Tool(filename);
            string str1 = reader.IniReadValue(section, key, "");

            // An absent or empty key is reported as -1, so callers cannot tell a missing key from
            // a stored -1.
            if (str1 == "")
            {
                val = -1;
            }
            else
            {
                // int.Parse throws on text that is not an integer, for example "10%" or "1.5".
                val = int.Parse(str1);
            }
        }
        /// <summary>
        /// Fills data[section] with node limits parsed from the profile lines matched for that
        /// section's key name. Each line holds nodes separated by ';', and each node is comma
        /// fields; only nodes with at least 4 fields count. Returns false, leaving data unchanged,
        /// when nothing matches.
        /// </summary>
        public static bool GetNodeVal(string profile, Enum_KeyName section, ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> data)
        {
            Ini.INI_Tool reader = new Ini.INI_Tool(profile);
            string keyname = "";
            // Some sections are looked up under a different profile name: RawDataMax under
            // Uniformity_RawData, and the two MicroOpen items under RX_Delta and TX_Avg_Delta. The
            // other listed items use their own enum name.
            switch (section)
            {
                case Enum_KeyName.Uniformity_RawDataMax:
                    keyname = Profile_SpecName.Uniformity_RawData.ToString();
                    break;
                case Enum_KeyName.Uniformity_Win1:
                case Enum_KeyName.Uniformity_Win2:
                case Enum_KeyName.Uniformity_TxDiff:
                case Enum_KeyName.Uniformity_RxDiff:
                case Enum_KeyName.Uniformity_Golden:
                    keyname = section.ToString();
                    break;
                case Enum_KeyName.MicroOpen_RXDelta:
                    keyname = Profile_SpecName.RX_Delta.ToString();
                    break;
                case Enum_KeyName.MicroOpen_TXAvgDelta:
                    keyname = Profile_SpecName.TX_Avg_Delta.ToString();
                    break;
            }


            List<string> str1 = reader.IniReadAllContains(keyname);
            if (str1 == null)
                return false;
            if (str1.Count == 0)
                return false;

            // Golden nodes do not get an entry of their own. Field 1 of the n-th golden node
            // becomes davg of the n-th Uniformity_RawDataMax node. So RawDataMax must already be
            // loaded with at least as many nodes, or the indexer throws KeyNotFoundException.
            if (section == Enum_KeyName.Uniformity_Golden)
            {
                // The index runs on across all matched lines, so nodes keep one sequence over
                // several lines.
                int iIndex = 0;

                foreach (string s in str1)
                {
                    List<string> lst_str = s.Split(';').ToList();

                    foreach (string s2 in lst_str)
                    {
                        string[] val = s2.Split(',');
                        if (val.Length >= 4)
                        {
                            var temp_desc = new GlobeVariable.GBV.NodeDesc();
                            data[Enum_KeyName.Uniformity_RawDataMax][iIndex++].davg = Convert.ToDouble(val[1]);
                        }
                    }
                }


            }
            else
            {
                // The old entry for this section is replaced only after the lookup has found
                // lines; a failed lookup keeps any earlier data.
                data[section] = new Dictionary<int, NodeDesc>();
                int iIndex = 0;

                // Example: the line "1,300,100,0;1,310,90,0" gives node 0 (type 1, max 300, min
                // 100) and node 1 (type 1, max 310, min 90), each with davg -1.
                foreach (string s in str1)
                {
                    List<string> lst_str = s.Split(';').ToList();

                    foreach (string s2 in lst_str)
                    {
                        string[] val = s2.Split(',');
                        if (val.Length >= 4)
                        {
                            var temp_desc = new GlobeVariable.GBV.NodeDesc();
                            temp_desc.itype = Convert.ToInt32(val[0]);
                            temp_desc.dmax = Convert.ToDouble(val[1]);
                            temp_desc.dmin = Convert.ToDouble(val[2]);
                            temp_desc.davg = -1;

                            data[section].Add(iIndex++, temp_desc);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Math.Round without a mode uses banker's rounding, so 2.345 rounds to 2.34 rather than
        /// 2.35, unlike MathRound0.
        /// </summary>
        public static double MathRound2(double val)
        {
            return Math.Round(val, 2);
        }
        /// <summary>
        /// Rounds halves away from zero: 2.5 gives 3 and -2.5 gives -3, where the default mode
        /// would give 2 and -2.
        /// </summary>
        public static double MathRound0(double val)
        {
            return Math.Round(val, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Reads the fixed keys of the profile into Thr, then loads node limits into
        /// Thr.frame_spec. Uniformity_RawDataMax is read before Uniformity_Golden because the
        /// golden pass writes davg into the RawDataMax nodes. The return values of GetNodeVal are
        /// ignored, so a missing section simply leaves frame_spec without that key, or with its
        /// earlier contents.
        /// </summary>
        public static void GetProfileDetail(string profile, ref Threshold Thr)
        {
            Get_keyString(profile, "System", "ProfileVersion", ref Thr.ProfileVer);
            Get_keyString(profile, "IC_Verify", "IC_Type", ref Thr.ICType);
            Get_keyVal(profile, "Panel_Info", "XChannel", ref Thr.iChannelX);
            Get_keyVal(profile, "Panel_Info", "YChannel", ref Thr.iChannelY);

            Get_keyVal(profile, "Block_Setting", "Width", ref Thr.block_ch_x);
            Get_keyVal(profile, "Block_Setting", "Height", ref Thr.block_ch_y);

            // Section names come from the Description of each Enum_Section member, or its name
            // when it has none.
            Get_keyVal(profile, GetEnumDescription(Enum_Section.Short_Test), "Max_Threshold", ref Thr.ShortMaxThr);
            Get_keyVal(profile, GetEnumDescription(Enum_Section.Open_Test), "Min_Threshold", ref Thr.OpenMinThr);
            Get_keyVal(profile, GetEnumDescription(Enum_Section.Open_Test), "Average", ref Thr.OpenAvg);

            Get_keyVal(profile, GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_RawData_Max_Threshold_Tolerance", ref Thr.UniDataMaxTol);
            Get_keyVal(profile, GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_RawData_Min_Threshold_Tolerance", ref Thr.UniDataMinTol);
            Get_keyVal(profile, GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_Win1_Max_Threshold_Tolerance", ref Thr.UniWin1MaxTol);
            Get_keyVal(profile, GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_Win2_Max_Threshold_Tolerance", ref Thr.UniWin2MaxTol);

            Get_keyVal(profile, GetEnumDescription(Enum_Section.MicroOpen_Test), "TX_Avg_Delta_Threshold", ref Thr.MicAvgThr);
            Get_keyVal(profile, GetEnumDescription(Enum_Section.MicroOpen_Test), "RX_Delta_Threshold", ref Thr.MicRxThr);
            Get_keyVal(profile, GetEnumDescription(Enum_Section.MicroOpen_Test), "RX_Delta_Threshold_Tolerance", ref Thr.MicRxTol);

            // The diff thresholds are kept as raw strings because they may carry a "%" sign.
            Get_keyString(profile, GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_RxDiff_Max_Threshold", ref Thr.RxDiff);
            Get_keyString(profile, GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_RxDiffEdge_Max_Threshold", ref Thr.RxDiff_E);
            Get_keyString(profile, GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_TxDiff_Max_Threshold", ref Thr.TxDiff);
            Get_keyString(profile, GetEnumDescription(Enum_Section.Uniformity_Test), "Uniformity_TxDiffEdge_Max_Threshold", ref Thr.TxDiff_E);


            // frame_spec is created only when absent, so on repeated calls with the same
            // Threshold, entries for sections missing from the new profile stay in place.
            if (Thr.frame_spec == null)
                Thr.frame_spec = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();

            GBV.GetNodeVal(profile, Enum_KeyName.Uniformity_RawDataMax, ref Thr.frame_spec);
            GBV.GetNodeVal(profile, Enum_KeyName.Uniformity_Win1, ref Thr.frame_spec);
            GBV.GetNodeVal(profile, Enum_KeyName.Uniformity_Win2, ref Thr.frame_spec);
            GBV.GetNodeVal(profile, Enum_KeyName.MicroOpen_RXDelta, ref Thr.frame_spec);
            GBV.GetNodeVal(profile, Enum_KeyName.MicroOpen_TXAvgDelta, ref Thr.frame_spec);

            GBV.GetNodeVal(profile, Enum_KeyName.Uniformity_Golden, ref Thr.frame_spec);
            GBV.GetNodeVal(profile, Enum_KeyName.Uniformity_TxDiff, ref Thr.frame_spec);
            GBV.GetNodeVal(profile, Enum_KeyName.Uniformity_RxDiff, ref Thr.frame_spec);
        }

        /// <summary>
        /// Clears and rebuilds m_TestItemInfo with one size entry per Enum_KeyName value;
        /// m_TestItemInfo must already exist, as ReadToolSettingINI creates it.
        /// </summary>
        public static void GenTestItemInfo(int ori_xSize, int ori_ySize)
        {
            GBV.m_TestItemInfo.Clear();

            foreach (Enum_KeyName sec in Enum.GetValues(typeof(Enum_KeyName)))
            {
                var a = new TestItemInfo();
                judgy_testItem_size(sec, ori_xSize, ori_ySize, ref a.Xch, ref a.Ych);
                GBV.m_TestItemInfo.Add(sec, a);
            }

        }

        /// <summary>
        /// Derives an item's grid size from the panel's channel counts. Example with ori 10 x 20:
        /// Win1 and TxDiff give 10 x 19, Win2 gives 9 x 19, RxDiff and RXDelta give 9 x 20,
        /// Open_Avg gives 1 x 20, and TXAvgDelta gives 1 x 19.
        /// </summary>
        public static void judgy_testItem_size(Enum_KeyName type, int ori_xSize, int ori_ySize, ref int xSize, ref int ySize)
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

                // Y-direction short items are laid out as one row, with the Y channel count as
                // their width: 20 x 1 in the example.
                case Enum_KeyName.Short_YSLK:
                case Enum_KeyName.Short_YLK:
                case Enum_KeyName.Short_YDiff:
                    xSize = ori_ySize;
                    ySize = 1;
                    break;
                case Enum_KeyName.Open_Normal:
                case Enum_KeyName.Uniformity_RawDataMax:
                case Enum_KeyName.Uniformity_RawDataMin:
                case Enum_KeyName.Uniformity_Golden:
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
                // Keys not listed get a 0 x 0 size.
                default:
                    ySize = 0;
                    xSize = 0;
                    break;
            }
        }
        /// <summary>
        /// Returns the member's Description attribute, or its name. A value that is not a defined
        /// member makes ToString give a number, so GetField returns null and fi.GetCustomAttributes
        /// throws NullReferenceException.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
        /// <summary>
        /// Turns a percentage tolerance into a limit around base_val, rounded to 2 decimals.
        /// Example: 10 and 200 give 220 as the upper limit and 180 as the lower.
        /// </summary>
        public static double ConvertPercentage2Value(double percentage, double base_val, bool is_max)
        {
            if (is_max)
                return MathRound2(((1 + percentage / 100) * base_val));
            else
                return MathRound2((1 - percentage / 100) * base_val);
        }

        /// <summary>
        /// Reads the tool settings into the static fields and fills the ref outputs for display.
        /// Returns false only when AnalyzerSetting.ini is not found; parse errors in its values
        /// throw. m_run_ui must be set before the call, because it decides whether profilePath is
        /// read from the INI or kept from the caller.
        /// </summary>
        public static bool ReadToolSettingINI(ref string logPath, ref string profilePath, ref string profile_ver, ref string channel)
        {
            // Replaces m_PF_Thr and m_TestItemInfo on every call, dropping any earlier profile
            // data and item sizes.
            m_PF_Thr = new Threshold();
            m_TestItemInfo = new Dictionary<Enum_KeyName, TestItemInfo>();
            m_PF_Thr.ShortMaxThr = 0;
            m_PF_Thr.OpenMinThr = 0;

            Ini.INI_Tool ini_tool = new Ini.INI_Tool(m_upper_path + @"config\AnalyzerSetting.ini");

            if (ini_tool.FilePath == "")
            {
                MyMessageBox(m_upper_path + "AnalyzerSetting.ini was not found", "Tool setting", MessageBoxIcon.Error);
                return false;
            }

            string Section = "Tool_Setting";

            if (m_run_ui == true)
            {
                profilePath = ini_tool.IniReadValue(Section, "Profile Path", " ");
            }

            logPath = ini_tool.IniReadValue(Section, "Log_Path", AppDomain.CurrentDomain.BaseDirectory);
            m_maxfilecnt = ini_tool.IniReadInt(Section, "File_Maximum_Count", 999);
            m_blk_thr_def.iXch = Int16.Parse(ini_tool.IniReadValue(Section, "Width", "45"));
            m_blk_thr_def.iYch = Int16.Parse(ini_tool.IniReadValue(Section, "Height", "23"));

            Section = "Outlier_Detection_Setting";
            m_OutlierSetting = new Outlier(ini_tool.IniReadValue(Section, "UF_Ratio", "0%"),
                                            ini_tool.IniReadValue(Section, "LF_Ratio", "0%"),
                                            ini_tool.IniReadValue(Section, "UF_Edge_Ratio", "0%"),
                                            ini_tool.IniReadValue(Section, "LF_Edge_Ratio", "0%"));
            // Only the exact text "True" enables a flag; "true" or "1" leave it false.
            m_OutlierSetting.Enable = ini_tool.IniReadValue(Section, "Enable", "False") == "True" ? true : false;
            m_OutlierSetting.OutlierAlgEnable = ini_tool.IniReadValue(Section, "OutlierAlg", "False") == "True" ? true : false;
            m_OutlierSetting.CornerSz = ini_tool.IniReadInt(Section, "CornerSize", 1);
            m_OutlierSetting.autogen_uf_ratio = Convert.ToDouble(ini_tool.IniReadValue(Section, "AutoGen_UF_Ratio", "0%").Trim().Replace("%", ""));
            m_OutlierSetting.autogen_uf_edge_ratio = Convert.ToDouble(ini_tool.IniReadValue(Section, "AutoGen_Edge_UF_Ratio", "0%").Trim().Replace("%", ""));
            m_OutlierSetting.autogen_lf_ratio = Convert.ToDouble(ini_tool.IniReadValue(Section, "AutoGen_LF_Ratio", "0%").Trim().Replace("%", ""));
            m_OutlierSetting.autogen_lf_edge_ratio = Convert.ToDouble(ini_tool.IniReadValue(Section, "AutoGen_Edge_LF_Ratio", "0%").Trim().Replace("%", ""));

            Section = "Calc_Margin_Files";
            m_Margin = new CalcMargin();
            m_Margin.Enable = ini_tool.IniReadValue(Section, "Enable", "False") == "True" ? true : false;
            m_Margin.CornerSz = ini_tool.IniReadInt(Section, "CornerSize", 1);

            // Margin points are written as "(x,y)" pairs separated by ';'. Example: "(1,2)" splits
            // into "(1" and "2)", and once the parentheses are stripped this gives X=1, Y=2.
            string Point_Arry = ini_tool.IniReadValue(Section, "Pnts", "(1,1);(1,2);(1,3);(2,1);(2,2);(2,3);(3,1);(3,2);(3,3)");
            var ab = ";";
            string[] pnts = Point_Arry.Split(ab.ToCharArray());


            foreach (var _pnt in pnts)
            {
                // An empty entry, such as one after a trailing ';', ends the loop, so any points
                // after it are ignored.
                if (_pnt == "")
                    break;

                // An entry with no comma makes strPoint[1] throw IndexOutOfRangeException, and
                // Int16.Parse throws on text that is not a number.
                string[] strPoint = _pnt.Split(',');
                PointD t_pnt = new PointD(0, 0);
                t_pnt.X = Int16.Parse(strPoint[0].Replace("(", "").Replace(")", ""));
                t_pnt.Y = Int16.Parse(strPoint[1].Replace("(", "").Replace(")", ""));
                m_Margin.Pnts.Add(t_pnt);
            }

            m_Margin.WorstCnt = ini_tool.IniReadInt(Section, "Worst_Count", 1);

            Section = "V3_Uniformity_Threshold";
            m_V3_Uniform_Thr = new V3_Uniformity_Threshold(
                                                                   ini_tool.IniReadInt(Section, "Vref", 4096),
                                                                   ini_tool.IniReadInt(Section, "Avg", 4096),
                                                                   ini_tool.IniReadInt(Section, "Torrance", 200)
                                                                  );

            // Default block thresholds; the corner size, Uni_Win1, Uni_Win2 and MicroRX are parsed
            // as Int16 and throw on text that is not a number.
            Section = "Block_Setting_Default";

            m_blk_thr_def.icor_sz = Int16.Parse(ini_tool.IniReadValue(Section, "CornerSize", "1"));

            string strVal = ini_tool.IniReadValue(Section, "Uni_RawData", "100");
            // The first comma field becomes the max and the last becomes the min. Example:
            // "(120,80)" gives "120" and "80", while a single value such as "100" is used for
            // both.
            string[] temp = strVal.Split(',');
            m_blk_thr_def.unimax = temp[0].Replace("(", "").Replace(")", "");
            m_blk_thr_def.unimin = temp[temp.Length - 1].Replace("(", "").Replace(")", "");

            strVal = ini_tool.IniReadValue(Section, "Uni_RawData_Edge", "100");
            temp = strVal.Split(',');
            m_blk_thr_def.unimax_e = temp[0].Replace("(", "").Replace(")", "");
            m_blk_thr_def.unimin_e = temp[temp.Length - 1].Replace("(", "").Replace(")", "");

            // These percentage thresholds are kept as raw strings, "%" included.
            m_blk_thr_def.open = ini_tool.IniReadValue(Section, "Open", "50%");
            m_blk_thr_def.rxdiff = ini_tool.IniReadValue(Section, "RX_Diff", "10%");
            m_blk_thr_def.rxdiff_e = ini_tool.IniReadValue(Section, "RX_Diff_Edge", "15%");
            m_blk_thr_def.txdiff = ini_tool.IniReadValue(Section, "TX_Diff", "10%");
            m_blk_thr_def.txdiff_e = ini_tool.IniReadValue(Section, "TX_Diff_Edge", "15%");
            m_blk_thr_def.win1_max = Int16.Parse(ini_tool.IniReadValue(Section, "Uni_Win1", "100"));
            m_blk_thr_def.win2_max = Int16.Parse(ini_tool.IniReadValue(Section, "Uni_Win2", "50"));
            m_blk_thr_def.microrx_max = Int16.Parse(ini_tool.IniReadValue(Section, "MicroRX", "500"));

            // A profile path that does not exist leaves m_PF_Thr unfilled, with an empty file, and
            // reports N/A for the version and channels.
            if (!System.IO.File.Exists(profilePath))
            {
                profile_ver = string.Format(" N/A");
                channel = string.Format("XChannel: N/A, YChannel:N/A");
                m_PF_Thr.file = "";
            }
            else
            {
                m_PF_Thr.file = profilePath;
                GetProfileDetail(m_PF_Thr.file, ref m_PF_Thr);
                // Example outputs: profile_ver "V1.2" and channel "IC type:X XChannel: 40,
                // YChannel:20", built from the values just read.
                profile_ver = string.Format("V{0}", m_PF_Thr.ProfileVer);
                channel = string.Format("IC type:{0} XChannel: {1}, YChannel:{2}", m_PF_Thr.ICType, m_PF_Thr.iChannelX.ToString(), m_PF_Thr.iChannelY.ToString());
            }

            return true;
        }
        /// <summary>
        /// Builds the title from the fixed tool name and the executing assembly's product version,
        /// joined by "_".
        /// </summary>
        public static string GetAppVersion()
        {
            string title = "WelroVik - Log Analysis Tool";
            Assembly currentAssem = Assembly.GetExecutingAssembly();

            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(currentAssem.Location);
            string version = fileVersion.ProductVersion;
            DateTime d = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).LastWriteTime;
            title = title + "_" + version;
            return title;
        }

        /// <summary>
        /// Builds m_TestItemName by matching each Enum_KeyName name's text before its first '_' to
        /// each Enum_Section name with "_Test" removed. Example: Uniformity_Win1 goes under
        /// Uniformity_Test, and MicroOpen_RXDelta goes under MicroOpen_Test. The name match is
        /// case-sensitive; the Enum.Parse back to Enum_Section ignores case.
        /// </summary>
        public static void CreateTestItem()
        {
            m_TestItemName = new Dictionary<Enum_Section, List<key_info>>();
            GBV.m_TestItemName.Clear();
            var sec_enums = Enum.GetNames(typeof(Enum_Section));

            foreach (var string_sec in sec_enums)
            {
                List<key_info> lst_keys = new List<key_info>();
                foreach (var u in Enum.GetValues(typeof(Enum_KeyName)))
                {
                    string[] t = u.ToString().Split('_');
                    if (string.Compare(t[0], string_sec.ToString().Trim().Replace("_Test", "")) == 0)
                    {
                        key_info temp_key = new key_info();
                        temp_key.key_idx = (Enum_KeyName)u;
                        temp_key.log_key_name = Utility.GetDescriptionFromEnumValue((Enum)temp_key.key_idx);
                        // data_exist starts false for every key.
                        temp_key.data_exist = false;
                        lst_keys.Add(temp_key);
                    }
                }
                // Every section gets an entry, with an empty list when no key name matches it.
                m_TestItemName.Add((Enum_Section)(int)Enum.Parse(typeof(Enum_Section), string_sec, true), lst_keys);
            }
        }
    }
}
