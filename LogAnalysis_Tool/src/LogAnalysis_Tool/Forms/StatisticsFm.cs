/*
 * Drives the log statistics run. The chosen folder and profile options are copied into GBV and the
 * profile is applied. Then StatisticsFunc loads the logs, and this window waits for messages
 * posted back to its handle. When loading ends, it classifies the logs, runs the outlier pass and
 * the analysis, and then refreshes every sub-screen. Sub-screens are built once in MountMyForm,
 * each in its own panel on a tab. They share this form's StatisticsFunc, its average radio buttons
 * and its log box. GBV.m_running blocks a second run until the loading message arrives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using LogAnalysisTool_Lib.Func;
using LogAnalysisTool_Lib.Forms;

namespace LogAnalysis_Tool.Forms
{
    /// <summary>
    /// Steps of the Log Statistics progress bar, sent as wParam of WM_USER + 5.
    /// </summary>
    public enum Enum_StatisticsFormProcessBarNum
    {
        Idle = 0,
        LoadLogs = 1,
        Analysis = 2,
        /// <summary>
        /// The progress bar's maximum is this last step, so the bar runs from 0 to 3.
        /// </summary>
        ChartUpdate = 3
    }

    /// <summary>
    /// Log Statistics page: picks a log folder, runs the analysis of its test logs against the
    /// profile (or the logs' own limits) and shows the outcome. The sub-screens share its result
    /// choices (rd_by*), its log box (textBox_Content on tab_ShowLog) and its StatisticsFunc.
    /// </summary>
    public class StatisticsFm : Form
    {
        private MainForm m_MainForm;
        private Panel m_MainPanel = null;

        /// <summary>
        /// These four helpers are passed by reference into the StatisticsFunc built in the
        /// constructor.
        /// </summary>
        public BlockProcFunc m_bkfunc = new BlockProcFunc();
        public NodeFunc m_nodefunc = new NodeFunc();
        public OutliersFunc m_outlierfunc = new OutliersFunc();
        public TemplateProfile_Proc m_template_pro_proc = new TemplateProfile_Proc();
        public StatisticsFunc m_st = null;

        /// <summary>
        /// Counts zoom-in steps from the full view; 0 means unzoomed.
        /// </summary>
        private int m_FZoomLevel = 0;
        /// <summary>
        /// Each wheel step narrows or widens the visible X range by this factor.
        /// </summary>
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
        private Button btn_SaveProfile;
        private Button btn_Report;
        private Button btn_P2PMax;
        private Button btn_CollectPath;
        private ProgressBar progressBar;
        private TabPage tab_Distribution;
        private TabPage tab_ShowData;
        private TabPage tab_Outliers;
        private TabPage tab_ChargeCurve;
        private TabPage tab_NoiseFreq;
        private TabPage tab_Golden;
        private TabPage tab_BlockSetting;

        private DataDistributionFm m_DistributionFm;
        private ShowDataValFm m_ShowDataValFm;
        private OutliersFm m_OutliersFm;
        private ChargeCurveFm m_ChargeCurveFm;
        private NoiseFreqFm m_NoiseFreqFm;
        private GoldenComparisonFm m_GoldenFm = null;
        private BlockSettingFm m_BlockSettingFm;
        /// <summary>
        /// Created once the sub-screens exist and used by Show_MarginFiles.
        /// </summary>
        private GetMarginFilesFunc m_Marginfunc;

        public StatisticsFm(MainForm main)
        {
            // The controls exist before m_st is built. Sub-screens are only created in
            // MountMyForm.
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
            // The page is shown before the sub-screens are built, so they are mounted into a live
            // parent.
            m_MainPanel = inPanel;
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopLevel = false;
            this.Dock = DockStyle.Fill;
            inPanel.Controls.Add(this);
            text_DataPath.Text = logPath;
            chk_referProfile.Checked = GBV.m_AssignProfile;
            m_st.GetDefaultProfileName();
            this.Show();

            m_DistributionFm = new DataDistributionFm(this, m_st);
            m_DistributionFm.MountToForm(Get_TabPanel(tab_Distribution));
            m_ShowDataValFm = new ShowDataValFm(this, m_st);
            // The 2-D value screen calls back into Ctrl_AvgType_Radio to adjust the average
            // buttons.
            m_ShowDataValFm.m_del_Ctrl_AvgType_Radio_Obj = Ctrl_AvgType_Radio;
            m_ShowDataValFm.MountToForm(Get_TabPanel(tab_ShowData));
            m_OutliersFm = new OutliersFm(this, m_st, m_st.m_Bkfunc);
            m_OutliersFm.MountToForm(Get_TabPanel(tab_Outliers));
            m_ChargeCurveFm = new ChargeCurveFm(this, m_st);
            m_ChargeCurveFm.MountToForm(Get_TabPanel(tab_ChargeCurve));
            m_NoiseFreqFm = new NoiseFreqFm(this, m_st);
            m_NoiseFreqFm.MountToForm(Get_TabPanel(tab_NoiseFreq));
            m_BlockSettingFm = new BlockSettingFm();
            m_BlockSettingFm.Get_StatisticsFunc_Ptr(m_st);
            m_BlockSettingFm.MountToForm(Get_TabPanel(tab_BlockSetting));
            m_Marginfunc = new GetMarginFilesFunc(m_st);
        }

        private Panel Get_TabPanel(TabPage page)
        {
            // Each tab gets a fresh panel that fills it, and a sub-screen is docked into that
            // panel.
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            page.Controls.Add(panel);
            return panel;
        }

        /// <summary>
        /// Called by the 2-D value map on each data type change: by-profile needs a referred
        /// profile and by-log results exist only for the Tx/Rx diff items.
        /// </summary>
        public void Ctrl_AvgType_Radio(Enum_KeyName type)
        {
            rd_byprofile.Enabled = GBV.m_AssignProfile;
            rd_bylog.Enabled = (type == Enum_KeyName.Uniformity_TxDiff || type == Enum_KeyName.Uniformity_RxDiff);
            // If the checked average becomes unavailable, by node takes over. Example: by-log
            // checked, then a non-diff type is chosen, so by node is checked.
            if ((rd_byprofile.Checked && !rd_byprofile.Enabled) || (rd_bylog.Checked && !rd_bylog.Enabled))
                rd_bynode.Checked = true;
        }

        /// <summary>
        /// GBV.m_avgtype follows the average choice, for the report, the golden comparison and the
        /// saved profile.
        /// </summary>
        private void Set_AvgType()
        {
            // When several buttons could be checked, the order is block, profile, log, then node
            // as the default.
            if (rd_byblock.Checked)
                GBV.m_avgtype = AvgType.ByBlock;
            else if (rd_byprofile.Checked)
                GBV.m_avgtype = AvgType.ByProfile;
            else if (rd_bylog.Checked)
                GBV.m_avgtype = AvgType.ByLog;
            else
                GBV.m_avgtype = AvgType.ByNode;
        }

        /// <summary>
        /// One button per data type that holds results. Buttons are named prefix + Enum_KeyName
        /// member, which is how each screen reads its type back; the first is checked.
        /// </summary>
        private void Layout_RadioButton(FlowLayoutPanel flp, string prefix, EventHandler handler, IEnumerable<Enum_KeyName> items)
        {
            // Old buttons are cleared, so only types with results in this run remain.
            flp.Controls.Clear();
            RadioButton first = null;
            foreach (Enum_KeyName item in items)
            {
                // Types with no by-node result get no button, even when other result sets hold
                // them.
                if (!m_st.m_Res_byNode.ContainsKey(item) || m_st.m_Res_byNode[item].Count == 0)
                    continue;
                RadioButton rd = new RadioButton();
                rd.AutoSize = true;
                rd.Name = prefix + item.ToString();
                rd.Text = item.ToString();
                rd.CheckedChanged += handler;
                flp.Controls.Add(rd);
                if (first == null)
                    first = rd;
            }
            // Checking the first button raises its handler, so each screen draws its first type
            // straight away. With no button the screen is not redrawn.
            if (first != null)
                first.Checked = true;
        }

        private void Update_SubForms()
        {
            // The average type is set first, so anything built below sees the current choice.
            Set_AvgType();
            List<Enum_KeyName> items = EnumTool_LAT.EnumToList<Enum_KeyName>().ToList();
            Layout_RadioButton(m_DistributionFm.FLP_Node, "FLP_Node_", m_DistributionFm.Radio_CheckedChanged, items);
            Layout_RadioButton(m_ShowDataValFm.FLP_ShowData, "FLP_ShowData_", m_ShowDataValFm.Radio_CheckedChanged, items);
            // The outlier screen lists only the types present in the outlier results.
            Layout_RadioButton(m_OutliersFm.FLP_Outliers, "FLP_Outliers_", m_OutliersFm.NodeRadio_CheckedChanged, m_st.m_OLfunc.m_Ret_Outliers.Keys);

            // An empty charge curve list is provided before classification; the curve screen is
            // rebuilt only if classification succeeds.
            if (m_st.m_chargecurve_db == null)
                m_st.m_chargecurve_db = new List<ChargeCurveInfo>();
            if (m_st.Classfiy_ChargeCurve())
                m_ChargeCurveFm.Init_UI();

            m_NoiseFreqFm.m_freqCvt._GetFreq();
            m_NoiseFreqFm.ShowBarData();

            m_BlockSettingFm.Set_RadioIdx(m_BlockSettingFm.m_RadioIdx);

            // The previous golden comparison is disposed and its tab cleared on every run.
            if (m_GoldenFm != null)
            {
                m_GoldenFm.Dispose();
                m_GoldenFm = null;
            }
            tab_Golden.Controls.Clear();
            // It is rebuilt only when a profile is referred to and by-profile raw data results
            // exist.
            if (GBV.m_AssignProfile && m_st.m_Res_byProfile[Enum_KeyName.Uniformity_RawDataMax].Count != 0)
            {
                m_GoldenFm = new GoldenComparisonFm(m_st, m_st.m_Bkfunc, true);
                m_GoldenFm.FormBorderStyle = FormBorderStyle.None;
                m_GoldenFm.TopLevel = false;
                m_GoldenFm.Dock = DockStyle.Fill;
                tab_Golden.Controls.Add(m_GoldenFm);
                m_GoldenFm.Show();
            }

            if (GBV.m_Margin.Enable)
                Show_MarginFiles();
        }

        /// <summary>
        /// Lists the logs of worst margin at the [Calc_Margin_Files] points, by node and by block.
        /// </summary>
        private void Show_MarginFiles()
        {
            // Margin points are checked against the raw data panel size.
            int w = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Xch;
            int h = GBV.m_TestItemInfo[Enum_KeyName.Uniformity_RawDataMax].Ych;
            // With no points set, a default point set is created for this width and height.
            if (GBV.m_Margin.Pnts.Count == 0)
                m_Marginfunc.Reset_9Pnts(w, h);
            else if (!m_Marginfunc.CheckPnts(w, h))
                ShowLog("Margin points beyond the panel were moved to its edge.");
            // If margin logs cannot be found, nothing is logged.
            if (!m_Marginfunc.GetmarginLog())
                return;
            string[] group = { "up", "down" };
            // Index 0 of each margin list is the up limit and index 1 the down limit.
            for (int i = 0; i < 2; i++)
            {
                ShowLog(string.Format("Margin files by node ({0} limit): {1}", group[i], string.Join(", ", GBV.m_Margin.logs_bynode[i])));
                ShowLog(string.Format("Margin files by block ({0} limit): {1}", group[i], string.Join(", ", GBV.m_Margin.logs_byblock[i])));
            }
        }

        private void btn_SaveProfile_Click(object sender, EventArgs e)
        {
            // Profile values come from the analysis results, so saving is refused until a run has
            // succeeded.
            if (!m_st.m_bAnalysisOK)
            {
                MessageBoxEx.Show("Please run the analysis first", "Save Profile", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Profile|*.ini";
            // The suggested name is "AutoGen_" plus the referred profile's file name, e.g.
            // AutoGen_X.ini.
            dlg.FileName = "AutoGen_" + Path.GetFileName(GBV.m_PF_Thr.file);
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            SaveProfile(dlg.FileName);
        }

        /// <summary>
        /// Writes the new profile: the referred profile with the limits of the chosen average.
        /// </summary>
        public bool SaveProfile(string filename)
        {
            // The referred profile is reloaded into m_ProfileBuf on every save, so edits from an
            // earlier save do not carry over.
            if (!m_st.LoadProfile(GBV.m_PF_Thr.file, ref m_st.m_ProfileBuf))
            {
                ShowLog("Failed to load a profile: " + GBV.m_PF_Thr.file);
                return false;
            }
            // The average type is refreshed before writing, so the saved limits follow the button
            // checked now.
            Set_AvgType();
            bool ret = m_st.ModifyProfile(filename, m_st.m_ProfileBuf, false);
            ShowLog(ret ? "Save a new profile: " + filename : "Failed to save a new profile");
            return ret;
        }

        private void btn_Report_Click(object sender, EventArgs e)
        {
            if (!m_st.m_bAnalysisOK)
            {
                MessageBoxEx.Show("Please run the analysis first", "Report", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Excel|*.xlsx";
            dlg.FileName = "Report.xlsx";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            WriteReport(dlg.FileName);
        }

        public void WriteReport(string filename)
        {
            // The report reads GBV.m_avgtype, so it is set from the current buttons before
            // writing.
            Set_AvgType();
            ReportProcFunc report = new ReportProcFunc(m_st, m_st.m_Bkfunc);
            report.Get_PieCharts_Resource();
            report.WriteToExcel(filename);
            ShowLog("Report: " + filename);
        }

        /// <summary>
        /// Writes P2P_Max&lt;time&gt;.csv, the largest P2P value of each log, in the working folder.
        /// </summary>
        /// <summary>
        /// The folder that Ctrl+C / Ctrl+X on the file lists copy or move logs into.
        /// </summary>
        private void btn_CollectPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            // This path stays in GBV for the rest of the session and is not written to the setting
            // file.
            GBV.m_files_collection_path = dlg.SelectedPath;
            ShowLog("Collect logs to " + dlg.SelectedPath);
        }

        private void btn_P2PMax_Click(object sender, EventArgs e)
        {
            m_st.Get_P2P_Max();
            // The file is written to the process's current directory, which may differ from the
            // log folder.
            ShowLog("P2P_Max csv written in " + Environment.CurrentDirectory);
        }

        private void btn_AddPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // The dialog opens at the current path when that folder exists.
            if (Directory.Exists(text_DataPath.Text))
                dlg.SelectedPath = text_DataPath.Text;
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            text_DataPath.Text = dlg.SelectedPath;
            // The chosen folder is saved to the tool's setting file and kept as the history path.
            INI_Tool_LAT ini = new INI_Tool_LAT(GBV.m_upper_path + "config\\AnalyzerSetting.ini");
            ini.IniWriteValue("Tool_Setting", "Log_Path", dlg.SelectedPath);
            GBV.histroy_logPath = dlg.SelectedPath;
        }

        private void btn_Run_Click(object sender, EventArgs e)
        {
            // Passes null event args, which the start method does not use.
            bw_DoWork_Start2Analysis(sender, null);
        }

        /// <summary>
        /// Starts the analysis of the chosen folder: the profile (when referred to) is read, then
        /// the logs are loaded in the background; WM_CHANGE_RUN_BTN_STATUS, sent when loading is
        /// done, continues with the classification, the outliers and the results.
        /// </summary>
        public void bw_DoWork_Start2Analysis(object sender, DoWorkEventArgs e)
        {
            // Ignores a second start while a load is in flight. The flag is cleared only when the
            // load-done message arrives.
            if (GBV.m_running)
                return;
            if (!Directory.Exists(text_DataPath.Text))
            {
                MessageBoxEx.Show("Please input the folder path first\n", "Load Logs", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            // Options are copied into GBV before any processing, because later stages read them
            // from there.
            GBV.m_AssignProfile = chk_referProfile.Checked;
            if (GBV.m_AssignProfile)
                GBV.m_PF_Thr.file = GBV.histroy_profile;
            GBV.chk_recursive = chk_recursive.Checked;
            GBV.CreateTestItem();
            // The log list and the OK flag are reset before the profile is read, so a failed start
            // leaves no stale results.
            m_st.m_loginfo_db = new List<LogInfo>();
            m_st.m_bAnalysisOK = false;
            if (!m_st.Referto_profile_action(chk_referProfile.Checked))
            {
                ShowLog("Failed to refer to the profile: " + GBV.m_PF_Thr.file);
                return;
            }
            if (GBV.m_AssignProfile)
                m_st.update_blk_thr_def(GBV.m_PF_Thr);

            // The window handle is taken here, once the page is shown: Mono makes a window for
            // a form on a hidden page a top-level one and gives the page's form another handle.
            GBV.StatisticsFormHandle = this.Handle;
            // Run stays disabled until Analysis_AfterLoading runs.
            GBV.m_running = true;
            btn_Run.Enabled = false;
            textBox_Content.Clear();
            progressBar.Value = (int)Enum_StatisticsFormProcessBarNum.LoadLogs;
            ShowLog("Loading logs of " + text_DataPath.Text);
            m_st.LoadAllFiles(text_DataPath.Text, chk_recursive.Checked);
        }

        private void Analysis_AfterLoading()
        {
            // Run is re-enabled first, so every failure below still leaves the page ready for
            // another run.
            GBV.m_running = false;
            btn_Run.Enabled = true;
            progressBar.Value = (int)Enum_StatisticsFormProcessBarNum.Analysis;
            // Results are reset and the file validity refreshed before classification.
            m_st.Result_Init();
            m_st.Refresh_FileValid_byOpenShort();
            if (!m_st.Classfiy_Log())
            {
                ShowLog("Error: " + EnumTool_LAT.GetEnumDescription(m_st.m_error_condition));
                return;
            }
            // Item sizes come from the channel counts of the log chosen during classification.
            GBV.GenTestItemInfo(m_st.m_loginfo_db[m_st.m_loginfo_db_id].iChannelX, m_st.m_loginfo_db[m_st.m_loginfo_db_id].iChannelY);
            // No EDID, sensor, FW or PID filter: every log of the chosen group is read.
            string err_file = "";
            if (!m_st.CheckLogContent(ref err_file, "", "", "", ""))
            {
                ShowLog("Error: " + EnumTool_LAT.GetEnumDescription(m_st.m_error_condition) + " " + err_file);
                return;
            }
            // The outlier pass runs before the analysis.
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
            // The count label always shows the raw data item, even when the analysis fails.
            UpdataFileCount(Enum_KeyName.Uniformity_RawDataMax);
            if (!m_st.m_bAnalysisOK)
                return;
            // The pre-outlier data is kept before the sub-screens are filled. The progress bar
            // reaches its last step only on success.
            m_st.Get_Data_Befor_Outlier();
            Update_SubForms();
            progressBar.Value = (int)Enum_StatisticsFormProcessBarNum.ChartUpdate;
        }

        private void ShowLog(string text)
        {
            // Moving the caret to the end and replacing the empty selection appends the line
            // without rewriting the whole text.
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
                // Logs without data for this item are left out of both counts.
                if (log.Value.RawData_Set == null || !log.Value.RawData_Set.ContainsKey(item) || log.Value.RawData_Set[item].Count == 0)
                    continue;
                total++;
                if (log.Value.isValidFile)
                    valid++;
            }
            // Example: 8 valid out of 10 logs holding the item shows as "<item description>: 8 /
            // 10".
            lb_FileCount.Text = string.Format("{0}: {1} / {2}", EnumTool_LAT.GetEnumDescription(item), valid, total);
        }

        /// <summary>
        /// Del on a file list marks the selected logs invalid and removes them from the list.
        /// Items name the log as their last comma-separated field.
        /// </summary>
        public void DeleteBoxItem(object sender, KeyEventArgs e)
        {
            ListBox LB = sender as ListBox;
            // Only the Delete key acts, and only when something is selected.
            if (LB == null || e.KeyCode != Keys.Delete || LB.SelectedItem == null)
                return;
            List<object> del_list = new List<object>();
            foreach (object item in LB.SelectedItems)
            {
                string[] split = item.ToString().Split(',');
                // The name is the last comma field, trimmed. Example: "TP[3],   12.5,    a.log"
                // gives "a.log".
                string name = split[split.Length - 1].Trim();
                foreach (KeyValuePair<string, LogContent> log in m_st.m_AllLogs)
                {
                    // Matching is a substring test on the full path, so every log whose path
                    // contains the name is marked invalid.
                    if (log.Key.Contains(name))
                        log.Value.isValidFile = false;
                }
                del_list.Add(item);
            }
            // Items are removed only after the loop, so the selection is not changed while it is
            // being enumerated.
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
                // The cursor's X value is the zoom centre.
                double pos = AxisX.PixelPositionToValue(e.Location.X);
                // Zooming out does nothing unless a zoom-in happened first.
                if (e.Delta < 0 && m_FZoomLevel > 0)
                {
                    m_FZoomLevel--;
                    if (m_FZoomLevel <= 0)
                    {
                        // The last zoom-out step resets to the full view instead of computing a
                        // range.
                        m_FZoomLevel = 0;
                        AxisX.ScaleView.ZoomReset();
                    }
                    else
                    {
                        // Example: view 25..75, cursor 50, scale 2: start = max(50 - 25*2, 0) = 0,
                        // end = 0 + 50*2 = 100.
                        double start = Math.Max(pos - (pos - min) * m_CZoomScale, 0);
                        AxisX.ScaleView.Zoom(start, Math.Min(start + (max - min) * m_CZoomScale, AxisX.Maximum));
                    }
                }
                else if (e.Delta > 0)
                {
                    // Example: view 0..100, cursor 50, scale 2: start = 50 - 50/2 = 25, end =
                    // min(25 + 100/2, max) = 75.
                    double start = Math.Max(pos - (pos - min) / m_CZoomScale, 0);
                    AxisX.ScaleView.Zoom(start, Math.Min(start + (max - min) / m_CZoomScale, AxisX.Maximum));
                    m_FZoomLevel++;
                }
            }
            catch { }
        }

        protected override void WndProc(ref Message m)
        {
            // The loading stage posts this message when it ends; the rest of the analysis then
            // runs on the UI thread.
            if (m.Msg == (int)WM_MSG.WM_CHANGE_RUN_BTN_STATUS)
            {
                Analysis_AfterLoading();
                return;
            }
            if (m.Msg == (int)WM_MSG.WM_USER + 5)
            {
                // The step in wParam is clamped to the bar's range. Example: 7 shows as 3.
                progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, (int)m.WParam));
                return;
            }
            if (m.Msg == (int)WM_MSG.WM_SHOW_FILE_NAME)
            {
                // lParam is marshalled into the shared struct, and its text is appended to the log
                // box.
                Win32API.My_lParam lParam = (Win32API.My_lParam)m.GetLParam(typeof(Win32API.My_lParam));
                ShowLog(Win32API.Unicode_To_Str(lParam.s));
                return;
            }
            // All other messages go to the default handling.
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the component container is disposed explicitly; base.Dispose handles the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the top bar and the tab pages. By node is checked by default, and the progress
        /// bar's maximum is the ChartUpdate step.
        /// </summary>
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
            this.btn_SaveProfile = new Button();
            this.btn_Report = new Button();
            this.btn_P2PMax = new Button();
            this.btn_CollectPath = new Button();
            this.progressBar = new ProgressBar();
            this.tab_Distribution = new TabPage();
            this.tab_ShowData = new TabPage();
            this.tab_Outliers = new TabPage();
            this.tab_ChargeCurve = new TabPage();
            this.tab_NoiseFreq = new TabPage();
            this.tab_Golden = new TabPage();
            this.tab_BlockSetting = new TabPage();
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
            // btn_SaveProfile
            // 
            this.btn_SaveProfile.Location = new Point(748, 6);
            this.btn_SaveProfile.Name = "btn_SaveProfile";
            this.btn_SaveProfile.Size = new Size(100, 26);
            this.btn_SaveProfile.Text = "Save Profile";
            this.btn_SaveProfile.Click += new EventHandler(this.btn_SaveProfile_Click);
            // 
            // btn_Report
            // 
            this.btn_Report.Location = new Point(854, 6);
            this.btn_Report.Name = "btn_Report";
            this.btn_Report.Size = new Size(90, 26);
            this.btn_Report.Text = "Report";
            this.btn_Report.Click += new EventHandler(this.btn_Report_Click);
            // 
            // btn_P2PMax
            // 
            this.btn_P2PMax.Location = new Point(950, 6);
            this.btn_P2PMax.Name = "btn_P2PMax";
            this.btn_P2PMax.Size = new Size(90, 26);
            this.btn_P2PMax.Text = "P2P Max";
            this.btn_P2PMax.Click += new EventHandler(this.btn_P2PMax_Click);
            // 
            // btn_CollectPath
            // 
            this.btn_CollectPath.Location = new Point(1046, 34);
            this.btn_CollectPath.Name = "btn_CollectPath";
            this.btn_CollectPath.Size = new Size(160, 26);
            this.btn_CollectPath.Text = "Collect Folder...";
            this.btn_CollectPath.Click += new EventHandler(this.btn_CollectPath_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(1046, 8);
            this.progressBar.Maximum = (int)Enum_StatisticsFormProcessBarNum.ChartUpdate;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(160, 22);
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
            this.panel_top.Controls.AddRange(new Control[] { this.lb_path, this.text_DataPath, this.btn_AddPath, this.btn_Run, this.chk_referProfile, this.chk_recursive, this.chk_descenting, this.panel_avg, this.lb_FileCount, this.btn_SaveProfile, this.btn_Report, this.btn_P2PMax, this.btn_CollectPath, this.progressBar });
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
            this.tab_Distribution.Text = "Data Distribution";
            this.tab_ShowData.Text = "2D Data";
            this.tab_Outliers.Text = "Outliers";
            this.tab_ChargeCurve.Text = "Charge Curve";
            this.tab_NoiseFreq.Text = "Noise Frequency";
            this.tab_Golden.Text = "Golden Comparison";
            this.tab_BlockSetting.Text = "Block Setting";
            this.action_tab.Controls.Add(this.tab_ShowLog);
            this.action_tab.Controls.AddRange(new Control[] { this.tab_Distribution, this.tab_ShowData, this.tab_Outliers, this.tab_ChargeCurve, this.tab_NoiseFreq, this.tab_Golden, this.tab_BlockSetting });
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
