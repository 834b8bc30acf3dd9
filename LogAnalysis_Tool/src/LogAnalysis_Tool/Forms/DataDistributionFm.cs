/*
 * Builds the per-node distribution chart for the selected test item across the loaded logs, and
 * fills list_FailBox with the logs that break a node's limit. A background-worker handler sends
 * progress messages to the statistics form, renews thresholds and averages, and refreshes the file
 * count. SetPntColor colours single points by item. RxDiff_Proc and TxDiff_Proc draw a max and a
 * min point per grid node and colour them by runs of neighbouring nodes over their limit. The
 * GetFailFiles helpers share one entry format, "TP[n],   name", and skip duplicates and logs whose
 * data_fmt_ok is false. Shared state includes m_st.m_AllLogs keyed by full file name, m_RadioIdx
 * for the selected item, limits in GBV.m_TestItemInfo, and m_max_fail_pnts, which both Diff
 * procedures clear and refill on each call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Timers;
using LogAnalysisTool_Lib.Func;
using System.Windows.Forms.DataVisualization.Charting;

namespace LogAnalysis_Tool.Forms
{
    public partial class DataDistributionFm : Form
    {
        /// <summary>
        /// Runs as a BackgroundWorker DoWork handler for the item in m_RadioIdx. It brackets the
        /// refresh with WM_USER + 5 messages to the statistics form, whose wParam carries a
        /// progress-bar enum value: ChartUpdate and then ChartUpdate-1 before the work, and
        /// ChartUpdate again once the file count is updated.
        /// </summary>
        private void bw_DoWorkChartUpdate(object sender, DoWorkEventArgs e)
        {
            // An item with no per-node results does nothing at all: no messages are sent, and
            // thresholds and the file count are left as they were.
            if (m_st.m_Res_byNode[m_RadioIdx].Count() > 0)
            {
                // SendMessage is synchronous, so each call returns only after the statistics form
                // has handled the message.
                Win32API.SendMessage(GBV.StatisticsFormHandle, WM_MSG.WM_USER + 5, (IntPtr)(Enum_StatisticsFormProcessBarNum.ChartUpdate), IntPtr.Zero);
                Win32API.SendMessage(GBV.StatisticsFormHandle, WM_MSG.WM_USER + 5, (IntPtr)(Enum_StatisticsFormProcessBarNum.ChartUpdate-1), IntPtr.Zero);
                // m_Time is reset and started here so that it covers only the threshold renewal
                // and the average step. It is then restarted to time the DoEvents call on its own.
                m_st.m_Time.Reset();
                m_st.m_Time.Start();
                // Thresholds for the selected item are renewed before Avg_Change_Action runs,
                // keeping that call order.
                Renew_Node_Threshold(m_RadioIdx, false);
                Avg_Change_Action();
                m_st.m_Time.Stop();
                m_st.m_Time.Restart();
                Application.DoEvents();
                m_st.m_Time.Stop();
                // The main form's file count is refreshed for the same item index once the chart
                // work has finished.
                m_Form.UpdataFileCount(m_RadioIdx);
                Win32API.SendMessage(GBV.StatisticsFormHandle, WM_MSG.WM_USER + 5, (IntPtr)(Enum_StatisticsFormProcessBarNum.ChartUpdate), IntPtr.Zero);
            }
        }

        /// <summary>
        /// Colours one chart point from its node value, the node's dmin/davg/dmax, and over_cnts, a
        /// count that is compared against the item's tolerance. Red marks a value over the limit
        /// with the count beyond the tolerance, Chocolate a value over the limit within the
        /// tolerance, Green a value inside the limit, and Olive items that have no pass rule here.
        /// </summary>
        private void SetPntColor(Enum_KeyName idx, NodeDesc node, List<LogList> _list, double nodeVal, int over_cnts, ref DataPoint newDP)
        {
            // A FastPoint series keeps whatever colour newDP already has, because the method
            // returns before any case is chosen.
            if (m_pnt_type == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastPoint)
            {
                return;
            }
            switch (idx)
            {
                // RawDataMax checks two sides. davg picks the side: a value above davg is tested
                // against dmax, and a value at or below davg is tested against dmin. A value
                // between dmin and dmax is Green on either side.
                case Enum_KeyName.Uniformity_RawDataMax:
                    if (nodeVal > node.davg)
                    {
                        if (nodeVal > node.dmax)
                        {
                            // The low 16 bits of Tol hold the allowance for values above dmax. For
                            // example, with Tol 0x00030002 the upper allowance is 2, so over_cnts
                            // 3 gives Red and 2 gives Chocolate. The value 99999 forces Red
                            // whatever the tolerance is.
                            if (over_cnts > (GBV.m_TestItemInfo[idx].Tol & 0xFFFF) || (over_cnts == 99999))
                            {
                                newDP.Color = Color.Red;
                            }
                            else
                            {
                                newDP.Color = Color.Chocolate;
                            }
                        }
                        else
                        {
                            newDP.Color = Color.Green;
                        }
                    }
                    else
                    {
                        if (nodeVal < node.dmin)
                        {
                            // The high 16 bits of Tol hold the allowance for values below dmin.
                            // With Tol 0x00030002 the lower allowance is 3, so over_cnts 4 gives
                            // Red and 3 gives Chocolate.
                            if (over_cnts > ((GBV.m_TestItemInfo[idx].Tol & 0xFFFF0000) >> 16) || (over_cnts == 99999))
                            {
                                newDP.Color = Color.Red;
                            }
                            else
                            {
                                newDP.Color = Color.Chocolate;
                            }
                        }
                        else
                        {
                            newDP.Color = Color.Green;
                        }
                    }
                    break;
                case Enum_KeyName.Uniformity_TxDiff:
                case Enum_KeyName.Uniformity_RxDiff:
                    // TxDiff and RxDiff use a plain dmax test here. Their neighbour-run colouring
                    // happens in TxDiff_Proc and RxDiff_Proc, which set point colours themselves.
                    if (nodeVal > node.dmax)
                    {
                        newDP.Color = Color.Red;
                    }
                    else
                    {
                        newDP.Color = Color.Green;
                    }
                    break;
                case Enum_KeyName.Uniformity_Win1:
                case Enum_KeyName.MicroOpen_RXDelta:
                case Enum_KeyName.Uniformity_Win2:
                    if (nodeVal > node.dmax)
                    {
                        // For these items the whole Tol is one allowance count. For example, Tol 5
                        // makes over_cnts 6 Red and over_cnts 5 Chocolate, the same threshold
                        // GetFailFiles_Win1_Win2_RxDelta_using applies.
                        if (over_cnts > GBV.m_TestItemInfo[idx].Tol)
                        {
                            newDP.Color = Color.Red;
                        }
                        else
                        {
                            newDP.Color = Color.Chocolate;
                        }
                    }
                    else
                    {
                        newDP.Color = Color.Green;
                    }
                    break;
                case Enum_KeyName.Open_Normal:
                    // The Open items are inverted: only a value above dmax is Green, and a value
                    // equal to dmax is already Red. GetFailFiles lists logs with the same "at or
                    // below dmax" test.
                    if (nodeVal > node.dmax)
                    {
                        newDP.Color = Color.Green;
                    }
                    else
                    {
                        newDP.Color = Color.Red;
                    }
                    break;
                case Enum_KeyName.Open_Avg:
                    if (nodeVal > node.dmax)
                    {
                        newDP.Color = Color.Green;
                    }
                    else
                    {
                        newDP.Color = Color.Red;
                    }
                    break;
                case Enum_KeyName.Uniformity_Golden:
                case Enum_KeyName.Uniformity_RawDataMin:
                    // These two items are never judged: every point is Olive, and GetFailFiles
                    // returns early for them.
                    newDP.Color = Color.Olive;
                    break;
                case Enum_KeyName.Short_XDiff:
                case Enum_KeyName.Short_YDiff:
                    // The IC type is read from the first log in m_AllLogs only, so at least one
                    // log must be loaded. Every point is judged by that single log's type.
                    var filepath = m_st.m_AllLogs.Keys.ElementAt(0);
                    var lContent = m_st.m_AllLogs[filepath];
                    // For the listed IC types the Short diff points are drawn Olive and not
                    // judged. GetFailFiles skips the same list of types.
                    if (lContent.ICType == "ILI2312" ||
                        lContent.ICType == "ILI2315" ||
                        lContent.ICType == "ILI2510" ||
                        lContent.ICType == "ILI2511" ||
                        lContent.ICType == "ILI2712")
                        newDP.Color = Color.Olive;
                    else if (nodeVal > node.dmax)
                        newDP.Color = Color.Red;
                    else
                        newDP.Color = Color.Green;
                    break;
                default:
                    // Any other item is Red above dmax and Green otherwise, with no tolerance
                    // count involved.
                    if (nodeVal > node.dmax)
                    {
                        newDP.Color = Color.Red;
                    }
                    else
                    {
                        newDP.Color = Color.Green;
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds one log to the fail list. full_fn must be a key in m_AllLogs. The Contains check
        /// keeps one entry per log even when that log breaks the limit at many nodes. A log whose
        /// data_fmt_ok is false is never listed.
        /// </summary>
        private void GetFailFiles_Diff_using(int tp_idx, string full_fn, string fn)
        {
            string msg_item = "";
            msg_item = string.Format("TP[{0}],   {1}", tp_idx, fn);

            if (!list_FailBox.Items.Contains(msg_item) && m_st.m_AllLogs[full_fn].data_fmt_ok)
            {
                list_FailBox.Items.Add(msg_item);
            }
        }
        
        /// <summary>
        /// Lists the file only when its failing-point count is strictly greater than the whole Tol.
        /// For example, with Tol 2, three failing points list it and two do not.
        /// </summary>
        private void GetFailFiles_Win1_Win2_RxDelta_using(Enum_KeyName idx, string file, int fail_pnts)
        {
            if (fail_pnts > GBV.m_TestItemInfo[idx].Tol)
            {
                string msg_item = string.Format("TP[{0}],   {1}", m_st.m_AllLogs[file].tp_idx, m_st.m_AllLogs[file].fn);
                if (!list_FailBox.Items.Contains(msg_item) && m_st.m_AllLogs[file].data_fmt_ok)
                {
                    list_FailBox.Items.Add(msg_item);
                }
            }
        }

        /// <summary>
        /// Checks the two counts against the two 16-bit halves of the Uniformity_RawDataMax
        /// tolerance, max against the low half and min against the high half. Either check alone
        /// can list the file, and a second match is dropped by the Contains test.
        /// </summary>
        private void GetFailFiles_UniRawData_using(string file, int max_fail_pnts, int min_fail_pnts)
        {
            // Example: with Tol 0x00040001, max_fail_pnts 2 exceeds 1 and lists the file, while
            // min_fail_pnts needs 5 or more to do so.
            if (max_fail_pnts > (GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Tol & 0x0000FFFF))
            {
                string msg_item = string.Format("TP[{0}],   {1}", m_st.m_AllLogs[file].tp_idx, m_st.m_AllLogs[file].fn);
                if (!list_FailBox.Items.Contains(msg_item) && m_st.m_AllLogs[file].data_fmt_ok)
                {
                    list_FailBox.Items.Add(msg_item);
                }
            }
            if (min_fail_pnts > ((GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Tol & 0xFFFF0000) >> 16))
            {
                string msg_item = string.Format("TP[{0}],   {1}", m_st.m_AllLogs[file].tp_idx, m_st.m_AllLogs[file].fn);
                if (!list_FailBox.Items.Contains(msg_item) && m_st.m_AllLogs[file].data_fmt_ok)
                {
                    list_FailBox.Items.Add(msg_item);
                }
            }
        }

        /// <summary>
        /// Lists every log whose value at this node breaks the node's limit. CMMP_dep and CMML_max
        /// fail at or below dmax, as SetPntColor draws them, Xtalk fails outside dmin..dmax, and
        /// every other item fails above dmax. Neighbour tolerance is not used here.
        /// </summary>
        private void GetFailFiles(List<LogList> _list, NodeDesc node)
        {
            // These items are drawn Olive by SetPntColor and have no pass rule, so no log is
            // listed for them.
            if(m_RadioIdx == Enum_KeyName.Uniformity_Golden || m_RadioIdx == Enum_KeyName.Uniformity_RawDataMin)
            {
                return;
            }

            if (m_RadioIdx == Enum_KeyName.Short_XDiff || m_RadioIdx == Enum_KeyName.Short_YDiff)
            {
                // As in SetPntColor, the IC type of the first loaded log decides whether Short
                // diff items are checked at all.
                var filepath = m_st.m_AllLogs.Keys.ElementAt(0);
                var lContent = m_st.m_AllLogs[filepath];
                if (lContent.ICType == "ILI2312" ||
                    lContent.ICType == "ILI2315" ||
                    lContent.ICType == "ILI2510" ||
                    lContent.ICType == "ILI2511" ||
                    lContent.ICType == "ILI2712")
                    return;
            }
            string msg_item = "";
            // Each entry of _list is one log's value at this node. Its full_fn must be a key in
            // m_AllLogs, because the file name and the data_fmt_ok flag are read from there.
            foreach (var _l in _list)
            {
                msg_item = "";
                if (m_RadioIdx == Enum_KeyName.Open_Normal || m_RadioIdx == Enum_KeyName.Open_Avg)
                {
                    if (_l.dVal <= node.dmax)
                    {
                        msg_item = string.Format("TP[{0}],   {1}", _l.tp_idx, m_st.m_AllLogs[_l.full_fn].fn);
                        if (!list_FailBox.Items.Contains(msg_item) && m_st.m_AllLogs[_l.full_fn].data_fmt_ok)
                        {
                            list_FailBox.Items.Add(msg_item);
                        }
                    }
                }
                else if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                {
                    // RawDataMax lists a log on either side of the range. Unlike SetPntColor, no
                    // tolerance count applies here, so a single value outside dmin..dmax is
                    // enough.
                    if (_l.dVal > node.dmax || _l.dVal < node.dmin)
                    {
                        msg_item = string.Format("TP[{0}],   {1}", _l.tp_idx, m_st.m_AllLogs[_l.full_fn].fn);
                        if (!list_FailBox.Items.Contains(msg_item) && m_st.m_AllLogs[_l.full_fn].data_fmt_ok)
                        {
                            list_FailBox.Items.Add(msg_item);
                        }
                    }
                }
                else
                {
                    if (_l.dVal > node.dmax)
                    {
                        msg_item = string.Format("TP[{0}],   {1}", _l.tp_idx, m_st.m_AllLogs[_l.full_fn].fn);
                        if (!list_FailBox.Items.Contains(msg_item) && m_st.m_AllLogs[_l.full_fn].data_fmt_ok)
                        {
                            list_FailBox.Items.Add(msg_item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the Rx grid column by column and builds one max point and one min point for each
        /// node that has data. Both points are coloured from the logs at that node. A value over
        /// dmax turns Red when the run of over-limit nodes through it, counted up and down the same
        /// column for the same log, reaches the tolerance. A value over a nonzero ceiling turns Red
        /// at once.
        /// </summary>
        private void RxDiff_Proc(Dictionary<int, OneNodeInfo> Ret_NodeInfo,
                                        Dictionary<int, NodeDesc> _NodeDesc,
                                        ref Series[] SeriesArray)
        {
            Double _xch = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RxDiff].Xch;
            Double _ych = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RxDiff].Ych;
            // Tol is used as the required run length, and also as how far the neighbour scan
            // reaches in each direction.
            Double _Xth = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RxDiff].Tol;
            Double _max_Ceiling = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RxDiff].Ceiling;
            // Both maps are rebuilt on every call. This method fills only m_max_fail_pnts, keyed
            // by file and node.
            m_max_fail_pnts.Clear();
            m_min_fail_pnts.Clear();
            // x is a compact position along the chart's X axis. It only advances when a node
            // yields points, so nodes without data leave no gap.
            int x = 0;

            for (int xcnt = 0; xcnt < _xch; xcnt++)
            {
                for (int ycnt = 0; ycnt < _ych; ycnt++)
                {
                    // Node indices are row-major. For example, with Xch 4 the node at column 1,
                    // row 2 is 2 * 4 + 1 = 9. Ret_NodeInfo must hold an entry for every index in
                    // the grid.
                    int node = ycnt * (int)_xch + xcnt;
                    bool Max_Monotone = true;
                    bool Min_Monotone = true;

                    if (Ret_NodeInfo[node]._list == null)
                    {
                        continue;
                    }
                    // Sorting high to low puts the node's maximum at index 0 and its minimum last.
                    // A non-null list must hold at least one entry, because _list[0] is read next.
                    var _list = Ret_NodeInfo[node]._list.OrderByDescending(NodeList => NodeList.dVal).ToList();
                    DataPoint newDPMax = new DataPoint(x, _list[0].dVal);
                    newDPMax.AxisLabel = x.ToString();
                    DataPoint newDPMin = new DataPoint(x, _list[_list.Count() - 1].dVal);
                    // The post-increment labels the min point with the same x as the max point and
                    // then moves on, so each node's pair shares one axis position.
                    newDPMin.AxisLabel = (x++).ToString();
                    // Every log at the node is checked, so files are listed and counts recorded
                    // for all of them. A colour change reaches the chart only for k 0, the max
                    // point, or the last k, the min point. With a single log only the max point is
                    // coloured.
                    for (int k = 0; k < _list.Count; k++)
                    {
                        // The key ties a count to one log at one node. ContainsKey keeps the first
                        // count stored for that pair.
                        string node_tp = _list[k].full_fn + "_" + node.ToString();

                        // A Ceiling of 0 turns this check off. Otherwise a value above both the
                        // ceiling and dmax is Red at once, and 99999 is stored in place of a run
                        // count, the value SetPntColor also treats as forced Red.
                        if ((_list[k].dVal > _max_Ceiling) && (_list[k].dVal > _NodeDesc[node].dmax) && (_max_Ceiling != 0))
                        {//greater than ceiling
                            if (k == 0)
                            {
                                newDPMax.Color = Color.Red;
                            }
                            else if (k == _list.Count - 1)
                            {
                                newDPMin.Color = Color.Red;
                            }
                            GetFailFiles_Diff_using(_list[k].tp_idx, _list[k].full_fn, m_st.m_AllLogs[_list[k].full_fn].fn);
                            if (!m_max_fail_pnts.ContainsKey(node_tp))
                            {
                                m_max_fail_pnts.Add(node_tp, 99999);
                            }
                        }
                        else
                        {
                            // UP and DN count consecutive nodes in this column, starting at the
                            // node itself, at which the same log is over that node's own dmax.
                            int UP_RankFail_Cnt = 0;
                            int DN_RankFail_Cnt = 0;
                            if (_list[k].dVal > _NodeDesc[node].dmax)
                            {
                                // The run flags are set again for each log. Once a run has
                                // started, a node below its limit or without data ends the run in
                                // that direction.
                                Max_Monotone = true;
                                Min_Monotone = true;
                                // With _tol 0 both directions test the node itself, so each count
                                // starts at 1. This is why 1 is taken off when the two counts are
                                // added.
                                for (int _tol = 0; _tol <= _Xth; _tol++)
                                {
                                    int shift_ynode = _tol * (int)_xch;//ydiff
                                    // The range check stops the upward scan at the top edge of the
                                    // column, and the check at 356 does the same for the downward
                                    // scan at row 0. Node indices therefore never leave the
                                    // column.
                                    if ((ycnt + _tol) < _ych)//compare yup+1 ~ yup
                                    {
                                        if (Ret_NodeInfo[node + shift_ynode]._list == null)
                                        {
                                            if (UP_RankFail_Cnt != 0)
                                            {
                                                Max_Monotone = false;
                                            }
                                        }
                                        else
                                        {
                                            // Single finds this log's entry among the neighbour's
                                            // logs. It throws unless the log appears there exactly
                                            // once, so a log present at this node must also be
                                            // present once at every neighbour that has data.
                                            int up_idx = Ret_NodeInfo[node + shift_ynode]._list.IndexOf(Ret_NodeInfo[node + shift_ynode]._list.Single(finf => finf.full_fn == _list[k].full_fn));
                                            if ((Ret_NodeInfo[node + shift_ynode]._list[up_idx].dVal > _NodeDesc[node + shift_ynode].dmax) && (Max_Monotone == true))
                                            {
                                                UP_RankFail_Cnt++;
                                            }
                                            else
                                            {
                                                if (UP_RankFail_Cnt != 0)
                                                {
                                                    Max_Monotone = false;
                                                }
                                            }
                                        }
                                    }

                                    if ((ycnt - _tol) >= 0)//compare ydown-1 ~ ydown
                                    {
                                        if (Ret_NodeInfo[node - shift_ynode]._list == null)
                                        {
                                            if (DN_RankFail_Cnt != 0)
                                            {
                                                Min_Monotone = false;
                                            }
                                            // continue only ends this _tol pass, since nothing
                                            // follows in the loop body.
                                            continue;
                                        }
                                        var m_idx = Ret_NodeInfo[node - shift_ynode]._list.IndexOf(
                                                        Ret_NodeInfo[node - shift_ynode]._list.Single(finf =>
                                                            finf.full_fn == _list[k].full_fn));
                                        if ((Ret_NodeInfo[node - shift_ynode]._list[m_idx].dVal > _NodeDesc[node - shift_ynode].dmax) && (Min_Monotone == true))
                                        {
                                            DN_RankFail_Cnt++;
                                        }
                                        else
                                        {
                                            if (DN_RankFail_Cnt != 0)
                                            {
                                                Min_Monotone = false;
                                            }
                                        }
                                    }
                                }
                                // With Tol 0 only the node itself is scanned. Each count becomes
                                // 2, RankFail_Cnt becomes 3, and 3 >= 0, so any value over dmax is
                                // Red.
                                if (_Xth == 0)
                                {
                                    UP_RankFail_Cnt++;
                                    DN_RankFail_Cnt++;
                                }
                            }
                            else
                            {
                                // A value at or below dmax skips the scan. Both counts stay 0,
                                // RankFail_Cnt becomes -1, and the point stays Green.
                                if (k == 0)
                                {
                                    newDPMax.Color = Color.Green;
                                }
                                else if (k == _list.Count - 1)
                                {
                                    newDPMin.Color = Color.Green;
                                }
                            }

                            // Worked example: Tol 2, node at row 3. Pass 0 gives UP 1, DN 1. Row 4
                            // is over, so UP becomes 2. Row 2 is not over, which ends the downward
                            // run. Row 5 is over, so UP becomes 3. RankFail_Cnt is 3 + 1 - 1 = 3,
                            // and 3 >= 2 gives Red.
                            int RankFail_Cnt = UP_RankFail_Cnt + DN_RankFail_Cnt - 1;
                            if (RankFail_Cnt >= _Xth)
                            {
                                if (k == 0)
                                {
                                    newDPMax.Color = Color.Red;
                                }
                                else if (k == _list.Count - 1)
                                {
                                    newDPMin.Color = Color.Red;
                                }
                                GetFailFiles_Diff_using(_list[k].tp_idx, _list[k].full_fn, m_st.m_AllLogs[_list[k].full_fn].fn);
                                if (!m_max_fail_pnts.ContainsKey(node_tp))
                                {
                                    m_max_fail_pnts.Add(node_tp, RankFail_Cnt);
                                }
                            }
                            else if ((UP_RankFail_Cnt != 0) || (DN_RankFail_Cnt != 0))
                            {
                                if (k == 0)
                                {
                                    newDPMax.Color = Color.Chocolate;
                                }
                                else if (k == _list.Count - 1)
                                {
                                    newDPMin.Color = Color.Chocolate;
                                }
                                if (!m_max_fail_pnts.ContainsKey(node_tp))
                                {
                                    m_max_fail_pnts.Add(node_tp, RankFail_Cnt);
                                }
                            }
                        }
                    }
                    // In fail-only mode, points that are not Red are left out entirely, so a node
                    // whose points are both not Red adds nothing to the chart.
                    if (m_OnlyListFailData)
                    {
                        if (newDPMin.Color == Color.Red)
                        {
                            SeriesArray[0].Points.Add(newDPMin);
                        }
                        if (newDPMax.Color == Color.Red)
                        {
                            SeriesArray[1].Points.Add(newDPMax);
                        }
                    }
                    else
                    {
                        SeriesArray[0].Points.Add(newDPMax);
                        SeriesArray[1].Points.Add(newDPMin);
                    }
                }
            }
        }

        /// <summary>
        /// Works like RxDiff_Proc, but walks the grid row by row and measures runs left and right
        /// along the same row. The X position of each point is the node index itself, so nodes
        /// without data leave gaps on the axis.
        /// </summary>
        private void TxDiff_Proc(Dictionary<int, OneNodeInfo> Ret_NodeInfo,
                                        Dictionary<int, NodeDesc> _NodeDesc,
                                        ref Series[] SeriesArray)
        {
            Double _xch = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_TxDiff].Xch;
            Double _ych = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_TxDiff].Ych;
            Double _Xth = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_TxDiff].Tol;
            Double _max_Ceiling = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_TxDiff].Ceiling;
            m_max_fail_pnts.Clear();
            m_min_fail_pnts.Clear();
            // The row-major walk matches the node numbering, so points come out in increasing node
            // order.
            for (int ycnt = 0; ycnt < _ych; ycnt++)
            {
                for (int xcnt = 0; xcnt < _xch; xcnt++)
                {
                    int node = ycnt * (int)_xch + xcnt;
                    bool Max_Monotone = true;
                    bool Min_Monotone = true;

                    if (Ret_NodeInfo[node]._list == null)
                    {
                        continue;
                    }
                    var _list = Ret_NodeInfo[node]._list.OrderByDescending(NodeList => NodeList.dVal).ToList();
                    // The max and min points share the node index as both their X value and their
                    // axis label.
                    DataPoint newDPMax = new DataPoint(node, _list[0].dVal);
                    newDPMax.AxisLabel = node.ToString();
                    DataPoint newDPMin = new DataPoint(node, _list[_list.Count() - 1].dVal);
                    newDPMin.AxisLabel = node.ToString();
                    for (int k = 0; k < _list.Count; k++)
                    {
                        string node_tp = _list[k].full_fn + "_" + node.ToString();

                        if ((_list[k].dVal > _max_Ceiling) && (_list[k].dVal > _NodeDesc[node].dmax) && (_max_Ceiling != 0))
                        {//greater than ceiling
                            if (k == 0)
                            {
                                newDPMax.Color = Color.Red;
                            }
                            else if (k == _list.Count - 1)
                            {
                                newDPMin.Color = Color.Red;
                            }
                            GetFailFiles_Diff_using(_list[k].tp_idx, _list[k].full_fn, m_st.m_AllLogs[_list[k].full_fn].fn);
                            if (!m_max_fail_pnts.ContainsKey(node_tp))
                            {
                                m_max_fail_pnts.Add(node_tp, 99999);
                            }
                        }
                        else
                        {
                            int R_RankFail_Cnt = 0;
                            int L_RankFail_Cnt = 0;
                            if (_list[k].dVal > _NodeDesc[node].dmax)
                            {
                                Max_Monotone = true;
                                Min_Monotone = true;
                                // The shift is a plain index step along the row. The checks on
                                // xcnt keep the scan inside the row, so it never wraps into the
                                // row before or after.
                                for (int _tol = 0; _tol <= _Xth; _tol++)
                                {
                                    int shift_xnode = _tol;//xdiff
                                    if ((xcnt + _tol) < _xch)//xdiff compare xr+1 ~ xr
                                    {
                                        if (Ret_NodeInfo[node + shift_xnode]._list == null)
                                        {
                                            if (R_RankFail_Cnt != 0)
                                            {
                                                Max_Monotone = false;
                                            }
                                        }
                                        else
                                        {
                                            // As in the column scan, Single requires this log to
                                            // appear exactly once at each right neighbour that has
                                            // data. The check at 549 needs the same for each left
                                            // neighbour.
                                            var r_idx = Ret_NodeInfo[node + shift_xnode]._list.IndexOf(Ret_NodeInfo[node + shift_xnode]._list.Single(finf => finf.full_fn == _list[k].full_fn));
                                            if ((Ret_NodeInfo[node + shift_xnode]._list[r_idx].dVal > _NodeDesc[node + shift_xnode].dmax) && (Max_Monotone == true))
                                            {
                                                R_RankFail_Cnt++;
                                            }
                                            else
                                            {
                                                if (R_RankFail_Cnt != 0)
                                                {
                                                    Max_Monotone = false;
                                                }
                                            }
                                        }
                                    }

                                    if ((xcnt - _tol) >= 0)//xdiff compare xl-1 ~ xl
                                    {
                                        if (Ret_NodeInfo[node - shift_xnode]._list == null)
                                        {
                                            if (L_RankFail_Cnt != 0)
                                            {
                                                Min_Monotone = false;
                                            }
                                        }
                                        else
                                        {
                                            var l_idx = Ret_NodeInfo[node - shift_xnode]._list.IndexOf(Ret_NodeInfo[node - shift_xnode]._list.Single(finf => finf.full_fn == _list[k].full_fn));
                                            if ((Ret_NodeInfo[node - shift_xnode]._list[l_idx].dVal > _NodeDesc[node - shift_xnode].dmax) && (Min_Monotone == true))
                                            {
                                                L_RankFail_Cnt++;
                                            }
                                            else
                                            {
                                                if (L_RankFail_Cnt != 0)
                                                {
                                                    Min_Monotone = false;
                                                }
                                            }
                                        }
                                    }
                                }
                                // With Tol 0 any value over dmax reaches a count of 3, which is at
                                // least 0, so it is Red.
                                if (_Xth == 0)
                                {
                                    R_RankFail_Cnt++;
                                    L_RankFail_Cnt++;
                                }
                            }
                            else
                            {
                                if (k == 0)
                                {
                                    newDPMax.Color = Color.Green;
                                }
                                else if (k == _list.Count - 1)
                                {
                                    newDPMin.Color = Color.Green;
                                }
                            }

                            // Each count includes the node itself through _tol 0, so 1 is taken
                            // off. For example, R 2 and L 2 give 3, which is Red when Tol is 3 or
                            // less.
                            int RankFail_Cnt = R_RankFail_Cnt + L_RankFail_Cnt - 1;
                            if (RankFail_Cnt >= _Xth)
                            {
                                if (k == 0)
                                {
                                    newDPMax.Color = Color.Red;
                                }
                                else if (k == _list.Count - 1)
                                {
                                    newDPMin.Color = Color.Red;
                                }
                                GetFailFiles_Diff_using(_list[k].tp_idx, _list[k].full_fn, m_st.m_AllLogs[_list[k].full_fn].fn);
                                if (!m_max_fail_pnts.ContainsKey(node_tp))
                                {
                                    m_max_fail_pnts.Add(node_tp, RankFail_Cnt);
                                }
                            }
                            else if ((R_RankFail_Cnt != 0) || (L_RankFail_Cnt != 0))
                            {
                                if (k == 0)
                                {
                                    newDPMax.Color = Color.Chocolate;
                                }
                                else if (k == _list.Count - 1)
                                {
                                    newDPMin.Color = Color.Chocolate;
                                }
                                if (!m_max_fail_pnts.ContainsKey(node_tp))
                                {
                                    m_max_fail_pnts.Add(node_tp, RankFail_Cnt);
                                }
                            }
                        }
                    }
                    // Fail-only mode keeps just the Red points. Otherwise the max point goes to
                    // series 0 and the min point to series 1.
                    if (m_OnlyListFailData)
                    {
                        if (newDPMax.Color == Color.Red)
                        {
                            SeriesArray[0].Points.Add(newDPMax);
                        }
                        if (newDPMin.Color == Color.Red)
                        {
                            SeriesArray[1].Points.Add(newDPMin);
                        }
                    }
                    else
                    {
                        SeriesArray[0].Points.Add(newDPMax);
                        SeriesArray[1].Points.Add(newDPMin);
                    }
                }
            }
        }
    }
}
