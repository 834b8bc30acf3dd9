/*
 * Each test analyses the sample logs through StatisticsTabTests.Analyse, then works one helper of
 * the analysis form directly. Private members are reached through StatisticsTabTests.Call. The
 * main form is closed before the using block disposes it. The INI test alone works on a temporary
 * file of its own.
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
using Xunit;

namespace LogAnalysis.Tests
{
    /// <summary>
    /// The library's analysis helpers on the analysed sample logs (Data/Stat with the profile
    /// Data/Log/Test.ini): the block editor closed by its title bar, the golden chart's tool tip,
    /// the charge-curve suggestion without a valid log, the margin-file vote and the profile's
    /// section values.
    /// </summary>
    [Collection("WinForms")]
    public class AnalysisFuncTests
    {
        [Fact]
        public void BlockEditor_ClosedByItsTitleBar_ReturnsAsCancel()
        {
            using (MainForm main = StatisticsTabTests.Analyse(true))
            {
                BlockSettingFm block = StatisticsTabTests.Get<BlockSettingFm>(main.AnalysisFm, "m_BlockSettingFm");
                // Row index 4 is set first so the Modify click has a block row to edit.
                block.m_GV_RowIdx = 4;
                UC_BlockFm editor = null;
                // The dialog is closed as the title bar's close button does, with no SET or Cancel.
                Timer close = new Timer();
                close.Interval = 50;
                close.Tick += delegate
                {
                    editor = Application.OpenForms.OfType<UC_BlockFm>().FirstOrDefault(f => f.Visible);
                    if (editor != null)
                        editor.Close();
                };
                close.Start();
                // The click blocks until the editor closes; only then is the timer stopped and
                // disposed.
                StatisticsTabTests.Call(block, "btn_modify_Click", null, EventArgs.Empty);
                close.Stop();
                close.Dispose();

                Assert.NotNull(editor);
                // The private m_wait_next field records how the dialog ended; a close with neither
                // button must read _CANCEL.
                Assert.Equal("_CANCEL", typeof(UC_BlockFm).GetField("m_wait_next", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor).ToString());
                main.Close();
            }
        }

        [Fact]
        public void GoldenChart_ToolTipOfTheFirstPoint_ShowsThatPoint()
        {
            using (MainForm main = StatisticsTabTests.Analyse(true, "0,1000,-1,1;0,1000,-1,1;0,1000,-1,1;0,1000,-1,1;0,1000,-1,1;0,1000,-1,1;"))
            {
                StatisticsFm st = main.AnalysisFm;
                GoldenComparisonFm golden = new GoldenComparisonFm(st.m_st, st.m_st.m_Bkfunc, false);
                Series series = new Series();
                // Two points with different values, so the tip shows the handler used PointIndex 0
                // and not the other point.
                series.Points.Add(new DataPoint(0, 1100));
                series.Points.Add(new DataPoint(1, 1200));
                HitTestResult hit = new HitTestResult();
                hit.ChartElementType = ChartElementType.DataPoint;
                hit.Series = series;
                hit.PointIndex = 0;
                ToolTipEventArgs tip = new ToolTipEventArgs(0, 0, "", hit);
                StatisticsTabTests.Call(golden, "chart_NodePoint_GetToolTipText", golden, tip);
                // The x value appears as an integer and the y value with one decimal.
                Assert.Equal("location:0; value:1100.0", tip.Text);
                golden.Dispose();
                main.Close();
            }
        }

        [Fact]
        public void ChargeCurveSuggestion_WithoutAValidLog_IsZero()
        {
            using (MainForm main = StatisticsTabTests.Analyse(true))
            {
                StatisticsFunc st = main.AnalysisFm.m_st;
                // The charge-curve data must be present, so the zero below comes from the invalid
                // logs and not from empty data.
                Assert.NotEmpty(st.m_chargecurve_db);
                foreach (LogContent log in st.m_AllLogs.Values)
                    log.isValidFile = false;
                Assert.Equal(0, new ChargeCurveFunc(st).GetResult(5));
                main.Close();
            }
        }

        [Fact]
        public void MarginVote_KeepsTheFileWithFewestVotes()
        {
            using (MainForm main = StatisticsTabTests.Analyse(true))
            {
                GetMarginFilesFunc margin = new GetMarginFilesFunc(main.AnalysisFm.m_st);
                List<string> ret = new List<string>();
                Dictionary<string, int> votes = new Dictionary<string, int> { { "Log_1.csv", 3 }, { "Log_2.csv", 2 }, { "Log_3.csv", 1 } };
                Dictionary<string, double> values = new Dictionary<string, double> { { "Log_1.csv", 30 }, { "Log_2.csv", 20 }, { "Log_3.csv", 10 } };
                object[] args = { ret, votes, values };
                StatisticsTabTests.Call(margin, "Vote", args);
                // Votes 3, 2, 1 with values 30, 20, 10 give all three names, in that order.
                Assert.Equal(new[] { "Log_1.csv", "Log_2.csv", "Log_3.csv" }, (List<string>)args[0]);
                main.Close();
            }
        }

        [Fact]
        public void SectionValues_KeepEverythingAfterTheFirstEqualsSign()
        {
            // A unique temp file name keeps repeated or parallel runs from sharing the file.
            string file = Path.Combine(Path.GetTempPath(), "lat_" + Guid.NewGuid().ToString("N") + ".ini");
            // The Formula line's value holds a second equals sign; only the first one separates
            // key from value.
            File.WriteAllText(file, "[Note]\r\nFormula=a=b+c\r\nPlain=1\r\n");
            try
            {
                Assert.Equal(new[] { "a=b+c", "1" }, new INI_Tool_LAT(file).IniReadAllValues("Note"));
            }
            finally
            {
                // The file is deleted even when the assert fails.
                File.Delete(file);
            }
        }
    }
}
