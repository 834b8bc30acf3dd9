/*
 * Part of StatisticsFunc that works on the logs held in m_AllLogs. It decides which logs are
 * usable and groups them by channel counts and IC type to pick one dominant group. It then rereads
 * the matching files to pull raw data and noise-frequency scan tables, and turns per-node and
 * per-block statistics into max/min limits. Classfiy_Log has to run before AnyValidFile_Exist and
 * CheckLogContent, because both index m_loginfo_db with m_loginfo_db_id and stop with
 * ClassifyLogFail when it is empty. Calc_BlockAvg and Find_Deviation_MaxMin_thr fill the shared
 * result tables (by node, block, profile and log, each with a before-outlier copy), and check
 * failures are recorded in m_error_condition next to the boolean results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;
using System.Text.RegularExpressions;
using System.Management;
using System.Reflection;
using System.Xml.Serialization;

namespace LogAnalysisTool_Lib
{
    namespace Func
    {
        public partial class StatisticsFunc
        {
            #region "ParseLog_At_One_Timing"
            /// <summary>
            /// For each block of the partition, takes the largest value of each of the four
            /// threshold slots over the block's nodes and stores it on the block. It then writes
            /// limits into the result tables for every node in the block. Slot 0 feeds the by-node
            /// table, slot 1 the by-block table, slot 2 the by-profile table and slot 3 the by-log
            /// table. The do_beforeOutlier flag picks the _beforeOutlier tables instead of the
            /// normal ones.
            /// </summary>
            public void Find_Deviation_MaxMin_thr(bool do_beforeOutlier, Enum_KeyName type, Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>> NodeInfo, ref Dictionary<Enum_KeyName, BlockInfo> BlockInfo)
            {
                // With no node data for this type, the blocks and result tables are left
                // untouched.
                if (NodeInfo[type].Count() == 0) return;

                // Xch is the row width used to turn block coordinates into node keys.
                int Xch = BlockInfo[type].Xch;
                foreach (Block_Detail block in BlockInfo[type].Partition)
                {
                    // The running maxima start at 0, so a negative node threshold never lowers a
                    // block threshold below 0.
                    double[] block_max_th = new double[4]; double[] block_min_th = new double[4];
                    for (int i = 0; i < 4; i++)
                    {
                        block_max_th[i] = 0;
                        block_min_th[i] = 0;
                    }

                    // Block bounds are 1-based and inclusive; subtracting 1 gives 0-based rows and
                    // columns. For example, Xch = 10, sx = 1, ex = 2, sy = ey = 3 visits nodes 20
                    // and 21.
                    for (int y = block.sy - 1; y <= block.ey - 1; y++)
                    {
                        for (int x = block.sx - 1; x <= block.ex - 1; x++)
                        {
                            // Row-major key into NodeInfo[type]; every key produced from the block
                            // bounds must exist in the dictionary.
                            int idx = Xch * y + x;
                            for (int ii = 0; ii < 4;ii++ )
                            {
                                if (block_max_th[ii] < NodeInfo[type][idx].thr.limit_max_th[ii])
                                    block_max_th[ii] = NodeInfo[type][idx].thr.limit_max_th[ii];
                                // The min slot is also maximised, so the block keeps the largest
                                // min-threshold percentage found among its nodes.
                                if (block_min_th[ii] < NodeInfo[type][idx].thr.limit_min_th[ii])
                                    block_min_th[ii] = NodeInfo[type][idx].thr.limit_min_th[ii];
                            }
                        }
                    }

                    // The block's thr is overwritten with these aggregates, so a second call on
                    // the same partition re-derives it from the node data.
                    for (int i = 0; i < 4; i++)
                    {
                        block.thr.limit_max_th[i] = block_max_th[i];
                        block.thr.limit_min_th[i] = block_min_th[i];
                    }

                    for (int y = block.sy - 1; y <= block.ey - 1; y++)
                    {
                        for (int x = block.sx - 1; x <= block.ex - 1; x++)
                        {
                            int idx = Xch * y + x;
                            // For raw-data maximum, the thresholds are percentages around each
                            // node's average. With davg = 1000, max slot = 10 and min slot = 5,
                            // the limits are 1000 * 1.10 = 1100 and 1000 * 0.95 = 950, rounded to
                            // 2 decimals by MathRoundN_ToPostive.
                            if (type == Enum_KeyName.Uniformity_RawDataMax)
                            {
                                if (do_beforeOutlier)
                                {
                                    // The block table uses the block-wide slot 1, while the node
                                    // table further down uses the block's slot 0 aggregate.
                                    m_Res_byBlock_beforeOutlier[type][idx].dmax_limit = GBV.MathRoundN_ToPostive(m_Res_byBlock_beforeOutlier[type][idx].davg * (1 + block.thr.limit_max_th[1] / 100.0), 2);
                                    m_Res_byBlock_beforeOutlier[type][idx].dmin_limit = GBV.MathRoundN_ToPostive(m_Res_byBlock_beforeOutlier[type][idx].davg * (1 - block.thr.limit_min_th[1] / 100.0), 2);
                                    m_Res_byNode_beforeOutlier [type][idx].dmax_limit = GBV.MathRoundN_ToPostive(m_Res_byNode_beforeOutlier [type][idx].davg * (1 + block.thr.limit_max_th[0] / 100.0), 2);
                                    m_Res_byNode_beforeOutlier [type][idx].dmin_limit = GBV.MathRoundN_ToPostive(m_Res_byNode_beforeOutlier [type][idx].davg * (1 - block.thr.limit_min_th[0] / 100.0), 2);
                                }
                                else
                                {
                                    m_Res_byBlock[type][idx].dmax_limit = GBV.MathRoundN_ToPostive(m_Res_byBlock[type][idx].davg * (1 + block.thr.limit_max_th[1] / 100.0), 2);
                                    m_Res_byBlock[type][idx].dmin_limit = GBV.MathRoundN_ToPostive(m_Res_byBlock[type][idx].davg * (1 - block.thr.limit_min_th[1] / 100.0), 2);
                                    m_Res_byNode [type][idx].dmax_limit = GBV.MathRoundN_ToPostive(m_Res_byNode [type][idx].davg * (1 + block.thr.limit_max_th[0] / 100.0), 2);
                                    m_Res_byNode [type][idx].dmin_limit = GBV.MathRoundN_ToPostive(m_Res_byNode [type][idx].davg * (1 - block.thr.limit_min_th[0] / 100.0), 2);
                                }
                                if (GBV.m_AssignProfile)
                                {
                                    if (do_beforeOutlier)
                                    {
                                        m_Res_byProfile_beforeOutlier[type][idx].dmax_limit = GBV.MathRoundN_ToPostive(m_Res_byProfile_beforeOutlier[type][idx].davg * (1 + block.thr.limit_max_th[2] / 100.0), 2);
                                        m_Res_byProfile_beforeOutlier[type][idx].dmin_limit = GBV.MathRoundN_ToPostive(m_Res_byProfile_beforeOutlier[type][idx].davg * (1 - block.thr.limit_min_th[2] / 100.0), 2);
                                    }
                                    else
                                    {
                                        m_Res_byProfile[type][idx].dmax_limit = GBV.MathRoundN_ToPostive(m_Res_byProfile[type][idx].davg * (1 + block.thr.limit_max_th[2] / 100.0), 2);
                                        m_Res_byProfile[type][idx].dmin_limit = GBV.MathRoundN_ToPostive(m_Res_byProfile[type][idx].davg * (1 - block.thr.limit_min_th[2] / 100.0), 2);
                                    }
                                    // frame_spec is always copied from m_Res_byProfile, in both
                                    // the before-outlier pass and the normal pass.
                                    GBV.m_PF_Thr.frame_spec[type][idx].dmax_limit = m_Res_byProfile[type][idx].dmax_limit;
                                    GBV.m_PF_Thr.frame_spec[type][idx].dmin_limit = m_Res_byProfile[type][idx].dmin_limit;
                                }
                            }
                            else if (type == Enum_KeyName.Uniformity_TxDiff || type == Enum_KeyName.Uniformity_RxDiff)
                            {
                                if (do_beforeOutlier)
                                {
                                    m_Res_byLog_beforeOutlier[type][idx].dmax_limit = NodeInfo[type][idx].thr.limit_max_th[3];
                                }
                                else
                                {
                                    m_Res_byLog[type][idx].dmax_limit = NodeInfo[type][idx].thr.limit_max_th[3];
                                }
                            }
                            else
                            {
                                // For all other types, the values are absolute limits, not
                                // percentages. The node table takes the node's own slot 0 and the
                                // block table takes the block's slot 1 aggregate, and only
                                // dmax_limit is written.
                                if (do_beforeOutlier)
                                {
                                    m_Res_byNode_beforeOutlier [type][idx].dmax_limit = NodeInfo[type][idx].thr.limit_max_th[0];
                                    m_Res_byBlock_beforeOutlier[type][idx].dmax_limit = block.thr.limit_max_th[1];
                                }
                                else
                                {
                                    m_Res_byNode [type][idx].dmax_limit = NodeInfo[type][idx].thr.limit_max_th[0];
                                    m_Res_byBlock[type][idx].dmax_limit = block.thr.limit_max_th[1];
                                }
                                if (GBV.m_AssignProfile)
                                {
                                    if (do_beforeOutlier)
                                    {
                                        // Before outliers are removed, the profile limit is the
                                        // node's own slot 2 value.
                                        m_Res_byProfile_beforeOutlier[type][idx].dmax_limit = NodeInfo[type][idx].thr.limit_max_th[2];
                                    }
                                    else
                                    {
                                        if (type == Enum_KeyName.Uniformity_RawDataMax)
                                        {
                                            m_Res_byProfile[type][idx].dmax_limit = block.thr.limit_max_th[2];
                                            GBV.m_PF_Thr.frame_spec[type][idx].dmax_limit = m_Res_byProfile[type][idx].dmax_limit;
                                            m_Res_byProfile[type][idx].dmin_limit = block.thr.limit_min_th[2];
                                            GBV.m_PF_Thr.frame_spec[type][idx].dmin_limit = m_Res_byProfile[type][idx].dmin_limit;
                                        }
                                        else
                                        {
                                            // In the normal pass, these types get -1 in both
                                            // profile limits and in the matching frame_spec entry.
                                            m_Res_byProfile[type][idx].dmax_limit = -1;
                                            m_Res_byProfile[type][idx].dmin_limit = -1;
                                            GBV.m_PF_Thr.frame_spec[type][idx].dmax_limit = -1;
                                            GBV.m_PF_Thr.frame_spec[type][idx].dmin_limit = -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Builds block partition maps and block averages for one type, then derives per-node
            /// thresholds into the result tables. The difference types (Tx/Rx diff) keep three
            /// extra node-info sets. Set 0 feeds the by-node table, set 1 is built here for the
            /// by-block table, and set 2 feeds the by-profile table.
            /// </summary>
            private void Calc_BlockAvg(Enum_KeyName type)
            {
                // The main node-info map is always filled first, because the emptiness test below
                // reads it.
                m_Bkfunc.FillthePartitionMap(type, ref m_Res_NodeInfo);
                if (type == Enum_KeyName.Uniformity_RxDiff || type == Enum_KeyName.Uniformity_TxDiff)
                {
                    // Set 2 is only filled when a profile is assigned, matching the later
                    // profile-only threshold step.
                    m_Bkfunc.FillthePartitionMap(type, ref m_Res_NodeInfo_Diff[0]);
                    if (GBV.m_AssignProfile)
                    { m_Bkfunc.FillthePartitionMap(type, ref m_Res_NodeInfo_Diff[2]); }
                }
                //Calculate Block Average Value
                if (m_Res_NodeInfo[type].Count() != 0)
                {
                    // Difference data for blocks is generated from all logs before block averages
                    // are computed from it into set 1. Set 1's partition map is filled only after
                    // CalcNodeAvg_Diff_using has written into it, and before thresholds are taken
                    // from it.
                    if (type == Enum_KeyName.Uniformity_RxDiff || type == Enum_KeyName.Uniformity_TxDiff)
                    {
                        // Create DataDiff for Block use only
                        m_Nodefunc.Gen_TxRxDiff(m_AllLogs, m_Res_byBlock, AvgType.ByBlock);
                        m_Nodefunc.CalcNodeAvg_Diff_using(type, m_AllLogs, ref m_Res_NodeInfo_Diff[1], ref m_Res_byBlock, AvgType.ByBlock);
                        m_Bkfunc.FillthePartitionMap(type, ref m_Res_NodeInfo_Diff[1]);
                    }
                    else
                    {
                        // For non-difference types, block averages come from the per-node results
                        // already present in m_Res_byNode.
                        m_Bkfunc.Calc_BlockAvg(type, m_Res_NodeInfo[type], m_Res_byNode[type], ref m_Res_byBlock);
                    }

                    //Calculate Node Max/Min thr using block Average value.
                    if (type == Enum_KeyName.Uniformity_RxDiff || type == Enum_KeyName.Uniformity_TxDiff)
                    {
                        // 20150820 : m_Res_byLog for log diff production spec
                        m_Nodefunc.Calc_OneNodeThr_byBlockParation(type, m_Res_NodeInfo[type], ref m_Res_byLog);
                        // Each difference series gets its own thresholds. The raw node info goes
                        // to the by-log table, set 0 to by-node and set 1 to by-block.
                        m_Nodefunc.Calc_OneNodeThr_byBlockParation(type, m_Res_NodeInfo_Diff[0][type], ref m_Res_byNode);
                        m_Nodefunc.Calc_OneNodeThr_byBlockParation(type, m_Res_NodeInfo_Diff[1][type], ref m_Res_byBlock);
                        // Profile thresholds are only calculated when a profile is assigned and
                        // the UI is running.
                        if (GBV.m_AssignProfile && GBV.m_run_ui)
                        {
                            m_Nodefunc.Calc_OneNodeThr_byBlockParation(type, m_Res_NodeInfo_Diff[2][type], ref m_Res_byProfile);
                        }
                    }
                    else
                    {
                        m_Nodefunc.Calc_OneNodeThr_byBlockParation(type, m_Res_NodeInfo[type], ref m_Res_byNode);
                    }
                }
                else if (type == Enum_KeyName.Uniformity_RxDiff || type == Enum_KeyName.Uniformity_TxDiff)
                {
                    // With no main node data, block data is still built when set 0 has entries.
                    // The by-log, by-node and by-profile thresholds below run either way.
                    if (m_Res_NodeInfo_Diff[0][type].Count() != 0)
                    {
                        // Create DataDiff for Block use only
                        m_Nodefunc.Gen_TxRxDiff(m_AllLogs, m_Res_byBlock, AvgType.ByBlock);
                        m_Nodefunc.CalcNodeAvg_Diff_using(type, m_AllLogs, ref m_Res_NodeInfo_Diff[1], ref m_Res_byBlock, AvgType.ByBlock);
                        m_Bkfunc.FillthePartitionMap(type, ref m_Res_NodeInfo_Diff[1]);
                        m_Nodefunc.Calc_OneNodeThr_byBlockParation(type, m_Res_NodeInfo_Diff[1][type], ref m_Res_byBlock);
                    }

                    // To Calculate Block Average Value for 4 series
                    m_Nodefunc.Calc_OneNodeThr_byBlockParation(type, m_Res_NodeInfo[type], ref m_Res_byLog);
                    m_Nodefunc.Calc_OneNodeThr_byBlockParation(type, m_Res_NodeInfo_Diff[0][type], ref m_Res_byNode);
                    if (GBV.m_AssignProfile && GBV.m_run_ui)
                    {
                        m_Nodefunc.Calc_OneNodeThr_byBlockParation(type, m_Res_NodeInfo_Diff[2][type], ref m_Res_byProfile);
                    }
                }
            }

            //return TRUE - Normal, FALSE - Useless log need to be delete
            private bool ThreadReadAllFiles(string file, LogContent log)
            {
                // ReadAllLines fills log.content directly through the out argument.
                bool bPass = ReadAllLines(file, out log.content);
                // A failed read sets LoadFile; a successful read leaves any earlier error
                // condition as it was.
                if (bPass == false)
                    m_error_condition = Error_Define.LoadFile;                         
                return bPass;
            }

            /// <summary>
            /// Picks the default module profile under the Profile folder above the working path. If
            /// that file is missing, the Module_Mode subfolder path is used, without checking
            /// whether that one exists.
            /// </summary>
            public void GetDefaultProfileName()
            {
                GBV.m_def_ini = GBV.m_upper_path + @"Profile\Module_Default.ini";
                if (File.Exists(GBV.m_def_ini) == false) GBV.m_def_ini = GBV.m_upper_path + @"Profile\Module_Mode\Module_Default.ini";
            }

            /// <summary>
            /// Runs when the background file-reading worker finishes. It only acts when a UI is
            /// present, sending a synchronous message that tells the statistics form to update its
            /// run button state.
            /// </summary>
            unsafe private void bw_WorkerCompleted_ReadAllFiles(object sender, RunWorkerCompletedEventArgs e)
            {
                if (GBV.m_run_ui)
                {
                    Win32API.SendMessage(GBV.StatisticsFormHandle, WM_MSG.WM_CHANGE_RUN_BTN_STATUS, (IntPtr)(0), (IntPtr)(0));
                }
            }

            /// <summary>
            /// Writes one CSV row per log with a valid data format: the file name and the largest
            /// P2P value across all of that log's P2P rows.
            /// </summary>
            public void Get_P2P_Max()
            {
                string csv_str = "";
                foreach (KeyValuePair<string, LogContent> log in m_AllLogs)
                {
                    if (log.Value.data_fmt_ok)
                    {
                        double dmax;
                        // dmax starts at 0, so a log whose P2P values are all negative reports 0.
                        dmax = 0;
                        csv_str += log.Value.fn + ",";
                        // The column count is taken from the first P2P row and used for every row.
                        int data_num = log.Value.RawData_Set[Enum_KeyName.P2P][0].Count;
                        for (int i = 0, num_of_data = log.Value.RawData_Set[Enum_KeyName.P2P].Count; i < num_of_data; i++)
                        {
                            for (int j = 0; j < data_num; j++)
                            {
                                double res = log.Value.RawData_Set[Enum_KeyName.P2P][i][j];
                                if (dmax < res) dmax = res;
                            }
                        }
                        csv_str += dmax.ToString() + ",\r\n";
                    }
                }
                DateTime time = DateTime.Now;              // Use current time
                // The file goes to the current directory, named P2P_Max followed by the current
                // time as yyyyMMdd_HHmmss.
                string savepath = Path.Combine(Directory.GetCurrentDirectory(), "P2P_Max" + time.ToString("yyyyMMdd_HHmmss") + ".csv");
                try
                {
                    // Create a file to write to.
                    byte[] rowStr = Encoding.ASCII.GetBytes(csv_str);
                    // File.Create replaces any existing file of the same name, and the text is
                    // written as ASCII.
                    using (FileStream fs = File.Create(savepath))
                    {
                        fs.Write(rowStr, 0, rowStr.Length);
                    }

                    // Open the stream and read it back.
                    using (StreamReader sr = File.OpenText(savepath))
                    {
                        string s = "";
                        while ((s = sr.ReadLine()) != null)
                        {
                            Console.WriteLine(s);
                        }
                    }

                }
                catch (Exception ee)
                {
                    // Write and read-back errors only go to the console, and the completion
                    // message below is shown either way.
                    Console.WriteLine(ee.ToString());
                }

                GBV.MyMessageBox("Finding the maximum value of each P2P data has been completed.", Application.ProductName, MessageBoxIcon.Information);
            }

            /// <summary>
            /// Recomputes isValidFile for every log. A log counts only if its data format is OK and
            /// it is not marked deleted, and then only if it passes whichever open/short filters
            /// are switched on.
            /// </summary>
            public void Refresh_FileValid_byOpenShort()
            {
                foreach (KeyValuePair<string, LogContent> log in m_AllLogs)
                {
                    if (log.Value.data_fmt_ok && !log.Value.fileDelete)
                    {
                        log.Value.isValidFile = true;
                        if (m_bPassFilter_open && log.Value.open_status == TestStatus.NG)
                            log.Value.isValidFile = false;
                        if (m_bPassFilter_short && log.Value.short_status == TestStatus.NG)
                            log.Value.isValidFile = false;
                    }
                    else
                    {
                        log.Value.isValidFile = false;
                    }
                }
            }

            /// <summary>
            /// Fills m_loginfo_db and sets m_loginfo_db_id, the entry that the later checks compare
            /// logs against. With an assigned profile, the database holds a single entry built from
            /// the profile's channels, IC type and file name. Otherwise there is one entry for each
            /// distinct channel/IC-type combination among valid logs. It returns false only when no
            /// valid log produced an entry.
            /// </summary>
            public bool Classfiy_Log()
            {
                m_loginfo_db.Clear();
                if (GBV.m_AssignProfile)
                {
                    if (GBV.m_classfiy_byProfileName_en)
                    {
                        string ini_fn = Path.GetFileName(GBV.m_PF_Thr.file);
                    }
                    LogInfo loginfo = new LogInfo(GBV.m_PF_Thr.iChannelX, GBV.m_PF_Thr.iChannelY, GBV.m_PF_Thr.ICType, 0, 0, Path.GetFileName(GBV.m_PF_Thr.file));
                    m_loginfo_db.Add(loginfo);
                    // Only one entry exists in the profile case, so its id is 0.
                    m_loginfo_db_id = 0;
                    return true;
                }

                foreach (var log in m_AllLogs)
                {
                    // A new entry is added only when Contains finds no equal LogInfo for this
                    // log's channel counts and IC type. Each new entry starts with a count of 1
                    // and its list position as id.
                    if (!m_loginfo_db.Contains(new LogInfo(log.Value.iChannelX, log.Value.iChannelY, log.Value.ICType, 0, 0, "")) && log.Value.isValidFile)
                    {
                        LogInfo loginfo = new LogInfo(log.Value.iChannelX, log.Value.iChannelY, log.Value.ICType, 1, m_loginfo_db.Count(), "");
                        m_loginfo_db.Add(loginfo);
                    }
                }

                if (m_loginfo_db.Count == 0)
                    return false;

                // Selects the entry with the largest icnt. Ties keep the earliest entry, and id 0
                // stays selected when no entry beats the first.
                m_loginfo_db_id = 0;
                int max_cnt = m_loginfo_db[0].icnt;
                foreach (LogInfo info in m_loginfo_db)
                {
                    if (max_cnt < info.icnt)
                    {
                        max_cnt = info.icnt;
                        m_loginfo_db_id = info.iId;
                    }
                }

                return true;
            }

            // To Check any valid log was exist for further spec. operation.
            public bool AnyValidFile_Exist(ref string err_file)
            {
                bool bIsValid = false;

                if (m_loginfo_db.Count == 0)
                {
                    m_error_condition = Error_Define.ClassifyLogFail;
                    return false;
                }

                foreach (KeyValuePair<string, LogContent> log in m_AllLogs)
                {
                    bool bFindInfo = m_loginfo_db.FindIndex(x => x.iChannelX == log.Value.iChannelX) >= 0;
                                        
                    bool bSame_thr = false;
                    // Assign Profile Only Check in Module Program
                    if (GBV.m_AssignProfile && m_loginfo_db_id == 0 && GBV.m_run_ui)
                    {
                        bSame_thr = (m_loginfo_db[m_loginfo_db_id].iChannelX == log.Value.iChannelX &&
                                     m_loginfo_db[m_loginfo_db_id].iChannelY == log.Value.iChannelY &&
                                     m_loginfo_db[m_loginfo_db_id].IC_type   == log.Value.ICType );

                        // Advanced one : check profile name for current spec. threshold
                        if (GBV.m_classfiy_byProfileName_en)
                        {
                            bSame_thr &= ( m_loginfo_db[m_loginfo_db_id].Ini_FN == log.Value.ini_fn );
                        }
                    }
                    else
                    {
                        bSame_thr = (m_loginfo_db[m_loginfo_db_id].iChannelX == log.Value.iChannelX &&
                                     m_loginfo_db[m_loginfo_db_id].iChannelY == log.Value.iChannelY &&
                                     m_loginfo_db[m_loginfo_db_id].IC_type   == log.Value.ICType);
                    }

                    if (bSame_thr)
                    {
                        bIsValid |= log.Value.isValidFile;
                    }
                    else
                    {
                        // Do not record non-sense log
                        log.Value.isValidFile = false;
                    }
                }

                if (!bIsValid)
                {
                    m_error_condition = Error_Define.NoValidFile;
                }

                return bIsValid;
            }

            /// <summary>
            /// Compares one identification field of the log with str, using the given field name.
            /// An unrecognised name returns false.
            /// </summary>
            public bool Chk_OtherID(LogContent log, string ID, string str)
            {
                switch (ID)
                {
                    case "EDID": return log.EDID == str;
                    case "IC Sensor ID": return log.SensorID == str;
                    case "FWID": return log.FWID == str;
                    case "PID": return log.PID == str;
                    default: break;
                }

                return false;
            }

            /// <summary>
            /// Selects the logs that match the classified channel/IC group and any non-empty ID
            /// filters. It rereads each valid match and parses its raw data. It also updates the
            /// global data_exist flags and each log's Pass_BeforeOutlier. It returns true if any
            /// matching log was valid before parsing; otherwise NotFoundMatchedFile is set.
            /// </summary>
            public bool CheckLogContent(ref string err_file, string EDID, string SensorID, string FWID, string PID)
            {
                bool bIsValid = false; bool getValidLog = false;
                
                //////////////////////////////////
                //Clear pre-analysis data exist flag
                {
                    // data_exist flags are reset for every test item before the scan, so
                    // afterwards they reflect only the logs accepted in this call.
                    foreach (KeyValuePair<Enum_Section, List<key_info>> pair in GBV.m_TestItemName)
                    {
                        for (int i = 0; i < GBV.m_TestItemName[pair.Key].Count(); i++)
                        {
                            GBV.m_TestItemName[pair.Key][i].data_exist = false;
                        }
                    }
                }

                if (m_loginfo_db.Count == 0)
                {
                    m_error_condition = Error_Define.ClassifyLogFail;
                    return false;
                }

                foreach (KeyValuePair<string, LogContent> log in m_AllLogs)
                {
                    bool bSame_thr = false;
                    // Pass_BeforeOutlier is cleared for every log and set again only for matched
                    // logs whose data parses.
                    log.Value.Pass_BeforeOutlier = false;
                    bSame_thr = (m_loginfo_db[m_loginfo_db_id].iChannelX == log.Value.iChannelX &&
                                 m_loginfo_db[m_loginfo_db_id].iChannelY == log.Value.iChannelY &&
                                 m_loginfo_db[m_loginfo_db_id].IC_type == log.Value.ICType );


                    // Compare these information to see if any different file are in directories.
                    if (GBV.m_AssignProfile && GBV.m_run_ui && GBV.m_classfiy_byProfileName_en)
                    { bSame_thr &= (m_loginfo_db[m_loginfo_db_id].Ini_FN == log.Value.ini_fn); }

                    // Each ID filter is applied only when its argument is non-empty, and all
                    // supplied filters must match.
                    if (EDID != "") bSame_thr &= (Chk_OtherID(log.Value, LogID.EDID.ToString(), EDID));
                    if (SensorID != "") bSame_thr &= (Chk_OtherID(log.Value, "IC Sensor ID", SensorID));
                    if (FWID != "") bSame_thr &= (Chk_OtherID(log.Value, LogID.FWID.ToString(), FWID));
                    if (PID  != "") bSame_thr &= (Chk_OtherID(log.Value, LogID.PID.ToString(), PID));

                    if (bSame_thr)
                    {
                        // Confirm read content only for all the filterred valid files
                        bIsValid |= log.Value.isValidFile;
                        if (log.Value.isValidFile)
                        {
                            if (getValidLog == false)
                            {
                                // Default thresholds are read from the first valid matching log
                                // only.
                                GetLog_Thr_Default(log.Value);
                                getValidLog = true;
                            }

                            foreach (KeyValuePair<Enum_Section, List<key_info>> pair in GBV.m_TestItemName)
                            {
                                foreach(key_info key in pair.Value)
                                {
                                    // The item is located by IndexOf so its flag can be set in the
                                    // global list.
                                    int idx = GBV.m_TestItemName [pair.Key].IndexOf(key);
                                    if (log.Value.RawData_Set[key.key_idx].Count() != 0)
                                    {
                                        GBV.m_TestItemName[pair.Key][idx].data_exist = true;
                                    }
                                }
                            }

                            /////////////
                            //Read All Lines into memory.
                            m_bAlreadyGetSpecData_uni   = false;
                            // The spec-data flags are reset before each log's parse.
                            m_bAlreadyGetSpecData_micro = false;
                            // The log version text is parsed with System.Version, which needs
                            // dotted numeric form such as 1.2.3.
                            Version LogVer = new Version(log.Value.LogVer.Trim());
                            List<string> data = new List<string>();
                            ReadAllLines(log.Value.full_fn, out data);

                            // To Fill all RawData of inqury keys into LogContent.
                            log.Value.data_fmt_ok = GetRawData(log.Key, LogVer, log.Value.iChannelX, log.Value.iChannelY, data.ToList(), 0);

                            // A parse failure turns the log invalid; success marks it as passing
                            // before outlier removal.
                            if (!log.Value.data_fmt_ok)
                            {
                                log.Value.isValidFile = false;
                            }
                            else
                            {
                                log.Value.Pass_BeforeOutlier = true;
                            }
                        }
                    }
                    else
                    {
                        // Do not record non-sense log
                        log.Value.isValidFile = false;
                    }
                }

                if (!bIsValid)
                {
                    // For error msgbox of Statistics
                    m_error_condition = Error_Define.NotFoundMatchedFile;
                }

                return bIsValid;
            }

            /// <summary>
            /// Parses the noise-frequency scan section of one log, starting at now_idx, into the
            /// log's NoiseFreq entries. The five entries are added with Dictionary.Add, so this
            /// must run only once per log. now_idx moves forward as tables are consumed, so the
            /// caller can continue after this section.
            /// </summary>
            private void Find_NFData(string fullName, List<string> data, ref int now_idx)
            {
                bool bStart = false;
                bool getitem = false;

                m_AllLogs[fullName].NoiseFreq.Add(Enum_NoiseScanMode.Sine, new NFData());
                m_AllLogs[fullName].NoiseFreq.Add(Enum_NoiseScanMode.Mutual_SW_Cap, new NFData());
                m_AllLogs[fullName].NoiseFreq.Add(Enum_NoiseScanMode.Self_SW_Cap, new NFData());
                m_AllLogs[fullName].NoiseFreq.Add(Enum_NoiseScanMode.Short_Dump1, new NFData());  
                m_AllLogs[fullName].NoiseFreq.Add(Enum_NoiseScanMode.Short_Dump2, new NFData());  

                // Short_Dump is skipped; its data is held under Short_Dump1 and Short_Dump2.
                foreach (Enum_NoiseScanMode mode in EnumTool_LAT.EnumToList<Enum_NoiseScanMode>())
                {
                    if (mode == Enum_NoiseScanMode.Short_Dump)
                        continue;

                    getitem = false;

                    // For each data kind, lines are scanned afresh from the current now_idx.
                    // GetRange returns a copy, so when Parse_NFData moves now_idx the current loop
                    // does not skip ahead; the next data kind starts from the new position.
                    foreach (Enum_NoiseData nfenum in Enum.GetValues(typeof(Enum_NoiseData)))
                    {
                        foreach (string line in data.GetRange(now_idx, data.Count - now_idx))
                        { 
                            // bStart is declared outside all loops, so once the section header is
                            // seen it stays set for all later modes and data kinds.
                            if (bStart)
                            {
                                // A table is parsed only after this mode's <description> tag has
                                // been seen, and a successful parse ends the current scan.
                                if (getitem && Parse_NFData(ref now_idx, m_AllLogs[fullName].NoiseFreq[mode], nfenum, line, data))
                                    break;

                                if (line.Contains(string.Format("<{0}>",Utility.GetDescriptionFromEnumValue(mode))))
                                    getitem = true;

                                // Parse for the header : ex. Sine_Interval:100HZ~2000HZ_50HZ || Sine_Interval:100HZ to 2000HZ each 50HZ
                                if (line.Contains("_Interval"))
                                {
                                    // The text before _Interval names the mode whose frequency
                                    // range is being set, and it must parse as an
                                    // Enum_NoiseScanMode.
                                    Match fo = Regex.Match(line.Trim(), @"(.*)(?=_Interval)");

                                    Enum_NoiseScanMode nfmode = EnumTool_LAT.ParseEnum<Enum_NoiseScanMode>(fo.Groups[0].ToString());

                                    RegexOptions options = RegexOptions.Multiline;
                                    List<string> numStr = new List<string>();

                                    foreach (Match m2 in Regex.Matches(line, @"[0-9]+", options))
                                    {
                                        numStr.Add(m2.Value);
                                    }

                                    // Numbers are taken in order as iStart, iStep and iEnd. A mode
                                    // name ending in a digit, such as Short_Dump1, adds one extra
                                    // number at the front, which is why the four-number case skips
                                    // the first. For the comment's header, the three numbers 100,
                                    // 2000 and 50 go to iStart, iStep and iEnd in that order.
                                    if (numStr.Count == 4)
                                    {
                                        m_AllLogs[fullName].NoiseFreq[nfmode].iStart = int.Parse(numStr[1]);
                                        m_AllLogs[fullName].NoiseFreq[nfmode].iStep  = int.Parse(numStr[2]);
                                        m_AllLogs[fullName].NoiseFreq[nfmode].iEnd   = int.Parse(numStr[3]);
                                    }
                                    else
                                    {
                                        m_AllLogs[fullName].NoiseFreq[nfmode].iStart = int.Parse(numStr[0]);
                                        m_AllLogs[fullName].NoiseFreq[nfmode].iStep  = int.Parse(numStr[1]);
                                        m_AllLogs[fullName].NoiseFreq[nfmode].iEnd   = int.Parse(numStr[2]);
                                    }
                                }

                                // (Best_Window_Sum) ends the scan for the current data kind.
                                if (line.Contains("(Best_Window_Sum)"))
                                    break;
                            }
                            else if (line.Contains("(Spec.)"))
                            {
                                // Reaching (Spec.) before the section header stops the scan, so a
                                // log without this section parses no tables.
                                break;
                            }

                            // The header test comes after the bStart branch, so the header line
                            // itself is never parsed as data.
                            if (line.Contains("[Noise_Frequency_Scan]"))
                                bStart = true;
                        }

                    }
                }

                // Short-dump results are followed by window settings within the next 10 lines, so
                // at least 10 lines must remain after now_idx. Each found line's second comma
                // field is stored. now_idx advances by 2 plus one for each line found; for
                // example, all three found gives +5.
                if (m_AllLogs[fullName].NoiseFreq[Enum_NoiseScanMode.Short_Dump1].data.Count != 0)
                {
                    int j = 2;
                    foreach (string line in data.GetRange(now_idx, 10)) //(Window_Size),30
                    {
                        if (line.Contains("(Window_Size)"))
                        {
                            m_AllLogs[fullName].sWindowSize = line.Split(',')[1];
                            j++;
                        }
                        else if (line.Contains("(Best_PostIdle)"))
                        {
                            m_AllLogs[fullName].sBestPostIdle = line.Split(',')[1];
                            j++;
                        }
                        else if (line.Contains("(Best_Window)"))
                        {
                            m_AllLogs[fullName].sBestWindow = line.Split(',')[1];
                            j++;
                        }
                    }

                    now_idx += j;
                }
            }

            /// <summary>
            /// Checks whether line is the DataType header for this noise kind. If it is, it reads
            /// the value row two lines below and stores it in _nfdata keyed by frequency. now_idx
            /// is moved to that value row. The match uses the text after the first ':' of the
            /// enum's description, with spaces removed from the line.
            /// </summary>
            private bool Parse_NFData(ref int now_idx, NFData _nfdata,Enum_NoiseData noise, string line, List<string> data)
            {
                string str = Utility.GetDescriptionFromEnumValue(noise);

                if (line.Replace(" ", string.Empty).Contains(string.Format("DataType,{0},",str.Split(':')[1])))
                {
                    Dictionary<int, int> results = new Dictionary<int, int>();
                    // now_idx moves to the first line at or after now_idx whose text equals this
                    // one.
                    now_idx = data.IndexOf(line, now_idx);
                    now_idx += 2;
                    // Spaces and '*' marks are removed before splitting, so marked cells still
                    // parse as integers.
                    string[] colums = data[now_idx].Replace(" ", string.Empty).Replace("*", string.Empty).Split(',');
                    int ivalue;
                    int i = 0;

                    foreach (string num in colums)
                    {
                        // Only integer cells count, and each gets the next frequency. With iStart
                        // = 100 and iStep = 50, cells "Freq, 5, 7" give {100: 5, 150: 7}.
                        if (int.TryParse(num, out ivalue))
                        {
                            results.Add(_nfdata.iStart + (_nfdata.iStep * i++), ivalue);
                        }
                    }

                    // Adding the same noise kind twice to one NFData throws, because data is a
                    // dictionary keyed by kind.
                    _nfdata.data.Add(noise, results);
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Collects the distinct charge-curve ranges (start, step, end) among valid logs that
            /// have a charge curve. It then selects the entry with the largest icnt, keeping the
            /// earliest on ties. With no such logs, the id is set to -1 and false is returned.
            /// </summary>
            public bool Classfiy_ChargeCurve()
            {
                m_chargecurve_db.Clear();

                foreach (var log in m_AllLogs)
                {
                    if (log.Value._ChargeCurve != null && log.Value._ChargeCurve.exist && log.Value.isValidFile &&
                        !m_chargecurve_db.Contains(new ChargeCurveInfo(log.Value._ChargeCurve.iStart, log.Value._ChargeCurve.iStep, log.Value._ChargeCurve.iEnd , 0)))
                    {
                        ChargeCurveInfo info = new ChargeCurveInfo(log.Value._ChargeCurve.iStart, log.Value._ChargeCurve.iStep, log.Value._ChargeCurve.iEnd, 1);
                        m_chargecurve_db.Add(info);
                    }
                }

                if (m_chargecurve_db.Count == 0)
                {
                    m_chargecurve_db_id = -1;
                    return false;
                }

                m_chargecurve_db_id = 0;
                int max_cnt = m_chargecurve_db[0].icnt;
                int iId = 0;
                foreach (ChargeCurveInfo info in m_chargecurve_db)
                {
                    if (max_cnt < info.icnt)
                    {
                        max_cnt = info.icnt;
                        // iId counts list positions, so the stored id is the index of the chosen
                        // entry in m_chargecurve_db.
                        m_chargecurve_db_id = iId;
                    }
                    iId++;
                }
                return true;
            }
            #endregion
        }
    }
}
