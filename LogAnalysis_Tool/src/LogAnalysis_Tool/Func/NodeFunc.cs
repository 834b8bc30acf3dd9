/*
 * Works out per-node averages and pass/fail limits for each test item, pooling the values of many
 * parsed logs laid out on an X-by-Y channel grid. Do_DataAnalysis picks the threshold set in
 * GBV.m_UsedThr and checks that every valid log has the selected log's channel counts. It then
 * walks every Enum_KeyName value and averages each item through CalcNodeAvg. After Open_Normal and
 * Uniformity_RawDataMax it builds extra data sets from their raw data into each log's RawData_Set
 * and marks them as present. Calc_OneNodeThr_byBlockParation later turns each node's percentage
 * limits into absolute limits. State is shared through the static GBV globals.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows.Forms;

using GlobeVariable;


namespace LogAnalysis_Tool.Func
{
    public class NodeFunc
    {
        /// <summary>
        /// Generation switches read by Do_DataAnalysis when the loop reaches Open_Normal and
        /// Uniformity_RawDataMax, so it must be assigned before that call.
        /// </summary>
        public GenData m_gendata;

        /// <summary>
        /// RX D max/min 倍數
        /// </summary>
        public double m_max_th_ratio = 1;
        /// <summary>
        /// RX D max/min 倍數
        /// </summary>
        public double m_min_th_ratio = 1;


        public NodeFunc()
        {
        }

        /// <summary>
        /// 針對各NODE日後判定要用之門檻值做演算
        /// </summary>
        /// <param name="allLog"></param>
        /// <param name="Ret_NodeInfo"></param>
        /// <param name="Ret_ByNode"></param>
        /// <returns></returns>
        public bool Do_DataAnalysis(Dictionary<string, LogContent> allLog,
                                ref Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>> Ret_NodeInfo,
                                ref Dictionary<Enum_KeyName, Dictionary<int, GBV.NodeDesc>> Ret_ByNode, LogInfo usedLog)
        {
            // Every threshold read in this class goes through GBV.m_UsedThr, so it must be chosen
            // before any CalcNodeAvg call. When a profile was loaded, its open-minimum string is
            // first overwritten with the block default.
            if (GBV.m_AssignProfile) // 有讀profile舊檔
            {
                GBV.m_PF_Thr.strOpenMinThr = GBV.m_blk_thr_def.open;
                GBV.m_UsedThr = GBV.m_PF_Thr;
            }
            else
            {   //無讀取profile舊檔,幾乎都是要算新檔
                GBV.m_UsedThr = GBV.m_Log_Thr;
            }
            // 檢查選取的log之channel
            bool ret = true;
            // Logs marked invalid are skipped. The first valid log whose X or Y channel count
            // differs from usedLog ends the analysis with false before any averages are computed,
            // though m_UsedThr has already been switched by then.
            foreach (var item in allLog)
            {
                if (!allLog[item.Key].isValidFile)
                { continue; }
                if (usedLog.iChannelX != allLog[item.Key].iChannelX)
                {
                    ret = false;
                    break;
                }
                allLog[item.Key].iChannelX = usedLog.iChannelX;
                if (usedLog.iChannelY != allLog[item.Key].iChannelY)
                {
                    ret = false;
                    break;
                }
                allLog[item.Key].iChannelY = usedLog.iChannelY;
            }
            if (!ret)
            {
                return false;
            }

            // 先讀取log檔中各測項數據
            foreach (Enum_KeyName type in Enum.GetValues(typeof(Enum_KeyName)))
            {
                // An item with a zero dimension in the global item table is never averaged. A
                // derived item built below is averaged only if the loop reaches its own enum value
                // after it has been generated.
                if (GBV.m_TestItemInfo[type].Xch != 0 && GBV.m_TestItemInfo[type].Ych != 0)
                {
                    CalcNodeAvg(type, allLog, ref Ret_NodeInfo, ref Ret_ByNode);
                }
                if (type == Enum_KeyName.Open_Normal)
                {
                    // Short-circuit order matters: generation runs only when its switch is set,
                    // and data_exist is raised only when at least one log actually produced rows.
                    if (m_gendata.bGen_MicroOpen_RxD_TxAvgD && Gen_RxD_TxAvgD(allLog, ref Ret_ByNode))
                    {
                        int tmp = GBV.m_TestItemName[Enum_Section.MicroOpen_Test].
                                                          FindIndex(x => x.key_idx == Enum_KeyName.MicroOpen_RXDelta);
                        GBV.m_TestItemName[Enum_Section.MicroOpen_Test][tmp].data_exist = true;

                        tmp = GBV.m_TestItemName[Enum_Section.MicroOpen_Test].
                                                          FindIndex(x => x.key_idx == Enum_KeyName.MicroOpen_TXAvgDelta);
                        GBV.m_TestItemName[Enum_Section.MicroOpen_Test][tmp].data_exist = true;
                    }
                }
                else if (type == Enum_KeyName.Uniformity_RawDataMax)
                {
                    // Gen_TxRxDiff divides by the RawDataMax node averages, which CalcNodeAvg has
                    // just stored for this same type in this iteration.
                    if (m_gendata.bGen_TxRxDiff && Gen_TxRxDiff(allLog, ref Ret_ByNode))
                    {
                        int tmp = GBV.m_TestItemName[Enum_Section.Uniformity_Test].
                                                          FindIndex(x => x.key_idx == Enum_KeyName.Uniformity_RxDiff);
                        GBV.m_TestItemName[Enum_Section.Uniformity_Test][tmp].data_exist = true;

                        tmp = GBV.m_TestItemName[Enum_Section.Uniformity_Test].
                                                         FindIndex(x => x.key_idx == Enum_KeyName.Uniformity_TxDiff);
                        GBV.m_TestItemName[Enum_Section.Uniformity_Test][tmp].data_exist = true;
                    }
                    // Window data uses only the raw matrices, not the averages, but it is gated on
                    // the same RawDataMax pass.
                    if (m_gendata.bGen_Uni_Win && Gen_Win1_Win2(allLog, ref Ret_ByNode))
                    {
                        int tmp = GBV.m_TestItemName[Enum_Section.Uniformity_Test].
                                                          FindIndex(x => x.key_idx == Enum_KeyName.Uniformity_Win1);
                        GBV.m_TestItemName[Enum_Section.Uniformity_Test][tmp].data_exist = true;

                        tmp = GBV.m_TestItemName[Enum_Section.Uniformity_Test].
                                                         FindIndex(x => x.key_idx == Enum_KeyName.Uniformity_Win2);
                        GBV.m_TestItemName[Enum_Section.Uniformity_Test][tmp].data_exist = true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 計算TXdiff與RXdiff
        /// </summary>
        /// <param name="allLog"></param>
        /// <param name="Ret_ByNode"></param>
        /// <returns></returns>
        private bool Gen_TxRxDiff(Dictionary<string, LogContent> allLog, ref Dictionary<Enum_KeyName, Dictionary<int, GBV.NodeDesc>> Ret_ByNode)
        {
            // For each usable log, each node is normalised by its cross-log average, rounded to
            // two decimals, with 0 used when that average is 0. Its absolute difference ×100 from
            // its right neighbour goes to RxDiff (Y rows of X−1) and from the node below to TxDiff
            // (Y−1 rows of X). For example, raw 110 over average 100 gives 1.10 and its neighbour
            // 95 over 100 gives 0.95, so the stored value is 15. Returns true if any log was
            // processed.
            bool ret = false;
            // ValidDataCnt is written by CalcNodeAvg; zero means no log contributed data for this
            // item.
            if (GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].ValidDataCnt == 0)
            {
                return ret;
            }

            int iXCh = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Xch;
            int iYCh = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Ych;
            int iValidCh = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].ValidDataCnt;

            // logData為原始資料
            foreach (var item in allLog)
            {
                if (item.Value.data_fmt_ok && item.Value.isValidFile && item.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax].Count != 0)
                {
                    // Clearing first keeps a repeated analysis from appending a second copy of the
                    // rows.
                    item.Value.RawData_Set[Enum_KeyName.Uniformity_TxDiff].Clear();
                    item.Value.RawData_Set[Enum_KeyName.Uniformity_RxDiff].Clear();
                    List<List<double>> logRawData = item.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax];
                    for (int iy = 0; iy < iYCh; iy++)
                    {
                        // Nodes are keyed row-major as iy*XCh+ix, the same key CalcNodeAvg uses.
                        // With XCh=4, node (2,1) is key 6.
                        int telsizx = iy * iXCh;
                        List<double> iNodeCount_tmp  = new List<double>();
                        List<double> iNodeCount_tmpX = new List<double>();
                        for (int ix = 0; ix < iXCh; ix++)
                        {
                            double dtmpY = Ret_ByNode[Enum_KeyName.Uniformity_RawDataMax][telsizx + ix].davg == 0 ? 0 : GBV.MathRound2(logRawData[iy][ix] / Ret_ByNode[Enum_KeyName.Uniformity_RawDataMax][telsizx + ix].davg);
                            // The last column has no right neighbour, so each RxDiff row is one
                            // value shorter than the grid row.
                            if (ix < iXCh - 1)
                            {
                                double dtmpX = Ret_ByNode[Enum_KeyName.Uniformity_RawDataMax][telsizx + ix + 1].davg == 0 ? 0 : GBV.MathRound2(logRawData[iy][ix + 1] / Ret_ByNode[Enum_KeyName.Uniformity_RawDataMax][telsizx + ix + 1].davg);
                                iNodeCount_tmpX.Add(GBV.MathRound2(Math.Abs(dtmpY - dtmpX) * 100));
                            }
                            // The bottom row has no node below it. Its TxDiff values are never
                            // collected, and the row's list is dropped by the check further down.
                            if (iy < iYCh - 1)
                            {
                                double dtmpX = Ret_ByNode[Enum_KeyName.Uniformity_RawDataMax][(iy + 1) * iXCh + ix].davg == 0 ? 0 : GBV.MathRound2(logRawData[iy + 1][ix] / Ret_ByNode[Enum_KeyName.Uniformity_RawDataMax][(iy + 1) * iXCh + ix].davg);
                                iNodeCount_tmp.Add(GBV.MathRound2(Math.Abs(dtmpY - dtmpX) * 100));
                            }

                        }
                        // txdiff由上而下,所以只能讀取iYCh - 1行
                        if (iy < iYCh - 1)
                        {
                            item.Value.RawData_Set[Enum_KeyName.Uniformity_TxDiff].Add(iNodeCount_tmp);
                        }
                        item.Value.RawData_Set[Enum_KeyName.Uniformity_RxDiff].Add(iNodeCount_tmpX);
                    }
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// 計算Window1D與Window2D
        /// </summary>
        /// <param name="allLog"></param>
        /// <param name="Ret_ByNode"></param>
        /// <returns></returns>
        private bool Gen_Win1_Win2(Dictionary<string, LogContent> allLog, ref Dictionary<Enum_KeyName, Dictionary<int, GBV.NodeDesc>> Ret_ByNode)
        {
            // Win1 holds the absolute differences between vertically adjacent raw values (Y−1 rows
            // of X). Win2 holds the absolute differences between horizontally adjacent Win1
            // values. For example, a raw column of 100, 104, 101 gives Win1 values 4 and 3, and a
            // Win1 row of 4, 6 gives Win2 value 2. Returns true if any log was processed.
            bool ret = false;
            if (GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].ValidDataCnt == 0)
            {
                return ret;
            }

            int iValidCh = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].ValidDataCnt;

            // logData為原始資料
            foreach (var item in allLog)
            {
                if (item.Value.data_fmt_ok && item.Value.isValidFile && item.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax].Count != 0)
                {
                    item.Value.RawData_Set[Enum_KeyName.Uniformity_Win1].Clear();
                    item.Value.RawData_Set[Enum_KeyName.Uniformity_Win2].Clear();

                    List<List<double>> logRawData = item.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax];

                    // The dimensions come from the global item table, so each log's raw matrix
                    // must have at least this many rows and columns.
                    int iXCh = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Xch;
                    int iYCh = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Ych;
                    for (int iy = 0; iy < iYCh - 1; iy++)
                    {
                        List<double> iNodeCount_tmp = new List<double>();
                        for (int ix = 0; ix < iXCh; ix++)
                        {
                            iNodeCount_tmp.Add(Math.Abs(
                                        logRawData[iy][ix] -
                                        logRawData[iy + 1][ix]));
                        }
                        item.Value.RawData_Set[Enum_KeyName.Uniformity_Win1].Add(iNodeCount_tmp);
                    }

                    // The second pass uses Win1's configured dimensions rather than the rows just
                    // built, so those settings must not exceed Y−1 rows and X columns, or indexing
                    // throws.
                    iXCh = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win1].Xch;
                    iYCh = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_Win1].Ych;
                    logRawData = item.Value.RawData_Set[Enum_KeyName.Uniformity_Win1];
                    for (int iy = 0; iy < iYCh; iy++)
                    {
                        List<double> iNodeCount_tmp = new List<double>();
                        for (int ix = 0; ix < iXCh - 1; ix++)
                        {
                            iNodeCount_tmp.Add(Math.Abs(
                                        logRawData[iy][ix] -
                                        logRawData[iy][ix + 1]));
                        }
                        item.Value.RawData_Set[Enum_KeyName.Uniformity_Win2].Add(iNodeCount_tmp);
                    }
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// 計算MicroOpen之RXDelta與TxAvg
        /// </summary>
        /// <param name="allLog"></param>
        /// <param name="Ret_ByNode"></param>
        /// <returns></returns>
        private bool Gen_RxD_TxAvgD(Dictionary<string, LogContent> allLog, ref Dictionary<Enum_KeyName, Dictionary<int, GBV.NodeDesc>> Ret_ByNode)
        {
            // For each usable Open_Normal log, every row gives RXDelta values, the absolute
            // differences of horizontal neighbours (X−1 per row). The row's mean is rounded to an
            // integer. TXAvgDelta stores the absolute difference between consecutive row means as
            // one-value rows. For example, row 10, 12, 14 gives deltas 2, 2 and mean 12, and a
            // next-row mean of 15 adds [3].
            bool ret = false;

            if (GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].ValidDataCnt == 0)
            {
                return ret;
            }
            int iValidCh = GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].ValidDataCnt;

            // logData為原始資料
            foreach (var item in allLog)
            {
                if (item.Value.data_fmt_ok && item.Value.isValidFile && item.Value.RawData_Set[Enum_KeyName.Open_Normal].Count != 0)
                {
                    int iXCh = GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].Xch;
                    int iYCh = GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].Ych;
                    item.Value.RawData_Set[Enum_KeyName.MicroOpen_RXDelta].Clear();
                    item.Value.RawData_Set[Enum_KeyName.MicroOpen_TXAvgDelta].Clear();
                    List<List<double>> logRawData = item.Value.RawData_Set[Enum_KeyName.Open_Normal];

                    List<double> tx_avg = new List<double>();
                    for (int iy = 0; iy < iYCh; iy++)
                    {
                        List<double> rx_delta = new List<double>();
                        double iR0CapT = 0;
                        for (int ix = 0; ix < iXCh - 1; ix++)
                        {
                            rx_delta.Add(Math.Abs(
                                        logRawData[iy][ix] -
                                        logRawData[iy][ix + 1]));
                            iR0CapT += logRawData[iy][ix];
                        }
                        // The inner loop stops one column short for the delta pairs, so the last
                        // column is added here to complete the row sum before dividing by XCh.
                        iR0CapT += logRawData[iy][iXCh - 1];
                        iR0CapT /= iXCh;
                        iR0CapT = GBV.MathRound0(iR0CapT);
                        tx_avg.Add(iR0CapT);
                        item.Value.RawData_Set[Enum_KeyName.MicroOpen_RXDelta].Add(rx_delta);
                    }

                    // One mean was stored per row, so this gives Y−1 TXAvgDelta rows.
                    iYCh = tx_avg.Count;
                    for (int iy = 0; iy < iYCh - 1; iy++)
                    {
                        List<double> iNodeCount_tmp = new List<double>();
                        iNodeCount_tmp.Add(Math.Abs(tx_avg[iy] - tx_avg[iy + 1]));
                        item.Value.RawData_Set[Enum_KeyName.MicroOpen_TXAvgDelta].Add(iNodeCount_tmp);
                    }

                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// 計算各測項之平均值
        /// </summary>
        /// <param name="type"></param>
        /// <param name="allLog"></param>
        /// <param name="Ret_NodeInfo"></param>
        /// <param name="Ret_ByNode"></param>
        private void CalcNodeAvg(Enum_KeyName type, Dictionary<string, LogContent> allLog, ref Dictionary<Enum_KeyName, Dictionary<int, OneNodeInfo>> Ret_NodeInfo, ref Dictionary<Enum_KeyName, Dictionary<int, GBV.NodeDesc>> Ret_ByNode)
        {

            // Visits nodes row-major and collects, from every valid log holding data for this
            // item, that node's value into Ret_NodeInfo[type][key]. It sums the values and counts
            // contributing logs, then fills Ret_ByNode[type][key] according to the item's group.
            // Both dictionaries must already hold an inner dictionary for this type.
            int iXCh = GBV.m_TestItemInfo[type].Xch;
            int iYCh = GBV.m_TestItemInfo[type].Ych;
            int iValidCh = 0;
            int tel_idx_tmp = 0;
            double dTotal_Open = 0;

            for (int iy = 0; iy < iYCh; iy++)
            {
                int telsizx = iy * iXCh;
                for (int ix = 0; ix < iXCh; ix++)
                {
                    double dTemp = 0;
                    // The count restarts per node. The value left after the last node is what ends
                    // up in ValidDataCnt.
                    iValidCh = 0;
                    int iIdxTmp = ix + telsizx;
                    // Counts every log in enumeration order, skipped ones included, so tp_idx
                    // gives the log's position in allLog rather than among valid logs.
                    int tel_idx = 0;

                    OneNodeInfo tmp, var;
                    foreach (var item in allLog)
                    {
                        var rawlist = item.Value.RawData_Set[type];

                        if (item.Value.isValidFile && rawlist.Count != 0)
                        {
                            tmp = new OneNodeInfo();
                            var = new OneNodeInfo();
                            LogList oneData = new LogList();
                            tmp.block_idx = iIdxTmp;
                            tmp._list = new List<LogList>();
                            // Each contributing log's matrix for this item must have at least Y
                            // rows and X columns.
                            oneData.dVal = rawlist[iy][ix];
                            oneData.full_fn = item.Value.full_fn;
                            oneData.tp_idx = tel_idx;
                            // An existing entry's list is kept and extended, but the entry is
                            // replaced by a fresh OneNodeInfo. Fields other than block_idx and
                            // _list from the previous entry are not carried over, and values from
                            // earlier calls stay in the list.
                            if (Ret_NodeInfo[type].TryGetValue(iIdxTmp, out var))
                            {
                                tmp._list = Ret_NodeInfo[type][iIdxTmp]._list;
                                tmp._list.Add(oneData);
                                Ret_NodeInfo[type].Remove(iIdxTmp);
                            }
                            else
                            {
                                tmp._list.Add(oneData);
                            }
                            Ret_NodeInfo[type].Add(iIdxTmp, tmp);

                            dTemp += oneData.dVal; // TP總值
                            oneData.tp_idx = tel_idx;
                            iValidCh++; //數量加一
                        }
                        tel_idx++;
                    }
                    
                    // A node with no contributing log gets no Ret_ByNode entry here; any earlier
                    // entry for it is left untouched.
                    if (Ret_NodeInfo[type].Count() != 0 && iValidCh != 0)
                    {
                        Ret_ByNode[type][iIdxTmp] = new GBV.NodeDesc();
                        // Only the integer-rounded average is set for RawDataMax. Its limits are
                        // filled later by Calc_OneNodeThr_byBlockParation from that average.
                        if (type == Enum_KeyName.Uniformity_RawDataMax)
                        {
                            dTemp = GBV.MathRound0(dTemp / iValidCh);
                            Ret_ByNode[type][iIdxTmp].davg = dTemp;
                        }
                        else if (type == Enum_KeyName.MicroOpen_RXDelta ||
                                 type == Enum_KeyName.MicroOpen_TXAvgDelta ||
                                 type == Enum_KeyName.Uniformity_TxDiff ||
                                 type == Enum_KeyName.Uniformity_RxDiff ||
                                 type == Enum_KeyName.Uniformity_Win1 ||
                                 type == Enum_KeyName.Uniformity_Win2)
                        {
                            // For derived items, dmax is copied per node from the used threshold
                            // set's frame_spec, and dmin is set to −1, the same value
                            // Calc_OneNodeThr_byBlockParation assigns these items. A tolerance is
                            // set only for Win1 and Win2.
                            Dictionary<int, GBV.NodeDesc> tmp_UniThr = new Dictionary<int, GBV.NodeDesc>();

                            dTemp = GBV.MathRound0(dTemp / iValidCh);
                            Ret_ByNode[type][iIdxTmp].davg = dTemp;

                            tmp_UniThr = GBV.m_UsedThr.frame_spec[type];
                            switch (type)
                            {
                            case Enum_KeyName.Uniformity_Win1:
                                GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.UniWin1MaxTol;
                                break;
                            case Enum_KeyName.Uniformity_Win2:
                                GBV.m_TestItemInfo[type].Tol = GBV.m_UsedThr.UniWin2MaxTol;
                                break;
                            case Enum_KeyName.Uniformity_TxDiff:
                                break;
                            case Enum_KeyName.Uniformity_RxDiff:
                                break;
                            case Enum_KeyName.Uniformity_Golden:
                                break;
                            case Enum_KeyName.MicroOpen_RXDelta:
                                break;
                            case Enum_KeyName.MicroOpen_TXAvgDelta:
                                break;
                            default:
                                break;
                            }
                            // frame_spec must contain every node key of this item, or the lookup
                            // throws.
                            Ret_ByNode[type][iIdxTmp].dmax = GBV.MathRound2(tmp_UniThr[iIdxTmp].dmax);
                            Ret_ByNode[type][iIdxTmp].dmin = -1;
                        }
                        else
                        {
                            switch (type)
                            {
                            // All six short items share one fixed upper threshold and no per-node
                            // average.
                            case Enum_KeyName.Short_XSLK:
                            case Enum_KeyName.Short_XLK:
                            case Enum_KeyName.Short_XDiff:
                            case Enum_KeyName.Short_YSLK:
                            case Enum_KeyName.Short_YLK:
                            case Enum_KeyName.Short_YDiff:
                                Ret_ByNode[type][iIdxTmp].dmax = GBV.m_UsedThr.ShortMaxThr;
                                break;
                            case Enum_KeyName.Open_Normal:
                                // The per-node limit is the open-minimum percentage times the node
                                // average. "30%" with an average of 200 gives 60. Both values are
                                // overwritten after the loops by the grid-wide figures below.
                                dTemp = GBV.MathRound2(dTemp / iValidCh);
                                dTotal_Open += dTemp; // 計算open總平均值
                                Ret_ByNode[type][iIdxTmp].davg = GBV.MathRound0(dTemp);
                                Ret_ByNode[type][iIdxTmp].dmax = GBV.MathRound2(Convert.ToDouble(GBV.m_UsedThr.strOpenMinThr.Replace("%", "")) / 100 * dTemp);
                                GBV.m_TestItemInfo[type].Tol = 0;
                                break;
                            case Enum_KeyName.Open_Avg:
                                Ret_ByNode[type][iIdxTmp].dmax = GBV.m_UsedThr.OpenMinThr;
                                break;
                            default:
                                break;
                            }
                            // Every item in this group leaves with a tolerance of 0.
                            GBV.m_TestItemInfo[type].Tol = 0;
                        }
                    }
                }
            }

            // 若是Open_Normal測項需修改opem_min為average平均值計算後得來
            if (type == Enum_KeyName.Open_Normal)
            {
                // The average is taken over X×Y nodes. For example, 2×2 averages of 100, 102, 98
                // and 100 give 100, and with "30%" every node's dmax becomes 30. Every Open_Normal
                // entry, including ones kept from earlier calls, receives these same values.
                dTotal_Open = GBV.MathRound0(dTotal_Open / (iXCh * iYCh));// 計算平均
                foreach (var item in Ret_ByNode[type])
                {
                    item.Value.davg = (double)dTotal_Open;
                    item.Value.dmax = GBV.MathRound2(Convert.ToDouble(GBV.m_UsedThr.strOpenMinThr.Replace("%", "")) / 100 * dTotal_Open);
                }
            }
            // This stores the contributor count of the last node visited, which the Gen_ methods
            // test for zero.
            GBV.m_TestItemInfo[type].ValidDataCnt = iValidCh;
        }

        /// <summary>
        /// 各測項判定標準依各node比例做判斷
        /// </summary>
        /// <param name="type"></param>
        /// <param name="Ret_NodeInfo"></param>
        /// <param name="Ret"></param>
        public void Calc_OneNodeThr_byBlockParation(Enum_KeyName type, Dictionary<int, OneNodeInfo> Ret_NodeInfo, ref Dictionary<Enum_KeyName, Dictionary<int, GBV.NodeDesc>> Ret)
        {
            // Turns each node's limit strings in Ret_NodeInfo into absolute values in Ret. A node
            // whose block_idx is 99 takes its limits straight from frame_spec. Ret_NodeInfo must
            // hold every key present in Ret[type].
            double dmax, dmin;
            foreach (var item in Ret[type])
            {
                switch (type)
                {
                case Enum_KeyName.Uniformity_RawDataMax:
                    if (Ret_NodeInfo[item.Key].block_idx == 99)
                    {
                        item.Value.dmax = GBV.m_UsedThr.frame_spec[type][item.Key].dmax; //將使用者多設定門檻值儲存
                        item.Value.dmin = GBV.m_UsedThr.frame_spec[type][item.Key].dmin; //將使用者多設定門檻值儲存
                    }
                    else
                    {
                        dmax = dmin = 0;
                        dmax = Convert.ToDouble(Ret_NodeInfo[item.Key].thr.uplimit.Trim().Replace("%", ""));
                        dmin = Convert.ToDouble(Ret_NodeInfo[item.Key].thr.downlimit.Trim().Replace("%", ""));
                        // In this mode the percentage is applied to the node average's distance
                        // from the GBV.m_2315_2312 offset, shifted by 200 in opposite directions
                        // for each limit. The results are placed above and below that offset.
                        if (GBV.m_is_v3 && GBV.m_have_bk)
                        {
                            int distance;
                            distance = (int)Math.Abs(item.Value.davg - GBV.m_2315_2312 + 200);
                            item.Value.dmax = GBV.ConvertPercentage2Value(dmax, distance, true) + GBV.m_2315_2312;
                            distance = (int)Math.Abs(item.Value.davg - GBV.m_2315_2312 - 200);
                            item.Value.dmin = GBV.m_2315_2312 - GBV.ConvertPercentage2Value(dmin, distance, true);
                        }
                        else if (item.Value.davg != -1)
                        {
                            item.Value.dmax = GBV.ConvertPercentage2Value(dmax, item.Value.davg, true);
                            item.Value.dmin = GBV.ConvertPercentage2Value(dmin, item.Value.davg, false);
                        }
                    }
                    break;
                case Enum_KeyName.Uniformity_TxDiff:
                case Enum_KeyName.Uniformity_RxDiff:
                    if (Ret_NodeInfo[item.Key].block_idx == 99)
                    {
                        item.Value.dmax = GBV.m_UsedThr.frame_spec[type][item.Key].dmax; //將使用者多設定門檻值儲存
                    }
                    else
                    {
                        // The percentage is stored as is, without scaling by the average, matching
                        // the ×100 scale Gen_TxRxDiff produces.
                        item.Value.dmax = Convert.ToDouble(Ret_NodeInfo[item.Key].thr.uplimit.Trim().Replace("%", ""));
                    }
                    item.Value.dmin = -1;
                    break;
                case Enum_KeyName.Uniformity_Win1:
                case Enum_KeyName.Uniformity_Win2:
                case Enum_KeyName.MicroOpen_RXDelta:
                    if (Ret_NodeInfo[item.Key].block_idx == 99)
                    {
                        item.Value.dmax = GBV.m_UsedThr.frame_spec[type][item.Key].dmax; //將使用者多設定門檻值儲存
                    }
                    else
                    {
                        // This limit is parsed without trimming or "%" removal, so it must be a
                        // plain number or the conversion throws.
                        item.Value.dmax = Convert.ToDouble(Ret_NodeInfo[item.Key].thr.uplimit);
                    }
                    item.Value.dmin = -1;
                    break;
                default: break;
                }
                // These reset for every node of the item, including items that match no case
                // above.
                item.Value.itype = 0;
                item.Value.reserve = 0;
            }
        }

        /// <summary>
        /// 依照log所選各RadioButton，回傳其對應Type值
        /// </summary>
        /// <param name="flp"></param>
        /// <returns></returns>
        public Int32 GetFocus_RadioButton(FlowLayoutPanel flp)
        {
            // 默認返回開短值
            Int32 result = 0;
            // 依順序找到對應RadioButton
            foreach (RadioButton button in flp.Controls)
            {
                if (button.Checked)
                {
                    // The button's Name must match the description of an Enum_KeyName value for
                    // the lookup to resolve.
                    result = (Int32)Utility.GetEnumValueFromDescription<Enum_KeyName>(button.Name);
                    break;
                }
            }
            // 返回對應值
            return result;
        }


        
    }
}
