/*
 * Builds per-node box-plot statistics for the Open_Normal test item across a set of parsed logs
 * and uses them to reject logs. Do_Outliers clears the stored results and hands off to
 * Get_Outlier_Ret, which walks the channel grid and calls Outliter_Alg once per node. That method
 * gathers the node's value from every still-valid log, derives the median, quartiles and fences,
 * and stores them in m_Ret_Outliers. When rejection is enabled, logs outside a node's fences are
 * marked invalid at once, so they drop out of the statistics for later nodes. Update_Fence
 * recomputes the fences from the stored statistics using the current ratio settings, without
 * reading the logs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LogAnalysis_Tool.Func
{
    public class OutliersFunc
    {
        public GlobeVariable.Enum_KeyName m_RadioIdx;
        /// <summary>
        /// Results per test item, keyed by node index y * Xch + x. Only the Open_Normal entry
        /// exists, since the constructor adds no other key.
        /// </summary>
        public Dictionary<GlobeVariable.Enum_KeyName, Dictionary<int, Box_Plot>> m_Ret_Outliers;


        /// <summary>
        /// Q1 and Q3 are -1 when the quartile method is disabled, and IRQ holds Q3 - Q1.
        /// </summary>
        public class Box_Plot
        {
            public int          Cnts            = new int();
            public double       Median          = new double();
            public double       Q1              = new double();
            public double       Q3              = new double();
            public double       IRQ             = new double();
            public double       LowerFence      = new double();
            public double       UpperFence      = new double();
        };  

        public OutliersFunc()
        {
            m_Ret_Outliers = new Dictionary<GlobeVariable.Enum_KeyName, Dictionary<int, Box_Plot>>();
            m_Ret_Outliers.Add(GlobeVariable.Enum_KeyName.Open_Normal, new Dictionary<int, Box_Plot>());                
        }

        public void GetOpenPnts()
        {
        }

        /// <summary>
        /// Returns false when some node had no contributing log. In that case the result map holds
        /// only the nodes processed before it.
        /// </summary>
        public bool Do_Outliers(ref Dictionary<string, LogContent> Logs )
        {
            if (m_Ret_Outliers[GlobeVariable.Enum_KeyName.Open_Normal].Count != 0) { m_Ret_Outliers[GlobeVariable.Enum_KeyName.Open_Normal].Clear(); }
            if (Get_Outlier_Ret(ref Logs)) { return true; }
                    
            return false;
        }

        /// <summary>
        /// Computes and stores the box plot for node idx at column x, row y, and returns false if
        /// no valid log has Open_Normal data. is_edge selects the edge ratios instead of the inner
        /// ones.
        /// </summary>
        private bool   Outliter_Alg(int idx, int x, int y, Dictionary<string, LogContent> Logs, bool is_edge)
        {
            double uf_ratio, lf_ratio, uf_edge_ratio, lf_edge_ratio;
            // The settings are percentages, so a setting of 150 gives a ratio of 1.5.
            uf_ratio    = GlobeVariable.GBV.MathRound2(GlobeVariable.GBV.m_OutlierSetting.uf_ratio      / 100.0);
            lf_ratio    = GlobeVariable.GBV.MathRound2(GlobeVariable.GBV.m_OutlierSetting.lf_ratio      / 100.0);
            uf_edge_ratio= GlobeVariable.GBV.MathRound2(GlobeVariable.GBV.m_OutlierSetting.uf_edge_ratio / 100.0);
            lf_edge_ratio= GlobeVariable.GBV.MathRound2(GlobeVariable.GBV.m_OutlierSetting.lf_edge_ratio / 100.0);
            List<double> NodeList = new List<double>();
            NodeList.Clear();
            foreach(KeyValuePair<string,LogContent> iLog in Logs)
            {
                // Only logs still marked valid contribute, so logs rejected at earlier nodes do
                // not affect this node's statistics.
                if (iLog.Value.isValidFile && iLog.Value.RawData_Set[GlobeVariable.Enum_KeyName.Open_Normal].Count != 0) { NodeList.Add(iLog.Value.RawData_Set[GlobeVariable.Enum_KeyName.Open_Normal][y][x]); }
            }

            if (NodeList.Count == 0) { return false; }

            int idx_Median = 0;
            // Median example: for sorted values {10, 20, 30, 40}, Count is 4, the index becomes 2
            // - 1 = 1, and the median is (20 + 30) / 2 = 25. With 5 values the index is 2 and the
            // middle element is used.
            NodeList = NodeList.OrderBy(n => n).ToList<double>();
            idx_Median = NodeList.Count()/2;
            if ((NodeList.Count() % 2) == 0) { idx_Median -= 1; }

            Box_Plot Plots = new Box_Plot();
            if (idx_Median < 0){ Plots.Median = NodeList[0];  }
            else if ((NodeList.Count() % 2) != 0) { Plots.Median = NodeList[idx_Median]; }
            else { Plots.Median = GlobeVariable.GBV.MathRound2((NodeList[idx_Median] + NodeList[idx_Median + 1])/2);}
            int Q1_idx = 0, Q3_idx = 0;

            if (GlobeVariable.GBV.m_OutlierSetting.OutlierAlgEnable)
            {
                // Q1 averages the element at Count/4 with the next one unless it is the last
                // element. For {10, 20, 30, 40}, Q1_idx = 1 gives Q1 = 25, and Q3_idx = 3 is the
                // last element, so Q3 = 40 and IRQ = 15.
                Q1_idx =  NodeList.Count/4;
                if ((Q1_idx + 1) >= NodeList.Count()) { Plots.Q1 = NodeList[Q1_idx]; }
                else { Plots.Q1 = GlobeVariable.GBV.MathRound2((NodeList[Q1_idx] + NodeList[Q1_idx + 1]) / 2); }
                Q3_idx = (NodeList.Count * 3) / 4;
                if ((Q3_idx + 1) >= NodeList.Count()) { Plots.Q3 = NodeList[Q3_idx]; }
                else { Plots.Q3 = GlobeVariable.GBV.MathRound2((NodeList[Q3_idx] + NodeList[Q3_idx + 1]) / 2); }
                Plots.IRQ = Plots.Q3 - Plots.Q1;
                if (is_edge)
                {
                     // The lower fence is Q1 minus ratio times IRQ, clamped at 0, and the upper
                     // fence is Q3 plus ratio times IRQ. With ratio 1.5 and the values above this
                     // gives 2.5 and 62.5.
                     Plots.LowerFence = (Plots.Q1 - (lf_edge_ratio * Plots.IRQ)) < 0 ? 0 : Plots.Q1 - GlobeVariable.GBV.MathRound2(lf_edge_ratio * Plots.IRQ);
                     Plots.UpperFence = Plots.Q3 + GlobeVariable.GBV.MathRound2(uf_edge_ratio * Plots.IRQ);
                }
                else
                {
                     Plots.LowerFence = (Plots.Q1 - (lf_ratio * Plots.IRQ)) < 0 ? 0 : Plots.Q1 - GlobeVariable.GBV.MathRound2(lf_ratio * Plots.IRQ);
                     Plots.UpperFence = Plots.Q3 + GlobeVariable.GBV.MathRound2(uf_ratio * Plots.IRQ);
                }
            }
            else
            {
                // Without quartiles, the fences are the median plus or minus a fraction of itself.
                // For example, median 25 with ratio 0.2 gives 20 and 30, and the lower fence is
                // clamped at 0.
                Plots.Q1 = -1; Plots.Q3 = -1;
                if (is_edge)
                {
                    Plots.LowerFence = (Plots.Median - GlobeVariable.GBV.MathRound2(lf_edge_ratio * Plots.Median)) < 0 ? 0 : Plots.Median - GlobeVariable.GBV.MathRound2(lf_edge_ratio * Plots.Median);
                    Plots.UpperFence = Plots.Median + GlobeVariable.GBV.MathRound2(uf_edge_ratio * Plots.Median);
                }
                else
                {
                     Plots.LowerFence = (Plots.Median - GlobeVariable.GBV.MathRound2(lf_ratio * Plots.Median)) < 0 ? 0 : Plots.Median - GlobeVariable.GBV.MathRound2(lf_ratio * Plots.Median);
                     Plots.UpperFence = Plots.Median + GlobeVariable.GBV.MathRound2(uf_ratio * Plots.Median);
                }
            }

            // Add throws on a duplicate key, so the map must be cleared before each full pass over
            // the grid.
            m_Ret_Outliers[GlobeVariable.Enum_KeyName.Open_Normal].Add(idx,Plots);
            return true;
        }


        /// <summary>
        /// Walks the grid row by row and stops with false at the first node that has no data. Each
        /// log's Open_Normal grid must have at least Ych rows and Xch columns, because it is
        /// indexed with these dimensions.
        /// </summary>
        private bool Get_Outlier_Ret(ref Dictionary<string, LogContent> Logs)
        {
            int Xch = GlobeVariable.GBV.m_TestItemInfo[GlobeVariable.Enum_KeyName.Open_Normal].Xch;
            int Ych = GlobeVariable.GBV.m_TestItemInfo[GlobeVariable.Enum_KeyName.Open_Normal].Ych;
            bool AlgRet = true;

            int    y, x,v_w;
                    
            if (m_Ret_Outliers[GlobeVariable.Enum_KeyName.Open_Normal].Count != 0) { m_Ret_Outliers[GlobeVariable.Enum_KeyName.Open_Normal].Clear(); }

            for (y = 0; y < Ych; y++)
            {
                v_w = y * Xch;
                for (x = 0; x < Xch; x++)
                {
                    int method = x + v_w;
                    // A node uses the edge ratios if it lies within CornerSz of any border. For
                    // Xch = 10 and CornerSz = 2, columns 0, 1, 8 and 9 are edge columns.
                    if (y < GlobeVariable.GBV.m_OutlierSetting.CornerSz || (Ych - y) <= GlobeVariable.GBV.m_OutlierSetting.CornerSz || x < GlobeVariable.GBV.m_OutlierSetting.CornerSz || (Xch - x) <= GlobeVariable.GBV.m_OutlierSetting.CornerSz)
                    {
                        AlgRet = Outliter_Alg(method, x, y, Logs, true);
                    }
                    else
                    {
                        AlgRet = Outliter_Alg(method, x, y, Logs, false);
                    }

                    if (!AlgRet) {return false;}

                    // Rejection compares each raw value against the fences after they pass through
                    // MathRound0, and marks the log invalid in place.
                    if (GlobeVariable.GBV.m_OutlierSetting.Enable)
                    {
                        foreach (KeyValuePair<string, LogContent> iLog in Logs)
                        {
                            if (iLog.Value.isValidFile && iLog.Value.RawData_Set[GlobeVariable.Enum_KeyName.Open_Normal].Count != 0 &&
                                (iLog.Value.RawData_Set[GlobeVariable.Enum_KeyName.Open_Normal][y][x] > GlobeVariable.GBV.MathRound0(m_Ret_Outliers[GlobeVariable.Enum_KeyName.Open_Normal][method].UpperFence) ||
                                iLog.Value.RawData_Set[GlobeVariable.Enum_KeyName.Open_Normal][y][x] < GlobeVariable.GBV.MathRound0(m_Ret_Outliers[GlobeVariable.Enum_KeyName.Open_Normal][method].LowerFence)))
                            { iLog.Value.isValidFile = false; }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Recomputes IRQ and both fences for every stored Open_Normal box plot from the saved
        /// median and quartiles, using the current ratio and CornerSz settings. It does not re-flag
        /// any log and always returns true.
        /// </summary>
        public bool Update_Fence()
        {
            double uf_ratio, lf_ratio, uf_edge_ratio, lf_edge_ratio;

            uf_ratio    = GlobeVariable.GBV.MathRound2(GlobeVariable.GBV.m_OutlierSetting.uf_ratio      / 100.0);
            lf_ratio    = GlobeVariable.GBV.MathRound2(GlobeVariable.GBV.m_OutlierSetting.lf_ratio      / 100.0);
            uf_edge_ratio= GlobeVariable.GBV.MathRound2(GlobeVariable.GBV.m_OutlierSetting.uf_edge_ratio / 100.0);
            lf_edge_ratio= GlobeVariable.GBV.MathRound2(GlobeVariable.GBV.m_OutlierSetting.lf_edge_ratio / 100.0);
            int Xch, Ych, x, y, v_w, method;
            double ratio_lf, ratio_uf;


            // Only Open_Normal is processed, and the loop breaks after it.
            foreach (GlobeVariable.Enum_KeyName item in Enum.GetValues(typeof(GlobeVariable.Enum_KeyName)))
            {
                if (item == GlobeVariable.Enum_KeyName.Open_Normal)
                {                    
                    Xch = GlobeVariable.GBV.m_TestItemInfo[GlobeVariable.Enum_KeyName.Open_Normal].Xch;
                    Ych = GlobeVariable.GBV.m_TestItemInfo[GlobeVariable.Enum_KeyName.Open_Normal].Ych;

                    ratio_lf = 0; ratio_uf = 0;
                    // Only fields of the stored Box_Plot objects change, not the dictionary
                    // itself, so the enumeration stays valid.
                    foreach (KeyValuePair<int, Box_Plot> iRet in m_Ret_Outliers[item])
                    {
                        // With the quartile method off, Q1 and Q3 are -1, so IRQ becomes 0, which
                        // the median branch does not use.
                        m_Ret_Outliers[item][iRet.Key].IRQ = m_Ret_Outliers[item][iRet.Key].Q3 - m_Ret_Outliers[item][iRet.Key].Q1;
                        // The row and column are recovered from the key, here held in v_w and
                        // method. For Xch = 10, key 23 gives row 2 and column 3.
                        v_w = iRet.Key / Xch;
                        method = iRet.Key % Xch;
                        if (v_w < GlobeVariable.GBV.m_OutlierSetting.CornerSz || (Ych - v_w) <= GlobeVariable.GBV.m_OutlierSetting.CornerSz || method < GlobeVariable.GBV.m_OutlierSetting.CornerSz || (Xch - method) <= GlobeVariable.GBV.m_OutlierSetting.CornerSz)
                        {
                            ratio_uf = uf_edge_ratio;
                            ratio_lf = lf_edge_ratio;
                        }
                        else 
                        { 
                            ratio_uf = uf_ratio; 
                            ratio_lf = lf_ratio; 
                        }
                        // This follows the same fence formulas as Outliter_Alg, so changes to one
                        // should be mirrored in the other.
                        if (GlobeVariable.GBV.m_OutlierSetting.OutlierAlgEnable)
                        {
                            m_Ret_Outliers[item][iRet.Key].LowerFence = (m_Ret_Outliers[item][iRet.Key].Q1 - GlobeVariable.GBV.MathRound2(ratio_lf * m_Ret_Outliers[item][iRet.Key].IRQ)) < 0 ? 0 : m_Ret_Outliers[item][iRet.Key].Q1 - GlobeVariable.GBV.MathRound2(ratio_lf * m_Ret_Outliers[item][iRet.Key].IRQ);
                            m_Ret_Outliers[item][iRet.Key].UpperFence = m_Ret_Outliers[item][iRet.Key].Q3 + GlobeVariable.GBV.MathRound2(ratio_uf * m_Ret_Outliers[item][iRet.Key].IRQ);
                        }
                        else
                        {
                            m_Ret_Outliers[item][iRet.Key].LowerFence = (m_Ret_Outliers[item][iRet.Key].Median - GlobeVariable.GBV.MathRound2(ratio_lf * m_Ret_Outliers[item][iRet.Key].Median)) < 0 ? 0 : m_Ret_Outliers[item][iRet.Key].Median - GlobeVariable.GBV.MathRound2(ratio_lf * m_Ret_Outliers[item][iRet.Key].Median);
                            m_Ret_Outliers[item][iRet.Key].UpperFence = m_Ret_Outliers[item][iRet.Key].Median + GlobeVariable.GBV.MathRound2(ratio_uf * m_Ret_Outliers[item][iRet.Key].Median);
                        }
                    }
                    break;
                }
            }

            return true;
        }
    }
}
