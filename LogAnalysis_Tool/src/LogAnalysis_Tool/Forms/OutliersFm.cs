/*
 * Shows, for one selected data type, a per-location chart of the highest and lowest logged values,
 * coloured against outlier fences, along with median, fence and average lines or a percentage bias
 * line, plus a list of files for the clicked location and a list of failing files. UpdateUI drives
 * a redraw in this order. ListFiletoBox fills the location list, ShowPointChart builds the points
 * and the fail list, Calc_FilterAvg derives averages and bias from both list counts, and
 * Draw_ThrLine or ShowBiasChart plots the result. All results come from the shared StatisticsFunc
 * and GBV settings. m_RadioIdx picks the data type and m_now_AxisLabel the location. The list
 * context menus open a log's text or detail chart, or copy or move its file to the collection
 * folder. MountToForm must be called to embed the form in the parent window.
 */
using LogAnalysisTool_Lib.Func;
using LogAnalysisTool_Lib.Forms;
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;
using System.Text.RegularExpressions;

namespace LogAnalysis_Tool.Forms
{
	/// <summary>
	/// Panel listing per-location maxima and minima against outlier fences, with file lists, fence
	/// ratio inputs, a bias view and file copy or move.
	/// </summary>
	public class OutliersFm : System.Windows.Forms.Form
	{
		#region variable
		/// <summary>
		/// Host panel recorded by MountToForm.
		/// </summary>
		private Panel m_TabPage;
		/// <summary>
		/// Parent statistics window. Its log text box, tab control, sort checkbox, mode radio
		/// button and zoom handler are all used here.
		/// </summary>
		private StatisticsFm m_Form;
		/// <summary>
		/// Shared results: loaded logs keyed by full path, per-location values, outlier box plots,
		/// averages and fail counts.
		/// </summary>
		private StatisticsFunc m_st;
		/// <summary>
		/// Source of the block partition used to group locations for per-block averages.
		/// </summary>
		private BlockProcFunc m_blk;
		/// <summary>
		/// Data type picked by the radio buttons. It is the key into every per-type dictionary here
		/// and in m_st.
		/// </summary>
		public Enum_KeyName m_RadioIdx;
		/// <summary>
		/// When this equals FastPoint, SetPntColor leaves point colours unchanged.
		/// </summary>
		private System.Windows.Forms.DataVisualization.Charting.SeriesChartType m_pnt_type;
		/// <summary>
		/// Location index last picked on the chart. It is set by chart_MouseClick and read by
		/// ListFiletoBox and Judge_Node_color.
		/// </summary>
		private int m_now_AxisLabel;
		/// <summary>
		/// Fixed Y limits for the bias chart: [0] is the maximum and [1] the minimum.
		/// ChangeYAxisScaleFm replaces them.
		/// </summary>
		private int[] m_y_scale = new int[2];
		/// <summary>
		/// Bias percentages indexed by average type, then data type, then location position.
		/// </summary>
		private Dictionary<Enum_KeyName, List<double>>[] m_Bias = new Dictionary<Enum_KeyName, List<double>>[2];
		#endregion


		#region Form
		private IContainer components;
		private SplitContainer splitContainer1;
		private SplitContainer splitContainer2;
		public System.Windows.Forms.DataVisualization.Charting.Chart chart_NodePoint;
		public FlowLayoutPanel FLP_Outliers;
		private GroupBox groupBox1;
		private SplitContainer splitContainer3;
		private SplitContainer splitContainer4;
		public ListBox lb_NodeBox;
		private Label label1;
		private Button btn_set;
		private TextBox tb_upper_ratio;
		private GroupBox gb_lineCtrl;
		private CheckBox chk_upper;
		private CheckBox chk_lower;
		private CheckBox chk_median;
		private TextBox tb_lower_ratio;
		private Label label2;
		private TextBox tb_lower_edge_ratio;
		private TextBox tb_upper_edge_ratio;
		private Label label4;
		private Label label3;
		private Label label8;
		private Label label7;
		private Label label6;
		private Label label5;
		private VScrollBar vScrollBar_edge_lf;
		private VScrollBar vScrollBar_edge_uf;
		private VScrollBar vScrollBar_aa_lf;
		private VScrollBar vScrollBar_aa_uf;
		private TabControl tabPage;
		private TabPage tabPage_AllFileList;
		private TabPage tabPage_FailFileList;
		public ListBox list_FailBox;
		private Panel panel1;
		private CheckBox chk_filtered_avg;
		private ContextMenuStrip MenuStrip;
		private ToolStripMenuItem onlyListFailDataToolStripMenuItem;
		private ContextMenuStrip ListBoxMenuStrip;
		private ToolStripMenuItem showDataToolStripMenuItem;
		private ToolStripMenuItem copyToolStripMenuItem;
		private ToolStripMenuItem ctrlXToolStripMenuItem;
		private CheckBox chk_avg;
		private ToolStripMenuItem dDisplayBias_MenuItem;
		private ToolStripMenuItem changeYAxisScaleToolStripMenuItem;

		/// <summary>
		/// Keeps the parent and shared statistics objects, wires chart events, turns on every line
		/// checkbox, loads starting fence ratios, sizes the splitters and allocates the bias lists.
		/// </summary>
		public OutliersFm(StatisticsFm UpForm, StatisticsFunc statis, BlockProcFunc blk)
		{
			this.InitializeComponent();

			this.m_Form = UpForm;
			this.m_st = statis;
			this.m_blk = blk;

			chart_NodePoint.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.chart_Distribution_MouseWheel);
			chart_NodePoint.GetToolTipText += new EventHandler<ToolTipEventArgs>(chart_NodePoint_GetToolTipText);

			// Setting Checked raises Chk_Line_CheckedChanged. No line series exist yet, so the
			// FindByName guards there turn it into a no-op.
			chk_median.Checked = true;
			chk_lower.Checked = true;
			chk_upper.Checked = true;
			chk_filtered_avg.Checked = true;
			chk_avg.Checked = true;

			chk_median.ForeColor = Color.Blue;
			chk_lower.ForeColor = Color.OrangeRed;
			chk_upper.ForeColor = Color.Magenta;

			// Fence_Limit slots are 0 upper, 1 lower, 2 upper edge and 3 lower edge. The
			// RawDataMax values are only the starting text; NodeRadio_CheckedChanged reloads them
			// for the chosen type.
			this.tb_upper_ratio.Text = GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax].Fence_Limit[0].ToString();
			this.tb_lower_ratio.Text = GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax].Fence_Limit[1].ToString();
			this.tb_upper_edge_ratio.Text = GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax].Fence_Limit[2].ToString();
			this.tb_lower_edge_ratio.Text = GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax].Fence_Limit[3].ToString();

			// Integer division runs first. Example: width 1006 gives 1006 / 15 = 67, then 67 * 4 =
			// 268.
			this.splitContainer1.SplitterDistance = splitContainer1.Width / 15 * 4;
			// With the designer height 558, this gives 558 / 12 = 46 for the data-type strip.
			this.splitContainer2.SplitterDistance = this.splitContainer2.Height / 12;
			// Example: height 558 gives 558 / 15 = 37, then 37 * 4 = 148.
			this.splitContainer3.SplitterDistance = this.splitContainer3.Height / 15 * 4;
			// Example: height 482 gives 482 / 15 = 32, then 32 * 13 = 416, leaving the rest for
			// the line checkboxes.
			this.splitContainer4.SplitterDistance = this.splitContainer4.Height / 15 * 13;

			// Index 0 holds per-location bias and index 1 per-block bias, each with a list for the
			// three data types.
			for (int i = 0; i < 2; i++)
			{
				m_Bias[i] = new Dictionary<Enum_KeyName, List<double>>();
				m_Bias[i].Add(Enum_KeyName.Uniformity_RawDataMax, new List<double>());
				m_Bias[i].Add(Enum_KeyName.Uniformity_TxDiff, new List<double>());
				m_Bias[i].Add(Enum_KeyName.Uniformity_RxDiff, new List<double>());
			}

			m_y_scale[0] = 100;
			m_y_scale[1] = -100;
		}

		/// <summary>
		/// Key releases in the location list go to the parent's DeleteBoxItem, which receives this
		/// list as sender.
		/// </summary>
		private void lb_NodeBox_KeyUp(object sender, KeyEventArgs e)
		{
			m_Form.DeleteBoxItem(sender, e);
		}

		/// <summary>
		/// Opens the full text of the double-clicked log in the parent's log tab. The log is found
		/// by matching the row's file name against m_st.m_AllLogs.
		/// </summary>
		private void ListBox_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ListBox LB = sender as ListBox;
			if (LB.SelectedItem != null)
			{
				string s = "";
				if (LB == this.lb_NodeBox)
					s = this.lb_NodeBox.SelectedItem.ToString();
				else
					s = this.list_FailBox.SelectedItem.ToString();
				// File rows in lb_NodeBox split into three parts (TP, value, name), and fail rows
				// into two (TP, name). Header rows have no comma and return. A file name
				// containing a comma changes the count and is ignored.
				var split = s.Split(',');
				string key = "";
				if (split.Length == 3)
				{
					split[2] = split[2].TrimStart().TrimEnd();
					// The name is matched after trimming. If two logs share a file name, the first
					// in dictionary order is used.
					KeyValuePair<string, LogContent> pair = m_st.m_AllLogs.FirstOrDefault(x => x.Value.fn.TrimStart().TrimEnd() == split[2]);
					key = pair.Key;
				}
				else if (split.Length == 2 && LB != this.lb_NodeBox)
				{
					split[1] = split[1].TrimStart().TrimEnd();
					key = m_st.m_AllLogs.FirstOrDefault(x => x.Value.fn.TrimStart().TrimEnd() == split[1]).Key;
				}
				else
					return;

				// The parent switches to its log tab before the text is loaded.
				m_Form.action_tab.SelectTab(m_Form.tab_ShowLog);
				var logs = m_st.m_AllLogs[key.ToString()];
				m_Form.textBox_Content.Clear();
				List<string> ctx = new List<string>();
				// ReadAllLines fills ctx with the log's lines. They are joined with the platform
				// newline for the text box.
				m_st.ReadAllLines(key, out ctx);
				string str = string.Join(System.Environment.NewLine, ctx);
				// Assigning SelectedText on the emptied box inserts the whole text at the caret.
				m_Form.textBox_Content.SelectedText = str;
				// Moving the caret near the start and scrolling to it leaves the view at the top
				// of the log.
				m_Form.textBox_Content.SelectionStart = 1;
				m_Form.textBox_Content.ScrollToCaret();
			}
		}

		/// <summary>
		/// Mount form to stastics window.
		/// </summary>
		/// <param name="Panel">Panel.</param>
		public void MountToForm(Panel Panel)
		{
			this.m_TabPage = Panel;
			this.FormBorderStyle = FormBorderStyle.None;
			// A form must be non-top-level before it can be added to a panel's controls.
			this.TopLevel = false;
			this.Dock = DockStyle.Fill;
			// The panel now owns and lays out the form. Show is still needed because a form stays
			// hidden until shown.
			Panel.Controls.Add(this);
			this.Show();
		}

		/// <summary>
		/// Wired to the chart's MouseDown. The right button opens the chart menu. Any other button
		/// picks a location from the hit element and rebuilds the file list.
		/// </summary>
		private void chart_MouseClick(object sender, MouseEventArgs e)
		{

			if (e.Button == MouseButtons.Right)
			{
				// The Y-scale item appears only in bias mode, and the fail-only filter only in
				// point mode.
				if (dDisplayBias_MenuItem.Checked)
				{
					onlyListFailDataToolStripMenuItem.Visible = false;
					changeYAxisScaleToolStripMenuItem.Visible = true;
				}
				else
				{
					onlyListFailDataToolStripMenuItem.Visible = true;
					changeYAxisScaleToolStripMenuItem.Visible = false;
				}
				// The menu opens at the cursor's screen position. The location stays unchanged.
				this.MenuStrip.Show(Control.MousePosition.X, Control.MousePosition.Y);
				return;
			}



			Chart Chart = sender as Chart;
			var pos = e.Location;

			HitTestResult result = new HitTestResult();
			// HitTest reports which chart element lies under the pointer, such as a data point,
			// its label or an axis label.
			result = Chart.HitTest(e.X, e.Y);

			if (result.ChartElementType == ChartElementType.DataPoint || result.ChartElementType == ChartElementType.DataPointLabel)
			{
				// AxisLabel holds the location key written as text when the points were built, so
				// it parses back to the index.
				m_now_AxisLabel = Int32.Parse(result.Series.Points[result.PointIndex].AxisLabel);
			}
			else if (result.ChartElementType == ChartElementType.AxisLabels)
			{
				// Blank custom labels carry no location and leave the current one unchanged.
				if (((CustomLabel)result.Object).Text != "" && ((CustomLabel)result.Object).Text != " ")
					m_now_AxisLabel = Convert.ToUInt16(((CustomLabel)result.Object).Text);
			}

			// The list is rebuilt even when the click hit nothing. In that case the current
			// location is simply redrawn.
			if (Chart.Name == "chart_NodePoint")
			{
				ListFiletoBox();
			}

		}

		/// <summary>
		/// Owner-draw handler for the location list. Selected rows get a yellow background with
		/// black text. Other rows get silver, and file rows are coloured by their fence result.
		/// </summary>
		private void lb_NodeBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				// Clearing the Selected flag with XOR makes DrawBackground paint the yellow back
				// colour instead of the system highlight.
				e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, System.Drawing.Color.Yellow);
				e.DrawBackground();
				e.Graphics.DrawString(lb_NodeBox.Items[e.Index].ToString(), e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);

				e.DrawFocusRectangle();
			}
			else
			{
				e.DrawBackground();
				Graphics g = e.Graphics;

				Brush fontColor = Brushes.Black;
				Brush fontColor2 = Brushes.Red;


				if (e.Index < 0)
					return;

				// The first four rows are headers without a numeric second field, so only rows
				// from index 4 are coloured by value.
				if (e.Index < 4)
					fontColor = Brushes.Black;

				// Silver covers the default background painted above, for unselected rows only.
				g.FillRectangle(new SolidBrush(Color.Silver), e.Bounds);


				if (e.Index >= 4)
					Judge_Node_color(lb_NodeBox.Items[e.Index].ToString(), ref fontColor);
				e.Graphics.DrawString(lb_NodeBox.Items[e.Index].ToString(), e.Font, fontColor, e.Bounds, StringFormat.GenericDefault);


				e.DrawFocusRectangle();
			}
		}

		/// <summary>
		/// Sets green when the row's value lies within the current location's fences, bounds
		/// included, and red otherwise. Example: fences 10 to 50 give 50 green and 51 red. With no
		/// by-node results, or a negative location, the colour is left as passed in.
		/// </summary>
		private void Judge_Node_color(string item_str, ref Brush color)
		{
			string[] split = item_str.Split(",".ToArray(), System.StringSplitOptions.RemoveEmptyEntries);
			// Only node-box file rows reach here, in the form "TP[n], value, name", so split[1] is
			// the value.
			double Val = Convert.ToDouble(split[1]);


			if (m_st.m_Res_byNode[m_RadioIdx].Count == 0)
				return;

			if (m_now_AxisLabel < 0)
				return;

			// A location index greater than the box-plot count is pulled back to the last index
			// before the lookup.
			if (m_now_AxisLabel > m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx].Count)
				m_now_AxisLabel = m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx].Count - 1;

			if (Val <= m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx][m_now_AxisLabel].UpperFence && Val >= m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx][m_now_AxisLabel].LowerFence)
				color = Brushes.Green;
			else
				color = Brushes.Red;
		}

		/// <summary>
		/// Rebuilds the location list for m_now_AxisLabel. It writes four header rows (grid
		/// position, location, median with Q1 and Q3 when the algorithm is on, and fences), then
		/// one row per file sorted by value.
		/// </summary>
		public void ListFiletoBox()
		{
			if (m_st.m_Res_byNode == null)
				return;
			// A location with no by-node result leaves the previous list in place.
			if (m_st.m_Res_byNode[m_RadioIdx].ContainsKey(m_now_AxisLabel))
			{
				int i;
				if (lb_NodeBox.Items.Count != 0)
				{
					// Rows are removed from the end back to the start, which empties the list.
					for (i = lb_NodeBox.Items.Count - 1; i >= 0; i--)
						lb_NodeBox.Items.RemoveAt(i);
				}

				string tmp_str = "";

				int x_idx = 0, y_idx = 0;
				// The location index maps row-major onto a grid Xch wide, 1-based. Example: Xch =
				// 10 and location 23 give X:4 Y:3.
				x_idx = (m_now_AxisLabel % GBV.m_TestItemInfo[m_RadioIdx].Xch) + 1;
				y_idx = (m_now_AxisLabel / GBV.m_TestItemInfo[m_RadioIdx].Xch) + 1;

				lb_NodeBox.Items.Add(string.Format("X:{0}      Y:{1}", x_idx.ToString(), y_idx.ToString()));
				lb_NodeBox.Items.Add(string.Format("Location:{0}", m_now_AxisLabel.ToString()));

				// The third header row holds Q1 and Q3 only when the outlier algorithm is enabled
				// for this type. Either way it stays a single row, so the header count is four.
				if (GBV.m_OutlierSetting[m_RadioIdx].OutlierAlgEnable)
					lb_NodeBox.Items.Add(string.Format("Median:{0}  Q1:{1}  Q3:{2}", m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx][m_now_AxisLabel].Median,
															m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx][m_now_AxisLabel].Q1, m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx][m_now_AxisLabel].Q3));
				else
					lb_NodeBox.Items.Add(string.Format("Median:{0}", m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx][m_now_AxisLabel].Median));


				lb_NodeBox.Items.Add(string.Format("Lower:{0}   Upper:{1}", m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx][m_now_AxisLabel].LowerFence, m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx][m_now_AxisLabel].UpperFence));

				var ret_list = new List<LogList>();
				// The row order follows the parent's descending checkbox. Pre-outlier data is used
				// whenever it exists.
				if (m_Form.chk_descenting.Checked)
				{
					if (m_st.m_Res_NodeInfo_beforeOutlier[m_RadioIdx].Count == 0)
						ret_list = m_st.m_Res_NodeInfo[m_RadioIdx][m_now_AxisLabel]._list.OrderByDescending(xx => xx.dVal).ToList();
					else
						ret_list = m_st.m_Res_NodeInfo_beforeOutlier[m_RadioIdx][m_now_AxisLabel]._list.OrderByDescending(xx => xx.dVal).ToList();
				}
				else
				{
					if (m_st.m_Res_NodeInfo_beforeOutlier[m_RadioIdx].Count == 0)
						ret_list = m_st.m_Res_NodeInfo[m_RadioIdx][m_now_AxisLabel]._list.OrderBy(xx => xx.dVal).ToList();
					else
						ret_list = m_st.m_Res_NodeInfo_beforeOutlier[m_RadioIdx][m_now_AxisLabel]._list.OrderBy(xx => xx.dVal).ToList();
				}

				foreach (LogList each_list in ret_list)
				{
					// Entries whose log is no longer loaded are skipped.
					if (m_st.m_AllLogs.ContainsKey(each_list.full_fn))
					{
						// Each file row reads "TP[n],   value,    name". The double-click, Show
						// Data, copy and move handlers and Judge_Node_color all rely on its three
						// comma-separated parts.
						tmp_str = string.Format("TP[{0}],   {1},    {2}", each_list.tp_idx.ToString(), each_list.dVal.ToString(), m_st.m_AllLogs[each_list.full_fn].fn);
						lb_NodeBox.Items.Add(tmp_str);
					}
				}

				// Owner drawing lets lb_NodeBox_DrawItem colour each row by its fence result.
				lb_NodeBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
				System.Drawing.Graphics box_g = lb_NodeBox.CreateGraphics();
				// The four header rows keep the list non-empty, so the last row can always be
				// measured. The extent follows that row's width so long file names can scroll.
				int hzScroll = (int)box_g.MeasureString(lb_NodeBox.Items[lb_NodeBox.Items.Count - 1].ToString(), lb_NodeBox.Font).Width;
				lb_NodeBox.HorizontalExtent = hzScroll;

			}
		}

		/// <summary>
		/// Handles the data-type radio buttons. Both the button losing its check and the one
		/// gaining it raise this event, and only the checked one acts.
		/// </summary>
		public void NodeRadio_CheckedChanged(object sender, EventArgs e)
		{
			Stopwatch sw = new Stopwatch();
			sw.Start();

			RadioButton Dc_rb = sender as RadioButton;
			string s;
			if (Dc_rb.Checked)
			{
				s = Dc_rb.Name;
				s = s.Replace("FLP_Outliers_", "");
				// Radio buttons must be named "FLP_Outliers_" plus an Enum_KeyName member, or
				// Enum.Parse throws.
				m_RadioIdx = (Enum_KeyName)Enum.Parse(typeof(Enum_KeyName), s);
				// The text boxes now show the chosen type's four fence ratios, ready for the Set
				// button.
				this.tb_upper_ratio.Text = GBV.m_OutlierSetting[m_RadioIdx].Fence_Limit[0].ToString();
				this.tb_lower_ratio.Text = GBV.m_OutlierSetting[m_RadioIdx].Fence_Limit[1].ToString();
				this.tb_upper_edge_ratio.Text = GBV.m_OutlierSetting[m_RadioIdx].Fence_Limit[2].ToString();
				this.tb_lower_edge_ratio.Text = GBV.m_OutlierSetting[m_RadioIdx].Fence_Limit[3].ToString();
				// Fences are recomputed and redrawn only when outlier results exist for this data
				// type.
				if (m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx].Count != 0)
				{
					// Update_Fence runs before UpdateUI, which reads this type's m_Ret_Outliers to
					// colour and draw.
					m_st.m_OLfunc.Update_Fence(m_RadioIdx);
					UpdateUI(true);
				}
			}
		}

		/// <summary>
		/// Enables or disables each named line series to match its checkbox. The FindByName guards
		/// let this run when the lines are absent, as in bias mode or before the first draw. Q1 and
		/// Q3 have no checkbox and stay enabled.
		/// </summary>
		private void Ctrl_line_display_status()
		{
			if (this.chart_NodePoint.Series.FindByName("Median") != null)
			{
				if (this.chk_median.Checked)
					this.chart_NodePoint.Series["Median"].Enabled = true;
				else
					this.chart_NodePoint.Series["Median"].Enabled = false;
			}

			if (this.chart_NodePoint.Series.FindByName("UpperFence") != null)
			{
				if (this.chk_upper.Checked)
					this.chart_NodePoint.Series["UpperFence"].Enabled = true;
				else
					this.chart_NodePoint.Series["UpperFence"].Enabled = false;
			}

			if (this.chart_NodePoint.Series.FindByName("LowerFence") != null)
			{
				if (this.chk_lower.Checked)
					this.chart_NodePoint.Series["LowerFence"].Enabled = true;
				else
					this.chart_NodePoint.Series["LowerFence"].Enabled = false;
			}

			if (this.chart_NodePoint.Series.FindByName("FilteredAvg") != null)
			{
				if (this.chk_filtered_avg.Checked)
					this.chart_NodePoint.Series["FilteredAvg"].Enabled = true;
				else
					this.chart_NodePoint.Series["FilteredAvg"].Enabled = false;
			}

			if (this.chart_NodePoint.Series.FindByName("Avg") != null)
			{
				if (this.chk_avg.Checked)
					this.chart_NodePoint.Series["Avg"].Enabled = true;
				else
					this.chart_NodePoint.Series["Avg"].Enabled = false;
			}
		}

		private void Chk_Line_CheckedChanged(object sender, EventArgs e)
		{
			Ctrl_line_display_status();
			// DoEvents repaints the chart at once after a line is toggled.
			Application.DoEvents();
		}

		/// <summary>
		/// Colours a point red when it lies strictly outside the fences and green otherwise.
		/// Example: fences 10 to 50 give 50 green and 50.1 red. Judge_Node_color applies the same
		/// bounds to list rows.
		/// </summary>
		private void SetPntColor(double val, OutliersFunc.Box_Plot plot, ref DataPoint newDP)
		{
			if (m_pnt_type == SeriesChartType.FastPoint)
				return;

			if (val < plot.LowerFence || val > plot.UpperFence)
				newDP.Color = Color.Red;
			else
				newDP.Color = Color.Green;
		}


		/// <summary>
		/// Rebuilds the chart with a Maximum and a Minimum point per location from Ret_NodeInfo,
		/// coloured by that location's box plot. It also refills the fail list and stores the fail
		/// count for the selected type.
		/// </summary>
		public void ShowPointChart(Dictionary<int, OneNodeInfo> Ret_NodeInfo, Dictionary<int, OutliersFunc.Box_Plot> Ret_Outliers, bool show)
		{
			// The fail list is cleared first, so earlier rows never carry into this build or its
			// count.
			list_FailBox.Items.Clear();

			Stopwatch sw = new Stopwatch();
			sw.Reset();
			sw.Start();

			// With no locations, the existing series keep their definitions but lose their points,
			// and the fail list stays empty.
			if (Ret_NodeInfo.Count() == 0)
			{
				foreach (Series each_series in chart_NodePoint.Series)
				{
					each_series.Points.Clear();
				}
				return;
			}

			chart_NodePoint.ChartAreas["ChartArea1"].AxisY.Title = "Value";

			List<double> avg_y = new List<double>();


			// Clearing drops the fence and average lines too. UpdateUI adds them back afterwards
			// through Draw_ThrLine.
			chart_NodePoint.Series.Clear();
			// The chart stays hidden while its series are rebuilt and is shown again once all are
			// added.
			chart_NodePoint.Visible = false;
			System.Windows.Forms.DataVisualization.Charting.Series[] series = new System.Windows.Forms.DataVisualization.Charting.Series[2];
			series[0] = new System.Windows.Forms.DataVisualization.Charting.Series("Maximum");
			series[0].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
			series[0].IsXValueIndexed = false;
			series[0].Points.Clear();

			series[1] = new System.Windows.Forms.DataVisualization.Charting.Series("Minimum");
			series[1].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
			series[1].IsXValueIndexed = false;
			series[1].Points.Clear();

			foreach (KeyValuePair<int, OneNodeInfo> each_list in Ret_NodeInfo)
			{
				// Sorting descending makes [0] the maximum and the last entry the minimum. An
				// empty _list would throw here.
				var SortList_withFileName_OLA = Ret_NodeInfo[each_list.Key]._list.OrderByDescending(NodeList => NodeList.dVal).ToList();

				// X is the location key itself. Because IsXValueIndexed is false, gaps in the keys
				// stay visible as gaps.
				DataPoint newDP = new DataPoint((double)each_list.Key, SortList_withFileName_OLA[0].dVal);
				newDP.AxisLabel = each_list.Key.ToString();
				// Ret_Outliers needs an entry for every key in Ret_NodeInfo, or this lookup
				// throws.
				SetPntColor(SortList_withFileName_OLA[0].dVal, Ret_Outliers[each_list.Key], ref newDP);
				// In fail-only mode the red colour set by SetPntColor is the out-of-fence test, so
				// this must follow that call.
				if (onlyListFailDataToolStripMenuItem.Checked)
				{
					if (newDP.Color == Color.Red)
						series[0].Points.Add(newDP);
				}
				else
					series[0].Points.Add(newDP);
				series[0].BorderWidth = 3;
				series[0].MarkerSize = 15;

				newDP = new DataPoint((double)each_list.Key, SortList_withFileName_OLA[SortList_withFileName_OLA.Count() - 1].dVal);
				newDP.AxisLabel = each_list.Key.ToString();
				SetPntColor(SortList_withFileName_OLA[SortList_withFileName_OLA.Count() - 1].dVal, Ret_Outliers[each_list.Key], ref newDP);
				if (onlyListFailDataToolStripMenuItem.Checked)
				{
					if (newDP.Color == Color.Red)
						series[1].Points.Add(newDP);
				}
				else
					series[1].Points.Add(newDP);
				series[1].BorderWidth = 3;
				series[1].MarkerSize = 15;

				// Every value of the location is checked for the fail list, not only the plotted
				// maximum and minimum.
				GetFailFiles(each_list.Key, SortList_withFileName_OLA, Ret_Outliers[each_list.Key]);
			}

			this.chart_NodePoint.Invalidate();
			this.chart_NodePoint.Series.ResumeUpdates();
			// The series are added only after all their points exist, so the chart lays them out
			// once.
			this.chart_NodePoint.Series.Add(series[0]);
			this.chart_NodePoint.Series.Add(series[1]);
			this.chart_NodePoint.ChartAreas["ChartArea1"].RecalculateAxesScale();
			// NaN returns the Y axis to automatic scaling after the bias chart fixed its limits.
			this.chart_NodePoint.ChartAreas["ChartArea1"].AxisY.Maximum = Double.NaN;
			this.chart_NodePoint.ChartAreas["ChartArea1"].AxisY.Minimum = Double.NaN;
			this.chart_NodePoint.Refresh();
			this.chart_NodePoint.ResumeLayout();
			sw.Stop();
			sw.Restart();
			this.chart_NodePoint.Visible = true;
			sw.Stop();
			// The count row goes in at index 0 after all fail rows are added. Its own row is why
			// one is subtracted below. The count is kept only when the Inline_Defect setting is
			// enabled, whatever data type is selected.
			list_FailBox.Items.Insert(0, "Number of files: " + (list_FailBox.Items.Count).ToString());
			if (GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax].Enable == true)
				m_st.m_OLfunc.m_FailFileCnt[m_RadioIdx] = list_FailBox.Items.Count - 1;
			else
				m_st.m_OLfunc.m_FailFileCnt[m_RadioIdx] = 0;

		}

		/// <summary>
		/// Fills m_Avg_Ret and m_FilterAvg_Ret slot 0 with per-location averages of all values, and
		/// of values whose file row is absent from the fail list. Slot 1 gets the block averages.
		/// m_Bias holds the filtered-against-plain difference as a percentage.
		/// </summary>
		private void Calc_FilterAvg(Dictionary<int, OneNodeInfo> Ret_NodeInfo)
		{
			m_st.m_OLfunc.m_Avg_Ret[0][m_RadioIdx].Clear();
			m_st.m_OLfunc.m_FilterAvg_Ret[0][m_RadioIdx].Clear();
			m_st.m_OLfunc.m_Avg_Ret[1][m_RadioIdx].Clear();
			m_st.m_OLfunc.m_FilterAvg_Ret[1][m_RadioIdx].Clear();
			m_Bias[0][m_RadioIdx].Clear();
			m_Bias[1][m_RadioIdx].Clear();
			// m_FilterFileList collects, once each, the file names excluded from the filtered
			// average.
			m_st.m_OLfunc.m_FilterFileList.Clear();
			// max_x counts only the file rows of the location now in lb_NodeBox, because
			// ListFiletoBox always puts four header rows above them. filter_x also drops the fail
			// rows, whose box carries one "Number of files" header. Example: 24 node rows and 4
			// fail rows give max_x = 20 and filter_x = 17. Both divisors apply to every location.
			int max_x = lb_NodeBox.Items.Count - 4;
			int filter_x = (lb_NodeBox.Items.Count - 4) - (list_FailBox.Items.Count - 1);
			foreach (KeyValuePair<int, OneNodeInfo> each_node in Ret_NodeInfo)
			{
				// One zero slot is added per location, and the lists are then indexed by location
				// key. The keys must therefore run 0..n-1 in iteration order.
				m_st.m_OLfunc.m_FilterAvg_Ret[0][m_RadioIdx].Add(0);
				m_st.m_OLfunc.m_Avg_Ret[0][m_RadioIdx].Add(0);
				m_Bias[0][m_RadioIdx].Add(0);
				m_st.m_OLfunc.m_Avg_Ret[1][m_RadioIdx].Add(0);
				m_st.m_OLfunc.m_FilterAvg_Ret[1][m_RadioIdx].Add(0);
				m_Bias[1][m_RadioIdx].Add(0);

				foreach (var each_list in each_node.Value._list)
				{
					string str = "";
					str = string.Format("TP[{0}],   {1}", each_list.tp_idx, m_st.m_AllLogs[each_list.full_fn].fn);
					// This string must match the format GetFailFiles writes exactly, spaces
					// included, or failing files count toward the filtered average.
					if (!list_FailBox.Items.Contains(str))
						m_st.m_OLfunc.m_FilterAvg_Ret[0][m_RadioIdx][each_node.Key] += each_list.dVal;
					else
					{
						if (!m_st.m_OLfunc.m_FilterFileList.Exists(t => t == m_st.m_AllLogs[each_list.full_fn].fn))
							m_st.m_OLfunc.m_FilterFileList.Add(m_st.m_AllLogs[each_list.full_fn].fn);
					}
					// The plain average sums every value, including the excluded ones.
					m_st.m_OLfunc.m_Avg_Ret[0][m_RadioIdx][each_node.Key] += each_list.dVal;
				}

				// When the fail rows use up all file rows, the filtered average is 0. With a
				// non-zero plain average, the bias then becomes (0 - avg) / avg = -100 percent.
				if (filter_x <= 0)
					m_st.m_OLfunc.m_FilterAvg_Ret[0][m_RadioIdx][each_node.Key] = 0;
				else
				{
					if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
						m_st.m_OLfunc.m_FilterAvg_Ret[0][m_RadioIdx][each_node.Key] = GBV.MathRound0(m_st.m_OLfunc.m_FilterAvg_Ret[0][m_RadioIdx][each_node.Key] / filter_x);
					else
						m_st.m_OLfunc.m_FilterAvg_Ret[0][m_RadioIdx][each_node.Key] = GBV.MathRound2(m_st.m_OLfunc.m_FilterAvg_Ret[0][m_RadioIdx][each_node.Key] / filter_x);
				}

				if (max_x <= 0)
					m_st.m_OLfunc.m_Avg_Ret[0][m_RadioIdx][each_node.Key] = 0;
				else
				{
					if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
						m_st.m_OLfunc.m_Avg_Ret[0][m_RadioIdx][each_node.Key] = GBV.MathRound0(m_st.m_OLfunc.m_Avg_Ret[0][m_RadioIdx][each_node.Key] / max_x);
					else
						m_st.m_OLfunc.m_Avg_Ret[0][m_RadioIdx][each_node.Key] = GBV.MathRound2(m_st.m_OLfunc.m_Avg_Ret[0][m_RadioIdx][each_node.Key] / max_x);
				}

				//Calc Bias
				if (m_st.m_OLfunc.m_Avg_Ret[0][m_RadioIdx][each_node.Key] == 0)
					m_Bias[0][m_RadioIdx][each_node.Key] = 0;
				else
					m_Bias[0][m_RadioIdx][each_node.Key] = GBV.MathRoundN(((m_st.m_OLfunc.m_FilterAvg_Ret[0][m_RadioIdx][each_node.Key] - m_st.m_OLfunc.m_Avg_Ret[0][m_RadioIdx][each_node.Key]) / m_st.m_OLfunc.m_Avg_Ret[0][m_RadioIdx][each_node.Key]), 4) * 100;
			}

			//calc block
			int max_block = m_blk.m_BlockInfo[m_RadioIdx].Partition.Count;
			double[] total_avg = new double[max_block];
			int[] all = new int[max_block];
			double[] filter = new double[max_block];
			Array.Clear(total_avg, 0, total_avg.Length);
			Array.Clear(all, 0, all.Length);
			Array.Clear(filter, 0, total_avg.Length);

			foreach (KeyValuePair<int, OneNodeInfo> each_node in Ret_NodeInfo)
			{
				// block_idx must be below the Partition count of m_RadioIdx, or the array index
				// throws.
				total_avg[each_node.Value.block_idx] += m_st.m_OLfunc.m_Avg_Ret[0][m_RadioIdx][each_node.Key];
				all[each_node.Value.block_idx]++;
				filter[each_node.Value.block_idx] += m_st.m_OLfunc.m_FilterAvg_Ret[0][m_RadioIdx][each_node.Key];
			}

			for (int i = 0; i < max_block; i++)
			{
				// A block with no locations divides 0 by 0 here and gets NaN.
				total_avg[i] = GBV.MathRound2(total_avg[i] / all[i]);
				filter[i] = GBV.MathRound2(filter[i] / all[i]);
			}

			// Ret_NodeInfo[j] looks up by key, so this loop also requires keys 0..Count-1.
			for (int j = 0; j < Ret_NodeInfo.Count(); j++)
			{
				int blk_idx = Ret_NodeInfo[j].block_idx;
				// Every location copies its block's values, so all locations in a block share one
				// slot-1 bias.
				m_st.m_OLfunc.m_Avg_Ret[1][m_RadioIdx][j] = total_avg[blk_idx];
				m_st.m_OLfunc.m_FilterAvg_Ret[1][m_RadioIdx][j] = filter[blk_idx];

				//Calc Bias
				if (m_st.m_OLfunc.m_Avg_Ret[1][m_RadioIdx][j] == 0)
					m_Bias[1][m_RadioIdx][j] = 0;
				else
					m_Bias[1][m_RadioIdx][j] = GBV.MathRoundN(((m_st.m_OLfunc.m_FilterAvg_Ret[1][m_RadioIdx][j] - m_st.m_OLfunc.m_Avg_Ret[1][m_RadioIdx][j]) / m_st.m_OLfunc.m_Avg_Ret[1][m_RadioIdx][j]), 4) * 100;
			}
		}

		/// <summary>
		/// Adds one FastLine series each for median, lower fence, upper fence, filtered average and
		/// average, plus Q1 and Q3 when enabled. Each has one point per box-plot location, and
		/// checkbox visibility is then applied.
		/// </summary>
		private void Draw_ThrLine(Dictionary<int, OutliersFunc.Box_Plot> box_plot)
		{
			// With the outlier algorithm on, Q1 and Q3 lines are added as indexes 5 and 6. The
			// index order here must match the names assigned below, which Ctrl_line_display_status
			// looks up.
			int Q_line_cnt = 7;
			if (!(GBV.m_OutlierSetting[m_RadioIdx].OutlierAlgEnable))
				Q_line_cnt = 5;

			System.Windows.Forms.DataVisualization.Charting.Series[] series = new System.Windows.Forms.DataVisualization.Charting.Series[Q_line_cnt];


			for (int i = 0; i < Q_line_cnt; i++)
			{
				series[i] = new System.Windows.Forms.DataVisualization.Charting.Series("");
				series[i].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
				// Point updates on each new series are suspended while its points are filled.
				series[i].Points.SuspendUpdates();
				series[i].IsXValueIndexed = false;
				series[i].Points.Clear();
			}

			DataPoint newDP;
			foreach (var each_plot in box_plot)
			{
				newDP = new DataPoint((double)each_plot.Key, each_plot.Value.Median);
				newDP.AxisLabel = each_plot.Key.ToString();
				series[0].Points.Add(newDP);

				newDP = new DataPoint((double)each_plot.Key, each_plot.Value.LowerFence);
				newDP.AxisLabel = each_plot.Key.ToString();
				series[1].Points.Add(newDP);

				newDP = new DataPoint((double)each_plot.Key, each_plot.Value.UpperFence);
				newDP.AxisLabel = each_plot.Key.ToString();
				series[2].Points.Add(newDP);

				// GBV.m_avgtype picks the per-location set (0) or the per-block set (1) that
				// Calc_FilterAvg fills.
				newDP = new DataPoint((double)each_plot.Key, m_st.m_OLfunc.m_FilterAvg_Ret[(int)GBV.m_avgtype][m_RadioIdx][each_plot.Key]);
				newDP.AxisLabel = each_plot.Key.ToString();
				series[3].Points.Add(newDP);

				newDP = new DataPoint((double)each_plot.Key, m_st.m_OLfunc.m_Avg_Ret[(int)GBV.m_avgtype][m_RadioIdx][each_plot.Key]);
				newDP.AxisLabel = each_plot.Key.ToString();
				series[4].Points.Add(newDP);


				if (GBV.m_OutlierSetting[m_RadioIdx].OutlierAlgEnable)
				{
					newDP = new DataPoint((double)each_plot.Key, each_plot.Value.Q1);
					newDP.AxisLabel = each_plot.Key.ToString();
					series[5].Points.Add(newDP);

					newDP = new DataPoint((double)each_plot.Key, each_plot.Value.Q3);
					newDP.AxisLabel = each_plot.Key.ToString();
					series[6].Points.Add(newDP);
				}
			}


			for (int i = 0; i < Q_line_cnt; i++)
			{
				// These names are the keys Ctrl_line_display_status uses to find each line.
				if (i == 0)
				{
					series[i].Name = "Median";
					series[i].Color = Color.Blue;
				}
				else if (i == 1)
				{
					series[i].Name = "LowerFence";
					series[i].Color = Color.OrangeRed;
				}
				else if (i == 2)
				{
					series[i].Name = "UpperFence";
					series[i].Color = Color.Magenta;
				}
				else if (i == 3)
				{
					series[i].Name = "FilteredAvg";
					series[i].Color = Color.Gold;
				}
				else if (i == 4)
				{
					series[i].Name = "Avg";
					series[i].Color = Color.Chocolate;
				}
				else if (i == 5)
				{
					series[i].Name = "Q1";
					series[i].Color = Color.CornflowerBlue;
				}
				else if (i == 6)
				{
					series[i].Name = "Q3";
					series[i].Color = Color.DarkBlue;
				}
				series[i].IsValueShownAsLabel = false;
				series[i].BorderWidth = 3;
				series[i].Font = new Font("Times", 10);
				chart_NodePoint.Series.Add(series[i]);
			}

			// Newly added lines take the current checkbox states at once.
			Ctrl_line_display_status();
		}

		/// <summary>
		/// Focuses the chart when needed, then hands the wheel event to the parent's ZoomAction.
		/// </summary>
		private void chart_Distribution_MouseWheel(object sender, MouseEventArgs e)
		{
			if (chart_NodePoint.Focused == false)
			{
				// The chart needs focus to receive mouse-wheel events for zooming.
				chart_NodePoint.Focus();
				System.Console.WriteLine("Now focused");
			}
			else
			{
				System.Console.WriteLine("Was already focused");
			}


			m_Form.ZoomAction(sender, e);
		}

		/// <summary>
		/// Stores the four ratios for the selected type, then recomputes fences and redraws. If any
		/// box is empty, nothing changes.
		/// </summary>
		private void btn_set_Click(object sender, EventArgs e)
		{
			if (tb_upper_ratio.Text == "" || tb_lower_ratio.Text == "" || tb_upper_edge_ratio.Text == "" || tb_lower_edge_ratio.Text == "")
				return;

			GBV.m_OutlierSetting[m_RadioIdx].Fence_Limit[0] = Convert.ToDouble(tb_upper_ratio.Text);
			GBV.m_OutlierSetting[m_RadioIdx].Fence_Limit[1] = Convert.ToDouble(tb_lower_ratio.Text);
			GBV.m_OutlierSetting[m_RadioIdx].Fence_Limit[2] = Convert.ToDouble(tb_upper_edge_ratio.Text);
			GBV.m_OutlierSetting[m_RadioIdx].Fence_Limit[3] = Convert.ToDouble(tb_lower_edge_ratio.Text);

			m_st.m_OLfunc.Update_Fence(m_RadioIdx);
			UpdateUI(true);
		}

		public void UpdateUI(bool show_chart)
		{
			// The order matters. ShowPointChart fills list_FailBox and ListFiletoBox fills
			// lb_NodeBox. Calc_FilterAvg reads both counts, and Draw_ThrLine plots the averages it
			// produces.
			if (show_chart)
			{
				ListFiletoBox();
				// In bias mode the point chart is not rebuilt, so list_FailBox keeps the rows from
				// the last point build, and Calc_FilterAvg uses those.
				if (dDisplayBias_MenuItem.Checked == false)
					ShowPointChart(m_st.m_Res_NodeInfo_beforeOutlier[m_RadioIdx], m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx], true);
			}

			// Pre-outlier data is used whenever it exists, the same choice ListFiletoBox makes.
			// Averages are recomputed even when show_chart is false.
			if (m_st.m_Res_NodeInfo_beforeOutlier[m_RadioIdx].Count == 0)
				Calc_FilterAvg(m_st.m_Res_NodeInfo[m_RadioIdx]);
			else
				Calc_FilterAvg(m_st.m_Res_NodeInfo_beforeOutlier[m_RadioIdx]);

			if (show_chart)
			{
				if (dDisplayBias_MenuItem.Checked)
					ShowBiasChart();
				else
					Draw_ThrLine(m_st.m_OLfunc.m_Ret_Outliers[m_RadioIdx]);
			}
		}

		private void tb_ratio_TextChanged(object sender, EventArgs e)
		{
			TextBox tb = sender as TextBox;

			if (tb == null)
				return;

			// The pattern matches any non-digit character, so a decimal point or minus sign is
			// rejected too. The last character is removed on the assumption that it was the one
			// just typed. Setting Text raises this handler again.
			bool isNum = Regex.IsMatch(tb.Text, @"[^0-9]");
			// An empty box matches nothing and is accepted here. btn_set_Click then refuses to
			// apply it.
			if (isNum)
			{
				MessageBoxEx.Show("Please enter only numbers.", " ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				tb.Text = tb.Text.Remove(tb.Text.Length - 1);
			}
		}

		/// <summary>
		/// Steps the ratio box paired with the scroll bar by one. Example: "30" with the up arrow
		/// becomes 31, and "0" with the down arrow stays 0. Any other scroll type rewrites the
		/// value unchanged. The last branch serves vScrollBar_edge_lf.
		/// </summary>
		private void vScrollBar_outliers_Scroll(object sender, ScrollEventArgs e)
		{
			VScrollBar vs = sender as VScrollBar;
			double idx = 0;
			if (vs == this.vScrollBar_aa_uf)
			{
				// Text that does not parse gives 0 before the step.
				Double.TryParse(tb_upper_ratio.Text, out idx);
				// SmallDecrement is the up arrow, so it raises the ratio. Values are floored at
				// zero.
				if (e.Type == ScrollEventType.SmallDecrement)
					idx++;
				else if (e.Type == ScrollEventType.SmallIncrement)
					idx--;

				if (idx < 0)
					idx = 0;
				// Writing the text raises tb_ratio_TextChanged. The value takes effect only when
				// Set is pressed.
				tb_upper_ratio.Text = idx.ToString();
			}
			else if (vs == this.vScrollBar_aa_lf)
			{
				Double.TryParse(tb_lower_ratio.Text, out idx);
				if (e.Type == ScrollEventType.SmallDecrement)
					idx++;
				else if (e.Type == ScrollEventType.SmallIncrement)
					idx--;

				if (idx < 0)
					idx = 0;
				tb_lower_ratio.Text = idx.ToString();
			}
			else if (vs == this.vScrollBar_edge_uf)
			{
				Double.TryParse(tb_upper_edge_ratio.Text, out idx);
				if (e.Type == ScrollEventType.SmallDecrement)
					idx++;
				else if (e.Type == ScrollEventType.SmallIncrement)
					idx--;

				if (idx < 0)
					idx = 0;
				tb_upper_edge_ratio.Text = idx.ToString();
			}
			else
			{
				Double.TryParse(tb_lower_edge_ratio.Text, out idx);
				if (e.Type == ScrollEventType.SmallDecrement)
					idx++;
				else if (e.Type == ScrollEventType.SmallIncrement)
					idx--;

				if (idx < 0)
					idx = 0;
				tb_lower_edge_ratio.Text = idx.ToString();
			}
		}

		private void chart_NodePoint_MouseHover(object sender, EventArgs e)
		{
			// Focus is taken on hover so the wheel zooms without a click first.
			chart_NodePoint.Focus();
		}

		/// <summary>
		/// Adds a "TP[n],   name" row for each value outside the fences. This two-part format is
		/// what the list handlers use to tell fail rows from three-part location rows. The same
		/// file at different TP indexes yields separate rows.
		/// </summary>
		private void GetFailFiles(int node_idx, List<LogList> _list, OutliersFunc.Box_Plot plot)
		{
			string str = "";
			foreach (var each_list in _list)
			{
				if (each_list.dVal < plot.LowerFence || each_list.dVal > plot.UpperFence)
				{
					str = string.Format("TP[{0}],   {1}", each_list.tp_idx, m_st.m_AllLogs[each_list.full_fn].fn);
					if (!list_FailBox.Items.Contains(str))
					{
						// Only logs whose data format parsed are listed. The Contains check keeps
						// a file failing at several locations to one row.
						if (m_st.m_AllLogs[each_list.full_fn].data_fmt_ok)
							list_FailBox.Items.Add(str);
					}
				}
			}
		}

		private void onlyListFailDataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			UpdateUI(true);
		}

		/// <summary>
		/// Tooltips for data points show the location (X value) and the value to one decimal. Other
		/// chart elements keep their default text.
		/// </summary>
		private void chart_NodePoint_GetToolTipText(object sender, ToolTipEventArgs e)
		{
			// Check selected chart element and set tooltip text for it
			switch (e.HitTestResult.ChartElementType)
			{
				case ChartElementType.DataPoint:
					var i = e.HitTestResult.PointIndex;
					var dataPoint = e.HitTestResult.Series.Points[i];
					e.Text = string.Format("location:{0}; value:{1:F1}", dataPoint.XValue, dataPoint.YValues[0]);
					break;
			}
		}

		/// <summary>
		/// Opens the list menu on a right click, only when the active tab's list has a selected,
		/// non-empty row.
		/// </summary>
		private void ListBox_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// The active tab's name decides which list the selection comes from.
				if (tabPage.TabPages[tabPage.SelectedIndex].Name == "tabPage_AllFileList")
				{
					if (lb_NodeBox.SelectedItem == null || lb_NodeBox.SelectedItem.ToString() == "")
						return;
				}
				else
				{
					if (list_FailBox.SelectedItem == null || list_FailBox.SelectedItem.ToString() == "")
						return;
				}

				ListBoxMenuStrip.Show(Control.MousePosition.X, Control.MousePosition.Y);
			}
		}

		/// <summary>
		/// Finds the selected row's log by file name and opens it in a modal TeeChartShow_Fm for
		/// the selected type. Three-part rows are accepted from either list, two-part rows only
		/// from the fail tab, and anything else returns.
		/// </summary>
		private void showDataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string s = "";
			if (tabPage.TabPages[tabPage.SelectedIndex].Name == "tabPage_AllFileList")
				s = this.lb_NodeBox.SelectedItem.ToString();
			else
				s = this.list_FailBox.SelectedItem.ToString();

			var split = s.Split(',');
			string file_name = "";

			if (split.Length == 3)
			{
				split[2] = split[2].TrimStart().TrimEnd();
				KeyValuePair<string, LogContent> pair = m_st.m_AllLogs.FirstOrDefault(x => x.Value.fn.TrimStart().TrimEnd() == split[2]);
				file_name = pair.Key;
			}
			else if (split.Length == 2 && tabPage.TabPages[tabPage.SelectedIndex].Name != "tabPage_AllFileList")
			{
				split[1] = split[1].TrimStart().TrimEnd();
				file_name = m_st.m_AllLogs.FirstOrDefault(x => x.Value.fn.TrimStart().TrimEnd() == split[1]).Key;
			}
			else
			{
				return;
			}
			TeeChartShow_Fm TP = new TeeChartShow_Fm(m_RadioIdx, m_st.m_AllLogs[file_name.ToString()], false,false);

			// The detail chart receives by-node or by-block results to match the parent's mode.
			if(m_Form.rd_bynode.Checked)
				TP.SetCurData(false, m_st.m_Res_byNode[m_RadioIdx]);
            else
				TP.SetCurData(false, m_st.m_Res_byBlock[m_RadioIdx]);
			// The chart header shows the log's full path key.
			TP.tChart2D.Header.Lines = new string[] { file_name };
			TP.ShowChart(m_RadioIdx, false);
			TP.ShowDialog();
		}

		/// <summary>
		/// Copies the log file of each selected row in the active list into
		/// GBV.m_files_collection_path, overwriting same-named files. Rows whose comma split is not
		/// two or three parts, such as headers, are skipped. The lists are not changed.
		/// </summary>
		private void CtrlCToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!Directory.Exists(GBV.m_files_collection_path))
			{
				MessageBoxEx.Show("Path is invalid", "Copy", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
				return;
			}

			ListBox LB;
			if (tabPage.TabPages[tabPage.SelectedIndex].Name == "tabPage_AllFileList")
				LB = lb_NodeBox;
			else
				LB = list_FailBox;

			int count = LB.SelectedItems.Count;
			int idx;
			string s;
			string key;
			List<string> delete_keyList = new List<string>();

			for (int i = 0; i < count; i++)
			{
				idx = LB.SelectedIndices[i];
				s = LB.Items[idx].ToString();
				key = "";

				var split = s.Split(',');
				if (split.Length == 3 || split.Length == 2)
				{
					split[split.Length - 1] = split[split.Length - 1].TrimStart().TrimEnd();
					KeyValuePair<string, LogContent> pair = m_st.m_AllLogs.FirstOrDefault(x => x.Value.fn.TrimStart().TrimEnd() == split[split.Length - 1]);
					key = pair.Key;
					// Only the file-name part of the row text forms the target name.
					split[split.Length - 1] = Path.GetFileName(split[split.Length - 1]);
					// Files are copied flat into one folder, so same-named files from different
					// folders overwrite each other.
					File.Copy(key.ToString(), Path.Combine(GBV.m_files_collection_path, split[split.Length - 1]), true);
				}
			}
		}

		/// <summary>
		/// Moves the log file of each selected row into the collection folder, marks the log
		/// deleted, and removes the row from both lists.
		/// </summary>
		private void ctrlXToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!Directory.Exists(GBV.m_files_collection_path))
			{
				MessageBoxEx.Show("Path is invalid", "Copy", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
				return;
			}

			ListBox LB;
			ListBox otherLB;
			if (tabPage.TabPages[tabPage.SelectedIndex].Name == "tabPage_AllFileList")
			{
				LB = lb_NodeBox;
				otherLB = list_FailBox;
			}
			else
			{
				LB = list_FailBox;
				otherLB = lb_NodeBox;
			}

			int count = LB.SelectedItems.Count;
			List<string> delete_fileList = new List<string>();

			for (int i = 0; i < count; i++)
			{
				int idx = LB.SelectedIndices[i];
				string s = LB.Items[idx].ToString();
				string key = "";

				var split = s.Split(',');
				if (split.Length == 3 || split.Length == 2)
				{
					split[split.Length - 1] = split[split.Length - 1].TrimStart().TrimEnd();
					KeyValuePair<string, LogContent> pair = m_st.m_AllLogs.FirstOrDefault(x => x.Value.fn.TrimStart().TrimEnd() == split[split.Length - 1]);
					key = pair.Key;
					// Marking the log deleted and not format-ok stops GetFailFiles from listing it
					// on the next rebuild.
					m_st.m_AllLogs[key].fileDelete = true;
					m_st.m_AllLogs[key].data_fmt_ok = false;

					if (File.Exists(key.ToString()))
					{
						split[split.Length - 1] = Path.GetFileName(split[split.Length - 1]);
						// The existing target is deleted first because File.Move throws when the
						// destination exists.
						if (File.Exists(Path.Combine(GBV.m_files_collection_path, split[split.Length - 1])))
							File.Delete(Path.Combine(GBV.m_files_collection_path, split[split.Length - 1]));
						File.Move(key.ToString(), Path.Combine(GBV.m_files_collection_path, split[split.Length - 1]));
						// Only rows whose source file existed are removed from the lists. The log
						// is marked deleted either way.
						delete_fileList.Add(s);
					}
				}
			}

			// Rows are removed only after the move loop, since removing earlier would shift the
			// SelectedIndices being read.
			foreach (var file in delete_fileList)
			{
				// The count is taken before any removal. The loop stops right after its single
				// RemoveAt, so the stale count is never used past that point.
				int total_cnt = otherLB.Items.Count;
				LB.Items.Remove(file);
				var split = file.Split(',');
				for (int j = 0; j < total_cnt; j++)
				{
					// The matching row in the other list is found by its "TP[n]" prefix and file
					// name, and only the first hit is removed.
					var other_split = otherLB.Items[j].ToString().Split(',');
					// Location rows and fail rows match even though their formats differ. Example:
					// "TP[3],   12,    a.log" matches "TP[3],   a.log".
					if (other_split[0] == split[0] && other_split[other_split.Length - 1].Trim() == split[split.Length - 1].Trim())
					{
						otherLB.Items.RemoveAt(j);
						break;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// With CheckOnClick, Checked has already flipped when Click is raised, so UpdateUI draws
		/// the newly chosen mode.
		/// </summary>
		private void dDisplayBias_MenuItem_Click(object sender, EventArgs e)
		{
			UpdateUI(true);
		}

		/// <summary>
		/// Replaces every series with one line of bias percentages from the m_Bias set chosen by
		/// GBV.m_avgtype. X is the list position, used as the location.
		/// </summary>
		private void ShowBiasChart()
		{
			chart_NodePoint.Series.Clear();
			chart_NodePoint.Visible = false;
			System.Windows.Forms.DataVisualization.Charting.Series[] series = new System.Windows.Forms.DataVisualization.Charting.Series[1];

			for (int i = 0; i < 1; i++)
			{
				series[i] = new System.Windows.Forms.DataVisualization.Charting.Series("");
				series[i].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
				series[i].Points.SuspendUpdates();
				series[i].IsXValueIndexed = false;
				series[i].Points.Clear();
				series[i].Color = Color.Goldenrod;
				series[i].BorderWidth = 3;
			}

			chart_NodePoint.ChartAreas["ChartArea1"].AxisX.Title = "Location";
			chart_NodePoint.ChartAreas["ChartArea1"].AxisY.TextOrientation = TextOrientation.Horizontal;
			chart_NodePoint.ChartAreas["ChartArea1"].AxisY.Title = "Bias(%)";

			// Calc_FilterAvg must have run first for this type, or the list is empty and no points
			// are drawn.
			int max_cnt = m_Bias[(int)GBV.m_avgtype][m_RadioIdx].Count();
			for (int i = 0; i < max_cnt; i++)
			{
				DataPoint newDP = new DataPoint((double)i, m_Bias[(int)GBV.m_avgtype][m_RadioIdx][i]);
				newDP.AxisLabel = i.ToString();
				series[0].Points.Add(newDP);
			}

			this.chart_NodePoint.Invalidate();
			this.chart_NodePoint.Series.ResumeUpdates();
			this.chart_NodePoint.Series.Add(series[0]);
			this.chart_NodePoint.Refresh();
			this.chart_NodePoint.ResumeLayout();
			this.chart_NodePoint.ChartAreas["ChartArea1"].RecalculateAxesScale();
			// The bias chart keeps the user's fixed Y range (default +100 to -100) and is applied
			// after rescaling so it is not overridden.
			this.chart_NodePoint.ChartAreas["ChartArea1"].AxisY.Maximum = m_y_scale[0];
			this.chart_NodePoint.ChartAreas["ChartArea1"].AxisY.Minimum = m_y_scale[1];
			this.chart_NodePoint.Visible = true;
		}

		private void changeYAxisScaleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The dialog starts from the current limits. After it closes, its setting replaces
			// them and the bias chart is redrawn.
			ChangeYAxisScaleFm form = new ChangeYAxisScaleFm(m_y_scale);
			form.ShowDialog();
			m_y_scale = form.GetSetting();
			ShowBiasChart();
		}

		private void dDisplayBias_MenuItem_CheckedChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Disposes the designer container, which owns the two context menus, before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the control tree and wires the event handlers. The chart's MouseDown goes to
		/// chart_MouseClick. The splitter distances set here are replaced by the constructor's
		/// proportional values.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
			System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.vScrollBar_edge_lf = new System.Windows.Forms.VScrollBar();
			this.vScrollBar_edge_uf = new System.Windows.Forms.VScrollBar();
			this.vScrollBar_aa_lf = new System.Windows.Forms.VScrollBar();
			this.vScrollBar_aa_uf = new System.Windows.Forms.VScrollBar();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.tb_lower_edge_ratio = new System.Windows.Forms.TextBox();
			this.tb_upper_edge_ratio = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tb_lower_ratio = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tb_upper_ratio = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btn_set = new System.Windows.Forms.Button();
			this.splitContainer4 = new System.Windows.Forms.SplitContainer();
			this.tabPage = new System.Windows.Forms.TabControl();
			this.tabPage_AllFileList = new System.Windows.Forms.TabPage();
			this.lb_NodeBox = new System.Windows.Forms.ListBox();
			this.tabPage_FailFileList = new System.Windows.Forms.TabPage();
			this.list_FailBox = new System.Windows.Forms.ListBox();
			this.gb_lineCtrl = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.chk_avg = new System.Windows.Forms.CheckBox();
			this.chk_median = new System.Windows.Forms.CheckBox();
			this.chk_upper = new System.Windows.Forms.CheckBox();
			this.chk_lower = new System.Windows.Forms.CheckBox();
			this.chk_filtered_avg = new System.Windows.Forms.CheckBox();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.FLP_Outliers = new System.Windows.Forms.FlowLayoutPanel();
			this.chart_NodePoint = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.MenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.onlyListFailDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dDisplayBias_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.changeYAxisScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ListBoxMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.showDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ctrlXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
			this.splitContainer4.Panel1.SuspendLayout();
			this.splitContainer4.Panel2.SuspendLayout();
			this.splitContainer4.SuspendLayout();
			this.tabPage.SuspendLayout();
			this.tabPage_AllFileList.SuspendLayout();
			this.tabPage_FailFileList.SuspendLayout();
			this.gb_lineCtrl.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chart_NodePoint)).BeginInit();
			this.MenuStrip.SuspendLayout();
			this.ListBoxMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.BackColor = System.Drawing.Color.AliceBlue;
			this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Size = new System.Drawing.Size(1006, 558);
			this.splitContainer1.SplitterDistance = 205;
			this.splitContainer1.TabIndex = 0;
			// 
			// splitContainer3
			// 
			this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer3.IsSplitterFixed = true;
			this.splitContainer3.Location = new System.Drawing.Point(0, 0);
			this.splitContainer3.Name = "splitContainer3";
			this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer3.Panel1.Controls.Add(this.vScrollBar_edge_lf);
			this.splitContainer3.Panel1.Controls.Add(this.vScrollBar_edge_uf);
			this.splitContainer3.Panel1.Controls.Add(this.vScrollBar_aa_lf);
			this.splitContainer3.Panel1.Controls.Add(this.vScrollBar_aa_uf);
			this.splitContainer3.Panel1.Controls.Add(this.label8);
			this.splitContainer3.Panel1.Controls.Add(this.label7);
			this.splitContainer3.Panel1.Controls.Add(this.label6);
			this.splitContainer3.Panel1.Controls.Add(this.label5);
			this.splitContainer3.Panel1.Controls.Add(this.tb_lower_edge_ratio);
			this.splitContainer3.Panel1.Controls.Add(this.tb_upper_edge_ratio);
			this.splitContainer3.Panel1.Controls.Add(this.label4);
			this.splitContainer3.Panel1.Controls.Add(this.label3);
			this.splitContainer3.Panel1.Controls.Add(this.tb_lower_ratio);
			this.splitContainer3.Panel1.Controls.Add(this.label2);
			this.splitContainer3.Panel1.Controls.Add(this.tb_upper_ratio);
			this.splitContainer3.Panel1.Controls.Add(this.label1);
			this.splitContainer3.Panel1.Controls.Add(this.btn_set);
			this.splitContainer3.Panel2.Controls.Add(this.splitContainer4);
			this.splitContainer3.Size = new System.Drawing.Size(205, 558);
			this.splitContainer3.SplitterDistance = 72;
			this.splitContainer3.TabIndex = 0;
			// 
			// vScrollBar_edge_lf
			// 
			this.vScrollBar_edge_lf.Location = new System.Drawing.Point(178, 45);
			this.vScrollBar_edge_lf.Name = "vScrollBar_edge_lf";
			this.vScrollBar_edge_lf.Size = new System.Drawing.Size(20, 23);
			this.vScrollBar_edge_lf.TabIndex = 18;
			this.vScrollBar_edge_lf.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_outliers_Scroll);
			// 
			// vScrollBar_edge_uf
			// 
			this.vScrollBar_edge_uf.Location = new System.Drawing.Point(178, 21);
			this.vScrollBar_edge_uf.Name = "vScrollBar_edge_uf";
			this.vScrollBar_edge_uf.Size = new System.Drawing.Size(20, 23);
			this.vScrollBar_edge_uf.TabIndex = 17;
			this.vScrollBar_edge_uf.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_outliers_Scroll);
			// 
			// vScrollBar_aa_lf
			// 
			this.vScrollBar_aa_lf.Location = new System.Drawing.Point(101, 45);
			this.vScrollBar_aa_lf.Name = "vScrollBar_aa_lf";
			this.vScrollBar_aa_lf.Size = new System.Drawing.Size(20, 23);
			this.vScrollBar_aa_lf.TabIndex = 16;
			this.vScrollBar_aa_lf.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_outliers_Scroll);
			// 
			// vScrollBar_aa_uf
			// 
			this.vScrollBar_aa_uf.Location = new System.Drawing.Point(100, 19);
			this.vScrollBar_aa_uf.Name = "vScrollBar_aa_uf";
			this.vScrollBar_aa_uf.Size = new System.Drawing.Size(20, 23);
			this.vScrollBar_aa_uf.TabIndex = 15;
			this.vScrollBar_aa_uf.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_outliers_Scroll);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.label8.Location = new System.Drawing.Point(155, 49);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(18, 15);
			this.label8.TabIndex = 14;
			this.label8.Text = "%";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.label7.Location = new System.Drawing.Point(156, 26);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(18, 15);
			this.label7.TabIndex = 13;
			this.label7.Text = "%";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.label6.Location = new System.Drawing.Point(87, 51);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(18, 15);
			this.label6.TabIndex = 12;
			this.label6.Text = "%";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.label5.Location = new System.Drawing.Point(86, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(18, 15);
			this.label5.TabIndex = 11;
			this.label5.Text = "%";
			// 
			// tb_lower_edge_ratio
			// 
			this.tb_lower_edge_ratio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.tb_lower_edge_ratio.Location = new System.Drawing.Point(123, 46);
			this.tb_lower_edge_ratio.Name = "tb_lower_edge_ratio";
			this.tb_lower_edge_ratio.Size = new System.Drawing.Size(30, 21);
			this.tb_lower_edge_ratio.TabIndex = 10;
			this.tb_lower_edge_ratio.Text = "30";
			this.tb_lower_edge_ratio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tb_lower_edge_ratio.TextChanged += new System.EventHandler(this.tb_ratio_TextChanged);
			// 
			// tb_upper_edge_ratio
			// 
			this.tb_upper_edge_ratio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.tb_upper_edge_ratio.Location = new System.Drawing.Point(123, 21);
			this.tb_upper_edge_ratio.Name = "tb_upper_edge_ratio";
			this.tb_upper_edge_ratio.Size = new System.Drawing.Size(30, 21);
			this.tb_upper_edge_ratio.TabIndex = 9;
			this.tb_upper_edge_ratio.Text = "30";
			this.tb_upper_edge_ratio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tb_upper_edge_ratio.TextChanged += new System.EventHandler(this.tb_ratio_TextChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Century Gothic", 9.75F);
			this.label4.Location = new System.Drawing.Point(121, 2);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(41, 17);
			this.label4.TabIndex = 8;
			this.label4.Text = "Edge";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Century Gothic", 9.75F);
			this.label3.Location = new System.Drawing.Point(57, 2);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(26, 17);
			this.label3.TabIndex = 7;
			this.label3.Text = "AA";
			// 
			// tb_lower_ratio
			// 
			this.tb_lower_ratio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.tb_lower_ratio.Location = new System.Drawing.Point(55, 46);
			this.tb_lower_ratio.Name = "tb_lower_ratio";
			this.tb_lower_ratio.Size = new System.Drawing.Size(30, 21);
			this.tb_lower_ratio.TabIndex = 6;
			this.tb_lower_ratio.Text = "30";
			this.tb_lower_ratio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tb_lower_ratio.TextChanged += new System.EventHandler(this.tb_ratio_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.label2.Location = new System.Drawing.Point(2, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(59, 15);
			this.label2.TabIndex = 5;
			this.label2.Text = "LF Ratio: ";
			// 
			// tb_upper_ratio
			// 
			this.tb_upper_ratio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.tb_upper_ratio.Location = new System.Drawing.Point(55, 21);
			this.tb_upper_ratio.Name = "tb_upper_ratio";
			this.tb_upper_ratio.Size = new System.Drawing.Size(30, 21);
			this.tb_upper_ratio.TabIndex = 3;
			this.tb_upper_ratio.Text = "30";
			this.tb_upper_ratio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tb_upper_ratio.TextChanged += new System.EventHandler(this.tb_ratio_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.label1.Location = new System.Drawing.Point(1, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(61, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "UF Ratio: ";
			// 
			// btn_set
			// 
			this.btn_set.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_set.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.btn_set.Location = new System.Drawing.Point(164, 41);
			this.btn_set.Name = "btn_set";
			this.btn_set.Size = new System.Drawing.Size(39, 23);
			this.btn_set.TabIndex = 4;
			this.btn_set.Text = "Set";
			this.btn_set.UseVisualStyleBackColor = true;
			this.btn_set.Click += new System.EventHandler(this.btn_set_Click);
			// 
			// splitContainer4
			// 
			this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer4.IsSplitterFixed = true;
			this.splitContainer4.Location = new System.Drawing.Point(0, 0);
			this.splitContainer4.Name = "splitContainer4";
			this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer4.Panel1.Controls.Add(this.tabPage);
			this.splitContainer4.Panel2.Controls.Add(this.gb_lineCtrl);
			this.splitContainer4.Panel2MinSize = 63;
			this.splitContainer4.Size = new System.Drawing.Size(205, 482);
			this.splitContainer4.SplitterDistance = 406;
			this.splitContainer4.TabIndex = 0;
			// 
			// tabPage
			// 
			this.tabPage.Controls.Add(this.tabPage_AllFileList);
			this.tabPage.Controls.Add(this.tabPage_FailFileList);
			this.tabPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPage.Location = new System.Drawing.Point(0, 0);
			this.tabPage.Name = "tabPage";
			this.tabPage.SelectedIndex = 0;
			this.tabPage.Size = new System.Drawing.Size(205, 406);
			this.tabPage.TabIndex = 7;
			// 
			// tabPage_AllFileList
			// 
			this.tabPage_AllFileList.Controls.Add(this.lb_NodeBox);
			this.tabPage_AllFileList.Location = new System.Drawing.Point(4, 22);
			this.tabPage_AllFileList.Name = "tabPage_AllFileList";
			this.tabPage_AllFileList.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_AllFileList.Size = new System.Drawing.Size(197, 380);
			this.tabPage_AllFileList.TabIndex = 0;
			this.tabPage_AllFileList.Text = "All Files";
			this.tabPage_AllFileList.UseVisualStyleBackColor = true;
			// 
			// lb_NodeBox
			// 
			this.lb_NodeBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lb_NodeBox.Font = new System.Drawing.Font("Century Gothic", 9.75F);
			this.lb_NodeBox.HorizontalScrollbar = true;
			this.lb_NodeBox.ItemHeight = 17;
			this.lb_NodeBox.Location = new System.Drawing.Point(3, 3);
			this.lb_NodeBox.Name = "lb_NodeBox";
			this.lb_NodeBox.ScrollAlwaysVisible = true;
			this.lb_NodeBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lb_NodeBox.Size = new System.Drawing.Size(191, 374);
			this.lb_NodeBox.TabIndex = 6;
			this.lb_NodeBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lb_NodeBox_DrawItem);
			this.lb_NodeBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lb_NodeBox_KeyUp);
			this.lb_NodeBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDoubleClick);
			this.lb_NodeBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
			// 
			// tabPage_FailFileList
			// 
			this.tabPage_FailFileList.Controls.Add(this.list_FailBox);
			this.tabPage_FailFileList.Location = new System.Drawing.Point(4, 22);
			this.tabPage_FailFileList.Name = "tabPage_FailFileList";
			this.tabPage_FailFileList.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_FailFileList.Size = new System.Drawing.Size(197, 380);
			this.tabPage_FailFileList.TabIndex = 1;
			this.tabPage_FailFileList.Text = "Fail Files";
			this.tabPage_FailFileList.UseVisualStyleBackColor = true;
			// 
			// list_FailBox
			// 
			this.list_FailBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.list_FailBox.Font = new System.Drawing.Font("Century Gothic", 9.75F);
			this.list_FailBox.HorizontalScrollbar = true;
			this.list_FailBox.ItemHeight = 17;
			this.list_FailBox.Location = new System.Drawing.Point(3, 3);
			this.list_FailBox.Name = "list_FailBox";
			this.list_FailBox.ScrollAlwaysVisible = true;
			this.list_FailBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.list_FailBox.Size = new System.Drawing.Size(191, 374);
			this.list_FailBox.TabIndex = 7;
			this.list_FailBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDoubleClick);
			this.list_FailBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
			// 
			// gb_lineCtrl
			// 
			this.gb_lineCtrl.AutoSize = true;
			this.gb_lineCtrl.BackColor = System.Drawing.Color.AliceBlue;
			this.gb_lineCtrl.Controls.Add(this.panel1);
			this.gb_lineCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gb_lineCtrl.Font = new System.Drawing.Font("Century Gothic", 9.75F);
			this.gb_lineCtrl.Location = new System.Drawing.Point(0, 0);
			this.gb_lineCtrl.Name = "gb_lineCtrl";
			this.gb_lineCtrl.Size = new System.Drawing.Size(205, 72);
			this.gb_lineCtrl.TabIndex = 6;
			this.gb_lineCtrl.TabStop = false;
			this.gb_lineCtrl.Text = "Line Ctrl";
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.AutoSize = true;
			this.panel1.Controls.Add(this.chk_avg);
			this.panel1.Controls.Add(this.chk_median);
			this.panel1.Controls.Add(this.chk_upper);
			this.panel1.Controls.Add(this.chk_lower);
			this.panel1.Controls.Add(this.chk_filtered_avg);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 19);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(199, 50);
			this.panel1.TabIndex = 22;
			// 
			// chk_avg
			// 
			this.chk_avg.AutoSize = true;
			this.chk_avg.Font = new System.Drawing.Font("Century Gothic", 9.75F);
			this.chk_avg.ForeColor = System.Drawing.Color.Chocolate;
			this.chk_avg.Location = new System.Drawing.Point(4, 26);
			this.chk_avg.Name = "chk_avg";
			this.chk_avg.Size = new System.Drawing.Size(82, 21);
			this.chk_avg.TabIndex = 22;
			this.chk_avg.Text = "Average";
			this.chk_avg.UseVisualStyleBackColor = true;
			this.chk_avg.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
			// 
			// chk_median
			// 
			this.chk_median.AutoSize = true;
			this.chk_median.Font = new System.Drawing.Font("Century Gothic", 9.75F);
			this.chk_median.Location = new System.Drawing.Point(4, 6);
			this.chk_median.Name = "chk_median";
			this.chk_median.Size = new System.Drawing.Size(75, 21);
			this.chk_median.TabIndex = 16;
			this.chk_median.Text = "Median";
			this.chk_median.UseVisualStyleBackColor = true;
			this.chk_median.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
			// 
			// chk_upper
			// 
			this.chk_upper.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.chk_upper.AutoSize = true;
			this.chk_upper.Font = new System.Drawing.Font("Century Gothic", 9.75F);
			this.chk_upper.Location = new System.Drawing.Point(87, 6);
			this.chk_upper.Name = "chk_upper";
			this.chk_upper.Size = new System.Drawing.Size(53, 21);
			this.chk_upper.TabIndex = 20;
			this.chk_upper.Text = "Max";
			this.chk_upper.UseVisualStyleBackColor = true;
			this.chk_upper.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
			// 
			// chk_lower
			// 
			this.chk_lower.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.chk_lower.AutoSize = true;
			this.chk_lower.Font = new System.Drawing.Font("Century Gothic", 9.75F);
			this.chk_lower.Location = new System.Drawing.Point(146, 6);
			this.chk_lower.Name = "chk_lower";
			this.chk_lower.Size = new System.Drawing.Size(49, 21);
			this.chk_lower.TabIndex = 19;
			this.chk_lower.Text = "Min";
			this.chk_lower.UseVisualStyleBackColor = true;
			this.chk_lower.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
			// 
			// chk_filtered_avg
			// 
			this.chk_filtered_avg.AutoSize = true;
			this.chk_filtered_avg.Font = new System.Drawing.Font("Century Gothic", 9.75F);
			this.chk_filtered_avg.ForeColor = System.Drawing.Color.Gold;
			this.chk_filtered_avg.Location = new System.Drawing.Point(87, 27);
			this.chk_filtered_avg.Name = "chk_filtered_avg";
			this.chk_filtered_avg.Size = new System.Drawing.Size(132, 21);
			this.chk_filtered_avg.TabIndex = 21;
			this.chk_filtered_avg.Text = "Filtered Average";
			this.chk_filtered_avg.UseVisualStyleBackColor = true;
			this.chk_filtered_avg.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer2.IsSplitterFixed = true;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer2.Panel1.BackColor = System.Drawing.Color.AliceBlue;
			this.splitContainer2.Panel1.Controls.Add(this.groupBox1);
			this.splitContainer2.Panel2.Controls.Add(this.chart_NodePoint);
			this.splitContainer2.Size = new System.Drawing.Size(797, 558);
			this.splitContainer2.SplitterDistance = 45;
			this.splitContainer2.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.FLP_Outliers);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(797, 45);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Data Type";
			// 
			// FLP_Outliers
			// 
			this.FLP_Outliers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FLP_Outliers.Location = new System.Drawing.Point(3, 19);
			this.FLP_Outliers.Name = "FLP_Outliers";
			this.FLP_Outliers.Size = new System.Drawing.Size(791, 23);
			this.FLP_Outliers.TabIndex = 0;
			// 
			// chart_NodePoint
			// 
			this.chart_NodePoint.BackColor = System.Drawing.Color.AliceBlue;
			this.chart_NodePoint.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.DiagonalLeft;
			this.chart_NodePoint.BorderlineColor = System.Drawing.SystemColors.InactiveCaption;
			chartArea1.Name = "ChartArea1";
			this.chart_NodePoint.ChartAreas.Add(chartArea1);
			this.chart_NodePoint.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chart_NodePoint.IsSoftShadows = false;
			legend1.Enabled = false;
			legend1.Name = "Legend1";
			this.chart_NodePoint.Legends.Add(legend1);
			this.chart_NodePoint.Location = new System.Drawing.Point(0, 0);
			this.chart_NodePoint.Name = "chart_NodePoint";
			series1.ChartArea = "ChartArea1";
			series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastPoint;
			series1.Legend = "Legend1";
			series1.Name = "Series1";
			this.chart_NodePoint.Series.Add(series1);
			this.chart_NodePoint.Size = new System.Drawing.Size(797, 509);
			this.chart_NodePoint.TabIndex = 2;
			this.chart_NodePoint.Text = "chart1";
			this.chart_NodePoint.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chart_MouseClick);
			this.chart_NodePoint.MouseHover += new System.EventHandler(this.chart_NodePoint_MouseHover);
			// 
			// MenuStrip
			// 
			this.MenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.onlyListFailDataToolStripMenuItem,
			this.dDisplayBias_MenuItem,
			this.changeYAxisScaleToolStripMenuItem});
			this.MenuStrip.Name = "MenuStrip_byNode";
			this.MenuStrip.Size = new System.Drawing.Size(222, 70);
			// 
			// onlyListFailDataToolStripMenuItem
			// 
			this.onlyListFailDataToolStripMenuItem.CheckOnClick = true;
			this.onlyListFailDataToolStripMenuItem.Name = "onlyListFailDataToolStripMenuItem";
			this.onlyListFailDataToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
			this.onlyListFailDataToolStripMenuItem.Text = "Only list fail data";
			this.onlyListFailDataToolStripMenuItem.Click += new System.EventHandler(this.onlyListFailDataToolStripMenuItem_Click);
			// 
			// dDisplayBias_MenuItem
			// 
			this.dDisplayBias_MenuItem.CheckOnClick = true;
			this.dDisplayBias_MenuItem.Name = "dDisplayBias_MenuItem";
			this.dDisplayBias_MenuItem.Size = new System.Drawing.Size(221, 22);
			this.dDisplayBias_MenuItem.Text = "1D - Display Bias(%)";
			this.dDisplayBias_MenuItem.CheckedChanged += new System.EventHandler(this.dDisplayBias_MenuItem_CheckedChanged);
			this.dDisplayBias_MenuItem.Click += new System.EventHandler(this.dDisplayBias_MenuItem_Click);
			// 
			// changeYAxisScaleToolStripMenuItem
			// 
			this.changeYAxisScaleToolStripMenuItem.Name = "changeYAxisScaleToolStripMenuItem";
			this.changeYAxisScaleToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
			this.changeYAxisScaleToolStripMenuItem.Text = "Change the scale of Y-axis";
			this.changeYAxisScaleToolStripMenuItem.Click += new System.EventHandler(this.changeYAxisScaleToolStripMenuItem_Click);
			// 
			// ListBoxMenuStrip
			// 
			this.ListBoxMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.showDataToolStripMenuItem,
			this.copyToolStripMenuItem,
			this.ctrlXToolStripMenuItem});
			this.ListBoxMenuStrip.Name = "ListBoxMenuStrip";
			this.ListBoxMenuStrip.Size = new System.Drawing.Size(136, 70);
			// 
			// showDataToolStripMenuItem
			// 
			this.showDataToolStripMenuItem.Image = global::LogAnalysis_Tool.Properties.Resources.lcd;
			this.showDataToolStripMenuItem.Name = "showDataToolStripMenuItem";
			this.showDataToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
			this.showDataToolStripMenuItem.Text = "Show Data";
			this.showDataToolStripMenuItem.Click += new System.EventHandler(this.showDataToolStripMenuItem_Click);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Image = global::LogAnalysis_Tool.Properties.Resources.Copy;
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
			this.copyToolStripMenuItem.Text = "Ctrl + C";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.CtrlCToolStripMenuItem_Click);
			// 
			// ctrlXToolStripMenuItem
			// 
			this.ctrlXToolStripMenuItem.Image = global::LogAnalysis_Tool.Properties.Resources.cut;
			this.ctrlXToolStripMenuItem.Name = "ctrlXToolStripMenuItem";
			this.ctrlXToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
			this.ctrlXToolStripMenuItem.Text = "Ctrl + X";
			this.ctrlXToolStripMenuItem.Click += new System.EventHandler(this.ctrlXToolStripMenuItem_Click);
			// 
			// OutliersFm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1006, 558);
			this.Controls.Add(this.splitContainer1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "OutliersFm";
			this.Text = "OutliersFm";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel1.PerformLayout();
			this.splitContainer3.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
			this.splitContainer3.ResumeLayout(false);
			this.splitContainer4.Panel1.ResumeLayout(false);
			this.splitContainer4.Panel2.ResumeLayout(false);
			this.splitContainer4.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
			this.splitContainer4.ResumeLayout(false);
			this.tabPage.ResumeLayout(false);
			this.tabPage_AllFileList.ResumeLayout(false);
			this.tabPage_FailFileList.ResumeLayout(false);
			this.gb_lineCtrl.ResumeLayout(false);
			this.gb_lineCtrl.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chart_NodePoint)).EndInit();
			this.MenuStrip.ResumeLayout(false);
			this.ListBoxMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
