/*
 * Checks the save path of the sensor-test settings through three helpers. Open starts the main
 * window on a profile and loads the settings form. Page shows one test item's spec page through
 * the private ShowSpecOnUI, and Edit changes the grid row found by its name. Each test first
 * changes the run folder's Profile.ini, then edits the form or leaves it alone, saves, and reads
 * the file back with JobTests.Key.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonExt;
using LogAnalysisTool_Lib.Forms;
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
            // Answering wraps the load so messages raised while the profile is read don't stop the
            // test.
            Site.Answering(() => { fm = main.LoadSensorTestSetting(); fm.Show(); Application.DoEvents(); });
            return fm;
        }

        static void Page(SensorTest_Setting fm, TestItemNameDefine item)
        {
            Site.Answering(() => typeof(SensorTest_Setting).GetMethod("ShowSpecOnUI", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fm, new object[] { item }));
        }

        static void Edit(DataGridView grid, string name, object value)
        {
            // Single throws unless exactly one row's first cell equals the name as a string. The
            // new value goes into that row's second cell.
            Site.Answering(() => grid.Rows.Cast<DataGridViewRow>().Single(r => name.Equals(r.Cells[0].Value)).Cells[1].Value = value);
        }

        [Fact]
        public void SpecGridEdits_ReachTheSavedProfile()
        {
            string dir = Site.NewRunFolder();
            string profile = dir + "Profile.ini";
            // TX_Skip starts at 0, so a saved 3 can only come from the edit.
            File.AppendAllText(profile, "[Short_Test]\r\nEnable=True\r\nTX_Skip=0\r\n");
            SensorTest_Setting fm = Open(profile);
            Page(fm, TestItemNameDefine.enShortTest);
            Edit(Site.F<DataGridView>(fm, "dgvShortTestSPEC"), "TX_Skip", 3);
            // Moving to another page before saving shows that an edit survives leaving its page.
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
            // The tolerance is raised from 10 to 12 on disk, so a save that rewrote defaults would
            // bring 10 back.
            File.WriteAllText(profile, File.ReadAllText(profile).Replace("Uniformity_Win1_Max_Threshold_Tolerance=10", "Uniformity_Win1_Max_Threshold_Tolerance=12"));
            SensorTest_Setting fm = Open(profile);
            TreeView tree = Site.F<TreeView>(fm, "treeView_MainSettings");
            // Nodes[2] opens the report page, and the save follows with no grid edited.
            Site.Answering(() => tree.SelectedNode = tree.Nodes[2]);
            Assert.Equal("tpReport", Site.F<TabControl>(fm, "tbSPEC_Settings").SelectedTab.Name);

            Site.Click(fm, "ToolStripMenuItem_SaveProfile");
            Assert.Equal("12", Key(profile, "Uniformity_Test", "Uniformity_Win1_Max_Threshold_Tolerance"));
            Assert.Equal("1", Key(profile, "Report", "MPResult_Number"));
            Assert.Equal("0", Key(profile, "Report", "Barcode_Length"));
            Assert.Equal("1", Key(profile, "Report", "ReportFileRule"));
            Assert.Equal("", Key(profile, "Report", "RuleNamePath"));
        }

        [Fact]
        public void BlockEditors_OpenedByTheMainWindowsButton_ModifiedThresholdsAreSaved()
        {
            string dir = Site.NewRunFolder();
            string profile = dir + "Profile.ini";
            // MicroOpen_Test is enabled so its item appears in the flow branch that modify
            // searches.
            File.WriteAllText(profile, File.ReadAllText(profile).Replace("[MicroOpen_Test]\r\n", "[MicroOpen_Test]\r\nEnable=True\r\n"));
            ITS_Tool main = Site.StartMainWindow(profile);
            // The Modify dialog gets the typed limits (RawData's max and min, else one threshold).
            string[] typed = null;
            // Ticks every 50 ms for the whole run, filling each visible Modify dialog from typed.
            // It is not stopped inside its tick, so it answers all three dialogs.
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += delegate
            {
                UC_BlockFm uc = Application.OpenForms.OfType<UC_BlockFm>().FirstOrDefault(f => f.Visible);
                if (uc == null)
                    return;
                // Two values mean a max and min pair; one value means a single threshold.
                Site.F<TextBox>(uc, typed.Length == 2 ? "tb_max" : "tb_thr").Text = typed[0];
                if (typed.Length == 2)
                    Site.F<TextBox>(uc, "tb_min").Text = typed[1];
                Site.F<Button>(uc, "btn_set").PerformClick();
            };
            Action<string, string, string[]> modify = (item, radio, values) =>
            {
                TreeView tree = Site.F<TreeView>(main.fmSensorTestSetting, "treeView_MainSettings");
                tree.SelectedNode = tree.Nodes[1].Nodes.Cast<TreeNode>().First(n => n.Text == item);
                // Selecting the item opens one block-setting form; Single fails if none or several
                // are open.
                BlockSettingFm block = Application.OpenForms.OfType<BlockSettingFm>().Single();
                Site.F<FlowLayoutPanel>(block, "panel_radio").Controls.OfType<RadioButton>().Single(r => r.Name == radio).PerformClick();
                // OnCellClick is protected, so it is called by reflection on cell (0, 4). Row 4 is
                // the fifth of the nine blocks, the entry each expected list changes.
                typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Site.F<DataGridView>(block, "GV_Block"), new object[] { new DataGridViewCellEventArgs(0, 4) });
                // typed is set before the click because the Modify dialog opens during
                // PerformClick, and the answer timer reads typed then.
                typed = values;
                Site.F<Button>(block, "btn_modify").PerformClick();
            };
            // The edits are made while the settings are open, modal or not; then they are closed.
            bool done = false;
            Timer drive = new Timer { Interval = 100 };
            drive.Tick += delegate
            {
                // Stopping first makes this run once, even though its own work pumps messages.
                drive.Stop();
                modify("Uniformity_Test", "Uniformity_Win1", new[] { "150" });
                modify("Uniformity_Test", "Uniformity_RawDataMax", new[] { "25%", "18%" });
                modify("MicroOpen_Test", "MicroOpen_RXDelta", new[] { "170" });
                Site.F<ToolStripMenuItem>(main.fmSensorTestSetting, "ToolStripMenuItem_SaveProfile").PerformClick();
                main.fmSensorTestSetting.Close();
                done = true;
            };
            answer.Start();
            drive.Start();
            // WaitFor keeps Answering from returning until done is set. That covers both cases:
            // the click shows the settings modally and returns only after the close, or it returns
            // at once.
            Site.Answering(() => { main.btnSensorTestSetting.PerformClick(); Site.WaitFor(() => done, 30); });
            answer.Stop();
            // The fifth of nine entries is 150 and the others keep 200; the raw-data list likewise
            // has (25%,18%) fifth.
            Assert.Equal("200;200;200;200;150;200;200;200;200;", Key(profile, "Block_TH", "Uni_Win1"));
            Assert.Equal("(20%,20%);(20%,20%);(20%,20%);(20%,20%);(25%,18%);(20%,20%);(20%,20%);(20%,20%);(20%,20%);", Key(profile, "Block_TH", "Uni_RawData"));
            Assert.Equal("200;200;200;200;170;200;200;200;200;", Key(profile, "Block_TH", "MicroRx"));
        }
    }
}
