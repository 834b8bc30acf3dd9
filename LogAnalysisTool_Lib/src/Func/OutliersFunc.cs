/*
 * Builds a per-cell box plot over all valid log files for the three uniformity items. When outlier
 * checking is enabled, it also marks as invalid any file whose value at a cell falls outside that
 * cell's fences. Do_Outliers runs Get_Outlier_Ret for RawDataMax, then TxDiff, then RxDiff.
 * Get_Outlier_Ret walks the Xch by Ych grid row by row: Outliter_Alg computes and stores each
 * cell's median, quartiles and fences in m_Ret_Outliers, and then every still-valid file is tested
 * against them. Update_Fence recomputes the stored fences from new settings without reading the
 * logs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LogAnalysisTool_Lib.Func
{
  /// <summary>
    /// Gen_Box_plot distribution
    /// </summary>
    public class OutliersFunc
    {
        //type -> X+Y -> Box Plot
        public Dictionary<Enum_KeyName, Dictionary<int, Box_Plot>> m_Ret_Outliers;    //Final Outlier result.
        /// <summary>
        /// Two-element array; the constructor gives each element an empty list for each of the
        /// three uniformity items.
        /// </summary>
        public Dictionary<Enum_KeyName, List<double>>[] m_Avg_Ret = new Dictionary<Enum_KeyName, List<double>>[2];        //Pass file result
        public Dictionary<Enum_KeyName, List<double>>[] m_FilterAvg_Ret = new Dictionary<Enum_KeyName, List<double>>[2];  //Final Pass file result
        public Dictionary<Enum_KeyName, int> m_FailFileCnt;
        public List<string> m_FilterFileList = new List<string>();
        public OutliersFunc()
        {
            // Only these three keys are created, so passing any other Enum_KeyName to
            // Get_Outlier_Ret or Update_Fence throws KeyNotFoundException on lookup.
            m_Ret_Outliers = new Dictionary<Enum_KeyName, Dictionary<int, Box_Plot>>();
            m_Ret_Outliers.Add(Enum_KeyName.Uniformity_RawDataMax, new Dictionary<int, Box_Plot>());
            m_Ret_Outliers.Add(Enum_KeyName.Uniformity_TxDiff, new Dictionary<int, Box_Plot>());
            m_Ret_Outliers.Add(Enum_KeyName.Uniformity_RxDiff, new Dictionary<int, Box_Plot>());

            m_FailFileCnt = new Dictionary<Enum_KeyName, int>();
            m_FailFileCnt.Add(Enum_KeyName.Uniformity_RawDataMax,0);
            m_FailFileCnt.Add(Enum_KeyName.Uniformity_TxDiff,   0);
            m_FailFileCnt.Add(Enum_KeyName.Uniformity_RxDiff,   0);

            for(int i=0;i<2;i++)
            {
                m_FilterAvg_Ret[i] = new Dictionary<Enum_KeyName, List<double>>();
                m_FilterAvg_Ret[i].Add(Enum_KeyName.Uniformity_RawDataMax,  new List<double>());
                m_FilterAvg_Ret[i].Add(Enum_KeyName.Uniformity_TxDiff,  new List<double>());
                m_FilterAvg_Ret[i].Add(Enum_KeyName.Uniformity_RxDiff,  new List<double>());

                m_Avg_Ret[i] = new Dictionary<Enum_KeyName, List<double>>();
                m_Avg_Ret[i].Add(Enum_KeyName.Uniformity_RawDataMax, new List<double>());
                m_Avg_Ret[i].Add(Enum_KeyName.Uniformity_TxDiff, new List<double>());
                m_Avg_Ret[i].Add(Enum_KeyName.Uniformity_RxDiff, new List<double>());
            }

        }

        /// <summary>
        /// The order matters: files invalidated while RawDataMax is processed are already excluded
        /// when TxDiff and RxDiff are sampled. The result of each Get_Outlier_Ret call is
        /// discarded, and true is returned regardless.
        /// </summary>
        public bool Do_Outliers(ref Dictionary<string, LogContent> Logs)
        {
            if (m_Ret_Outliers[Enum_KeyName.Uniformity_RawDataMax].Count != 0) m_Ret_Outliers[Enum_KeyName.Uniformity_RawDataMax].Clear();
            Get_Outlier_Ret(Enum_KeyName.Uniformity_RawDataMax, ref Logs);

            if (m_Ret_Outliers[Enum_KeyName.Uniformity_TxDiff].Count != 0) m_Ret_Outliers[Enum_KeyName.Uniformity_TxDiff].Clear();
            Get_Outlier_Ret(Enum_KeyName.Uniformity_TxDiff, ref Logs);

            if (m_Ret_Outliers[Enum_KeyName.Uniformity_RxDiff].Count != 0) m_Ret_Outliers[Enum_KeyName.Uniformity_RxDiff].Clear();
            Get_Outlier_Ret(Enum_KeyName.Uniformity_RxDiff, ref Logs);

            return true;
        }

        /// <summary>
        /// IQR algorithm
        /// </summary>
        /// <param name="Logs"> File Name,ALL file's result</param>
        /// <param name="x">X-coordinate value</param>
        /// <param name="y">Y-coordinate value</param>
        /// <returns></returns>
        private bool Outliter_Alg(Enum_KeyName type, int idx, int x, int y, Dictionary<string, LogContent> Logs, bool is_edge)
        {
            // Fence_Limit holds four percentages: indexes 0 and 1 become the interior upper and
            // lower factors k1 and k2, and indexes 2 and 3 become the edge upper and lower factors
            // k3 and k4; for example, 150 becomes 1.5 before GBV.MathRound2.
            double k1 = 0.0, k2 = 0.0, k3 = 0.0, k4 = 0.0;
            k1 = GBV.MathRound2(GBV.m_OutlierSetting[type].Fence_Limit[0] / 100.0);
            k2 = GBV.MathRound2(GBV.m_OutlierSetting[type].Fence_Limit[1] / 100.0);
            k3 = GBV.MathRound2(GBV.m_OutlierSetting[type].Fence_Limit[2] / 100.0);
            k4 = GBV.MathRound2(GBV.m_OutlierSetting[type].Fence_Limit[3] / 100.0);

            List<double> NodeList = new List<double>();
            NodeList.Clear();
            // Samples this cell from every file still marked valid. Files with an empty set for
            // this item are skipped, and non-empty sets must have at least y+1 rows and x+1
            // columns.
            foreach (KeyValuePair<string, LogContent> _LogContent in Logs)
            {
                if (_LogContent.Value.isValidFile)
                {
                    if (_LogContent.Value.RawData_Set[type].Count != 0)
                    {
                        NodeList.Add(_LogContent.Value.RawData_Set[type][y][x]);
                    }
                }
            }

            // With no valid sample, no box plot is stored for idx, and the caller stops processing
            // the item.
            if (NodeList.Count == 0) return false;
            // IQR
            NodeList = NodeList.OrderBy(NodeList => NodeList).ToList(); // sort
            // For odd counts, _m is the middle index (5 values give _m=2). For even counts, _m is
            // the lower of the two middle indexes and the two values are averaged (values 1,2,3,4
            // give _m=1 and a median of 2.5).
            int _m = 0;
            _m = NodeList.Count() / 2;
            if (NodeList.Count() % 2 == 0) _m = _m - 1;
            Box_Plot m_BoxPlot = new Box_Plot();
            if (_m < 0) m_BoxPlot.Median = NodeList[0];
            else
            {
                if (NodeList.Count() % 2 != 0) m_BoxPlot.Median = NodeList[_m];
                else m_BoxPlot.Median = GBV.MathRound2((NodeList[_m] + NodeList[_m + 1]) / 2.0);
            }
            if (GBV.m_OutlierSetting[type].OutlierAlgEnable)
            {
                // Each quartile averages the element at Count/4 (or Count*3/4) with the element
                // after it, or takes the element alone when it is the last one. For values 1..8
                // this gives Q1=(3+4)/2=3.5, Q3=(7+8)/2=7.5 and IRQ=4; a single value gives
                // Q1=Q3=that value and IRQ 0.
                int _q1_idx = 0, _q3_idx = 0;
                // cal Q1,Med,Q3
                _q1_idx = NodeList.Count / 4;
                if (_q1_idx + 1 >= NodeList.Count()) m_BoxPlot.Q1 = NodeList[_q1_idx];
                else m_BoxPlot.Q1 = GBV.MathRound2((NodeList[_q1_idx] + NodeList[_q1_idx + 1]) / 2.0);

                _q3_idx = NodeList.Count * 3 / 4;
                if (_q3_idx + 1 >= NodeList.Count()) m_BoxPlot.Q3 = NodeList[_q3_idx];
                else m_BoxPlot.Q3 = GBV.MathRound2((NodeList[_q3_idx] + NodeList[_q3_idx + 1]) / 2.0);

                m_BoxPlot.IRQ = m_BoxPlot.Q3 - m_BoxPlot.Q1;
                // Edge cells use k4 below and k3 above; interior cells use k2 and k1. The lower
                // fence is set to 0 when the unrounded Q1 minus factor times IRQ is negative. With
                // Q1=3.5, Q3=7.5, IRQ=4 and k1=k2=1.5, the lower fence is 3.5-6 < 0, giving 0, and
                // the upper fence is 7.5+6 = 13.5.
                if (is_edge)
                {
                    m_BoxPlot.LowerFence = m_BoxPlot.Q1 - (k4 * m_BoxPlot.IRQ) < 0 ? 0 : m_BoxPlot.Q1 - GBV.MathRound2((k4 * m_BoxPlot.IRQ));
                    m_BoxPlot.UpperFence = m_BoxPlot.Q3 + GBV.MathRound2(k3 * m_BoxPlot.IRQ);
                }
                else
                {
                    m_BoxPlot.LowerFence = m_BoxPlot.Q1 - (k2 * m_BoxPlot.IRQ) < 0 ? 0 : m_BoxPlot.Q1 - GBV.MathRound2((k2 * m_BoxPlot.IRQ));
                    m_BoxPlot.UpperFence = m_BoxPlot.Q3 + GBV.MathRound2(k1 * m_BoxPlot.IRQ);
                }
            }
            else
            {
                // In median mode the quartiles are stored as -1, and the fences are percentages of
                // the median: a median of 200 with upper factor 0.1 and lower factor 0.2 gives
                // fences 160 and 220. The lower fence is still set to 0 if negative.
                m_BoxPlot.Q1 = -1;
                m_BoxPlot.Q3 = -1;

                if (is_edge)
                {
                    m_BoxPlot.LowerFence = m_BoxPlot.Median - GBV.MathRound2(k4 * m_BoxPlot.Median) < 0 ? 0 : m_BoxPlot.Median - GBV.MathRound2(k4 * m_BoxPlot.Median);
                    m_BoxPlot.UpperFence = m_BoxPlot.Median + GBV.MathRound2(k3 * m_BoxPlot.Median);
                }
                else
                {
                    m_BoxPlot.LowerFence = m_BoxPlot.Median - GBV.MathRound2(k2 * m_BoxPlot.Median) < 0 ? 0 : m_BoxPlot.Median - GBV.MathRound2(k2 * m_BoxPlot.Median); ;
                    m_BoxPlot.UpperFence = m_BoxPlot.Median + GBV.MathRound2(k1 * m_BoxPlot.Median);
                }
            }
            // Add throws if idx is already present, so m_Ret_Outliers[type] must be cleared before
            // a rebuild.
            m_Ret_Outliers[type].Add(idx, m_BoxPlot);
            return true;
        }
        /// <summary>
        /// Detect outlier
        /// </summary>
        /// <param name="Logs">File Name,ALL file's result</param>
        /// <returns></returns>
        bool Get_Outlier_Ret(Enum_KeyName type, ref Dictionary<string, LogContent> Logs)
        {
            // Cells are indexed row-major as y*Xch + x, and Update_Fence decodes the same index
            // with / and %.
            int Xch = GBV.m_TestItemInfo[type].Xch;
            int Ych = GBV.m_TestItemInfo[type].Ych;
            // Clearing here lets this method be called on its own, since Outliter_Alg adds keys
            // with Add.
            if (m_Ret_Outliers[type].Count != 0) m_Ret_Outliers[type].Clear();
            int x, y;
            bool bRet = true;
            for (y = 0; y < Ych; y++)
            {
                int k = 0, Row;
                Row = y * Xch;
                for (x = 0; x < Xch; x++)
                {
                    k = 0;
                    // A cell is an edge cell when it lies within CornerSz of any border: with
                    // Ych=10 and CornerSz=2, rows 0, 1, 8 and 9 are edge rows, and CornerSz 0
                    // makes every cell interior.
                    int TX = x + Row;
                    //if x and y are edge
                    if (y < GBV.m_OutlierSetting[type].CornerSz || Ych - y <= GBV.m_OutlierSetting[type].CornerSz || x < GBV.m_OutlierSetting[type].CornerSz || Xch - x <= GBV.m_OutlierSetting[type].CornerSz)
                    {
                        bRet = Outliter_Alg(type, TX, x, y, Logs, true);
                    }
                    else
                    {
                        bRet = Outliter_Alg(type, TX, x, y, Logs, false);
                    }
                    // Stops at the first cell with no valid samples, leaving the box plots of
                    // cells already processed in m_Ret_Outliers.
                    if (!bRet) return false;
                    // Files are tested right after this cell's fences are built, so a file
                    // rejected here drops out of the samples of every later cell. Values are
                    // compared against GBV.MathRound2 of the fences with strict inequalities, so a
                    // value equal to a fence still passes.
                    if (GBV.m_OutlierSetting[type].Enable)//Outlier Enable
                        foreach (KeyValuePair<string, LogContent> _LogContent in Logs)
                        {
                            var RawDatas = _LogContent.Value.RawData_Set[type];
                            if (_LogContent.Value.isValidFile)
                            {
                                if (RawDatas.Count != 0)
                                {
                                    if (_LogContent.Value.RawData_Set[type][y][x] > GBV.MathRound2(m_Ret_Outliers[type][TX].UpperFence)
                                        || _LogContent.Value.RawData_Set[type][y][x] < GBV.MathRound2(m_Ret_Outliers[type][TX].LowerFence))
                                    {
                                        // This changes the LogContent object held in Logs, which
                                        // is how the rejection reaches later cells, later items
                                        // and the caller.
                                        _LogContent.Value.isValidFile = false;
                                    }
                                }
                            }
                            k++;
                        }
                }
            }
            return true;
        }
        /// <summary>
        /// Update Fence only, no need re-parse all csv files
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool Update_Fence(Enum_KeyName type)
        {
            // Reads the current Fence_Limit percentages so that changed settings apply to the
            // stored medians and quartiles; file validity flags are not re-evaluated here.
            double k1 = 0.0, k2 = 0.0, k3 = 0.0, k4 = 0.0;
            k1 = GBV.MathRound2(GBV.m_OutlierSetting[type].Fence_Limit[0] / 100.0);
            k2 = GBV.MathRound2(GBV.m_OutlierSetting[type].Fence_Limit[1] / 100.0);
            k3 = GBV.MathRound2(GBV.m_OutlierSetting[type].Fence_Limit[2] / 100.0);
            k4 = GBV.MathRound2(GBV.m_OutlierSetting[type].Fence_Limit[3] / 100.0);

            int Xch = GBV.m_TestItemInfo[type].Xch;
            int Ych = GBV.m_TestItemInfo[type].Ych;
            double k1_final = 0, k2_final = 0;
            int ty, tx;
            // Fences are recomputed as Outliter_Alg builds them: from the stored Q1, Q3 and IRQ
            // when OutlierAlgEnable is on, from the stored Median otherwise. Edge cells take k3 as
            // the upper factor and k4 as the lower, interior cells take k1 and k2.
            foreach (KeyValuePair<int, Box_Plot> _Ret_Outliers in m_Ret_Outliers[type])
            {
                // IRQ is rebuilt from the stored quartiles; cells built in median mode have both
                // set to -1, so their IRQ becomes 0.
                m_Ret_Outliers[type][_Ret_Outliers.Key].IRQ = m_Ret_Outliers[type][_Ret_Outliers.Key].Q3 - m_Ret_Outliers[type][_Ret_Outliers.Key].Q1;

                // This reverses TX = y*Xch + x from Get_Outlier_Ret: with Xch=16, key 37 gives row
                // 2, column 5.
                ty = _Ret_Outliers.Key / Xch;//row  Y
                tx = _Ret_Outliers.Key % Xch;//col  X
                // Uses the same edge test as Get_Outlier_Ret, so each cell gets the same factor
                // pair it was built with.
                if (ty < GBV.m_OutlierSetting[type].CornerSz || Ych - ty <= GBV.m_OutlierSetting[type].CornerSz || tx < GBV.m_OutlierSetting[type].CornerSz || Xch - tx <= GBV.m_OutlierSetting[type].CornerSz)
                {
                    k1_final = k3;
                    k2_final = k4;
                }
                else
                {
                    k1_final = k1;
                    k2_final = k2;
                }
                if (GBV.m_OutlierSetting[type].OutlierAlgEnable)
                {
                    m_Ret_Outliers[type][_Ret_Outliers.Key].LowerFence = m_Ret_Outliers[type][_Ret_Outliers.Key].Q1 - (k2_final * m_Ret_Outliers[type][_Ret_Outliers.Key].IRQ) < 0 ? 0 : m_Ret_Outliers[type][_Ret_Outliers.Key].Q1 - GBV.MathRound2(k2_final * m_Ret_Outliers[type][_Ret_Outliers.Key].IRQ);
                    m_Ret_Outliers[type][_Ret_Outliers.Key].UpperFence = m_Ret_Outliers[type][_Ret_Outliers.Key].Q3 + GBV.MathRound2(k1_final * m_Ret_Outliers[type][_Ret_Outliers.Key].IRQ);
                }
                else
                {
                    m_Ret_Outliers[type][_Ret_Outliers.Key].LowerFence = m_Ret_Outliers[type][_Ret_Outliers.Key].Median - GBV.MathRound2(k2_final * m_Ret_Outliers[type][_Ret_Outliers.Key].Median) < 0 ? 0 : m_Ret_Outliers[type][_Ret_Outliers.Key].Median - GBV.MathRound2(k2_final * m_Ret_Outliers[type][_Ret_Outliers.Key].Median);
                    m_Ret_Outliers[type][_Ret_Outliers.Key].UpperFence = m_Ret_Outliers[type][_Ret_Outliers.Key].Median + GBV.MathRound2(k1_final * m_Ret_Outliers[type][_Ret_Outliers.Key].Median);
                }
            }
            return true;
        }

        /// <summary>
        /// One cell's statistics for one item. Q1 and Q3 are -1 when the cell was built in median
        /// mode, and IRQ is Q3 minus Q1.
        /// </summary>
        public class Box_Plot
        {
            public int Cnts;
            public double Median;
            public double Q1;
            public double Q3;
            public double IRQ;
            public double LowerFence;
            public double UpperFence;
        }
    }
}
