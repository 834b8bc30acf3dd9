/*
 * Shows a chart of per-file statistics for one selected key and lists the log files that hold data
 * for that key. Picking a key radio in FLP_ShowData sets m_RadioIdx and changes which data-format
 * radios are visible. It also enables, disables or re-checks the grouping radios on the parent
 * StatisticsFm, then refills the file list and redraws. ShowChartAct is the common redraw path for
 * key changes, list clicks, key-ups and format changes: it resolves a file key from the list text,
 * picks a data format and a result set by grouping, and passes them to the embedded
 * TeeChartShow_Fm. Construct the form, then call MountToForm, and assign
 * m_del_Ctrl_AvgType_Radio_Obj before any redraw for a key other than TxDiff or RxDiff.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Steema.TeeChart.Styles;
using Steema.TeeChart;
using LogAnalysisTool_Lib.Func;
using System.Diagnostics;
using System.Linq;


namespace LogAnalysis_Tool.Forms
{
    public partial class ShowDataValFm : Form
    {
        /// <summary>
        /// Key in m_st.m_AllLogs of the file last charted; ShowChartAct rewrites it on every redraw
        /// that gets past the empty-list check.
        /// </summary>
        private string m_CurFile = "";
        /// <summary>
        /// Callback signature that ShowChartAct uses to tell the owner which key is now shown.
        /// </summary>
        public delegate void del_Ctrl_AvgType_Radio(Enum_KeyName type); 
        private Panel m_TabPage;
        private StatisticsFm m_Form;
        private StatisticsFunc m_st;
        private TeeChartShow_Fm m_teechart;
        /// <summary>
        /// Key of the file the user last selected in the list; ShowChartAct uses it to restore that
        /// file after the list is refilled, and clears it once the key is gone from m_AllLogs.
        /// </summary>
        private string m_SelectFile = "";
        public ShowDataValFm(StatisticsFm UpForm,StatisticsFunc statis)
        {
            InitializeComponent();

            m_Form = UpForm;
            m_st = statis;
            // The handler is detached so that checking rd_rawdata here does not run ShowChartAct
            // before m_teechart exists.
            rd_rawdata.CheckedChanged -= rd_griddata_CheckedChanged;
            rd_rawdata.Checked = true;
            rd_avg.Checked = false;
            rd_max.Checked = false;
            rd_min.Checked = false;
            rd_rawdata.CheckedChanged += rd_griddata_CheckedChanged;
            // The chart form starts with the default value of m_RadioIdx; it needs TopLevel false
            // before it can be added as a child control of the lower panel.
            m_teechart = new TeeChartShow_Fm((object)m_RadioIdx, null, true, false);
            m_teechart.TopLevel = false;
            m_teechart.Dock = DockStyle.Fill;
            this.splitContainer2.Panel2.Controls.Add(m_teechart);
            m_teechart.Show();

            // Integer division runs first; with the designer sizes, 1196 / 15 = 79 and 79 * 13 =
            // 1027 px, and 616 / 15 = 41 gives 82 px for the header and 533 px for the list.
            splitContainer1.SplitterDistance = splitContainer1.Width / 15 * 13;
            splitContainer2.SplitterDistance = splitContainer2.Height / 15 * 2;
            splitContainer3.SplitterDistance = splitContainer3.Height / 15 * 13;
        }
        /// <summary>
        /// Running max/min pair, reset by vfTChartInit.
        /// </summary>
        Node m_AllNode = new Node();
        /// <summary>
        /// iMax starts at int.MinValue and iMin at int.MaxValue, so any real int is at least as
        /// large as iMax and at most as small as iMin.
        /// </summary>
        public class Node {
            public int iMax = int.MinValue;
            public int iMin = int.MaxValue;
            public Node(){
            }
        }

        /// <summary>
        /// Embeds this form in the host panel, resets m_AllNode, and only then shows it.
        /// </summary>
        public void MountToForm(Panel Panel)
        {
            m_TabPage = Panel;

            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            // A Form must have TopLevel set to false before it can be added to another control's
            // Controls.
            base.TopLevel = false;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            Panel.Controls.Add(this);
            vfTChartInit();
            base.Show();
        }







        /// <summary>
        /// Selected key; it indexes RawData_Set in ListFiletoBox and each m_Res_by* dictionary in
        /// ShowChartAct.
        /// </summary>
        public Enum_KeyName m_RadioIdx;
        /// <summary>
        /// Switching radios raises CheckedChanged on both the old and the new button, so only the
        /// button that became checked does any work.
        /// </summary>
        public void Radio_CheckedChanged(object sender, EventArgs e)
        {
            var s = new Stopwatch();
            //開始測時
            s.Start();

            var uCtrl = sender as RadioButton;
            if (uCtrl.Checked)
            {
                // For example, a button named "FLP_ShowData_Open_Normal" yields "Open_Normal" and
                // so Enum_KeyName.Open_Normal; Enum.Parse throws if the rest of the name is not an
                // enum member.
                string sTag = uCtrl.Name.Replace("FLP_ShowData_", "");
                m_RadioIdx = (Enum_KeyName)Enum.Parse(typeof(Enum_KeyName), sTag);

                // The label is reset on every key change because the Open_Normal case relabels it;
                // the format sent to the chart is still enDF._Max.
                rd_max.Text = "Max";
                switch (m_RadioIdx)
                {
                    case Enum_KeyName.Open_Normal: // 電流
                        rd_max.Text = "Min";

                        rd_avg.Visible = true;
                        rd_max.Visible = true;
                        rd_min.Visible = false;
                        rd_limitMax.Visible = false;
                        rd_limitMin.Visible = false;
                        
                       
                        // This key forces node grouping and disables block and log grouping.
                        m_Form.rd_bynode.Checked = true;
                        m_Form.rd_byblock.Checked = false;
                        m_Form.rd_byprofile.Checked = false;
                        m_Form.rd_bynode.Enabled = true;
                        m_Form.rd_byblock.Enabled = false;
                        m_Form.rd_byprofile.Enabled = false;
                        m_Form.rd_bylog.Enabled = false;
                        // Profile grouping is allowed only when GBV.m_AssignProfile is set;
                        // otherwise a checked profile radio falls back to node, so ShowChartAct
                        // never reads m_Res_byProfile.
                        if (GBV.m_AssignProfile) {
                            m_Form.rd_byprofile.Enabled = true;
                        } else {
                            m_Form.rd_byprofile.Enabled = false;
                            if (m_Form.rd_byprofile.Checked)
                            {
                                m_Form.rd_byprofile.Checked = false;
                                m_Form.rd_bynode.Checked = true;
                            }
                        }

                        // Log grouping is disabled for this key, so if it was checked the view
                        // falls back to node grouping.
                        if (m_Form.rd_bylog.Checked) {
                            m_Form.rd_bylog.Checked = false;
                            m_Form.rd_bynode.Checked = true;
                        }

                        break;
                    // All five format choices are offered, and node or block grouping may be
                    // chosen.
                    case Enum_KeyName.Uniformity_RawDataMax: // 溫度
                        rd_avg.Visible = true;
                        rd_max.Visible = true;
                        rd_min.Visible = true;
                        rd_limitMax.Visible = true;
                        rd_limitMin.Visible = true;
                        
                        m_Form.rd_bynode.Enabled = true;
                        m_Form.rd_byblock.Enabled = true;
                        m_Form.rd_bylog.Enabled = false;

                        if (GBV.m_AssignProfile) {
                            m_Form.rd_byprofile.Enabled = true;
                        } else {
                            m_Form.rd_byprofile.Enabled = false;

                            if (m_Form.rd_byprofile.Checked)
                            {
                                m_Form.rd_byprofile.Checked = false;
                                m_Form.rd_bynode.Checked = true;
                            }
                        }

                        if (m_Form.rd_bylog.Checked) {
                            m_Form.rd_bylog.Checked = false;
                            m_Form.rd_bynode.Checked = true;
                        }

                        break;
                    // Only the Max and Bias_Max formats are shown, and log grouping stays
                    // available; ShowChartAct skips the owner callback for these two keys.
                    case Enum_KeyName.Uniformity_TxDiff:
                    case Enum_KeyName.Uniformity_RxDiff:
                        rd_avg.Visible = false;
                        rd_max.Visible = true;
                        rd_min.Visible = false;
                        rd_limitMax.Visible = true;
                        rd_limitMin.Visible = false;
                        
                        m_Form.rd_bynode.Enabled = true;
                        m_Form.rd_byblock.Enabled = true;
                        m_Form.rd_bylog.Enabled = true;
                       
                        if (GBV.m_AssignProfile) {
                            m_Form.rd_byprofile.Enabled = true;
                        } else {
                            m_Form.rd_byprofile.Enabled = false;
                            if (m_Form.rd_byprofile.Checked)
                            {
                                m_Form.rd_byprofile.Checked = false;
                                m_Form.rd_bynode.Enabled = true;
                            }
                        }
                        break;
                        
                    // These keys show AVG, MAX and Bias_Max, allow node or block grouping, and
                    // move a checked log grouping back to node.
                    case (Enum_KeyName)10:
                    case (Enum_KeyName)11:
                    case (Enum_KeyName)15:
                        rd_avg.Visible = true;
                        rd_max.Visible = true; 
                        rd_min.Visible = false;
                        rd_limitMax.Visible = true;
                        rd_limitMin.Visible = false;
                        
                        m_Form.rd_bynode.Enabled = true;
                        m_Form.rd_byblock.Enabled = true;
                        m_Form.rd_bylog.Enabled = false;
                        
                        if (GBV.m_AssignProfile) {
                            m_Form.rd_byprofile.Enabled = true;
                        } else {
                            m_Form.rd_byprofile.Enabled = false;
                            if (m_Form.rd_byprofile.Checked)
                            {
                                m_Form.rd_byprofile.Checked = false;
                                m_Form.rd_bynode.Checked = true;
                            }
                        }

                        if (m_Form.rd_bylog.Checked) {
                            m_Form.rd_bylog.Checked = false;
                            m_Form.rd_bynode.Checked = true;
                        }
                        break;
                        
                    // Like Open_Normal, this key forces node grouping and hides both bias formats.
                    case Enum_KeyName.MicroOpen_TXAvgDelta:
                        rd_avg.Visible = true;
                        rd_max.Visible = true; rd_min.Visible = false; rd_limitMax.Visible = false; rd_limitMin.Visible = false;
                        
                        m_Form.rd_bynode.Enabled = true;
                        m_Form.rd_byblock.Enabled = false;
                        m_Form.rd_byprofile.Enabled = false;
                        m_Form.rd_bynode.Checked = true;
                        m_Form.rd_byblock.Checked = false;
                        m_Form.rd_byprofile.Checked = false;
                        m_Form.rd_bylog.Enabled = false;
                       
                        if (GBV.m_AssignProfile) {
                            m_Form.rd_byprofile.Enabled = true;
                        } else {
                            m_Form.rd_byprofile.Enabled = false;
                            if (m_Form.rd_byprofile.Checked)
                            {
                                m_Form.rd_byprofile.Checked = false;
                                m_Form.rd_bynode.Checked = true;
                            }
                        }
                        if (m_Form.rd_bylog.Checked) {
                            m_Form.rd_bylog.Checked = false;
                            m_Form.rd_bynode.Checked = true;
                        }
                        break;
                }

                


                // Keys with no case keep the visibility and grouping state left by the previous
                // key; the list is rebuilt for the new key before the redraw so the file lookup
                // uses matching entries.
                ListFiletoBox();
                ShowChartAct();
            }
        }

        public del_Ctrl_AvgType_Radio m_del_Ctrl_AvgType_Radio_Obj;
        /// <summary>
        /// Redraws the chart for the current key, the selected file, the checked format and the
        /// parent's grouping.
        /// </summary>
        public void ShowChartAct()
        {
            if (m_RadioIdx != Enum_KeyName.Uniformity_TxDiff && m_RadioIdx != Enum_KeyName.Uniformity_RxDiff)
            {
                m_del_Ctrl_AvgType_Radio_Obj(m_RadioIdx);
            }
            string node_name = "";
            // With no listed files nothing is drawn and m_CurFile keeps its old value.
            if (lb_NodeBox.Items.Count == 0) return;
            // With no selection the first listed file is used. GBV.GetFileName pulls the file name
            // from text such as "TP[3],    a.log", and it is matched against each log's trimmed
            // fn; if nothing matches, FirstOrDefault gives a null Key.
            if (lb_NodeBox.SelectedItem == null){
                var tmp_fn = GBV.GetFileName(lb_NodeBox.Items[0].ToString());
                if (tmp_fn == null) return;
                node_name = m_st.m_AllLogs.FirstOrDefault(x =>
                 x.Value.fn.TrimStart().TrimEnd() == tmp_fn.TrimStart().TrimEnd()).Key;

                // A file the user picked before the list was refilled wins over the first entry,
                // but only while it still has data for this key.
                if (m_SelectFile != "" && m_SelectFile != null)
                {
                    if (m_st.m_AllLogs.ContainsKey(m_SelectFile))
                    {

                        if (m_st.m_AllLogs[m_SelectFile].RawData_Set[m_RadioIdx].Count != 0)
                        {
                            node_name = m_SelectFile;
                            lb_NodeBox.SelectedItem = m_st.m_AllLogs[m_SelectFile].fn;
                        }
                    }
                    else m_SelectFile = "";
                } 

            }
            else{
                // An explicit selection is remembered so that it can be restored after the next
                // refill.
                var key_name = GBV.GetFileName(lb_NodeBox.SelectedItem.ToString());
                if (key_name == null) return;
                node_name = m_st.m_AllLogs.FirstOrDefault(x =>
                 x.Value.fn.TrimStart().TrimEnd() == key_name.TrimStart().TrimEnd()).Key;
               m_SelectFile = node_name;
            }
            
            m_CurFile = node_name;
            // Raw data needs the whole log handed to the chart before the format is set.
            if (rd_rawdata.Checked)
            {
                m_teechart.SetCurFile(m_st.m_AllLogs[m_CurFile]);
            }
            // The first checked radio in this order decides the format; if none of the first five
            // is checked, _LimitMin is used.
            if (rd_avg.Checked)
            {
                m_teechart.SetDataFmt(enDF._Avg);
            }
            else if (rd_max.Checked)
            {
                m_teechart.SetDataFmt(enDF._Max);
            }
            else if (rd_min.Checked)
            {
                m_teechart.SetDataFmt(enDF._Min);
            }
            else if (rd_rawdata.Checked)
            {
                m_teechart.SetDataFmt(enDF._RawD);
            }
            else if (rd_limitMax.Checked)
            {
                m_teechart.SetDataFmt(enDF._LimitMax);
            }
            else
            {
                m_teechart.SetDataFmt(enDF._LimitMin);
            }
            // The grouping radio on the parent picks which result dictionary is charted, and log
            // grouping is the fallback when no other is checked.
            if (m_Form.rd_bynode.Checked)
                m_teechart.SetCurData(false, m_st.m_Res_byNode[m_RadioIdx]);
            else if (m_Form.rd_byblock.Checked)
                m_teechart.SetCurData(false, m_st.m_Res_byBlock[m_RadioIdx]);
            else if (m_Form.rd_byprofile.Checked)
                m_teechart.SetCurData(false, m_st.m_Res_byProfile[m_RadioIdx]);
            else
                m_teechart.SetCurData(false, m_st.m_Res_byLog[m_RadioIdx]);

            // The chart header shows the key of the file being charted.
            m_teechart.tChart2D.Header.Lines = new[] { node_name };
            m_teechart.ShowChart((object)m_RadioIdx, true);
        }


        //初始化圖示
        public void vfTChartInit()
        {
            // Resets the pair to its sentinels.
            m_AllNode.iMax = int.MinValue;
            m_AllNode.iMin = int.MaxValue;
        }

        //將此key下所有node放進去
        public void ListFiletoBox()
        {
            // The list is hidden while it is rebuilt and shown again afterwards.
            lb_NodeBox.Visible = false;
            lb_NodeBox.Items.Clear();
            string ShowText;
            foreach (var log in m_st.m_AllLogs)
            {   
                // Lists only valid files that have raw data for the current key, in m_AllLogs
                // order; for example, tp_idx 3 and fn "a.log" give "TP[3],    a.log". Clearing the
                // items also drops the selection.
                if (log.Value.isValidFile && log.Value.RawData_Set[m_RadioIdx].Count != 0)
                {
                    ShowText = string.Format("TP[{0}],    {1}", log.Value.tp_idx, log.Value.fn.ToString());
                    lb_NodeBox.Items.Add(ShowText);
                }
            }
            lb_NodeBox.Visible = true;
        }

        /// <summary>
        /// Switches to the log tab and shows the selected file's full text.
        /// </summary>
        private void lb_NodeBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lb_NodeBox.SelectedItem != null)
            {
                m_Form.action_tab.SelectTab(m_Form.tab_ShowLog);
                var tmp_fn = GBV.GetFileName(lb_NodeBox.SelectedItem.ToString());
                if (tmp_fn == "") return;
                string node_name = m_st.m_AllLogs.FirstOrDefault(x =>
                x.Value.fn.TrimStart().TrimEnd() == tmp_fn.TrimStart().TrimEnd()).Key;

                LogContent m_LogContent = m_st.m_AllLogs[node_name];
                m_Form.textBox_Content.Clear();
                List<String> final_data = new List<string>();
                // ReadAllLines fills final_data; the lines are joined with newlines and inserted
                // into the emptied box, then the caret moves to position 1 and the view scrolls to
                // the top.
                m_st.ReadAllLines(node_name, out final_data);
                string tmp_string = String.Join(Environment.NewLine, final_data);
                m_Form.textBox_Content.SelectedText = tmp_string;
                m_Form.textBox_Content.SelectionStart = 1;
                m_Form.textBox_Content.ScrollToCaret();
            }
        }



        /// <summary>
        /// Before a redraw, formats not kept for these keys are reset to raw data: MIN, Bias_Max
        /// and Bias_Min for key 6, and MIN and Bias_Min for keys 10 to 13 and 15. Only rd_rawdata's
        /// handler is detached while this happens.
        /// </summary>
        private void lb_NodeBox_MouseClick(object sender, MouseEventArgs e)
        {
            rd_rawdata.CheckedChanged -= rd_griddata_CheckedChanged;
            if (m_RadioIdx == (Enum_KeyName)6)
            {
                if (rd_min.Checked || rd_limitMax.Checked || rd_limitMin.Checked)
                {
                    rd_rawdata.Checked = true;
                    rd_avg.Checked = false;
                    rd_max.Checked = false;
                    rd_min.Checked = false;
                    rd_limitMax.Checked = false;
                    rd_limitMin.Checked = false;
                }
            }

            if (m_RadioIdx == (Enum_KeyName)13 || m_RadioIdx == (Enum_KeyName)12
                || m_RadioIdx == (Enum_KeyName)10 || m_RadioIdx == (Enum_KeyName)11
                || m_RadioIdx == (Enum_KeyName)15)
            {
                if (rd_min.Checked || rd_limitMin.Checked)
                {
                    rd_rawdata.Checked = true;
                    rd_avg.Checked = false;
                    rd_max.Checked = false;
                    rd_min.Checked = false;
                    rd_limitMax.Checked = false;
                    rd_limitMin.Checked = false;
                }
            }
            rd_rawdata.CheckedChanged += rd_griddata_CheckedChanged;

            ShowChartAct();
        }

        
        /// <summary>
        /// Repeats the click logic so that moving through the list with the keyboard also redraws.
        /// </summary>
        private void lb_NodeBox_KeyUp(object sender, KeyEventArgs e)
        {
            rd_rawdata.CheckedChanged -= rd_griddata_CheckedChanged;

            if (m_RadioIdx == (Enum_KeyName)6)
            {
                if (rd_min.Checked || rd_limitMax.Checked || rd_limitMin.Checked)
                {
                    rd_rawdata.Checked = true;
                    rd_avg.Checked = false;
                    rd_max.Checked = false;
                    rd_min.Checked = false;
                    rd_limitMax.Checked = false;
                    rd_limitMin.Checked = false;
                }
            }

            if (m_RadioIdx == (Enum_KeyName)13 || m_RadioIdx == (Enum_KeyName)12
                || m_RadioIdx == (Enum_KeyName)10 || m_RadioIdx == (Enum_KeyName)11
                || m_RadioIdx == (Enum_KeyName)15)
            {
                if (rd_min.Checked || rd_limitMin.Checked)
                {
                    rd_rawdata.Checked = true;
                    rd_avg.Checked = false;
                    rd_max.Checked = false;
                    rd_min.Checked = false;
                    rd_limitMax.Checked = false;
                    rd_limitMin.Checked = false;
                }
            }

            rd_rawdata.CheckedChanged += rd_griddata_CheckedChanged;

            ShowChartAct();
        }

        /// <summary>
        /// Shared by all six format radios; because a switch raises the event on both the old and
        /// the new button, one change redraws twice.
        /// </summary>
        private void rd_griddata_CheckedChanged(object sender, EventArgs e)
        {
            ShowChartAct();
        }

        /// <summary>
        /// A right-click opens MenuStrip_Block at the cursor's screen position.
        /// </summary>
        private void tChart2D_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                MenuStrip_Block.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
            }
        }
    }
}
