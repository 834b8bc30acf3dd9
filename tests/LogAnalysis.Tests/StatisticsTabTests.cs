/*
 * Runs the Log Statistics analysis through the real main window and checks what it produces. That
 * covers the profile and report files, the P2P and margin output, the screens it fills, the block
 * editor's dialogs, the outlier fences and the golden bias, plus a few report steps called on a
 * bare StatisticsFunc. Analyse builds a GUID-named run folder, points the static GBV settings at
 * it, opens MainForm, sends the analysis hotkey through WndProc and pumps events until
 * GBV.m_running drops. Callers own the returned form and close it inside a using block. Get and
 * Call reach private members by reflection and are reused by LogToolTests and
 * StatisticsScreensTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using LogAnalysis_Tool;
using LogAnalysis_Tool.Forms;
using LogAnalysisTool_Lib.Forms;
using LogAnalysisTool_Lib.Func;
using NPOI.XSSF.UserModel;
using Xunit;

namespace LogAnalysis.Tests
{
    /// <summary>
    /// The Log Statistics tab: the analysis (Ctrl+F5), the new profile, the Excel report, the P2P
    /// maximum and margin files, the screens it fills, the outlier fences and the golden bias.
    /// Logs: Data/Stat, three good ones and Log_fail.csv, whose node (2,2) is 4000; each holds a
    /// charge curve, a noise frequency scan and P2P data. Profile: Data/Log/Test.ini.
    /// </summary>
    [Collection("WinForms")]
    public class StatisticsTabTests
    {
        /// <summary>
        /// Test data is found from the test assembly's location, since each test changes the
        /// current directory.
        /// </summary>
        static readonly string DataDir = Path.Combine(Path.GetDirectoryName(typeof(StatisticsTabTests).Assembly.Location), "Data");

        /// <summary>
        /// Reflection field read, internal so the other test classes can use it.
        /// </summary>
        internal static T Get<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }

        /// <summary>
        /// Invokes an instance method by name, public or not. An overloaded name makes GetMethod
        /// throw AmbiguousMatchException, and Invoke wraps any exception the method throws in
        /// TargetInvocationException.
        /// </summary>
        internal static object Call(object obj, string name, params object[] args)
        {
            return obj.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(obj, args);
        }

        /// <summary>A StatisticsFunc on fresh helpers; bk is its block helper.</summary>
        internal static StatisticsFunc NewStatistics(out BlockProcFunc bk)
        {
            // The helpers go in by ref, as the constructor takes them. bk is handed back so a
            // ReportProcFunc can be built on the same block helper.
            bk = new BlockProcFunc();
            NodeFunc node = new NodeFunc();
            OutliersFunc ol = new OutliersFunc();
            TemplateProfile_Proc tp = new TemplateProfile_Proc();
            return new StatisticsFunc(ref bk, ref node, ref ol, ref tp);
        }

        /// <summary>
        /// Lays out a run folder as the tool's own, opens the main window as Program.Main does and
        /// runs the analysis of the log folder with Ctrl+F5 on the Log Statistics tab.
        /// </summary>
        internal static MainForm Analyse(bool withLogs, string golden = null)
        {
            // The las_ prefix keeps these folders apart from the la_ folders of LogToolTests.
            string dir = Path.Combine(Path.GetTempPath(), "las_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Logs"));
            File.Copy(Path.Combine(DataDir, "AnalyzerSetting.ini"), Path.Combine(dir, "config\\AnalyzerSetting.ini"));
            File.Copy(Path.Combine(DataDir, "Log", "Test.ini"), Path.Combine(dir, "Test.ini"));
            // A golden row, when given, is appended as a [Uniformity_Golden] section of five
            // identical rows, one per Y channel of the 6x5 profile.
            if (golden != null)
                File.AppendAllText(Path.Combine(dir, "Test.ini"), "\r\n[Uniformity_Golden]\r\n" + string.Concat(Enumerable.Repeat(golden + "\r\n", 5)));
            // Without logs the Logs folder stays empty, which Analysis_OfAFolderWithoutLogs_SaysSo
            // relies on.
            if (withLogs)
            {
                foreach (string f in Directory.GetFiles(Path.Combine(DataDir, "Stat")))
                    File.Copy(f, Path.Combine(dir, "Logs", Path.GetFileName(f)));
            }
            File.Copy(typeof(MainForm).Assembly.Location, Path.Combine(dir, "LogAnalysis_Tool.exe"));
            Environment.CurrentDirectory = dir;
            GBV.m_upper_path = "";
            GBV.m_AssignProfile = false;
            GBV.m_run_ui = true;
            // These globals are static. m_running is cleared so that a flag left by an earlier run
            // cannot hold the wait loop below for its full minute.
            GBV.m_running = false;

            MainForm main = new MainForm();
            main.Show();
            Application.DoEvents();
            StatisticsFm st = main.AnalysisFm;
            // The Log Statistics tab is made current before the hotkey arrives.
            main.tabCtrl.SelectedTab = main.tabCtrl.TabPages["tabStatistics"];
            st.text_DataPath.Text = Path.Combine(dir, "Logs");
            // Names the copied Test.ini as the profile and ticks the option to refer to it.
            GBV.histroy_profile = Path.Combine(dir, "Test.ini");
            st.chk_referProfile.Checked = true;
            // Message boxes the run and the buttons raise are confirmed as a user does.
            Timer confirm = new Timer();
            confirm.Interval = 50;
            confirm.Tick += delegate
            {
                // Only message boxes are confirmed here, each with its first button; other dialogs
                // are left to each test.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    ((Button[])open.GetType().GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open))[0].PerformClick();
                }
            };
            confirm.Start();
            // A WM_HOTKEY message with id 103 is built by hand and passed to the protected WndProc
            // by reflection, so the analysis starts as if the key were pressed.
            Message hotkey = Message.Create(main.Handle, HotKey.WM_HOTKEY, (IntPtr)103, IntPtr.Zero);
            object[] args = { hotkey };
            typeof(MainForm).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, args);
            // The loop ends once GBV.m_running is false or a minute has passed. Events are pumped
            // so the run can progress on the UI thread, with a 10 ms sleep between rounds.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (GBV.m_running && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // The confirm timer lives as long as the form, because the caller's button calls may
            // raise more message boxes; it is stopped and disposed when the form closes.
            main.FormClosed += delegate { confirm.Stop(); confirm.Dispose(); };
            // Fails the test if the minute ran out while the analysis was still running.
            Assert.False(GBV.m_running);
            return main;
        }

        [Fact]
        public void Analysis_ChartsEveryNode_AndListsTheFailingLog()
        {
            using (MainForm main = Analyse(true))
            {
                StatisticsFm st = main.AnalysisFm;
                // All four logs of Data/Stat pass the parser, Log_fail.csv included.
                Assert.Contains("Logs: 4, valid: 4", st.textBox_Content.Text);
                DataDistributionFm dist = Get<DataDistributionFm>(st, "m_DistributionFm");
                Assert.Contains(dist.FLP_Node.Controls.Cast<Control>(), c => c.Name == "FLP_Node_Uniformity_RawDataMax");
                Chart chart = Get<Chart>(dist, "chart_NodePoint");
                // 30 points, one per node of the 6x5 profile.
                Assert.Equal(30, chart.Series["Maximun"].Points.Count);
                ListBox fail = Get<ListBox>(dist, "list_FailBox");
                Assert.Contains(fail.Items.Cast<object>(), i => i.ToString().EndsWith("Log_fail.csv"));

                // Ctrl+C on the fail list copies the log into the collect folder.
                string collect = Path.Combine(Environment.CurrentDirectory, "Collect");
                // The collect folder must exist, and its path is the static global the copy uses.
                Directory.CreateDirectory(collect);
                GBV.m_files_collection_path = collect;
                // The fail list's tab is made current before the item is selected and copied.
                Get<TabControl>(dist, "tabPage").SelectedTab = Get<TabPage>(dist, "tabPage_FailFileList");
                fail.SelectedIndex = fail.Items.Cast<object>().ToList().FindIndex(i => i.ToString().EndsWith("Log_fail.csv"));
                Call(dist, "CtrlCToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.True(File.Exists(Path.Combine(collect, "Log_fail.csv")));

                // Each average choice redraws from its own result set.
                foreach (RadioButton rd in new[] { st.rd_byblock, st.rd_byprofile, st.rd_bynode })
                {
                    // Checking each radio button triggers the redraw, and every result set still
                    // has 30 nodes.
                    rd.Checked = true;
                    Assert.Equal(30, chart.Series["Maximun"].Points.Count);
                }

                // Threshold edit: a max of 20 for every Win1 node fails every log.
                ((RadioButton)dist.FLP_Node.Controls["FLP_Node_Uniformity_Win1"]).Checked = true;
                // A max of 20 on every Win1 node makes all four logs fail; the list's first item
                // then counts them.
                Get<TextBox>(dist, "tb_node_max").Text = "20";
                Call(dist, "btn_SetNode_Click", null, EventArgs.Empty);
                Assert.Equal("Number of files: 4", fail.Items[0].ToString());

                main.Close();
            }
        }

        [Fact]
        public void Analysis_OfAFolderWithoutLogs_SaysSo()
        {
            using (MainForm main = Analyse(false))
            {
                // With an empty Logs folder the run still ends, so Analyse returns, but it reports
                // the error and leaves m_bAnalysisOK false.
                Assert.Contains("Error: The matched log was not found.", main.AnalysisFm.textBox_Content.Text);
                Assert.False(main.AnalysisFm.m_st.m_bAnalysisOK);
                main.Close();
            }
        }

        [Fact]
        public void SaveProfile_Report_P2PMax_AndMarginFiles()
        {
            using (MainForm main = Analyse(true))
            {
                StatisticsFm st = main.AnalysisFm;
                string dir = Environment.CurrentDirectory;

                // The content box text is the assertion message, so a failed save shows the tool's
                // own report.
                Assert.True(st.SaveProfile(Path.Combine(dir, "New.ini")), st.textBox_Content.Text);
                // (1000 + 1100 + 1200 + 1100) / 4 = 1100, then 1100 × 1.2 = 1320 and 1100 × 0.8 =
                // 880.
                string[] profile = File.ReadAllLines(Path.Combine(dir, "New.ini"));
                // Node (0,0) averages 1000, 1100, 1200 and 1100: edge limits +-20 %.
                Assert.StartsWith("0,1320,880,1;", profile.SkipWhile(l => l != "[Uniformity_RawData]").ElementAt(1));

                st.WriteReport(Path.Combine(dir, "Report.xlsx"));
                using (FileStream fs = File.OpenRead(Path.Combine(dir, "Report.xlsx")))
                {
                    // The workbook is opened with NPOI to count its sheets.
                    Assert.Equal(4, new XSSFWorkbook(fs).NumberOfSheets);
                }

                Call(st, "btn_P2PMax_Click", null, EventArgs.Empty);
                // The file name carries a suffix, so it is found by pattern; Single also asserts
                // that exactly one exists.
                string[] p2p = File.ReadAllLines(Directory.GetFiles(dir, "P2P_Max*.csv").Single());
                Assert.Contains(p2p, l => l.EndsWith("Log_fail.csv,59,"));

                // Margin is enabled around the call and switched off right after, since it is
                // shared static state.
                GBV.m_Margin.Enable = true;
                Call(st, "Show_MarginFiles");
                GBV.m_Margin.Enable = false;
                // At the 9 points the log farthest above each node's average is Log_3.
                Assert.Contains("Margin files by node (up limit): " + Path.Combine(dir, "Logs", "Log_3.csv"), st.textBox_Content.Text);
                main.Close();
            }
        }

        /// <summary>
        /// The report's short distribution takes a sixth of the largest short value as its bin
        /// width; below ten (a largest value of 30) the width is kept, not truncated to 0.
        /// </summary>
        [Fact]
        public void ShortDistribution_OfALargestValueUnder60_EndsWithItsBins()
        {
            BlockProcFunc bk;
            StatisticsFunc st = NewStatistics(out bk);
            // Only node 0 is set, with a largest value of 30, so the bin width is 30 / 6 = 5.
            st.m_Res_byNode[Enum_KeyName.Short_XSLK] = new Dictionary<int, NodeDesc> { { 0, new NodeDesc { dmax = 30 } } };
            ReportProcFunc report = new ReportProcFunc(st, bk);
            // Short_Proc runs on its own thread. If it has not ended within a second, it is
            // aborted and the test fails instead of hanging.
            System.Threading.Thread run = new System.Threading.Thread(() => Call(report, "Short_Proc", Enum_KeyName.Short_XSLK));
            run.Start();
            bool ended = run.Join(1000);
            if (!ended)
                run.Abort();
            Assert.True(ended);
            // m_result is an array of result sets, and index 0 holds the bins checked here.
            List<distribute> bins = Get<Dictionary<Enum_KeyName, List<distribute>>[]>(report, "m_result")[0][Enum_KeyName.Short_XSLK];
            // A width of 5 gives six bins from 0~5 to 26~30, then an open bin from 31.
            Assert.Equal("0~5 6~10 11~15 16~20 21~25 26~30 31~1000000", string.Join(" ", bins.Select(b => b.start + "~" + b.end)));
        }

        /// <summary>
        /// Each row of the report's short distribution is labelled by its Tx bin and shows Tx, Rx,
        /// then the "with Outlier" Tx and Rx proportions.
        /// </summary>
        [Fact]
        public void ShortDistribution_Report_ShowsTxAndRxInEveryRow()
        {
            BlockProcFunc bk;
            StatisticsFunc st = NewStatistics(out bk);
            st.m_Res_byNode[Enum_KeyName.Short_XSLK] = new Dictionary<int, NodeDesc> { { 0, new NodeDesc { dmax = 5 } } };
            ReportProcFunc report = new ReportProcFunc(st, bk);
            Dictionary<Enum_KeyName, List<distribute>>[] res = Get<Dictionary<Enum_KeyName, List<distribute>>[]>(report, "m_result");
            // Set 0 holds the Tx and Rx proportions and set 1 the with-Outlier ones. The Rx bins
            // end at 7, so a row labelled by its Rx bin would read 0 ~ 7.
            for (int j = 0; j < 2; j++)
            {
                res[j][Enum_KeyName.Short_XSLK] = new List<distribute> { new distribute { start = 0, end = 5, proportion = 1 + j }, new distribute { start = 6, end = 1000000, proportion = 3 + j } };
                res[j][Enum_KeyName.Short_YSLK] = new List<distribute> { new distribute { start = 0, end = 7, proportion = 5 + j }, new distribute { start = 8, end = 1000000, proportion = 7 + j } };
            }
            GBV.m_is_v3 = false;
            XSSFWorkbook wb = new XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sh = wb.CreateSheet("Report");
            Call(report, "Write_Short_Result", 0, sh);
            // Reads columns 1, 3, 4, 5 and 6 of the last two rows. The first row reads 1 %, 5 %, 2
            // %, 6 %: Tx and Rx from set 0, then Tx and Rx from set 1.
            Assert.Equal("0 ~ 5 1% 5% 2% 6%|>= 6 3% 7% 4% 8%", string.Join("|", new[] { sh.LastRowNum - 1, sh.LastRowNum }.Select(r => string.Join(" ", new[] { 1, 3, 4, 5, 6 }.Select(c => sh.GetRow(r).GetCell(c).StringCellValue)))));
        }

        /// <summary>
        /// The report's open distribution ends with an open bin from 101 % of the average up, so a
        /// sample at 150 % is counted in it.
        /// </summary>
        [Fact]
        public void OpenDistribution_CountsSamplesAbove110PercentInItsTopBin()
        {
            BlockProcFunc bk;
            StatisticsFunc st = NewStatistics(out bk);
            // Node 0's average is 100, so the samples 50, 105 and 150 are 50 %, 105 % and 150 % of
            // it.
            st.m_Res_byNode[Enum_KeyName.Open_Normal] = new Dictionary<int, NodeDesc> { { 0, new NodeDesc { davg = 100 } } };
            LogContent log = new LogContent { Pass_BeforeOutlier = true, isValidFile = true };
            // One log with a single row of three samples, matching the 3x1 channel count set
            // below.
            log.RawData_Set = new Dictionary<Enum_KeyName, List<List<double>>> { { Enum_KeyName.Open_Normal, new List<List<double>> { new List<double> { 50, 105, 150 } } } };
            st.m_AllLogs.Add("Log_1.csv", log);
            // Both globals are static and are set here because this test runs no analysis.
            GBV.m_avgtype = AvgType.ByNode;
            GBV.m_UsedThr = new Threshold { iChannelX = 3, iChannelY = 1, strOpenMinThr = "35%" };
            ReportProcFunc report = new ReportProcFunc(st, bk);
            Call(report, "Open_Proc");
            // Result set 1's last bin starts at 101, so 105 and 150 fall in it and mount is 2.
            distribute top = Get<Dictionary<Enum_KeyName, List<distribute>>[]>(report, "m_result")[1][Enum_KeyName.Open_Normal].Last();
            Assert.Equal("101~1000000: 2", top.start + "~" + top.end + ": " + top.mount);
        }

        /// <summary>
        /// Without a valid log the report's header table is empty, and each outlier fence still
        /// gets its own row below the status row.
        /// </summary>
        [Fact]
        public void Report_WithoutAValidLog_WritesEveryFenceRow()
        {
            using (MainForm main = Analyse(false))
            {
                // The report is still written to the run folder when no log is valid.
                main.AnalysisFm.WriteReport("Report.xlsx");
                using (FileStream fs = File.OpenRead("Report.xlsx"))
                {
                    NPOI.SS.UserModel.ISheet sh = new XSSFWorkbook(fs).GetSheetAt(0);
                    // Fence rows follow one another from row 12 by enum value, so column 10 of the
                    // last value's row must hold that value's description.
                    Fence_Define last = Enum.GetValues(typeof(Fence_Define)).Cast<Fence_Define>().Last();
                    Assert.Equal(Utility.GetDescriptionFromEnumValue(last), sh.GetRow(12 + (int)last).GetCell(10).StringCellValue);
                }
                main.Close();
            }
        }

        [Fact]
        public void Screens_ShowTheAnalysedLogs()
        {
            using (MainForm main = Analyse(true))
            {
                StatisticsFm st = main.AnalysisFm;
                ShowDataValFm show = Get<ShowDataValFm>(st, "m_ShowDataValFm");
                // One entry per analysed log.
                Assert.Equal(4, Get<ListBox>(show, "lb_NodeBox").Items.Count);

                OutliersFm outliers = Get<OutliersFm>(st, "m_OutliersFm");
                // Node 0 holds 1000, 1100, 1100 and 1200, whose median 1100 is the list's third
                // item.
                Assert.Equal("Median:1100", Get<ListBox>(outliers, "lb_NodeBox").Items[2].ToString());

                ChargeCurveFm charge = Get<ChargeCurveFm>(st, "m_ChargeCurveFm");
                Assert.Equal(new[] { "100", "50", "300" }, new[] { "tb_Start", "tb_Step", "tb_End" }.Select(t => Get<TextBox>(charge, t).Text));

                NoiseFreqFm noise = Get<NoiseFreqFm>(st, "m_NoiseFreqFm");
                Assert.NotEqual(0, noise.m_freqCvt.m_FreqRet[Enum_NoiseScanMode.Mutual_SW_Cap].data.Count);
                // Get_ScanMode selects the mutual scan mode and Update_DataSource refills the
                // settings screen before its formula box is read.
                noise.m_fm_Thr_Setting.Get_ScanMode(Enum_NoiseScanMode.Mutual_SW_Cap);
                noise.m_fm_Thr_Setting.Update_DataSource();
                Assert.StartsWith("1 Period  Freq : 30000", Get<TextBox>(noise.m_fm_Thr_Setting, "tb_formula").Text);

                Assert.NotNull(Get<GoldenComparisonFm>(st, "m_GoldenFm"));

                BlockSettingFm block = Get<BlockSettingFm>(st, "m_BlockSettingFm");
                // Nine blocks; the grid's blank new row is not counted.
                Assert.Equal(9, Get<DataGridView>(block, "GV_Block").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                main.Close();
            }
        }

        [Fact]
        public void BlockEditor_AddsABlock_AfterAModify()
        {
            using (MainForm main = Analyse(true))
            {
                BlockSettingFm block = Get<BlockSettingFm>(main.AnalysisFm, "m_BlockSettingFm");
                // Row 4 of the block grid is the one the Modify dialog edits.
                block.m_GV_RowIdx = 4;
                // The Modify dialog takes 18 %; the Add dialog's corners are typed as a user can
                // (only into enabled boxes; the start stays at node (1,1)), else it is cancelled.
                Timer answer = new Timer();
                answer.Interval = 50;
                answer.Tick += delegate
                {
                    // Only a visible block dialog is answered, and a tick without one returns at
                    // once.
                    UC_BlockFm fm = Application.OpenForms.OfType<UC_BlockFm>().FirstOrDefault(f => f.Visible);
                    if (fm == null)
                        return;
                    TextBox ex = Get<TextBox>(fm, "tb_x1"), ey = Get<TextBox>(fm, "tb_y1");
                    string thr = "18%";
                    // The Modify dialog is expected to come with its corners filled, so an empty
                    // tb_x1 marks the Add dialog.
                    if (ex.Text == "")
                    {
                        // A user cannot type into a disabled box, so the dialog is cancelled
                        // instead and the assertions below then fail.
                        if (!ex.Enabled || !ey.Enabled)
                        {
                            Get<Button>(fm, "btn_cancel").PerformClick();
                            return;
                        }
                        ex.Text = ey.Text = "3";
                        thr = "25%";
                    }
                    Get<TextBox>(fm, "tb_max").Text = Get<TextBox>(fm, "tb_min").Text = thr;
                    Get<Button>(fm, "btn_set").PerformClick();
                };
                answer.Start();
                // Each handler blocks while its dialog is open and the timer fills and sets it, so
                // Modify completes before Add starts.
                Call(block, "btn_modify_Click", null, EventArgs.Empty);
                Call(block, "btn_add_Click", null, EventArgs.Empty);
                answer.Stop();
                answer.Dispose();

                string file = Path.Combine(Environment.CurrentDirectory, "New.ini");
                Assert.True(main.AnalysisFm.SaveProfile(file));
                string[] profile = File.ReadAllLines(file);
                // With nine blocks already there, the added block is Area9, from (1,1) to (3,3).
                Assert.Contains("Area9=01,01,03,03", profile);
                // The raw-data line carries the modified row's 18 % and ends with the added
                // block's 25 %.
                Assert.Contains(profile, l => l.StartsWith("Uni_RawData=") && l.Contains("(18%,18%);") && l.EndsWith("(25%,25%);"));
                main.Close();
            }
        }

        [Fact]
        public void BlockEditor_StationGivesTheItemsBlocksItsThresholds_ProfileKeepsThem()
        {
            using (MainForm main = Analyse(true))
            {
                BlockSettingFm block = Get<BlockSettingFm>(main.AnalysisFm, "m_BlockSettingFm");
                DataGridView gv = Get<DataGridView>(block, "GV_Block");
                // choice is captured by the timer's delegate, so changing it between clicks picks
                // another button.
                string choice = "btn_profile";
                Timer answer = new Timer();
                answer.Interval = 50;
                answer.Tick += delegate
                {
                    foreach (SelectStationFm fm in Application.OpenForms.OfType<SelectStationFm>().Where(f => f.Visible).ToList())
                        Get<Button>(fm, choice).PerformClick();
                };
                answer.Start();
                Call(block, "btn_station_Click", null, EventArgs.Empty);
                // Keeping the profile leaves row 4 at its 15 %.
                Assert.Equal("15%", gv.Rows[4].Cells[3].Value.ToString());
                choice = "btn_st5";
                Call(block, "btn_station_Click", null, EventArgs.Empty);
                answer.Stop();
                answer.Dispose();

                string file = Path.Combine(Environment.CurrentDirectory, "New.ini");
                Assert.True(main.AnalysisFm.SaveProfile(file));
                // ST5: 25 % inside, 30 % on the edges and corners.
                Assert.Contains("Uni_RawData=(30%,30%);(30%,30%);(30%,30%);(30%,30%);(25%,25%);(30%,30%);(30%,30%);(30%,30%);(30%,30%);", File.ReadAllLines(file));
                main.Close();
            }
        }

        [Fact]
        public void OutlierFences_MedianOrQuartiles_AndEnableDropsTheOutlyingLog()
        {
            using (MainForm main = Analyse(true))
            {
                StatisticsFunc st = main.AnalysisFm.m_st;
                // Both flags are switched back off in finally, since the setting belongs to shared
                // static state.
                Outlier setting = GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax];
                // Node 0 (an edge) holds 1000, 1100, 1100, 1200; edge ratios are 20 %.
                OutliersFunc.Box_Plot plot = st.m_OLfunc.m_Ret_Outliers[Enum_KeyName.Uniformity_RawDataMax][0];
                // Before the algorithm is enabled the fences come from the median: 1100 × 0.8 =
                // 880 and 1100 × 1.2 = 1320.
                Assert.Equal(new[] { 1100d, 880, 1320 }, new[] { plot.Median, plot.LowerFence, plot.UpperFence });

                setting.OutlierAlgEnable = true;
                setting.Enable = true;
                try
                {
                    // Do_Outliers rebuilds m_Ret_Outliers, so the box plot is fetched again after
                    // it.
                    st.m_OLfunc.Do_Outliers(ref st.m_AllLogs);
                    plot = st.m_OLfunc.m_Ret_Outliers[Enum_KeyName.Uniformity_RawDataMax][0];
                    // Q1 1100, Q3 1200, IQR 100: fences 1100 - 20 and 1200 + 20.
                    Assert.Equal(new[] { 1100d, 1200, 1080, 1220 }, new[] { plot.Q1, plot.Q3, plot.LowerFence, plot.UpperFence });
                    // An update of the fences alone (the Outliers screen's Set) gives the same.
                    st.m_OLfunc.Update_Fence(Enum_KeyName.Uniformity_RawDataMax);
                    // The earlier plot reference is read, so Update_Fence has to update that same
                    // object.
                    Assert.Equal(new[] { 1080d, 1220 }, new[] { plot.LowerFence, plot.UpperFence });
                    // Only Log_1, whose 1000 lies below node 0's lower fence, is dropped; Log_fail's
                    // 4000 is itself the Q3 of the logs left at its node, so it stays inside.
                    Assert.Equal(new[] { "Log_1.csv" }, st.m_AllLogs.Where(l => !l.Value.isValidFile).Select(l => Path.GetFileName(l.Key)).ToArray());
                }
                finally
                {
                    setting.OutlierAlgEnable = false;
                    setting.Enable = false;
                }
                main.Close();
            }
        }

        [Fact]
        public void GoldenBias_IsTheNodeAverageAgainstTheGoldenAverage()
        {
            using (MainForm main = Analyse(true, "0,1000,-1,1;0,1000,-1,1;0,1000,-1,1;0,1000,-1,1;0,1000,-1,1;0,1000,-1,1;"))
            {
                StatisticsFm st = main.AnalysisFm;
                // Built fresh on the finished analysis and its block helper, rather than taken
                // from the tab's own m_GoldenFm.
                GoldenComparisonFm golden = new GoldenComparisonFm(st.m_st, st.m_st.m_Bkfunc, false);
                golden.Set_RadioIdx(Enum_KeyName.Uniformity_RawDataMax);
                // (1100 − 1000) / 1000 × 100 = 10 % for block 0.
                golden.Set_AvgType(AvgType.ByNode);
                // Block 0 is node (1,1): average 1100 against golden 1000.
                Assert.Equal(10d, golden.GetBias()[0]);
                // The returned array and m_bias must hold the same bias.
                Assert.Equal(10d, golden.m_bias[0]);
                main.Close();
            }
        }
    }
}
