/*
 * A comparison form that measures, node by node, how far the chosen average (ByNode, ByBlock or
 * ByLog) of one test key lies from the ByProfile result, and shows that bias as a line chart, a
 * colour-grid map and a per-block table. The selected key (m_RadioIdx) and average type
 * (m_avgtype) are the shared state; every radio or checkbox change runs GetBias first, which
 * refills m_bias, the block grid and the average box, and only then redraws a chart, because
 * GetMaxMin, ShowPointChart, ShowChart and Show_NodeDetail all read m_bias. Node lists are kept in
 * row-major order, index = row * Xch + col, and the charts turn that index back into 1-based (x,
 * y) positions.
 */
using System;
using System.Collections.Generic;
using ThirdPartyTools;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LogAnalysisTool_Lib.Func;
using System.Windows.Forms.DataVisualization.Charting;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using LAT_Func=LogAnalysisTool_Lib.Func;
using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;
using Series = System.Windows.Forms.DataVisualization.Charting.Series;

namespace LogAnalysisTool_Lib.Forms
{
    public partial class GoldenComparisonFm : Form
    {
        /// <summary>
        /// Describes one DataGridView text column (header, read-only flag, visibility);
        /// GV_Column_Composing turns each entry into a real column.
        /// </summary>
        private struct TextBoxColumnAttr
        {
            public string HeaderText;
            public bool ReadOnly;
            public bool Visible;

            public TextBoxColumnAttr(string _HeaderText, bool _ReadOnly, bool _Visible)
            {
                this.HeaderText = _HeaderText;
                this.ReadOnly = _ReadOnly;
                this.Visible = _Visible;
            }
        };
        
        /// <summary>
        /// Each wheel notch divides (zoom in) or multiplies (zoom out) the visible X span by this
        /// factor.
        /// </summary>
        private const float m_CZoomScale = 2.0f;//chart放大的參數
        /// <summary>
        /// Source of the result dictionaries m_Res_byProfile, m_Res_byNode, m_Res_byBlock and
        /// m_Res_byLog, each keyed by test key and then by node index.
        /// </summary>
        private LAT_Func.StatisticsFunc m_st;
        /// <summary>
        /// Source of the per-key channel counts (Xch, Ych) and of the block partitions that GetBias
        /// walks to find each block's worst bias.
        /// </summary>
        private LAT_Func.BlockProcFunc m_blk;

        /// <summary>
        /// Back colours for the Idx cell of the block table, picked by block index, so they cover
        /// block indexes 0 to 23; Gold appears twice.
        /// </summary>
        System.Drawing.Color[] ColorArr = { 
            System.Drawing.Color.LightCoral,
            System.Drawing.Color.CadetBlue, 
            System.Drawing.Color.Crimson, 
            System.Drawing.Color.Yellow, 
            System.Drawing.Color.LightSkyBlue, 
            System.Drawing.Color.DeepPink,
            System.Drawing.Color.Gold,
            System.Drawing.Color.MediumAquamarine,
            System.Drawing.Color.RoyalBlue,
            System.Drawing.Color.Thistle,
            System.Drawing.Color.LightPink,
            System.Drawing.Color.Tan,
            System.Drawing.Color.Gold,
            System.Drawing.Color.GreenYellow,
            System.Drawing.Color.PowderBlue,
            System.Drawing.Color.Moccasin,
            System.Drawing.Color.MediumPurple,
            System.Drawing.Color.OliveDrab,
            System.Drawing.Color.DeepSkyBlue,
            System.Drawing.Color.HotPink,
            System.Drawing.Color.LightSlateGray,
            System.Drawing.Color.Goldenrod,
            System.Drawing.Color.SpringGreen,
            System.Drawing.Color.Red
              };

        //視窗設定相關Begin----------------------
        private LAT_Func.Enum_KeyName m_RadioIdx = Enum_KeyName.Uniformity_RawDataMax;
        /// <summary>
        /// Chooses which result dictionary GetBias compares with the profile; it is set from the
        /// checkboxes before each recalculation.
        /// </summary>
        private AvgType m_avgtype;
        public void Set_RadioIdx(Enum_KeyName idx) { this.m_RadioIdx = idx; }
        /// <summary>
        /// Callers that change the type must call GetBias afterwards, since m_bias is not refreshed
        /// here.
        /// </summary>
        public void Set_AvgType(AvgType type) { this.m_avgtype = type; }
        
        //Grid欄位
        DataGridViewTextBoxColumn[] m_dgtb_Column = new DataGridViewTextBoxColumn[2];

        /// <summary>
        /// Number of wheel zoom-in steps not yet undone; zoom-out is only allowed while it is above
        /// zero, and reaching zero resets the X view.
        /// </summary>
        private int m_FZoomLevel = 0;
        //視窗設定相關End----------------------

        private int m_now_AxisLabel = 0;

        /// <summary>
        /// Bias of every node for the current key and average type, in row-major node order;
        /// percent for RawDataMax and the other ratio keys, plain difference for the Diff keys.
        /// </summary>
        public List<double> m_bias = new List<double>();
        /// <summary>
        /// Mean of all values in m_bias, rounded by GBV.MathRound2 and shown in the Avg Bias box.
        /// </summary>
        public double m_avg_bias;

        /* 建構元-Constructor
        */
        public GoldenComparisonFm(LogAnalysisTool_Lib.Func.StatisticsFunc st_func, 
                                  LogAnalysisTool_Lib.Func.BlockProcFunc blk_func,
                                  bool show_chart)
        {
            // Controls must exist before the checkbox and chart changes below touch them.
            this.InitializeComponent();

            m_st = st_func;

            m_blk = blk_func;
            // Mirrors the global average type into the checkboxes; handlers are detached so the
            // change does not run a recalculation before the grid columns and radio buttons exist.
            if (GBV.m_avgtype == AvgType.ByBlock)
            {
                chk_byNode.CheckedChanged -= new System.EventHandler(this.chk_AvgType_CheckedChanged);
                chk_byBlock.CheckedChanged -= new System.EventHandler(this.chk_AvgType_CheckedChanged);
                chk_byNode.Checked = false;
                chk_byBlock.Checked = true;
                chk_byBlock.CheckedChanged += new System.EventHandler(this.chk_AvgType_CheckedChanged);
                chk_byNode.CheckedChanged += new System.EventHandler(this.chk_AvgType_CheckedChanged);
            }
            
            // Starts in the 1D view: only the MS Chart sits in the panel, and later code tests
            // Panel2.Contains(tChart2D) to know which view is active.
            this.splitContainer3.Panel2.Controls.Remove(this.tChart2D);
            this.splitContainer3.Panel2.Controls.Add(this.chart_NodePoint);

            // Columns must exist first, because Layout_RadioButton checks a radio button, which
            // raises NodeRadio_CheckedChanged, whose GetBias adds rows through AddBlock_ToGV using
            // m_dgtb_Column.
            GV_Column_Composing();//組合Grid欄位先
            Layout_RadioButton();//配置Radio Button

            // The 1D chart opens in bias-percent mode, so ShowPointChart below draws m_bias
            // against the fixed Y scale.
            this._1dDisplayPercentToolStripMenuItem.Checked = true;

            if(show_chart == true)
            {
                //Change the y_min and y_max
                double max, min;
                // Y limits are the truncated extremes widened by one; e.g. max 3.7 gives 4 and min
                // -2.3 gives (int)-2.3 - 1 = -3. The scale is stored in the shared GBV.m_y_scale
                // array.
                GetMaxMin(out max, out min);
                LogAnalysisTool_Lib.Func.GBV.m_y_scale[0] = (int)max + 1;
                LogAnalysisTool_Lib.Func.GBV.m_y_scale[1] = (int)min - 1;
                this.ShowPointChart(this._1dDisplayPercentToolStripMenuItem.Checked);
            }
            // Recomputes bias, the block table and the average box with the final key and average
            // type, also when no chart was requested.
            GetBias();

            // Wheel zoom and point tooltips are only wired on the MS Chart; the TeeChart uses its
            // own drag zoom.
            this.chart_NodePoint.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.chart_Distribution_MouseWheel);
            this.chart_NodePoint.GetToolTipText += new EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(chart_NodePoint_GetToolTipText);
            //-- for 2D Chart--//
            tChart2D.Zoomed += new EventHandler(this.Chart_2D_Zoomed);
            // Lets the TeeChart zoom rectangle act on both axes.
            this.tChart2D.Zoom.Direction = ZoomDirections.Both;
        }
        //============================================================

        /*
        *Purpose:取消Chart上的Zoom事件
        */
        private void Chart_2D_Zoomed(object sender, EventArgs e)
        {
            // Unsubscribes itself, so each Ctrl+left press in tChart2D_MouseDown wires one Zoomed
            // notification at most.
            this.tChart2D.Zoomed -= new System.EventHandler(this.Chart_2D_Zoomed);
        }
        //============================================================

        /*
        * Purpose:判斷傳入的Chart的座標是不是在Bar Chart內部
        * Return: PointD
        */
        private PointD LocationInChart(Chart chart_NodePoint, double xMouse, double yMouse)
        {
            /* Get the Chart Area */
            System.Windows.Forms.DataVisualization.Charting.ChartArea ChartArea = chart_NodePoint.ChartAreas[0];

            /* Convert the Mouse point from Chart Location to [0, 100] */
            PointD MousePoint = new PointD(xMouse / (double)chart_NodePoint.Width * 100.0, yMouse / (double)chart_NodePoint.Height * 100.0);

            /* Check wherther the point is into Chart Area or not */
            if (MousePoint.X < ChartArea.Position.X || MousePoint.X > ChartArea.Position.Right || MousePoint.Y < ChartArea.Position.Y || MousePoint.Y > ChartArea.Position.Bottom)
            {
                // NaN marks a position outside the chart area; the chart area position is held in
                // percent of the control size, e.g. x 500 of width 1000 is 50.
                return (new PointD(double.NaN, double.NaN));
            }

            /* Convert the Mouse point from Chart Location to [0, 100] in the ChartArea */
            PointD ChartPoint = new PointD(((MousePoint.X - ChartArea.Position.X) / ChartArea.Position.Width) * 100.0, ((MousePoint.Y - ChartArea.Position.Y) / ChartArea.Position.Height) * 100.0);

            /* Check whether the point is into the Plot Area or not */
            if (ChartPoint.X < ChartArea.InnerPlotPosition.X || ChartPoint.X > ChartArea.InnerPlotPosition.Right || ChartPoint.Y < ChartArea.InnerPlotPosition.Y || ChartPoint.Y > ChartArea.InnerPlotPosition.Bottom)
            {
                // Also NaN when the point is inside the chart area but outside the inner plot
                // rectangle, which is in percent of the chart area.
                return (new PointD(double.NaN, double.NaN));
            }

            /* Convert the Mouse point from Chart Location to [0, 1] in the ChartArea Inner Area*/
            PointD InnerChartPoint = new PointD((ChartPoint.X - ChartArea.InnerPlotPosition.X) / ((double)ChartArea.InnerPlotPosition.Width), (ChartPoint.Y - ChartArea.InnerPlotPosition.Y) / ((double) ChartArea.InnerPlotPosition.Height));

            /* Calculat axis value */
            double ValueX = InnerChartPoint.X * (ChartArea.AxisX.Maximum - ChartArea.AxisX.Minimum) + ChartArea.AxisX.Minimum;
            // Pixel Y grows downward while axis values grow upward, so the fraction is flipped
            // before mapping onto AxisY.Minimum..Maximum.
            double ValueY = (1.0 - InnerChartPoint.Y) * (ChartArea.AxisY.Maximum - ChartArea.AxisY.Minimum) + ChartArea.AxisY.Minimum;

            /* Return the Mouse point in the Chart area */
            return (new PointD(ValueX, ValueY));
        }
        //============================================================

        //toolTip顯示資訊相關 Begin------------------------
        void chart_NodePoint_GetToolTipText(object sender, System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs e)
        {
            // Only data points get a tooltip, showing the X location and the Y value with one
            // decimal.
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)  //數值相關
            {
                int dataPointIndex = e.HitTestResult.PointIndex;
                DataPoint dp = e.HitTestResult.Series.Points[dataPointIndex];
                e.Text = string.Format("location:{0}; value:{1:F1}", dp.XValue, dp.YValues[0]);
            }
        }
        //toolTip顯示資訊相關 End------------------------

        public void ZoomAction(object sender, MouseEventArgs e)
        {
            // Only the X axis view is changed; any exception in the block below leaves the view as
            // it was.
            Chart Chart1_Distribution = sender as Chart;

            try
            {
                /* Get X axis neighborhood value */
                System.Windows.Forms.DataVisualization.Charting.Axis axisX = Chart1_Distribution.ChartAreas[0].AxisX;
                double xMin = axisX.ScaleView.ViewMinimum;
                double xMax = axisX.ScaleView.ViewMaximum;
                double posXStart = axisX.PixelPositionToValue(e.Location.X);

                /* Get Y axis neibohborhood value */
                System.Windows.Forms.DataVisualization.Charting.Axis axisY = Chart1_Distribution.ChartAreas[0].AxisY;
                double yMin = axisY.ScaleView.ViewMinimum;
                double yMax = axisY.ScaleView.ViewMaximum;
                double posYStart = axisY.PixelPositionToValue(e.Location.Y);

                /* Mouse location in Chart */
                PointD MousePointInChart = LocationInChart(Chart1_Distribution, e.Location.X, e.Location.Y);

                /* Calculate new axis after zoom */
                double posXFinish;
                // Zoom out: e.g. view 20..70 with the cursor at 40 gives start max(40 - 20 * 2, 0)
                // = 0 and finish min(0 + 50 * 2, AxisX.Maximum) = 100. The level is decremented
                // first, so the step that reaches zero calls ZoomReset instead.
                if (e.Delta < 0 && m_FZoomLevel > 0)
                {
                    if (--m_FZoomLevel <= 0)
                    {
                        m_FZoomLevel = 0;
                        axisX.ScaleView.ZoomReset();
                    }
                    else
                    {
                        posXStart = Math.Max(posXStart - (posXStart - xMin) * m_CZoomScale, 0);
                        posXFinish = Math.Min(posXStart + (xMax - xMin) * m_CZoomScale, axisX.Maximum);
                        axisX.ScaleView.Zoom(posXStart, posXFinish);
                    }
                }
                else if (e.Delta > 0)
                {
                    // Zoom in around the cursor: e.g. view 0..100 with the cursor at 40 gives
                    // start 40 - 40 / 2 = 20 and finish 20 + 100 / 2 = 70, keeping the cursor at
                    // the same fraction of the view.
                    posXStart = Math.Max(posXStart - (posXStart - xMin) / m_CZoomScale, 0);
                    posXFinish = Math.Min(posXStart + (xMax - xMin) / m_CZoomScale, axisX.Maximum);
                    axisX.ScaleView.Zoom(posXStart, posXFinish);
                    m_FZoomLevel++;
                }
            }
            catch { }
        }
        //============================================================

        /* chart_Distribution_MouseWheel
         * Purpose:進行 Chart Area的滾輪放大縮小功能
        */
        private void chart_Distribution_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel events arrive only while the chart has focus, which chart_NodePoint_MouseEnter
            // provides.
            this.ZoomAction(sender, e);
        }
        //============================================================

        /* Check Radio Button if checked Changed. */
        public void NodeRadio_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            // The key is recovered from the button name built in Layout_RadioButton as
            // "FLP_Type_<key>", so that name format and Enum_KeyName must stay in step.
            string type = btn.Name.Replace("FLP_Type_", "");

            // The event fires for both the button losing and the one gaining the check; only the
            // latter changes m_RadioIdx, but both run the recalculation below.
            if (btn.Checked == true)
            {
                m_RadioIdx = (Enum_KeyName)Enum.Parse(typeof(Enum_KeyName), type);
            }   
            
            // ByLog is offered only for RxDiff and TxDiff; for other keys it is disabled and, if
            // it was checked, replaced by ByNode.
            if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                chk_byLog.Enabled = true;
            else
            {
                chk_byLog.Enabled = false;
                if (chk_byLog.Checked == true)
                {
                    // Handlers are detached around these programmatic changes so
                    // chk_AvgType_CheckedChanged does not recalculate and redraw in the middle of
                    // this one.
                    chk_byLog.CheckedChanged -= new System.EventHandler(this.chk_AvgType_CheckedChanged);
                    chk_byLog.Checked = false;
                    chk_byLog.CheckedChanged += new System.EventHandler(this.chk_AvgType_CheckedChanged);
                    this.chk_byNode.CheckedChanged -= new System.EventHandler(this.chk_AvgType_CheckedChanged);
                    this.chk_byNode.Checked = true;
                    this.chk_byNode.CheckedChanged += new System.EventHandler(chk_AvgType_CheckedChanged);
                }
            }

            // Average type precedence follows the checkboxes: ByLog, then ByNode, then ByBlock;
            // with none checked the previous type stays.
            if (chk_byLog.Checked)
                Set_AvgType(AvgType.ByLog);
            else if (chk_byNode.Checked)
                Set_AvgType(AvgType.ByNode);
            else if (chk_byBlock.Checked)
                Set_AvgType(AvgType.ByBlock);

            // Bias must be recomputed for the new key before either chart reads m_bias.
            GetBias();

            //for detail graph
            if (this._2displayPercentToolStripMenuItem.Checked == true)
                this.ShowChart(m_RadioIdx);
            else
            {
                // In the 1D view the Y limits are rebuilt from the new bias extremes, as in the
                // constructor, before redrawing.
                double max, min;
                GetMaxMin(out max, out min);
                LogAnalysisTool_Lib.Func.GBV.m_y_scale[0] = (int)max + 1;
                LogAnalysisTool_Lib.Func.GBV.m_y_scale[1] = (int)min - 1;
                this.ShowPointChart(this._1dDisplayPercentToolStripMenuItem.Checked);
            }
        }
        //============================================================

        /* Layout_RadioButton
         * Purpose:配置Radio Button設定
        */
        private void Layout_RadioButton()
        {
            try
            {
                //===配置GroupBox控制項=====
                foreach (Control gb_Ctrl in FLP_Type.Controls)
                {
                    // Old buttons are removed and disposed before rebuilding, so repeated layout
                    // does not stack duplicate buttons.
                    FLP_Type.Controls.Remove(gb_Ctrl);
                    gb_Ctrl.Dispose();
                }
                this.FLP_Type.Dock = DockStyle.Fill;
                this.FLP_Type.FlowDirection = FlowDirection.LeftToRight;
                this.FLP_Type.AutoScroll = true;

                // Running index stored in each button's Tag; RawDataMin is skipped, so it does not
                // advance.
                int _idx = 0;
                //not show comback in GUI twice
                if (FLP_Type.Controls.Count != 0)
                    FLP_Type.Controls.Clear();

                bool show_checked = false;

                foreach (KeyValuePair<Enum_Section, List<key_info>> section in LAT_Func.GBV.m_TestItemName)
                {
                    foreach (key_info key in section.Value)
                    {
                        RadioButton rb_nodeType = new RadioButton();
                        // Name format "FLP_Type_<key>" is parsed back in NodeRadio_CheckedChanged.
                        rb_nodeType.Name = string.Format("{0}_{1}", this.FLP_Type.Name, key.key_idx.ToString());
                        rb_nodeType.Text = key.key_idx.ToString();

                        // RawDataMin gets no button; RawDataMax stands for the RawData item and is
                        // labelled with its profile name.
                        if (key.key_idx != Enum_KeyName.Uniformity_RawDataMin)
                        {
                            if (key.key_idx == Enum_KeyName.Uniformity_RawDataMax)
                                rb_nodeType.Text = Profile_SpecName.Uniformity_RawData.ToString();

                            if (key.key_idx == Enum_KeyName.Uniformity_RxDiff || key.key_idx == Enum_KeyName.Uniformity_TxDiff)
                                rb_nodeType.Text += "(%)";

                            rb_nodeType.Tag = _idx;
                            rb_nodeType.AutoSize = true;
                            rb_nodeType.Visible = false;

                            // Only these six keys can be shown, and only when their data exists;
                            // every other key gets an invisible button.
                            if (key.key_idx == Enum_KeyName.Uniformity_RawDataMax || key.key_idx == Enum_KeyName.Uniformity_RxDiff || key.key_idx == Enum_KeyName.Uniformity_TxDiff ||
                                key.key_idx == Enum_KeyName.Uniformity_Win1 || key.key_idx == Enum_KeyName.Uniformity_Win2 || key.key_idx == Enum_KeyName.MicroOpen_RXDelta)
                            {
                                rb_nodeType.Visible = key.data_exist;
                            }
                            else { rb_nodeType.Visible = false; }

                            // The handler is attached before Checked is set, so checking the first
                            // visible button raises NodeRadio_CheckedChanged and computes the
                            // first bias set.
                            rb_nodeType.CheckedChanged += new System.EventHandler(this.NodeRadio_CheckedChanged);
                            if (rb_nodeType.Visible == true && show_checked == false)
                            {
                                rb_nodeType.Checked = true;
                                show_checked = true;
                            }
                            this.FLP_Type.Controls.Add(rb_nodeType);
                            _idx++;
                        }
                    }
                }
                // Lets pending layout and paint messages run so the new buttons appear before the
                // caller continues.
                Application.DoEvents();
            }
            catch (Exception exc) { Console.Write(exc.Message); }
        }
        //============================================================

        /*
         * Purpose:Calculate boundary bias percentage
        */
        public List<double> GetBias()
        {
            // m_bias is refilled from scratch, one entry per profile node, with keys expected to
            // run 0..Count-1.
            m_bias.Clear();
            int y_ch = m_blk.m_BlockInfo[m_RadioIdx].Ych;
            int x_ch = m_blk.m_BlockInfo[m_RadioIdx].Xch;

            Dictionary<int, NodeDesc> nodeDesc;
            // Any average type other than ByNode and ByBlock reads the ByLog results.
            if(this.m_avgtype == AvgType.ByNode)
            {
                nodeDesc = m_st.m_Res_byNode[m_RadioIdx];
            }
            else if(this.m_avgtype == AvgType.ByBlock)
            {
                nodeDesc = m_st.m_Res_byBlock[m_RadioIdx];
            }
            else
            {
                nodeDesc = m_st.m_Res_byLog[m_RadioIdx];
            }

            // The profile result is the reference every node is compared with.
            Dictionary<int, NodeDesc> byProfile = m_st.m_Res_byProfile[m_RadioIdx];
            
            List<double> all_blk_worst = new List<double>();

            //clear out the gv;
            this.gv_goldenBias.Rows.Clear();

            //计算出bias;
            for (int i = 0; i < m_st.m_Res_byProfile[m_RadioIdx].Count(); i++)
            {
                // Diff keys use a plain difference rounded to two decimals; a profile dmax of 0 or
                // -1 gives bias 0 for that node.
                if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                {
                    if (byProfile[i].dmax != 0 && byProfile[i].dmax != -1)
                        m_bias.Add(GBV.MathRoundN(nodeDesc[i].davg - byProfile[i].davg, 2));
                    else
                        m_bias.Add(0);
                }
                else if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                {
                    // RawDataMax uses the relative difference to the profile average in percent;
                    // e.g. profile 200 and node 210 give (10 / 200) rounded to 4 decimals = 0.05,
                    // times 100 = 5. A profile average of 0 or -1 gives 0.
                    if (byProfile[i].davg != 0 && byProfile[i].davg != -1)
                        m_bias.Add((GBV.MathRoundN((nodeDesc[i].davg - byProfile[i].davg) / byProfile[i].davg, 4)) * 100);
                    else
                        m_bias.Add(0);
                }
                else
                {
                    // Other keys compare the node average with the profile maximum, in percent; a
                    // profile dmax of 0 or -1 gives 0.
                    if (byProfile[i].dmax != 0 && byProfile[i].dmax != -1)
                        m_bias.Add((GBV.MathRoundN((nodeDesc[i].davg - byProfile[i].dmax) / byProfile[i].dmax, 4)) * 100);
                    else
                        m_bias.Add(0);
                }
            }

            //计算blk_avg_bias
            foreach (Block_Detail bd in m_blk.m_BlockInfo[m_RadioIdx].Partition)
            {
                List<double> blk_bias = new List<double>();
                // Block bounds sx..ex and sy..ey are 1-based and inclusive, so they are shifted to
                // 0-based before forming the row-major index row * x_ch + col.
                for (int row = bd.sy - 1; row <= bd.ey - 1; row++)
                {
                    for (int col = bd.sx - 1; col <= bd.ex - 1; col++)
                    {
                        int cur_idx = row * x_ch + col;
                        blk_bias.Add(m_bias[cur_idx]);
                    }
                }

                blk_bias.Sort();

                double blk_max_bias = 0;

                // After sorting, the worst bias is whichever end has the larger magnitude, keeping
                // its sign; e.g. -4, 1, 3 gives -4, and a tie keeps the maximum.
                if (Math.Abs(blk_bias[0]) > Math.Abs(blk_bias[blk_bias.Count() - 1]))
                    blk_max_bias = blk_bias[0];
                else
                    blk_max_bias = blk_bias[blk_bias.Count() - 1];

                blk_max_bias = GBV.MathRound2(blk_max_bias);
                all_blk_worst.Add(blk_max_bias);

                // Rows are appended in partition order, which AddBlock_ToGV relies on when
                // colouring row _idx.
                AddBlock_ToGV(bd._idx, blk_max_bias);
            }

            double sum = 0;

            for (int i = 0; i < m_bias.Count; i++)
            {
                sum += m_bias[i];
            }

            // An empty m_bias makes this 0 / 0, which is NaN in double arithmetic.
            m_avg_bias = GBV.MathRound2(sum / m_bias.Count);
            tb_avg_bias.Text = m_avg_bias.ToString() + "%";

            return all_blk_worst;
        }
        //============================================================

        public void GV_Column_Composing()
        {
            // Rebuilds the two-column block table; existing columns are cleared so repeated calls
            // do not add duplicates.
            this.gv_goldenBias.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gv_goldenBias.Columns.Clear();
            this.gv_goldenBias.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gv_goldenBias.MultiSelect = true;

            Dictionary<int, TextBoxColumnAttr> dic_dgv_Column = new Dictionary<int, TextBoxColumnAttr>();

            Tuple<string, bool, bool>[] dgv_TextColumnArr = new Tuple<string, bool, bool>[0];

            // Idx shows the block name and Bias its worst bias; both are read-only and visible.
            dgv_TextColumnArr = new Tuple<string, bool, bool>[]
            {
                new Tuple<string, bool, bool>("Idx",        true, true),        //不可編輯 & Visible=True
                new Tuple<string, bool, bool>("Bias",       true, true)          //不可編輯 & Visible=True
            };

            int _idx = 0;
            //--加入Dictionary內--//
            foreach (Tuple<string, bool, bool> set in dgv_TextColumnArr)
            {
                dic_dgv_Column.Add(_idx++, new TextBoxColumnAttr(set.Item1, set.Item2, set.Item3));
            }

            //--產生DataGridView Column--//
            m_dgtb_Column = new DataGridViewTextBoxColumn[dic_dgv_Column.Count];
            foreach (KeyValuePair<int, TextBoxColumnAttr> column in dic_dgv_Column)
            {
                m_dgtb_Column[column.Key] = new DataGridViewTextBoxColumn();
                m_dgtb_Column[column.Key].HeaderText = column.Value.HeaderText;
                m_dgtb_Column[column.Key].SortMode = DataGridViewColumnSortMode.NotSortable;
                m_dgtb_Column[column.Key].ReadOnly = column.Value.ReadOnly;
                m_dgtb_Column[column.Key].Visible = column.Value.Visible;
            }
            this.gv_goldenBias.Columns.AddRange(m_dgtb_Column);

            //--Fill the column width of the DataGridView--//
            foreach (DataGridViewColumn column in gv_goldenBias.Columns)
            {
                for (int i = 0; i < column.DataGridView.ColumnCount; i++)
                {
                    //For Optimial caption display 
                    column.DataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    // AllCells overwrites the Fill mode set on the previous line, so columns end
                    // up sized to their content.
                    column.DataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    column.DataGridView.Columns[i].FillWeight = 100;
                }
            }
        }

        /// <summary>
        /// Appends one table row for a block; the row array length follows m_dgtb_Column, so
        /// GV_Column_Composing must have run.
        /// </summary>
        private void AddBlock_ToGV(int _idx, double val)
        {
            int columnCount = m_dgtb_Column.Count();
            for (int j = 0; j < columnCount; j++)
            {
                m_dgtb_Column[j].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
            string[] str_Val = new string[columnCount];

            int _str_idx = 0;
            string str_Dump = string.Format("A{0}", _idx);
            str_Val[_str_idx++] = str_Dump;
            // RawDataMax and the Diff keys get a "%" suffix; Win1, Win2 and MicroOpen_RXDelta show
            // the bare number; any other key leaves the Bias cell empty.
            if (this.m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                str_Val[_str_idx++] = val.ToString() + "%";
            else if (this.m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || this.m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                str_Val[_str_idx++] = val.ToString() + "%";
            else if (this.m_RadioIdx == Enum_KeyName.Uniformity_Win1 || this.m_RadioIdx == Enum_KeyName.Uniformity_Win2 || this.m_RadioIdx == Enum_KeyName.MicroOpen_RXDelta)
                str_Val[_str_idx++] = val.ToString();        

            this.gv_goldenBias.Rows.Add(str_Val);
            // Colours the row whose index equals the block index, which holds while GetBias clears
            // the grid and adds blocks in order.
            this.gv_goldenBias[0, _idx].Style.BackColor = ColorArr[_idx];
            return;
        }

        /// <summary>
        /// Draws the 1D chart: with ShowPercent one gold line of m_bias per node, otherwise a green
        /// profile line plus a red line for the chosen average type.
        /// </summary>
        public void ShowPointChart(bool ShowPercent)
        {
            this.chart_NodePoint.Series.Clear();
            // The chart is hidden while series are rebuilt and shown again at the end.
            this.chart_NodePoint.Visible = false;

            Series[] SeriesArr = new Series[2];
            for (int i = 0; i < 2; i++)
            {
                SeriesArr[i] = new Series("");
                SeriesArr[i].ChartType = SeriesChartType.FastLine;
                SeriesArr[i].Points.SuspendUpdates();
                SeriesArr[i].IsXValueIndexed = false;
                SeriesArr[i].Points.Clear();
            }

            //since each series are different
            int idx = 0;

            this.chart_NodePoint.ChartAreas["ChartArea1"].AxisX.Title = "Location";
            this.chart_NodePoint.ChartAreas["ChartArea1"].AxisY.TextOrientation = TextOrientation.Horizontal;

            // X values are 0-based node indexes and AxisLabel holds the same number, which the
            // click handler parses and adds 1 to.
            if (ShowPercent == true)
            {
                this.chart_NodePoint.ChartAreas["ChartArea1"].AxisY.Title = "Bias(%)";
                int countNum = m_bias.Count();

                for (int i = 0; i < countNum; i++)
                {
                    DataPoint dp = new DataPoint(System.Convert.ToDouble(i), System.Convert.ToDouble(m_bias[i]));
                    dp.AxisLabel = i.ToString();
                    SeriesArr[0].Points.Add(dp);
                }
            }
            else
            {
                this.chart_NodePoint.ChartAreas["ChartArea1"].AxisY.Title = "Value";

                foreach (KeyValuePair<int, LAT_Func.NodeDesc> item in m_st.m_Res_byProfile[m_RadioIdx])
                {
                    // Averages are truncated to int before plotting, so 12.9 is drawn as 12.
                    DataPoint dp = new DataPoint(System.Convert.ToDouble(idx), System.Convert.ToDouble((int)item.Value.davg));
                    dp.AxisLabel = idx.ToString();
                    SeriesArr[0].Points.Add(dp);
                    idx++;
                }
                // NaN lets the value view scale the Y axis automatically instead of using the bias
                // limits.
                this.chart_NodePoint.ChartAreas["ChartArea1"].AxisY.Maximum = double.NaN;
                this.chart_NodePoint.ChartAreas["ChartArea1"].AxisY.Minimum = double.NaN;
            }

            if (!ShowPercent)
            {
                idx = 0;

                // Second series follows the checkboxes: ByNode, else ByBlock, else ByLog results.
                if (chk_byNode.Checked == true)
                {
                    foreach (KeyValuePair<int, LAT_Func.NodeDesc> item in m_st.m_Res_byNode[m_RadioIdx])
                    {
                        DataPoint dp = new DataPoint(System.Convert.ToDouble(idx), System.Convert.ToDouble((int)item.Value.davg));
                        dp.AxisLabel = idx.ToString();
                        SeriesArr[1].Points.Add(dp);
                        idx++;
                    }
                }
                else if (chk_byBlock.Checked == true)
                {
                    foreach (KeyValuePair<int, NodeDesc> item in m_st.m_Res_byBlock[m_RadioIdx])
                    {
                        DataPoint dp = new DataPoint(System.Convert.ToDouble(idx), System.Convert.ToDouble((int)item.Value.davg));
                        dp.AxisLabel = idx.ToString();
                        SeriesArr[1].Points.Add(dp);
                        idx++;
                    }
                }
                else
                {
                    foreach (KeyValuePair<int, LAT_Func.NodeDesc> item in m_st.m_Res_byLog[m_RadioIdx])
                    {
                        DataPoint dp = new DataPoint(System.Convert.ToDouble(idx), System.Convert.ToDouble((int)item.Value.davg));
                        dp.AxisLabel = idx.ToString();
                        SeriesArr[1].Points.Add(dp);
                        idx++;
                    }
                }
            }

            //since the seiries are different, so we can set the maker size ,line width and color individually
            SeriesArr[0].BorderWidth = 3;
            SeriesArr[0].MarkerSize = 10;
            SeriesArr[0].Color = System.Drawing.Color.Green; 
            
            if(ShowPercent == true)
            {
                SeriesArr[0].Color = System.Drawing.Color.Gold;
            }
            else
            {
                SeriesArr[0].Color = System.Drawing.Color.Green;
                SeriesArr[1].BorderWidth = 3;
                SeriesArr[1].MarkerSize = 10;
                SeriesArr[1].Color = System.Drawing.Color.Red;
            }

            this.chart_NodePoint.Invalidate();
            this.chart_NodePoint.Series.ResumeUpdates();
            //'---Add ChartObjcet-----------------
            this.chart_NodePoint.Series.Add(SeriesArr[0]);
            
            if (ShowPercent == true)
            {
                // In percent mode the Y axis is pinned to the shared scale from GBV.m_y_scale,
                // which the menu dialog can change.
                this.chart_NodePoint.ChartAreas["ChartArea1"].AxisY.Maximum = LAT_Func.GBV.m_y_scale[0];
                this.chart_NodePoint.ChartAreas["ChartArea1"].AxisY.Minimum = LAT_Func.GBV.m_y_scale[1];
            }
            else
            {
                this.chart_NodePoint.Series.Add(SeriesArr[1]);
            }
            //--------------------
            this.chart_NodePoint.Refresh();
            this.chart_NodePoint.ResumeLayout();
            this.chart_NodePoint.ChartAreas[0].RecalculateAxesScale();
            this.chart_NodePoint.Visible = true;

            // Forces collection of the discarded series after each redraw.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        //mutual exclusive for checkBox
        private void chk_AvgType_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the compare checkboxes mutually exclusive; every control in the parent group
            // box is assumed to be a CheckBox.
            if ((sender as System.Windows.Forms.CheckBox).Checked)
            {
                foreach (CheckBox chk in (sender as System.Windows.Forms.CheckBox).Parent.Controls)
                {
                    if (chk != sender)
                    {
                        // Detached while unchecking the others, otherwise each change would
                        // re-enter this handler and recalculate again.
                        chk.CheckedChanged -= new System.EventHandler(this.chk_AvgType_CheckedChanged);
                        chk.Checked = false;
                        chk.CheckedChanged += new System.EventHandler(this.chk_AvgType_CheckedChanged);
                    }
                }

                if (chk_byLog.Checked)
                    Set_AvgType(AvgType.ByLog);
                else if (chk_byNode.Checked)
                    Set_AvgType(AvgType.ByNode);
                else if (chk_byBlock.Checked)
                    Set_AvgType(AvgType.ByBlock);

                GetBias();

                if (_2displayPercentToolStripMenuItem.Checked == true)
                    this.ShowChart(m_RadioIdx);
                else
                {
                    double max, min;
                    GetMaxMin(out max, out min);
                    LogAnalysisTool_Lib.Func.GBV.m_y_scale[0] = (int)max + 1;
                    LogAnalysisTool_Lib.Func.GBV.m_y_scale[1] = (int)min - 1;
                    this.ShowPointChart(this._1dDisplayPercentToolStripMenuItem.Checked);
                }

                // Refreshes the detail boxes for the node already selected, since its values
                // change with the average type.
                Show_NodeDetail();
            }
            else
            {   //keep the selected status if no one is selected
                // Unchecking the only checked box is undone so one comparison stays selected; when
                // ByLog is the one unchecked it is re-checked, because ByNode and ByBlock are both
                // clear.
                if (!this.chk_byNode.Checked && !this.chk_byBlock.Checked)
                {
                    (sender as System.Windows.Forms.CheckBox).CheckedChanged -= new System.EventHandler(this.chk_AvgType_CheckedChanged);
                    (sender as System.Windows.Forms.CheckBox).Checked = true;
                    (sender as System.Windows.Forms.CheckBox).CheckedChanged += new System.EventHandler(this.chk_AvgType_CheckedChanged);
                } 
            }
        }

        /// <summary>
        /// Shared by both charts: a left click picks a node in the 1D chart, any other button opens
        /// the context menu.
        /// </summary>
        private void chart_NodePoint_MouseClick(object sender, MouseEventArgs e)
        {
            Chart Chart = sender as Chart;

            if (e.Button == MouseButtons.Left)//single node select block window start
            {
                // tChart2D is in the panel only while the 2D item is checked, so a left click on
                // it returns here before the Chart cast is used.
                if (this._2displayPercentToolStripMenuItem.Checked == true)
                    return;

                System.Windows.Forms.DataVisualization.Charting.HitTestResult hr = new System.Windows.Forms.DataVisualization.Charting.HitTestResult();
                hr = Chart.HitTest(e.X, e.Y);
                if (hr.ChartElementType == ChartElementType.DataPoint || hr.ChartElementType==ChartElementType.DataPointLabel)
                {
                    // The 0-based axis label becomes the 1-based node number Show_NodeDetail
                    // expects.
                    this.m_now_AxisLabel = int.Parse(hr.Series.Points[hr.PointIndex].AxisLabel) + 1;
                }
                else if (hr.ChartElementType == ChartElementType.AxisLabels
                        && (hr.Object as CustomLabel).Text!=""
                        && (hr.Object as CustomLabel).Text!=" ")
                {
                    // Clicking an axis label selects that node too; blank labels are skipped.
                    this.m_now_AxisLabel = Convert.ToUInt16((hr.Object as CustomLabel).Text) + 1;
                }

                Show_NodeDetail();
            }
            else
            {
                this.MenuStrip_Block.Show(Control.MousePosition.X, Control.MousePosition.Y);

                // Menu items depend on the active view: the 2D view offers only the value marks
                // toggle, the 1D view offers percent mode and, in percent mode, the Y scale
                // dialog.
                if (this.splitContainer3.Panel2.Contains(this.tChart2D))
                {
                    this._1dDisplayPercentToolStripMenuItem.Visible = false;
                    this.showValueToolStripMenuItem.Visible = true; 

                    this.changeYAxisScaleToolStripMenuItem.Visible = false;
                }
                else
                {
                    this._1dDisplayPercentToolStripMenuItem.Visible = true;
                    this.showValueToolStripMenuItem.Visible = false;

                    this.changeYAxisScaleToolStripMenuItem.Visible = this._1dDisplayPercentToolStripMenuItem.Checked;
                }
            }
           
        }

        /// <summary>
        /// Fills the detail boxes for node m_now_AxisLabel (1-based); values outside 1..Xch*Ych,
        /// including the initial 0, leave them unchanged.
        /// </summary>
        private void Show_NodeDetail()
        {
            int y_ch = m_blk.m_BlockInfo[m_RadioIdx].Ych;
            int x_ch = m_blk.m_BlockInfo[m_RadioIdx].Xch;

            if (m_now_AxisLabel >= 1 && m_now_AxisLabel <= (y_ch * x_ch))
            {
                // Location is (column, row), both 1-based; e.g. x_ch 10 and node 23 give ((22 %
                // 10) + 1, (22 / 10) + 1) = (3, 3).
                this.tb_location.Text = string.Format("({0},{1})", (int)Math.Round(((m_now_AxisLabel - 1) % x_ch + 1.0), 0), (int)Math.Round(((m_now_AxisLabel - 1) / x_ch + 1.0), 0));

                if (m_RadioIdx == Enum_KeyName.Uniformity_RawDataMax)
                {
                    this.tb_byProfile.Text = m_st.m_Res_byProfile[m_RadioIdx][m_now_AxisLabel - 1].davg.ToString();
                }
                else if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                {
                    this.tb_byProfile.Text = m_st.m_Res_byProfile[m_RadioIdx][m_now_AxisLabel - 1].davg.ToString() + "%";
                }
                else
                {
                    this.tb_byProfile.Text = m_st.m_Res_byProfile[m_RadioIdx][m_now_AxisLabel - 1].davg.ToString();
                }

                // When ByNode is not checked the ByBlock result is shown; Diff keys get a "%"
                // suffix.
                if (chk_byNode.Checked == true)
                {
                    this.lb_others.Text = "ByNode:";
                    this.tb_Others.Text = m_st.m_Res_byNode[m_RadioIdx][m_now_AxisLabel - 1].davg.ToString();
                    if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                    {
                        this.tb_Others.Text += "%";
                    }
                }
                else
                {
                    this.lb_others.Text = "ByBlock:";
                    this.tb_Others.Text = m_st.m_Res_byBlock[m_RadioIdx][m_now_AxisLabel - 1].davg.ToString();
                    if (m_RadioIdx == Enum_KeyName.Uniformity_RxDiff || m_RadioIdx == Enum_KeyName.Uniformity_TxDiff)
                    {
                        this.tb_Others.Text += "%";
                    }
                }              

                // m_bias must already match the current key, which every caller guarantees by
                // running GetBias first.
                this.tb_bias.Text = this.m_bias[m_now_AxisLabel - 1].ToString() + "%";
            }
        }

        /// <summary>
        /// Returns focus to the parent when the mouse leaves, so wheel input is no longer captured
        /// by the chart.
        /// </summary>
        private void chart_NodePoint_MouseLeave(object sender, EventArgs e)
        {
            Chart _chart = sender as Chart;
            if (_chart.Focused)
            {
                _chart.Parent.Focus();
            }
        }

        /// <summary>
        /// Takes focus on entry because WinForms sends wheel events to the focused control, which
        /// drives ZoomAction.
        /// </summary>
        private void chart_NodePoint_MouseEnter(object sender, EventArgs e)
        {
            Chart _chart = sender as Chart;
            if (!_chart.Focused)
            {
                _chart.Focus();
            }
        }

        /// <summary>
        /// ByProfile is the fixed reference, so any uncheck is reverted at once.
        /// </summary>
        private void chk_byProfile_CheckedChanged(object sender, EventArgs e)
        {
            (sender as CheckBox).Checked = true;
        }

        /// <summary>
        /// With CheckOnClick, Checked already holds the new state here; checking swaps in the
        /// colour grid, unchecking restores the 1D chart without redrawing it.
        /// </summary>
        private void DisplayPercentageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item != null)
            {
                if (item.Checked)
                {
                    this.splitContainer3.Panel2.Controls.Remove(this.chart_NodePoint);
                    this.splitContainer3.Panel2.Controls.Add(this.tChart2D);

                    ShowChart(m_RadioIdx);
                }
                else
                {
                    this.splitContainer3.Panel2.Controls.Remove(this.tChart2D);
                    this.splitContainer3.Panel2.Controls.Add(this.chart_NodePoint);
                }
            }
        }

        /// <summary>
        /// Max starts at 0, so it is never below 0; e.g. biases -5..-1 give max 0 and min -5. With
        /// an empty m_bias min stays 9999999.
        /// </summary>
        private void GetMaxMin(out double ret_max, out double ret_min)
        {
            double max = 0;
            double min = 9999999;

            for (int i = 0; i < m_bias.Count(); i++)
            {
                if (max < m_bias[i])
                    max = m_bias[i];

                if (min > m_bias[i])
                    min = m_bias[i];
            }

            ret_max = max;
            ret_min = min;
        }

        /* ShowChart
         * Purpose:依據使用者選取狀況進行產生Color Grid
        */

        public void ShowChart(object RadioIdx)
        {
            // Rebuilds the colour-grid map for the given key, which also becomes m_RadioIdx.
            this.colorGrid_2D.Clear();
           
            colorGrid_2D.PaletteStyle = PaletteStyles.Normal;
            colorGrid_2D.UsePaletteMin = true;

            //set value to two digits
            m_RadioIdx = (LAT_Func.Enum_KeyName)RadioIdx;

            //Uniformity_TxDiff and Uniformity_RxDiff has two decimal places
            if (m_RadioIdx == Enum_KeyName.Uniformity_TxDiff || m_RadioIdx == Enum_KeyName.Uniformity_RxDiff)
            {
                this.colorGrid_2D.ValueFormat = "0.00";
            }
            else
            {
                this.colorGrid_2D.ValueFormat = "0.00";
            }


            //Set location number only integer
            this.tChart2D.Axes.Bottom.SetMinMax(0, (LAT_Func.GBV.m_TestItemInfo[(Enum_KeyName)RadioIdx].Xch + 1));
            // Axes run from 0 to channel count + 1 so cells at 1..Xch and 1..Ych have a margin;
            // the left axis is inverted in the designer, putting row 1 at the top.
            this.tChart2D.Axes.Left.SetMinMax(0, (LAT_Func.GBV.m_TestItemInfo[(Enum_KeyName)RadioIdx].Ych + 1));
            
            //color init for reset user movement
            double max, min;
            // The palette is reset from the current bias extremes, undoing any earlier change.
            GetMaxMin(out max, out min);
            TChart_ColorPaletteReset_Mutual(min, max);
            TChartAdd();

        }
        /*
         * Purpose:把bias資料加入Color Grid
        */
        private void TChartAdd()
        {
            // Adds one cell per node; the bias goes in the value slot and x, y are the 1-based
            // column and row.
            int xCh = 0;

            xCh = LAT_Func.GBV.m_TestItemInfo[m_RadioIdx].Xch;

            int count = m_bias.Count();

            int x = 0;
            int y = 0;

            for (int i = 0; i < count; i++)
            {
                // E.g. Xch 10 and i 22 give x = 3, y = 3, matching Show_NodeDetail's (3, 3) for
                // node 23.
                x = i % xCh + 1;
                y = i / xCh + 1;
                colorGrid_2D.Add(x, m_bias[i], y);
            }

            // Value marks follow the "Display Number" menu item.
            this.tChart2D.Series[0].Marks.Transparent = showValueToolStripMenuItem.Checked;
            this.tChart2D.Series[0].Marks.Visible = showValueToolStripMenuItem.Checked;
        }

        /*
         * Purpose:進行產生地圖
        */
        private void TChart_ColorPaletteReset_Mutual(double dMin, double dMax)
        {
            // The lowest bias gets the first palette colour.
            colorGrid_2D.PaletteMin = dMin;
            // The palette always has 256 steps. A range of 3 or more uses range/256 per step;
            // example: range 512 gives step 2. Otherwise the step is 0.01, so colours span only
            // 2.56 above PaletteMin.
            if (dMax - dMin < 3)
            {
                colorGrid_2D.PaletteStep = 0.01;
                colorGrid_2D.PaletteSteps = 256;
            }
            else if (dMax - dMin > 256)
            {
                colorGrid_2D.PaletteStep = (dMax - dMin) / 256.0;
                colorGrid_2D.PaletteSteps = 256;
            }
            else
            {
                colorGrid_2D.PaletteStep = (dMax - dMin) / 256.0;
                colorGrid_2D.PaletteSteps = 256;
            }
        }

        /// <summary>
        /// Shows details of a clicked colour cell; valueIndex is the 0-based node index in the
        /// order TChartAdd added them.
        /// </summary>
        private void tChart2D_ClickSeries(object sender, Steema.TeeChart.Styles.Series s, int valueIndex, MouseEventArgs e)
        {
            // The largest X value equals the column count, because x runs 1..Xch; 0 means the grid
            // is empty.
            int total = (int)s.ValuesLists[0].Maximum;

            if (total == 0)
                return;

            int m_now_label = 0;

            m_now_label = valueIndex;

            // E.g. total 10 and index 22 give (3, 3); unlike Show_NodeDetail, values here get no
            // "%" suffix.
            int current_x = m_now_label % total + 1;
            int current_y = m_now_label / total + 1;

            int y_ch = m_blk.m_BlockInfo[m_RadioIdx].Ych;
            int x_ch = m_blk.m_BlockInfo[m_RadioIdx].Xch;

            if (m_now_label >= 0 && m_now_label < (y_ch * x_ch))
            {
                this.tb_location.Text = string.Format("({0},{1})", current_x, current_y);
                this.tb_byProfile.Text = m_st.m_Res_byProfile[m_RadioIdx][m_now_label].davg.ToString();

                if (chk_byNode.Checked == true)
                {
                    this.lb_others.Text = "ByNode:";
                    this.tb_Others.Text = m_st.m_Res_byNode[m_RadioIdx][m_now_label].davg.ToString();
                }
                else
                {
                    this.lb_others.Text = "ByBlock:";
                    this.tb_Others.Text = m_st.m_Res_byBlock[m_RadioIdx][m_now_label].davg.ToString();
                }

                this.tb_bias.Text = this.m_bias[m_now_label].ToString();
            }

            // Unsubscribes after one click; tChart2D_MouseDown subscribes again on each plain left
            // press.
            this.tChart2D.ClickSeries -= new Steema.TeeChart.TChart.SeriesEventHandler(this.tChart2D_ClickSeries);
            return;
        }

        /// <summary>
        /// Toggles the value marks on the colour grid, series 0 of tChart2D.
        /// </summary>
        private void ShowValueToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item != null)
            {
                if (item.Checked)
                {
                    this.tChart2D.Series[0].Marks.Transparent = true;
                    this.tChart2D.Series[0].Marks.Visible = true;
                }
                else
                {
                    this.tChart2D.Series[0].Marks.Transparent = false;
                    this.tChart2D.Series[0].Marks.Visible = false;
                }
            }
        }

        /// <summary>
        /// Ctrl+left press removes the click handler so a zoom drag does not also select a cell; a
        /// plain left press re-arms cell selection.
        /// </summary>
        private void tChart2D_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Control)
            {
                this.tChart2D.Zoom.Direction = ZoomDirections.Both;
                this.tChart2D.ClickSeries -= new Steema.TeeChart.TChart.SeriesEventHandler(this.tChart2D_ClickSeries);
                this.tChart2D.Zoomed += new EventHandler(this.Chart_2D_Zoomed);
            }
            else if (e.Button == MouseButtons.Left)
            {
                this.tChart2D.Zoom.Direction = ZoomDirections.Both;
                this.tChart2D.ClickSeries += new Steema.TeeChart.TChart.SeriesEventHandler(this.tChart2D_ClickSeries);
            }
          
        }

        /// <summary>
        /// Refreshes the Y limits from current biases, then redraws the 1D chart in the mode given
        /// by the new Checked state.
        /// </summary>
        public void _1dDisplayPercentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item != null)
            {
                //Change the y_min and y_max
                double max, min;
                GetMaxMin(out max, out min);
                LogAnalysisTool_Lib.Func.GBV.m_y_scale[0] = (int)max + 1;
                LogAnalysisTool_Lib.Func.GBV.m_y_scale[1] = (int)min - 1;
                this.ShowPointChart(item.Checked);
            }
        }

        /// <summary>
        /// Edits the shared Y scale in a modal dialog and redraws the 1D chart with the scale
        /// GetSetting returns.
        /// </summary>
        private void changeYAxisScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeYAxisScaleFm yff = new ChangeYAxisScaleFm(LogAnalysisTool_Lib.Func.GBV.m_y_scale);
            yff.ShowDialog();

            LogAnalysisTool_Lib.Func.GBV.m_y_scale = yff.GetSetting();

            this.ShowPointChart(this._1dDisplayPercentToolStripMenuItem.Checked);
        }
    }
}
