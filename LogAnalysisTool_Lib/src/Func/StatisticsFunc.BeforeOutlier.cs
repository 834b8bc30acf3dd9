/*
 * Builds the before-outlier statistics for the raw-data-max and Rx/Tx diff uniformity items. For
 * each node it collects a value list, an average, extremes and limits, drawing only on logs marked
 * Pass_BeforeOutlier, and then derives block results and a snapshot of the block layout.
 * Get_Data_Befor_Outlier is the entry point: it runs Get_NodeInfo_before_Outlier over the plain
 * raw data, then Get_NodeInfo_before_Outlier_Diff_using over the per-average-type diff data. Both
 * refill the beforeOutlier dictionaries shared across this partial class, which then feed the
 * m_Bkfunc and m_Nodefunc threshold calculations and the deviation searches. Grid sizes, frame
 * specs and the profile flag are read from GBV.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace LogAnalysisTool_Lib.Func
{
    public partial class StatisticsFunc
    {
        /// <summary>
        /// Fills the diff before-outlier node tables for every AvgType except ByLog. It first
        /// rebuilds one OneNodeInfo per node, then fills each node of the Rx/Tx diff grids from the
        /// passing logs.
        /// </summary>
        private void Get_NodeInfo_before_Outlier_Diff_using()
        {
            // First pass mirrors the node set of m_Res_NodeInfo_Diff, keeping only the block index
            // and max_th/min_th. Each new node starts with an empty value list, and the target
            // table is cleared first so it is rebuilt rather than appended to.
            foreach (AvgType avg_type in EnumTool_LAT.EnumToList<AvgType>())
            {
                if (avg_type != AvgType.ByLog)
                {
                    foreach (var one in m_Res_NodeInfo_Diff[(int)avg_type])
                    {
                        m_Res_NodeInfo_Diff_beforeOutlier[(int)avg_type][one.Key].Clear();

                        foreach (var nodeinfo in one.Value)
                        {
                            OneNodeInfo item = new OneNodeInfo();

                            item.block_idx = nodeinfo.Value.block_idx;
                            item._list = new List<LogList>();
                            item.thr = new Block_TH();
                            item.thr.max_th = nodeinfo.Value.thr.max_th;
                            item.thr.min_th = nodeinfo.Value.thr.min_th;

                            m_Res_NodeInfo_Diff_beforeOutlier[(int)avg_type][one.Key].Add(nodeinfo.Key, item);
                        }
                    }
                }
            }

            // Second pass fills only the RxDiff and TxDiff items whose table is non-empty, walking
            // a grid of Xch columns by Ych rows.
            foreach (AvgType avg_type in EnumTool_LAT.EnumToList<AvgType>())
            {
                if (avg_type != AvgType.ByLog)
                {
                    foreach (Enum_KeyName enum_type in Enum.GetValues(typeof(Enum_KeyName)))
                    {
                        if (enum_type == Enum_KeyName.Uniformity_RxDiff || enum_type == Enum_KeyName.Uniformity_TxDiff)
                        {
                            if (m_Res_NodeInfo_Diff_beforeOutlier[(int)avg_type][enum_type].Count != 0)
                            {
                                int Xch = GBV.m_TestItemInfo[enum_type].Xch;
                                int Ych = GBV.m_TestItemInfo[enum_type].Ych;

                                for (int Y = 0; Y < Ych; Y++)
                                {
                                    int idx_h = Y * Xch;

                                    for (int X = 0; X < Xch; X++)
                                    {
                                        // Nodes are numbered row by row. With Xch = 10, the cell X
                                        // = 3, Y = 2 becomes node 23.
                                        int node_num = X + idx_h;

                                        int data_cnt = 0;
                                        // dmax starts at 0 and dmin at 99999. If every value is
                                        // negative, dmax stays 0; if no log passes, dmax stays 0
                                        // and dmin stays 99999.
                                        double dmax = 0;
                                        double dmin = 99999;

                                        m_Res_NodeInfo_Diff_beforeOutlier[(int)avg_type][enum_type][node_num]._list = new List<LogList>();

                                        double davg = 0;
                                        int total_cnt = 0;

                                        // data_cnt counts every log in m_AllLogs, skipped ones
                                        // included, so tp_idx is the log's position in that
                                        // enumeration. For example, logs A (passing), B (failing)
                                        // and C (passing) give tp_idx 0 and 2.
                                        foreach (var one in m_AllLogs)
                                        {
                                            // A log contributes only when it has diff data for
                                            // this average type and item and is marked
                                            // Pass_BeforeOutlier.
                                            if (one.Value.Diff_RawData_Set[(int)avg_type][enum_type].Count != 0 && one.Value.Pass_BeforeOutlier == true)
                                            {
                                                List<List<double>> RawData = one.Value.Diff_RawData_Set[(int)avg_type][enum_type];

                                                LogList item = new LogList();
                                                // The raw data is indexed row first, so [Y][X] is
                                                // the same cell as node_num.
                                                item.dVal = RawData[Y][X];
                                                item.full_fn = one.Key;
                                                item.tp_idx = data_cnt;
                                                m_Res_NodeInfo_Diff_beforeOutlier[(int)avg_type][enum_type][node_num]._list.Add(item);
                                                davg += item.dVal;
                                                total_cnt++;

                                                if (dmax < item.dVal) dmax = item.dVal;
                                                if (dmin > item.dVal) dmin = item.dVal;
                                            }
                                            data_cnt++;
                                        }

                                        m_Res_NodeInfo_Diff_beforeOutlier[(int)avg_type][enum_type][node_num].dmax_val = dmax;
                                        m_Res_NodeInfo_Diff_beforeOutlier[(int)avg_type][enum_type][node_num].dmin_val = dmin;

                                        // The by-node entry is created only for the AvgType whose
                                        // value is 0. The later average types write dmax and dmin
                                        // into that same entry but do not change its davg.
                                        if ((int)avg_type == 0) m_Res_byNode_beforeOutlier[enum_type][node_num] = new NodeDesc();

                                        if (GBV.m_AssignProfile == true)
                                        {
                                            m_Res_byProfile_beforeOutlier[enum_type][node_num] = new NodeDesc();
                                        }

                                        Dictionary<int, NodeDesc> thr_setting = new Dictionary<int, NodeDesc>();

                                        // The sum is divided by total_cnt, which counts only the
                                        // logs that contributed, and the result is rounded to two
                                        // decimals.
                                        davg = GBV.MathRound2(davg / total_cnt);

                                        if ((int)avg_type == 0) m_Res_byNode_beforeOutlier[enum_type][node_num].davg = davg;
                                        thr_setting = GBV.m_UsedThr.frame_spec[enum_type];
                                        // The by-node dmax is the frame spec threshold for this
                                        // node, not the measured maximum. The measured extremes go
                                        // into the limit slots below.
                                        m_Res_byNode_beforeOutlier[enum_type][node_num].dmax = GBV.MathRound2(thr_setting[node_num].dmax);
                                        m_Res_byNode_beforeOutlier[enum_type][node_num].dmin = -1;

                                        // Limit slot 0 holds the observed maximum and minimum,
                                        // passed through MathRoundN_ToPostive with 2 digits. Each
                                        // AvgType has its own OneNodeInfo, so slot 0 is not shared
                                        // between average types.
                                        m_Res_NodeInfo_Diff_beforeOutlier[(int)avg_type][enum_type][node_num].thr.limit_max_th[0] = GBV.MathRoundN_ToPostive(dmax, 2);
                                        m_Res_NodeInfo_Diff_beforeOutlier[(int)avg_type][enum_type][node_num].thr.limit_min_th[0] = GBV.MathRoundN_ToPostive(dmin, 2);

                                        // With a profile assigned, the profile entry gets the same
                                        // average and spec-based dmax as the by-node entry, and
                                        // dmin is set to -1.
                                        if (GBV.m_AssignProfile == true)
                                        {
                                            m_Res_byProfile_beforeOutlier[enum_type][node_num].davg = davg;
                                            thr_setting = GBV.m_UsedThr.frame_spec[enum_type];
                                            m_Res_byProfile_beforeOutlier[enum_type][node_num].dmax = GBV.MathRound2(thr_setting[node_num].dmax);
                                            m_Res_byProfile_beforeOutlier[enum_type][node_num].dmin = -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same rebuild for the plain items from m_Res_NodeInfo. It then fills the
        /// RawDataMax, RxDiff and TxDiff grids from each passing log's RawData_Set, with the same
        /// node numbering, tp_idx and extreme tracking as the diff method.
        /// </summary>
        private void Get_NodeInfo_before_Outlier()
        {
            foreach (var one in m_Res_NodeInfo)
            {
                // The target table for each key is cleared before the copy, so nodes from a
                // previous run do not remain.
                m_Res_NodeInfo_beforeOutlier[one.Key].Clear();
                foreach (var nodeinfo in one.Value)
                {
                    OneNodeInfo item = new OneNodeInfo();
                    item.block_idx = nodeinfo.Value.block_idx;
                    item._list = new List<LogList>();
                    item.thr = new Block_TH();
                    item.thr.max_th = nodeinfo.Value.thr.max_th;
                    item.thr.min_th = nodeinfo.Value.thr.min_th;
                    m_Res_NodeInfo_beforeOutlier[one.Key].Add(nodeinfo.Key, item);
                }
            }

            foreach (Enum_KeyName enum_type in Enum.GetValues(typeof(Enum_KeyName)))
            {
                if (enum_type == Enum_KeyName.Uniformity_RawDataMax || enum_type == Enum_KeyName.Uniformity_RxDiff || enum_type == Enum_KeyName.Uniformity_TxDiff)
                {
                    // An item is skipped entirely when its rebuilt node table is empty.
                    if (m_Res_NodeInfo_beforeOutlier[enum_type].Count != 0)
                    {
                        int Xch = GBV.m_TestItemInfo[enum_type].Xch;
                        int Ych = GBV.m_TestItemInfo[enum_type].Ych;

                        for (int Y = 0; Y < Ych; Y++)
                        {
                            int idx_h = Y * Xch;

                            for (int X = 0; X < Xch; X++)
                            {
                                int node_num = X + idx_h;

                                int data_cnt = 0;
                                double dmax = 0;
                                double dmin = 99999;

                                m_Res_NodeInfo_beforeOutlier[enum_type][node_num]._list = new List<LogList>();

                                double davg = 0;
                                int total_cnt = 0;
                                
                                foreach (var one in m_AllLogs)
                                {
                                    // A log contributes only if it has raw data for this item and
                                    // is marked Pass_BeforeOutlier.
                                    if (one.Value.RawData_Set[enum_type].Count != 0 && one.Value.Pass_BeforeOutlier == true)
                                    {
                                        List<List<double>> RawData = one.Value.RawData_Set[enum_type];

                                        LogList item = new LogList();
                                        item.dVal = RawData[Y][X];
                                        item.full_fn = one.Key;
                                        item.tp_idx = data_cnt;
                                        m_Res_NodeInfo_beforeOutlier[enum_type][node_num]._list.Add(item);
                                        davg += item.dVal;
                                        total_cnt++;

                                        if (dmax < item.dVal) dmax = item.dVal;
                                        if (dmin > item.dVal) dmin = item.dVal;
                                    }
                                    data_cnt++;
                                }

                                m_Res_NodeInfo_beforeOutlier[enum_type][node_num].dmax_val = dmax;
                                m_Res_NodeInfo_beforeOutlier[enum_type][node_num].dmin_val = dmin;

                                // RawDataMax results go to the by-node table and the diff items'
                                // results go to the by-log table. The profile table gets a fresh
                                // entry in both cases when a profile is assigned.
                                if (enum_type == Enum_KeyName.Uniformity_RawDataMax)
                                {
                                    m_Res_byNode_beforeOutlier[enum_type][node_num] = new NodeDesc();
                                }
                                else
                                {
                                    m_Res_byLog_beforeOutlier[enum_type][node_num] = new NodeDesc();
                                }

                                if (GBV.m_AssignProfile == true)
                                {
                                    m_Res_byProfile_beforeOutlier[enum_type][node_num] = new NodeDesc();
                                }

                                // RawDataMax limits are percentages around the average, rounded to
                                // a whole number. For example, values 980, 1000 and 1020 give davg
                                // 1000, limit_max_th[0] = (1020 - 1000) / 1000 * 100 = 2 and
                                // limit_min_th[0] = (1000 - 980) / 1000 * 100 = 2.
                                if (enum_type == Enum_KeyName.Uniformity_RawDataMax)
                                {
                                    davg = GBV.MathRound0(davg / total_cnt);

                                    if (enum_type == Enum_KeyName.Uniformity_RawDataMax)
                                    {
                                        m_Res_byNode_beforeOutlier[enum_type][node_num].davg = davg;
                                    }
                                    else
                                    {
                                        m_Res_byLog_beforeOutlier[enum_type][node_num].davg = davg;
                                    }

                                    // A zero average would make the percentage divide by zero, so
                                    // both slot-0 limits are set to 0 instead.
                                    if (davg == 0)
                                    {
                                        m_Res_NodeInfo_beforeOutlier[enum_type][node_num].thr.limit_max_th[0] = 0;
                                        m_Res_NodeInfo_beforeOutlier[enum_type][node_num].thr.limit_min_th[0] = 0;
                                    }
                                    else
                                    {
                                        m_Res_NodeInfo_beforeOutlier[enum_type][node_num].thr.limit_max_th[0] = GBV.MathRoundN_ToPostive((dmax - davg) / davg * 100, 2);
                                        m_Res_NodeInfo_beforeOutlier[enum_type][node_num].thr.limit_min_th[0] = GBV.MathRoundN_ToPostive((davg - dmin) / davg * 100, 2);
                                    }

                                    if (enum_type == Enum_KeyName.Uniformity_RawDataMax)
                                    {
                                        // The node's _checked flag is carried over from the active
                                        // frame spec for this item and node.
                                        m_Res_byNode_beforeOutlier[enum_type][node_num]._checked = GBV.m_UsedThr.frame_spec[enum_type][node_num]._checked;
                                    }
                                    else
                                    {
                                        m_Res_byLog_beforeOutlier[enum_type][node_num]._checked = GBV.m_UsedThr.frame_spec[enum_type][node_num]._checked;
                                    }

                                    if (GBV.m_AssignProfile == true)
                                    {
                                        // The profile limits use the average already stored in
                                        // m_Res_byProfile, not this before-outlier average. An
                                        // average of 0 gives limits of 0, -1 is passed on as -1 in
                                        // both limits, and any other value gives percentages
                                        // written to slot 2.
                                        m_Res_byProfile_beforeOutlier[enum_type][node_num].davg = m_Res_byProfile[enum_type][node_num].davg;

                                        if (m_Res_byProfile[enum_type][node_num].davg == 0)
                                        {
                                            m_Res_NodeInfo_beforeOutlier[enum_type][node_num].thr.limit_max_th[2] = 0;
                                            m_Res_NodeInfo_beforeOutlier[enum_type][node_num].thr.limit_min_th[2] = 0;
                                        }
                                        else if (m_Res_byProfile[enum_type][node_num].davg == -1)
                                        {
                                            m_Res_NodeInfo_beforeOutlier[enum_type][node_num].thr.limit_max_th[2] = -1;
                                            m_Res_NodeInfo_beforeOutlier[enum_type][node_num].thr.limit_min_th[2] = -1;
                                        }
                                        else
                                        {
                                            m_Res_NodeInfo_beforeOutlier[enum_type][node_num].thr.limit_max_th[2] = GBV.MathRoundN_ToPostive((dmax - m_Res_byProfile[enum_type][node_num].davg) / m_Res_byProfile[enum_type][node_num].davg * 100, 2);
                                            m_Res_NodeInfo_beforeOutlier[enum_type][node_num].thr.limit_min_th[2] = GBV.MathRoundN_ToPostive((m_Res_byProfile[enum_type][node_num].davg - dmin) / m_Res_byProfile[enum_type][node_num].davg * 100, 2);
                                        }
                                    }
                                }
                                else
                                {
                                    // For the diff items, the average is rounded to two decimals,
                                    // dmax is taken from the frame spec and dmin is set to -1. The
                                    // observed extremes are stored in limit slot 3 rather than
                                    // slot 0.
                                    Dictionary<int, NodeDesc> thr_setting = new Dictionary<int, NodeDesc>();

                                    davg = GBV.MathRound2(davg / total_cnt);

                                    m_Res_byLog_beforeOutlier[enum_type][node_num].davg = davg;

                                    thr_setting = GBV.m_UsedThr.frame_spec[enum_type];
                                    m_Res_byLog_beforeOutlier[enum_type][node_num].dmax = GBV.MathRound2(thr_setting[node_num].dmax);
                                    m_Res_byLog_beforeOutlier[enum_type][node_num].dmin = -1;

                                    m_Res_NodeInfo_beforeOutlier[enum_type][node_num].thr.limit_max_th[3] = GBV.MathRoundN_ToPostive(dmax, 2);
                                    m_Res_NodeInfo_beforeOutlier[enum_type][node_num].thr.limit_min_th[3] = GBV.MathRoundN_ToPostive(dmin, 2);

                                    // With a profile assigned, the profile entry receives the same
                                    // average and spec-based dmax as the by-log entry.
                                    if (GBV.m_AssignProfile == true)
                                    {
                                        m_Res_byProfile_beforeOutlier[enum_type][node_num].davg = davg;

                                        thr_setting = GBV.m_UsedThr.frame_spec[enum_type];
                                        m_Res_byProfile_beforeOutlier[enum_type][node_num].dmax = GBV.MathRound2(thr_setting[node_num].dmax);
                                        m_Res_byProfile_beforeOutlier[enum_type][node_num].dmin = -1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entry point, and the order of the two builders matters. For RxDiff and TxDiff, both
        /// create profile entries, and the diff builder runs second, so when its tables are
        /// non-empty its entries replace those made by the plain builder.
        /// </summary>
        public void Get_Data_Befor_Outlier()
        {
            Get_NodeInfo_before_Outlier();
            Get_NodeInfo_before_Outlier_Diff_using();

            // The before-outlier block snapshot is emptied so each item can be added afresh
            // further down.
            m_Bkfunc.m_BlockInfo_BeforOutlier.Clear();

            foreach (Enum_KeyName enum_type in Enum.GetValues(typeof(Enum_KeyName)))
            {
                if (enum_type == Enum_KeyName.Uniformity_RawDataMax || enum_type == Enum_KeyName.Uniformity_RxDiff || enum_type == Enum_KeyName.Uniformity_TxDiff)
                {
                    // Finds this item's position in the uniformity test item list so its
                    // data_exist flag can be read.
                    int data_set_idx = GBV.m_TestItemName[Enum_Section.Uniformity_Test].FindIndex(x => x.key_idx == enum_type);
                    // As in GetDataAnalysis_Ret, v3 ICs have no block statistics for the diff items.
                    if (GBV.m_TestItemName[Enum_Section.Uniformity_Test][data_set_idx].data_exist == true && (enum_type == Enum_KeyName.Uniformity_RawDataMax || !GBV.m_is_v3))
                    {
                        // Block averages are computed from the plain node info and the by-node
                        // results, and written into m_Res_byBlock_beforeOutlier.
                        m_Bkfunc.Calc_BlockAvg(enum_type, m_Res_NodeInfo_beforeOutlier[enum_type], m_Res_byNode_beforeOutlier[enum_type], ref m_Res_byBlock_beforeOutlier);

                        if (enum_type == Enum_KeyName.Uniformity_RawDataMax)
                        {
                            // For RawDataMax, node thresholds from the block partition go into the
                            // by-node table, and also into the profile table when a profile is
                            // assigned.
                            m_Nodefunc.Calc_OneNodeThr_byBlockParation(enum_type, m_Res_NodeInfo_beforeOutlier[enum_type], ref m_Res_byNode_beforeOutlier);

                            if (GBV.m_AssignProfile == true)
                            {
                                m_Nodefunc.Calc_OneNodeThr_byBlockParation(enum_type, m_Res_NodeInfo_beforeOutlier[enum_type], ref m_Res_byProfile_beforeOutlier);
                            }
                        }
                        else
                        {
                            // Diff items get node thresholds three ways: the plain node info goes
                            // into the by-log table, the diff node info of average-type index 0
                            // into the by-node table, and index 2 into the profile table when a
                            // profile is assigned.
                            m_Nodefunc.Calc_OneNodeThr_byBlockParation(enum_type, m_Res_NodeInfo_beforeOutlier[enum_type], ref m_Res_byLog_beforeOutlier);
                            m_Nodefunc.Calc_OneNodeThr_byBlockParation(enum_type, m_Res_NodeInfo_Diff_beforeOutlier[0][enum_type], ref m_Res_byNode_beforeOutlier);

                            if (GBV.m_AssignProfile == true)
                            {
                                m_Nodefunc.Calc_OneNodeThr_byBlockParation(enum_type, m_Res_NodeInfo_Diff_beforeOutlier[2][enum_type], ref m_Res_byProfile_beforeOutlier);
                            }
                        }

                        // Takes a snapshot of m_Bkfunc.m_BlockInfo for this item. New Block_Detail
                        // and Block_TH objects are built, and the four limit slots 0 to 3 are
                        // copied element by element, so the snapshot's Block_TH objects are
                        // separate from those held in m_BlockInfo.
                        BlockInfo new_item = new BlockInfo();

                        new_item.Xch = m_Bkfunc.m_BlockInfo[enum_type].Xch;
                        new_item.Ych = m_Bkfunc.m_BlockInfo[enum_type].Ych;
                        new_item.b_support = m_Bkfunc.m_BlockInfo[enum_type].b_support;

                        for (int A = 0; A < m_Bkfunc.m_BlockInfo[enum_type].Partition.Count; A++)
                        {
                            Block_Detail item_B = new Block_Detail();

                            item_B._idx = m_Bkfunc.m_BlockInfo[enum_type].Partition[A]._idx;
                            item_B.sx = m_Bkfunc.m_BlockInfo[enum_type].Partition[A].sx;
                            item_B.sy = m_Bkfunc.m_BlockInfo[enum_type].Partition[A].sy;
                            item_B.ex = m_Bkfunc.m_BlockInfo[enum_type].Partition[A].ex;
                            item_B.ey = m_Bkfunc.m_BlockInfo[enum_type].Partition[A].ey;
                            item_B.thr = new Block_TH();
                            item_B.thr.max_th = m_Bkfunc.m_BlockInfo[enum_type].Partition[A].thr.max_th;
                            item_B.thr.min_th = m_Bkfunc.m_BlockInfo[enum_type].Partition[A].thr.min_th;

                            for (int B = 0; B < 4; B++)
                            {
                                item_B.thr.limit_max_th[B] = m_Bkfunc.m_BlockInfo[enum_type].Partition[A].thr.limit_max_th[B];
                                item_B.thr.limit_min_th[B] = m_Bkfunc.m_BlockInfo[enum_type].Partition[A].thr.limit_min_th[B];
                            }
                            new_item.Partition.Add(item_B);
                        }
                        m_Bkfunc.m_BlockInfo_BeforOutlier.Add(enum_type, new_item);                        
                        // Searches for maximum and minimum deviation thresholds using the plain
                        // before-outlier node info, applied to the snapshot just added for this
                        // item.
                        Find_Deviation_MaxMin_thr(true, enum_type, m_Res_NodeInfo_beforeOutlier, ref m_Bkfunc.m_BlockInfo_BeforOutlier);

                        // The diff items also run the diff deviation search over the
                        // per-average-type diff node tables, using the same snapshot dictionary.
                        if (enum_type == Enum_KeyName.Uniformity_RxDiff || enum_type == Enum_KeyName.Uniformity_TxDiff)
                        {
                            if (GBV.m_is_v3 == false)
                            {
                                Find_Deviation_MaxMin_thr_Diff(true, enum_type, m_Res_NodeInfo_Diff_beforeOutlier, ref m_Bkfunc.m_BlockInfo_BeforOutlier);
                            }
                        }
                    }
                }
            }
        }
    }
}
