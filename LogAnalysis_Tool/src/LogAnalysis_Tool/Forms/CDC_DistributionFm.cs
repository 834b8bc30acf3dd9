/*
 * Plots, for the data type picked on the parent form, each node's maximum and minimum as two point
 * series. It adds average and P2P line series, and for a clicked node it lists the individual
 * values behind it. The parent's radio buttons set m_RadioName and call Radio_CheckedChanged,
 * which leads to UpdataNodeChart, ShowPointChart and then Draw_ThrLine. ShowPointChart also writes
 * the grid size into GBV.m_cdc_x and GBV.m_cdc_y. A click on the chart stores a node index in
 * m_now_AxisLabel, and ListFiletoBox then fills the list box from m_cdcdata, using the GBV width
 * to turn that index into coordinates. The parent's radio_byfile or radio_byframe decides whether
 * per-file statistics or raw per-frame data are read, and double-clicking a list entry shows the
 * matching log's text on the parent's log tab.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using LogAnalysisTool_Lib.Func;
using LogAnalysisTool_Lib.Forms;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using LogAnalysis_Tool.Func;
using System.Diagnostics;

namespace LogAnalysis_Tool.Forms
{
    public partial class Cdc_DistributionFm : Form
    {
        /// <summary>
        /// Panel that hosts this form after MountToForm.
        /// </summary>
        private Panel m_TabPage;
        /// <summary>
        /// Parent form. It supplies the by-file/by-frame radio state, the descending checkbox, zoom
        /// handling, item deletion and the log text tab.
        /// </summary>
        Cdc_StatisticsFm m_Form = null;
        /// <summary>
        /// Selects which data type is charted and listed. It is the first key into
        /// m_cdcdata.m_NodeRet and m_cdcdata.m_DataList.
        /// </summary>
        public Enum_CdcName m_RadioName = new Enum_CdcName();
        /// <summary>
        /// Source of node statistics: m_NodeRet[type][statistic index][node] gives a NodeDesc, and
        /// m_DataList[type][node][statistic index] gives the per-file or per-frame values.
        /// </summary>
        CdcFunc m_cdcdata;

        /// <summary>
        /// Statistic used by ShowPointChart in by-file mode. It changes only in
        /// rd_byfile_griddata_CheckedChanged, so it keeps the enum's default value until a by-file
        /// radio button is checked.
        /// </summary>
        private enDF m_DataType_byFile = new enDF();
        /// <summary>
        /// Node index the list box describes. It is set from a clicked point's AxisLabel, which
        /// ShowPointChart fills with the node index.
        /// </summary>
        int m_now_AxisLabel = 0;
        SeriesChartType m_pnt_type = new SeriesChartType();

        public bool b_showLabel = false;        
        #region Construct
        public Cdc_DistributionFm(Cdc_StatisticsFm UpForm, CdcFunc cdc_data)
        {
            // Designer controls must exist before any of the settings below touch them.
            this.InitializeComponent();
            
            m_Form = UpForm;
            m_cdcdata = cdc_data;

            // The designer wires only MouseClick, so the wheel handler is added here; it passes
            // zooming to the parent form.
            this.chart_NodePoint.MouseWheel += new MouseEventHandler(this.chart_Distribution_MouseWheel);
            
            // Integer division is applied before multiplying. With the designer height of 585 this
            // gives 585/12 = 48, then 48*3 = 144; for splitContainer3 it gives 585/11 = 53; for
            // splitContainer4, with a height of 423, it gives 423/11 = 38, then 38*8 = 304.
            this.splitContainer2.SplitterDistance = this.splitContainer2.Height/12*3;
            this.splitContainer3.SplitterDistance = this.splitContainer3.Height/11;
            this.splitContainer4.SplitterDistance = this.splitContainer4.Height/11*8;
            

            // Both lines start visible. The checkbox colours match the red Avg and green P2P
            // series that Draw_ThrLine creates.
            chk_avgLine.Checked = true;
            chk_avgLine.ForeColor = Color.Red;
            chk_avgLine.Font = new Font("Consolas", 12, FontStyle.Regular);

            chk_p2pLine.Checked = true;
            chk_p2pLine.ForeColor = Color.Green;
            chk_p2pLine.Font = new Font("Consolas", 12, FontStyle.Regular);

            Strip_FaildPoint.Checked = true;
            // These two display options are shown in the menu but cannot be chosen.
            this.Strip_GraphFirst.Enabled = false;
            this.Strip_SpeedFirst.Enabled = false;

            chart_NodePoint.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(this.chart_NodePoint_GetToolTipText);
            this.lb_NodeBox.SelectionMode = SelectionMode.MultiExtended;

            // The lower panel of splitContainer5 and the upper panel of splitContainer2 hold no
            // controls, so collapsing them gives their space to the chart and the list box.
            this.splitContainer5.Panel2Collapsed = true;
            this.splitContainer2.Panel1Collapsed = true;
            
            // The handler is detached while the default is set, so checking AVG does not run
            // UpdataNodeChart before any data has been loaded. Unchecking the other buttons fires
            // their handlers with Checked false, and those handlers do nothing in that case.
            this.rd_avg_byfile.CheckedChanged -= new System.EventHandler(this.rd_byfile_griddata_CheckedChanged);
            this.rd_avg_byfile.Checked = true;
            this.rd_max_byfile.Checked = false;
            this.rd_min_byfile.Checked = false;
            this.rd_p2p_byfile.Checked = false;
            this.rd_avg_byfile.CheckedChanged += new System.EventHandler(this.rd_byfile_griddata_CheckedChanged);
        }

        private void chart_NodePoint_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            // Tooltips are given only over data points; they show the point's X value (the node
            // index) and its Y value to one decimal place.
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
            {
                int i = e.HitTestResult.PointIndex;
                DataPoint dp = e.HitTestResult.Series.Points[i];
                e.Text = string.Format("location:{0}; value:{1:F1} ", dp.XValue, dp.YValues[0]);
            }
        }

        #endregion

        public void MountToForm(Panel Panel)
        {
            // TopLevel must be false before a Form can be added to another control's Controls
            // collection. WinForms throws otherwise.
            this.m_TabPage = Panel;
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopLevel = false;
            this.Dock = DockStyle.Fill;
            Panel.Controls.Add(this);
            this.Show();
        }
        #region Radio
        public void Radio_CheckedChanged(object sender, EventArgs e)
        {
            System.Diagnostics.Stopwatch sp = new Stopwatch();
            sp.Start();          
            RadioButton rd = sender as RadioButton;
            // Unchecking a radio button also raises this event, so only the newly checked button
            // acts.
            if (rd.Checked)
            {
                // The sender's Name must match an Enum_CdcName member exactly; otherwise
                // Enum.Parse throws ArgumentException.
                m_RadioName = (Enum_CdcName)Enum.Parse(typeof(Enum_CdcName), rd.Name);
                // The old selection belongs to the previous data type, so it is cleared before the
                // chart is rebuilt.
                this.lb_NodeBox.ClearSelected();
                List<CdcFunc.Val_Detail> cdc_list = new List<CdcFunc.Val_Detail>();
                UpdataNodeChart();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Builds one Val_Detail for every frame of every valid file, holding the value at node (x,
        /// y) for the current data type. The list box is emptied each time a valid file is reached.
        /// </summary>
        private void ListNodeData(int x, int y, List<CdcFunc.Val_Detail> cdc_list)
        {                   
            for ( int tp_idx = 0; tp_idx < this.m_cdcdata.LocalVariable._PlayBar_VAR.Count(); tp_idx++)
            {
                // Files whose log entry is not marked valid add no values.
                if(this.m_cdcdata.m_AllLogs[this.m_cdcdata.LocalVariable._PlayBar_VAR[tp_idx].full_fn].isValidFile == true)
                { 
                    if (this.lb_NodeBox.Items.Count != 0)
                    {
                        for (int i = this.lb_NodeBox.Items.Count - 1; i >= 0; i--)
                        {
                            this.lb_NodeBox.Items.RemoveAt(i);
                        }
                    }

                    for (int fme_idx = 0; fme_idx < this.m_cdcdata.LocalVariable._PlayBar_VAR[tp_idx].PlayBar_Frame_New.Count(); fme_idx++)
                    {
                        CdcFunc.Val_Detail list;
                        list.tp_idx = tp_idx;
                        list.fme_idx = fme_idx;
                        switch (m_RadioName)
                        {
                            case Enum_CdcName.Mutual:
                                // The index depends on the layout of each data type. Mutual uses a
                                // two-dimensional [x, y] index, Self_X and Key_X use x, Self_Y and
                                // Key_Y use y, and Key_Mutual uses x only.
                                list.iVal = this.m_cdcdata.LocalVariable._PlayBar_VAR[tp_idx].PlayBar_Frame_New[fme_idx].AA_Mutual[x, y];
                                break;
                            case Enum_CdcName.Self_X:
                                list.iVal = this.m_cdcdata.LocalVariable._PlayBar_VAR[tp_idx].PlayBar_Frame_New[fme_idx].AA_Self_X[x];
                                break;
                            case Enum_CdcName.Self_Y:
                                list.iVal = this.m_cdcdata.LocalVariable._PlayBar_VAR[tp_idx].PlayBar_Frame_New[fme_idx].AA_Self_Y[y];
                                break;
                            case Enum_CdcName.Key_X:
                                list.iVal = this.m_cdcdata.LocalVariable._PlayBar_VAR[tp_idx].PlayBar_Frame_New[fme_idx].Key_Self_X[x];
                                break;
                            case Enum_CdcName.Key_Y:
                                list.iVal = this.m_cdcdata.LocalVariable._PlayBar_VAR[tp_idx].PlayBar_Frame_New[fme_idx].Key_Self_Y[y];
                                break;
                            case Enum_CdcName.Key_Mutual:
                                list.iVal = this.m_cdcdata.LocalVariable._PlayBar_VAR[tp_idx].PlayBar_Frame_New[fme_idx].Key_Mutual[x];
                                break;
                            case Enum_CdcName.Pen_X:
                                // Pen X data is flattened row by row with a width of iChannelX.
                                // For example, with iChannelX = 40, x = 3 and y = 2, the index is
                                // 2*40 + 3 = 83.
                                list.iVal = this.m_cdcdata.LocalVariable._PlayBar_VAR[tp_idx].PlayBar_Frame_New[fme_idx].Record_PenData[CommonExt.enPenCDC._X][y*m_cdcdata.m_loginfo_db[this.m_cdcdata.m_db_id].iChannelX + x];
                                break;
                            case Enum_CdcName.Pen_Y:
                                // Pen Y data is flattened the other way, by column, with a height
                                // of iChannelY. For example, with iChannelY = 30, x = 3 and y = 2,
                                // the index is 3*30 + 2 = 92.
                                list.iVal = this.m_cdcdata.LocalVariable._PlayBar_VAR[tp_idx].PlayBar_Frame_New[fme_idx].Record_PenData[CommonExt.enPenCDC._Y][x*m_cdcdata.m_loginfo_db[this.m_cdcdata.m_db_id].iChannelY + y];
                                break;

                            default:
                                list.iVal = this.m_cdcdata.LocalVariable._PlayBar_VAR[tp_idx].PlayBar_Frame_New[fme_idx].AA_Mutual[x, y];
                                break;
                        }
                        cdc_list.Add(list);
                    }
                }
            }

            cdc_list = cdc_list.OrderBy(CdcLogList => CdcLogList.iVal).ToList();
        }

        public void ListFiletoBox()
        {
            // Show wait window
            fmPleaseWait pleaseWaitFm = new fmPleaseWait();
            pleaseWaitFm.Show();
            // The form stays disabled while the list is filled, because Application.DoEvents below
            // keeps handling input.
            this.Enabled = false;
            if (this.lb_NodeBox.Items.Count != 0)
            {
                for (int i = this.lb_NodeBox.Items.Count - 1; i >= 0; i--)
                {
                    this.lb_NodeBox.Items.RemoveAt(i);
                }
            }

            // Clamps a stale index to the last node when the current data type has fewer nodes
            // than the previous selection.
            if (this.m_now_AxisLabel >= m_cdcdata.m_NodeRet[m_RadioName][0].Count)
            {
                this.m_now_AxisLabel = m_cdcdata.m_NodeRet[m_RadioName][0].Count - 1;
            }
            // Turns the flat node index into 1-based grid coordinates using the width last set by
            // ShowPointChart. For example, with m_cdc_x = 20, index 45 gives X = 45 % 20 + 1 = 6
            // and Y = 45 / 20 + 1 = 3.
            int _x = this.m_now_AxisLabel % GBV.m_cdc_x + 1;
            int _y = this.m_now_AxisLabel / GBV.m_cdc_x + 1;

            this.lb_NodeBox.Items.Add(string.Format("X:{0}      Y:{1}", _x.ToString(), _y.ToString()));

            // In by-file mode the list shows the per-file statistic picked by the ByFile radio
            // buttons, which are read directly here, with AVG as the fallback.
            if (this.m_Form.radio_byfile.Checked)
            {
                enDF m_DT = enDF._Avg;
                if (this.rd_max_byfile.Checked)
                {
                    m_DT = enDF._Max;
                }
                else if (this.rd_min_byfile.Checked)
                {
                    m_DT = enDF._Min;
                }
                else if (this.rd_p2p_byfile.Checked)
                {
                    m_DT = enDF._P2P;
                }
                this.lb_NodeBox.Items.Add(string.Format("Location:{0},   Avg:{1},    P2P:{2}", this.m_now_AxisLabel.ToString(), m_cdcdata.m_NodeRet[this.m_RadioName][(int)m_DT][this.m_now_AxisLabel].davg, this.m_cdcdata.m_NodeRet[this.m_RadioName][(int)m_DT][this.m_now_AxisLabel]._checked));
                var cdc_list = this.m_cdcdata.m_DataList[this.m_RadioName][this.m_now_AxisLabel][(int)m_DT];

                // Sort direction comes from the parent's descending checkbox. The by-frame branch
                // below always sorts ascending.
                if (m_Form.chk_descenting.Checked)
                {
                    cdc_list = cdc_list.OrderByDescending(xx => { return xx.iVal; }).ToList();

                }
                else
                {
                    cdc_list = cdc_list.OrderBy(xx => { return xx.iVal; }).ToList();
                }
                foreach (var v in cdc_list)
                {
                    // Each entry has exactly three comma-separated parts, with the file name last;
                    // lb_NodeBox_MouseDoubleClick relies on that format.
                    string str = string.Format("TP[{0}],    {1},    {2}", v.tp_idx.ToString(), v.iVal.ToString(), this.m_cdcdata.LocalVariable._PlayBar_VAR[v.tp_idx].fn);
                    this.lb_NodeBox.Items.Add(str);
                    Application.DoEvents();
                }
            }
            else
            {
                // By-frame mode reads the raw per-frame data and clamps the index against that
                // collection's node count.
                if (this.m_now_AxisLabel >= m_cdcdata.m_NodeRet[m_RadioName][(int)enDF._RawD].Count)
                {
                    this.m_now_AxisLabel = m_cdcdata.m_NodeRet[m_RadioName][(int)enDF._RawD].Count - 1;
                }
                this.lb_NodeBox.Items.Add(string.Format("Location:{0},   Avg:{1},    P2P:{2}", this.m_now_AxisLabel.ToString(), m_cdcdata.m_NodeRet[this.m_RadioName][(int)enDF._RawD][this.m_now_AxisLabel].davg, this.m_cdcdata.m_NodeRet[this.m_RadioName][(int)enDF._RawD][this.m_now_AxisLabel]._checked));
                var cdc_list = this.m_cdcdata.m_DataList[this.m_RadioName][this.m_now_AxisLabel][(int)enDF._RawD];

                cdc_list = cdc_list.OrderBy(xx => { return xx.iVal; }).ToList();

                foreach (var v in cdc_list)
                {
                    // The frame number is shown 1-based while fme_idx stays 0-based.
                    string str = string.Format("TP[{0}][{1}],   {2},    {3}", v.tp_idx.ToString(), (v.fme_idx + 1).ToString(), v.iVal.ToString(), this.m_cdcdata.LocalVariable._PlayBar_VAR[v.tp_idx].fn);
                    this.lb_NodeBox.Items.Add(str);
                    Application.DoEvents();
                }
            }
            // Owner drawing starts here, so lb_NodeBox_DrawItem runs only after the list has been
            // filled at least once.
            this.lb_NodeBox.DrawMode = DrawMode.OwnerDrawFixed;
            Graphics g = this.lb_NodeBox.CreateGraphics();
            // The horizontal scroll range is taken from the width of the last item only, measured
            // in the list box font.
            int hzSize = (int)g.MeasureString(this.lb_NodeBox.Items[this.lb_NodeBox.Items.Count - 1].ToString(), this.lb_NodeBox.Font).Width;
            this.lb_NodeBox.HorizontalExtent = hzSize;
            pleaseWaitFm.Hide();
            this.Enabled = true;
        }
        #endregion
        /// <summary>
        /// Rebuilds the chart for m_RadioName. It first sets the grid size in GBV, then adds one
        /// maximum and one minimum point per node, and finally calls Draw_ThrLine to add the Avg
        /// and P2P lines.
        /// </summary>
        public void ShowPointChart()
        {
            Stopwatch sp2 = new Stopwatch();
            sp2.Reset();
            sp2.Start();
            List<double> ScatterNumber = new List<double>();

            chart_NodePoint.Series.Clear();
            chart_NodePoint.Visible = true;

            Series[] series = new Series[2];
            series[0] = new Series("Maximun");
            series[0].ChartType = SeriesChartType.Point;
            series[0].IsXValueIndexed = false; // Show all data in graph not by index
            series[0].Points.Clear();

            series[1] = new Series("Minimun");
            series[1].ChartType = SeriesChartType.Point;
            series[1].IsXValueIndexed = false; // Show all data in graph not by index
            series[1].Points.Clear();


            // Grid width and height per data type. Key_Y becomes a single node, Key_X and
            // Key_Mutual become one row of iKeyAmounts nodes, and the Pen types combine a channel
            // count with a pen-term count. A type not listed here keeps the previous GBV values.
            switch (m_RadioName)
            {
                case Enum_CdcName.Mutual:
                    GBV.m_cdc_x = this.m_cdcdata.m_loginfo_db[this.m_cdcdata.m_db_id].iChannelX;
                    GBV.m_cdc_y = this.m_cdcdata.m_loginfo_db[this.m_cdcdata.m_db_id].iChannelY;
                    break;
                case Enum_CdcName.Self_X:
                    GBV.m_cdc_x = this.m_cdcdata.m_loginfo_db[this.m_cdcdata.m_db_id].iChannelX;
                    GBV.m_cdc_y = 1;
                    break;
                case Enum_CdcName.Self_Y:
                    GBV.m_cdc_x = 1;
                    GBV.m_cdc_y = this.m_cdcdata.m_loginfo_db[this.m_cdcdata.m_db_id].iChannelY;
                    break;
                case Enum_CdcName.Key_Y:
                     GBV.m_cdc_x = 1;
                     GBV.m_cdc_y = 1;          
                    break;
                case Enum_CdcName.Key_X:
                case Enum_CdcName.Key_Mutual:
                     GBV.m_cdc_x = this.m_cdcdata.m_loginfo_db[this.m_cdcdata.m_db_id].iKeyAmounts;
                     GBV.m_cdc_y = 1;
                    break;
                case Enum_CdcName.Pen_X:
                     GBV.m_cdc_x = this.m_cdcdata.m_loginfo_db[this.m_cdcdata.m_db_id].iChannelX;  
                     GBV.m_cdc_y = this.m_cdcdata.m_loginfo_db[this.m_cdcdata.m_db_id].iPenTermsRow;
                    break;
                case Enum_CdcName.Pen_Y:
                    GBV.m_cdc_x = this.m_cdcdata.m_loginfo_db[this.m_cdcdata.m_db_id].iPenTermsCol;
                    GBV.m_cdc_y = m_cdcdata.m_loginfo_db[this.m_cdcdata.m_db_id].iChannelY;
                    break;
            }
            //add point 
            chart_NodePoint.Series.Clear();
            // The chart stays hidden while the points are built and is shown again once both
            // series are added.
            chart_NodePoint.Visible = false;
            int all_x = GBV.m_cdc_x;
            int all_y = GBV.m_cdc_y;            
            
            for (int y = 0; y < GBV.m_cdc_y; y++)
            {
                for (int x = 0; x < GBV.m_cdc_x; x++)
                {

                    //draw factor max
                    System.Windows.Forms.DataVisualization.Charting.DataPoint newDP;
                    // The node index is row-major. For example, with m_cdc_x = 30, x = 4 and y = 2
                    // give the index 2*30 + 4 = 64, which is used as the X value and as the
                    // AxisLabel.
                    int nodeidx = y * GBV.m_cdc_x + x;
                    if (m_Form.radio_byframe.Checked)
                    {
                        // The double-to-int cast truncates toward zero before plotting, so a dmax
                        // of 12.7 is drawn at 12 and -3.6 at -3. By-frame mode reads raw data, and
                        // by-file mode reads m_DataType_byFile.
                        newDP = new DataPoint(y * GBV.m_cdc_x + x, (double)(int)this.m_cdcdata.m_NodeRet[m_RadioName][(int)enDF._RawD][nodeidx].dmax);
                    }
                    else
                    {
                        newDP = new DataPoint(y * GBV.m_cdc_x + x, (double)(int)this.m_cdcdata.m_NodeRet[m_RadioName][(int)this.m_DataType_byFile][nodeidx].dmax);
                    }
                    // The AxisLabel carries the node index so that chart_NodePoint_MouseClick can
                    // recover it with int.Parse.
                    newDP.AxisLabel = (y * GBV.m_cdc_x + x).ToString();
                    series[0].Points.Add(newDP);
                    series[0].BorderWidth = 3;
                    series[0].MarkerSize = 15;

                    //draw factor min
                    System.Windows.Forms.DataVisualization.Charting.DataPoint newDP2;
                    if (m_Form.radio_byframe.Checked)
                    {
                        newDP2 = new DataPoint(y * GBV.m_cdc_x + x, (double)(int)this.m_cdcdata.m_NodeRet[m_RadioName][(int)enDF._RawD][nodeidx].dmin);
                    }
                    else
                    {
                        newDP2 = new DataPoint(y * GBV.m_cdc_x + x, (double)(int)this.m_cdcdata.m_NodeRet[m_RadioName][(int)this.m_DataType_byFile][nodeidx].dmin);
                    }
                    newDP2.AxisLabel = (y * GBV.m_cdc_x + x).ToString();
                    series[1].Points.Add(newDP2);
                    series[1].BorderWidth = 3;
                    series[1].MarkerSize = 15;
                }
            }
            this.chart_NodePoint.Invalidate();
            chart_NodePoint.Series.ResumeUpdates();
            chart_NodePoint.Series.Add(series[0]);
            chart_NodePoint.Series.Add(series[1]);
            chart_NodePoint.Refresh();
            chart_NodePoint.ResumeLayout();
            chart_NodePoint.ChartAreas[0].RecalculateAxesScale();

            chart_NodePoint.Visible = true;
            //Draw avg & p2p line
            if (m_Form.radio_byframe.Checked)
            {
                // The lines use the same statistic collection as the points, so both layers
                // describe the same data.
                Draw_ThrLine(m_cdcdata.m_NodeRet[m_RadioName][(int)enDF._RawD]);
            }
            else
            {
                Draw_ThrLine(m_cdcdata.m_NodeRet[m_RadioName][(int)this.m_DataType_byFile]);
            }
        }

        /// <summary>
        /// Draw_ThrLine creates new Avg and P2P series, which are enabled by default, so the
        /// checkbox states are applied again after every rebuild.
        /// </summary>
        public void UpdataNodeChart()
        {
            ShowPointChart();
            if (chart_NodePoint.Series.FindByName("Avg") != null)
            {
                if (chk_avgLine.Checked == true)
                {
                    chart_NodePoint.Series["Avg"].Enabled = true;
                }
                else
                {
                    chart_NodePoint.Series["Avg"].Enabled = false;
                }
            }
            if (chart_NodePoint.Series.FindByName("P2P") != null)
            {
                if (chk_p2pLine.Checked == true)
                {
                    chart_NodePoint.Series["P2P"].Enabled = true;
                }
                else
                {
                    chart_NodePoint.Series["P2P"].Enabled = false;
                }
            }
        }

        #region Event
        private void lb_NodeBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // For a selected item the arguments are rebuilt with the Selected bit cleared by XOR
            // and a yellow back colour. DrawBackground then paints yellow instead of the system
            // highlight colour.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, Color.Yellow);
                e.DrawBackground();
                e.Graphics.DrawString(lb_NodeBox.Items[e.Index].ToString(), e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
            else
            {
                e.DrawBackground();
                Graphics g = e.Graphics;

                Brush myBrush2 = Brushes.Black;

                // Unselected items get a silver background. The coordinate and summary lines stay
                // black, and value lines (index 2 and up) are green.
                g.FillRectangle(new SolidBrush(Color.Silver), e.Bounds);

                if (e.Index >= 2)
                {
                    myBrush2 = Brushes.Green;
                }

                e.Graphics.DrawString(lb_NodeBox.Items[e.Index].ToString(), e.Font, myBrush2, e.Bounds, StringFormat.GenericDefault);

                e.DrawFocusRectangle();
            }
        }

        private void chart_Distribution_MouseWheel(object sender, MouseEventArgs e)
        {
            m_Form.ZoomAction(sender, e);
        }

        private void chart_NodePoint_MouseLeave(object sender, EventArgs e)
        {
            // When the pointer leaves, focus goes back to the parent so wheel events stop reaching
            // the chart.
            var chart = sender as Chart;

            if (chart.Focused == true)
            {
                chart.Parent.Focus();
            }
        }

        private void chart_NodePoint_MouseEnter(object sender, EventArgs e)
        {
            // Focusing the chart on mouse enter lets it receive MouseWheel events, which WinForms
            // sends to the focused control.
            var chart = sender as Chart;

            if (chart.Focused == false)
            {
                chart.Focus();
            }

        }

        private void chart_NodePoint_MouseClick(object sender, MouseEventArgs e)
        {            
            // Right clicks are ignored here.
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
                var chart = sender as Chart;

                Point pnt = e.Location;

                HitTestResult ht = new HitTestResult();
                ht = chart.HitTest(e.X, e.Y);
                               
                // Points and point labels carry the node index in AxisLabel. An axis label with
                // text is parsed as a number, and blank or single-space labels are skipped.
                if ((ht.ChartElementType == ChartElementType.DataPoint) || (ht.ChartElementType == ChartElementType.DataPointLabel))
                {
                    this.m_now_AxisLabel = int.Parse(ht.Series.Points[ht.PointIndex].AxisLabel);
                }
                else if ((ht.ChartElementType == ChartElementType.AxisLabels) && (((CustomLabel)ht.Object).Text != "") && (((CustomLabel)ht.Object).Text != " "))
                {
                    this.m_now_AxisLabel = System.Convert.ToUInt16(((CustomLabel)ht.Object).Text);
                }                
                            
                // If the click hit neither a point nor a label, the previously selected node is
                // listed again.
                if (chart.Name == "chart_NodePoint" && m_now_AxisLabel > -1)
                {
                    ListFiletoBox();
                }
            
        }

        private void lb_NodeBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only entries with exactly three comma-separated parts are used, with the trimmed
            // third part taken as a file name. The first m_AllLogs key that contains it is used,
            // and the method returns if there is no match.
            if (this.lb_NodeBox.SelectedItem != null)
            {
                string sel_str = this.lb_NodeBox.SelectedItem.ToString();

                string[] split = sel_str.Split(',');

                if (split.Length == 3)
                {
                    split[2] = split[2].TrimStart().TrimEnd();
                    string full_file_name = m_cdcdata.m_AllLogs.FirstOrDefault(x => x.Key.TrimStart().TrimEnd().Contains(split[2])).Key;
                    if (full_file_name == null)
                    {
                        return;
                    }
                    this.m_Form.tabControl1.SelectTab(this.m_Form.tabShowLog);
                    CSharp_PlayBar.CdcLogContent cdc_cc = m_cdcdata.m_AllLogs[full_file_name.ToString()];

                    this.m_Form.textBox_Content.Clear();
                    string strr = string.Join(Environment.NewLine, cdc_cc.content);
                    // The log lines are joined with newlines and inserted into the cleared box,
                    // and the caret is then placed near the start so the view scrolls to the top.
                    this.m_Form.textBox_Content.SelectedText = strr;

                    this.m_Form.textBox_Content.SelectionStart = 1;
                    this.m_Form.textBox_Content.ScrollToCaret();
                }
            }
        }
        private void lb_NodeBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Key handling, including deleting entries, is done by the parent form.
            this.m_Form.DeleteBoxItem(sender, e);            
        }
        #endregion

        /// <summary>
        /// Adds two line series keyed by node index: Avg from davg and P2P from _checked. The
        /// series are named so that UpdataNodeChart and Chk_Line_CheckedChanged can find them by
        /// name.
        /// </summary>
        private void Draw_ThrLine(Dictionary<int, NodeDesc> dic_data)
        {
            int _series = 2; // avg + p2p
            Series[] series = new Series[_series];
            
            
            for (int idx = 0; idx < _series; idx++)
            {
                series[idx] = new Series("");
                series[idx].ChartType = SeriesChartType.FastLine;
                series[idx].Points.SuspendUpdates();
                series[idx].IsXValueIndexed = false; // Show all data in graph not by index
                series[idx].Points.Clear();
            }
            DataPoint newDP;
            // One point is added to each line per dictionary entry, so the lines follow the
            // dictionary's enumeration order.
            foreach (var dict in dic_data)
            {
                //avg
                newDP = new DataPoint(dict.Key, dict.Value.davg);
                newDP.AxisLabel = dict.Key.ToString();
                series[0].Points.Add(newDP);
                //p2p
                newDP = new DataPoint(dict.Key, dict.Value._checked);
                newDP.AxisLabel = dict.Key.ToString();
                series[1].Points.Add(newDP);
            }
            string str = "";
            for (int sign = 0; sign < _series; sign++)
            {
                if (sign == 0)
                {
                    str = "Avg";
                    series[sign].Color = System.Drawing.Color.Red;
                }
                else if (sign == 1)
                {
                    str = "P2P";
                    series[sign].Color = System.Drawing.Color.Green;
                }

                // Red Avg and green P2P match the checkbox colours set in the constructor.
                series[sign].Name = str;
                series[sign].IsValueShownAsLabel = false;
                series[sign].BorderWidth = 3;
                series[sign].Font = new Font("Times", 10);
                chart_NodePoint.Series.Add(series[sign]);
            }
        }
        private void Chk_Line_CheckedChanged(object sender, EventArgs e)
        {
            // Showing or hiding a line only toggles Enabled and does not rebuild the chart.
            // FindByName guards the case where no chart has been built yet.
            if (chart_NodePoint.Series.FindByName("Avg") != null)
            {
                if (chk_avgLine.Checked == true)
                {
                    chart_NodePoint.Series["Avg"].Enabled = true;
                }
                else
                {
                    chart_NodePoint.Series["Avg"].Enabled = false;
                }
            }
            if (chart_NodePoint.Series.FindByName("P2P") != null)
            {
                if (chk_p2pLine.Checked == true)
                {
                    chart_NodePoint.Series["P2P"].Enabled = true;
                }
                else
                {
                    chart_NodePoint.Series["P2P"].Enabled = false;
                }
            }
        }

        private void rd_byfile_griddata_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rd = sender as RadioButton;
            // Changing the selection raises this event twice, once for the button losing its check
            // and once for the button gaining it, and only the second call acts.
            if (rd != null && rd.Checked == true)
            {
                switch (rd.Name)
                {
                    case "rd_avg_byfile":
                        m_DataType_byFile = enDF._Avg;
                        break;
                    case "rd_max_byfile":
                        m_DataType_byFile = enDF._Max;
                        break;
                    case "rd_min_byfile":
                        m_DataType_byFile = enDF._Min;
                        break;
                    case "rd_p2p_byfile":
                        m_DataType_byFile = enDF._P2P;
                        break;
                }
                // Outside by-file mode the statistic is forced to raw data, whichever button was
                // chosen.
                if (this.m_Form.radio_byfile.Checked == false)
                {
                    m_DataType_byFile = enDF._RawD;
                }
                UpdataNodeChart();
                // The list is rebuilt only in by-file mode, because only the by-file listing
                // depends on these buttons.
                if (this.m_Form.radio_byfile.Checked == true)
                {
                    ListFiletoBox();
                }
            }
        }
    }
}
