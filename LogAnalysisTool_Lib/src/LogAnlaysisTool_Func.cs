/*
 * Wires statistics, block-partition, node, outlier, profile and template helpers together behind
 * one object that a host program drives, with most settings, thresholds and test-item tables kept
 * in the shared GBV state. The constructor sets the GBV flags and builds the helpers. Lib_Init
 * parses a profile and fills the node and partition tables. BlockLayout_Init and the Update/Reset
 * methods then rebuild per-node limits in m_st.m_Res_byProfile, and the Write methods save them
 * back into the profile INI. m_profile_valid is cleared by a failed Lib_Init and gates the layout,
 * UI and write methods. RunAutoGen repeats the load and analysis without the form and saves a new
 * profile from margin logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using System.Windows.Forms;
using System.IO;
using LogAnalysisTool_Lib.Func;
using LogAnalysisTool_Lib.Forms;
using System.Diagnostics;

namespace LogAnalysisTool_Lib
{ 
    /// <summary>
    /// For ITS
    /// </summary>
    public class LogAnlaysisTool_Func
    {
        /// <summary>
        /// All objects created here
        /// </summary>
        public BlockSettingFm _BlockSettingFm ;

        /// <summary>
        /// Encapsulation module of statistics analysis
        /// </summary>
        public StatisticsFunc m_st = null ;

        /// <summary>
        /// Encapsulation module of generating profile by automatically picking files of N.M.C.L cornercorners
        /// </summary>
        public GetMarginFilesFunc m_Marginfunc = null ;

        /// <summary>
        /// Set all channels as default pattern.
        /// </summary>
        public void Reset_Spec()
        {
            // The B limits go to interior nodes and the T limits to edge nodes, as chosen per node
            // further down; -1 is stored where an item has no such limit.
            int Xch = 0, Ych = 0,
                maxB = 0, maxT = 0, minB = 0, minT = 0 ;
            // Walks every Enum_KeyName; keys not named in the switch leave valid false, so their
            // existing per-node specs are left untouched.
            foreach ( Enum_KeyName key in EnumTool_LAT.EnumToList<Enum_KeyName> () )
            {
                bool valid = false;
                switch ( key )
                {
                    case Enum_KeyName.Uniformity_RawDataMax:
                        maxB = 4500;
                        maxT = 4500;
                        minB = 500 ;
                        minT = 500 ;
                        valid = true;
                        break;
                    case Enum_KeyName.Uniformity_Golden:
                        maxB = -1;
                        maxT = -1;
                        minB = -1;
                        minT = -1;
                        valid = true;
                        break;
                    case Enum_KeyName.MicroOpen_RXDelta:
                        maxB = 200 ;
                        maxT = 200 ;
                        minB = -1 ;
                        minT = -1 ;
                        valid = true;
                        break;
                    case Enum_KeyName.MicroOpen_TXAvgDelta:
                        maxB = 200 ;
                        maxT = 200 ;
                        minB = -1;
                        minT = -1;
                        valid = true;
                        break;
                    case Enum_KeyName.Uniformity_RxDiff:
                        // Threshold strings such as "10%" are trimmed and lose the percent sign,
                        // so short.Parse yields 10 (interior) and "15%" yields 15 (edge); a string
                        // that is not a plain number makes short.Parse throw.
                        maxB = short.Parse(GBV.m_blk_thr_def.rxdiff.Trim().Replace("%", "")) ;
                        maxT = short.Parse(GBV.m_blk_thr_def.rxdiff_e.Trim().Replace("%", "")) ;
                        minB = -1;
                        minT = -1;
                        valid = true;
                        break;
                    case Enum_KeyName.Uniformity_TxDiff:
                        maxB = short.Parse(GBV.m_blk_thr_def.txdiff.Trim().Replace("%", "")) ;
                        maxT = short.Parse(GBV.m_blk_thr_def.txdiff_e.Trim().Replace("%", "")) ;
                        minB = -1;
                        minT = -1;
                        valid = true;
                        break;
                    case Enum_KeyName.Uniformity_Win1:
                        // The window limits are already numeric, so edge and interior nodes get
                        // the same maximum.
                        maxB = GBV.m_blk_thr_def.win1_max;
                        maxT = GBV.m_blk_thr_def.win1_max;
                        minB = -1;
                        minT = -1;
                        valid = true;
                        break;
                    case Enum_KeyName.Uniformity_Win2:
                        maxB = GBV.m_blk_thr_def.win2_max  ;
                        maxT = GBV.m_blk_thr_def.win2_max  ;
                        minB = -1;
                        minT = -1;
                        valid = true;
                        break;
                }

                if ( valid )
                {
                    // The grid size comes from the test-item table, so GenTestItemInfo must have
                    // run for the current channel counts before this method is called.
                    Xch = GBV.m_TestItemInfo [ key ].Xch;
                    Ych = GBV.m_TestItemInfo [ key ].Ych;
                    // Clearing first means each node index is added exactly once per call, even
                    // when the method runs repeatedly.
                    m_st.m_Res_byProfile[key].Clear();
                    

                    for (int y = 0; y < Ych; y++)
                    {
                        for (int x = 0; x < Xch; x++)
                        {
                            bool isedge = false;
                            // A node is an edge node when it lies within icor_sz of any side; e.g.
                            // with Xch=10 and icor_sz=2, columns 0,1,8,9 are edge (10-8=2 ≤ 2) and
                            // columns 2..7 are interior; with icor_sz=0 no node is edge.
                            if (y < GBV.m_blk_thr_def.icor_sz || Ych - y <= GBV.m_blk_thr_def.icor_sz 
                                || x < GBV.m_blk_thr_def.icor_sz || Xch - x <= GBV.m_blk_thr_def.icor_sz)
                            {
                                isedge = true;
                            }
                            NodeDesc spec = new NodeDesc();
                            spec.itype = 0;
                            spec.dmax = isedge ? maxT : maxB;
                            spec.dmin = isedge ? minT : minB ;
                            spec._checked = 1 ;
                            spec.davg = -1;
                            // Nodes are keyed row-major, so with Xch=10 the node at x=3, y=2 is
                            // stored under 23.
                            m_st.m_Res_byProfile[key].Add(y * Xch + x, spec);
                        }
                    }

                }
            }
        }


        /// <summary>
        /// Encapsulation module of partitioning panel as 9.ch/blk units
        /// </summary>
        public BlockProcFunc m_bkfunc = new BlockProcFunc();

        /// <summary>
        /// Encapsulation module of operations in units of Y node
        /// </summary>
        public NodeFunc m_nodefunc = new NodeFunc();

        /// <summary>
        /// Encapsulation module of outlier calculation
        /// </summary>
        public OutliersFunc m_outlierfunc = new OutliersFunc();

        /// <summary>
        /// Encapsulation module of operations on profiles
        /// </summary>
        public ProfileProcFunc m_profunc = new ProfileProcFunc();

        /// <summary>
        /// Encapsulation module of proc_reportexcel proc
        /// </summary>
        public TemplateProfile_Proc   m_template_pro_proc = new TemplateProfile_Proc() ;

        /// <summary>
        /// Starts true and only a failed Lib_Init makes it false, so the gated methods also work
        /// before any Lib_Init call.
        /// </summary>
        private bool m_profile_valid = true;

        /// <summary>
        /// Initial all public objects
        /// </summary>
        public LogAnlaysisTool_Func()
        {
            // When neither the dll nor the MP_dll folder exists under the upper path, the prefix
            // is cleared so paths later built from it no longer carry it.
            if (!Directory.Exists(GBV.m_upper_path + "dll\\") && !Directory.Exists(GBV.m_upper_path + "MP_dll\\"))
            {
                GBV.m_upper_path = "";
            }

            GBV.ReadToolSettingINI();
            GBV.m_run_ui = true;
            GBV.m_fromITS = true;
            // m_fromITS was just set to true, so averaging is by profile here.
            if (GBV.m_fromITS)
            {
                GBV.m_avgtype = AvgType.ByProfile;
            }
            else
            {
                GBV.m_avgtype = AvgType.ByNode;
            }

            // Both flags follow m_fromITS and so are true for every instance built by this
            // constructor.
            GBV.m_AssignProfile = GBV.m_fromITS;
            GBV.m_bModify_BlockLayout_En = GBV.m_fromITS;

            _BlockSettingFm = new BlockSettingFm();
            GBV.CreateTestItem();

            // The helper fields are set by their field initializers before this body runs, so m_st
            // receives live instances and shares them with this class through the references.
            m_st = new StatisticsFunc(ref m_bkfunc, ref m_nodefunc,
                                       ref m_outlierfunc,
                                       ref m_template_pro_proc);

            // Built last because it needs the statistics object created just above.
            m_Marginfunc = new GetMarginFilesFunc(m_st);
        }   // LogAnlaysisTool_Func

        /// <summary>
        /// Initial profile by reading its all information. 
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="errmsg"></param>
        /// <returns></returns>
        public bool Lib_Init(string profile, out string errmsg)
        {
            // The parse call takes no path, so the profile path is placed in the shared thresholds
            // first.
            GBV.m_PF_Thr.file = profile;
            errmsg = "";
            if (!m_st.Referto_profile_action_ITS_using(ref errmsg))
            {
                // A failed parse disables the layout, UI and write methods until a later Lib_Init
                // succeeds.
                m_profile_valid = false;
                errmsg = "[Error] Failed to parse " + profile + "\n\n" + errmsg;
                return false;
            }

            // The test-item grid is sized from the profile's block channel counts, and the five
            // tolerances are then copied from the profile onto their test items.
            GBV.GenTestItemInfo(GBV.m_PF_Thr.block_ch_x, GBV.m_PF_Thr.block_ch_y);
            GBV.m_TestItemInfo[Enum_KeyName.MicroOpen_RXDelta].Tol = GBV.m_PF_Thr.MicroRxTol;
            GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RxDiff].Tol = GBV.m_PF_Thr.RxDiffTol;
            GBV.m_TestItemInfo[Enum_KeyName.Uniformity_TxDiff].Tol = GBV.m_PF_Thr.TxDiffTol;
            GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win1].Tol = GBV.m_PF_Thr.UniWin1MaxTol;
            GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win2].Tol = GBV.m_PF_Thr.UniWin2MaxTol;

            // Order matters: default thresholds are refreshed, results are initialised and node
            // info is set before the partition map is filled from m_Res_NodeInfo.
            m_st.update_blk_thr_def(GBV.m_PF_Thr);
            m_st.Result_Init();
            m_st.Set_Ret_NodeInfo();
            m_profile_valid = true;
            Do_FillthePartitionMap();

            // Records the loaded thresholds as the ones in use.
            GBV.m_UsedThr = GBV.m_PF_Thr;

            return true;
        }   // Lib_Init


        /// <summary>
        /// If BlockLayOut not exists, generate one by using properties "ChannelX" and "ChannelY"
        /// </summary>
        /// <param name="file"></param>
        /// <param name="xch"></param>
        /// <param name="ych"></param>
        /// <param name="Keep_spec"></param>
        /// <returns></returns>
        public bool BlockLayout_Init(string file, int xch, int ych, bool Keep_spec )
        {
            // Does nothing and reports false after a failed Lib_Init.
            if (!m_profile_valid )
            {
                return false;
            }
            // Without Keep_spec, the default threshold strings are restored (base and _e edge
            // variants) and a fresh layout is built from xch and ych; Reset_Spec later parses
            // rxdiff "10%" and rxdiff_e "15%" into 10 and 15.
            if (!Keep_spec )
            {
                GBV.m_blk_thr_def.unimax = "15%" ;
                GBV.m_blk_thr_def.unimin = "15%" ;
                GBV.m_blk_thr_def.unimax_e = "20%";
                GBV.m_blk_thr_def.unimin_e = "20%" ;
                GBV.m_blk_thr_def.rxdiff = "10%" ;
                GBV.m_blk_thr_def.rxdiff_e = "15%" ;
                GBV.m_blk_thr_def.txdiff = "10%" ;
                GBV.m_blk_thr_def.txdiff_e = "15%" ;
                GBV.m_blk_thr_def.win1_max = 200;
                GBV.m_blk_thr_def.win2_max = 30  ;
                GBV.m_blk_thr_def.microrx_max = 200  ;
                m_bkfunc.GenBlockLayout_byParams(xch, ych);        // Default : 9.ch/blk
            }

            // Re-reads the profile details and rebuilds the test-item grid for the requested
            // channel counts before any spec reset that depends on them.
            GBV.GetProfileDetail(GBV.m_PF_Thr.file, ref GBV.m_PF_Thr);
            GBV.GenTestItemInfo(xch, ych);
            // Per-node specs are regenerated when the requested grid differs from the profile's or
            // when specs are not kept; e.g. a 30×20 profile opened as 30×20 with Keep_spec true
            // keeps its specs.
            if (GBV.m_PF_Thr.iChannelX != xch || GBV.m_PF_Thr.iChannelY != ych || !Keep_spec  )
            {
                Reset_Spec();
            }
            // Tolerances are copied again because GenTestItemInfo above rebuilt the test-item
            // entries.
            GBV.m_TestItemInfo[Enum_KeyName.MicroOpen_RXDelta].Tol = GBV.m_PF_Thr.MicroRxTol;
            GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RxDiff].Tol = GBV.m_PF_Thr.RxDiffTol;
            GBV.m_TestItemInfo[Enum_KeyName.Uniformity_TxDiff].Tol = GBV.m_PF_Thr.TxDiffTol;
            GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win1].Tol = GBV.m_PF_Thr.UniWin1MaxTol;
            GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win2].Tol = GBV.m_PF_Thr.UniWin2MaxTol;

            GBV.m_UsedThr = GBV.m_PF_Thr;

            return true;
        }   // BlockLayout_Init

        /// <summary>
        /// Update specs depended on BlockLayout partitions
        /// </summary>
        public void UpdateSpec_fromAutoGenSetting()
        {
            // Only RawDataMax, RxDiff and TxDiff are rebuilt here; the entries for every other key
            // stay as they were.
            foreach (Enum_KeyName key in Enum.GetValues(typeof(Enum_KeyName)))
            {
                switch (key)
                {
                    case Enum_KeyName.Uniformity_RawDataMax   :
                    case Enum_KeyName.Uniformity_RxDiff       :
                    case Enum_KeyName.Uniformity_TxDiff       :
                        m_st.m_Res_byProfile[key].Clear();
                        for (int y = 0; y < m_st.m_Bkfunc.m_BlockInfo[key].Ych; y++)
                        {
                            for (int x = 0; x < m_st.m_Bkfunc.m_BlockInfo[key].Xch; x++)
                            {
                                // Row-major node index, matching the keys used by Reset_Spec and
                                // frame_spec.
                                int node = y * m_st.m_Bkfunc.m_BlockInfo[key].Xch + x  ;
                                // Each node is checked against every partition, and one entry is
                                // added for each partition that contains it; a node inside no
                                // partition gets no entry.
                                for ( int i = 0  ; i < m_st.m_Bkfunc.m_BlockInfo[key].Partition.Count ; i ++ )
                                {
                                    NodeDesc tmp = new NodeDesc();
                                    tmp.itype = 0;
                                    // Partition bounds are 1-based and inclusive, hence x+1 and
                                    // y+1; e.g. sx=1, ex=3 covers x = 0, 1 and 2.
                                    if ( x + 1 >= m_st.m_Bkfunc.m_BlockInfo[key].Partition[i].sx && x + 1 <= m_st.m_Bkfunc.m_BlockInfo[key].Partition[i].ex
                                        && y + 1 >= m_st.m_Bkfunc.m_BlockInfo[key].Partition[i].sy && y + 1 <= m_st.m_Bkfunc.m_BlockInfo[key].Partition[i].ey  )
                                    {
                                        switch (key)
                                        {
                                            case Enum_KeyName.Uniformity_RawDataMax:
                                                tmp.davg = -1;
                                                // RawDataMax keeps the profile's own per-node limits
                                                // and enable flag instead of the partition
                                                // threshold.
                                                tmp.dmax = GBV.m_PF_Thr.frame_spec[key][node].dmax;
                                                tmp.dmin = GBV.m_PF_Thr.frame_spec[key][node].dmin;
                                                tmp._checked = GBV.m_PF_Thr.frame_spec[key][node]._checked;
                                                
                                                break;
                                            case Enum_KeyName.Uniformity_Golden:
                                                tmp.dmax = -1;
                                                tmp.dmin = -1;
                                                tmp._checked = GBV.m_PF_Thr.frame_spec[key][node]._checked;
                                                break;
                                            case Enum_KeyName.Uniformity_TxDiff:
                                            case Enum_KeyName.Uniformity_RxDiff:
                                                // Partition thresholds such as "12%" become 12 after
                                                // the percent sign is removed; the minimum is set to
                                                // -1 (no minimum).
                                                tmp.dmax = Convert.ToUInt32(m_st.m_Bkfunc.m_BlockInfo[key].Partition[i].thr.max_th.Replace("%", ""));
                                                tmp.dmin = -1;
                                                tmp._checked = GBV.m_PF_Thr.frame_spec[key][node]._checked;
                                                break;
                                            case Enum_KeyName.Uniformity_Win1:
                                            case Enum_KeyName.Uniformity_Win2:
                                            case Enum_KeyName.MicroOpen_RXDelta:
                                                tmp.dmax = Convert.ToUInt32(m_st.m_Bkfunc.m_BlockInfo[key].Partition[i].thr.max_th );
                                                tmp.dmin = -1;
                                                tmp._checked = GBV.m_PF_Thr.frame_spec[key][node]._checked;
                                                break;
                                        }
                                        m_st.m_Res_byProfile[key].Add(node, tmp);
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

        }   // UpdateSpec_fromAutoGenSetting

        /// <summary>
        /// Called after BlockLayout_Init() is finished. 
        /// </summary>
        public void Do_FillthePartitionMap()
        {
            // Six keys get their partition map filled into m_st.m_Res_NodeInfo; Lib_Init calls
            // this only after Set_Ret_NodeInfo has prepared that table.
            foreach (Enum_KeyName key in Enum.GetValues(typeof(Enum_KeyName)))
            {
                switch (key)
                {
                    case Enum_KeyName.Uniformity_RawDataMax   :
                    case Enum_KeyName.Uniformity_RxDiff       :
                    case Enum_KeyName.Uniformity_TxDiff       :
                    case Enum_KeyName.Uniformity_Win1         :
                    case Enum_KeyName.Uniformity_Win2         :
                    case Enum_KeyName.MicroOpen_RXDelta       :
                        m_bkfunc.FillthePartitionMap(key, ref m_st.m_Res_NodeInfo);
                        break;
                    default:
                        break;
                }
            }
        }   // Do_FillthePartitionMap

        /// <summary>
        /// Copy the reference of parent module to Block Layout UI
        /// and mount on the parent UI
        /// </summary>
        /// <param name="tab_BlockSetting"></param>
        /// <returns></returns>
        public bool Mount_BlockLayoutUI(Panel tab_BlockSetting)
        {
            if (!m_profile_valid)
            {
                return false;
            }

            // The form receives the statistics object before it is mounted, so it works on the
            // same data as this class.
            _BlockSettingFm.Get_StatisticsFunc_Ptr(m_st);
            _BlockSettingFm.MountToForm(tab_BlockSetting);

            return true;
        }   // Mount_BlockLayoutUI

        /// <summary>
        /// Refresh BlockLayout UI
        /// </summary>
        /// <returns></returns>
        public bool ShowDataOnChart()
        {
            // Resets the grid to its first row, then rebuilds columns, rows and chart in that
            // order; unlike the methods around it, this one is not gated by m_profile_valid.
            _BlockSettingFm.m_GV_RowIdx = 0;
            _BlockSettingFm.GV_Column_Composing();
            _BlockSettingFm.Update_GV_List();
            _BlockSettingFm.Tchart_Show(); ;
            return true;
        }   // ShowDataOnChart


        /// <summary>
        /// Switch tab by string from calling program. 
        /// </summary>
        /// <param name="testitem"></param>
        /// <returns></returns>
        public bool Set_TestItem(string testitem)
        {
            if (!m_profile_valid)
            {
                return false;
            }
            bool ret = false;
            // The first key in enum order wins; e.g. "RxDiff" selects Uniformity_RxDiff by
            // substring, and an empty string matches the first key because every string contains
            // it.
            foreach (Enum_KeyName key in Enum.GetValues(typeof(Enum_KeyName)))
            {
                if (key.ToString().Contains(testitem) || testitem == EnumTool_LAT.GetEnumDescription(key))
                {
                    _BlockSettingFm.Set_RadioIdx(key);
                    ret = true;
                    break;
                }
            }

            return ret;
        }   // Set_TestItem

        /// <summary>
        /// Clear up the unused information and write information into profile.
        /// </summary>
        /// <param name="profilePath"></param>
        /// <param name="xch"></param>
        /// <param name="ych"></param>
        /// <param name="errmeg"></param>
        public bool Write_TestItem_Spec_toProfile(string profilePath, int xch, int ych, ref string errmeg)
        {
            if (!m_profile_valid)
            {
                return false;
            }

            INI_Tool_LAT profileUtil = new INI_Tool_LAT(profilePath);

            // Clear up the unused information
            m_bkfunc.Write_BlockLayoutSetting_toProfile(profileUtil, xch, ych);

            // Write information into profile
            string ver = profileUtil.IniReadValue("System", "ProfileVersion", "0.0.0.0");
            Version version = new Version(ver);
            m_st.Write_TestItemSpec_toProfile(profileUtil, version, ref errmeg);

            // Collapses each run of two or more blank or space-only CRLF lines into one line
            // break, so two consecutive empty lines become one while a single empty line is kept.
            string text = System.IO.File.ReadAllText(profilePath);
            string replacedText =
                Regex.Replace(text, @"(^\p{Zs}*\r\n){2,}", "\r\n",
                                  RegexOptions.Multiline);
            System.IO.File.WriteAllText(profilePath, replacedText);

            // errmeg is not cleared here, so the caller must pass it empty; any message makes the
            // result false even though the file has already been rewritten.
            if (errmeg != "")
            {
                return false;
            }

            return true;
        }   // Write_TestItem_Spec_toProfile

        /// <summary>
        /// Lcok BlockLayout UI while system is busy.
        /// </summary>
        /// <param name="enable"></param>
        public void Enable_UI(bool enable)
        {
            // Disabling the form blocks user input to it while the host is busy.
            _BlockSettingFm.Enabled = enable;
        }   // Enable_UI

        /// <summary>
        /// Convert backup profile to standervised profile.
        /// </summary>
        /// <param name="orifile"></param>
        /// <param name="filename"></param>
        /// <param name="errMsg"></param>
        /// <param name="showMessageBox"></param>
        /// <returns></returns>
        public bool UpgradeProfile(string orifile, string filename, ref string errMsg, bool showMessageBox)
        {
            // The shared stopwatch is reset on every call, so it times only this upgrade.
            GBV.m_sw.Reset();
            GBV.m_sw.Start();
            bool ret = true;
            // The wait form stays visible while the profile is converted and saved.
            fmPleaseWait GenBlkLayout = new fmPleaseWait();
            
            GenBlkLayout.Show();
            ret = m_profunc.UpdatePF_Flow(orifile, ref m_template_pro_proc);
            if (ret)
            {
                try
                {
                    // SavePF is told whether the output path is the same as the source file.
                    if (orifile == filename)
                    {
                        m_profunc.SavePF(filename, true);
                    }
                    else
                    {
                        m_profunc.SavePF(filename, false);
                    }
                    GenBlkLayout.Hide();
                    if (showMessageBox)
                    {
                        GBV.MyMessageBox("Done", "Geneate a new profile", MessageBoxIcon.Information);
                    }
                }
                catch (System.Exception ex)
                {
                    // Errors from saving are reported by message box when requested; otherwise the
                    // exception text goes back in errMsg, and ret is false in both cases.
                    ret = false;
                    GenBlkLayout.Hide();
                    if (showMessageBox)
                    {
                        MessageBoxEx.Show(ex.Message, "Geneate a new profile", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                    else
                    {
                        // With no message box, the exception text is returned in errMsg, and ret
                        // is false.
                        errMsg = ex.Message;
                    }
                }
            }
            else
            {
                // When the conversion itself fails, nothing is saved and the wait form is closed.
                GenBlkLayout.Close();
                if (showMessageBox)
                {
                    MessageBoxEx.Show("Fail", "Geneate a new profile", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    errMsg = "generate blocklayout failed";
                }
            }
            GenBlkLayout.Hide();
            GBV.m_sw.Stop();
            return ret;
        }   // UpgradeProfile

        /// <summary>
        /// Get fmPleaseWait object
        /// </summary>
        /// <returns></returns>
        public fmPleaseWait Get_fmPleaseWait_Handle()
        {
            // Returns a new form on each call, not a shared instance.
            return new fmPleaseWait();
        }   // Get_fmPleaseWait_Handle

        /// <summary>
        /// Check if the profile tab size is same as profile's definition
        /// </summary>
        /// <param name="ch_x"></param>
        /// <param name="ch_y"></param>
        /// <returns></returns>
        public bool Is_ChannelSz_Same(int ch_x, int ch_y)
        {
            // Only the RawDataMax layout is compared, so the other items' grid sizes are not
            // checked.
            if ( ch_x != m_bkfunc.m_BlockInfo[ Enum_KeyName.Uniformity_RawDataMax ].Xch
                 ||
                 ch_y != m_bkfunc.m_BlockInfo[ Enum_KeyName.Uniformity_RawDataMax].Ych )
            {
                return false;
            }
            return true ;
        }   // Is_ChannelSz_Same

        /// <summary>
        /// Check if the block layout is default 9.BLK
        /// </summary>
        /// <returns></returns>
        public bool Is_BlockLayout_Default()
        {
            // Only the RawDataMax, RxDiff and TxDiff layouts are checked, and each must have
            // exactly 9 partitions; keys missing from the table are not checked, so an empty table
            // counts as default.
            foreach (KeyValuePair<Enum_KeyName, BlockInfo> keyValue in m_bkfunc.m_BlockInfo)
            {
                if (keyValue.Key == Enum_KeyName.Uniformity_RawDataMax
                    || keyValue.Key == Enum_KeyName.Uniformity_RxDiff
                    || keyValue.Key == Enum_KeyName.Uniformity_TxDiff)
                {
                    if (keyValue.Value.Partition.Count != 9)
                    {
                        return false;
                    }
                }
            }
            return true;
        }   // Is_BlockLayout_Default

        /// <summary>
        /// Update spec when autogen is done
        /// </summary>
        /// <param name="uni_max"></param>
        /// <param name="uni_max_edge"></param>
        /// <param name="uni_min"></param>
        /// <param name="uni_min_edge"></param>
        /// <param name="txdiff"></param>
        /// <param name="txdiff_edge"></param>
        /// <param name="rxdiff"></param>
        /// <param name="rxdiff_edge"></param>
        public void Update_BlockLayout_and_Spec_fromAutogen(int uni_max, int uni_max_edge, int uni_min, int uni_min_edge, int txdiff, int txdiff_edge, int rxdiff, int rxdiff_edge)
        {
            // Expects at least 9 partitions for each of the three items; index 4 gets the centre
            // values and the other eight get the edge values.
            for (int IDX = 0; IDX < 9; IDX++)
            {
                if (IDX == 4)   // Center
                {
                    // Values are stored as percent strings; RxDiff and TxDiff use the same value
                    // for max and min, e.g. rxdiff=10 stores "10%" in both.
                    m_bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Partition[IDX].thr.max_th = uni_max.ToString() + "%"  ;
                    m_bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Partition[IDX].thr.min_th = uni_min.ToString() + "%"  ;
                    m_bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RxDiff].Partition[IDX].thr.max_th = rxdiff.ToString() + "%" ;
                    m_bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RxDiff].Partition[IDX].thr.min_th = rxdiff.ToString() + "%" ;
                    m_bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_TxDiff].Partition[IDX].thr.max_th = txdiff.ToString() + "%" ;
                    m_bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_TxDiff].Partition[IDX].thr.min_th = txdiff.ToString() + "%";
                }
                else
                {
                    m_bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Partition[IDX].thr.max_th = uni_max_edge.ToString() + "%" ;
                    m_bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RawDataMax].Partition[IDX].thr.min_th = uni_min_edge.ToString() + "%";
                    m_bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RxDiff].Partition[IDX].thr.max_th = rxdiff_edge.ToString() + "%";
                    m_bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_RxDiff].Partition[IDX].thr.min_th = rxdiff_edge.ToString() + "%";
                    m_bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_TxDiff].Partition[IDX].thr.max_th = txdiff_edge.ToString() + "%";
                    m_bkfunc.m_BlockInfo[Enum_KeyName.Uniformity_TxDiff].Partition[IDX].thr.min_th = txdiff_edge.ToString() + "%";
                }
            }
            // Rebuilds the per-node specs so that the new partition thresholds take effect, e.g.
            // "10%" becomes a node maximum of 10.
            UpdateSpec_fromAutoGenSetting();
        }   // Update_BlockLayout_and_Spec_fromAutogen

        /// <summary>
        /// Refer profile to generate Block Layout and update window and RxDiff/TxDiff spec by using margin logs.
        /// </summary>
        /// <param name="ori_profile"></param>
        /// <param name="log"></param>
        /// <param name="new_profile"></param>
        /// <param name="AvgBy"></param>
        /// <returns></returns>
        public bool RunAutoGen(string ori_profile, string log, string new_profile, string AvgBy)
        {
            bool ret = false;
            // The log is written to AutoGen_Log.txt in the current directory, and each run
            // replaces the previous contents.
            StreamWriter sw = new StreamWriter("AutoGen_Log.txt");

            try
            {
                // Any exception from the steps is appended to the log, and ret stays false.
                ret = RunAutoGen_Steps(sw, ori_profile, log, new_profile, AvgBy);
            }
            catch (System.Exception e)
            {
                sw.WriteLine("Error: #" + e.StackTrace + "  " + e.Message);
            }
            sw.Close();

            // Forces a full collection after the run, which can release large log data held only
            // by unreachable objects.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            return ret;
        }   // RunAutoGen

        /// <summary>
        /// Steps of RunAutoGen(); writes the progress into the given log writer.
        /// </summary>
        private bool RunAutoGen_Steps(StreamWriter sw, string ori_profile, string log, string new_profile, string AvgBy)
        {
            string ver = "";

            // The test items are recreated so that this run starts from fresh tables.
            ver = GBV.GetAppVersion(true);
            GBV.CreateTestItem();

            sw.WriteLine(ver);
            sw.WriteLine("\r\nProfile:\t{0}", ori_profile);
            sw.WriteLine("Log Path:\t{0}", log);
            sw.WriteLine("Output Profile:\t{0}\r\n", new_profile);


            // Switches off the UI flag that the constructor set and forces profile assignment for
            // this run.
            GBV.m_run_ui = false;
            GBV.m_AssignProfile = true;
            // A bare file name is resolved against the current directory; e.g. "a.ini" becomes the
            // current directory plus "\a.ini".
            if (!ori_profile.Contains("\\"))
            {
                ori_profile = System.Environment.CurrentDirectory + "\\" + ori_profile;
            }

            if (!GBV.ReadToolSettingINI())
            {
                sw.WriteLine("Error: Failed to do ReadToolSettingINI()");
                return false;
            }

            GBV.m_PF_Thr.file = ori_profile;
            GBV.GetProfileDetail(GBV.m_PF_Thr.file, ref GBV.m_PF_Thr);

            
            // Logs are grouped by profile name, and the log info list starts empty for this run.
            GBV.m_classfiy_byProfileName_en = true ;
            m_st.m_loginfo_db = new List<LogInfo>();
            if (m_st.Referto_profile_action(false))
            {
                m_st.update_blk_thr_def(GBV.m_PF_Thr);
                // Both pass filters are switched off before loading, then generation of MicroOpen,
                // Tx/Rx diff and window data is switched off for the analysis.
                m_st.m_bPassFilter_open = false;
                m_st.m_bPassFilter_short = false;
                m_st.LoadAllFiles(log, false);

                m_st.m_Nodefunc.m_gendata.bGen_MicroOpen_RxD_TxAvgD = false;
                m_st.m_Nodefunc.m_gendata.bGen_TxRxDiff = false;
                m_st.m_Nodefunc.m_gendata.bGen_Uni_Win = false;

                // The four RawDataMax fence limits are replaced by their auto-generation values
                // before results are initialised and outliers are computed.
                for (int m = 0; m < 4; m++)
                {
                    GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax].Fence_Limit[m] = 
                        GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax].AuotGen_Fence_Limit[m];
                }

                m_st.Result_Init();

                // For each backed-up log, the RxDiff, TxDiff and both MicroOpen data sets are
                // copied back into the working logs; GetRange gives a new outer list whose inner
                // rows are shared, and every backup key must exist in m_AllLogs.
                foreach (KeyValuePair<string, Dictionary<Enum_KeyName, List<List<double>>>> keyVal in m_st.m_ori_backup)
                {
                    foreach ( Enum_KeyName t in Enum.GetValues ( typeof ( Enum_KeyName ) ) )
                    {
                        switch ( t )
                        {
                            case Enum_KeyName.Uniformity_RxDiff :
                            case Enum_KeyName.Uniformity_TxDiff :
                            case Enum_KeyName.MicroOpen_RXDelta :
                            case Enum_KeyName.MicroOpen_TXAvgDelta :
                                m_st.m_AllLogs[keyVal.Key].RawData_Set[t] = keyVal.Value[t].GetRange(0, keyVal.Value[t].Count);
                                break;
                            default:
                                break;
                        }
                    }
                }
                // File validity is refreshed before classification, and classification must
                // succeed before the grid can be sized from the selected log's channel counts.
                m_st.Refresh_FileValid_byOpenShort();
                if ( !m_st.Classfiy_Log() )
                {
                    sw.WriteLine("Error: Failed to do Classfiy_Log()");
                    return false;
                }
                GBV.GenTestItemInfo(m_st.m_loginfo_db[m_st.m_loginfo_db_id].iChannelX, m_st.m_loginfo_db[m_st.m_loginfo_db_id].iChannelY);
                m_st.m_OLfunc.Do_Outliers(ref m_st.m_AllLogs);
                // Stops unless at least one file can be analysed.
                if (m_st.GetDataAnalysis_Ret())
                {
                    m_st.m_bAnalysisOK = true;
                }
                else
                {
                    sw.WriteLine("Error: None of files can be analyzed.");
                    return false;
                }
            }
            else
            {
                sw.WriteLine("Error: Failed in LoadAllFiles_Init()");
                return false;
            }
            // The source profile is loaded into the shared buffer that ModifyProfile edits below.
            if (!m_st.LoadProfile(GBV.m_PF_Thr.file, ref m_st.m_ProfileBuf))
            {
                sw.WriteLine("Error: Failed to load a profile.");
                return false;
            }

            // Matching is exact and case-sensitive; any other string, e.g. "bynode", selects
            // averaging by log.
            if (AvgBy == "ByNode")
            {
                GBV.m_avgtype = AvgType.ByNode;
            }
            else if (AvgBy == "ByBlock")
            {
                GBV.m_avgtype = AvgType.ByBlock;
            }
            else if (AvgBy == "ByProfile")
            {
                GBV.m_avgtype = AvgType.ByProfile;
            }
            else
            {
                GBV.m_avgtype = AvgType.ByLog;
            }

            // Writes the modified buffer to new_profile; success is the only path that returns
            // true.
            if (m_st.ModifyProfile(new_profile, m_st.m_ProfileBuf, false))
            {
                sw.WriteLine("Save a new profile");
                return true;
            }

            sw.WriteLine("Error: Failed to save a new profile");
            return false;
        }   // RunAutoGen_Steps

        /// <summary>
        /// Adding Uniformity parameters and write to profile.
        /// </summary>
        /// <param name="profilePath"></param>
        /// <param name="ictype"></param>
        /// <returns></returns>
        public bool Write_V3_Uniformity_toProfile(string profilePath, string ictype)
        {
            if (!m_profile_valid)
            {
                return false;
            }

            INI_Tool_LAT profileUtil = new INI_Tool_LAT(profilePath);
            // Any IC type containing "251" gets a Vref of 4096, every other type gets 8192, and
            // the tolerance is always 200.
            if (ictype.Contains("251"))
            {
                profileUtil.IniWriteValue("Uniformity_Test", "V3_Uniformity_Vref", "4096");
            }
            else
            {
                profileUtil.IniWriteValue("Uniformity_Test", "V3_Uniformity_Vref", "8192");
            }
            profileUtil.IniWriteValue("Uniformity_Test", "V3_Uniformity_Tolerance", "200");

            // Applies the same blank-line cleanup as the spec writer after the INI writes.
            string text = System.IO.File.ReadAllText(profilePath);
            string replacedText =
                Regex.Replace(text, @"(^\p{Zs}*\r\n){2,}", "\r\n",
                                  RegexOptions.Multiline);
            System.IO.File.WriteAllText(profilePath, replacedText);
            return true;
        }   // Write_V3_Uniformity_toProfile
    }   // class
}   // namespace
