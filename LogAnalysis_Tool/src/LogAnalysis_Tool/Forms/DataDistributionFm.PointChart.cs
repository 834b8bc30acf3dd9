/*
 * Plots, for every touch node, the highest and lowest value found across all loaded logs as two
 * point series, then overlays threshold and limit lines and fits the Y axis. ShowPointChart is the
 * entry point: it rebuilds the series, picks a filler by test item (Uni_RawData_SetPoing,
 * SetPoint, or the Win1/Win2/RxDelta, RxDiff and TxDiff handlers), then draws lines and copies the
 * fail list into m_st.m_FailedFiles. The fillers share form state: m_max_fail_pnts and
 * m_min_fail_pnts hold per-file out-of-range counts passed to SetPntColor, while
 * m_OnlyListFailData, m_show_percentage and m_self_adjusting change what is drawn.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using LogAnalysisTool_Lib.Func;
using System.Diagnostics;
using System.Security.Policy;

namespace LogAnalysis_Tool.Forms
{
    public partial class DataDistributionFm : Form
    {
        /// <summary>
        /// Fills the max and min series for the uniformity raw-data item in two passes: first it
        /// counts, per log file, how many nodes lie beyond each node's dmax or dmin, and then it
        /// plots each node's extreme values using those per-file counts. Ret_NodeInfo must hold an
        /// entry for every key in NodeDesc, and each non-null node list must be non-empty, because
        /// element 0 and the last element are read without checks.
        /// </summary>
        void Uni_RawData_SetPoing(Dictionary<int, OneNodeInfo> Ret_NodeInfo, Dictionary<int, NodeDesc> NodeDesc,
            System.Windows.Forms.DataVisualization.Charting.Series[] SeriesArray)
        {
            int Xch = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Xch;
            int Ych = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Ych;
            m_maxlimit = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Ceiling;
            // Turns the ceiling into a multiplier of the node average; a ceiling of 0 yields
            // exactly 1, which switches off the over-ceiling test in the scan below.
            m_maxlimit = m_maxlimit / 100 + 1;

            // The three collections are rebuilt on every call, so results from a previous item or
            // previous settings never leak into this plot.
            m_max_fail_pnts.Clear();
            m_min_fail_pnts.Clear();
            m_percentage_txt.Clear();
            foreach (var item in m_st.m_AllLogs)
            {
                // Invalid logs and logs without raw data for this item get no count entries.
                if (item.Value.isValidFile && item.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax].Count != 0)
                {
                    int maxc = 0, minc = 0;
                    bool overCeiling = false;
                    // The outer condition stops the column loop once the inner break has flagged a
                    // ceiling hit, so a single over-ceiling node ends the scan of the whole file.
                    for (int x = 0; x < Xch && !overCeiling; x++)
                    {
                        for (int y = 0; y < Ych; y++)
                        {
                            // Raw data is stored row-first as [y][x], while NodeDesc keys run y *
                            // Xch + x; for Xch = 4, the cell at x = 1, y = 2 is node 9.
                            if (item.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax][y][x] > GBV.MathRound0((NodeDesc[y * Xch + x].davg * m_maxlimit)) &&
                                m_maxlimit != 1)
                            {
                                // 99999 marks the whole file as over the ceiling in both counts,
                                // replacing any partial counts already taken.
                                maxc = 99999;
                                minc = 99999;
                                overCeiling = true;
                                break;
                            }
                            // A value counts toward maxc only if it is above both the node average
                            // and dmax, and toward minc only if it is below both the average and
                            // dmin; a value equal to the average is counted in neither.
                            if (item.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax][y][x] > NodeDesc[y * Xch + x].davg)
                            {
                                if (item.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax][y][x] > NodeDesc[y * Xch + x].dmax)
                                {
                                    maxc++;
                                }
                            }
                            else if (item.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax][y][x] < NodeDesc[y * Xch + x].davg)
                            {
                                if (item.Value.RawData_Set[Enum_KeyName.Uniformity_RawDataMax][y][x] < NodeDesc[y * Xch + x].dmin)
                                {
                                    minc++;
                                }
                            }
                        }
                    }

                    // The counts are reported per file name before they are stored; when two logs
                    // share a full_fn, only the first log's counts are kept in the dictionaries.
                    GetFailFiles_UniRawData_using(item.Value.full_fn, maxc, minc);
                    if (!m_max_fail_pnts.ContainsKey(item.Value.full_fn))
                    {
                        m_max_fail_pnts.Add(item.Value.full_fn, maxc);
                    }
                    if (!m_min_fail_pnts.ContainsKey(item.Value.full_fn))
                    {
                        m_min_fail_pnts.Add(item.Value.full_fn, minc);
                    }
                }
            }

            // Second pass: one max point and one min point for each node that has values, with the
            // node key as X.
            foreach (var _NodeInfo in NodeDesc)
            {
                if (Ret_NodeInfo[_NodeInfo.Key]._list != null)
                {
                    // A descending sort by dVal puts the node's highest value at index 0 and its
                    // lowest at the last index, and each entry keeps the file it came from.
                    List<LogList> CopyList = Ret_NodeInfo[_NodeInfo.Key]._list.OrderByDescending(
                        (LogList NodeList) => { return NodeList.dVal; }).ToList<LogList>();
                    System.Windows.Forms.DataVisualization.Charting.DataPoint NodePointMax =
                        new System.Windows.Forms.DataVisualization.Charting.DataPoint(_NodeInfo.Key, CopyList[0].dVal);

                    NodePointMax.AxisLabel = _NodeInfo.Key.ToString();
                    // The fail count is looked up by the file that holds the extreme, so that file
                    // must have been counted in the first pass; otherwise the indexer throws.
                    SetPntColor(Enum_KeyName.Uniformity_RawDataMax, _NodeInfo.Value, CopyList, CopyList[0].dVal, m_max_fail_pnts[CopyList[0].full_fn], ref NodePointMax);
                    if (m_show_percentage)
                    {
                        // In percentage mode Y becomes the deviation from the node average,
                        // rounded to two decimals: an average of 200 and a value of 230 give 15;
                        // with a zero average the raw value times 100 is used to avoid a division
                        // by zero.
                        double value = 0;
                        if (NodeDesc[_NodeInfo.Key].davg != 0)
                        {
                            value = GBV.MathRound2(((CopyList[0].dVal - NodeDesc[_NodeInfo.Key].davg) / NodeDesc[_NodeInfo.Key].davg) * 100);
                        }
                        else
                        {
                            value = CopyList[0].dVal * 100;
                        }
                        NodePointMax.SetValueY(value);
                    }
                    // When only failing data is listed, a point is added only if SetPntColor
                    // coloured it red; otherwise every point is added.
                    if (m_OnlyListFailData)
                    {
                        if (NodePointMax.Color == Color.Red)
                            SeriesArray[0].Points.Add(NodePointMax);
                    }
                    else
                    {
                        SeriesArray[0].Points.Add(NodePointMax);
                    }

                    // The last index of the sorted copy holds the node's lowest value.
                    int cnt = CopyList.Count() - 1;
                    System.Windows.Forms.DataVisualization.Charting.DataPoint NodePointMin =
                        new System.Windows.Forms.DataVisualization.Charting.DataPoint(_NodeInfo.Key, CopyList[cnt].dVal);

                    NodePointMin.AxisLabel = _NodeInfo.Key.ToString();
                    // The min point is coloured from the min-side count of the file that holds the
                    // lowest value.
                    SetPntColor(Enum_KeyName.Uniformity_RawDataMax, _NodeInfo.Value, CopyList, CopyList[cnt].dVal, m_min_fail_pnts[CopyList[cnt].full_fn], ref NodePointMin);

                    if (m_show_percentage)
                    {
                        double value = 0d;
                        if (NodeDesc[_NodeInfo.Key].davg != 0)
                        {
                            value = GBV.MathRound2(((CopyList[cnt].dVal - NodeDesc[_NodeInfo.Key].davg) / NodeDesc[_NodeInfo.Key].davg) * 100);
                        }
                        else
                        {
                            value = CopyList[cnt].dVal * 100;
                        }
                        NodePointMin.SetValueY(value);
                    }

                    if (m_OnlyListFailData)
                    {
                        if (NodePointMin.Color == Color.Red)
                            SeriesArray[1].Points.Add(NodePointMin);
                    }
                    else
                    {
                        SeriesArray[1].Points.Add(NodePointMin);
                    }

                    if (m_show_percentage)
                    {
                        string tmp = "";
                        // One text line per plotted node holds the max and min deviations, for
                        // example 15 and -7.5 give "015.00,-007.50".
                        tmp = string.Format("{0:000.00},{1:000.00}",
                            NodePointMax.YValues[0], NodePointMin.YValues[0]);
                        m_percentage_txt.Add(tmp);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the max and min series for test items without their own handler, taking each
        /// node's highest and lowest value from the descending sort. Unlike the raw-data path there
        /// is no percentage mode, and the same over_max_cnt is passed for every point.
        /// </summary>
        void SetPoint(Dictionary<int, OneNodeInfo> Ret_NodeInfo, Dictionary<int, NodeDesc> NodeDesc, Enum_KeyName idx,
            System.Windows.Forms.DataVisualization.Charting.Series[] SeriesArray, int over_max_cnt)
        {
            foreach (var _NodeInfo in NodeDesc)
            {
                if (Ret_NodeInfo[_NodeInfo.Key]._list != null)
                {
                    List<LogList> CopyList = Ret_NodeInfo[_NodeInfo.Key]._list.OrderByDescending(
                        (LogList NodeList) => { return NodeList.dVal; }).ToList<LogList>();
                    System.Windows.Forms.DataVisualization.Charting.DataPoint NodePointMax =
                        new System.Windows.Forms.DataVisualization.Charting.DataPoint(
                        _NodeInfo.Key, CopyList[0].dVal);
                    // Gives the whole sorted list and the node description to GetFailFiles, so
                    // files for this node are checked before its points are coloured.
                    GetFailFiles(CopyList, _NodeInfo.Value);

                    NodePointMax.AxisLabel = _NodeInfo.Key.ToString();
                    SetPntColor(idx, _NodeInfo.Value, CopyList, CopyList[0].dVal, over_max_cnt, ref NodePointMax);

                    if (m_OnlyListFailData)
                    {
                        if (NodePointMax.Color == Color.Red)
                            SeriesArray[0].Points.Add(NodePointMax);
                    }
                    else
                    {
                        SeriesArray[0].Points.Add(NodePointMax);
                    }

                    // The lowest value sits at the end of the descending list.
                    System.Windows.Forms.DataVisualization.Charting.DataPoint NodePointMin =
                        new System.Windows.Forms.DataVisualization.Charting.DataPoint(
                        _NodeInfo.Key, CopyList[CopyList.Count() - 1].dVal);

                    NodePointMin.AxisLabel = _NodeInfo.Key.ToString();
                    SetPntColor(idx, _NodeInfo.Value, CopyList, CopyList[CopyList.Count() - 1].dVal, over_max_cnt, ref NodePointMin);

                    if (m_OnlyListFailData)
                    {
                        if (NodePointMin.Color == Color.Red)
                            SeriesArray[1].Points.Add(NodePointMin);
                    }
                    else
                    {
                        SeriesArray[1].Points.Add(NodePointMin);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the node chart for test item idx: clears old series, fills new max/min series,
        /// adds threshold and limit lines, sets the Y range and stores the fail list for idx in
        /// m_st.m_FailedFiles.
        /// </summary>
        public void ShowPointChart(Dictionary<int, OneNodeInfo> Ret_NodeInfo, Dictionary<int, NodeDesc> NodeDesc, Enum_KeyName idx, bool show)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            // With no nodes the existing series are only emptied, and the fail box and stored fail
            // list are left as they were.
            if (NodeDesc.Count() == 0)
            {
                foreach (var chart in chart_NodePoint.Series)
                {
                    chart.Points.Clear();
                }
                return;
            }

            // Hiding the chart while series are replaced and refilled avoids drawing a half-built
            // chart.
            list_FailBox.Items.Clear();
            chart_NodePoint.Series.Clear();
            chart_NodePoint.Visible = false;
            {
                // Square markers mark the per-node maximum and circles the minimum; both are plain
                // point series with X set to the node key.
                System.Windows.Forms.DataVisualization.Charting.Series[] Series = new System.Windows.Forms.DataVisualization.Charting.Series[2];
                Series[0] = new System.Windows.Forms.DataVisualization.Charting.Series("Maximun");
                Series[0].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
                Series[0].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Square;
                Series[0].Points.Clear();
                Series[0].BorderWidth = 3;
                Series[0].MarkerSize = 10;

                Series[1] = new System.Windows.Forms.DataVisualization.Charting.Series("Minimun");
                Series[1].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
                Series[1].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
                Series[1].IsXValueIndexed = false;
                Series[1].Points.Clear();
                Series[1].BorderWidth = 3;
                Series[1].MarkerSize = 10;

                // Always 0 here; it is only passed on to SetPoint for the default case.
                int over_max_cnt = 0;
                // Uniformity raw data, the Win1/Win2/RxDelta group, RxDiff and TxDiff each have
                // their own fillers; all other items use the generic SetPoint.
                switch (idx)
                {
                    case Enum_KeyName.Uniformity_RawDataMax:
                        Uni_RawData_SetPoing(Ret_NodeInfo, NodeDesc, Series);
                        break;
                    case Enum_KeyName.Uniformity_Win1:
                    case Enum_KeyName.Uniformity_Win2:
                    case Enum_KeyName.MicroOpen_RXDelta:
                        Win1_Win2_RxDelta_SetPoing(Ret_NodeInfo, NodeDesc, idx, Series);
                        break;
                    case Enum_KeyName.Uniformity_RxDiff:
                        RxDiff_Proc(Ret_NodeInfo, NodeDesc, ref Series);
                        break;
                    case Enum_KeyName.Uniformity_TxDiff:
                        TxDiff_Proc(Ret_NodeInfo, NodeDesc, ref Series);
                        break;
                    default:
                        SetPoint(Ret_NodeInfo, NodeDesc, idx, Series, over_max_cnt);
                        break;
                }

                chart_NodePoint.Invalidate();
                chart_NodePoint.Series.ResumeUpdates();
                // The point series are added before the threshold and limit lines, so they stay at
                // indexes 0 and 1 of the chart's series.
                chart_NodePoint.Series.Add(Series[0]);
                chart_NodePoint.Series.Add(Series[1]);

                chart_NodePoint.Refresh();
                chart_NodePoint.ResumeLayout();
                sw.Stop();
                sw.Restart();
                // The axes are recalculated after the new series are in, and before the limit
                // lines and the manual Y range are applied below.
                chart_NodePoint.ChartAreas[0].RecalculateAxesScale();
                chart_NodePoint.Visible = true;
                sw.Stop();

                Draw_ThrLine(NodeDesc, idx);
                Draw_Limit_ThrLine(NodeDesc, idx);
                // For raw data the average-line checkbox reads "Golden" when the profile option is
                // selected, since the reference line then shows the profile rather than the log
                // average.
                if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                {
                    if (m_Form.rd_byprofile.Checked)
                    {
                        chk_avgLine.Text = "Golden";
                    }
                    else
                    {
                        chk_avgLine.Text = "Avg";
                    }
                }

                // The count is read before the header is inserted, so it excludes the header line
                // itself.
                list_FailBox.Items.Insert(0, "Number of files: " + list_FailBox.Items.Count.ToString());
                // An empty list is created the first time an item is shown, so the Clear and Add
                // calls below always find an entry.
                if (!m_st.m_FailedFiles.ContainsKey(idx))
                {
                    m_st.m_FailedFiles.Add(idx, new List<string>());
                }

                // The Y range is fitted to every point of every series, limit lines included, that
                // lies inside the visible X range.
                if (m_self_adjusting)
                {
                    double maxY = double.MinValue;
                    double minY = double.MaxValue;
                    double xMin = chart_NodePoint.ChartAreas[0].AxisX.Minimum;
                    double xMax = chart_NodePoint.ChartAreas[0].AxisX.Maximum;
                    for (int s = 0; s < chart_NodePoint.Series.Count(); s++)
                    {
                        foreach (System.Windows.Forms.DataVisualization.Charting.DataPoint pnt in chart_NodePoint.Series[s].Points)
                        {
                            if (pnt.XValue >= xMin && pnt.XValue <= xMax)
                            {
                                minY = Math.Min(minY, pnt.YValues[0]);
                                maxY = Math.Max(maxY, pnt.YValues[0]);
                            }
                        }
                    }
                    // The margin is 10% of the extreme, truncated to an integer and at least 1: a
                    // maximum of 250 gives 275, and a minimum of 5 gives 0.5, which is below 1, so
                    // the lower bound becomes 4.
                    int margin = (maxY * 0.1) < 1 ? 1 : (int)(maxY * 0.1);
                    chart_NodePoint.ChartAreas[0].AxisY.Maximum = maxY + margin;
                    margin = (minY * 0.1) < 1 ? 1 : (int)(minY * 0.1);
                    chart_NodePoint.ChartAreas[0].AxisY.Minimum = minY - margin;
                }
                else
                {
                    // Setting NaN returns both bounds to automatic scaling.
                    chart_NodePoint.ChartAreas[0].AxisY.Maximum = double.NaN;
                    chart_NodePoint.ChartAreas[0].AxisY.Minimum = double.NaN;
                    chart_NodePoint.ChartAreas[0].RecalculateAxesScale();
                }

                // The stored fail list for idx is replaced by whatever list_FailBox holds once
                // ListFailtoBox has run, so it matches what is shown.
                ListFailtoBox();
                m_st.m_FailedFiles[idx].Clear();
                for (int i = 0; i < list_FailBox.Items.Count; i++)
                {
                    m_st.m_FailedFiles[idx].Add(list_FailBox.Items[i].ToString());
                }
            }
        }

        /// <summary>
        /// Adds the limit lines for items that have them: raw data gets a Bias_Max and a Bias_Min
        /// line, the RxDiff, TxDiff, Win1, Win2 and RxDelta items get only Bias_Max, and all other
        /// items get none.
        /// </summary>
        private void Draw_Limit_ThrLine(Dictionary<int, NodeDesc> NodeDesc, Enum_KeyName type)
        {
            int size;
            if (type == Enum_KeyName.Uniformity_RawDataMax)
            {
                size = 2;
            }
            else if (type == Enum_KeyName.Uniformity_RxDiff ||
                type == Enum_KeyName.Uniformity_TxDiff ||
                type == Enum_KeyName.Uniformity_Win1 ||
                type == Enum_KeyName.Uniformity_Win2 ||
                type == Enum_KeyName.MicroOpen_RXDelta)
            {
                size = 1;
            }
            else
            {
                size = 0;
            }

            if (size == 0)
            {
                return;
            }

            System.Windows.Forms.DataVisualization.Charting.Series[] Series = new System.Windows.Forms.DataVisualization.Charting.Series[size];
            for (int i = 0; i < size; i++)
            {
                Series[i] = new System.Windows.Forms.DataVisualization.Charting.Series("");
                Series[i].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
                // Updates are suspended on each line series while its points are added one by one.
                Series[i].Points.SuspendUpdates();
                Series[i].IsXValueIndexed = false;
                Series[i].Points.Clear();
            }

            #region limit line
            // RxDiff walks columns first, with x outer and y inner, and plots limits at a running
            // counter instead of the node key; for Xch = 3 and Ych = 2, node 3 (x = 0, y = 1) is
            // drawn at X = 1.
            if (type == Enum_KeyName.Uniformity_RxDiff)
            {
                int Xch = GBV.m_TestItemInfo[type].Xch;
                int Ych = GBV.m_TestItemInfo[type].Ych;

                int cnt = 0;
                for (int x = 0; x < Xch; x++)
                {
                    for (int y = 0; y < Ych; y++)
                    {
                        int key = y * Xch + x;
                        System.Windows.Forms.DataVisualization.Charting.DataPoint _PointMax =
                            new System.Windows.Forms.DataVisualization.Charting.DataPoint(
                                cnt,
                                NodeDesc[key].dmax_limit
                            );
                        _PointMax.AxisLabel = cnt.ToString();
                        Series[0].Points.Add(_PointMax);
                        cnt++;
                    }
                }
            }
            else
            {
                // This loop reads NodeDesc[i] for i from 0 to Count - 1, so NodeDesc keys must run
                // from 0 with no gaps.
                for (int i = 0; i < NodeDesc.Count(); i++)
                {
                    System.Windows.Forms.DataVisualization.Charting.DataPoint _PointMax =
                        new System.Windows.Forms.DataVisualization.Charting.DataPoint(
                            (double)(i),
                            NodeDesc[i].dmax_limit
                        );
                    // Raw-data limits use the same deviation-from-average conversion as the
                    // plotted points, so the lines match the points in percentage mode.
                    if (type == Enum_KeyName.Uniformity_RawDataMax)
                    {
                        if (m_show_percentage)
                        {
                            double value = 0;
                            if (NodeDesc[i].davg != 0)
                            {
                                value = GBV.MathRound2(((NodeDesc[i].dmax_limit - NodeDesc[i].davg) / NodeDesc[i].davg) * 100);
                            }
                            else
                            {
                                value = NodeDesc[i].dmax_limit * 100;
                            }
                            _PointMax.SetValueY(value);
                        }
                    }
                    _PointMax.AxisLabel = i.ToString();
                    Series[0].Points.Add(_PointMax);

                    if (size == 2)
                    {
                        // The min limit is truncated to an integer before plotting; in percentage
                        // mode the Y value is replaced by the deviation anyway.
                        System.Windows.Forms.DataVisualization.Charting.DataPoint _PointMin =
                            new System.Windows.Forms.DataVisualization.Charting.DataPoint(
                                (double)(i),
                                (int)(NodeDesc[i].dmin_limit)
                            );
                        if (type == Enum_KeyName.Uniformity_RawDataMax)
                        {
                            if (m_show_percentage)
                            {
                                double value = 0;
                                if (NodeDesc[i].davg != 0)
                                {
                                    value = GBV.MathRound2(((NodeDesc[i].dmin_limit - NodeDesc[i].davg) / NodeDesc[i].davg) * 100);
                                }
                                else
                                {
                                    value = NodeDesc[i].dmin_limit * 100;
                                }
                                _PointMin.SetValueY(value);
                            }
                        }
                        _PointMin.AxisLabel = i.ToString();
                        Series[1].Points.Add(_PointMin);
                    }
                }
            }
            
            
            // Series are renamed Bias_Max and Bias_Min, since the checkbox lines below look them
            // up by these names.
            string tmp = "";
            for (int i = 0; i < size; i++)
            {
                if (i == 0)
                {
                    tmp = "Bias_Max";
                    Series[i].Color = Color.DarkBlue;
                }
                if (i == 1)
                {
                    tmp = "Bias_Min";
                    Series[i].Color = Color.DarkMagenta;
                }
                Series[i].Name = tmp;
                Series[i].IsValueShownAsLabel = false;
                Series[i].BorderWidth = 3;
                Series[i].Font = new Font("Times", (float)(10));
                chart_NodePoint.Series.Add(Series[i]);
            }
            // Each limit line's visibility follows its checkbox; Bias_Min is looked up only when
            // it was created.
            chart_NodePoint.Series["Bias_Max"].Enabled = chk_maxLimitLine.Checked;

            if (size == 2)
            {
                chart_NodePoint.Series["Bias_Min"].Enabled = chk_minLimitLine.Checked;
            }
            #endregion
        }
    }
}
