using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LogAnalysis_Tool;
using LogAnalysis_Tool.Forms;
using LogAnalysisTool_Lib.Func;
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
    }
}
