using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CommonExt;
using CSharp_PlayBar;
using LogAnalysis_Tool.Forms;
using LogAnalysis_Tool.Func;
using LogAnalysisTool_Lib.Func;
using Xunit;

namespace LogAnalysis.Tests
{
    /// <summary>
    /// The CDC Statistics tab: folder choice, import of the recorded .cdc/.csv files, the
    /// distribution chart with Del, the 2-D grid, and the record reader.
    /// </summary>
    [Collection("WinForms")]
    public class CdcTabTests
    {
        static readonly string DataDir = Path.Combine(Path.GetDirectoryName(typeof(CdcTabTests).Assembly.Location), "Data");

        static T Get<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }

        static void Call(object obj, string name, params object[] args)
        {
            obj.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(obj, args);
        }

        static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Runs the tab's import on a folder as the Import button does and waits for the radio
        /// buttons that the end of the import lays out.
        /// </summary>
        static Cdc_StatisticsFm Import(string folder, bool cdc, bool recursive)
        {
            GBV.m_run_ui = true;
            Cdc_StatisticsFm fm = new Cdc_StatisticsFm(null, true);
            fm.MountMyForm(new Panel(), folder);
            Get<CheckBox>(fm, "check_cdc").Checked = !cdc;
            Get<CheckBox>(fm, "check_cdc").Checked = cdc;
            Get<CheckBox>(fm, "chk_recursive").Checked = recursive;
            Call(fm, "btn_Import_Click", null, EventArgs.Empty);
            Cdc_DistributionFm dist = Get<Cdc_DistributionFm>(fm, "m_CdcDistributionFm");
            Pump(() => dist.FLP_Node.Controls.Count != 0);
            return fm;
        }

        [Fact]
        public void ChooseFolder_WritesCdcLogPathBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "la_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(DataDir, "AnalyzerSetting.ini"), Path.Combine(dir, "config\\AnalyzerSetting.ini"));
            Environment.CurrentDirectory = dir;
            GBV.m_upper_path = "";
            string folder = Path.Combine(DataDir, "Cdc");
            Cdc_StatisticsFm fm = new Cdc_StatisticsFm(null, true);
            fm.MountMyForm(new Panel(), "");

            // The file dialog picks the folder: the name typed in it is dropped.
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += (s, e) =>
            {
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                if (dlg == null)
                    return;
                answer.Stop();
                List<Control> all = new List<Control>();
                for (int i = -1; i < all.Count; i++)
                    all.AddRange((i < 0 ? dlg : all[i]).Controls.Cast<Control>());
                all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = Path.Combine(folder, "Filename will be ignored");
                all.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            };
            answer.Start();
            Call(fm, "btn_AddPath_Click", null, EventArgs.Empty);

            Assert.Equal(folder, fm.text_DataPath.Text);
            Assert.Equal(folder, new INI_Tool_LAT("config\\AnalyzerSetting.ini").IniReadValue("Tool_Setting", "CDC_Log_Path", ""));
        }

        [Fact]
        public void Import_ReadsRecordsOfTheFolder_AndKeepsTheCommonPanel()
        {
            string folder = Path.Combine(DataDir, "Cdc");
            Cdc_StatisticsFm fm = Import(folder, true, false);
            CdcFunc func = Get<CdcFunc>(fm, "m_CdcFunc");

            // Three top-level .cdc files; the 6x3 one is not the common panel and is kept out.
            Assert.Equal(3, fm.listBox_Files.Items.Count);
            Assert.Equal(new[] { true, true, false }, func.m_AllLogs.OrderBy(k => k.Key).Select(k => k.Value.isValidFile));
            Assert.Equal("4", Get<TextBox>(fm, "tb_chx").Text);
            Assert.Equal(new[] { "Mutual", "Self_X", "Self_Y" }, Get<Cdc_DistributionFm>(fm, "m_CdcDistributionFm").FLP_Node.Controls.Cast<Control>().Select(c => c.Name));

            // The .csv records, with subfolders.
            fm = Import(folder, false, true);
            func = Get<CdcFunc>(fm, "m_CdcFunc");
            Assert.Equal(4, fm.listBox_Files.Items.Count);
            Assert.Equal(3, func.m_AllLogs.Values.Count(l => l.isValidFile));

            // A folder that holds no record lists nothing and lays out no view.
            GBV.m_run_ui = true;
            Cdc_StatisticsFm none = new Cdc_StatisticsFm(null, true);
            none.MountMyForm(new Panel(), Path.Combine(DataDir, "CdcNone"));
            Call(none, "bw_DoWorkReadAllFiles", null, null);
            Call(none, "bw_WorkerCompleted_ReadAllFiles", null, null);
            Assert.Empty(none.listBox_Files.Items);
            Assert.Empty(Get<CdcFunc>(none, "m_CdcFunc").m_loginfo_db);
        }

        /// <summary>
        /// Import with an empty path box warns and clears the tab; the views' radio buttons are
        /// laid out again, for no log, without an exception on the UI thread.
        /// </summary>
        [Fact]
        public void Import_WithAnEmptyPath_WarnsAndClearsTheViews()
        {
            Cdc_StatisticsFm fm = Import(Path.Combine(DataDir, "Cdc"), true, false);
            fm.text_DataPath.Text = "";
            Exception thrown = null;
            System.Threading.ThreadExceptionEventHandler record = (s, e) => thrown = e.Exception;
            Application.ThreadException += record;
            LogToolTests.ClickAnswering(fm, "btn_Import_Click", null);
            Application.ThreadException -= record;
            Assert.Null(thrown);
            Assert.Empty(fm.listBox_Files.Items);
            Assert.Empty(Get<Cdc_DistributionFm>(fm, "m_CdcDistributionFm").FLP_Node.Controls);
            Assert.Empty(Get<Cdc_2DimFm>(fm, "m_Cdc2DimFm").FLP_ShowData.Controls);
        }

        /// <summary>
        /// A record that cannot be read (here held open by another) is left out, and the import
        /// still ends with the others listed and the views laid out.
        /// </summary>
        [Fact]
        public void Import_LeavesOutALockedRecord()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cdc_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(DataDir, "Cdc"), "*.cdc"))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            using (new FileStream(Path.Combine(dir, "2026_01_05_10_00_00.cdc"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Cdc_StatisticsFm fm = Import(dir, true, false);
                Assert.Equal(2, fm.listBox_Files.Items.Count);
            }
        }

        [Fact]
        public void Distribution_ChartsEveryNode_AndDelMarksAFileInvalid()
        {
            Cdc_StatisticsFm fm = Import(Path.Combine(DataDir, "Cdc"), true, false);
            CdcFunc func = Get<CdcFunc>(fm, "m_CdcFunc");
            Cdc_DistributionFm dist = Get<Cdc_DistributionFm>(fm, "m_CdcDistributionFm");

            // Mutual is shown first: one point per node, and the Avg line of the by-file averages.
            Assert.Equal(12, dist.chart_NodePoint.Series["Maximun"].Points.Count);
            Series avg = dist.chart_NodePoint.Series["Avg"];
            Assert.Equal(func.m_NodeRet[Enum_CdcName.Mutual][(int)enDF._Avg][5].davg, avg.Points[5].YValues[0]);

            dist.ListFiletoBox();
            ListBox box = dist.lb_NodeBox;
            int line = Enumerable.Range(0, box.Items.Count).First(i => box.Items[i].ToString().Contains("2026_01_05_11_00_00.cdc"));
            box.SelectedIndex = line;
            fm.DeleteBoxItem(box, new KeyEventArgs(Keys.Delete));

            Assert.False(func.m_AllLogs.Single(k => k.Key.EndsWith("2026_01_05_11_00_00.cdc")).Value.isValidFile);
            Assert.DoesNotContain(box.Items.Cast<object>(), i => i.ToString().Contains("2026_01_05_11_00_00.cdc"));
        }

        [Fact]
        public void GridView_ShowsTheNodeValuesOnTheirCells()
        {
            Cdc_StatisticsFm fm = Import(Path.Combine(DataDir, "Cdc"), true, false);
            CdcFunc func = Get<CdcFunc>(fm, "m_CdcFunc");
            Cdc_2DimFm grid = Get<Cdc_2DimFm>(fm, "m_Cdc2DimFm");
            Steema.TeeChart.Styles.ColorGrid cg = Get<Steema.TeeChart.Styles.ColorGrid>(Get<TeeChartShow_Fm>(grid, "m_teechart"), "colorGrid_2D");

            // Mutual by file: 4 x 3 cells, cell (2, 3) holds node 9's average.
            Assert.Equal(12, cg.Count);
            Assert.Equal(2, cg.XValues[9]);
            Assert.Equal(3, cg.ZValues[9]);
            Assert.Equal(func.m_NodeRet[Enum_CdcName.Mutual][(int)enDF._Avg][9].davg, cg.YValues[9]);

            // A grid cell lists the file values of its node.
            grid.ListFiletoBox(2, 3);
            Assert.Equal(3, grid.lb_NodeBox.Items.Count);

            // Max shows the node maxima; a click in the file list turns the grid back to Avg.
            Get<RadioButton>(grid, "rd_max").Checked = true;
            Assert.Equal(func.m_NodeRet[Enum_CdcName.Mutual][(int)enDF._Avg][9].dmax, cg.YValues[9]);
            Call(grid, "lb_NodeBox_MouseClick", null, null);
            Assert.True(Get<RadioButton>(grid, "rd_avg").Checked);
            Assert.Equal(func.m_NodeRet[Enum_CdcName.Mutual][(int)enDF._Avg][9].davg, cg.YValues[9]);
        }

        static CDC_Replay Load(string name, string text)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(file, text);
            CDC_Replay rp = new CDC_Replay();
            rp.m_AllLogs.Add(file, new CdcLogContent());
            rp.m_AllLogs[file].m_idx = rp.Buffer_Init();
            if (file.EndsWith(".cdc")) rp.Load_RecordFile_CDC(file);
            else rp.Load_RecordFile_CSV(file);
            return rp;
        }

        [Fact]
        public void Reader_GroupsRecordsIntoFrames_AndTurnsSwappedRecordsBack()
        {
            CDC_Replay rp = Load("pen.1.csv",
                "7=2326;\r\n8=3;\r\n9=2;\r\n12=0;\r\n" +
                "F=7;T=0;D=0;X=3;Y=2;S=0;V=1,2,3,4,5,6;\r\nF=7;T=0;D=3;X=3;Y=2;S=0;V=10,11,12,13,14,15;\r\n" +
                "F=7;T=0;D=4;X=2;Y=3;S=1;V=20,21,22,23,24,25;\r\n" +
                "F=8;T=16;D=0;X=3;Y=2;S=0;V=7,8,9,10,11,12;\r\n");
            CDC_Replay.PlayBar_Var bar = rp.LocalVariable._PlayBar_VAR[0];

            Assert.True(rp.m_AllLogs.Values.Single().isValidFile);
            Assert.Equal(new[] { 7, 8 }, bar.PlayBar_Frame_New.Select(f => f.FrameNo));
            Assert.Equal(6, bar.PlayBar_Frame_New[0].AA_Mutual[2, 1]);
            Assert.Equal(11, bar.PlayBar_Frame_New[1].AA_Mutual[1, 1]);
            // Pen Y was written channel by channel (3 terms each); it is kept term by term.
            Assert.Equal(new short[] { 20, 23, 21, 24, 22, 25 }, bar.PlayBar_Frame_New[0].Record_PenData[enPenCDC._Y]);
            Assert.Equal(3, bar.cdcinfo.iPenTermsCol);
            Assert.Equal(2, bar.cdcinfo.iPenTermsRow);
            Assert.Equal(enCDCSMStyle.Mutual | enCDCSMStyle.Pen, bar.cdcinfo.CDC_Data_Style);
            Assert.Equal("2326", bar.cdcinfo.sMCU);
        }

        [Fact]
        public void Reader_KeepsUnreadableRecordsInvalid()
        {
            // A record with fewer values than x*y.
            Assert.False(Load("short.cdc", "8=2;\r\n9=2;\r\nF=1;T=0;D=0;X=2;Y=2;S=0;V=1,2,3;\r\n").m_AllLogs.Values.Single().isValidFile);
            // No channel size in the header.
            Assert.False(Load("nohead.cdc", "7=2326;\r\nF=1;T=0;D=0;X=2;Y=2;S=0;V=1,2,3,4;\r\n").m_AllLogs.Values.Single().isValidFile);
            Assert.True(Load("good.cdc", "8=2;\r\n9=2;\r\nF=1;T=0;D=0;X=2;Y=2;S=0;V=1,2,3,4;\r\n").m_AllLogs.Values.Single().isValidFile);
        }
    }
}
