/*
 * Draws charge-curve data from the loaded logs as line charts on two tabs: the Maximum tab reads
 * each log's data[0] and the Average tab reads data[1]. Init_UI must run after construction. It
 * reads the current charge-curve settings entry from the shared StatisticsFunc, builds a row of
 * node check boxes per tab, seeds both node filters with 0 (all nodes) and draws both charts.
 * After that, check-box handlers edit a node filter, a click in the file list sets m_fileIdx, and
 * each change calls UpdateChart. UpdateChart rebuilds the series and fills the colour-coded list
 * beside that chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using System.Drawing;
using LogAnalysisTool_Lib.Func;

namespace LogAnalysis_Tool.Forms
{
    public partial class ChargeCurveFm : Form
    {
        /// <summary>
        /// Line and list-text colours. UpdateChart indexes this array by node key or by a running
        /// series counter, and lb_LineBox_DrawItem indexes it by the number before '#' in each list
        /// item, so a line and its list entry share a colour.
        /// </summary>
        Color[] m_ColorArr = new Color[] { Color.Red, Color.Chocolate, Color.Yellow, Color.Green, Color.Blue, Color.DarkGoldenrod, Color.Purple, Color.SteelBlue, Color.Chocolate, Color.DeepPink };

        /// <summary>
        /// Shared source of all data read here: m_AllLogs (logs keyed by name), m_chargecurve_db
        /// and the selected entry m_chargecurve_db_id.
        /// </summary>
        private StatisticsFunc m_st;
        /// <summary>
        /// Parent form; used only to switch to its log tab and fill its content text box on
        /// double-click.
        /// </summary>
        private StatisticsFm m_Form;
        private ChargeCurveFunc m_CC;

        private int m_suggest_val;
        private int m_set_suggest_val;

        /// <summary>
        /// Selected node ids for the Maximum tab. A first element of 0 means every node; otherwise
        /// the list holds the numbers parsed from checked "Node_N" boxes. UpdateChart reads element
        /// 0, so the list must not be empty when a chart is drawn.
        /// </summary>
        private List<int> m_max_nodeIdx = new List<int>();
        private List<int> m_avg_nodeIdx = new List<int>();
        /// <summary>
        /// File filter for both charts: "All", or the fn of one log as shown in lb_NodeBox.
        /// </summary>
        private string m_fileIdx = "All";
        public ChargeCurveFm(StatisticsFm UpForm, StatisticsFunc st)
        {
            InitializeComponent();
            m_st = st;
            m_Form = UpForm;

            m_CC = new ChargeCurveFunc(m_st);
            // No code shown here assigns m_set_suggest_val, so the box shows the int default of 0.
            tb_suggest.Text = m_set_suggest_val.ToString();

        }

        /// <summary>
        /// Embeds this form as a child control of the given panel. TopLevel must be false before
        /// the Add call, because WinForms refuses to add a top-level form to another control's
        /// collection.
        /// </summary>
        public void MountToForm(Panel Panel)
        {
            this.TopLevel = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Dock = DockStyle.Fill;
            Panel.Controls.Add(this);
            this.Show();
        }

        /// <summary>
        /// Fills the form for the current charge-curve settings entry; call it once the shared
        /// StatisticsFunc holds its logs. The node lists get their 0 entry before UpdateChart runs,
        /// because UpdateChart reads element 0.
        /// </summary>
        public void Init_UI()
        {
            // These lines drop the designer's two percentage rows from the left-hand layout.
            tableLayoutPanel1.RowCount = 0;
            tableLayoutPanel1.RowStyles.Clear();
            tableLayoutPanel1.AutoScroll = true;
            tb_Start.Text = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istart.ToString();
            tb_Step.Text = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istep.ToString();
            tb_End.Text = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].iend.ToString();

            Layout_RadioButton(flp_Max);
            Layout_RadioButton(flp_Avg);

            m_max_nodeIdx.Add(0);
            m_avg_nodeIdx.Add(0);

            m_fileIdx = "All";

            UpdateChart(tChart_Max, barMax);
            UpdateChart(tChart_Avg, barAvg);

            ListFiletoBox();
        }

        /// <summary>
        /// Keeps the Maximum tab's boxes in one of two states: "All" alone, or one or more node
        /// boxes. On a check, the filter is rebuilt from the boxes' state. On an uncheck, "All" and
        /// the last remaining node are re-checked so the filter never becomes empty. Handlers are
        /// detached around every programmatic Checked change so that change does not re-enter this
        /// method.
        /// </summary>
        public void Max_Radio_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox radioBut = sender as CheckBox;

            if (radioBut.Checked == true)
            {
                m_max_nodeIdx.Clear();
                int id;

                // Choosing "All" stores the sentinel 0 and clears every node box.
                if (radioBut.Text.Contains("All"))
                {
                    m_max_nodeIdx.Add(0);
                    foreach (CheckBox rb in flp_Max.Controls.OfType<CheckBox>())
                    {
                        if (!rb.Text.Contains("All"))
                        {
                            rb.CheckedChanged -= Max_Radio_CheckedChanged;
                            rb.Checked = false;
                            rb.CheckedChanged += Max_Radio_CheckedChanged;
                        }
                    }
                }

                else
                {
                    // The list was cleared above, so it is rebuilt from all node boxes that are
                    // now checked, this one included. For example, with Node_1 already checked,
                    // checking Node_3 gives [1, 3].
                    foreach (CheckBox rb in flp_Max.Controls.OfType<CheckBox>())
                    {
                        if (rb.Text.Contains("All"))
                        {
                            rb.CheckedChanged -= Max_Radio_CheckedChanged;
                            rb.Checked = false;
                            rb.CheckedChanged += Max_Radio_CheckedChanged;
                        }

                        else if (rb.Checked)
                        {
                            id = short.Parse(rb.Text.Replace("Node_", ""));
                            m_max_nodeIdx.Add(id);
                        }
                    }
                }
            }

            else
            {

                // "All" cannot be switched off directly; it is turned off only by checking a node.
                if (radioBut.Text.Contains("All"))
                {
                    radioBut.CheckedChanged -= Max_Radio_CheckedChanged;
                    radioBut.Checked = true;
                    radioBut.CheckedChanged += Max_Radio_CheckedChanged;
                }
                else if (m_max_nodeIdx.Count == 1)
                {
                    radioBut.CheckedChanged -= Max_Radio_CheckedChanged;
                    radioBut.Checked = true;
                    radioBut.CheckedChanged += Max_Radio_CheckedChanged;
                }
                else
                {
                    m_max_nodeIdx.Remove(short.Parse(radioBut.Text.Replace("Node_","")));
                }
            }
            UpdateChart(tChart_Max, barMax);
        }

        /// <summary>
        /// Same state rules as Max_Radio_CheckedChanged, applied to the Average tab's boxes,
        /// m_avg_nodeIdx and tChart_Avg.
        /// </summary>
        public void Avg_Radio_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox radioBut = sender as CheckBox;

            if (radioBut.Checked == true)
            {
                m_avg_nodeIdx.Clear();
                int id;
               
                if (radioBut.Text.Contains("All"))
                {
                    m_avg_nodeIdx.Add(0);
                    foreach (CheckBox rb in flp_Avg.Controls.OfType<CheckBox>())
                    {
                        if (!rb.Text.Contains("All"))
                        {
                            rb.CheckedChanged -= Avg_Radio_CheckedChanged;
                            rb.Checked = false;
                            rb.CheckedChanged += Avg_Radio_CheckedChanged;
                        }
                    }
                }
                else
                {
                    foreach (CheckBox rb in flp_Avg.Controls.OfType<CheckBox>())
                    {
                        if (rb.Text.Contains("All"))
                        {
                            rb.CheckedChanged -= Avg_Radio_CheckedChanged;
                            rb.Checked = false;
                            rb.CheckedChanged += Avg_Radio_CheckedChanged;
                        }

                        else if (rb.Checked)
                        {
                            id = short.Parse(rb.Text.Replace("Node_", ""));
                            m_avg_nodeIdx.Add(id);
                        }
                    }
                }

            }

            else
            {
                
                if (radioBut.Text.Contains("All"))
                {
                    radioBut.CheckedChanged -= Avg_Radio_CheckedChanged;
                    radioBut.Checked = true;
                    radioBut.CheckedChanged += Avg_Radio_CheckedChanged;
                }
                else if(m_avg_nodeIdx.Count == 1)
                {
                    radioBut.CheckedChanged -= Avg_Radio_CheckedChanged;
                    radioBut.Checked = true;
                    radioBut.CheckedChanged += Avg_Radio_CheckedChanged;
                }
                else
                {
                    m_avg_nodeIdx.Remove(short.Parse(radioBut.Text.Replace("Node_", "")));
                }
            }
            UpdateChart(tChart_Avg, barAvg);
        }

        /// <summary>
        /// Rebuilds one tab's check-box row. It takes the node list from the first log whose
        /// charge-curve start, step and end equal the current settings entry, and then stops at the
        /// break. If no log matches, the panel stays empty.
        /// </summary>
        private void Layout_RadioButton(FlowLayoutPanel flp)
        {
            foreach (Control control in flp.Controls)
            {
                flp.Controls.Remove(control);
                control.Dispose();
            }

            flp.Dock = DockStyle.Fill;
            flp.FlowDirection = FlowDirection.LeftToRight;
            flp.AutoScroll = true;

            if (flp.Controls.Count != 0)
            {
                flp.Controls.Clear();
            }

            CheckBox rb;

            // set All RadioButton
            foreach (KeyValuePair<string, LogContent> item in m_st.m_AllLogs)
            {
                if (item.Value._ChargeCurve != null)
                {
                    // Only a log recorded with the same start/step/end as the selected settings
                    // entry is used to name the nodes.
                    if (item.Value._ChargeCurve.iStart == m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istart &&
                    item.Value._ChargeCurve.iStep == m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istep &&
                    item.Value._ChargeCurve.iEnd == m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].iend)
                    {
                        rb = new CheckBox();
                        rb.Name = flp.Name + "_All";
                        rb.Text = "All";
                        rb.Visible = true;
                        rb.Enabled = true;
                        rb.Checked = true;
                        if (flp == flp_Max)
                        {
                            rb.CheckedChanged += Max_Radio_CheckedChanged;
                        }
                        else
                        {
                            rb.CheckedChanged += Avg_Radio_CheckedChanged;
                        }

                        flp.Controls.Add(rb);

                        // 각 노드마다 radio 보이게
                        foreach (string item2 in item.Value._ChargeCurve.NodeCoord)
                        {
                            // Each NodeCoord entry is comma separated, and its first field becomes
                            // the box text "Node_<field>". The handlers parse that number back and
                            // UpdateChart compares it with a data key plus 1.
                            rb = new CheckBox();
                            string[] coord = item2.Split(',');
                            rb.Name = flp.Name + "_Node_" + coord[0];
                            rb.Text = "Node_" + coord[0];
                            rb.Visible = true;
                            rb.Enabled = true;
                            rb.Checked = false;
                            if (flp == flp_Max)
                            {
                                rb.CheckedChanged += Max_Radio_CheckedChanged;
                            }
                            else
                            {
                                rb.CheckedChanged += Avg_Radio_CheckedChanged;
                            }

                            flp.Controls.Add(rb);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Owner-draw painting for the file list, active once ListFiletoBox sets OwnerDrawFixed.
        /// Index is -1 when the list is empty, so nothing is drawn then.
        /// </summary>
        private void lb_NodeBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // Rebuilding the args without the Selected flag and with a yellow back colour
                // makes DrawBackground paint yellow instead of the system highlight colour.
                e = new DrawItemEventArgs(
                  e.Graphics,
                  e.Font,
                  e.Bounds,
                  e.Index,
                  e.State ^ DrawItemState.Selected,
                  e.ForeColor,
                  Color.Yellow);
                e.DrawBackground();
                e.Graphics.DrawString(lb_NodeBox.Items[e.Index].ToString(),
                         e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }

            else
            {
                e.DrawBackground();
                Graphics g = e.Graphics;

                Brush brush = Brushes.Black;

                g.FillRectangle(new SolidBrush(Color.Silver), e.Bounds);
                e.Graphics.DrawString(lb_NodeBox.Items[e.Index].ToString(),
                         e.Font, brush, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();

            }
        }

        /// <summary>
        /// Shared painter for lb_max and lb_avg. Each item is "colourIndex#label". An unselected
        /// item is drawn as the label alone in m_ColorArr[colourIndex] on silver, so the list works
        /// as the chart legend. For example, "2#a.log[3]" is drawn as "a.log[3]" in Yellow. A
        /// selected item is drawn as the whole string in black on yellow.
        /// </summary>
        private void lb_LineBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            ListBox lb = (ListBox)sender;

            if (e.Index < 0)
                return;

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e = new DrawItemEventArgs(
                  e.Graphics,
                  e.Font,
                  e.Bounds,
                  e.Index,
                  e.State ^ DrawItemState.Selected,
                  e.ForeColor,
                  Color.Yellow);
                e.DrawBackground();
                e.Graphics.DrawString(lb.Items[e.Index].ToString(),
                         e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }

            else
            {
                e.DrawBackground();
                Graphics g = e.Graphics;
                string item;

                if (lb == lb_max)
                {
                    item = lb.Items[e.Index].ToString();
                }
                else
                {
                    item = lb.Items[e.Index].ToString();
                }

                string[] parsing_item = item.Split('#');

                Brush brush = new SolidBrush(m_ColorArr[short.Parse(parsing_item[0])]);

                g.FillRectangle(new SolidBrush(Color.Silver), e.Bounds);
                e.Graphics.DrawString(parsing_item[1],
                         e.Font, brush, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Opens the double-clicked log in the parent form's log tab. It looks up the key of the
        /// first log whose trimmed fn equals the trimmed item text and reads that key's lines
        /// through StatisticsFunc. If no log has that name, which can happen with the "All" entry,
        /// only the tab switches.
        /// </summary>
        private void lb_NodeBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            if (lb_NodeBox.SelectedItem != null)
            {
                m_Form.action_tab.SelectTab(m_Form.tab_ShowLog);
                string fn = m_st.m_AllLogs.FirstOrDefault(x => x.Value.fn.TrimStart().TrimEnd() == lb_NodeBox.SelectedItem.ToString().TrimStart().TrimEnd()).Key;
                if (fn != null)
                {
                    m_Form.textBox_Content.Clear();
                    List<string> sarr = new List<string>();

                    m_st.ReadAllLines(fn, out sarr);

                    string text = string.Join(Environment.NewLine, sarr);

                    // Setting SelectedText on the cleared box inserts the joined text. The caret
                    // is then moved near the start and scrolled into view so the top of the log is
                    // shown.
                    m_Form.textBox_Content.SelectedText = text;
                    m_Form.textBox_Content.SelectionStart = 1;
                    m_Form.textBox_Content.ScrollToCaret();
                }
            }
        }

        /// <summary>
        /// Replaces a list's items with the given strings and turns on owner drawing so
        /// lb_LineBox_DrawItem paints them. HorizontalExtent is measured from the last item only,
        /// and the measured string includes its colour prefix.
        /// </summary>
        private void ListLinetoBox(ListBox _list, List<string> _strList)
        {
            if (_list.Items.Count != 0)
            {
                for (int i = _list.Items.Count - 1; i >= 0; --i)
                {
                    _list.Items.RemoveAt(i);
                }
            }

            foreach (string str in _strList)
            {
                _list.Items.Add(str);
            }

            _list.DrawMode = DrawMode.OwnerDrawFixed;

            // An empty list returns here, because measuring Items[Count - 1] would throw.
            if (_list.Items.Count == 0)
                return;

            using (Graphics g = _list.CreateGraphics())
            {
                int hzSize = (int)g.MeasureString(_list.Items[_list.Items.Count - 1].ToString(), _list.Font).Width;
                _list.HorizontalExtent = hzSize;
            }
        }

        /// <summary>
        /// Lists "All" followed by the fn of each log that passes the same four checks UpdateChart
        /// uses, so every named file has lines to draw. "All" keeps the list non-empty, so
        /// measuring the last item cannot fail.
        /// </summary>
        private void ListFiletoBox()
        {
            if (lb_NodeBox.Items.Count != 0)
            {
                for (int i = lb_NodeBox.Items.Count - 1; i >= 0; --i)
                {
                    lb_NodeBox.Items.RemoveAt(i);
                }
            }

            lb_NodeBox.Items.Add("All");

            foreach (KeyValuePair<string, LogContent> item in m_st.m_AllLogs)
            {
                if (item.Value.data_fmt_ok && item.Value._ChargeCurve != null && item.Value._ChargeCurve.valid && item.Value.isValidFile)
                    lb_NodeBox.Items.Add(item.Value.fn);
            }

            lb_NodeBox.DrawMode = DrawMode.OwnerDrawFixed;

            using (Graphics g = lb_NodeBox.CreateGraphics())
            {
                int hzSize = (int)g.MeasureString(lb_NodeBox.Items[lb_NodeBox.Items.Count - 1].ToString(), lb_NodeBox.Font).Width;
                lb_NodeBox.HorizontalExtent = hzSize;
            }
        }


        /// <summary>
        /// Rebuilds one chart from scratch. A chart whose Text contains "Avg" uses data[1] and
        /// m_avg_nodeIdx; any other chart uses data[0] and m_max_nodeIdx. Each selected node of
        /// each valid log becomes one FastLine. X starts one step past istart because of the
        /// pre-add in iStart += iStep: with istart 100, step 10 and points [5, 7, 9], the points
        /// are (110,5), (120,7), (130,9). The legend strings built here feed the list beside the
        /// chart.
        /// </summary>
        private void UpdateChart(Steema.TeeChart.TChart _chart, Bar _bar)
        {
            // The chart is hidden while series are rebuilt and shown again after the axis range is
            // set.
            _chart.Visible = false;

            // Clearing Series also removes the designer's FastLine and Bar from the chart, so only
            // lines added below are shown.
            _chart.Series.Clear(); // 그래프에 찍히는 데이터 + 리스트에 있는 데이터  지우기
            _bar.Clear();   // bar 지우기

            int maxIdx = 0;
            List<int> filteredIdx = new List<int>();

            if (_chart.Text.Contains("Avg"))
            {
                maxIdx = 1;
                filteredIdx = m_avg_nodeIdx;
                
            }
            else
            {
                filteredIdx = m_max_nodeIdx;
            }

            // Room for 9 slots per count in the settings entry. In the all-nodes, all-files case,
            // a line's slot is its node key plus 9 times the number of valid logs visited before
            // it.
            FastLine[] fsArray = new FastLine[9 * m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].icnt];

            int iStart = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istart;
            int iStep = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istep;
            int selectNum = 0;
            int idx = 0;
            List<string> Legend = new List<string>();
            // Sentinel starting values for the y range. They are replaced by the first point seen;
            // if no point is added they stay, giving SetMinMax(99989, 20).
            int sub_Max = 0;
            int sub_Min = 99999;

            foreach (KeyValuePair<string, LogContent> it in m_st.m_AllLogs)  //file
            {
                if (it.Value.data_fmt_ok && it.Value._ChargeCurve != null && it.Value._ChargeCurve.valid && it.Value.isValidFile)
                {
                    foreach (KeyValuePair<int, List<int>> item2 in it.Value._ChargeCurve.data[maxIdx])   //nodes
                    {
                        if (filteredIdx[0] == 0)
                        {
                            // All nodes of all files: the slot and the colour both come from the
                            // node key, so the same node has the same colour in every file.
                            if (m_fileIdx == "All")
                            {
                                idx = item2.Key + selectNum * 9;
                                fsArray[idx] = new FastLine();
                                Legend.Add($"{item2.Key}#{it.Value.fn}[{item2.Key + 1}]");
                                iStart = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istart;
                                foreach (int item3 in item2.Value)   // points
                                {
                                    fsArray[idx].Add(iStart += iStep, item3);
                                    if (sub_Max < item3)
                                    {
                                        sub_Max = item3;
                                    }
                                    if (sub_Min > item3)
                                    {
                                        sub_Min = item3;
                                    }
                                }
                                fsArray[idx].Color = m_ColorArr[item2.Key];
                                _chart.Series.Add(fsArray[idx]);
                            }
                            else if (m_fileIdx == it.Value.fn)
                            {
                                fsArray[idx] = new FastLine();
                                Legend.Add($"{item2.Key}#{it.Value.fn}[{item2.Key + 1}]");
                                iStart = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istart;
                                foreach (int item3 in item2.Value)   // points
                                {
                                    fsArray[idx].Add(iStart += iStep, item3);
                                    if (sub_Max < item3)
                                    {
                                        sub_Max = item3;
                                    }
                                    if (sub_Min > item3)
                                    {
                                        sub_Min = item3;
                                    }
                                }
                                fsArray[idx].Color = m_ColorArr[item2.Key];
                                _chart.Series.Add(fsArray[idx++]);
                            }

                        }
                        else
                        {
                            // Node ids in the filter are the data key plus 1, so Node_1 selects
                            // key 0.
                            if (filteredIdx.Contains(item2.Key + 1))
                            {
                                if (m_fileIdx == "All")
                                {
                                    fsArray[idx] = new FastLine();
                                    // For filtered nodes the running counter is both the legend
                                    // prefix and the colour index. The list entry therefore gets
                                    // the same colour as the line.
                                    Legend.Add($"{idx}#{it.Value.fn}[{item2.Key + 1}]");
                                    iStart = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istart;
                                    foreach (int item3 in item2.Value)   // points
                                    {
                                        fsArray[idx].Add(iStart += iStep, item3);
                                        if (sub_Max < item3)
                                        {
                                            sub_Max = item3;
                                        }
                                        if (sub_Min > item3)
                                        {
                                            sub_Min = item3;
                                        }
                                    }

                                    fsArray[idx].Color = m_ColorArr[idx];
                                    _chart.Series.Add(fsArray[idx++]);

                                    // With all files shown, the counter wraps from 9 back to 0 and
                                    // the slot and colour sequence repeats. With one file shown it
                                    // does not wrap.
                                    if (idx == 9)
                                    {
                                        idx = 0;
                                    }
                                }
                                else if (m_fileIdx == it.Value.fn)
                                {
                                    fsArray[idx] = new FastLine();
                                    Legend.Add($"{idx}#{it.Value.fn}[{item2.Key + 1}]");
                                    iStart = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istart;
                                    foreach (int item3 in item2.Value)   // points
                                    {
                                        fsArray[idx].Add(iStart += iStep, item3);
                                        if (sub_Max < item3)
                                        {
                                            sub_Max = item3;
                                        }
                                        if (sub_Min > item3)
                                        {
                                            sub_Min = item3;
                                        }
                                    }

                                    fsArray[idx].Color = m_ColorArr[idx];
                                    _chart.Series.Add(fsArray[idx++]);
                                }

                            }
                        }
                    }
                    // Counted only for logs that pass the validity checks, so skipped logs do not
                    // use slot blocks.
                    selectNum++;
                }
            }

            _chart.Axes.Left.MaximumOffset = 50;
            _chart.Axes.Bottom.AxisPen.Width = 1;
            _chart.Axes.Left.AxisPen.Width = 1;
            _chart.Legend.FontSeriesColor = true;
            // The built-in legend stays hidden; the owner-drawn list box beside the chart shows
            // the same entries instead.
            _chart.Legend.Visible = false;

            _chart.Legend.LegendStyle = LegendStyles.Series;
            _chart.Legend.Transparent = true;
            // 10 below the lowest and 20 above the highest plotted value across all drawn lines.
            _chart.Axes.Left.SetMinMax(sub_Min - 10, sub_Max + 20);
            _chart.Visible = true;

            if (_chart.Text.Contains("Avg"))
                ListLinetoBox(lb_avg, Legend);
            else
                ListLinetoBox(lb_max, Legend);
        }

        /// <summary>
        /// Sets the file filter to the clicked entry and redraws only the chart on the visible tab.
        /// The other chart catches up when its tab is selected.
        /// </summary>
        private void lb_NodeBox_MouseClick(object sender, MouseEventArgs e)
        {
            if (lb_NodeBox.SelectedItem == null)
                return;
            m_fileIdx = lb_NodeBox.SelectedItem.ToString();
            if (tab_Data.SelectedTab.Name == "tab_Max")
            {
                UpdateChart(tChart_Max, barMax);
            }
            else
            {
                UpdateChart(tChart_Avg, barAvg);
            }
        }

        /// <summary>
        /// Redraws the newly shown chart so it reflects any file-filter change made while the other
        /// tab was visible.
        /// </summary>
        private void tab_Data_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tab_Data.SelectedTab.Name == "tab_Max")
            {
                UpdateChart(tChart_Max, barMax);
            }
            else
            {
                UpdateChart(tChart_Avg, barAvg);
            }
        }

        private void tb_suggest_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Non-numeric text or values outside -32768..32767 are ignored. Both charts are
        /// redrawn afterwards.
        /// </summary>
        private void tb_suggest_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                short val;
                if (!short.TryParse(tb_suggest.Text, out val))
                    return;
                m_suggest_val = val;
                // The parsed short is widened to double for ChargeCurveFunc.GetResult, and the
                // returned int replaces the typed value in m_suggest_val.
                m_suggest_val = m_CC.GetResult((double)m_suggest_val);
                UpdateChart(tChart_Max, barMax);
                UpdateChart(tChart_Avg, barAvg);
            }
        }
    }
}
