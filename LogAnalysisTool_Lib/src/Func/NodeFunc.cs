/*
 * Turns per-node values parsed from a set of test logs into per-node statistics and limits for
 * each test item, and writes them into the caller's result dictionaries and into shared state on
 * GBV. Do_DataAnalysis is the entry point: it picks the threshold set, checks that all valid logs
 * share usedLog's channel layout, then walks every Enum_KeyName value, calling CalcNodeAvg for
 * item averages and CalcNodeAvg_Diff_using for the neighbour-difference items. During that walk
 * the Gen_ methods derive new per-log data sets from raw data and store them back into each
 * LogContent. GBV.m_UsedThr, GBV.m_TestItemInfo and GBV.m_TestItemName are read and written
 * throughout, so the order of the enum walk decides what data each step sees.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

namespace LogAnalysisTool_Lib.Func {

    /// <summary>
    /// Holds the generation flags and runs the per-node analysis; every result lands either in
    /// dictionaries passed by the caller or in GBV statics, so an instance carries almost no state
    /// of its own.
    /// </summary>
    public class NodeFunc {
        public NodeFunc() { }

        #region Data
        /// <summary>
        /// Flags choosing which derived data sets Do_DataAnalysis generates; it must be assigned
        /// before that call, which dereferences it while walking the enum.
        /// </summary>
        public GenData m_gendata;
        public double m_max_th_ratio = 1;
        public double m_min_th_ratio = 1;
        #endregion

        #region Method
        /// <summary>
        /// Returns false, with nothing computed, when a valid log's channel count differs from
        /// usedLog or no log is valid; otherwise fills the result dictionaries and returns true.
        /// The result dictionaries must already hold an inner dictionary for every key the called
        /// methods touch, because they index and Add into them directly.
        /// </summary>
        public bool Do_DataAnalysis(Dictionary<string, LogContent> allLog,
                                    ref Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>> Ret_NodeInfo,
                                    ref Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>>[] Ret_NodeInfo_Diff,
                                    ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Ret_ByNode,
                                    ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Ret_ByProfile,
                                    ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Ret_ByLog, LogInfo usedLog)
        {
            // With a profile assigned, the profile threshold set takes the block default open
            // threshold and becomes the active set; otherwise the log threshold set is active.
            // Every later limit lookup goes through GBV.m_UsedThr.
            if (GBV.m_AssignProfile) {
                GBV.m_PF_Thr.strOpenMinThr = GBV.m_blk_thr_def.open;
                GBV.m_UsedThr = GBV.m_PF_Thr;
            }
            else
                GBV.m_UsedThr = GBV.m_Log_Thr;

            //check xy number with setting channel number.
            bool bxy_chk = true, bdata_chk = false;

            // Only logs flagged isValidFile take part; bdata_chk becomes true once one of them
            // passes both channel checks.
            foreach (var key in allLog.Keys) {
                if (allLog[key].isValidFile) {
                    int iChX = usedLog.iChannelX;
                    int iLogChX = allLog[key].iChannelX;

                    // One mismatching log stops the scan and makes the whole call return false, so
                    // mixed panel sizes are never averaged together.
                    if (iChX != iLogChX) {
                        bxy_chk = false;
                        break;
                    }
                    else {
                        allLog[key].iChannelX = iChX;
                    }

                    int iChY = usedLog.iChannelY;
                    int iLogChY = allLog[key].iChannelY;

                    if (iChY != iLogChY) {
                        bxy_chk = false;
                        break;
                    }
                    else {
                        allLog[key].iChannelY = iChY;
                    }

                    bdata_chk = true;
                }
            }

            // The layout check wins over the no-data check; both give the same false result to the
            // caller.
            if (bxy_chk == false)
                return false;

            if (bdata_chk == false)
                return false;

            // Items are visited in the enum's declaration order. Data generated after Open_Normal
            // or Uniformity_RawDataMax is averaged in this same loop only for items whose enum
            // values come later.
            foreach (Enum_KeyName e in Enum.GetValues(typeof(Enum_KeyName))) {
                // Items with a zero channel dimension are not averaged, but the generation
                // branches below still run for them.
                if (GBV.m_TestItemInfo[e].Xch != 0 && GBV.m_TestItemInfo[e].Ych != 0) {
                    CalcNodeAvg(e, allLog, ref Ret_NodeInfo, ref Ret_ByNode, ref Ret_ByProfile, ref Ret_ByLog);

                    // For the two difference items, the normalised difference sets are also
                    // averaged per node into Ret_NodeInfo_Diff, one slot of the array for each
                    // AvgType.
                    if (e == Enum_KeyName.Uniformity_RxDiff ||
                        e == Enum_KeyName.Uniformity_TxDiff)//by node base
                    {
                        CalcNodeAvg_Diff_using(e, allLog, ref Ret_NodeInfo_Diff[(int)AvgType.ByNode], ref Ret_ByNode, AvgType.ByNode);

                        // Only the ByProfile slot depends on the profile flag; the ByNode
                        // difference average is always computed.
                        if (GBV.m_AssignProfile)  //if assign Profile then only update by Profile calculation
                            CalcNodeAvg_Diff_using(e, allLog, ref Ret_NodeInfo_Diff[(int)AvgType.ByProfile], ref Ret_ByProfile, AvgType.ByProfile);
                    }
                }


                // After the open values are averaged, the micro-open row deltas and row-average
                // deltas are generated from them. On success both derived items are flagged as
                // present so later steps treat them as real data.
                if (e == Enum_KeyName.Open_Normal) {
                    if (m_gendata.bGen_MicroOpen_RxD_TxAvgD) {
                        if (Gen_RxD_TxAvgD(allLog, ref Ret_ByNode)) {
                            // FindIndex returns -1 when the key is missing from the section list;
                            // these lines expect both micro-open keys to be listed there.
                            var i = GBV.m_TestItemName[Enum_Section.MicroOpen_Test].FindIndex(x => x.key_idx == Enum_KeyName.MicroOpen_RXDelta);
                            GBV.m_TestItemName[Enum_Section.MicroOpen_Test][i].data_exist = true;

                            i = GBV.m_TestItemName[Enum_Section.MicroOpen_Test].FindIndex(x => x.key_idx == Enum_KeyName.MicroOpen_TXAvgDelta);
                            GBV.m_TestItemName[Enum_Section.MicroOpen_Test][i].data_exist = true;
                        }
                    }
                }
                else if (e == Enum_KeyName.Uniformity_RawDataMax) {
                    // Normalised differences are built when the log already carries an RxDiff item
                    // or generation is switched on. This runs right after CalcNodeAvg for
                    // RawDataMax, because Gen_TxRxDiff divides by the node averages that call just
                    // stored in Ret_ByNode.
                    var i = GBV.m_TestItemName[Enum_Section.Uniformity_Test].FindIndex(x => x.key_idx == Enum_KeyName.Uniformity_RxDiff);
                    // Data_exist on RxDiff stands for both difference items here; TxDiff is not
                    // checked on its own.
                    if (GBV.m_TestItemName[Enum_Section.Uniformity_Test][i].data_exist || m_gendata.bGen_TxRxDiff) {
                        // Passed without ref, but the dictionaries are changed in place through
                        // their references, so the results still reach the caller.
                        if (Gen_TxRxDiff(allLog, Ret_ByNode, AvgType.ByNode)) {
                            if (GBV.m_AssignProfile) {  //if assign Profile then only update by Profile calculation
                                Gen_TxRxDiff(allLog, Ret_ByProfile, AvgType.ByProfile);
                            }

                            // Data_exist is set only when generation was asked for; when the log
                            // already had RxDiff data, the flags are left as they were.
                            if (m_gendata.bGen_TxRxDiff) {
                                //Redefine a added data and update test flow case.
                                i = GBV.m_TestItemName[Enum_Section.Uniformity_Test].FindIndex(x => x.key_idx == Enum_KeyName.Uniformity_TxDiff);
                                GBV.m_TestItemName[Enum_Section.Uniformity_Test][i].data_exist = true;

                                i = GBV.m_TestItemName[Enum_Section.Uniformity_Test].FindIndex(x => x.key_idx == Enum_KeyName.Uniformity_RxDiff);
                                GBV.m_TestItemName[Enum_Section.Uniformity_Test][i].data_exist = true;
                            }
                        }
                    }

                    // The window items are built from the raw maximum values of each log and
                    // flagged as present only if at least one log produced them.
                    if (m_gendata.bGen_Uni_Win) {
                        if (Gen_Win1_Win2(allLog, ref Ret_ByNode)) {
                            //Redefine a added data.
                            i = GBV.m_TestItemName[Enum_Section.Uniformity_Test].FindIndex(x => x.key_idx == Enum_KeyName.Uniformity_Win1);
                            GBV.m_TestItemName[Enum_Section.Uniformity_Test][i].data_exist = true;

                            i = GBV.m_TestItemName[Enum_Section.Uniformity_Test].FindIndex(x => x.key_idx == Enum_KeyName.Uniformity_Win2);
                            GBV.m_TestItemName[Enum_Section.Uniformity_Test][i].data_exist = true;
                        }
                    }

                }
            }

            // True means the layout checks passed, not that any item had data.
            return true;
        }
        #endregion

        #region Function
        /// <summary>
        /// Builds, for every log that passed before outlier removal, neighbour-difference sets of
        /// RawDataMax normalised by each node's average in Ret_ByX, stored under
        /// Diff_RawData_Set[avg_type]. Returns true if at least one log had RawDataMax data.
        /// </summary>
        public bool Gen_TxRxDiff(Dictionary<string, LogContent> allLog,
                                                       Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Ret_ByX,
                                                       AvgType avg_type)
        {
            bool bOk = false;

            // No valid RawDataMax data means nothing to normalise against, so nothing is built.
            if (GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].ValidDataCnt == 0)
                return bOk;

            int iChX = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Xch;
            int iChY = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Ych;
            int iRNum = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].ValidDataCnt;
            bool bAdd;

            foreach (var key in allLog.Keys) {
                // Logs with a bad data format are skipped, and so are logs that failed before
                // outlier removal, so only those that passed feed the difference sets.
                if (allLog[key].data_fmt_ok) {
                    if (!allLog[key].Pass_BeforeOutlier)
                        continue;

                    bAdd = false;

                    // bAdd is true when the log has no RxDiff raw set of its own; zero-filled rows
                    // are then added to the raw sets so later steps that index RawData_Set by item
                    // find matching shapes.
                    if (allLog[key].RawData_Set[Enum_KeyName.Uniformity_RawDataMax].Count() != 0) {
                        if (allLog[key].RawData_Set[Enum_KeyName.Uniformity_RxDiff].Count() == 0)
                            bAdd = true;

                        // Earlier results for this average type are cleared so a second call does
                        // not append duplicate rows; other avg_type values are neither cleared nor
                        // filled.
                        if (avg_type == AvgType.ByNode || avg_type == AvgType.ByBlock || avg_type == AvgType.ByProfile) {
                            allLog[key].Diff_RawData_Set[(int)avg_type][Enum_KeyName.Uniformity_RxDiff].Clear();
                            allLog[key].Diff_RawData_Set[(int)avg_type][Enum_KeyName.Uniformity_TxDiff].Clear();
                        }

                        // l is indexed l[row][column]; each log's RawDataMax set must have at
                        // least Ych rows of Xch values, as configured in m_TestItemInfo.
                        var l = allLog[key].RawData_Set[Enum_KeyName.Uniformity_RawDataMax];

                        // Each row gives Xch-1 horizontal (RxDiff) values, and each row but the
                        // last gives Xch vertical (TxDiff) values, so RxDiff ends up Ych rows by
                        // Xch-1 and TxDiff Ych-1 rows by Xch.
                        for (int j = 0; j < iChY; j++) {
                            int k_base = j * iChX;
                            List<double> vals1 = new List<double>();
                            List<double> vals2 = new List<double>();
                            List<double> vals3 = new List<double>();
                            List<double> vals4 = new List<double>();

                            for (int k = 0; k < iChX; k++) {
                                double dval = 0.0;
                                // Each raw value is divided by its node's average, and a zero
                                // average gives 0 instead of dividing by zero. Example: raw 950 at
                                // a node averaging 1000 gives 0.95.
                                dval = Ret_ByX[Enum_KeyName.Uniformity_RawDataMax][k_base + k].davg == 0 ?
                                                                         0 :
                                                                         GBV.MathRoundN(l[j][k] / Ret_ByX[Enum_KeyName.Uniformity_RawDataMax][k_base + k].davg, 8);

                                // The horizontal neighbour exists only for columns before the last
                                // one.
                                if ((k + 1) < iChX) {
                                    double dval_x1 = Ret_ByX[Enum_KeyName.Uniformity_RawDataMax][k_base + k + 1].davg == 0 ?
                                                                             0 :
                                                                             GBV.MathRoundN(l[j][k + 1] / Ret_ByX[Enum_KeyName.Uniformity_RawDataMax][k_base + k + 1].davg, 8);

                                    // The difference is kept as a percentage. Example: 1.00
                                    // against 0.95 gives 0.05, rounded to 5 places and then
                                    // multiplied by 100, so 5.
                                    vals1.Add(GBV.MathRoundN(Math.Abs(dval - dval_x1), 5) * 100);
                                    vals3.Add(0); //add it for raw data
                                }
                                // The vertical neighbour is the same column in the next row, at
                                // node index (j+1)*Xch+k.
                                if ((j + 1) < iChY) {
                                    double dval_y1 = Ret_ByX[Enum_KeyName.Uniformity_RawDataMax][(j + 1) * iChX + k].davg == 0 ?
                                                                             0 :
                                                                             GBV.MathRoundN(l[j + 1][k] / Ret_ByX[Enum_KeyName.Uniformity_RawDataMax][(j + 1) * iChX + k].davg, 8);

                                    vals2.Add(GBV.MathRoundN(Math.Abs(dval - dval_y1), 5) * 100);
                                    vals4.Add(0); //add it for raw data
                                }
                            }

                            // The RxDiff row is stored for every row; the zero placeholder row
                            // goes into the raw set only when bAdd is true.
                            if (avg_type == AvgType.ByNode || avg_type == AvgType.ByBlock || avg_type == AvgType.ByProfile) {
                                allLog[key].Diff_RawData_Set[(int)avg_type][Enum_KeyName.Uniformity_RxDiff].Add(vals1);

                                if (bAdd)
                                    allLog[key].RawData_Set[Enum_KeyName.Uniformity_RxDiff].Add(vals3);
                            }

                            // The last row has no row below it, so its empty vertical list is not
                            // stored.
                            if ((j + 1) < iChY) {
                                if (avg_type == AvgType.ByNode || avg_type == AvgType.ByBlock || avg_type == AvgType.ByProfile) {
                                    allLog[key].Diff_RawData_Set[(int)avg_type][Enum_KeyName.Uniformity_TxDiff].Add(vals2);

                                    if (bAdd)
                                        allLog[key].RawData_Set[Enum_KeyName.Uniformity_TxDiff].Add(vals4);
                                }
                            }
                        }

                        // Set per log that had data, so one such log is enough for true.
                        bOk = true;
                    }

                }
            }

            return bOk;
        }

        /// <summary>
        /// Derives two window items from each valid log's RawDataMax. Win1 holds absolute
        /// differences between vertically adjacent nodes, and Win2 holds absolute differences
        /// between horizontally adjacent Win1 values. Example: rows [10,12] and [15,11] give Win1
        /// [5,1], then Win2 [4]. Returns true if any log had data.
        /// </summary>
        bool Gen_Win1_Win2(Dictionary<string, LogContent> allLog,
                           ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Ret_ByNode)
        {
            bool bOk = false;

            if (GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].ValidDataCnt == 0)
                return bOk;

            int iRNum = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].ValidDataCnt;

            foreach (var key in allLog.Keys) {
                if (allLog[key].data_fmt_ok &&
                    allLog[key].isValidFile) {
                    // Both window sets are cleared first, so repeated runs rebuild them instead of
                    // appending.
                    if (allLog[key].RawData_Set[Enum_KeyName.Uniformity_RawDataMax].Count() != 0) {
                        allLog[key].RawData_Set[Enum_KeyName.Uniformity_Win1].Clear();
                        allLog[key].RawData_Set[Enum_KeyName.Uniformity_Win2].Clear();

                        var l = allLog[key].RawData_Set[Enum_KeyName.Uniformity_RawDataMax];

                        // Win1 has Ych-1 rows of Xch values.
                        int x = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Xch;
                        int y = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Ych;

                        #region Win1
                        // Stopping at y-1 keeps j+1 inside the raw rows.
                        for (int j = 0; j < y - 1; j++) {

                            List<double> vals1 = new List<double>();

                            for (int k = 0; k < x; k++) {
                                vals1.Add(Math.Abs(l[j][k] - l[j + 1][k]));
                            }
                            allLog[key].RawData_Set[Enum_KeyName.Uniformity_Win1].Add(vals1);
                        }
                        #endregion

                        #region Win2
                        // The Win2 pass reads Win1's dimensions from m_TestItemInfo, so those must
                        // describe the Win1 shape just built (Ych-1 by Xch) or the indexing below
                        // goes out of range.
                        x = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win1].Xch;
                        y = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win1].Ych;

                        l = allLog[key].RawData_Set[Enum_KeyName.Uniformity_Win1];
                        // Each Win1 row gives Xch-1 values, one per adjacent pair.
                        for (int j = 0; j < y; j++) {
                            List<double> vals1 = new List<double>();

                            for (int k = 0; k < x - 1; k++) {
                                vals1.Add(Math.Abs(l[j][k] - l[j][k + 1]));
                            }
                            allLog[key].RawData_Set[Enum_KeyName.Uniformity_Win2].Add(vals1);

                        }
                        #endregion

                        bOk = true;
                    }

                }
            }

            return bOk;
        }

        /// <summary>
        /// Derives two micro-open items from each valid log's Open_Normal data. MicroOpen_RXDelta
        /// holds the absolute differences between horizontally adjacent nodes in each row, and
        /// MicroOpen_TXAvgDelta holds the absolute differences between the averages of adjacent
        /// rows. Returns true if any log had data.
        /// </summary>
        bool Gen_RxD_TxAvgD(Dictionary<string, LogContent> allLog,
                                       ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Ret_ByNode)
        {
            bool bOk = false;

            if (GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].ValidDataCnt == 0)
                return bOk;

            int iRNum = GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].ValidDataCnt;

            foreach (var key in allLog.Keys) {
                if (allLog[key].data_fmt_ok &&
                    allLog[key].isValidFile) {
                    if (allLog[key].RawData_Set[Enum_KeyName.Open_Normal].Count() != 0) {
                        // Both derived sets are cleared before filling so repeated calls do not
                        // stack rows.
                        int x = GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].Xch;
                        int y = GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].Ych;

                        allLog[key].RawData_Set[Enum_KeyName.MicroOpen_RXDelta].Clear();
                        allLog[key].RawData_Set[Enum_KeyName.MicroOpen_TXAvgDelta].Clear();

                        var l = allLog[key].RawData_Set[Enum_KeyName.Open_Normal];

                        #region Rx
                        // vals_t collects one rounded average per row, which the Tx pass then
                        // compares.
                        List<double> vals_t = new List<double>();

                        for (int j = 0; j < y; j++) {
                            List<double> vals1 = new List<double>();
                            double dAvgSum = 0; ;

                            // The loop runs to x-2 so k+1 stays in range, so the running sum
                            // misses the last column; the line after the loop adds it.
                            for (int k = 0; k < x - 1; k++) {
                                vals1.Add(Math.Abs(l[j][k] - l[j][k + 1]));
                                dAvgSum += l[j][k];
                            }
                            // Example row [100,104,96]: deltas [4,8], sum 300, average 100 before
                            // MathRound0.
                            dAvgSum += l[j][x - 1];
                            dAvgSum /= x;
                            dAvgSum = GBV.MathRound0(dAvgSum);

                            vals_t.Add(dAvgSum);
                            allLog[key].RawData_Set[Enum_KeyName.MicroOpen_RXDelta].Add(vals1);
                        }
                        #endregion

                        #region Tx
                        // With row averages 100 and 97, the Tx set gets the single-value row [3];
                        // y rows give y-1 such rows.
                        y = vals_t.Count;

                        // Each Tx row holds one value, so this item is laid out as a single
                        // column.
                        for (int k = 0; k < y - 1; k++) {
                            List<double> vals1 = new List<double>();
                            vals1.Add(Math.Abs(vals_t[k] - vals_t[k + 1]));
                            allLog[key].RawData_Set[Enum_KeyName.MicroOpen_TXAvgDelta].Add(vals1);
                        }
                        #endregion

                        bOk = true;
                    }

                }
            }

            return bOk;
        }

        /// <summary>
        /// Averages one difference item node by node over all valid logs, reading
        /// Diff_RawData_Set[_avgtype]. It records every log's value per node in Ret_NodeInfo_Diff,
        /// writes the average and configured limit into Ret_ByX, and sets the item's tolerance from
        /// the active thresholds. Both dictionaries must already contain an inner dictionary for
        /// type.
        /// </summary>
        public void CalcNodeAvg_Diff_using(Enum_KeyName type,
                                    Dictionary<string, LogContent> allLog,
                                    ref Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>> Ret_NodeInfo_Diff,
                                    ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Ret_ByX,
                                    AvgType _avgtype)
        {
            int cnt = 0;
            int iChX = GBV.m_TestItemInfo[type].Xch;
            int iChY = GBV.m_TestItemInfo[type].Ych;
            // Nodes are visited row by row, so the node index is column plus row times Xch, the
            // same numbering the Gen_ methods use.
            for (int y = 0; y < iChY; y++) {
                int k_base = y * iChX;
                for (int x = 0; x < iChX; x++) {
                    double dVal = 0;
                    cnt = 0;

                    // Example: with Xch 20, row 2 column 3 is node 43.
                    int IdxNum = x + k_base;
                    // Observed max starts at 0 and min at 99999; the difference values are
                    // absolute, so the first value replaces both.
                    double dmax = 0, dmin = 99999;

                    // A node is averaged unless the active frame spec has this item and marks the
                    // node unchecked (not 1).
                    int iChecked = 1;
                    if (GBV.m_UsedThr.frame_spec.ContainsKey(type)) {
                        iChecked = GBV.m_UsedThr.frame_spec[type][IdxNum]._checked;
                    }

                    // Each valid log with data for this item adds its value at [y][x] to the
                    // node's running sum, count, max and min.
                    if (iChecked == 1) {
                        foreach (var key in allLog.Keys) {
                            var data_s = allLog[key].Diff_RawData_Set[(int)_avgtype][type];
                            if (allLog[key].isValidFile
                                && data_s.Count() != 0) {
                                OneNodeInfo tmp = new OneNodeInfo();
                                OneNodeInfo tmp2 = new OneNodeInfo();
                                LogList tmpLst = default(LogList);
                                // An existing node entry keeps its accumulated list; the entry is
                                // removed and re-added with the grown list, so after the loop
                                // _list holds one entry per contributing log.
                                if (Ret_NodeInfo_Diff[type].TryGetValue(IdxNum, out tmp2)) {
                                    tmp.block_idx = IdxNum;
                                    tmp._list = Ret_NodeInfo_Diff[type][IdxNum]._list;
                                    tmpLst.dVal = data_s[y][x];
                                    tmpLst.full_fn = key;
                                    tmpLst.tp_idx = allLog[key].tp_idx;
                                    tmp._list.Add(tmpLst);
                                    Ret_NodeInfo_Diff[type].Remove(IdxNum);
                                }
                                else {
                                    tmp.block_idx = IdxNum;
                                    tmp._list = new List<LogList>();
                                    tmpLst.dVal = data_s[y][x];
                                    tmpLst.full_fn = key;
                                    tmpLst.tp_idx = allLog[key].tp_idx;
                                    tmp._list.Add(tmpLst);
                                }
                                // The entry is added only after any existing one was removed, so
                                // Add here does not meet a duplicate key.
                                Ret_NodeInfo_Diff[type].Add(IdxNum, tmp);

                                dVal += tmpLst.dVal;
                                tmpLst.tp_idx = allLog[key].tp_idx;
                                cnt++;
                                if (dmax < tmpLst.dVal)
                                    dmax = tmpLst.dVal;

                                if (dmin > tmpLst.dVal)
                                    dmin = tmpLst.dVal;
                            }
                        }
                    }
                    else {
                        // An unchecked node gets an empty entry and a placeholder result: average
                        // 0, max 0, min -1, and _checked 0.
                        OneNodeInfo tmp = new OneNodeInfo();
                        tmp.block_idx = 0;
                        Ret_NodeInfo_Diff[type].Add(IdxNum, tmp);
                        Ret_NodeInfo_Diff[type][IdxNum].dmax_val = 0;
                        Ret_NodeInfo_Diff[type][IdxNum].dmin_val = 0;

                        Ret_ByX[type][IdxNum] = new NodeDesc();
                        Ret_ByX[type][IdxNum].davg = 0.0;
                        Ret_ByX[type][IdxNum].dmax = 0;
                        Ret_ByX[type][IdxNum].dmin = -1;
                        Ret_ByX[type][IdxNum]._checked = 0; //then case.
                    }

                    // Results are written only when at least one log gave a value for this node;
                    // otherwise only the tolerance is set, below.
                    if (Ret_NodeInfo_Diff[type].Count() != 0 && cnt != 0) {
                        Ret_NodeInfo_Diff[type][IdxNum].dmax_val = dmax;
                        Ret_NodeInfo_Diff[type][IdxNum].dmin_val = dmin;

                        Ret_ByX[type][IdxNum] = new NodeDesc();

                        switch (type) {
                            case Enum_KeyName.Uniformity_RxDiff:
                            case Enum_KeyName.Uniformity_TxDiff:
                                {
                                    if (type == Enum_KeyName.Uniformity_TxDiff)
                                        GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.TxDiffTol;
                                    else
                                        GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.RxDiffTol;

                                    // Example: values 4, 6 and 5 from three logs average to 5.00.
                                    dVal = GBV.MathRound2(dVal / cnt);
                                    Ret_ByX[type][IdxNum].davg = dVal;
                                    Dictionary<int, NodeDesc> NodeInfo_Temp = new Dictionary<int, NodeDesc>();
                                    // The node's upper limit comes from the configured frame spec,
                                    // not from the data; -1 as min means no lower limit is used.
                                    NodeInfo_Temp = GBV.m_UsedThr.frame_spec[type];
                                    Ret_ByX[type][IdxNum].dmax = GBV.MathRound2(NodeInfo_Temp[IdxNum].dmax);
                                    Ret_ByX[type][IdxNum].dmin = -1;

                                    // Slot 0 of the limit arrays keeps the observed maximum and
                                    // minimum across logs, rounded to two places.
                                    Ret_NodeInfo_Diff[type][IdxNum].thr.limit_max_th[0] = GBV.MathRoundN_ToPostive(dmax, 2);
                                    Ret_NodeInfo_Diff[type][IdxNum].thr.limit_min_th[0] = GBV.MathRoundN_ToPostive(dmin, 2);

                                    Ret_ByX[type][IdxNum]._checked = GBV.m_UsedThr.frame_spec[type][IdxNum]._checked;
                                }
                                break;
                        }
                    }
                    else {
                        // Nodes with no data still get the item tolerance set, so it is defined
                        // even when no log contributed.
                        switch (type) {
                            case Enum_KeyName.Uniformity_TxDiff:
                                GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.TxDiffTol;
                                break;
                            case Enum_KeyName.Uniformity_RxDiff:
                                GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.RxDiffTol;
                                break;
                        }
                    }
                }
            }

            // Holds the count from the last node visited in the loop.
            GBV.m_TestItemInfo[type].ValidDataCnt = cnt;
        }

        /// <summary>
        /// Averages one item node by node over all valid logs' RawData_Set, recording per-log
        /// values in Ret_NodeInfo and writing averages and limits. Difference items go to Ret_ByLog
        /// and the rest to Ret_ByNode. Each item type chooses its own rounding, limit source and
        /// tolerance. Open_Normal then replaces every node's result with a panel-wide average.
        /// </summary>
        private void CalcNodeAvg(Enum_KeyName type,
                                     Dictionary<string, LogContent> allLog,
                                    ref Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>> Ret_NodeInfo,
                                    ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Ret_ByNode,
                                    ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Ret_ByProfile,
                                    ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Ret_ByLog)
        {
            int cnt = 0;
            // The loops trust the configured channel counts; each log's data must have at least
            // that many rows and columns.
            int iChX = GBV.m_TestItemInfo[type].Xch;
            int iChY = GBV.m_TestItemInfo[type].Ych;
            double dOpenAvg = 0;
            // dOpenAvg and iOpenCnt collect Open_Normal node averages, and iValidCnt tracks the
            // largest number of logs that fed any single node.
            int iOpenCnt = 0, iValidCnt = 0;

            for (int y = 0; y < iChY; y++) {
                int k_base = y * iChX;
                for (int x = 0; x < iChX; x++) {
                    double dVal = 0;
                    cnt = 0;

                    // Same row-major numbering as the Gen_ methods: column plus row times Xch.
                    int IdxNum = x + k_base;
                    double dmax = 0, dmin = 99999;

                    int iChecked = 1;
                    if (GBV.m_UsedThr.frame_spec.ContainsKey(type)) {
                        iChecked = GBV.m_UsedThr.frame_spec[type][IdxNum]._checked;
                    }

                    // Nodes marked unchecked in the active frame spec are skipped and receive the
                    // placeholder result.
                    if (iChecked == 1) {
                        foreach (var key in allLog.Keys) {
                            var data_s = allLog[key].RawData_Set[type];

                            if (allLog[key].isValidFile
                                && data_s.Count() != 0) {
                                OneNodeInfo tmp = new OneNodeInfo();
                                OneNodeInfo tmp2 = new OneNodeInfo();
                                LogList tmpLst = default(LogList);
                                // Existing node entries are rebuilt with their list extended, so
                                // each node ends up listing one value per contributing log.
                                if (Ret_NodeInfo[type].TryGetValue(IdxNum, out tmp2)) {
                                    tmp.block_idx = IdxNum;
                                    tmp._list = Ret_NodeInfo[type][IdxNum]._list;
                                    tmpLst.dVal = data_s[y][x];
                                    tmpLst.full_fn = key;
                                    tmpLst.tp_idx = allLog[key].tp_idx;
                                    tmp._list.Add(tmpLst);
                                    Ret_NodeInfo[type].Remove(IdxNum);
                                }
                                else {
                                    tmp.block_idx = IdxNum;
                                    tmp._list = new List<LogList>();
                                    tmpLst.dVal = data_s[y][x];
                                    tmpLst.full_fn = key;
                                    tmpLst.tp_idx = allLog[key].tp_idx;
                                    tmp._list.Add(tmpLst);
                                }
                                // Safe to Add because any older entry for this node was removed
                                // just above.
                                Ret_NodeInfo[type].Add(IdxNum, tmp);

                                dVal += tmpLst.dVal;
                                tmpLst.tp_idx = allLog[key].tp_idx;
                                cnt++;
                                if (dmax < tmpLst.dVal)
                                    dmax = tmpLst.dVal;

                                if (dmin > tmpLst.dVal)
                                    dmin = tmpLst.dVal;
                            }
                        }
                    }
                    else {
                        // The placeholder goes to Ret_ByLog for the difference items and to
                        // Ret_ByNode for the rest, matching where checked nodes are stored.
                        OneNodeInfo tmp = new OneNodeInfo();
                        tmp.block_idx = 0;
                        Ret_NodeInfo[type].Add(IdxNum, tmp);
                        Ret_NodeInfo[type][IdxNum].dmax_val = 0;
                        Ret_NodeInfo[type][IdxNum].dmin_val = 0;

                        // Unchecked placeholder: average 0, max 0, min -1, _checked 0.
                        if (type == Enum_KeyName.Uniformity_TxDiff || type == Enum_KeyName.Uniformity_RxDiff) {
                            Ret_ByLog[type][IdxNum] = new NodeDesc();
                            Ret_ByLog[type][IdxNum].davg = 0.0;
                            Ret_ByLog[type][IdxNum].dmax = 0;
                            Ret_ByLog[type][IdxNum].dmin = -1;
                            Ret_ByLog[type][IdxNum]._checked = 0; //then case.
                        }
                        else {
                            Ret_ByNode[type][IdxNum] = new NodeDesc();
                            Ret_ByNode[type][IdxNum].davg = 0.0;
                            Ret_ByNode[type][IdxNum].dmax = 0;
                            Ret_ByNode[type][IdxNum].dmin = -1;
                            Ret_ByNode[type][IdxNum]._checked = 0; //then case.
                        }
                    }

                    // Reached for checked nodes with at least one value; nodes with none fall to
                    // the tolerance-only branch further down.
                    if (Ret_NodeInfo[type].Count() != 0 && cnt != 0) {
                        // Example: if nodes get values from 3, 5 and 4 logs, the item's
                        // ValidDataCnt becomes 5.
                        iValidCnt = Math.Max(iValidCnt, cnt);
                        Ret_NodeInfo[type][IdxNum].dmax_val = dmax;
                        Ret_NodeInfo[type][IdxNum].dmin_val = dmin;

                        // A fresh NodeDesc replaces any earlier result for the node before the
                        // type-specific fields are filled.
                        if (type == Enum_KeyName.Uniformity_RxDiff || type == Enum_KeyName.Uniformity_TxDiff) {
                            Ret_ByLog[type][IdxNum] = new NodeDesc();
                        }
                        else {
                            Ret_ByNode[type][IdxNum] = new NodeDesc();
                        }

                        switch (type) {
                            // The raw maximum item stores a whole-number average and turns the
                            // observed spread into percentage limits.
                            case Enum_KeyName.Uniformity_RawDataMax:
                                {
                                    // MathRound0 of the mean across logs, for example 3000 / 3 =
                                    // 1000.
                                    dVal = GBV.MathRound0(dVal / cnt);

                                    Ret_ByNode[type][IdxNum].davg = dVal;

                                    // A zero average would divide by zero, so both percentage
                                    // limits are set to 0.
                                    if (dVal == 0) {
                                        Ret_NodeInfo[type][IdxNum].thr.limit_max_th[(int)AvgType.ByNode] = 0;
                                        Ret_NodeInfo[type][IdxNum].thr.limit_min_th[(int)AvgType.ByNode] = 0;
                                    }
                                    else {
                                        // Example: average 1000, max 1050, min 970 give an upper
                                        // limit of 5 and a lower limit of 3, in percent of the
                                        // average.
                                        Ret_NodeInfo[type][IdxNum].thr.limit_max_th[(int)AvgType.ByNode] = GBV.MathRoundN_ToPostive(((dmax - dVal) / dVal * 100), 2);
                                        Ret_NodeInfo[type][IdxNum].thr.limit_min_th[(int)AvgType.ByNode] = GBV.MathRoundN_ToPostive(((dVal - dmin) / dVal * 100), 2);
                                    }

                                    // With a profile, the same spread is also measured against the
                                    // profile's average for this node, which Ret_ByProfile must
                                    // already hold.
                                    if (GBV.m_AssignProfile) {
                                        // A profile average of 0 or -1 is treated as having no
                                        // reference, so both profile limits become 0.
                                        if (Ret_ByProfile[type][IdxNum].davg == 0 || Ret_ByProfile[type][IdxNum].davg == -1) {
                                            Ret_NodeInfo[type][IdxNum].thr.limit_max_th[(int)AvgType.ByProfile] = 0;
                                            Ret_NodeInfo[type][IdxNum].thr.limit_min_th[(int)AvgType.ByProfile] = 0;
                                        }
                                        else {
                                            Ret_NodeInfo[type][IdxNum].thr.limit_max_th[(int)AvgType.ByProfile] = GBV.MathRoundN_ToPostive((dmax - Ret_ByProfile[type][IdxNum].davg) / Ret_ByProfile[type][IdxNum].davg * 100, 2);

                                            Ret_NodeInfo[type][IdxNum].thr.limit_min_th[(int)AvgType.ByProfile] = GBV.MathRoundN_ToPostive((Ret_ByProfile[type][IdxNum].davg - dmin) / Ret_ByProfile[type][IdxNum].davg * 100, 2);
                                        }
                                    }

                                    Ret_ByNode[type][IdxNum]._checked = GBV.m_UsedThr.frame_spec[type][IdxNum]._checked;
                                }
                                break;
                            case Enum_KeyName.Uniformity_TxDiff:
                            case Enum_KeyName.Uniformity_RxDiff:
                                {
                                    // Difference items take their tolerance from the active
                                    // threshold set, TxDiff and RxDiff each their own.
                                    if (type == Enum_KeyName.Uniformity_TxDiff)
                                        GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.TxDiffTol;
                                    else
                                        GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.RxDiffTol;

                                    // The two-place average goes to Ret_ByLog, and the upper limit
                                    // is taken from the frame spec.
                                    dVal = GBV.MathRound2(dVal / cnt);
                                    Ret_ByLog[type][IdxNum].davg = dVal;
                                    Dictionary<int, NodeDesc> NodeInfo_Temp = new Dictionary<int, NodeDesc>();
                                    NodeInfo_Temp = GBV.m_UsedThr.frame_spec[type];
                                    Ret_ByLog[type][IdxNum].dmax = GBV.MathRound2(NodeInfo_Temp[IdxNum].dmax);
                                    Ret_ByLog[type][IdxNum].dmin = -1;

                                    // Slot 3 keeps the observed max and min for the by-log view,
                                    // apart from the slots the difference averaging writes.
                                    Ret_NodeInfo[type][IdxNum].thr.limit_max_th[3] = GBV.MathRoundN_ToPostive(dmax, 2);
                                    Ret_NodeInfo[type][IdxNum].thr.limit_min_th[3] = GBV.MathRoundN_ToPostive(dmin, 2);

                                    Ret_ByLog[type][IdxNum]._checked = GBV.m_UsedThr.frame_spec[type][IdxNum]._checked;
                                }
                                break;
                            case Enum_KeyName.Uniformity_Win1:
                            case Enum_KeyName.Uniformity_Win2:
                            case Enum_KeyName.MicroOpen_RXDelta:
                            case Enum_KeyName.MicroOpen_TXAvgDelta:
                                {
                                    Dictionary<int, NodeDesc> NodeInfo_Temp = new Dictionary<int, NodeDesc>();
                                    // Window and micro-open items store a two-place mean, with the
                                    // limit taken from the frame spec and no lower bound (-1).
                                    dVal = GBV.MathRound2(dVal / cnt);

                                    Ret_ByNode[type][IdxNum].davg = dVal;
                                    NodeInfo_Temp = GBV.m_UsedThr.frame_spec[type];

                                    // MicroOpen_TXAvgDelta sets no tolerance here, so it keeps
                                    // whatever value it already had.
                                    switch (type) {
                                        case Enum_KeyName.Uniformity_Win1:
                                            GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.UniWin1MaxTol;
                                            break;
                                        case Enum_KeyName.Uniformity_Win2:
                                            GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.UniWin2MaxTol;
                                            break;
                                        case Enum_KeyName.MicroOpen_RXDelta:
                                            GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.MicroRxTol;
                                            break;
                                        case Enum_KeyName.MicroOpen_TXAvgDelta:
                                            break;
                                    }

                                    Ret_ByNode[type][IdxNum].dmax = GBV.MathRound2(NodeInfo_Temp[IdxNum].dmax);
                                    Ret_ByNode[type][IdxNum].dmin = -1;

                                    // The observed extremes go into the ByNode slot, and also into
                                    // the ByProfile slot when a profile is assigned.
                                    Ret_NodeInfo[type][IdxNum].thr.limit_max_th[(int)AvgType.ByNode] = GBV.MathRoundN_ToPostive(dmax, 2);
                                    Ret_NodeInfo[type][IdxNum].thr.limit_min_th[(int)AvgType.ByNode] = GBV.MathRoundN_ToPostive(dmin, 2);

                                    if (GBV.m_AssignProfile) {
                                        Ret_NodeInfo[type][IdxNum].thr.limit_max_th[(int)AvgType.ByProfile] = GBV.MathRoundN_ToPostive(dmax, 2);
                                        Ret_NodeInfo[type][IdxNum].thr.limit_min_th[(int)AvgType.ByProfile] = GBV.MathRoundN_ToPostive(dmin, 2);
                                    }

                                    Ret_ByNode[type][IdxNum]._checked = GBV.m_UsedThr.frame_spec[type][IdxNum]._checked;
                                }
                                break;
                            // Peer-to-peer and short items use one fixed limit from the active
                            // thresholds for every node, with zero tolerance; their average is not
                            // set here.
                            case Enum_KeyName.P2P:
                                {
                                    Ret_ByNode[type][IdxNum].dmax = GBV.m_UsedThr.P2P_Delta_Threshold;
                                    GBV.m_TestItemInfo[type].Tol = 0;
                                }
                                break;
                            // Every short item, X and Y sides alike, shares the single ShortMaxThr
                            // limit.
                            case Enum_KeyName.Short_XSLK:
                            case Enum_KeyName.Short_XLK:
                            case Enum_KeyName.Short_XDiff:
                            case Enum_KeyName.Short_YSLK:
                            case Enum_KeyName.Short_YLK:
                            case Enum_KeyName.Short_YDiff:
                                {
                                    Ret_ByNode[type][IdxNum].dmax = GBV.m_UsedThr.ShortMaxThr;
                                    GBV.m_TestItemInfo[type].Tol = 0;
                                }
                                break;
                            // Open nodes keep a per-node average for now and feed the panel-wide
                            // average computed after the loops.
                            case Enum_KeyName.Open_Normal:
                                {
                                    // The two-place value, not the rounded one stored below, is
                                    // what goes into dOpenAvg.
                                    dVal = GBV.MathRound2(dVal / cnt);
                                    dOpenAvg += dVal;
                                    iOpenCnt++;

                                    Ret_ByNode[type][IdxNum].davg = GBV.MathRound0(dVal);
                                    // The threshold string is a percentage of the average.
                                    // Example: "80%" with average 500 gives a limit of 400.
                                    Ret_ByNode[type][IdxNum].dmax = GBV.MathRound2(Convert.ToDouble(GBV.m_UsedThr.strOpenMinThr.Replace("%", "")) / 100 * dVal);

                                    GBV.m_TestItemInfo[type].Tol = 0;
                                }
                                break;
                            // Open_Avg uses the numeric open threshold directly as its limit.
                            case Enum_KeyName.Open_Avg:
                                {
                                    Ret_ByNode[type][IdxNum].dmax = GBV.m_UsedThr.OpenMinThr;
                                    GBV.m_TestItemInfo[type].Tol = 0;
                                }
                                break;
                            // Any other item with data gets zero tolerance and keeps the default
                            // fields of its new NodeDesc.
                            default:
                                GBV.m_TestItemInfo[type].Tol = 0;
                                break;
                        }
                    }
                    else {
                        // Nodes with no data still set the tolerance for window and difference
                        // items. Golden and micro-open items are left unchanged.
                        switch (type) {
                            case Enum_KeyName.Uniformity_Golden:
                            case Enum_KeyName.MicroOpen_RXDelta:
                            case Enum_KeyName.MicroOpen_TXAvgDelta:
                                break;
                            case Enum_KeyName.Uniformity_Win1:
                                {
                                    GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.UniWin1MaxTol;
                                }
                                break;
                            case Enum_KeyName.Uniformity_Win2:
                                {
                                    GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.UniWin2MaxTol;
                                }
                                break;
                            case Enum_KeyName.Uniformity_TxDiff:
                                {
                                    GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.TxDiffTol;
                                }
                                break;
                            case Enum_KeyName.Uniformity_RxDiff:
                                {
                                    GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.RxDiffTol;
                                }
                                break;
                        }
                    }
                }
            }

            //average value of open_test_x
            if (type == Enum_KeyName.Open_Normal) {
                // The per-node open values are then replaced by one panel-wide average, and every
                // node's limit is recomputed from it. This divides by the nodes that added a
                // value.
                dOpenAvg = iOpenCnt == 0 ? 0 : GBV.MathRound0(dOpenAvg / iOpenCnt);

                // Every stored open node, unchecked placeholders included, gets the panel average
                // and the limit derived from it, which replaces the per-node values set in the
                // loop.
                foreach (var val in Ret_ByNode[type]) {
                    val.Value.davg = dOpenAvg;
                    val.Value.dmax = GBV.MathRound2(Convert.ToDouble(GBV.m_UsedThr.strOpenMinThr.Replace("%", "")) / 100 * dOpenAvg);
                }
            }
            // The item's valid count is the largest per-node log count found across all nodes.
            GBV.m_TestItemInfo[type].ValidDataCnt = iValidCnt;
        }

        /// <summary>
        /// Turns the per-node threshold settings in Ret_NodeInfo into absolute limits on each
        /// NodeDesc in Ret[type]. A block_idx of 99 takes the frame spec's limits as they are; any
        /// other value parses the node's threshold strings. Every key in Ret[type] must also be in
        /// Ret_NodeInfo for the types handled.
        /// </summary>
        public void Calc_OneNodeThr_byBlockParation(Enum_KeyName type, Dictionary<int, OneNodeInfo> Ret_NodeInfo,
            ref Dictionary<Enum_KeyName, Dictionary<int, NodeDesc>> Ret)
        {
            // Only raw maximum, difference, window and micro-open RX types are converted; other
            // types only have itype reset.
            foreach (var val_info in Ret[type]) {
                switch (type) {
                    case Enum_KeyName.Uniformity_RawDataMax:
                        {
                            // Block index 99 copies both limits straight from the active frame
                            // spec for this node.
                            if (Ret_NodeInfo[val_info.Key].block_idx == 99) {
                                val_info.Value.dmax = GBV.m_UsedThr.frame_spec[type][val_info.Key].dmax;
                                val_info.Value.dmin = GBV.m_UsedThr.frame_spec[type][val_info.Key].dmin;
                            }
                            else {
                                double dmax, dmin;
                                dmax = 0; dmin = 0;

                                // Threshold strings may carry spaces and a "%" sign, which are
                                // stripped before parsing, so " 5%" reads as 5.
                                dmax = Convert.ToDouble(Ret_NodeInfo[val_info.Key].thr.max_th.Trim().Replace("%", ""));
                                dmin = Convert.ToDouble(Ret_NodeInfo[val_info.Key].thr.min_th.Trim().Replace("%", ""));

                                // With this mode and flag both set, the limits are placed around
                                // the configured Vref instead of around the node average.
                                if (GBV.m_is_v3 && GBV.m_have_bk) {
                                    double dVal = 0;

                                    // The upper limit is Vref plus the percentage applied to the
                                    // node's distance from Vref, offset by the tolerance.
                                    dVal = Math.Abs((val_info.Value.davg - GBV.m_V3_Uniform_Thr.Vref + GBV.m_V3_Uniform_Thr.Tolerance));
                                    val_info.Value.dmax = GBV.m_V3_Uniform_Thr.Vref + GBV.ConvertPercentage2Value(dmax, dVal);

                                    // The cast truncates the distance for the lower limit toward
                                    // zero before the absolute value is taken; the upper side
                                    // keeps its fraction.
                                    dVal = Math.Abs((int)(val_info.Value.davg - GBV.m_V3_Uniform_Thr.Vref - GBV.m_V3_Uniform_Thr.Tolerance));
                                    val_info.Value.dmin = GBV.m_V3_Uniform_Thr.Vref - GBV.ConvertPercentage2Value(dmin, dVal);
                                }
                                else if (val_info.Value.davg != -1) {
                                    // A davg of -1 means no average, so such nodes keep their
                                    // previous limits.
                                    val_info.Value.dmax = GBV.ConvertPercentage2Value(dmax, val_info.Value.davg);
                                    val_info.Value.dmin = GBV.ConvertPercentage2Value(dmin, val_info.Value.davg, false);
                                }
                            }
                        }
                        break;
                    case Enum_KeyName.Uniformity_TxDiff:
                    case Enum_KeyName.Uniformity_RxDiff:
                        {
                            // In that mode the difference limits are left as they are; otherwise
                            // the threshold is used as an absolute value, with no percentage
                            // conversion.
                            if (!GBV.m_is_v3) {
                                if (Ret_NodeInfo[val_info.Key].block_idx == 99) {
                                    val_info.Value.dmax = GBV.m_UsedThr.frame_spec[type][val_info.Key].dmax;
                                }
                                else {
                                    // Only the "%" sign and spaces are removed, so "5%" becomes a
                                    // limit of 5.
                                    val_info.Value.dmax = Convert.ToDouble(Ret_NodeInfo[val_info.Key].thr.max_th.Trim().Replace("%", ""));
                                }

                                val_info.Value.dmin = -1;
                            }

                        }
                        break;
                    case Enum_KeyName.Uniformity_Win1:
                    case Enum_KeyName.Uniformity_Win2:
                    case Enum_KeyName.MicroOpen_RXDelta:
                        {
                            if (Ret_NodeInfo[val_info.Key].block_idx == 99) {
                                val_info.Value.dmax = GBV.m_UsedThr.frame_spec[type][val_info.Key].dmax;
                            }
                            else {
                                // This parse does not strip "%" or spaces, so these items need
                                // plain numeric threshold strings.
                                val_info.Value.dmax = Convert.ToDouble(Ret_NodeInfo[val_info.Key].thr.max_th);
                            }

                            val_info.Value.dmin = -1;
                        }
                        break;
                }

                // itype is reset to 0 for every node of the item, whichever branch ran.
                val_info.Value.itype = 0;
            }
        }

        /// <summary>
        /// Returns the Enum_KeyName value whose description equals the Name of the first checked
        /// radio button in the panel, or 0 when none is checked.
        /// </summary>
        public int GetFocus_RadioButton(FlowLayoutPanel flp)
        {
            int id = 0;

            // Every control in the panel must be a RadioButton, because the as-cast gives null for
            // anything else.
            foreach (Control rbtn in flp.Controls) {
                if ((rbtn as RadioButton).Checked) {
                    // The control's Name must match a description of an Enum_KeyName value for the
                    // lookup to succeed.
                    id = (int)Utility.GetEnumValueFromDescription<Enum_KeyName>(rbtn.Name);
                    break;
                }
            }

            return id;
        }
        #endregion
    }
}
