using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonExt;
using Xunit;
using static ITS_Studio.Tests.JobTests;

namespace ITS_Studio.Tests
{
    /// <summary>
    /// The sensor-test settings' save: an edit reaches the profile, a save keeps what nobody edited.
    /// </summary>
    [Collection("ITS_Studio")]
    public class SettingsSaveTests
    {
        static SensorTest_Setting Open(string profile)
        {
            ITS_Tool main = Site.StartMainWindow(profile);
            SensorTest_Setting fm = null;
            Site.Answering(() => { fm = main.LoadSensorTestSetting(); fm.Show(); Application.DoEvents(); });
            return fm;
        }

        static void Page(SensorTest_Setting fm, TestItemNameDefine item)
        {
            Site.Answering(() => typeof(SensorTest_Setting).GetMethod("ShowSpecOnUI", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fm, new object[] { item }));
        }

        static void Edit(DataGridView grid, string name, object value)
        {
            Site.Answering(() => grid.Rows.Cast<DataGridViewRow>().Single(r => name.Equals(r.Cells[0].Value)).Cells[1].Value = value);
        }

        [Fact]
        public void SpecGridEdits_ReachTheSavedProfile()
        {
            string dir = Site.NewRunFolder();
            string profile = dir + "Profile.ini";
            File.AppendAllText(profile, "[Short_Test]\r\nEnable=True\r\nTX_Skip=0\r\n");
            SensorTest_Setting fm = Open(profile);
            Page(fm, TestItemNameDefine.enShortTest);
            Edit(Site.F<DataGridView>(fm, "dgvShortTestSPEC"), "TX_Skip", 3);
            Page(fm, TestItemNameDefine.enOpenTest);
            Edit(Site.F<DataGridView>(fm, "dgvRawDataSPEC"), "ST_Open_ShortCntLimit", 7);

            Site.Click(fm, "ToolStripMenuItem_SaveProfile");
            Assert.Equal("3", Key(profile, "Short_Test", "TX_Skip"));
            Assert.Equal("7", Key(profile, "Open_Test", "ST_Open_ShortCntLimit"));
        }

        [Fact]
        public void SaveWithoutEdits_KeepsTheValues()
        {
            string dir = Site.NewRunFolder();
            string profile = dir + "Profile.ini";
            File.WriteAllText(profile, File.ReadAllText(profile).Replace("Uniformity_Win1_Max_Threshold_Tolerance=10", "Uniformity_Win1_Max_Threshold_Tolerance=12"));
            SensorTest_Setting fm = Open(profile);
            TreeView tree = Site.F<TreeView>(fm, "treeView_MainSettings");
            Site.Answering(() => tree.SelectedNode = tree.Nodes[2]);
            Assert.Equal("tpReport", Site.F<TabControl>(fm, "tbSPEC_Settings").SelectedTab.Name);

            Site.Click(fm, "ToolStripMenuItem_SaveProfile");
            Assert.Equal("12", Key(profile, "Uniformity_Test", "Uniformity_Win1_Max_Threshold_Tolerance"));
            Assert.Equal("1", Key(profile, "Report", "MPResult_Number"));
            Assert.Equal("0", Key(profile, "Report", "Barcode_Length"));
            Assert.Equal("1", Key(profile, "Report", "ReportFileRule"));
            Assert.Equal("", Key(profile, "Report", "RuleNamePath"));
        }
    }
}
