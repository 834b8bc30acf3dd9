using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LogAnalysis_Tool;
using LogAnalysis_Tool.Forms;
using LogAnalysisTool_Lib.Func;
using Steema.TeeChart.Styles;
using Xunit;

namespace LogAnalysis.Tests
{
    /// <summary>
    /// The Log Statistics tab's screens, on the analysis of StatisticsTabTests.Analyse.
    /// </summary>
    [Collection("WinForms")]
    public class StatisticsScreensTests
    {
        /// <summary>
        /// CMML_max (Open_Avg) fails at or below the node's limit, as its chart draws it red.
        /// </summary>
        [Fact]
        public void FailList_OfCmmlMax_ListsTheLogsAtOrBelowTheLimit()
        {
            using (MainForm main = StatisticsTabTests.Analyse(true))
            {
                DataDistributionFm dist = StatisticsTabTests.Get<DataDistributionFm>(main.AnalysisFm, "m_DistributionFm");
                ListBox fail = StatisticsTabTests.Get<ListBox>(dist, "list_FailBox");
                fail.Items.Clear();
                dist.m_RadioIdx = Enum_KeyName.Open_Avg;
                string[] logs = main.AnalysisFm.m_st.m_AllLogs.Keys.OrderBy(k => k).ToArray();
                List<LogList> values = new List<LogList>
                {
                    new LogList { full_fn = logs[0], tp_idx = 0, dVal = 1200 },
                    new LogList { full_fn = logs[1], tp_idx = 1, dVal = 1000 },
                    new LogList { full_fn = logs[2], tp_idx = 2, dVal = 900 },
                };
                StatisticsTabTests.Call(dist, "GetFailFiles", values, new NodeDesc { dmax = 1000 });
                Assert.Equal(new[] { "TP[1]", "TP[2]" }, fail.Items.Cast<object>().Select(i => i.ToString().Split(',')[0]));
                main.Close();
            }
        }

        /// <summary>
        /// The noise scan's log lists in the dual-dump mode: a double-click opens a log whose name
        /// holds a space and a comma, and both lists follow the data type.
        /// </summary>
        [Fact]
        public void NoiseLists_OpenALogOfAnyName_AndFollowTheDataType()
        {
            using (MainForm main = StatisticsTabTests.Analyse(true))
            {
                StatisticsFm st = main.AnalysisFm;
                File.Copy(Path.Combine(st.text_DataPath.Text, "Log_2.csv"), Path.Combine(st.text_DataPath.Text, "Log 2,b.csv"));
                StatisticsTabTests.Call(st, "btn_Run_Click", null, EventArgs.Empty);
                DateTime end = DateTime.Now.AddSeconds(60);
                while (GBV.m_running && DateTime.Now < end)
                    Application.DoEvents();
                NoiseFreqFm noise = StatisticsTabTests.Get<NoiseFreqFm>(st, "m_NoiseFreqFm");
                StatisticsTabTests.Get<ComboBox>(noise, "cb_type").SelectedItem = "Short_Dump";
                // PostIdle 20 on each dump's chart.
                StatisticsTabTests.Call(noise, "m_tChart_NoiseFre_ClickSeries", null, StatisticsTabTests.Get<Bar>(noise, "SeriesBar"), 2, null);
                StatisticsTabTests.Call(noise, "m_tChart_NoiseFre_ClickSeries", null, StatisticsTabTests.Get<Bar>(noise, "bar_Dump2"), 2, null);
                ListBox list = StatisticsTabTests.Get<ListBox>(noise, "nb_list");

                list.SelectedIndex = list.Items.Cast<object>().ToList().FindIndex(i => i.ToString().EndsWith("Log 2,b.csv"));
                StatisticsTabTests.Call(noise, "ListBox_MouseDoubleClick", list, null);
                Assert.Contains("[Noise_Frequency_Scan]", st.textBox_Content.Text);

                // Average for data type: Dump2's list shows averages too (Log_fail's 25, not 30).
                StatisticsTabTests.Get<RadioButton>(noise, "rb_Avg").Checked = true;
                Assert.StartsWith("25,", StatisticsTabTests.Get<ListBox>(noise, "nb_list1").Items[1].ToString());
                main.Close();
            }
        }
    }
}
