/*
 * Shows one kind of CDC data as a 2D chart in an embedded TeeChartShow_Fm and lists the per-file
 * values of a chosen node in lb_NodeBox. The constructor builds the chart and registers
 * ListFiletoBox as its node callback, and MountToForm then puts the form into a host panel.
 * Radio_CheckedChanged sets the grid size in GBV.m_cdc_x and GBV.m_cdc_y from the current log
 * entry and redraws the chart. Clicking a node fills the list, and double-clicking a list row
 * opens that file's log in the parent form. m_RadioName, m_ShowDataType and m_DataType_byFile are
 * shared with the parent's radio_byfile and chk_descenting to choose which data is shown.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LogAnalysis_Tool.Func;
using LogAnalysisTool_Lib.Func;
using Steema.TeeChart.Drawing;
using DrawItemEventArgs = System.Windows.Forms.DrawItemEventArgs;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using LogAnalysisTool_Lib.Forms;

namespace LogAnalysis_Tool.Forms
{
    public partial class Cdc_2DimFm : Form
    {
        private Panel m_TabPage;
        /// <summary>
        /// Parent form: its by-file radio, sort checkbox, tab control and content text box are read
        /// or written here.
        /// </summary>
        private Cdc_StatisticsFm m_Form;
        private CdcFunc m_cdcdata;
        private TeeChartShow_Fm m_teechart = null;

        /// <summary>
        /// Set by Radio_CheckedChanged from a radio button's name; it is the key into m_NodeRet and
        /// m_DataList.
        /// </summary>
        public Enum_CdcName m_RadioName;
        /// <summary>
        /// One-based node coordinates of the last listed node; the rd_*_byfile handler uses them to
        /// re-list that node.
        /// </summary>
        public int m_now_x = 1;
        public int m_now_y = 1;
        /// <summary>
        /// Holds a running value range; the start values are sentinels, so the first compared value
        /// replaces each.
        /// </summary>
        public class Node
        {
            public int iMax = int.MinValue;
            public int iMin = int.MaxValue;
        }
        private Node m_AllNode = new Node();

        /// <summary>
        /// Statistic passed to SetDataFmt for the chart's number format.
        /// </summary>
        private enDF m_ShowDataType = enDF._Avg;
        /// <summary>
        /// Statistic index into m_DataList every time, and into m_NodeRet when the parent is in
        /// by-file mode.
        /// </summary>
        private enDF m_DataType_byFile = enDF._Avg;

        public Cdc_2DimFm(Cdc_StatisticsFm UpForm, CdcFunc cdc_data)
        {
            InitializeComponent();
            m_Form = UpForm;
            m_cdcdata = cdc_data;

            // rd_avg's handler is detached because checking it would call ShowChartAct while
            // m_teechart is still null; the other buttons are only unchecked, and the handler
            // ignores unchecked buttons.
            rd_avg.CheckedChanged -= new EventHandler(rd_griddata_CheckedChanged);
            rd_avg.Checked = true;
            rd_max.Checked = false;
            rd_min.Checked = false;
            rd_p2p.Checked = false;
            rd_avg.CheckedChanged += new EventHandler(rd_griddata_CheckedChanged);

            rd_avg_byfile.CheckedChanged -= new EventHandler(rd_byfile_griddata_CheckedChanged);
            rd_avg_byfile.Checked = true;
            rd_max_byfile.Checked = false;
            rd_min_byfile.Checked = false;
            rd_p2p_byfile.Checked = false;
            rd_avg_byfile.CheckedChanged += new EventHandler(rd_byfile_griddata_CheckedChanged);

            // The chart is hosted as a child control (TopLevel false) in the lower pane of
            // splitContainer2.
            m_teechart = new TeeChartShow_Fm(m_RadioName, null, true, true);
            m_teechart.TopLevel = false;
            m_teechart.Dock = DockStyle.Fill;
            splitContainer2.Panel2.Controls.Add(m_teechart);
            m_teechart.Show();
            m_teechart.mDelegate_ShowBoxObj = ListFiletoBox;

            // Integer division runs first, so the ratio comes out a little low: for a width of
            // 1196, 1196/15 = 79 and 79*13 = 1027, not 1036.
            splitContainer1.SplitterDistance = splitContainer1.Width / 15 * 13;
            splitContainer2.SplitterDistance = splitContainer2.Height / 15 * 2;
            splitContainer3.SplitterDistance = splitContainer3.Height / 21 * 16;

            gb_byfile_setting.Enabled = true;

            m_now_x = 1;
            m_now_y = 1;
            // This raises chk_showdata_CheckedChanged, which calls m_teechart.ShowNumber, so it
            // must come after the chart is created.
            chk_showdata.Checked = true;
        }

        /// <summary>
        /// Puts the form into the given panel, resets the node range and then shows the form.
        /// </summary>
        public void MountToForm(Panel Panel)
        {
            m_TabPage = Panel;
            FormBorderStyle = FormBorderStyle.None;
            TopLevel = false;
            Dock = DockStyle.Fill;
            Panel.Controls.Add(this);
            vfTChartInit();
            Show();
        }

        /// <summary>
        /// Handles external radio buttons whose Name must match an Enum_CdcName member, or
        /// Enum.Parse throws; unchecked events are ignored.
        /// </summary>
        public void Radio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rd = sender as RadioButton;
            if (rd.Checked)
            {
                m_RadioName = (Enum_CdcName)Enum.Parse(typeof(Enum_CdcName), rd.Name);
                lb_NodeBox.ClearSelected();
                m_now_x = 1;
                m_now_y = 1;
                rd_max.Text = "Max";
                // These sizes set the row width used by ListFiletoBox's index; a type with no case
                // here keeps the previous sizes.
                switch (m_RadioName)
                {
                    case Enum_CdcName.Mutual:
                        GBV.m_cdc_x = m_cdcdata.m_loginfo_db[m_cdcdata.m_db_id].iChannelX;
                        GBV.m_cdc_y = m_cdcdata.m_loginfo_db[m_cdcdata.m_db_id].iChannelY;
                        break;
                    case Enum_CdcName.Self_X:
                        GBV.m_cdc_x = m_cdcdata.m_loginfo_db[m_cdcdata.m_db_id].iChannelX;
                        GBV.m_cdc_y = 1;
                        break;
                    case Enum_CdcName.Self_Y:
                        GBV.m_cdc_x = 1;
                        GBV.m_cdc_y = m_cdcdata.m_loginfo_db[m_cdcdata.m_db_id].iChannelY;
                        break;
                    case Enum_CdcName.Key_Y:
                        GBV.m_cdc_x = 1;
                        GBV.m_cdc_y = 1;
                        break;
                    case Enum_CdcName.Key_X:
                    case Enum_CdcName.Key_Mutual:
                        GBV.m_cdc_x = m_cdcdata.m_loginfo_db[m_cdcdata.m_db_id].iKeyAmounts;
                        GBV.m_cdc_y = 1;
                        break;
                    case Enum_CdcName.Pen_X:
                        GBV.m_cdc_x = m_cdcdata.m_loginfo_db[m_cdcdata.m_db_id].iChannelX;
                        GBV.m_cdc_y = m_cdcdata.m_loginfo_db[m_cdcdata.m_db_id].iPenTermsRow;
                        break;
                    case Enum_CdcName.Pen_Y:
                        GBV.m_cdc_x = m_cdcdata.m_loginfo_db[m_cdcdata.m_db_id].iPenTermsCol;
                        GBV.m_cdc_y = m_cdcdata.m_loginfo_db[m_cdcdata.m_db_id].iChannelY;
                        break;
                }
                ShowChartAct();
            }
        }

        /// <summary>
        /// In by-file mode the chart data is chosen by m_DataType_byFile, otherwise by the fixed
        /// slot 4; the header is set to an empty line.
        /// </summary>
        public void ShowChartAct()
        {
            string strTitle = "";
            m_teechart.SetDataFmt(m_ShowDataType);
            if (m_Form.radio_byfile.Checked)
            {
                m_teechart.SetCurData(true,m_cdcdata.m_NodeRet[m_RadioName][(int)m_DataType_byFile]);
            }
            else
            {
                m_teechart.SetCurData(true, m_cdcdata.m_NodeRet[m_RadioName][4]);
            }

            m_teechart.tChart2D.Header.Lines = new String[] { strTitle };
            m_teechart.ShowChart(m_RadioName, true);
        }

        /// <summary>
        /// Rebuilds the list for node (x,y). Row 0 is an "X:..   Y:.." header and each value row
        /// follows it. The node index is row-major: with m_cdc_x = 10, node (3,2) gives 10*1+2 =
        /// 12.
        /// </summary>
        public void ListFiletoBox(int x, int y)
        {
            m_now_x = x;
            m_now_y = y;

            LogAnalysisTool_Lib.Forms.fmPleaseWait fm = new LogAnalysisTool_Lib.Forms.fmPleaseWait();
            fm.Show();
            // The form stays disabled while rows are added; DoEvents after each row keeps the wait
            // window painting.
            Enabled = false;

            if (lb_NodeBox.Items.Count != 0)
            {
                for (int idx = lb_NodeBox.Items.Count - 1; idx >= 0; idx--)
                {
                    lb_NodeBox.Items.RemoveAt(idx);
                }
            }
            lb_NodeBox.Items.Add(String.Format("X:{0}   Y:{1}", x.ToString(), y.ToString()));
            var AllPts = m_cdcdata.m_DataList[m_RadioName][GBV.m_cdc_x * (y - 1) + (x - 1)][(int)m_DataType_byFile];

            // The parent's chk_descenting chooses the sort order by iVal.
            if (m_Form.chk_descenting.Checked) AllPts = AllPts.OrderByDescending(xx => xx.iVal).ToList();
            else AllPts = AllPts.OrderBy(xx => xx.iVal).ToList();
            if (m_Form.radio_byfile.Checked)
            {
                foreach (var ptxy in AllPts)
                {
                    // Every row ends with the file name after the last comma; the double-click
                    // handler reads it from there.
                    string wordBlock = "TP[{0}],    {1},    {2}";
                    string stpFrStr = ptxy.tp_idx.ToString();

                    string str = String.Format(wordBlock, stpFrStr, ptxy.iVal.ToString(),
                        (m_cdcdata.LocalVariable._PlayBar_VAR[ptxy.tp_idx].fn));

                    lb_NodeBox.Items.Add(str);
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            else
            {
                foreach (var ptxy in AllPts)
                {
                    string wordBlock = "TP[{0}][{1}],   {2},    {3}";
                    string str = String.Format(wordBlock, ptxy.tp_idx.ToString(), (ptxy.fme_idx + 1).ToString(), (ptxy.iVal).ToString(),
                        (m_cdcdata.LocalVariable._PlayBar_VAR[ptxy.tp_idx].fn));

                    lb_NodeBox.Items.Add(str);
                    System.Windows.Forms.Application.DoEvents();
                }
            }

            // OwnerDrawFixed hands painting to lb_NodeBox_DrawItem. The scroll width is measured
            // from the last row only, which always exists because the header was added first.
            lb_NodeBox.DrawMode = DrawMode.OwnerDrawFixed;
            Graphics g = lb_NodeBox.CreateGraphics();
            int horizontalWidth = (int)g.MeasureString(lb_NodeBox.Items[lb_NodeBox.Items.Count - 1].ToString(), lb_NodeBox.Font).Width;
            lb_NodeBox.HorizontalExtent = horizontalWidth;
            fm.Hide();
            Enabled = true;
        }

        public void vfTChartInit()
        {
            m_AllNode.iMax = int.MinValue;
            m_AllNode.iMin = int.MaxValue;
        }

        /// <summary>
        /// Opens the log of the double-clicked row. The header has no commas and is skipped; value
        /// rows split into exactly three parts, the last being the file name. The first m_AllLogs
        /// key containing that name is shown on the parent's log tab.
        /// </summary>
        private void lb_NodeBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lb_NodeBox.SelectedItem != null)
            {
                string strSelect = lb_NodeBox.SelectedItem.ToString();

                string[] words = strSelect.Split(',');
                if (words.Length == 3)
                {
                    words[2] = words[2].TrimStart().TrimEnd();
                    var targetKey = m_cdcdata.m_AllLogs.FirstOrDefault(x => x.Key.TrimStart().TrimEnd().Contains(words[2])).Key;
                    m_Form.tabControl1.SelectTab(m_Form.tabShowLog);
                    CSharp_PlayBar.CdcLogContent cdcContent1 = m_cdcdata.m_AllLogs[targetKey.ToString()];
                    m_Form.textBox_Content.Clear();
                    string text1 = String.Join(Environment.NewLine, cdcContent1.content);
                    // Inserting into the cleared box and then moving the caret to 1 scrolls the
                    // content to the top.
                    m_Form.textBox_Content.SelectedText = text1;
                    m_Form.textBox_Content.SelectionStart = 1;
                    m_Form.textBox_Content.ScrollToCaret();
                }
            }
        }

        /// <summary>
        /// A click resets the display statistic to average without firing the radio handler, so the
        /// chart is redrawn only once.
        /// </summary>
        private void lb_NodeBox_MouseClick(object sender, MouseEventArgs e)
        {
            rd_avg.CheckedChanged -= new EventHandler(rd_griddata_CheckedChanged);
            rd_avg.Checked = true;
            rd_max.Checked = false;
            rd_min.Checked = false;
            rd_avg.CheckedChanged += new EventHandler(rd_griddata_CheckedChanged);
            m_ShowDataType = enDF._Avg;

            ShowChartAct();
        }

        /// <summary>
        /// Key handling for the list is passed to the parent's DeleteBoxItem.
        /// </summary>
        private void lb_NodeBox_KeyUp(object sender, KeyEventArgs e)
        {
            m_Form.DeleteBoxItem(sender, e);
        }

        /// <summary>
        /// Shared by the four Show Data buttons; only the newly checked one acts, and it is matched
        /// by its string Name, so renaming a button stops it from mapping.
        /// </summary>
        private void rd_griddata_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rd = sender as RadioButton;
            if (rd != null && rd.Checked)
            {
                switch (rd.Name)
                {
                    case "rd_avg":
                        m_ShowDataType = enDF._Avg;
                        break;
                    case "rd_max":
                        m_ShowDataType = enDF._Max;
                        break;
                    case "rd_min":
                        m_ShowDataType = enDF._Min;
                        break;
                    case "rd_p2p":
                        m_ShowDataType = enDF._P2P;
                        break;
                }
                ShowChartAct();
            }
        }

        private void lb_NodeBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // XOR clears the Selected flag, so DrawBackground paints the given yellow rather
                // than the system highlight.
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, Color.Yellow);
                e.DrawBackground();
                e.Graphics.DrawString(lb_NodeBox.Items[e.Index].ToString(), e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
            else
            {
                e.DrawBackground();
                Graphics g = e.Graphics;
                Brush ValBrush = Brushes.Black;
                g.FillRectangle(new SolidBrush(Color.Silver), e.Bounds);
                // Row 0, the coordinate header, stays black; value rows are drawn green.
                if (e.Index >= 1)
                {
                    ValBrush = Brushes.Green;
                }
                e.Graphics.DrawString(lb_NodeBox.Items[e.Index].ToString(), e.Font, ValBrush, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
        }

        private void chk_showdata_CheckedChanged(object sender, EventArgs e)
        {
            m_teechart.ShowNumber(chk_showdata.Checked);
        }

        /// <summary>
        /// Changing the by-file statistic changes both the chart slot and the m_DataList slot, so
        /// in by-file mode the current node is listed again.
        /// </summary>
        private void rd_byfile_griddata_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rd = sender as RadioButton;
            if (rd != null && rd.Checked)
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
                ShowChartAct();

                if (m_Form.radio_byfile.Checked)
                {
                    ListFiletoBox(m_now_x, m_now_y);
                }
            }
        }
    }
}
