/*
 * Picks, for sample points on the sensor grid, the log files whose Uniformity_RawDataMax readings
 * deviate most from the per-node average, separately above and below it. The constructor creates
 * the four result lists in GBV.m_Margin, and Reset_9Pnts or CheckPnts prepare the shared point
 * list GBV.m_Margin.Pnts. GetmarginLog then clears the lists and fills them twice, once with
 * per-node thresholds and once with per-block thresholds. DtSelectTop ranks files at each point by
 * relative deviation and counts how often each lands in the top WorstCnt. Vote turns those counts,
 * with summed deviation breaking ties, into a short list of file names per group.
 */
using GlobeVariable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LogAnalysis_Tool.Func
{
    public class GetMarginFilesFunc
    {
        #region Parameter

        /// <summary>
        /// Source of the parsed logs (m_AllLogs) and of the per-node and per-block statistics that
        /// DtSelectTop reads; set once by the constructor.
        /// </summary>
        public StatisticsFunc m_st;
        #endregion

        /// <summary>
        /// Index into every two-element array here: slot 0 collects files whose value is above the
        /// node average, slot 1 files at or below it.
        /// </summary>
        private enum Margin_Group : int
        {
            up_limit = 0,
            down_limit = 1,
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GetMarginFilesFunc(StatisticsFunc st)
        {
            // Only the lists are created here, so the logs_bynode and logs_byblock arrays must
            // already exist. GetmarginLog clears these lists before each run and Vote appends to
            // them.
            GBV.m_Margin.logs_bynode[0] = new List<string>();
            GBV.m_Margin.logs_bynode[1] = new List<string>();
            GBV.m_Margin.logs_byblock[0] = new List<string>();
            GBV.m_Margin.logs_byblock[1] = new List<string>();
            m_st = st;
        }
        /// <summary>
        /// Clamps every point in GBV.m_Margin.Pnts so that X is at most width and Y at most height,
        /// editing the shared list in place. Returns false if any coordinate had to be lowered;
        /// lower bounds are not checked.
        /// </summary>
        public bool CheckPnts(int width, int height)
        {
            bool ok = true;

            for(int i = 0; i < GBV.m_Margin.Pnts.Count(); i++)
            {
                if(GBV.m_Margin.Pnts[i].X > width)
                {
                    GBV.m_Margin.Pnts[i].X = width;
                    ok = false;
                }
                if(GBV.m_Margin.Pnts[i].Y > height)
                {
                    GBV.m_Margin.Pnts[i].Y = height;
                    ok = false;
                }
            }

            return ok;
        }
        /// <summary>
        /// Rebuilds Pnts from the crossings of three 1-based columns (CornerSz+1, width/2,
        /// width-CornerSz) and three rows chosen the same way, added in row-major order. For width
        /// 20, height 10 and CornerSz 2 that gives columns 3, 10, 18 and rows 3, 5, 8, nine points.
        /// Positions that coincide on a small grid yield fewer points.
        /// </summary>
        public void Reset_9Pnts(int width, int height)
        {
            GBV.m_Margin.Pnts.Clear();

            for(int row = 1; row <= height; row++)
            {
                for(int col = 1; col <= width; col++)
                {
                    if(col == GBV.m_Margin.CornerSz + 1 || col == width / 2 || col == width - GBV.m_Margin.CornerSz)
                    {
                        if(row == GBV.m_Margin.CornerSz + 1 || row == height / 2 || row == height - GBV.m_Margin.CornerSz)
                        {
                            GBV.PointD pt = new GBV.PointD(col, row);
                            GBV.m_Margin.Pnts.Add(pt);
                        }
                    }
                }
            }
        }
        public bool GetmarginLog()
        {
            GBV.m_Margin.logs_bynode[0].Clear();
            GBV.m_Margin.logs_bynode[1].Clear();
            GBV.m_Margin.logs_byblock[0].Clear();
            GBV.m_Margin.logs_byblock[1].Clear();

            // The lists were already cleared, so a false return leaves all results empty;
            // DtSelectTop needs the Open_Normal entry for the grid size.
            if(GBV.m_TestItemInfo.Count == 0)
            {
                return false;
            }

            // Both passes measure deviation against the per-node average inside DtSelectTop; only
            // the dmin/dmax window differs between node and block thresholds.
            DtSelectTop(ref GBV.m_Margin.logs_bynode, m_st.m_Res_byNode[Enum_KeyName.Uniformity_RawDataMax]);
            DtSelectTop(ref GBV.m_Margin.logs_byblock, m_st.m_Res_byBlock[Enum_KeyName.Uniformity_RawDataMax]);

            return true;
        }

        public void DtSelectTop(ref List<string>[] ret, Dictionary<int, GBV.NodeDesc> thr)
        {
            // Grid size comes from the Open_Normal item; raw data is read as [row][col], and
            // thresholds by the flat index row * width + col.
            int width = GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].Xch;
            int height = GBV.m_TestItemInfo[Enum_KeyName.Open_Normal].Ych;
            List<Dictionary<string, double>[]> m_filename_val_dt_margin = new List<Dictionary<string, double>[]>();

            for(int row = 0; row < height; row++)
            {
                for(int col = 0; col < width; col++)
                {
                    int idx = row * width + col;

                    foreach(GBV.PointD pt in GBV.m_Margin.Pnts)
                    {
                        // Pnts are 1-based, hence the -1. Each matching point adds its own entry
                        // to m_filename_val_dt_margin, in row-major cell order.
                        if(pt.X - 1 == col && pt.Y - 1 == row)
                        {
                            Dictionary<string, double>[] m_filename_val_dt = new Dictionary<string, double>[2];
                            m_filename_val_dt[0] = new Dictionary<string, double>();
                            m_filename_val_dt[1] = new Dictionary<string, double>();

                            foreach(KeyValuePair<string, LogContent> kv in m_st.m_AllLogs)
                            {
                                if(kv.Value.isValidFile && kv.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax].Count != 0)
                                {
                                    double val = kv.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax][row][col];

                                    // Only values strictly inside (dmin, dmax) are ranked. The
                                    // score is the relative distance from the node average,
                                    // rounded to 5 places: with an average of 1000, a value of
                                    // 1050 gives 0.05 in the up group and 980 gives 0.02 in the
                                    // down group. A value equal to the average lands in down with
                                    // 0.
                                    if(val < thr[idx].dmax && val > thr[idx].dmin)
                                    {
                                        double val_avg = m_st.m_Res_byNode[Enum_KeyName.Uniformity_RawDataMax][idx].davg;    //最壞 比較基準
                                        if(val > val_avg)
                                        {
                                            m_filename_val_dt[(int)Margin_Group.up_limit].Add(kv.Key, Math.Round((Math.Abs(val_avg - val) / val_avg), 5));
                                        }
                                        else
                                        {
                                            m_filename_val_dt[(int)Margin_Group.down_limit].Add(kv.Key, Math.Round((Math.Abs(val_avg - val) / val_avg), 5));
                                        }
                                    }
                                }
                            }

                            m_filename_val_dt_margin.Add(m_filename_val_dt);
                        }
                    }
                }
            }



            Dictionary<string, int> win_cnt_down = new Dictionary<string, int>();
            Dictionary<string, int> win_cnt_up = new Dictionary<string, int>();
            Dictionary<string, double> win_val_down = new Dictionary<string, double>();
            Dictionary<string, double> win_val_up = new Dictionary<string, double>();
            // For each point, each group is sorted by score, highest first, and only its first
            // WorstCnt files count. win_cnt tallies how many points placed a file there, and
            // win_val sums its scores, which Vote uses to break ties.
            foreach (Dictionary<string, double>[] m_filename_val_dt in m_filename_val_dt_margin)
            {
                //down
                Dictionary<string, double> best_down_val = m_filename_val_dt[(int)Margin_Group.down_limit].OrderByDescending(z => z.Value).ToDictionary(z => z.Key, z => z.Value);
                int j = 0;
                foreach (KeyValuePair<string, double> kv in best_down_val)
                {
                    if (j++ < GBV.m_Margin.WorstCnt)
                    {
                        if (win_cnt_down.ContainsKey(kv.Key))
                        {
                            win_cnt_down[kv.Key] += 1;
                            win_val_down[kv.Key] += kv.Value;
                        }
                        else
                        {
                            win_cnt_down.Add(kv.Key, 1);
                            win_val_down.Add(kv.Key, kv.Value);
                        }
                    }
                }

                //up
                Dictionary<string, double> best_up_val = m_filename_val_dt[(int)Margin_Group.up_limit].OrderByDescending(z => z.Value).ToDictionary(z => z.Key, z => z.Value);
                j = 0;
                foreach(KeyValuePair<string, double> kv in best_up_val)
                {
                    if(j++ < GBV.m_Margin.WorstCnt)
                    {
                        if(win_cnt_up.ContainsKey(kv.Key))
                        {
                            win_cnt_up[kv.Key]++;
                            win_val_up[kv.Key] += kv.Value;
                        }
                        else
                        {
                            win_cnt_up.Add(kv.Key, 1);
                            win_val_up.Add(kv.Key, kv.Value);
                        }
                    }
                }
            }

            Vote(ref ret[(int)Margin_Group.up_limit], win_cnt_up, win_val_up);
            Vote(ref ret[(int)Margin_Group.down_limit], win_cnt_down, win_val_down);
        }

        /// <summary>
        /// Orders files by win count, highest first, and appends names to ret until it reaches
        /// WorstCnt. A run of equal counts is buffered in vals and emitted in descending order of
        /// summed score, so within a tie the larger total deviation goes first. Errors are shown in
        /// a message box rather than thrown, keeping whatever was already appended.
        /// </summary>
        void Vote(ref List<string> ret, Dictionary<string, int> margin_file, Dictionary<string, double> margin_file_val)
        {
            try
            {
                Dictionary<string, int> cnt_sort = margin_file.OrderByDescending(z => z.Value).ToDictionary(z => z.Key, z => z.Value);

                Dictionary<string, double> vals = new Dictionary<string, double>();
                // Compares each entry with the next one, so the last entry is reached only through
                // the final pair of either branch or the checks after the loop.
                for (int i = 0; i < cnt_sort.Count - 1; i++)
                {
                    if (ret.Count >= GBV.m_Margin.WorstCnt)
                    {
                        break;
                    }
                    // A change in count ends any tied run. With counts A 3, B 2, C 2, D 1 and
                    // WorstCnt 3, A is added at i=0 and B is buffered at i=1. At i=2, C joins B
                    // and both are emitted by summed score, which fills ret.
                    if (cnt_sort.Values.ElementAt(i) != cnt_sort.Values.ElementAt(i + 1))
                    {
                        string filename = cnt_sort.Keys.ElementAt(i);
                        if (vals.Count() != 0)
                        {
                            vals.Add(filename, margin_file_val[filename]);
                            Dictionary<string, double> tmp = vals.OrderByDescending(z => z.Value).ToDictionary(z => z.Key, z => z.Value);
                            int combine_cnt = 0;
                            do
                            {
                                ret.Add(tmp.Keys.ElementAt(combine_cnt++));
                            } while (ret.Count < GBV.m_Margin.WorstCnt && combine_cnt < tmp.Count());
                            vals.Clear();
                        }
                        else
                        {
                            ret.Add(cnt_sort.Keys.ElementAt(i));
                        }
                        // When the differing next entry is the final one, it is added here,
                        // because the loop never visits it as i.
                        if (i + 1 == cnt_sort.Count - 1 && ret.Count < GBV.m_Margin.WorstCnt)
                        {
                            ret.Add(cnt_sort.Keys.ElementAt(i + 1));
                        }
                    }
                    else
                    {
                        string filename = cnt_sort.Keys.ElementAt(i);
                        vals.Add(filename, margin_file_val[filename]);

                        // A tie that reaches the final entry buffers both, leaving them for the
                        // flush after the loop.
                        if (i + 1 == cnt_sort.Count - 1)
                        {
                            filename = cnt_sort.Keys.ElementAt(i + 1);
                            vals.Add(filename, margin_file_val[filename]);
                        }
                    }
                }

                // With a single file the loop does not run, so that file is added directly; with
                // none, ret is unchanged.
                if (margin_file.Count == 1)
                {
                    ret.Add(cnt_sort.Keys.ElementAt(0));
                }

                // Emits a tied run still buffered when the loop ended, stopping once ret reaches
                // WorstCnt.
                if (ret.Count < GBV.m_Margin.WorstCnt && vals.Count != 0)
                {
                    Dictionary<string, double> tmp = vals.OrderByDescending(z => z.Value).ToDictionary(z => z.Key, z => z.Value);
                    int combine_cnt = 0;
                    do
                    {
                        ret.Add(tmp.Keys.ElementAt(combine_cnt++));
                    } while (ret.Count < GBV.m_Margin.WorstCnt && combine_cnt < tmp.Count());
                    vals.Clear();
                }
            }
            catch (Exception ex)
            {
                GBV.MyMessageBox(ex.Message, "Vote", MessageBoxIcon.Error);
            }
        }
    }
}
