/*
 * Plots, for each node of the chosen data type, the highest and lowest value over all analysed
 * logs, coloured against that node's limits. A chart click picks a node, and the list box then
 * shows every log's value at that node. The threshold boxes read and write the limits of whichever
 * node set the parent page's average choice selects. The parent StatisticsFm and the
 * StatisticsFunc passed in hold all shared state: the logs, the per-average results and the
 * average choice. This screen keeps only the picked data type, the picked node and the per-log
 * fail counts.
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
    /// <summary>
    /// Per-node data distribution of the analysed logs: each node's highest and lowest value over
    /// all logs against its limits, the logs at one node, the failing logs, and the threshold
    /// edits. The other parts of this class hold the charting, menus and fail rules.
    /// </summary>
    public partial class DataDistributionFm : Form
    {
        /// <summary>
        /// Holds no components in the code shown.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The panel this form was mounted into by MountToForm.
        /// </summary>
        private Panel m_TabPage;
        private StatisticsFm m_Form;
        private StatisticsFunc m_st;
        /// <summary>
        /// The data type on show. Radio_CheckedChanged sets it from the name of the checked button.
        /// </summary>
        public Enum_KeyName m_RadioIdx = Enum_KeyName.Uniformity_RawDataMax;
        public bool b_showLabel = false;
        private SeriesChartType m_pnt_type = SeriesChartType.Point;
        /// <summary>
        /// Count of failing points per log (or per "log_node" for the diff items).
        /// </summary>
        private Dictionary<string, int> m_max_fail_pnts = new Dictionary<string, int>();
        /// <summary>
        /// Cleared together with m_max_fail_pnts before every recount. Only m_max_fail_pnts gets
        /// entries here.
        /// </summary>
        private Dictionary<string, int> m_min_fail_pnts = new Dictionary<string, int>();
        private List<string> m_percentage_txt = new List<string>();
        private double m_maxlimit = 1;
        private bool m_show_percentage = false;
        private bool m_OnlyListFailData = false;
        private bool m_self_adjusting = false;
        private bool m_bSortbyIndex = false;
        /// <summary>
        /// The node picked on the chart, whose logs lb_NodeBox lists.
        /// </summary>
        private int m_now_AxisLabel = 0;

        /// <summary>
        /// The parent page must already have created its rd_* buttons, because they are subscribed
        /// here. The wheel zoom handler is wired in code.
        /// </summary>
        public DataDistributionFm(StatisticsFm UpForm, StatisticsFunc st)
        {
            InitializeComponent();
            m_Form = UpForm;
            m_st = st;
            chart_NodePoint.MouseWheel += new MouseEventHandler(this.chart_Distribution_MouseWheel);
            // Owner-draw mode lets the DrawItem handler colour each line. For node list lines,
            // Judge_Node_Color supplies the brush.
            lb_NodeBox.DrawMode = DrawMode.OwnerDrawFixed;
            list_FailBox.DrawMode = DrawMode.OwnerDrawFixed;
            Strip_GraphFirst.Checked = true;
            // Each average button raises CheckedChanged both when it is checked and when it is
            // unchecked, so a switch fires the handler twice.
            m_Form.rd_bynode.CheckedChanged += new EventHandler(this.radioAvgMethod_CheckedChanged);
            m_Form.rd_byblock.CheckedChanged += new EventHandler(this.radioAvgMethod_CheckedChanged);
            m_Form.rd_byprofile.CheckedChanged += new EventHandler(this.radioAvgMethod_CheckedChanged);
            m_Form.rd_bylog.CheckedChanged += new EventHandler(this.radioAvgMethod_CheckedChanged);
        }

        /// <summary>
        /// A Form can only be added to another control's Controls when TopLevel is false; adding a
        /// top-level form throws.
        /// </summary>
        public void MountToForm(Panel Panel)
        {
            m_TabPage = Panel;
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopLevel = false;
            this.Dock = DockStyle.Fill;
            Panel.Controls.Add(this);
            this.Show();
        }

        /// <summary>
        /// Data type buttons in FLP_Node are named "FLP_Node_" plus an Enum_KeyName member.
        /// </summary>
        public void Radio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rd = sender as RadioButton;
            // Switching buttons raises CheckedChanged on the button being unchecked too. That
            // event is ignored, so the chart is rebuilt only once.
            if (rd == null || !rd.Checked)
                return;
            // Example: "FLP_Node_Uniformity_RawDataMax" gives Enum_KeyName.Uniformity_RawDataMax.
            // A name that matches no member makes Enum.Parse throw.
            m_RadioIdx = (Enum_KeyName)Enum.Parse(typeof(Enum_KeyName), rd.Name.Replace("FLP_Node_", ""));
            // Goes back to node 0, because the node picked under the old type may not exist under
            // the new one.
            m_now_AxisLabel = 0;
            UpdataNodeChart();
            ListFiletoBox();
        }

        /// <summary>
        /// The node set shown for the current average choice, the one the threshold edits change.
        /// </summary>
        private Dictionary<int, NodeDesc> Get_ShowNodeDesc()
        {
            // The buttons are checked in the order block, profile, log; by node is the fallback.
            // The dictionary indexer throws if the data type has no entry in the chosen set.
            if (m_Form.rd_byblock.Checked)
                return m_st.m_Res_byBlock[m_RadioIdx];
            if (m_Form.rd_byprofile.Checked)
                return m_st.m_Res_byProfile[m_RadioIdx];
            if (m_Form.rd_bylog.Checked)
                return m_st.m_Res_byLog[m_RadioIdx];
            return m_st.m_Res_byNode[m_RadioIdx];
        }

        /// <summary>
        /// With bSet false the boxes show the item's present threshold and tolerance; with bSet
        /// true the boxes are written back: the max threshold to every node of the shown set and
        /// the tolerance to the item (uniformity raw data keeps its under-min count in the high 16
        /// bits).
        /// </summary>
        private void Renew_Node_Threshold(Enum_KeyName idx, bool bSet)
        {
            Dictionary<int, NodeDesc> nodes = Get_ShowNodeDesc();
            // Raw data uses two tolerances (upper and under-min) and per-node limits. The other
            // items use one all-node max, so the two box pairs swap visibility.
            bool bRawData = (idx == Enum_KeyName.Uniformity_RawDataMax);
            tb_node_max.Visible = lb_node_max.Visible = !bRawData;
            tb_tolerance_min.Visible = lb_tolerance_min.Visible = bRawData;
            // Visibility is still updated when the item has no info. Only the reading and writing
            // of values are skipped.
            if (!GBV.m_TestItemInfo.ContainsKey(idx))
                return;
            if (bSet)
            {
                // Convert.ToInt32 throws on empty or non-numeric box text.
                int tol = Convert.ToInt32(tb_tolerance.Text.Trim());
                if (bRawData)
                    tol = (tol & 0xFFFF) | (Convert.ToInt32(tb_tolerance_min.Text.Trim()) << 16);
                GBV.m_TestItemInfo[idx].Tol = tol;
                if (!bRawData)
                {
                    double dmax = Convert.ToDouble(tb_node_max.Text.Trim());
                    // Every node of the shown set gets the same max, overwriting any per-node
                    // value set with btn_Set_1node_Range_Click.
                    foreach (KeyValuePair<int, NodeDesc> node in nodes)
                        node.Value.dmax = dmax;
                }
            }
            else
            {
                // Unpacking the example: 196613 & 0xFFFF = 5 and (196613 >> 16) & 0xFFFF = 3.
                tb_tolerance.Text = (GBV.m_TestItemInfo[idx].Tol & 0xFFFF).ToString();
                tb_tolerance_min.Text = ((GBV.m_TestItemInfo[idx].Tol >> 16) & 0xFFFF).ToString();
                if (nodes.Count != 0)
                    tb_node_max.Text = Convert.ToInt32(nodes.First().Value.dmax).ToString();
            }
        }

        /// <summary>
        /// Sets the max and min of one node, given by its 1-based X and Y, in the shown set.
        /// </summary>
        private void btn_Set_1node_Range_Click(object sender, EventArgs e)
        {
            int x, y;
            double dmax, dmin;
            // Any box that is empty or non-numeric stops the edit before anything changes.
            if (!int.TryParse(tb_x.Text.Trim(), out x) || !int.TryParse(tb_y.Text.Trim(), out y)
                || !double.TryParse(tb_1node_max.Text.Trim(), out dmax) || !double.TryParse(tb_1node_min.Text.Trim(), out dmin))
            {
                MessageBoxEx.Show("Text is empty", "Set", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return;
            }
            Dictionary<int, NodeDesc> nodes = Get_ShowNodeDesc();
            // Nodes are keyed row-major from 0. Example: Xch 20, X 3, Y 2 gives (2-1)*20 + (3-1) =
            // 22.
            int node = (y - 1) * GBV.m_TestItemInfo[m_RadioIdx].Xch + (x - 1);
            // X is checked against the row width, while Y is bounded only by whether the key
            // exists in the shown set.
            if (x < 1 || y < 1 || x > GBV.m_TestItemInfo[m_RadioIdx].Xch || !nodes.ContainsKey(node))
            {
                MessageBoxEx.Show("The node is out of range", "Set", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return;
            }
            nodes[node].dmax = dmax;
            nodes[node].dmin = dmin;
            // The edited node becomes the picked one, so the list refilled below shows its logs.
            m_now_AxisLabel = node;
            Avg_Change_Action();
            ListFiletoBox();
        }

        /// <summary>
        /// Max/min points of the window and RX delta items. A log fails when more of its nodes
        /// are over dmax than the item's tolerance allows.
        /// </summary>
        private void Win1_Win2_RxDelta_SetPoing(Dictionary<int, OneNodeInfo> Ret_NodeInfo, Dictionary<int, NodeDesc> NodeDesc, Enum_KeyName idx,
            System.Windows.Forms.DataVisualization.Charting.Series[] SeriesArray)
        {
            // The counts are rebuilt from scratch on every call, so they always match the current
            // dmax values.
            m_max_fail_pnts.Clear();
            m_min_fail_pnts.Clear();
            foreach (var item in m_st.m_AllLogs)
            {
                // Invalid logs and logs without this item are skipped. Get_FailPnts then reports 0
                // for them.
                if (!item.Value.isValidFile || item.Value.RawData_Set[idx].Count == 0)
                    continue;
                int fail = 0;
                int Xch = GBV.m_TestItemInfo[idx].Xch;
                for (int y = 0; y < item.Value.RawData_Set[idx].Count; y++)
                {
                    for (int x = 0; x < item.Value.RawData_Set[idx][y].Count; x++)
                    {
                        // Uses the same row-major key as the node sets: row y, column x gives
                        // y*Xch + x.
                        int key = y * Xch + x;
                        if (NodeDesc.ContainsKey(key) && item.Value.RawData_Set[idx][y][x] > NodeDesc[key].dmax)
                            fail++;
                    }
                }
                // Each counted log is passed on with its fail count.
                GetFailFiles_Win1_Win2_RxDelta_using(idx, item.Value.full_fn, fail);
                // If two logs share a full name, only the first log's count is kept.
                if (!m_max_fail_pnts.ContainsKey(item.Value.full_fn))
                    m_max_fail_pnts.Add(item.Value.full_fn, fail);
            }

            foreach (var _NodeInfo in NodeDesc)
            {
                if (!Ret_NodeInfo.ContainsKey(_NodeInfo.Key) || Ret_NodeInfo[_NodeInfo.Key]._list == null || Ret_NodeInfo[_NodeInfo.Key]._list.Count == 0)
                    continue;
                // Sorting a copy by descending value puts the highest log first and the lowest
                // last. A node with a single log gives the same value for both points.
                List<LogList> CopyList = Ret_NodeInfo[_NodeInfo.Key]._list.OrderByDescending(NodeList => NodeList.dVal).ToList();
                int last = CopyList.Count - 1;
                DataPoint NodePointMax = new DataPoint(_NodeInfo.Key, CopyList[0].dVal);
                // The AxisLabel carries the node key, which chart_MouseClick parses back to pick
                // the node.
                NodePointMax.AxisLabel = _NodeInfo.Key.ToString();
                SetPntColor(idx, _NodeInfo.Value, CopyList, CopyList[0].dVal, Get_FailPnts(CopyList[0].full_fn), ref NodePointMax);
                DataPoint NodePointMin = new DataPoint(_NodeInfo.Key, CopyList[last].dVal);
                NodePointMin.AxisLabel = _NodeInfo.Key.ToString();
                SetPntColor(idx, _NodeInfo.Value, CopyList, CopyList[last].dVal, Get_FailPnts(CopyList[last].full_fn), ref NodePointMin);
                // With "only list fail data", a point is drawn only if SetPntColor made it red.
                // Series 0 takes the max points and series 1 the min points.
                if (!m_OnlyListFailData || NodePointMax.Color == Color.Red)
                    SeriesArray[0].Points.Add(NodePointMax);
                if (!m_OnlyListFailData || NodePointMin.Color == Color.Red)
                    SeriesArray[1].Points.Add(NodePointMin);
            }
        }

        /// <summary>
        /// Returns 0 for a log that was never counted.
        /// </summary>
        private int Get_FailPnts(string full_fn)
        {
            int cnt;
            return m_max_fail_pnts.TryGetValue(full_fn, out cnt) ? cnt : 0;
        }

        /// <summary>
        /// Lists the logs at the picked node: two header lines, then "TP[n],   value,    name",
        /// ordered by value or, with Sort by Index, by test point.
        /// </summary>
        public void ListFiletoBox()
        {
            // The box is emptied first, so a missing result set leaves it blank rather than stale.
            lb_NodeBox.Items.Clear();
            if (m_st.m_Res_NodeInfo == null || !m_st.m_Res_NodeInfo.ContainsKey(m_RadioIdx) || !m_st.m_Res_NodeInfo[m_RadioIdx].ContainsKey(m_now_AxisLabel))
                return;
            // Math.Max guards the divisions below against an Xch of 0.
            int Xch = Math.Max(GBV.m_TestItemInfo[m_RadioIdx].Xch, 1);
            // Example: Xch 20 and node 45 show X:6 and Y:3.
            lb_NodeBox.Items.Add(string.Format("X:{0}      Y:{1}", m_now_AxisLabel % Xch + 1, m_now_AxisLabel / Xch + 1));
            lb_NodeBox.Items.Add(string.Format("Location:{0}", m_now_AxisLabel));

            // Entries whose log has been dropped from m_AllLogs are filtered out, so the file name
            // lookup below cannot miss.
            List<LogList> list = m_st.m_Res_NodeInfo[m_RadioIdx][m_now_AxisLabel]._list.Where(l => l.full_fn != null && m_st.m_AllLogs.ContainsKey(l.full_fn)).ToList();
            if (m_bSortbyIndex)
                list = m_Form.chk_descenting.Checked ? list.OrderByDescending(l => l.tp_idx).ToList() : list.OrderBy(l => l.tp_idx).ToList();
            else
                list = m_Form.chk_descenting.Checked ? list.OrderByDescending(l => l.dVal).ToList() : list.OrderBy(l => l.dVal).ToList();
            foreach (LogList l in list)
            {
                lb_NodeBox.Items.Add(string.Format("TP[{0}],   {1},    {2}", l.tp_idx, l.dVal, m_st.m_AllLogs[l.full_fn].fn));
            }
        }

        /// <summary>
        /// Green for a value within the picked node's limits, red outside them. Open items fail
        /// at or below their threshold, the others above it; raw data also below its min.
        /// </summary>
        private void Judge_Node_Color(string item_str, ref Brush color)
        {
            // The two header lines contain no comma, so they give fewer than three fields and keep
            // the colour passed in.
            string[] split = item_str.Split(",".ToArray(), StringSplitOptions.RemoveEmptyEntries);
            double Val;
            // In "TP[3],   12.5,    name" the second field is the value. A log name containing
            // commas only adds fields after it.
            if (split.Length < 3 || !double.TryParse(split[1].Trim(), out Val))
                return;
            Dictionary<int, NodeDesc> nodes = Get_ShowNodeDesc();
            // A picked node missing from the shown set leaves the colour unchanged.
            if (!nodes.ContainsKey(m_now_AxisLabel))
                return;
            NodeDesc node = nodes[m_now_AxisLabel];
            bool fail;
            // Example with dmax 100: an Open value of 100 fails and 101 passes, while any other
            // item fails at 101 and passes at 100.
            if (m_RadioIdx == Enum_KeyName.Open_Normal || m_RadioIdx == Enum_KeyName.Open_Avg)
                fail = Val <= node.dmax;
            else if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                fail = Val > node.dmax || Val < node.dmin;
            else
                fail = Val > node.dmax;
            color = fail ? Brushes.Red : Brushes.Green;
        }

        private void ListBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Del handling is shared with the parent page, which marks the selected logs invalid.
            m_Form.DeleteBoxItem(sender, e);
        }

        /// <summary>
        /// Right button opens the chart menu; left button on a point picks its node for the list.
        /// </summary>
        private void chart_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu is placed at the cursor in screen coordinates, not at the event's
                // client coordinates.
                MenuStrip_byNode.Show(Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            Chart chart = sender as Chart;
            HitTestResult result = chart.HitTest(e.X, e.Y);
            // Clicks on a point's label pick the node as well as clicks on the point.
            if (result.ChartElementType == ChartElementType.DataPoint || result.ChartElementType == ChartElementType.DataPointLabel)
            {
                int node;
                // Points whose label is not a node number are ignored.
                if (int.TryParse(result.Series.Points[result.PointIndex].AxisLabel, out node))
                {
                    m_now_AxisLabel = node;
                    StatusLabel.Text = string.Format("Node {0}: {1}", node, result.Series.Points[result.PointIndex].YValues[0]);
                    ListFiletoBox();
                    // Switches to the all-logs tab so the refreshed list is visible.
                    tabPage.SelectedTab = tabPage_AllFileList;
                }
            }
        }

        private void chart_MouseEnter(object sender, EventArgs e)
        {
            // Wheel events go to the focused control, so the chart takes focus on hover to receive
            // zoom input.
            chart_NodePoint.Focus();
        }

        private void chart_MouseLeave(object sender, EventArgs e)
        {
            StatusLabel.Text = "";
        }

        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.FlowLayoutPanel FLP_Node;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart_NodePoint;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer8;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox tb_tolerance_min;
        private System.Windows.Forms.Label lb_tolerance_min;
        private System.Windows.Forms.Label lb_allNodeSet;
        private System.Windows.Forms.TextBox tb_node_max;
        private System.Windows.Forms.Label lb_tolerance;
        private System.Windows.Forms.Label lb_node_max;
        private System.Windows.Forms.TextBox tb_tolerance;
        private System.Windows.Forms.Button btn_node_set;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox tb_1node_max;
        private System.Windows.Forms.TextBox tb_1node_min;
        private System.Windows.Forms.Label lb_1node_min;
        private System.Windows.Forms.Label lb_1node_max;
        private System.Windows.Forms.Button btn_set_onenode_range;
        private System.Windows.Forms.Label lb_x;
        private System.Windows.Forms.Label lb_y;
        private System.Windows.Forms.TextBox tb_x;
        private System.Windows.Forms.TextBox tb_y;
        private System.Windows.Forms.Label lb_1node_set;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.TabControl tabPage;
        private System.Windows.Forms.TabPage tabPage_AllFileList;
        private System.Windows.Forms.ListBox lb_NodeBox;
        private System.Windows.Forms.TabPage tabPage_FailFileList;
        private System.Windows.Forms.ListBox list_FailBox;
        private System.Windows.Forms.GroupBox gb_lineCtrl;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chk_avgLine;
        private System.Windows.Forms.CheckBox chk_maxLine;
        private System.Windows.Forms.CheckBox chk_minLine;
        private System.Windows.Forms.CheckBox chk_maxLimitLine;
        private System.Windows.Forms.CheckBox chk_minLimitLine;
        private System.Windows.Forms.CheckBox chk_ceilingLine;
        private System.Windows.Forms.ContextMenuStrip MenuStrip_byNode;
        private System.Windows.Forms.ToolStripMenuItem DisplayOption_Strip;
        private System.Windows.Forms.ToolStripMenuItem Strip_FaildPoint;
        private System.Windows.Forms.ToolStripMenuItem Strip_SpeedFirst;
        private System.Windows.Forms.ToolStripMenuItem Strip_GraphFirst;
        private System.Windows.Forms.ToolStripMenuItem onlyListFailDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem yaxisSettingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeTheScaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_percentage;
        private System.Windows.Forms.ContextMenuStrip ListBoxMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem showDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ctrlXToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortByIndexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outputtxtToolStripMenuItem;
        private System.Drawing.SizeF AutoScaleDimensions;
        private System.Drawing.Size ClientSize;
    }
}
