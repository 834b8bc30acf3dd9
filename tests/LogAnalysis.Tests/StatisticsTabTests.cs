using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using LogAnalysis_Tool;
using LogAnalysis_Tool.Forms;
using LogAnalysisTool_Lib.Func;
using Xunit;

namespace LogAnalysis.Tests
{
    /// <summary>
    /// The Log Statistics tab: the analysis (Ctrl+F5) with its distribution screen, a folder
    /// without logs, and the outlier fences. Logs: Data/Log/Logs (three good ones
    /// and one with a ',,,,' line) plus Data/Stat/Log_fail.csv, whose node (2,2) is 4000.
    /// </summary>
    [Collection("WinForms")]
    public class StatisticsTabTests
    {
        static readonly string DataDir = Path.Combine(Path.GetDirectoryName(typeof(StatisticsTabTests).Assembly.Location), "Data");

        static T Get<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }

        static object Call(object obj, string name, params object[] args)
        {
            return obj.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(obj, args);
        }

        /// <summary>
        /// Lays out a run folder as the tool's own, opens the main window as Program.Main does and
        /// runs the analysis of the log folder with Ctrl+F5 on the Log Statistics tab.
        /// </summary>
        static MainForm Analyse(bool withLogs, string golden = null)
        {
            string dir = Path.Combine(Path.GetTempPath(), "las_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Logs"));
            File.Copy(Path.Combine(DataDir, "AnalyzerSetting.ini"), Path.Combine(dir, "config\\AnalyzerSetting.ini"));
            File.Copy(Path.Combine(DataDir, "Log", "Test.ini"), Path.Combine(dir, "Test.ini"));
            if (golden != null)
                File.AppendAllText(Path.Combine(dir, "Test.ini"), "\r\n[Uniformity_Golden]\r\n" + string.Concat(Enumerable.Repeat(golden + "\r\n", 5)));
            if (withLogs)
            {
                foreach (string f in Directory.GetFiles(Path.Combine(DataDir, "Log", "Logs")).Concat(Directory.GetFiles(Path.Combine(DataDir, "Stat"))))
                    File.Copy(f, Path.Combine(dir, "Logs", Path.GetFileName(f)));
            }
            File.Copy(typeof(MainForm).Assembly.Location, Path.Combine(dir, "LogAnalysis_Tool.exe"));
            Environment.CurrentDirectory = dir;
            GBV.m_upper_path = "";
            GBV.m_AssignProfile = false;
            GBV.m_run_ui = true;
            GBV.m_running = false;

            MainForm main = new MainForm();
            main.Show();
            Application.DoEvents();
            StatisticsFm st = main.AnalysisFm;
            st.text_DataPath.Text = Path.Combine(dir, "Logs");
            GBV.histroy_profile = Path.Combine(dir, "Test.ini");
            st.chk_referProfile.Checked = true;
            main.tabCtrl.SelectedTab = main.tabCtrl.TabPages["tabStatistics"];
            Message hotkey = Message.Create(main.Handle, HotKey.WM_HOTKEY, (IntPtr)103, IntPtr.Zero);
            object[] args = { hotkey };
            typeof(MainForm).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, args);
            DateTime end = DateTime.Now.AddSeconds(60);
            while (GBV.m_running && DateTime.Now < end)
            {
                // Message boxes the run raises are confirmed as a user does.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    ((Button[])open.GetType().GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open))[0].PerformClick();
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.False(GBV.m_running);
            return main;
        }

        [Fact]
        public void Analysis_ChartsEveryNode_AndListsTheFailingLog()
        {
            using (MainForm main = Analyse(true))
            {
                StatisticsFm st = main.AnalysisFm;
                Assert.Contains("Logs: 5, valid: 4", st.textBox_Content.Text);
                DataDistributionFm dist = Get<DataDistributionFm>(st, "m_DistributionFm");
                Assert.Contains(dist.FLP_Node.Controls.Cast<Control>(), c => c.Name == "FLP_Node_Uniformity_RawDataMax");
                Chart chart = Get<Chart>(dist, "chart_NodePoint");
                Assert.Equal(30, chart.Series["Maximun"].Points.Count);
                ListBox fail = Get<ListBox>(dist, "list_FailBox");
                Assert.Contains(fail.Items.Cast<object>(), i => i.ToString().EndsWith("Log_fail.csv"));

                main.Close();
            }
        }

        [Fact]
        public void Analysis_OfAFolderWithoutLogs_SaysSo()
        {
            using (MainForm main = Analyse(false))
            {
                Assert.Contains("Error: ", main.AnalysisFm.textBox_Content.Text);
                Assert.False(main.AnalysisFm.m_st.m_bAnalysisOK);
                main.Close();
            }
        }

        [Fact]
        public void OutlierFences_MedianOrQuartiles_AndEnableDropsTheOutlyingLog()
        {
            using (MainForm main = Analyse(true))
            {
                StatisticsFunc st = main.AnalysisFm.m_st;
                Outlier setting = GBV.m_OutlierSetting[Enum_KeyName.Uniformity_RawDataMax];
                // Node 0 (an edge) holds 1000, 1100, 1100, 1200; edge ratios are 20 %.
                OutliersFunc.Box_Plot plot = st.m_OLfunc.m_Ret_Outliers[Enum_KeyName.Uniformity_RawDataMax][0];
                Assert.Equal(new[] { 1100d, 880, 1320 }, new[] { plot.Median, plot.LowerFence, plot.UpperFence });

                setting.OutlierAlgEnable = true;
                setting.Enable = true;
                try
                {
                    st.m_OLfunc.Do_Outliers(ref st.m_AllLogs);
                    plot = st.m_OLfunc.m_Ret_Outliers[Enum_KeyName.Uniformity_RawDataMax][0];
                    // Q1 1100, Q3 1200, IQR 100: fences 1100 - 20 and 1200 + 20.
                    Assert.Equal(new[] { 1100d, 1200, 1080, 1220 }, new[] { plot.Q1, plot.Q3, plot.LowerFence, plot.UpperFence });
                    Assert.False(st.m_AllLogs.Single(l => l.Key.EndsWith("Log_fail.csv")).Value.isValidFile);
                }
                finally
                {
                    setting.OutlierAlgEnable = false;
                    setting.Enable = false;
                }
                main.Close();
            }
        }

    }
}
