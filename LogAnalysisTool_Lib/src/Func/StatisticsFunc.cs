/*
 * Holds the state for one statistics pass over a set of logs: the parsed logs, a backup of raw
 * values, per-node results kept both before and after outlier removal, result views grouped by
 * node, block, profile and log, and per-type lists of files that failed to read. The constructor
 * allocates these containers and stores the helper objects it is given. Get_Log_Params takes the
 * first valid log, matches each of its lines against a table of section keys through Get_Value,
 * and writes the captured values into an INI file. GetLog_Thr_Default resets the global
 * GBV.m_Log_Thr from one log's header lines. GenLogThrSpecList then fills a uniform per-node
 * max/min spec for each data type, once per reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;

namespace LogAnalysisTool_Lib.Func
{
    public partial class StatisticsFunc
    {
        public BackgroundWorker m_bwReadAllFiles;

        // all logs
        public Dictionary<string, LogContent> m_AllLogs;
        // store origin data
        public Dictionary<string, Dictionary<Enum_KeyName, List<List<double>>>> m_ori_backup;

        // results sort by data
        public Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>> m_Res_NodeInfo;
        /// <summary>
        /// Same shape as m_Res_NodeInfo, but holds the per-node results computed before outliers
        /// are removed, so both views can be shown.
        /// </summary>
        public Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>> m_Res_NodeInfo_beforeOutlier;
        /// <summary>
        /// Array of three maps; the constructor creates only the array, so every slot is null until
        /// it is assigned.
        /// </summary>
        public Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>>[] m_Res_NodeInfo_Diff;
        public Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>>[] m_Res_NodeInfo_Diff_beforeOutlier;
        // results sort by filter
        public Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> m_Res_byNode;
        public Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> m_Res_byBlock;
        public Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> m_Res_byProfile;
        public Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> m_Res_byLog;
        public Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> m_Res_byNode_beforeOutlier;
        public Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> m_Res_byBlock_beforeOutlier;
        public Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> m_Res_byProfile_beforeOutlier;
        public Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> m_Res_byLog_beforeOutlier;

        //profile info
        public List<string> m_ProfileBuf;

        // loginfo & chargecurve
        public List<LogInfo> m_loginfo_db;
        public List<ChargeCurveInfo> m_chargecurve_db;
        public int m_chargecurve_db_id;
        public int m_loginfo_db_id;

        // files read fail
        public Dictionary<Enum_KeyName, List<string>> m_FailedFiles;

        // exception caught on statistics
        public string m_ErrMessage = "";

        public string m_LogPath;

        // recursive check
        private bool m_bRecuChk;

        // time
        public Stopwatch m_Time = new Stopwatch();

        // filter conditions
        public bool m_bPassFilter_open;
        public bool m_bPassFilter_short;
        public Error_Define m_error_condition;

        public bool m_bDataProcOK;
        public bool m_bAnalysisOK;
        public string m_strSORHexFilePath = "";

        // objects
        public BlockProcFunc m_Bkfunc;
        public NodeFunc m_Nodefunc;
        public OutliersFunc m_OLfunc;
        public TemplateProfile_Proc m_template_pro_proc;

        private bool m_bAlreadyGetSpecData_uni ;
        private bool m_bAlreadyGetSpecData_micro;

        public int m_DataFmtVaild_Cnt;

        /// <summary>
        /// The four helpers are kept as references to the caller's instances, so this class and its
        /// caller share their state. Both Diff arrays are created with three null slots; every
        /// other result map starts empty.
        /// </summary>
        public StatisticsFunc(ref BlockProcFunc bkfun, ref NodeFunc nodefun, ref OutliersFunc outliersfun, ref TemplateProfile_Proc goldenprofile_proc)
        {
            m_AllLogs = new Dictionary<string, LogContent>();
            m_ori_backup = new Dictionary<string, Dictionary<Enum_KeyName, List<List<double>>>>();

            m_Res_NodeInfo = new Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>>();
            // Three slots, each null until a result map is assigned to it.
            m_Res_NodeInfo_Diff = new Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>>[3];
            m_Res_byNode = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();
            m_Res_byBlock = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();
            m_Res_byProfile = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();
            m_Res_byLog = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();

            m_Res_NodeInfo_beforeOutlier = new Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>>();
            m_Res_NodeInfo_Diff_beforeOutlier = new Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>>[3];
            m_Res_byNode_beforeOutlier = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();
            m_Res_byBlock_beforeOutlier = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();
            m_Res_byProfile_beforeOutlier = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();
            m_Res_byLog_beforeOutlier = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();

            m_FailedFiles = new Dictionary<Enum_KeyName, List<string>>();
            m_ProfileBuf = new List<string>();

            this.m_Bkfunc = bkfun;
            this.m_Nodefunc = nodefun;
            this.m_OLfunc = outliersfun;
            this.m_template_pro_proc = goldenprofile_proc;
        }

        /// <summary>
        /// Reads the whole file into buf as lines. It returns false and leaves buf untouched if the
        /// file does not exist. On a read error it shows a message box and returns false instead of
        /// throwing.
        /// </summary>
        public bool LoadProfile(string strPath, ref List<string> buf)
        {
            if (!File.Exists(strPath))
            {
                return false;
            }

            INI_Tool_LAT ini_sup = new INI_Tool_LAT(strPath);

            try
            {
                // The second argument lets StreamReader detect the encoding from a byte order
                // mark.
                using (StreamReader stream = new StreamReader(strPath, true))
                {
                    // Splits only on CRLF and keeps empty entries. A file ending in CRLF therefore
                    // yields a final empty string, and a file that uses bare LF comes back as a
                    // single element.
                    buf = stream.ReadToEnd().Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                    stream.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                GBV.MyMessageBox(ex.Message, "LoadProfile-Exception", MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Tries to capture one value from a log line into item, whose keys are parameter names and
        /// whose values stay empty until found. It returns true on the first match, so one line
        /// fills at most one key, apart from the AAXmax/AAYmax mirror. A key that already has a
        /// value is skipped, so the first matching line wins. Example: "X_resolution , 20" gives
        /// val "20", writes X_resolution=20 and AAXmax=20, and marks both keys as filled.
        /// </summary>
        private bool Get_Value(INI_Tool_LAT ini, string line, string section, Dictionary<string, string> item)
        {
            for (int i = 0; i < item.Count(); i++)
            {
                // An empty value means this key has not been captured yet.
                if (item.ElementAt(i).Value == "")
                {

                        // This is a substring test on the line with spaces removed. Keys such as
                        // "Dump1," carry their comma, so the key text must be followed directly by
                        // a comma.
                        if (line.Trim().Replace(" ", "").Contains(item.ElementAt(i).Key))
                        {
                            // The value is the second comma-separated field, so a matching line
                            // without a comma is ignored.
                            if (line.Replace(" ", "").Split(',').Count() >= 2)
                            {
                                string val = line.Replace(" ", "").Split(',')[1].ToString();

                                // special process
                                if (item.ElementAt(i).Key == "Dump1," || item.ElementAt(i).Key == "Dump2," ||
                                    item.ElementAt(i).Key == "Short_PostIdle_L" || item.ElementAt(i).Key == "Short_PostIdle_H")
                                {
                                    // for fix hex format problem start
                                    if (!(val.Contains("0x") || val.Contains("0X")))
                                    {
                                        // A decimal value is turned into uppercase hex with a 0x
                                        // prefix, e.g. "10" becomes "0xA". Text that
                                        // Convert.ToInt16 cannot parse throws, and nothing in this
                                        // method catches it.
                                        val = "0x" + Convert.ToInt16(val).ToString("X");
                                    }
                                    // The INI key drops the trailing comma that was used only for
                                    // matching, so "Dump1," is written as "Dump1".
                                    ini.IniWriteValue(section, item.ElementAt(i).Key.Replace(",", ""), val);

                                }
                                else if (item.ElementAt(i).Key == "INI_FW_Ver" || item.ElementAt(i).Key == "New_FW_Ver")
                                {
                                    // Both source keys write the same FW_Ver entry, so whichever
                                    // of the two lines comes later in the log sets the final INI
                                    // value.
                                    ini.IniWriteValue(section, "FW_Ver", val);
                                }
                                else if (item.ElementAt(i).Key == "Old_FW_Ver")
                                {
                                    ini.IniWriteValue(section, "Dev_FW_Ver", val);
                                }
                                else if (item.ElementAt(i).Key.Contains('{'))    // for 2.4.5.x
                                {
                                    // Keys in braces are section markers. Finding one, as long as
                                    // the line has a comma, marks the whole section Enable=True
                                    // instead of storing a value.
                                    ini.IniWriteValue(section, "Enable", "True");
                                }
                                else if (item.ElementAt(i).Key == "I2C_INT_Pin_Test")    // for 2.4.5.x format change
                                {
                                    ini.IniWriteValue(section, "ID_Pin_Test", val);
                                }
                                else if (item.ElementAt(i).Key == "Sensor_ID_BitMask")                                   
                                {
                                    ini.IniWriteValue(section, "SensorID_BitMask", val);
                                }                                  
                                else if (item.ElementAt(i).Key == "Master_CRC" || item.ElementAt(i).Key == "Slave_CRC")  // fix if CRC content just contain 0x0000....
                                {
                                    // The CRC is stored as everything after "Key," with spaces
                                    // removed, so multiple comma-separated parts stay together.
                                    // item still records only the second field.
                                    ini.IniWriteValue(section, item.ElementAt(i).Key, line.Replace(" ", "").Replace(item.ElementAt(i).Key + ",", ""));
                                }
                                else
                                {                                    
                                    ini.IniWriteValue(section, item.ElementAt(i).Key, val);

                                    // fix ini x/y AA size
                                    if (item.ElementAt(i).Key == "X_resolution")
                                    {
                                        // The X resolution is mirrored into AAXmax in the INI and
                                        // in item. Because item now holds a value for AAXmax, a
                                        // later AAXmax line in the log no longer matches.
                                        ini.IniWriteValue(section, "AAXmax", val);
                                        item["AAXmax"] = val;
                                    }
                                    else if (item.ElementAt(i).Key == "Y_resolution")
                                    {
                                        ini.IniWriteValue(section, "AAYmax", val);
                                        item["AAYmax"] = val;
                                    }
                                }

                                item[item.ElementAt(i).Key] = val;
                                return true;
                            }
                        }
                }
            }
            return false;
        }

        /// <summary>
        /// Fills the INI through ini from the first log marked valid. It does nothing when there
        /// are no logs or none of them is valid.
        /// </summary>
        private void Get_Log_Params(INI_Tool_LAT ini)
        {
            string key = "";

            // find a effective log to get params
            foreach (KeyValuePair<string, LogContent> value in m_AllLogs)
            {
                if (value.Value.isValidFile)
                {
                    key = value.Key;
                    break;
                }
            }

            // An empty key means no valid log was found, so no parameters are written.
            if (key == "")  // all file format zip , subfoler , no files
                return;

            //log parameters and customer threshold
            {
                // Maps each section name to its parameter keys. Every captured value starts empty,
                // and Get_Value fills it in place as matching lines are found.
                Dictionary<string, Dictionary<string, string>> dic = new Dictionary<string, Dictionary<string, string>>
                {
                    {"System", new Dictionary<string,string>
                        {
                            {"ProtocolVersion", "" },
                            {"Interface", ""}
                        }
                    },
                    {"FW_Verify", new Dictionary<string,string>
                        {
                            {"{FW_Verify}",""},      // for 2.4.5.x
                            {"INI_FW_Ver","" },
                            {"FW_CheckOnly","" },
                            {"Bridge_HW_Reset","" },
                            {"Master_CRC","" },
                            {"Slave_CRC","" },
                            {"Block","" },
                            {"Slave_number", "" },
                            { "Dev_FW_Ver",""},
                            {"New_FW_Ver","" },
                            {"Old_FW_Ver","" }
                        }
                    },
                    {"IC_Verify", new Dictionary<string,string>
                        {
                            {"Interface", "" },
                            {"PID","" }
                        }
                    },
                    {"Panel_Info" ,new Dictionary<string,string>
                        {
                            {"X_resolution","" },
                            {"Y_resolution","" },
                            {"AAXmax","" },
                            {"AAYmax","" }
                        }
                    },
                    {"GPIO_Test", new Dictionary<string,string>
                        {
                            {"{GPIO_Test}",""},      // for 2.4.5.x
                            {"I2C_INT_Pin_Test","" },
                            {"ID_Pin_Test","" } ,
                            {"UART_Test","" },
                            {"SensorID_Test","" },
                            {"Sensor_ID_BitMask","" }
                        }
                    },
                    {"Short_Test",new Dictionary<string,string>
                        {
                            {"Frame_Count", "" },
                            {"Dump1,", "" },
                            {"Dump2,", "" },
                            {"VrefL","" },
                            {"KeyTX_Threshold","" },
                            {"KeyRX_Threshold","" },
                            {"Frequency_Auto_PostIdle","" },
                            {"Short_PostIdle_L","" },
                            {"Short_PostIdle_H","" }
                        }
                    },
                    {"Open_Test",new Dictionary<string, string>
                        {
                            {"Frame_Count","" },
                            {"Gain", "" },
                            {"GainRFB", "" },
                            {"AFE_RES_SEL", "" },
                            {"MC_FSEL", "" },
                            {"Frame", "" }
                        }
                    },
                    {"Uniformity_Test" , new Dictionary<string,string>
                        {
                            {"Uniformity_RawData_Max_Threshold_Tolerance","" },
                            {"Uniformity_RawData_Min_Threshold_Tolerance","" },
                            {"Uniformity_RawData_MinMax_Min_Threshold","" },
                        } },
                    {"Power_Test", new Dictionary<string, string>
                        {
                            {"{Power_Test}",""}          // for 2.4.5.x
                        }
                    },
                    {"MicroOpen_Test", new Dictionary<string, string>
                        {
                            {"{MicroOpen_Test}",""},
                            {"TX_Avg_Delta_Threshold_AvoidCorner", "" }
                        }
                    },
                    {"Drawing_Test", new Dictionary<string, string>
                        {
                            {"{Drawing_Test}",""}
                        }      // for 2.4.5.x
                    },
                    {"FW_Fixed", new Dictionary<string, string>
                        {
                            {"{FW_Fixed}",""}
                        }
                    }
                };

                {
                    List<string> buf = new List<string>();
                    // Parameters come only from this one log; values in the other logs are not
                    // read here.
                    ReadAllLines(m_AllLogs[key].full_fn, out buf);

                    foreach (string str in buf)
                    {
                        // Sections are tried one by one and the loop stops at the first that
                        // accepts the line. A key listed in two sections, such as Interface or
                        // Frame_Count, is stored in one section per line, and only after that
                        // section's entry is filled can a later line with the same key reach the
                        // other section.
                        foreach (KeyValuePair<string, Dictionary<string, string>> dic_use in dic)
                        {
                            if (Get_Value(ini, str, dic_use.Key, dic_use.Value))        // is parameter?
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the global log threshold object from one log. Its frame_spec map is created if
        /// missing or cleared if present, so GenLogThrSpecList will rebuild every spec afterward.
        /// Channel counts, profile version and IC type are copied from value, and the file name is
        /// reset to empty.
        /// </summary>
        public void GetLog_Thr_Default(LogContent value)
        {
            if (GBV.m_Log_Thr == null)
            {
                GBV.m_Log_Thr = new Threshold();
                GBV.m_Log_Thr.frame_spec = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();
            }
            else if (GBV.m_Log_Thr.frame_spec == null)
                GBV.m_Log_Thr.frame_spec = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();             
            else
                GBV.m_Log_Thr.frame_spec.Clear();

            GBV.m_Log_Thr.iChannelX = value.iChannelX;
            GBV.m_Log_Thr.iChannelY = value.iChannelY;

            GBV.m_Log_Thr.ProfileVer = value.PFVer;

            GBV.m_Log_Thr.file = "";

            GBV.m_Log_Thr.ICType = value.ICType;

            // fix default open NC set TH default value = 100  LAT version 322~ LAT version 324
            GBV.m_Log_Thr.strOpenMinThr = GBV.m_blk_thr_def.open;

            List<string> buf = new List<string>();
            ReadAllLines(value.full_fn, out buf);

            int start = 0;
            // GetRange is evaluated once while start is 0, so every line of the log is visited.
            foreach (string str in buf.GetRange(start, buf.Count - start))
            {
                // Spaces are removed before splitting, so "Min_Threshold , 50" gives the fields
                // "Min_Threshold" and "50".
                string[] strary = str.Trim().Replace(" ", "").Split(',');

                // The first field must equal the key exactly. For repeated keys the last line read
                // wins, except as noted for Max_Threshold.
                switch (strary[0])
                {
                    case "Max_Threshold":

                        // A maximum of 0 leaves the previous ShortMaxThr in place, e.g.
                        // "Max_Threshold,0" changes nothing while "Max_Threshold,3000" sets 3000.
                        if (Convert.ToInt32(strary[1]) != 0)        // ignore Max = 0
                            GBV.m_Log_Thr.ShortMaxThr = Convert.ToInt32(strary[1]);
                        break;
                    case "Min_Threshold":
                        GBV.m_Log_Thr.OpenMinThr = Convert.ToInt32(strary[1]);
                        break;
                    case "TX_Avg_Delta_Threshold":
                        GBV.m_Log_Thr.MicroAvgThr = Convert.ToInt32(strary[1]);
                        break;
                    case "Uniformity_TxDiff_Node_Tolerance":
                        GBV.m_Log_Thr.TxDiffTol = Convert.ToInt32(strary[1]);
                        break;
                    case "Uniformity_RxDiff_Node_Tolerance":
                        GBV.m_Log_Thr.RxDiffTol = Convert.ToInt32(strary[1]);
                        break;


                }
                start = buf.IndexOf(str) + 1;
            }
        }

        /// <summary>
        /// Builds a flat spec for one data type with one node per channel, keyed 0 to
        /// real_x*real_y-1, each node checked with the given max and min. Example: real_x=3 and
        /// real_y=2 give keys 0..5. A type whose spec is already filled is left as is, so the first
        /// call after GetLog_Thr_Default decides the values.
        /// </summary>
        private void GenLogThrSpecList(Enum_KeyName type, int real_x, int real_y, int max, int min)
        {
            if (!GBV.m_Log_Thr.frame_spec.ContainsKey(type))
            {
                Dictionary<int, NodeDesc> dic_tmp = new Dictionary<int, NodeDesc>();

                GBV.m_Log_Thr.frame_spec.Add(type, dic_tmp);
            }

            // A non-empty spec means this type was already generated since the last reset.
            if (GBV.m_Log_Thr.frame_spec[type].Count != 0)
                return;

            // If real_x*real_y is zero or negative, no nodes are added and the map stays empty, so
            // a later call will try again.
            for (int Layer = 0; Layer < real_x * real_y; Layer++)
            {
                NodeDesc ndtmp = new NodeDesc();
                ndtmp.itype = NodeType.Channel;
                ndtmp.dmax = max;
                ndtmp.dmin = min;
                ndtmp._checked = 1;

                if (GBV.m_Log_Thr.frame_spec[type] == null)
                    GBV.m_Log_Thr.frame_spec[type] = new Dictionary<int, NodeDesc>();

                GBV.m_Log_Thr.frame_spec[type].Add(Layer, ndtmp);
            }


        }

    }
}
