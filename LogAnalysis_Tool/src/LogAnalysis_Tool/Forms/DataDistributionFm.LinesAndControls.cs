/*
 * Draws the reference lines (average, maximum, minimum, ceiling or threshold) on the per-node
 * chart and wires the form's display controls to redraws. Draw_ThrLine picks how many line series
 * a test item gets, fills them from per-node statistics and the item's ceiling, then names,
 * colours and shows or hides them from the line checkboxes. Avg_Change_Action reads the owner
 * form's radio buttons and the GBV flags to choose which node-info and threshold dictionaries from
 * m_st go to ShowPointChart. Most handlers here (radio changes, line checkboxes, menu items, the
 * Set button) end by calling it, and then ListFiletoBox once results exist. The list boxes are
 * owner-drawn, and double-clicking an entry loads the matching log into the owner form's log tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using LogAnalysisTool_Lib.Func;

namespace LogAnalysis_Tool.Forms
{
    public partial class DataDistributionFm : Form
    {
        /// <summary>
        /// Adds between zero and four line series to chart_NodePoint for test item idx, built from
        /// dic_data (node key to NodeDesc with davg, dmax and dmin). It only adds series and never
        /// removes earlier ones, and the lookups by name at the end assume the chart holds one
        /// series per name.
        /// </summary>
        private void Draw_ThrLine(Dictionary<int, NodeDesc> dic_data, Enum_KeyName idx)
        {
            // num is the number of line series. Uniformity_RawDataMax gets 4 (Avg, Max, Min,
            // Ceiling), Uniformity_TxDiff and Uniformity_RxDiff get 3, and the four short leakage
            // keys get 1. Short_XDiff and Short_YDiff get 1 for the listed IC types and 0
            // otherwise, and every other item, Open_Normal included, gets 2.
            int num = 0;
            double ceiling = GBV.m_TestItemInfo[idx].Ceiling;
            if (idx == Enum_KeyName.Uniformity_RawDataMax)
            {
                num = 4;
                // For RawDataMax the ceiling is a percentage turned into a multiplier that is
                // later applied to each node's average: a ceiling of 20 becomes 1.2, so a node
                // with davg 500 gets a ceiling point at 600.
                ceiling = ceiling / 100.0 + 1.0;
            }
            else
            {
                if (idx == Enum_KeyName.Open_Normal)
                {
                    num = 2;
                }
                else
                {
                    if (idx == Enum_KeyName.Uniformity_TxDiff || idx == Enum_KeyName.Uniformity_RxDiff)
                    {
                        num = 3;
                    }
                    else if (idx != Enum_KeyName.Short_XSLK && idx != Enum_KeyName.Short_XLK && idx != Enum_KeyName.Short_YSLK && idx != Enum_KeyName.Short_YLK)
                    {
                        if (idx == Enum_KeyName.Short_XDiff || idx == Enum_KeyName.Short_YDiff)
                        {
                            if (GBV.m_UsedThr.ICType == "ILI2312" || GBV.m_UsedThr.ICType == "ILI2315" || GBV.m_UsedThr.ICType == "ILI2510" || GBV.m_UsedThr.ICType == "ILI2511" || GBV.m_UsedThr.ICType == "ILI2712")
                            {
                                num = 1;
                            }
                            else
                            {
                                num = 0;
                            }
                        }
                        else
                        {
                            num = 2;
                        }
                    }
                    else
                    {
                        num = 1;
                    }
                }
            }
            // Zero series means nothing is drawn, which happens for Short_XDiff and Short_YDiff on
            // IC types outside the list.
            if (num == 0)
            {
                return;
            }
            Series[] array = new Series[num];
            // Each series is created empty as a FastLine with IsXValueIndexed off, so points are
            // placed at their own X values rather than their insertion index.
            for (int i = 0; i < num; i++)
            {
                array[i] = new Series("");
                array[i].ChartType = SeriesChartType.FastLine;
                array[i].Points.SuspendUpdates();
                array[i].IsXValueIndexed = false;
                array[i].Points.Clear();
            }
            // TxDiff data is keyed in row-major order (row * xch + column) but plotted column by
            // column at consecutive X values. With xch 3 and ych 2 the keys visited are 0, 3, 1,
            // 4, 2, 5 at X 0 to 5. Every key from 0 to xch*ych-1 must exist in dic_data, or the
            // indexer throws.
            if (idx == Enum_KeyName.Uniformity_TxDiff)
            {
                int xch = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_TxDiff].Xch;
                int ych = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_TxDiff].Ych;
                int num2 = 0;
                for (int j = 0; j < xch; j++)
                {
                    int num3 = 0;
                    while (num3 < ych)
                    {
                        int key = num3 * xch + j;
                        // Series 0 gets the node average, series 1 the maximum and series 2 a flat
                        // line at the ceiling, matching the Avg, Max, Ceiling naming below.
                        DataPoint dataPoint = new DataPoint(num2, dic_data[key].davg);
                        dataPoint.AxisLabel = num2.ToString();
                        array[0].Points.Add(dataPoint);
                        dataPoint = new DataPoint(num2, dic_data[key].dmax);
                        dataPoint.AxisLabel = num2.ToString();
                        array[1].Points.Add(dataPoint);
                        dataPoint = new DataPoint(num2, ceiling);
                        dataPoint.AxisLabel = num2.ToString();
                        array[2].Points.Add(dataPoint);
                        num2++;
                        num3++;
                    }
                }
            }
            else
            {
                // All other items plot each dictionary entry at X equal to its node key, in the
                // dictionary's enumeration order.
                foreach (KeyValuePair<int, NodeDesc> item in dic_data)
                {
                    // Four series only arise for Uniformity_RawDataMax, filled as Avg, Max, Min
                    // and a per-node ceiling.
                    if (num == 4)
                    {
                        DataPoint dataPoint2 = new DataPoint(item.Key, item.Value.davg);
                        // In percentage mode the Avg line is pinned to 0 and the other lines show
                        // percent deviation from the node average.
                        if (idx == Enum_KeyName.Uniformity_RawDataMax && m_show_percentage)
                        {
                            dataPoint2.SetValueY(0);
                        }
                        dataPoint2.AxisLabel = item.Key.ToString();
                        array[0].Points.Add(dataPoint2);
                        dataPoint2 = new DataPoint(item.Key, item.Value.dmax);
                        if (idx == Enum_KeyName.Uniformity_RawDataMax && m_show_percentage)
                        {
                            double num4 = 0.0;
                            // Deviation is (dmax - davg) / davg * 100, passed through
                            // GBV.MathRound2: davg 200 and dmax 230 give 15. A zero average would
                            // divide by zero, so the raw value times 100 is used instead.
                            num4 = ((item.Value.davg != 0.0) ? GBV.MathRound2((item.Value.dmax - item.Value.davg) / item.Value.davg * 100.0) : (item.Value.dmax * 100.0));
                            dataPoint2.SetValueY(num4);
                        }
                        dataPoint2.AxisLabel = item.Key.ToString();
                        array[1].Points.Add(dataPoint2);
                        dataPoint2 = new DataPoint(item.Key, item.Value.dmin);
                        if (idx == Enum_KeyName.Uniformity_RawDataMax && m_show_percentage)
                        {
                            double num5 = 0.0;
                            // The same deviation for the minimum: davg 200 and dmin 180 give -10.
                            num5 = ((item.Value.davg != 0.0) ? GBV.MathRound2((item.Value.dmin - item.Value.davg) / item.Value.davg * 100.0) : (item.Value.dmin * 100.0));
                            dataPoint2.SetValueY(num5);
                        }
                        dataPoint2.AxisLabel = item.Key.ToString();
                        array[2].Points.Add(dataPoint2);
                        // The ceiling line follows each node's own average times the multiplier.
                        // In percentage mode, with a nonzero average, it becomes the flat original
                        // percentage, e.g. 1.2 gives (240 - 200) / 200 * 100 = 20.
                        double num6 = item.Value.davg * ceiling;
                        dataPoint2 = new DataPoint(item.Key, num6);
                        if (idx == Enum_KeyName.Uniformity_RawDataMax && m_show_percentage)
                        {
                            double num7 = 0.0;
                            num7 = ((item.Value.davg != 0.0) ? GBV.MathRound2((num6 - item.Value.davg) / item.Value.davg * 100.0) : (num6 * 100.0));
                            dataPoint2.SetValueY(num7);
                        }
                        dataPoint2.AxisLabel = item.Key.ToString();
                        array[3].Points.Add(dataPoint2);
                        continue;
                    }
                    // Three series here means Uniformity_RxDiff, since TxDiff took the column-wise
                    // branch above: average, maximum and a flat ceiling.
                    if (num == 3)
                    {
                        DataPoint dataPoint3 = new DataPoint(item.Key, item.Value.davg);
                        dataPoint3.AxisLabel = item.Key.ToString();
                        array[0].Points.Add(dataPoint3);
                        dataPoint3 = new DataPoint(item.Key, item.Value.dmax);
                        dataPoint3.AxisLabel = item.Key.ToString();
                        array[1].Points.Add(dataPoint3);
                        dataPoint3 = new DataPoint(item.Key, ceiling);
                        dataPoint3.AxisLabel = item.Key.ToString();
                        array[2].Points.Add(dataPoint3);
                        continue;
                    }
                    // Two series carry only average and maximum, with no ceiling.
                    if (num == 2)
                    {
                        DataPoint dataPoint4 = new DataPoint(item.Key, item.Value.davg);
                        dataPoint4.AxisLabel = item.Key.ToString();
                        array[0].Points.Add(dataPoint4);
                        dataPoint4 = new DataPoint(item.Key, item.Value.dmax);
                        dataPoint4.AxisLabel = item.Key.ToString();
                        array[1].Points.Add(dataPoint4);
                        continue;
                    }
                    // A single series carries only the node maximum.
                    if (num == 1)
                    {
                        DataPoint dataPoint5 = new DataPoint(item.Key, item.Value.dmax);
                        dataPoint5.AxisLabel = item.Key.ToString();
                        array[0].Points.Add(dataPoint5);
                    }
                }
            }
            // Names and colours are assigned in the same index order the series were filled, so
            // index 0 is always the average when there are two or more series. The ceiling is a
            // grey dashed line.
            string text = "";
            for (int k = 0; k < num; k++)
            {
                if (num == 4)
                {
                    if (k == 0)
                    {
                        text = "Avg";
                        array[k].Color = Color.Goldenrod;
                    }
                    else if (k == 1)
                    {
                        text = "Max";
                        array[k].Color = Color.Blue;
                    }
                    else if (k == 2)
                    {
                        text = "Min";
                        array[k].Color = Color.MediumPurple;
                    }
                    else
                    {
                        text = "Ceiling";
                        array[k].Color = Color.Gray;
                        array[k].BorderDashStyle = ChartDashStyle.Dash;
                    }
                }
                else if (num == 3)
                {
                    if (k == 0)
                    {
                        text = "Avg";
                        array[k].Color = Color.Goldenrod;
                    }
                    else if (k == 1)
                    {
                        text = "Max";
                        array[k].Color = Color.Blue;
                    }
                    else if (k == 2)
                    {
                        text = "Ceiling";
                        array[k].Color = Color.Gray;
                        array[k].BorderDashStyle = ChartDashStyle.Dash;
                    }
                }
                else if (num == 2)
                {
                    if (k == 0)
                    {
                        text = "Avg";
                        array[k].Color = Color.Goldenrod;
                    }
                    else if (k == 1)
                    {
                        text = "Max";
                        array[k].Color = Color.Blue;
                    }
                }
                else if (num == 1)
                {
                    // The single series is named Max for the two Diff items and Threshold for all
                    // others.
                    if (idx == Enum_KeyName.Uniformity_TxDiff || idx == Enum_KeyName.Uniformity_RxDiff)
                    {
                        text = "Max";
                        array[k].Color = Color.Blue;
                    }
                    else
                    {
                        text = "Threshold";
                        array[k].Color = Color.Goldenrod;
                    }
                }
                // The name is the key that the visibility code below and Chk_Line_CheckedChanged
                // use to find the series again.
                array[k].Name = text;
                array[k].IsValueShownAsLabel = false;
                // Every line gets width 3 and a Times 10 pt font, and value labels are turned off.
                array[k].BorderWidth = 3;
                array[k].Font = new Font("Times", 10f);
                chart_NodePoint.Series.Add(array[k]);
            }
            // With two or more series, visibility mirrors the Avg and Max checkboxes. Ceiling
            // follows its checkbox for three or four series, and Min only exists with four.
            if (num != 1)
            {
                chart_NodePoint.Series["Avg"].Enabled = chk_avgLine.Checked;
                chart_NodePoint.Series["Max"].Enabled = chk_maxLine.Checked;
                if (num == 3)
                {
                    chart_NodePoint.Series["Ceiling"].Enabled = chk_ceilingLine.Checked;
                }
                if (num == 4)
                {
                    chart_NodePoint.Series["Ceiling"].Enabled = chk_ceilingLine.Checked;
                    chart_NodePoint.Series["Min"].Enabled = chk_minLine.Checked;
                }
            }
            else
            {
                // For the listed IC types the leakage Threshold line is set hidden and other
                // Threshold lines shown, before the chk_avgLine step below.
                if (GBV.m_UsedThr.ICType == "ILI2312" || GBV.m_UsedThr.ICType == "ILI2315" || GBV.m_UsedThr.ICType == "ILI2510" || GBV.m_UsedThr.ICType == "ILI2511" || GBV.m_UsedThr.ICType == "ILI2712")
                {
                    if (idx == Enum_KeyName.Short_XLK || idx == Enum_KeyName.Short_XSLK || idx == Enum_KeyName.Short_YSLK || idx == Enum_KeyName.Short_YLK)
                    {
                        chart_NodePoint.Series["Threshold"].Enabled = false;
                    }
                    else
                    {
                        chart_NodePoint.Series["Threshold"].Enabled = true;
                    }
                }
                // A Threshold line ends up following chk_avgLine, since there is no separate
                // threshold checkbox. A single Max line follows chk_maxLine.
                if (idx != Enum_KeyName.Uniformity_TxDiff && idx != Enum_KeyName.Uniformity_RxDiff)
                {
                    chart_NodePoint.Series["Threshold"].Enabled = chk_avgLine.Checked;
                }
                else
                {
                    chart_NodePoint.Series["Max"].Enabled = chk_maxLine.Checked;
                }
            }
        }

        /// <summary>
        /// Recomputes thresholds for the selected item without the manual-set flag, redraws the
        /// chart, and lets pending UI messages run so the redraw paints. Only then does it ask the
        /// owner form to refresh its file count.
        /// </summary>
        public void UpdataNodeChart()
        {
            Renew_Node_Threshold(m_RadioIdx, false);
            Avg_Change_Action();
            Application.DoEvents();
            m_Form.UpdataFileCount(m_RadioIdx);
        }

        /// <summary>
        /// Chooses the node-info and threshold dictionaries for the selected item m_RadioIdx and
        /// hands them to ShowPointChart. It returns early while there are no by-node results, so it
        /// can be called before any analysis. The order of checks is by-node radio, by-block radio,
        /// by-log radio, block layout flag, then profile frame specs.
        /// </summary>
        public void Avg_Change_Action()
        {
            if (m_st.m_Res_byNode == null || m_st.m_Res_byNode.Count == 0)
            {
                return;
            }
            if (m_Form.rd_bynode.Checked)
            {
                // For the Diff items the node information comes from m_Res_NodeInfo_Diff: index 0
                // in by-node mode, 1 in by-block mode and 2 in the profile and layout cases
                // further down.
                if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                {
                    ShowPointChart(m_st.m_Res_NodeInfo_Diff[0][m_RadioIdx], m_st.m_Res_byNode[m_RadioIdx], m_RadioIdx, b_showLabel);
                }
                else
                {
                    ShowPointChart(m_st.m_Res_NodeInfo[m_RadioIdx], m_st.m_Res_byNode[m_RadioIdx], m_RadioIdx, b_showLabel);
                }
            }
            else if (m_Form.rd_byblock.Checked)
            {
                if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                {
                    ShowPointChart(m_st.m_Res_NodeInfo_Diff[1][m_RadioIdx], m_st.m_Res_byBlock[m_RadioIdx], m_RadioIdx, b_showLabel);
                }
                else if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax || m_RadioIdx == Enum_KeyName.Uniformity_Win1 || m_RadioIdx == Enum_KeyName.Uniformity_Win2 || m_RadioIdx == Enum_KeyName.MicroOpen_RXDelta)
                {
                    ShowPointChart(m_st.m_Res_NodeInfo[m_RadioIdx], m_st.m_Res_byBlock[m_RadioIdx], m_RadioIdx, b_showLabel);
                }
                else if (GBV.m_avgtype_second == AvgType.ByNode)
                {
                    ShowPointChart(m_st.m_Res_NodeInfo[m_RadioIdx], m_st.m_Res_byNode[m_RadioIdx], m_RadioIdx, b_showLabel);
                }
                else
                {
                    ShowPointChart(m_st.m_Res_NodeInfo[m_RadioIdx], m_st.m_Res_byProfile[m_RadioIdx], m_RadioIdx, b_showLabel);
                }
            }
            else if (m_Form.rd_bylog.Checked)
            {
                if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                {
                    // In log mode the Diff items use the regular m_Res_NodeInfo and the by-log
                    // results, not the Diff lists.
                    ShowPointChart(m_st.m_Res_NodeInfo[m_RadioIdx], m_st.m_Res_byLog[m_RadioIdx], m_RadioIdx, b_showLabel);
                }
                else if (GBV.m_avgtype_second == AvgType.ByNode)
                {
                    ShowPointChart(m_st.m_Res_NodeInfo[m_RadioIdx], m_st.m_Res_byNode[m_RadioIdx], m_RadioIdx, b_showLabel);
                }
                else
                {
                    ShowPointChart(m_st.m_Res_NodeInfo[m_RadioIdx], m_st.m_Res_byProfile[m_RadioIdx], m_RadioIdx, b_showLabel);
                }
            }
            else if (GBV.m_bModify_BlockLayout_En)
            {
                if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                {
                    ShowPointChart(m_st.m_Res_NodeInfo_Diff[2][m_RadioIdx], m_st.m_Res_byProfile[m_RadioIdx], m_RadioIdx, b_showLabel);
                }
                else
                {
                    ShowPointChart(m_st.m_Res_NodeInfo[m_RadioIdx], m_st.m_Res_byProfile[m_RadioIdx], m_RadioIdx, b_showLabel);
                }
            }
            else if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
            {
                ShowPointChart(m_st.m_Res_NodeInfo_Diff[2][m_RadioIdx], GBV.m_PF_Thr.frame_spec[m_RadioIdx], m_RadioIdx, b_showLabel);
            }
            else if (GBV.m_PF_Thr.frame_spec.ContainsKey(m_RadioIdx))
            {
                ShowPointChart(m_st.m_Res_NodeInfo[m_RadioIdx], GBV.m_PF_Thr.frame_spec[m_RadioIdx], m_RadioIdx, b_showLabel);
            }
            else
            {
                ShowPointChart(m_st.m_Res_NodeInfo[m_RadioIdx], m_st.m_Res_byProfile[m_RadioIdx], m_RadioIdx, b_showLabel);
            }
        }

        /// <summary>
        /// Redraws for the new display option. The file list is refilled only when by-node results
        /// exist, because it is built from them.
        /// </summary>
        private void rd_DisplayOption_CheckedChanged(object sender, EventArgs e)
        {
            Avg_Change_Action();
            if (m_st.m_Res_byNode != null)
            {
                ListFiletoBox();
            }
        }

        /// <summary>
        /// Same redraw and conditional list refill as the display-option handler, for a change of
        /// averaging method.
        /// </summary>
        private void radioAvgMethod_CheckedChanged(object sender, EventArgs e)
        {
            Avg_Change_Action();
            if (m_st.m_Res_byNode != null)
            {
                ListFiletoBox();
            }
        }

        /// <summary>
        /// Shared handler for all line checkboxes. Each series is toggled only when FindByName
        /// finds it, because indexing Series by an absent name throws. The chart is then redrawn.
        /// </summary>
        private void Chk_Line_CheckedChanged(object sender, EventArgs e)
        {
            if (chart_NodePoint.Series.FindByName("Avg") != null)
            {
                if (chk_avgLine.Checked)
                {
                    chart_NodePoint.Series["Avg"].Enabled = true;
                }
                else
                {
                    chart_NodePoint.Series["Avg"].Enabled = false;
                }
            }
            if (chart_NodePoint.Series.FindByName("Ceiling") != null)
            {
                if (chk_ceilingLine.Checked)
                {
                    chart_NodePoint.Series["Ceiling"].Enabled = true;
                }
                else
                {
                    chart_NodePoint.Series["Ceiling"].Enabled = false;
                }
            }
            if (chart_NodePoint.Series.FindByName("Max") != null)
            {
                if (chk_maxLine.Checked)
                {
                    chart_NodePoint.Series["Max"].Enabled = true;
                }
                else
                {
                    chart_NodePoint.Series["Max"].Enabled = false;
                }
            }
            if (chart_NodePoint.Series.FindByName("Min") != null)
            {
                if (chk_minLine.Checked)
                {
                    chart_NodePoint.Series["Min"].Enabled = true;
                }
                else
                {
                    chart_NodePoint.Series["Min"].Enabled = false;
                }
            }
            // Threshold follows chk_avgLine, the same rule Draw_ThrLine uses.
            if (chart_NodePoint.Series.FindByName("Threshold") != null)
            {
                if (chk_avgLine.Checked)
                {
                    chart_NodePoint.Series["Threshold"].Enabled = true;
                }
                else
                {
                    chart_NodePoint.Series["Threshold"].Enabled = false;
                }
            }
            // Bias_Max and Bias_Min are not created in this code. They are toggled by the limit
            // checkboxes only if present.
            if (chart_NodePoint.Series.FindByName("Bias_Max") != null)
            {
                if (chk_maxLimitLine.Checked)
                {
                    chart_NodePoint.Series["Bias_Max"].Enabled = true;
                }
                else
                {
                    chart_NodePoint.Series["Bias_Max"].Enabled = false;
                }
            }
            if (chart_NodePoint.Series.FindByName("Bias_Min") != null)
            {
                if (chk_minLimitLine.Checked)
                {
                    chart_NodePoint.Series["Bias_Min"].Enabled = true;
                }
                else
                {
                    chart_NodePoint.Series["Bias_Min"].Enabled = false;
                }
            }
            Avg_Change_Action();
            Application.DoEvents();
        }

        /// <summary>
        /// Mouse-wheel zoom is handled by the owner form.
        /// </summary>
        private void chart_Distribution_MouseWheel(object sender, MouseEventArgs e)
        {
            m_Form.ZoomAction(sender, e);
        }

        private void MenuStrip_byNode_Opening(object sender, CancelEventArgs e)
        {
        }

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
        }

        /// <summary>
        /// The selected item is repainted by rebuilding the event args with the Selected bit
        /// cleared by XOR and a yellow back colour. DrawBackground then paints yellow instead of
        /// the system highlight, and the text stays black.
        /// </summary>
        private void list_FailBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, Color.Yellow);
                e.DrawBackground();
                e.Graphics.DrawString(list_FailBox.Items[e.Index].ToString(), e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
            else
            {
                // Unselected items get a silver fill. Index -1 is drawn when the list has no
                // items, so the text is drawn only for real indexes.
                e.DrawBackground();
                Graphics graphics = e.Graphics;
                Brush brush = Brushes.Black;
                graphics.FillRectangle(new SolidBrush(Color.Silver), e.Bounds);
                if (e.Index >= 0)
                {
                    e.Graphics.DrawString(list_FailBox.Items[e.Index].ToString(), e.Font, brush, e.Bounds, StringFormat.GenericDefault);
                }
                e.DrawFocusRectangle();
            }
        }

        private void lb_NodeBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // Same yellow-on-select drawing as the fail list.
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, Color.Yellow);
                e.DrawBackground();
                e.Graphics.DrawString(lb_NodeBox.Items[e.Index].ToString(), e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
            else
            {
                e.DrawBackground();
                Graphics graphics = e.Graphics;
                Brush brush = Brushes.Black;
                graphics.FillRectangle(new SolidBrush(Color.Silver), e.Bounds);
                // From index 2 onward, Judge_Node_Color may replace the black brush based on the
                // item text. The first two entries always stay black.
                if (e.Index >= 2)
                {
                    Judge_Node_Color(lb_NodeBox.Items[e.Index].ToString(), ref brush);
                }
                if (e.Index >= 0)
                {
                    e.Graphics.DrawString(lb_NodeBox.Items[e.Index].ToString(), e.Font, brush, e.Bounds, StringFormat.GenericDefault);
                }
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// The context menu opens only on a right click, and only when the list on the active tab
        /// has a non-empty selection. The all-files tab uses lb_NodeBox, and any other tab uses
        /// list_FailBox.
        /// </summary>
        private void ListBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            if (tabPage.TabPages[tabPage.SelectedIndex].Name == "tabPage_AllFileList")
            {
                if (lb_NodeBox.SelectedItem == null || lb_NodeBox.SelectedItem.ToString() == "")
                {
                    return;
                }
            }
            else if (list_FailBox.SelectedItem == null || list_FailBox.SelectedItem.ToString() == "")
            {
                return;
            }
            ListBoxMenuStrip.Show(MousePosition.X, MousePosition.Y);
        }

        /// <summary>
        /// Builds a fresh ToolTip on each hover and branches on the selected item, but attaches no
        /// text in any case.
        /// </summary>
        private void tb_node_max_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip = new ToolTip();
            toolTip.RemoveAll();
            switch (m_RadioIdx)
            {
                case Enum_KeyName.Short_XSLK:
                case Enum_KeyName.Short_XLK:
                case Enum_KeyName.Short_YDiff:
                case Enum_KeyName.Short_YSLK:
                case Enum_KeyName.Short_YLK:
                case Enum_KeyName.Short_XDiff:
                case Enum_KeyName.Open_Normal:
                    break;
            }
        }

        /// <summary>
        /// Opens the log behind a double-clicked entry. GBV.GetFileName extracts a file name from
        /// the item text, and an empty result stops here.
        /// </summary>
        private void ListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListBox obj = sender as ListBox;
            if (obj.SelectedItem == null)
            {
                return;
            }
            string text = "";
            text = (obj == lb_NodeBox) ? lb_NodeBox.SelectedItem.ToString() : list_FailBox.SelectedItem.ToString();
            string fileName = GBV.GetFileName(text);
            if (fileName == "")
            {
                return;
            }
            // Finds the first log whose fn equals the file name once both are trimmed. Trim with
            // an empty character array strips white space.
            string key = m_st.m_AllLogs.FirstOrDefault((KeyValuePair<string, LogContent> x) => x.Value.fn.TrimStart(new char[0]).TrimEnd(new char[0]) == fileName.TrimStart(new char[0]).TrimEnd(new char[0])).Key;
            m_Form.action_tab.SelectTab(m_Form.tab_ShowLog);
            LogContent logContent = m_st.m_AllLogs[key];
            // The owner form switches to its log tab and the text box is cleared before all lines
            // of the log are loaded.
            m_Form.textBox_Content.Clear();
            List<string> list = new List<string>();
            m_st.ReadAllLines(key, out list);
            string text2 = string.Join(Environment.NewLine, list);
            // After Clear, assigning SelectedText inserts the whole log at the caret. The caret is
            // then moved near the start and scrolled into view, so the log opens at its top.
            m_Form.textBox_Content.SelectedText = text2;
            m_Form.textBox_Content.SelectionStart = 1;
            m_Form.textBox_Content.ScrollToCaret();
        }

        /// <summary>
        /// The three point-style menu items act as one radio group. Speed-first uses FastPoint,
        /// while graph-first and the fail-point item both use Point, and the clicked item is the
        /// only one left checked.
        /// </summary>
        private void DisplayOption_Strip_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
            if (toolStripMenuItem == Strip_SpeedFirst)
            {
                m_pnt_type = SeriesChartType.FastPoint;
                Strip_GraphFirst.Checked = false;
                Strip_FaildPoint.Checked = false;
            }
            else if (toolStripMenuItem == Strip_GraphFirst)
            {
                m_pnt_type = SeriesChartType.Point;
                Strip_SpeedFirst.Checked = false;
                Strip_FaildPoint.Checked = false;
            }
            else
            {
                m_pnt_type = SeriesChartType.Point;
                Strip_SpeedFirst.Checked = false;
                Strip_GraphFirst.Checked = false;
            }
            toolStripMenuItem.Checked = true;
            // The redraw and list refill are skipped until results exist.
            if (m_st.m_Res_byNode != null)
            {
                Avg_Change_Action();
                ListFiletoBox();
            }
        }

        /// <summary>
        /// Refuses to apply when any visible limit text box is empty. Otherwise it recomputes
        /// thresholds with the manual-set flag true, redraws and refills the list.
        /// </summary>
        private void btn_SetNode_Click(object sender, EventArgs e)
        {
            if ((tb_node_max.Visible && tb_node_max.Text == "") || (tb_tolerance.Visible && tb_tolerance.Text == "") || (tb_tolerance_min.Visible && tb_tolerance_min.Text == ""))
            {
                MessageBoxEx.Show("Text is empty", "Set", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
            else if (m_st.m_Res_byNode != null)
            {
                Renew_Node_Threshold(m_RadioIdx, true);
                Avg_Change_Action();
                if (m_st.m_Res_byNode != null)
                {
                    ListFiletoBox();
                }
            }
        }

        /// <summary>
        /// The menu item's check state is stored in m_OnlyListFailData first, then the chart and
        /// the file list are rebuilt.
        /// </summary>
        private void onlyListFailDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_OnlyListFailData = onlyListFailDataToolStripMenuItem.Checked;
            Avg_Change_Action();
            ListFiletoBox();
        }
    }
}
