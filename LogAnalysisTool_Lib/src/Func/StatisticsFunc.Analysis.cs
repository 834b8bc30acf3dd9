/*
 * Loads test thresholds into the shared GBV.m_Log_Thr, resets the per-item result tables, reads
 * every CSV log under a folder into m_AllLogs, and runs the node and block statistics over them.
 * The steps share state through GBV statics and the m_Res_* dictionaries, and the order matters.
 * Result_Init empties and seeds the result tables and fills thresholds from either the assigned
 * profile or the template. bw_DoWorkReadAllFiles then parses each log and sets m_bDataProcOK.
 * GetDataAnalysis_Ret next fills any missing default specs, runs the node analysis and derives
 * block averages and deviation thresholds. Find_Deviation_MaxMin_thr_Diff then writes per-block
 * and per-node limits for the Tx/Rx diff items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace LogAnalysisTool_Lib.Func
{
    public partial class StatisticsFunc
    {
        /// <summary>
        /// Builds GBV.m_Log_Thr from the template only when it is null, so an existing threshold
        /// object is never overwritten. Each value is looked up in
        /// m_template_pro_proc.m_TemplateData by section name, then item name, both taken from enum
        /// ToString(). A missing key throws KeyNotFoundException. Numeric items go through
        /// short.Parse, so text that is not a number throws FormatException and anything outside
        /// -32768..32767 throws OverflowException.
        /// </summary>
        private void Get_TemplateProfileData2LogThr()
        {
            if (GBV.m_Log_Thr == null)
            {
                GBV.m_Log_Thr = new Threshold();
                // Profile version and IC type are kept as raw strings; every other field below is
                // parsed to short.
                GBV.m_Log_Thr.ProfileVer = m_template_pro_proc.m_TemplateData[_enumSection.System.ToString()][_System.ProfileVersion.ToString()];
                GBV.m_Log_Thr.ICType = m_template_pro_proc.m_TemplateData[_enumSection.IC_Verify.ToString()][_IC_Verify.IC_Type.ToString()];
                GBV.m_Log_Thr.iChannelX = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Panel_Info.ToString()][_Panel_Info.XChannel.ToString()]);
                GBV.m_Log_Thr.iChannelY = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Panel_Info.ToString()][_Panel_Info.YChannel.ToString()]);

                // The block width and height come from Block_Setting and are kept apart from the
                // panel channel counts above.
                GBV.m_Log_Thr.block_ch_x = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Block_Setting.ToString()][_Block_Setting.Width.ToString()]);
                GBV.m_Log_Thr.block_ch_y = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Block_Setting.ToString()][_Block_Setting.Height.ToString()]);

                GBV.m_Log_Thr.ShortMaxThr = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Short_Test.ToString()][_Short_Test.Max_Threshold.ToString()]);

                GBV.m_Log_Thr.OpenMinThr = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Open_Test.ToString()][_Open_Test.Min_Threshold.ToString()]);
                GBV.m_Log_Thr.OpenAvg = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Open_Test.ToString()][_Open_Test.Average.ToString()]);

                GBV.m_Log_Thr.UniDataMaxTol = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Uniformity_Test.ToString()][_Uniformity_Test.Uniformity_RawData_Max_Threshold_Tolerance.ToString()]);
                GBV.m_Log_Thr.UniDataMinTol = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Uniformity_Test.ToString()][_Uniformity_Test.Uniformity_RawData_Min_Threshold_Tolerance.ToString()]);
                GBV.m_Log_Thr.UniWin1MaxTol = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Uniformity_Test.ToString()][_Uniformity_Test.Uniformity_Win1_Max_Threshold_Tolerance.ToString()]);
                GBV.m_Log_Thr.UniWin2MaxTol = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Uniformity_Test.ToString()][_Uniformity_Test.Uniformity_Win2_Max_Threshold_Tolerance.ToString()]);

                GBV.m_Log_Thr.MicroAvgThr = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.MicroOpen_Test.ToString()][_MicroOpen_Test.TX_Avg_Delta_Threshold.ToString()]);
                GBV.m_Log_Thr.MicroRxTol = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.MicroOpen_Test.ToString()][_MicroOpen_Test.RX_Delta_Threshold_Tolerance.ToString()]);

                // The Tx/Rx node-diff tolerances are read from the Uniformity_Test section, the
                // same section as the uniformity raw-data and window tolerances.
                GBV.m_Log_Thr.TxDiffTol = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Uniformity_Test.ToString()][_Uniformity_Test.Uniformity_TxDiff_Node_Tolerance.ToString()]);
                GBV.m_Log_Thr.RxDiffTol = short.Parse(m_template_pro_proc.m_TemplateData[_enumSection.Uniformity_Test.ToString()][_Uniformity_Test.Uniformity_RxDiff_Node_Tolerance.ToString()]);

                // Count() here is the LINQ count over the dictionary, so a frame_spec that already
                // holds entries is left untouched.
                if (GBV.m_Log_Thr.frame_spec == null || GBV.m_Log_Thr.frame_spec.Count() == 0)
                {
                    //new Threshold Info Structure.
                    GBV.m_Log_Thr.frame_spec = new Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>>();

                    // Each call receives the same frame_spec by ref, so all eight sections build
                    // up into one dictionary keyed by Enum_KeyName with per-node NodeDesc entries.
                    m_template_pro_proc.Gen_TestItem_Spec_OldMethod(_enumSection.Uniformity_Golden, ref GBV.m_Log_Thr.frame_spec);
                    m_template_pro_proc.Gen_TestItem_Spec_OldMethod(_enumSection.Uniformity_RawData, ref GBV.m_Log_Thr.frame_spec);
                    m_template_pro_proc.Gen_TestItem_Spec_OldMethod(_enumSection.Uniformity_RxDiff, ref GBV.m_Log_Thr.frame_spec);
                    m_template_pro_proc.Gen_TestItem_Spec_OldMethod(_enumSection.Uniformity_TxDiff, ref GBV.m_Log_Thr.frame_spec);

                    m_template_pro_proc.Gen_TestItem_Spec_OldMethod(_enumSection.Uniformity_Win1, ref GBV.m_Log_Thr.frame_spec);
                    m_template_pro_proc.Gen_TestItem_Spec_OldMethod(_enumSection.Uniformity_Win2, ref GBV.m_Log_Thr.frame_spec);

                    m_template_pro_proc.Gen_TestItem_Spec_OldMethod(_enumSection.RX_Delta, ref GBV.m_Log_Thr.frame_spec);
                    m_template_pro_proc.Gen_TestItem_Spec_OldMethod(_enumSection.TX_Avg_Delta, ref GBV.m_Log_Thr.frame_spec);
                }
            }
        }

        /// <summary>
        /// Must run before a new analysis. The Dictionary.Add calls below throw ArgumentException
        /// if a key is already present, so earlier contents are cleared first. After seeding,
        /// thresholds come from GetProfileResult when a profile is assigned, otherwise from the
        /// template.
        /// </summary>
        public void Result_Init()
        {
            // The clearing branch runs when any one of the four main tables already exists. It
            // then empties all the result tables, including the before-outlier copies.
            if (m_Res_byNode != null || m_Res_byBlock != null || m_Res_NodeInfo != null || m_Res_byProfile != null)
            {
                m_Res_NodeInfo.Clear();

                // m_Res_NodeInfo_Diff has three slots indexed by (int)AvgType. An existing slot is
                // emptied and a null slot is created, so all three are non-null afterwards.
                for (int i = 0; i < 3; i++)
                {
                    if (m_Res_NodeInfo_Diff[i] != null)
                    {
                        m_Res_NodeInfo_Diff[i].Clear();
                    }
                    else
                    {
                        m_Res_NodeInfo_Diff[i] = new Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>>();
                    }
                }

                m_Res_byNode.Clear();
                m_Res_byBlock.Clear();
                m_Res_byProfile.Clear();
                m_Res_byLog.Clear();

                //before Outlier
                m_Res_NodeInfo_beforeOutlier.Clear();

                // Same reset for the before-outlier diff slots, but only for non-ByLog AvgType
                // values, so the ByLog slot is neither created nor cleared here.
                foreach (var type in EnumTool_LAT.EnumToList<AvgType>())
                {
                    if (type != AvgType.ByLog)
                    {
                        if (m_Res_NodeInfo_Diff_beforeOutlier[(int)type] != null)
                        {
                            m_Res_NodeInfo_Diff_beforeOutlier[(int)type].Clear();
                        }
                        else
                        {
                            m_Res_NodeInfo_Diff_beforeOutlier[(int)type] = new Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>>();
                        }
                    }
                }

                m_Res_byNode_beforeOutlier.Clear();
                m_Res_byBlock_beforeOutlier.Clear();
                m_Res_byProfile_beforeOutlier.Clear();
                m_Res_byLog_beforeOutlier.Clear();
            }

            // Every Enum_KeyName gets an empty inner dictionary, keyed by a 1-D node index, in
            // each per-node and per-block table, so later code can index by item without checking
            // that the key exists.
            foreach (var type in Enum.GetValues(typeof(Enum_KeyName)))
            {
                m_Res_NodeInfo.Add((Enum_KeyName)type, new Dictionary<int, OneNodeInfo>());
                m_Res_byNode.Add((Enum_KeyName)type, new Dictionary<int, NodeDesc>());
                m_Res_byBlock.Add((Enum_KeyName)type, new Dictionary<int, NodeDesc>());
                // The by-log tables hold only the two uniformity diff items; every other key is
                // absent from m_Res_byLog.
                if ((Enum_KeyName)type == Enum_KeyName.Uniformity_RxDiff || (Enum_KeyName)type == Enum_KeyName.Uniformity_TxDiff)
                {
                    m_Res_byLog.Add((Enum_KeyName)type, new Dictionary<int, NodeDesc>());
                }

                //before Outlier
                m_Res_NodeInfo_beforeOutlier.Add((Enum_KeyName)type, new Dictionary<int, OneNodeInfo>());
                m_Res_byNode_beforeOutlier.Add((Enum_KeyName)type, new Dictionary<int, NodeDesc>());
                m_Res_byBlock_beforeOutlier.Add((Enum_KeyName)type, new Dictionary<int, NodeDesc>());
                m_Res_byProfile_beforeOutlier.Add((Enum_KeyName)type, new Dictionary<int, NodeDesc>());

                //before Outlier
                if (((Enum_KeyName)type == Enum_KeyName.Uniformity_RxDiff || (Enum_KeyName)type == Enum_KeyName.Uniformity_TxDiff))
                {
                    m_Res_byLog_beforeOutlier.Add((Enum_KeyName)type, new Dictionary<int, NodeDesc>());

                    // Diff tables are keyed only by Uniformity_RxDiff and Uniformity_TxDiff, with
                    // one entry per non-ByLog AvgType slot in both the normal and the
                    // before-outlier arrays.
                    foreach (var item in EnumTool_LAT.EnumToList<AvgType>())
                    {
                        if (item != AvgType.ByLog)
                        {
                            m_Res_NodeInfo_Diff[(int)item].Add((Enum_KeyName)type, new Dictionary<int, OneNodeInfo>());
                            m_Res_NodeInfo_Diff_beforeOutlier[(int)item].Add((Enum_KeyName)type, new Dictionary<int, OneNodeInfo>());
                        }
                    }

                }
            }

            // With a profile assigned, thresholds come from GetProfileResult; otherwise the
            // template values are copied into GBV.m_Log_Thr, which only happens if it is still
            // null.
            if (GBV.m_AssignProfile == true)
            {
                GetProfileResult();
            }
            else
            {
                //Do : Transfer Template Data to GBV.m_Log_Thr
                Get_TemplateProfileData2LogThr();
            }

            //y's Default Range 
            GBV.m_y_scale[0] = 100;
            // Index 0 is set to 100 and index 1 to -100, giving a symmetric default chart range of
            // ±100.
            GBV.m_y_scale[1] = -100;
        }


        /// <summary>
        /// Adds one by-profile NodeDesc per node for the short and open test items, using
        /// GBV.m_PF_Thr. GBV.judgy_testItem_size gives the grid size for each item from the
        /// profile's channel counts. For example, imax 10 and jmax 6 add node indices 0 to 59.
        /// Items not listed in the switch get no entries, and m_Res_byProfile must already hold
        /// each key and none of these node indices, or Add throws.
        /// </summary>
        private void set_byProfile_value()
        {
            int imax, jmax, i;

            foreach (var type in Enum.GetValues(typeof(Enum_KeyName)))
            {
                // Reset for each item so that, if the size call leaves them unchanged, the loops
                // below add no nodes instead of reusing the previous item's size.
                imax = 0;
                jmax = 0;
                GBV.judgy_testItem_size((Enum_KeyName)type, GBV.m_PF_Thr.iChannelX, GBV.m_PF_Thr.iChannelY, ref imax, ref jmax);
                i = 0;

                switch ((Enum_KeyName)type)
                {
                    // All six short items share one upper bound, the profile's ShortMaxThr, with
                    // the minimum 0 and davg set to -1.
                    case Enum_KeyName.Short_XSLK:
                    case Enum_KeyName.Short_XLK:
                    case Enum_KeyName.Short_XDiff:
                    case Enum_KeyName.Short_YSLK:
                    case Enum_KeyName.Short_YLK:
                    case Enum_KeyName.Short_YDiff:
                        for (i = 0; i < imax * jmax; i++)
                        {
                            NodeDesc nd = new NodeDesc();
                            nd.itype = 0;
                            nd.dmax = Convert.ToDouble(GBV.m_PF_Thr.ShortMaxThr);
                            nd.dmin = 0;
                            nd.davg = -1;
                            m_Res_byProfile[(Enum_KeyName)type].Add(i, nd);
                        }
                        break;
                    // For Open_Normal the profile's OpenMinThr goes into dmax, and OpenAvg is
                    // stored as davg.
                    case Enum_KeyName.Open_Normal:
                        for (i = 0; i < imax * jmax; i++)
                        {
                            NodeDesc nd = new NodeDesc();
                            nd.itype = 0;
                            nd.dmax = Convert.ToDouble(GBV.m_PF_Thr.OpenMinThr);
                            nd.dmin = 0;
                            nd.davg = Convert.ToDouble(GBV.m_PF_Thr.OpenAvg);
                            m_Res_byProfile[(Enum_KeyName)type].Add(i, nd);
                        }
                        break;
                    // Open_Avg carries only the average; its dmax and dmin are both 0.
                    case Enum_KeyName.Open_Avg:
                        for (i = 0; i < imax * jmax; i++)
                        {
                            NodeDesc nd = new NodeDesc();
                            nd.itype = 0;
                            nd.dmax = 0;
                            nd.dmin = 0;
                            nd.davg = Convert.ToDouble(GBV.m_PF_Thr.OpenAvg);
                            m_Res_byProfile[(Enum_KeyName)type].Add(i, nd);
                        }
                        break;
                }
            }
        }





        /// <summary>
        /// BackgroundWorker DoWork handler that loads every *.csv under m_LogPath, recursing when
        /// m_bRecuChk is set. For each file it creates a LogContent and a backup entry keyed by
        /// full path, reads the file with ThreadReadAllFiles, and prepares empty containers for
        /// every item. It then parses with Parse_Data, reports the file to the form and snapshots
        /// four diff/delta items into m_ori_backup. The outcome is left in m_bDataProcOK.
        /// </summary>
        private void bw_DoWorkReadAllFiles(object sender, DoWorkEventArgs e)
        {
            bool ret_bRes = false;

            if (GBV.m_run_ui)
            {
                // The wait panel is sent 7 here, and the exit paths below send the same message
                // with 8.
                Win32API.SendMessage(GBV.StatisticsFormHandle, WM_MSG.WM_PLEASE_WAIT, (IntPtr)7, GBV.panel_Wait_Handle);
            }

            // A missing folder ends the run with m_bDataProcOK false, before m_AllLogs is cleared.
            if (!Directory.Exists(m_LogPath))
            {
                if (GBV.m_run_ui)
                {
                    Win32API.SendMessage(GBV.StatisticsFormHandle, WM_MSG.WM_PLEASE_WAIT, (IntPtr)8, GBV.panel_Wait_Handle);
                    GBV.MyMessageBox("Directory didn't exist", "Import Logs", MessageBoxIcon.Error);
                }

                m_bDataProcOK = false;
                return;
            }

            DirectoryInfo D = new DirectoryInfo(m_LogPath);

            SearchOption option = SearchOption.TopDirectoryOnly;
            if (m_bRecuChk)
            {
                option = SearchOption.AllDirectories;
            }

            /* Read_File fnc. */
            if (m_loginfo_db.Count == 0)
            {
                // The database index is reset to 0 only when m_loginfo_db is empty; otherwise the
                // current index is kept.
                m_loginfo_db_id = 0;
            }

            // Both maps are emptied on each run, so after it they hold only this run's files,
            // keyed by full path.
            m_AllLogs.Clear();

            m_ori_backup.Clear();

            int ifilecnt = 0;

            m_DataFmtVaild_Cnt = 0;

            // Start resumes the stopwatch, so the time printed at the end includes any time it
            // already held.
            GBV.m_sw.Start();

            int TpLen = 0;
            // EnumerateFiles yields files lazily, so files are read as the directory is walked, in
            // file-system order.
            foreach (var file in D.EnumerateFiles("*.csv", option))
            {
                {
                    // Cancellation is checked only in UI mode. Returning here leaves m_bDataProcOK
                    // unchanged and skips the content cleanup at the end of the method.
                    if (GBV.m_run_ui && m_bwReadAllFiles.CancellationPending)
                    {
                        Win32API.SendMessage(GBV.StatisticsFormHandle, WM_MSG.WM_PLEASE_WAIT, (IntPtr)8, GBV.panel_Wait_Handle);
                        return;
                    }

                    // Both flags are cleared before each file so that parsing of every log starts
                    // with them false.
                    m_bAlreadyGetSpecData_uni = false;
                    m_bAlreadyGetSpecData_micro = false;

                    // Full paths from a single enumeration are distinct, so these Add calls do not
                    // hit duplicate keys within one run.
                    m_AllLogs.Add(file.FullName, new LogContent());
                    m_ori_backup.Add(file.FullName, new Dictionary<Enum_KeyName, List<List<double>>>());

                    // A read failure stops the loop. Files handled before it stay in m_AllLogs,
                    // and ret_bRes keeps the value they set, so m_bDataProcOK is still true if at
                    // least one earlier file got through.
                    if (ThreadReadAllFiles(file.FullName, m_AllLogs[file.FullName]) == false)
                    {
                        if (GBV.m_run_ui)
                        {
                            Win32API.SendMessage(GBV.StatisticsFormHandle, WM_MSG.WM_PLEASE_WAIT, (IntPtr)8, GBV.panel_Wait_Handle);
                        }

                        GBV.MyMessageBox("No any *.csv be found", Application.ProductName, MessageBoxIcon.Warning);

                        break;
                    }

                    // When RawData_Set is null, it is created together with a three-slot
                    // Diff_RawData_Set. Otherwise only RawData_Set is cleared, and the diff slots
                    // are replaced further down in either case.
                    if (m_AllLogs[file.FullName].RawData_Set == null)
                    {
                        m_AllLogs[file.FullName].RawData_Set = new Dictionary<Enum_KeyName, List<List<double>>>();
                        m_AllLogs[file.FullName].Diff_RawData_Set = new Dictionary<Enum_KeyName, List<List<double>>>[3];
                    }
                    else
                    {
                        m_AllLogs[file.FullName].RawData_Set.Clear();
                    }

                    if (m_ori_backup[file.FullName] == null)
                    {
                        m_ori_backup[file.FullName] = new Dictionary<Enum_KeyName, List<List<double>>>();
                    }
                    else
                    {
                        m_ori_backup[file.FullName].Clear();
                    }

                    if (m_AllLogs[file.FullName].NoiseFreq == null)
                    {
                        m_AllLogs[file.FullName].NoiseFreq = new Dictionary<Enum_NoiseScanMode, NFData>();
                    }
                    else
                    {
                        m_AllLogs[file.FullName].NoiseFreq.Clear();
                    }


                    // Every Enum_KeyName gets an empty list of rows in RawData_Set for Parse_Data
                    // to fill. Only the four diff/delta items get a backup slot, and the other
                    // listed cases do nothing.
                    foreach (var type in EnumTool_LAT.EnumToList<Enum_KeyName>())
                    {
                        var list_array = new List<List<double>>();
                        var list_array_backup = new List<List<double>>();

                        m_AllLogs[file.FullName].RawData_Set.Add(type, list_array);

                        switch (type)
                        {
                            case Enum_KeyName.Uniformity_RxDiff:
                            case Enum_KeyName.Uniformity_TxDiff:
                            case Enum_KeyName.MicroOpen_RXDelta:
                            case Enum_KeyName.MicroOpen_TXAvgDelta:
                                m_ori_backup[file.FullName].Add(type, list_array_backup);
                                break;
                            case Enum_KeyName.Snr_Options:
                                break;
                            case Enum_KeyName.NoiseFreq_Scan_Options:
                                break;
                            case Enum_KeyName.Last_Data_Check:
                                break;
                        }
                    }

                    /* Uni-Diff case setting , add another type in the list. */
                    foreach (var fm in EnumTool_LAT.EnumToList<AvgType>())
                    {
                        // Each non-ByLog AvgType slot gets a fresh dictionary holding empty Tx and
                        // Rx diff lists, indexed by (int)fm into the three-element array.
                        if (fm != AvgType.ByLog)
                        {
                            m_AllLogs[file.FullName].Diff_RawData_Set[(int)fm] = new Dictionary<Enum_KeyName, List<List<double>>>();

                            var list_array_Tx = new List<List<double>>();
                            m_AllLogs[file.FullName].Diff_RawData_Set[(int)fm].Add(Enum_KeyName.Uniformity_TxDiff, list_array_Tx);

                            var list_array_Rx = new List<List<double>>();
                            m_AllLogs[file.FullName].Diff_RawData_Set[(int)fm].Add(Enum_KeyName.Uniformity_RxDiff, list_array_Rx);
                        }
                    }

                    // Builds the path relative to the log folder. For example, folder "C:\Logs"
                    // and file "C:\Logs\A\b.csv" give "\A\b.csv", and the leading backslash is
                    // then removed to leave "A\b.csv". Replace removes every occurrence of the
                    // folder text, not only the prefix.
                    string tmpstr = file.FullName.Replace(m_LogPath, string.Empty);

                    if (tmpstr[0] == '\\')
                    {
                        tmpstr = tmpstr.Remove(0, 1);
                    }

                    // A file counts as valid when Parse_Data succeeds, or when it fails with the
                    // ShortNG or OpenNG condition. Any other failure is only printed to the
                    // console, and only when running without UI.
                    if (Parse_Data(file.FullName, tmpstr) == false && m_error_condition != Error_Define.ShortNG && m_error_condition != Error_Define.OpenNG)
                    {
                        if (GBV.m_run_ui == false) { Console.WriteLine(string.Format("There are some situations in {0}\r\nError: {1}", file.FullName, m_ErrMessage)); }
                    }
                    else
                    {
                        m_DataFmtVaild_Cnt++;
                    }

                    /* Send FileName. */
                    Win32API.My_lParam lparam = new Win32API.My_lParam();
                    // tp_idx numbers the files processed in this run in order, starting at 0, and
                    // appears in the "TP[n], path" label sent to the form.
                    m_AllLogs[file.FullName].tp_idx = TpLen++;

                    string tmp = string.Format("TP[{0}],  {1}", m_AllLogs[file.FullName].tp_idx, file.FullName);
                    // The label is converted with Str_To_Unicode into the lParam structure and
                    // passed by ref in SendMessage.
                    lparam.s = Win32API.Str_To_Unicode(tmp);
                    if (GBV.m_run_ui)
                    {
                        Win32API.SendMessage(GBV.StatisticsFormHandle, WM_MSG.WM_SHOW_FILE_NAME, (IntPtr)0, ref lparam);
                    }

                    // The count is increased before the check, so with m_maxfilecnt 100 the 101st
                    // file trips it. That file has already been parsed and added, so m_AllLogs
                    // holds 101 entries, and the break skips that file's backup step below.
                    if (++ifilecnt > GBV.m_maxfilecnt)
                    {
                        ret_bRes = true;
                        
                        string tmpstr2 = string.Format("Error: The number of files processed exceeds {0}\r\n", GBV.m_maxfilecnt);
                        GBV.MyMessageBox(tmpstr2, Application.ProductName, MessageBoxIcon.Warning);
                        break;
                    }
                    else
                    {
                        ret_bRes = true;
                    }


                    // GetRange(0, Count) copies the outer list only, so the backup has its own
                    // list of rows while the row lists themselves are shared with RawData_Set.
                    foreach (Enum_KeyName item in Enum.GetValues(typeof(Enum_KeyName)))
                    {
                        switch (item)
                        {
                            case Enum_KeyName.Uniformity_RxDiff:
                            case Enum_KeyName.Uniformity_TxDiff:
                            case Enum_KeyName.MicroOpen_RXDelta:
                            case Enum_KeyName.MicroOpen_TXAvgDelta:
                                m_ori_backup[file.FullName][item] = m_AllLogs[file.FullName].RawData_Set[item].GetRange(0, m_AllLogs[file.FullName].RawData_Set[item].Count);
                                break;
                        }
                    }
                }

            } // End of foreach.

            GBV.m_sw.Stop();

            // Prints the stopwatch total in milliseconds to the console.
            Console.WriteLine(string.Format("all time:{0}ms\n", GBV.m_sw.ElapsedMilliseconds));

            // ret_bRes becomes true as soon as one file reaches the count step, so it stays false
            // only when no file got that far. The "not found" message is shown only when the count
            // is still 0.
            if (ret_bRes == false)
            {
                if (ifilecnt == 0)
                {
                    GBV.MyMessageBox("No any *.csv be found", Application.ProductName, MessageBoxIcon.Error);
                }

                m_bDataProcOK = false;
            }
            else
            {
                m_bDataProcOK = true;
            }

            // Once parsing is done, each log's raw content list is emptied. A forced collection of
            // the generation that list was in, taken before Clear, then runs to free the text
            // early.
            foreach (var item in m_AllLogs)
            {
                int g = GC.GetGeneration(item.Value.content);
                item.Value.content.Clear();
                GC.Collect(g, GCCollectionMode.Forced);
            }

            // This final wait-panel message is sent whether or not m_run_ui is set.
            Win32API.SendMessage(GBV.StatisticsFormHandle, WM_MSG.WM_PLEASE_WAIT, (IntPtr)8, GBV.panel_Wait_Handle);
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }


        /// <summary>
        /// Runs the analysis on the logs loaded into m_AllLogs and returns true only if both the
        /// node analysis and the block update succeed. It needs GBV.m_Log_Thr.frame_spec to be
        /// non-null and m_loginfo_db to hold an entry at m_loginfo_db_id.
        /// </summary>
        public bool GetDataAnalysis_Ret()
        {
            #region[Generate Threshold]
            if (GBV.m_Log_Thr.frame_spec.ContainsKey(Enum_KeyName.Uniformity_RxDiff) == false)
            {
                // Default specs are generated only for keys frame_spec lacks, so template or
                // profile specs take priority. The defaults passed are 50 for Rx/Tx diff, 200 for
                // Win1, 30 for Win2 and 200 for both micro-open items, each with -1 as the last
                // argument.
                GenLogThrSpecList(Enum_KeyName.Uniformity_RxDiff, GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RxDiff].Xch, GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RxDiff].Ych, 50, -1);
            }

            if (GBV.m_Log_Thr.frame_spec.ContainsKey(Enum_KeyName.Uniformity_TxDiff) == false)
            {
                GenLogThrSpecList(Enum_KeyName.Uniformity_TxDiff, GBV.m_TestItemInfo[Enum_KeyName.Uniformity_TxDiff].Xch, GBV.m_TestItemInfo[Enum_KeyName.Uniformity_TxDiff].Ych, 50, -1);
            }

            // Window specs are generated only when the node function's generation data flags
            // uniformity windows.
            if (m_Nodefunc.m_gendata.bGen_Uni_Win == true)
            {
                if (GBV.m_Log_Thr.frame_spec.ContainsKey(Enum_KeyName.Uniformity_Win1) == false)
                {
                    GenLogThrSpecList(Enum_KeyName.Uniformity_Win1, GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win1].Xch, GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win1].Ych, 200, -1);
                }

                if (GBV.m_Log_Thr.frame_spec.ContainsKey(Enum_KeyName.Uniformity_Win2) == false)
                {
                    GenLogThrSpecList(Enum_KeyName.Uniformity_Win2, GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win2].Xch, GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win2].Ych, 30, -1);
                }
            }

            // Micro-open Rx delta and Tx average delta specs are generated only when their
            // generation flag is set.
            if (m_Nodefunc.m_gendata.bGen_MicroOpen_RxD_TxAvgD == true)
            {
                if (GBV.m_Log_Thr.frame_spec.ContainsKey(Enum_KeyName.MicroOpen_RXDelta) == false)
                {
                    GenLogThrSpecList(Enum_KeyName.MicroOpen_RXDelta, GBV.m_TestItemInfo[Enum_KeyName.MicroOpen_RXDelta].Xch, GBV.m_TestItemInfo[Enum_KeyName.MicroOpen_RXDelta].Ych, 200, -1);
                }

                if (GBV.m_Log_Thr.frame_spec.ContainsKey(Enum_KeyName.MicroOpen_TXAvgDelta) == false)
                {

                    GenLogThrSpecList(Enum_KeyName.MicroOpen_TXAvgDelta, GBV.m_TestItemInfo[Enum_KeyName.MicroOpen_TXAvgDelta].Xch, GBV.m_TestItemInfo[Enum_KeyName.MicroOpen_TXAvgDelta].Ych, 200, -1);
                }
            }
            #endregion

            #region [Check GBV.m_is_v3]
            // The IC type is compared as an exact, case-sensitive string against five names. The
            // resulting flag decides below whether the Rx/Tx diff block steps run.
            if (m_loginfo_db[m_loginfo_db_id].IC_type == "ILI2312" ||
                m_loginfo_db[m_loginfo_db_id].IC_type == "ILI2315" ||
                m_loginfo_db[m_loginfo_db_id].IC_type == "ILI2510" ||
                m_loginfo_db[m_loginfo_db_id].IC_type == "ILI2511" ||
                m_loginfo_db[m_loginfo_db_id].IC_type == "ILI2712")
                GBV.m_is_v3 = true;
            else
                GBV.m_is_v3 = false;
            #endregion

            // Do_DataAnalysis gets all logs plus the result tables by ref and fills them. When it
            // returns false, no block work is done and the method returns false.
            if (m_Nodefunc.Do_DataAnalysis(m_AllLogs, ref m_Res_NodeInfo, ref m_Res_NodeInfo_Diff, ref m_Res_byNode, ref m_Res_byProfile, ref m_Res_byLog, m_loginfo_db[m_loginfo_db_id]))
            {
                #region [Update Block Information]
                /*************************************************
                * Update Block Information
                **************************************************/
                if (m_Bkfunc.UpdateBlockInfo(m_loginfo_db[m_loginfo_db_id].iChannelX, m_loginfo_db[m_loginfo_db_id].iChannelY) == false)
                {
                    // A block update failure returns false after the node results have already
                    // been filled by the call above.
                    return false;
                }
                #endregion

                // For the raw-data maximum, both windows and micro-open Rx delta, each item gets
                // block averages, then deviation thresholds based on m_Res_NodeInfo.
                foreach (var type in Enum.GetValues(typeof(Enum_KeyName)))
                {

                    switch ((Enum_KeyName)type)
                    {
                        case Enum_KeyName.Uniformity_RawDataMax:
                        case Enum_KeyName.Uniformity_Win1:
                        case Enum_KeyName.Uniformity_Win2:
                        case Enum_KeyName.MicroOpen_RXDelta:

                            Calc_BlockAvg((Enum_KeyName)type);
                            Find_Deviation_MaxMin_thr(false, (Enum_KeyName)type, m_Res_NodeInfo, ref m_Bkfunc.m_BlockInfo);
                            break;

                        case Enum_KeyName.Uniformity_RxDiff:
                        case Enum_KeyName.Uniformity_TxDiff:
                            // Finds the Uniformity_Test entry whose key_idx matches this diff
                            // item; its data_exist flag decides whether the item is processed.
                            int idx_key = GBV.m_TestItemName[Enum_Section.Uniformity_Test].FindIndex(x => x.key_idx == (Enum_KeyName)type);
                            // The diff items are processed only for ICs outside the five-name list
                            // and only when that item's data was found in the logs.
                            if (!GBV.m_is_v3 && GBV.m_TestItemName[Enum_Section.Uniformity_Test][idx_key].data_exist)
                            {
                                Calc_BlockAvg((Enum_KeyName)type);
                                Find_Deviation_MaxMin_thr(false, (Enum_KeyName)type, m_Res_NodeInfo, ref m_Bkfunc.m_BlockInfo);

                                // The per-AvgType diff limits are computed only in UI mode.
                                if (GBV.m_run_ui)
                                    Find_Deviation_MaxMin_thr_Diff(false, (Enum_KeyName)type, m_Res_NodeInfo_Diff, ref m_Bkfunc.m_BlockInfo);
                            }
                            break;
                    }
                }


                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Works block by block in two passes. First, for each non-ByLog AvgType that has node data
        /// (ByProfile only when a profile is assigned), it takes the largest limit_max_th[0] and
        /// limit_min_th[0] over the block's nodes and stores them in the block's threshold arrays
        /// at index (int)item. Second, for the Tx/Rx diff types, it copies each node's
        /// limit_max_th[0] into dmax_limit of the matching normal or before-outlier result table.
        /// </summary>
        public void Find_Deviation_MaxMin_thr_Diff(bool do_beforeOutlier, Enum_KeyName type, Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>>[] NodeInfo, ref Dictionary<Enum_KeyName, BlockInfo> BlockInfo)
        {
            int ych = BlockInfo[type].Ych;
            // Xch is the row width used to turn 0-based (x, y) into the 1-D node key xch * y + x.
            int xch = BlockInfo[type].Xch;

            double max;
            double sub_max;

            //For Each Blocks range.
            foreach (Block_Detail bd in BlockInfo[type].Partition)
            {
                foreach (AvgType item in EnumTool_LAT.EnumToList<AvgType>())   //For Each AvgType.
                {
                    if (item != AvgType.ByLog)
                    {
                        if ((NodeInfo[(int)item][type].Count() != 0) &&
                             (item != AvgType.ByProfile || (item == AvgType.ByProfile && GBV.m_AssignProfile == true)))
                        {
                            // Both running maxima start at 0, so a block whose node limits are all
                            // negative, say -3, stores 0.
                            max = 0;
                            sub_max = 0;
                            // Block bounds are 1-based and inclusive. For example, sx 1, ex 4, sy
                            // 2, ey 3 with xch 20 visit node keys 20 to 23 and 40 to 43.
                            for (int y = bd.sy - 1; y <= bd.ey - 1; ++y)
                            {
                                for (int x = bd.sx - 1; x <= bd.ex - 1; ++x)
                                {
                                    int idx_1D = xch * y + x;

                                    if (max < NodeInfo[(int)item][type][idx_1D].thr.limit_max_th[0])
                                    {
                                        max = NodeInfo[(int)item][type][idx_1D].thr.limit_max_th[0];
                                    }

                                    // sub_max also keeps the largest value, here of the lower
                                    // limits, giving the highest lower limit in the block.
                                    if (sub_max < NodeInfo[(int)item][type][idx_1D].thr.limit_min_th[0])
                                    {
                                        sub_max = NodeInfo[(int)item][type][idx_1D].thr.limit_min_th[0];
                                    }
                                }
                            }

                            // Results go into the block threshold arrays at the AvgType's integer
                            // value, next to the other AvgTypes' entries.
                            bd.thr.limit_max_th[(int)item] = max;
                            bd.thr.limit_min_th[(int)item] = sub_max;
                        }
                    }
                }

                // The second pass runs for every non-ByLog AvgType without the data-count check of
                // the first pass, reading the per-node limits directly.
                foreach (AvgType item in EnumTool_LAT.EnumToList<AvgType>())   //For Each AvgType.
                {
                    if (item != AvgType.ByLog)
                    {
                        for (int y = bd.sy - 1; y <= bd.ey - 1; ++y)
                        {
                            for (int x = bd.sx - 1; x <= bd.ex - 1; ++x)
                            {
                                int idx_1D = xch * y + x;

                                #region [1. For Node Diff. TX & RX ]
                                // Only the Tx and Rx diff types write anything in this pass.
                                if (type == Enum_KeyName.Uniformity_TxDiff || type == Enum_KeyName.Uniformity_RxDiff)
                                {
                                    // do_beforeOutlier picks the before-outlier result tables
                                    // instead of the normal ones; both branches copy the same node
                                    // value.
                                    if (do_beforeOutlier == true)
                                    {
                                        switch (item)
                                        {
                                            case AvgType.ByNode:
                                                m_Res_byNode_beforeOutlier[type][idx_1D].dmax_limit = NodeInfo[(int)item][type][idx_1D].thr.limit_max_th[0];
                                                break;
                                            case AvgType.ByBlock:
                                                m_Res_byBlock_beforeOutlier[type][idx_1D].dmax_limit = NodeInfo[(int)item][type][idx_1D].thr.limit_max_th[0];
                                                break;
                                            case AvgType.ByProfile:
                                                // The by-profile tables are written only when a
                                                // profile is assigned, matching the first-pass
                                                // condition.
                                                if (GBV.m_AssignProfile == true)
                                                {
                                                    m_Res_byProfile_beforeOutlier[type][idx_1D].dmax_limit = NodeInfo[(int)item][type][idx_1D].thr.limit_max_th[0];
                                                }
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (item)
                                        {
                                            case AvgType.ByNode:
                                                m_Res_byNode[type][idx_1D].dmax_limit = NodeInfo[(int)item][type][idx_1D].thr.limit_max_th[0];
                                                break;
                                            case AvgType.ByBlock:
                                                m_Res_byBlock[type][idx_1D].dmax_limit = NodeInfo[(int)item][type][idx_1D].thr.limit_max_th[0];
                                                break;
                                            case AvgType.ByProfile:
                                                if (GBV.m_AssignProfile == true)
                                                {
                                                    m_Res_byProfile[type][idx_1D].dmax_limit = NodeInfo[(int)item][type][idx_1D].thr.limit_max_th[0];
                                                }
                                                break;
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
        }
    }
}
