using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using LogAnalysisTool_Lib.Func;

namespace LogAnalysis_Tool.Forms
{
    /// <summary>
    /// Log Statistics page: picks a log folder, runs the analysis of its test logs against the
    /// profile (or the logs' own limits) and shows the outcome. The sub-screens share its result
    /// choices (rd_by*), its log box (textBox_Content on tab_ShowLog) and its StatisticsFunc.
    /// </summary>
    public class StatisticsFm : Form
    {
        private MainForm m_MainForm;
        private Panel m_MainPanel = null;

        public BlockProcFunc m_bkfunc = new BlockProcFunc();
        public NodeFunc m_nodefunc = new NodeFunc();
        public OutliersFunc m_outlierfunc = new OutliersFunc();
        public TemplateProfile_Proc m_template_pro_proc = new TemplateProfile_Proc();
        public StatisticsFunc m_st = null;

        private int m_FZoomLevel = 0;
        private double m_CZoomScale = 2.0;

        private System.ComponentModel.IContainer components = null;
        private Panel panel_top;
        private Label lb_path;
        public TextBox text_DataPath;
        private Button btn_AddPath;
        private Button btn_Run;
        public CheckBox chk_referProfile;
        public CheckBox chk_recursive;
        public CheckBox chk_descenting;
        private FlowLayoutPanel panel_avg;
        public RadioButton rd_bynode;
        public RadioButton rd_byblock;
        public RadioButton rd_byprofile;
        public RadioButton rd_bylog;
        private Label lb_FileCount;
        public TabControl action_tab;
        public TabPage tab_ShowLog;
        public TextBox textBox_Content;

        public StatisticsFm(MainForm main)
        {
            InitializeComponent();
            m_MainForm = main;
            m_st = new StatisticsFunc(ref m_bkfunc, ref m_nodefunc, ref m_outlierfunc, ref m_template_pro_proc);
        }

        /// <summary>
        /// Embeds this page borderless in inPanel. The default profile used by Upgrade is looked
        /// up here, once the tool's folder is known.
        /// </summary>
        public void MountMyForm(Panel inPanel, string logPath)
        {
            m_MainPanel = inPanel;
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopLevel = false;
            this.Dock = DockStyle.Fill;
            inPanel.Controls.Add(this);
            text_DataPath.Text = logPath;
            chk_referProfile.Checked = GBV.m_AssignProfile;
            GBV.StatisticsFormHandle = this.Handle;
            m_st.GetDefaultProfileName();
            this.Show();
        }

        private void btn_AddPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (Directory.Exists(text_DataPath.Text))
                dlg.SelectedPath = text_DataPath.Text;
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            text_DataPath.Text = dlg.SelectedPath;
            INI_Tool_LAT ini = new INI_Tool_LAT(GBV.m_upper_path + "config\\AnalyzerSetting.ini");
            ini.IniWriteValue("Tool_Setting", "Log_Path", dlg.SelectedPath);
            GBV.histroy_logPath = dlg.SelectedPath;
        }

        private void btn_Run_Click(object sender, EventArgs e)
        {
            bw_DoWork_Start2Analysis(sender, null);
        }

        /// <summary>
        /// Starts the analysis of the chosen folder: the profile (when referred to) is read, then
        /// the logs are loaded in the background; WM_CHANGE_RUN_BTN_STATUS, sent when loading is
        /// done, continues with the classification, the outliers and the results.
        /// </summary>
        public void bw_DoWork_Start2Analysis(object sender, DoWorkEventArgs e)
        {
            if (GBV.m_running)
                return;
            if (!Directory.Exists(text_DataPath.Text))
            {
                MessageBoxEx.Show("Please input the folder path first\n", "Load Logs", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            GBV.m_AssignProfile = chk_referProfile.Checked;
            if (GBV.m_AssignProfile)
                GBV.m_PF_Thr.file = GBV.histroy_profile;
            GBV.chk_recursive = chk_recursive.Checked;
            GBV.CreateTestItem();
            m_st.m_loginfo_db = new List<LogInfo>();
            m_st.m_bAnalysisOK = false;
            if (!m_st.Referto_profile_action(chk_referProfile.Checked))
            {
                ShowLog("Failed to refer to the profile: " + GBV.m_PF_Thr.file);
                return;
            }
            if (GBV.m_AssignProfile)
                m_st.update_blk_thr_def(GBV.m_PF_Thr);

            GBV.m_running = true;
            btn_Run.Enabled = false;
            textBox_Content.Clear();
            ShowLog("Loading logs of " + text_DataPath.Text);
            m_st.LoadAllFiles(text_DataPath.Text, chk_recursive.Checked);
        }

        private void Analysis_AfterLoading()
        {
            GBV.m_running = false;
            btn_Run.Enabled = true;
            m_st.Result_Init();
            m_st.Refresh_FileValid_byOpenShort();
            if (!m_st.Classfiy_Log())
            {
                ShowLog("Error: " + EnumTool_LAT.GetEnumDescription(m_st.m_error_condition));
                return;
            }
            GBV.GenTestItemInfo(m_st.m_loginfo_db[m_st.m_loginfo_db_id].iChannelX, m_st.m_loginfo_db[m_st.m_loginfo_db_id].iChannelY);
            m_st.m_OLfunc.Do_Outliers(ref m_st.m_AllLogs);
            m_st.m_bAnalysisOK = m_st.GetDataAnalysis_Ret();
            int valid = 0;
            foreach (KeyValuePair<string, LogContent> log in m_st.m_AllLogs)
            {
                if (log.Value.isValidFile)
                    valid++;
            }
            ShowLog(string.Format("Logs: {0}, valid: {1}", m_st.m_AllLogs.Count, valid));
            ShowLog(m_st.m_bAnalysisOK ? "Analysis done" : "None of files can be analyzed.");
            UpdataFileCount(Enum_KeyName.Uniformity_RawDataMax);
        }

        private void ShowLog(string text)
        {
            textBox_Content.SelectionStart = textBox_Content.TextLength;
            textBox_Content.SelectedText = text + "\r\n";
            textBox_Content.ScrollToCaret();
        }

        /// <summary>
        /// Shows how many logs hold data of the given test item and how many of them are valid.
        /// </summary>
        public void UpdataFileCount(Enum_KeyName item)
        {
            int total = 0, valid = 0;
            foreach (KeyValuePair<string, LogContent> log in m_st.m_AllLogs)
            {
                if (log.Value.RawData_Set == null || !log.Value.RawData_Set.ContainsKey(item) || log.Value.RawData_Set[item].Count == 0)
                    continue;
                total++;
                if (log.Value.isValidFile)
                    valid++;
            }
            lb_FileCount.Text = string.Format("{0}: {1} / {2}", EnumTool_LAT.GetEnumDescription(item), valid, total);
        }

        /// <summary>
        /// Del on a file list marks the selected logs invalid and removes them from the list.
        /// Items name the log as their last comma-separated field.
        /// </summary>
        public void DeleteBoxItem(object sender, KeyEventArgs e)
        {
            ListBox LB = sender as ListBox;
            if (LB == null || e.KeyCode != Keys.Delete || LB.SelectedItem == null)
                return;
            List<object> del_list = new List<object>();
            foreach (object item in LB.SelectedItems)
            {
                string[] split = item.ToString().Split(',');
                string name = split[split.Length - 1].Trim();
                foreach (KeyValuePair<string, LogContent> log in m_st.m_AllLogs)
                {
                    if (log.Key.Contains(name))
                        log.Value.isValidFile = false;
                }
                del_list.Add(item);
            }
            foreach (object item in del_list)
            {
                LB.Items.Remove(item);
            }
        }

        /// <summary>
        /// Mouse wheel over a chart zooms its X axis in or out around the cursor.
        /// </summary>
        public void ZoomAction(object sender, MouseEventArgs e)
        {
            Chart chart = sender as Chart;
            if (chart == null || chart.ChartAreas.Count == 0)
                return;
            try
            {
                Axis AxisX = chart.ChartAreas[0].AxisX;
                double min = AxisX.ScaleView.ViewMinimum;
                double max = AxisX.ScaleView.ViewMaximum;
                double pos = AxisX.PixelPositionToValue(e.Location.X);
                if (e.Delta < 0 && m_FZoomLevel > 0)
                {
                    m_FZoomLevel--;
                    if (m_FZoomLevel <= 0)
                    {
                        m_FZoomLevel = 0;
                        AxisX.ScaleView.ZoomReset();
                    }
                    else
                    {
                        double start = Math.Max(pos - (pos - min) * m_CZoomScale, 0);
                        AxisX.ScaleView.Zoom(start, Math.Min(start + (max - min) * m_CZoomScale, AxisX.Maximum));
                    }
                }
                else if (e.Delta > 0)
                {
                    double start = Math.Max(pos - (pos - min) / m_CZoomScale, 0);
                    AxisX.ScaleView.Zoom(start, Math.Min(start + (max - min) / m_CZoomScale, AxisX.Maximum));
                    m_FZoomLevel++;
                }
            }
            catch { }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == (int)WM_MSG.WM_CHANGE_RUN_BTN_STATUS)
            {
                Analysis_AfterLoading();
                return;
            }
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel_top = new Panel();
            this.lb_path = new Label();
            this.text_DataPath = new TextBox();
            this.btn_AddPath = new Button();
            this.btn_Run = new Button();
            this.chk_referProfile = new CheckBox();
            this.chk_recursive = new CheckBox();
            this.chk_descenting = new CheckBox();
            this.panel_avg = new FlowLayoutPanel();
            this.rd_bynode = new RadioButton();
            this.rd_byblock = new RadioButton();
            this.rd_byprofile = new RadioButton();
            this.rd_bylog = new RadioButton();
            this.lb_FileCount = new Label();
            this.action_tab = new TabControl();
            this.tab_ShowLog = new TabPage();
            this.textBox_Content = new TextBox();
            this.panel_top.SuspendLayout();
            this.action_tab.SuspendLayout();
            this.tab_ShowLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_path
            // 
            this.lb_path.Location = new Point(8, 11);
            this.lb_path.Size = new Size(70, 20);
            this.lb_path.Text = "Log Path:";
            // 
            // text_DataPath
            // 
            this.text_DataPath.Location = new Point(80, 8);
            this.text_DataPath.Name = "text_DataPath";
            this.text_DataPath.Size = new Size(520, 22);
            // 
            // btn_AddPath
            // 
            this.btn_AddPath.Location = new Point(606, 6);
            this.btn_AddPath.Name = "btn_AddPath";
            this.btn_AddPath.Size = new Size(40, 26);
            this.btn_AddPath.Text = "...";
            this.btn_AddPath.Click += new EventHandler(this.btn_AddPath_Click);
            // 
            // btn_Run
            // 
            this.btn_Run.Image = global::LogAnalysis_Tool.Properties.Resources.Play;
            this.btn_Run.ImageAlign = ContentAlignment.MiddleLeft;
            this.btn_Run.Location = new Point(652, 6);
            this.btn_Run.Name = "btn_Run";
            this.btn_Run.Size = new Size(90, 26);
            this.btn_Run.Text = "Run";
            this.btn_Run.Click += new EventHandler(this.btn_Run_Click);
            // 
            // chk_referProfile
            // 
            this.chk_referProfile.AutoSize = true;
            this.chk_referProfile.Location = new Point(80, 38);
            this.chk_referProfile.Name = "chk_referProfile";
            this.chk_referProfile.Text = "Refer to profile";
            // 
            // chk_recursive
            // 
            this.chk_recursive.AutoSize = true;
            this.chk_recursive.Location = new Point(220, 38);
            this.chk_recursive.Name = "chk_recursive";
            this.chk_recursive.Text = "Subfolders";
            // 
            // chk_descenting
            // 
            this.chk_descenting.AutoSize = true;
            this.chk_descenting.Location = new Point(340, 38);
            this.chk_descenting.Name = "chk_descenting";
            this.chk_descenting.Text = "Descending";
            // 
            // panel_avg
            // 
            this.rd_bynode.AutoSize = true;
            this.rd_bynode.Checked = true;
            this.rd_bynode.Name = "rd_bynode";
            this.rd_bynode.Text = "By Node";
            this.rd_byblock.AutoSize = true;
            this.rd_byblock.Name = "rd_byblock";
            this.rd_byblock.Text = "By Block";
            this.rd_byprofile.AutoSize = true;
            this.rd_byprofile.Name = "rd_byprofile";
            this.rd_byprofile.Text = "By Profile";
            this.rd_bylog.AutoSize = true;
            this.rd_bylog.Name = "rd_bylog";
            this.rd_bylog.Text = "By Log";
            this.panel_avg.Controls.AddRange(new Control[] { this.rd_bynode, this.rd_byblock, this.rd_byprofile, this.rd_bylog });
            this.panel_avg.Location = new Point(460, 34);
            this.panel_avg.Name = "panel_avg";
            this.panel_avg.Size = new Size(420, 28);
            // 
            // lb_FileCount
            // 
            this.lb_FileCount.AutoSize = true;
            this.lb_FileCount.Location = new Point(890, 40);
            this.lb_FileCount.Name = "lb_FileCount";
            this.lb_FileCount.Text = "";
            // 
            // panel_top
            // 
            this.panel_top.Controls.AddRange(new Control[] { this.lb_path, this.text_DataPath, this.btn_AddPath, this.btn_Run, this.chk_referProfile, this.chk_recursive, this.chk_descenting, this.panel_avg, this.lb_FileCount });
            this.panel_top.Dock = DockStyle.Top;
            this.panel_top.Height = 68;
            this.panel_top.Name = "panel_top";
            // 
            // textBox_Content
            // 
            this.textBox_Content.Dock = DockStyle.Fill;
            this.textBox_Content.Multiline = true;
            this.textBox_Content.Name = "textBox_Content";
            this.textBox_Content.ReadOnly = true;
            this.textBox_Content.ScrollBars = ScrollBars.Both;
            // 
            // tab_ShowLog
            // 
            this.tab_ShowLog.Controls.Add(this.textBox_Content);
            this.tab_ShowLog.Name = "tab_ShowLog";
            this.tab_ShowLog.Text = "Log";
            // 
            // action_tab
            // 
            this.action_tab.Controls.Add(this.tab_ShowLog);
            this.action_tab.Dock = DockStyle.Fill;
            this.action_tab.Name = "action_tab";
            // 
            // StatisticsFm
            // 
            this.ClientSize = new Size(1216, 663);
            this.Controls.Add(this.action_tab);
            this.Controls.Add(this.panel_top);
            this.Name = "StatisticsFm";
            this.Text = "StatisticsFm";
            this.panel_top.ResumeLayout(false);
            this.tab_ShowLog.ResumeLayout(false);
            this.action_tab.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
