/*
 * Picks the log files whose raw-data values deviate most from the per-node average at a set of
 * sample points, split into above-average and below-average groups, and stores them in the shared
 * GBV.m_Margin lists. The points in GBV.m_Margin.Pnts, as built by Reset_9Pnts and clamped by
 * CheckPnts, choose the nodes examined. GetmarginLog clears the lists and runs DtSelectTop with
 * node and then block thresholds. DtSelectTop counts how often each log ranks among the worst
 * WorstCnt at a point, and Vote turns those counts, with summed deviations breaking ties, into the
 * final list.
 */
using System;
using System.Collections.Generic;
using ThirdPartyTools;
using System.Linq;

namespace LogAnalysisTool_Lib.Func
{
    public class GetMarginFilesFunc
    {
        /// <summary>
        /// Index into each two-slot result array: slot 0 holds above-average logs, slot 1
        /// below-average logs.
        /// </summary>
        private enum Margin_Group { up_limit = 0x0, down_limit = 0x1 }
        public StatisticsFunc m_st;
        public GetMarginFilesFunc(StatisticsFunc st)
        {
            // Allocates the shared result lists that GetmarginLog later clears and refills, so an
            // instance must exist before GetmarginLog runs.
            GBV.m_Margin.logs_bynode[(int)Margin_Group.up_limit] = new List<String>();
            GBV.m_Margin.logs_bynode[(int)Margin_Group.down_limit] = new List<String>();
            GBV.m_Margin.logs_byblock[(int)Margin_Group.up_limit] = new List<String>();
            GBV.m_Margin.logs_byblock[(int)Margin_Group.down_limit] = new List<String>();
            m_st = st;
        }

        /// <summary>
        /// Moves any point whose 1-based X exceeds width or Y exceeds height back onto the edge,
        /// e.g. (12, 3) on a 10-wide grid becomes (10, 3); returns false if any coordinate changed.
        /// </summary>
        public bool CheckPnts(int width, int height)
        {
            bool ret = true;
            for (int i = 0; i < GBV.m_Margin.Pnts.Count(); i++)
            {
                if (GBV.m_Margin.Pnts[i].X > width)
                {
                    GBV.m_Margin.Pnts[i].X = width;
                    ret = false;
                }
                if (GBV.m_Margin.Pnts[i].Y > height)
                {
                    GBV.m_Margin.Pnts[i].Y = height;
                    ret = false;
                }
            }
            return ret;
        }
        /// <summary>
        /// Keeps 1-based positions whose column and row are each CornerSz + 1, the integer half of
        /// the size, or size - CornerSz, giving up to nine points; width 10 and CornerSz 1 give
        /// columns 2, 5 and 9. Coinciding values give fewer points.
        /// </summary>
        public void Reset_9Pnts(int width, int height)
        {
            GBV.m_Margin.Pnts.Clear();
            for (int row = 1; row <= height; row++)
            {
                int rowMulCol = row * width;
                for (int col = 1; col <= width; col++)
                {
                    if (col != (GBV.m_Margin.CornerSz + 1) && col != (width / 2) && col != (width - GBV.m_Margin.CornerSz))
                    {
                        continue;
                    }
                    if (row != (GBV.m_Margin.CornerSz + 1) && row != (height / 2) && row != (height - GBV.m_Margin.CornerSz))
                    {
                        continue;
                    }

                    PointD pnt = new PointD(col, row);
                    GBV.m_Margin.Pnts.Add(pnt);

                }
            }
        }
        /// <summary>
        /// Clearing comes first because Vote only appends. Returns false with empty lists when no
        /// test item info is loaded, since DtSelectTop reads the grid size from it.
        /// </summary>
        public bool GetmarginLog()
        {
            GBV.m_Margin.logs_bynode[(int)Margin_Group.up_limit].Clear();
            GBV.m_Margin.logs_bynode[(int)Margin_Group.down_limit].Clear();
            GBV.m_Margin.logs_byblock[(int)Margin_Group.up_limit].Clear();
            GBV.m_Margin.logs_byblock[(int)Margin_Group.down_limit].Clear();
            if (GBV.m_TestItemInfo.Count == 0)
            {
                return false;
            }

            // Both passes measure deviation from the per-node averages; only the dmin/dmax limits
            // differ between node and block results.
            DtSelectTop(ref GBV.m_Margin.logs_bynode, m_st.m_Res_byNode[Enum_KeyName.Uniformity_RawDataMax]);
            DtSelectTop(ref GBV.m_Margin.logs_byblock, m_st.m_Res_byBlock[Enum_KeyName.Uniformity_RawDataMax]);

            return true;
        }

        /// <summary>
        /// Selecting Worst-N Margin by Dt-values
        /// return value is list
        /// ex : Margin File up limit are A.log, B.log, C.log, D.log. Node2 => A.log > B.log > D.log, Node3 => B.log > D.log
        ///                     Margin File down limit are W.log, X.log, Y.log, Z.log. Node2 => Z.log > X.log , Node3 => Z.log > X.log > W.log
        ///     *. 4Nodes (Node1, Node2, Node3, Node4), WorstN = 3
        ///     ret.[0] = A.log, B.log, D.log, W.log, X.log, Z.log
        /// </summary>
        public void DtSelectTop(ref List<String>[] ret, Dictionary<int, NodeDesc> thr)
        {

            // Open_Normal supplies the grid size; nodes are numbered row by row, so on a 4-column
            // grid row 1, column 2 is node 6.
            int raw_col = GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].Xch;
            int raw_row = GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].Ych;
            List<Dictionary<String, Double>[]> all_klasses = new List<Dictionary<string, double>[]>();
            for (int rowIdx = 0; rowIdx < raw_row; rowIdx++)
            {
                for (int colIdx = 0; colIdx < raw_col; colIdx++)
                {
                    int nodeIdx = rowIdx * raw_col + colIdx;
                    // Points are 1-based while rowIdx and colIdx are 0-based; a point listed twice
                    // adds two entries to all_klasses and so votes twice.
                    foreach (var item in GBV.m_Margin.Pnts)
                    {
                        if ((item.X - 1) != colIdx)
                            continue;
                        if ((item.Y - 1) != rowIdx)
                            continue;
                        // One pair of dictionaries per matched point, keyed by log name; the keys
                        // come from m_AllLogs, so Add meets no duplicate within one point.
                        Dictionary<String, Double>[] klasses = new Dictionary<string, double>[2] { new Dictionary<string, double>(), new Dictionary<string, double>() };
                        foreach (KeyValuePair<String, LogContent> log in m_st.m_AllLogs)
                        {
                            if (!log.Value.isValidFile)
                                continue;
                            if (log.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax].Count == 0)
                                continue;
                            Double nodeVal = log.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax][rowIdx][colIdx];
                            // Only values strictly between the node's dmin and dmax are ranked.
                            if (nodeVal >= thr[nodeIdx].dmax || nodeVal <= thr[nodeIdx].dmin)
                                continue;
                            Double avg = m_st.m_Res_byNode[Enum_KeyName.Uniformity_RawDataMax][nodeIdx].davg;
                            if (nodeVal > avg)
                            {
                                // Relative deviation from the node average, rounded to five
                                // decimals: average 200 and value 210 give 0.05 in the up group. A
                                // value equal to the average goes to the down group as 0.
                                klasses[(int)Margin_Group.up_limit].Add(log.Key, Math.Round(Math.Abs(avg - nodeVal) / avg, 5));
                            }
                            else
                            {
                                klasses[(int)Margin_Group.down_limit].Add(log.Key, Math.Round(Math.Abs(avg - nodeVal) / avg, 5));
                            }
                        }
                        //End of Log-List For-loop
                        all_klasses.Add(klasses);
                    }
                    // End of Pnts For-loop
                }
                // End of Col For-loop
            }
            // End of Row For-loop

            Dictionary<String, Int32> up_margin_file = new Dictionary<string, int>();
            // Per log, the counts tally how many points ranked it among their worst WorstCnt, and
            // the value dictionaries sum its deviations there for Vote's tie-breaking.
            Dictionary<String, Int32> down_margin_file = new Dictionary<string, int>();
            Dictionary<String, Double> up_margin_file_val = new Dictionary<string, double>();
            Dictionary<String, Double> down_margin_file_val = new Dictionary<string, double>();
            foreach (Dictionary<String, Double>[] klasses in all_klasses)
            {
                {
                    // Margin-up counting. 
                    Dictionary<String, Double> temp_orderby;
                    // Desending order
                    temp_orderby = klasses[(int)Margin_Group.up_limit].OrderByDescending(z => z.Value).ToDictionary(z => z.Key, z => z.Value);
                    // Entries past the first WorstCnt are skipped; this relies on the dictionary
                    // enumerating in the descending order it was built in.
                    int Worst_idx = 0;
                    foreach (var it in temp_orderby)
                    {
                        if (Worst_idx++ >= GBV.m_Margin.WorstCnt)
                            continue; // Just select GBV.m_Margin.WorstCnt
                        // Margin-up counting.
                        if (up_margin_file.ContainsKey(it.Key))
                        {
                            up_margin_file[it.Key]++;
                            up_margin_file_val[it.Key] += it.Value;
                        }
                        else
                        {
                            up_margin_file.Add(it.Key, 1);
                            up_margin_file_val.Add(it.Key, it.Value);
                        }
                    }
                }
                {
                    // Margin-down counting. 
                    Dictionary<String, Double> temp_orderby;
                    // Desending order

                    //Margin_Group.down_limit : 파라미터로 선언된 'value를 기준으로 정렬 된' Dictionary를 반환
                    temp_orderby = klasses[(int)Margin_Group.down_limit].OrderByDescending(z => z.Value).ToDictionary(z => z.Key, z => z.Value); 
                    int Worst_idx = 0;
                    foreach (var it in temp_orderby)
                    {
                        if (Worst_idx++ >= GBV.m_Margin.WorstCnt)
                            continue; // Just select GBV.m_Margin.WorstCnt
                        // Margin-down counting.
                        if (down_margin_file.ContainsKey(it.Key))
                        {
                            down_margin_file[it.Key]++;
                            down_margin_file_val[it.Key] += it.Value;
                        }
                        else
                        {
                            down_margin_file.Add(it.Key, 1);
                            down_margin_file_val.Add(it.Key, it.Value);
                        }
                    }
                }
            }
            // ret is the shared array passed by GetmarginLog, so the picks land directly in
            // GBV.m_Margin.
            Vote(ref ret[(int)Margin_Group.up_limit], up_margin_file, up_margin_file_val);
            Vote(ref ret[(int)Margin_Group.down_limit], down_margin_file, down_margin_file_val);
        }
        /// <summary>
        /// Appends files ordered by vote count. A file whose count differs from its neighbours is
        /// added as is; a run of equal counts is buffered and, when the run ends, added by larger
        /// summed deviation until ret holds WorstCnt, at least one per run. E.g. counts A 3, B 2, C
        /// 2, D 1, WorstCnt 3, C's sum above B's, yields A, C, B, D.
        /// </summary>
        private void Vote(ref List<String> ret, Dictionary<String, Int32> margin_file, Dictionary<String, Double> margin_file_val)
        {
            try
            {
                // Select
                Dictionary<String, Int32> orderby = margin_file.OrderByDescending(z => z.Value).ToDictionary(z => z.Key, z => z.Value);

                //orderby를 조사하여 '동표'일 때 additional_margin_file_val에 추가해 orderby를 한번더 돌림
                Dictionary<String, Double> additional_margin_file_val = new Dictionary<string, double>();
                for (int idx = 0; idx < orderby.Count - 1; idx++)
                {
                    // A count change after this file closes either a lone file (empty buffer) or
                    // the tie run it ends, which then joins the buffer before sorting.
                    if (orderby.Values.ElementAt(idx) != orderby.Values.ElementAt(idx + 1))
                    {
                        // Same count of 2 different log-files
                        // Select larger value

                        String val = orderby.Keys.ElementAt(idx);
                        if (additional_margin_file_val.Count() == 0)
                        {
                            ret.Add(orderby.Keys.ElementAt(idx));
                            continue;
                        }

                        additional_margin_file_val.Add(val, margin_file_val[val]);
                        Dictionary<String, Double> orderby2 = additional_margin_file_val.OrderByDescending(z => z.Value).ToDictionary(z => z.Key, z => z.Value);
                        int it = 0;
                        do
                        {
                            ret.Add(orderby2.Keys.ElementAt(it++));

                        } while (ret.Count < GBV.m_Margin.WorstCnt && it < orderby2.Count());

                        // A non-empty buffer marks an open tie run, so it is emptied before the
                        // next one.
                        additional_margin_file_val.Clear();
                    }
                    else
                    {
                        String val = orderby.Keys.ElementAt(idx);
                        additional_margin_file_val.Add(val, margin_file_val[val]);

                        // When the run reaches the final file, that file is buffered too, because
                        // idx never reaches it; the block after the loop flushes the run.
                        if ((idx + 1) == (orderby.Count - 1))
                        {
                            val = orderby.Keys.ElementAt(idx + 1);
                            additional_margin_file_val.Add(val, margin_file_val[val]);
                        }
                    }

                }
                // The loop never visits the last file, so it is added here when its count differs.
                if (orderby.Count > 1 && orderby.Values.ElementAt(orderby.Count - 1) != orderby.Values.ElementAt(orderby.Count - 2))
                {
                    ret.Add(orderby.Keys.ElementAt(orderby.Count - 1));
                }
                // A single file has no neighbour to compare with, so the loop and the last-file
                // check both pass it by.
                if (margin_file.Count == 1)
                {
                    ret.Add(orderby.Keys.ElementAt(0));
                }
                // Flushes a tie run that reaches the end, e.g. counts A 3, B 1, C 1 leave B and C
                // buffered here.
                if (ret.Count < GBV.m_Margin.WorstCnt && additional_margin_file_val.Count != 0)
                {
                    Dictionary<String, Double> orderby2 = additional_margin_file_val.OrderByDescending(z => z.Value).ToDictionary(z => z.Key, z => z.Value);
                    int it = 0;
                    do
                    {
                        ret.Add(orderby2.Keys.ElementAt(it++));

                    } while (ret.Count < GBV.m_Margin.WorstCnt && it < orderby2.Count());
                    additional_margin_file_val.Clear();
                }
            }
            catch (Exception ex)
            {
                // Errors go to a message box; files appended before the failure stay in ret.
                GBV.MyMessageBox(ex.Message, "Vote", System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
