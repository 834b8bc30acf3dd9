/*
 * Drives the ITS_Studio main window and its forms as a user would, then checks what each job left
 * behind: the device globals in UI_GBV.mDev[0], the instrument settings file that Instrument
 * parses, or the profile INI files that Key reads. Each window test calls Site.NewRunFolder before
 * Site.StartMainWindow, then reaches controls by name and calls private handlers through
 * reflection where no public path exists. Settings edits are wrapped in Site.Answering, and one
 * dialog is answered from a timer. The xUnit collection attribute keeps these tests from running
 * in parallel with others in the same collection, which matters because UI_GBV and the open forms
 * are process-wide state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonExt;
using ITS_Studio.AllForms;
using ITS_Studio.AllForms.PanelTest;
using Sunny.UI;
using Xunit;

namespace ITS_Studio.Tests
{
    /// <summary>
    /// The program's jobs from its main window, against the touch-controller stand-in
    /// (touchdev.ini: ILI2901, V6, 40 x 24) and the function-generator stand-in behind visa32.
    /// </summary>
    [Collection("ITS_Studio")]
    public class JobTests
    {
        /// <summary>
        /// Path of the instrument's settings file, kept beside the test assembly; every Instrument
        /// call reads it fresh from disk, so each check sees the latest write.
        /// </summary>
        static readonly string VisaState = Path.Combine(Path.GetDirectoryName(typeof(JobTests).Assembly.Location), "visa32.ini.state");

        static Dictionary<string, string> Instrument()
        {
            // Only lines holding a tab count: the key is the text before the first tab and the
            // value the text after it, up to any second tab. For example, "SOUR1:FREQ\t200000"
            // gives key SOUR1:FREQ and value "200000". Values stay strings, so the tests compare
            // "3V" and not 3. A key that appears twice makes ToDictionary throw.
            return File.ReadAllLines(VisaState).Where(l => l.Contains('\t')).ToDictionary(l => l.Split('\t')[0], l => l.Split('\t')[1]);
        }

        [Fact]
        public void MainWindow_OpensAndConnectsTheDevice()
        {
            Site.NewRunFolder();
            // The status text must begin with the IC name, and the panel size the device reports,
            // 40 by 24, must already be in the first device's panel info once the window is
            // started.
            ITS_Tool main = Site.StartMainWindow();
            Assert.StartsWith("Connected: ILI2901", main.StatusText);
            Assert.Equal(40, UI_GBV.mDev[0].LocalVariable.Var_Multi.DevPanelInfo.iAA_X);
            Assert.Equal(24, UI_GBV.mDev[0].LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);
        }

        /// <summary>
        /// Records the text a WM_I2CError message carries in LParam, read as a UTF-16 string up to
        /// its null character. Every message still goes on to the base class, so the form keeps
        /// working.
        /// </summary>
        class TextWindow : Form
        {
            public string Got;
            protected override void WndProc(ref Message m)
            {
                if (m.Msg == (int)enWM_MSG.WM_I2CError)
                    Got = System.Runtime.InteropServices.Marshal.PtrToStringUni(m.LParam);
                base.WndProc(ref m);
            }
        }

        [Fact]
        public void WindowModeMessage_WithATextLParam_ReachesTheWindowWhole()
        {
            TextWindow w = new TextWindow();
            w.Show();
            // The text is handed over with the posted message, not copied into it by the test, so
            // the window reads it only later, when its message loop runs.
            new MultiCommon_VAR().MultiDev_PostMSG(false, w.Handle, enWM_MSG.WM_I2CError, IntPtr.Zero, string.Format("I2C Error on device {0} !!", 0));
            // The program goes on allocating before the window reads the text.
            GC.Collect();
            for (int i = 0; i < 200000; i++)
                new string('x', 20).GetHashCode();
            // Polls until the handler has stored the text. The return value is ignored, so a
            // timeout shows up in the assert below, which reads Got after Dispose because it is a
            // plain field.
            Site.WaitFor(() => w.Got != null, 5);
            w.Dispose();
            Assert.Equal("I2C Error on device 0 !!", w.Got);
        }

        [Fact]
        public void FunctionGenerator_FixedOutput_Sweep_Pause_Stop()
        {
            Site.NewRunFolder();
            ITS_Tool main = Site.StartMainWindow();
            main.btnFuncGen.PerformClick();
            FuncGenfm fm = main.fmFuncGen;
            Application.DoEvents();

            Site.Click(fm, "uiBtn_Connect");
            // After Connect, the label must name the instrument that was found.
            Assert.Contains("AFG3", Site.F<Control>(fm, "uiLb_DevicePath").Text);

            // Fixed output as the settings file gives it: 200 kHz, 3 V / -2 V.
            Site.Click(fm, "uiBtn_FixedStart");
            // Read once after the start, this snapshot shows frequency, high level and output
            // state as the settings file gave them.
            Dictionary<string, string> set = Instrument();
            Assert.Equal("200000", set["SOUR1:FREQ"]);
            Assert.Equal("3V", set["SOUR1:VOLT:HIGH"]);
            Assert.Equal("1", set["OUTP1:STAT"]);
            Site.Click(fm, "uiBtn_StopTest");
            // Stop must turn the output off in the instrument, not only in the form.
            Assert.Equal("0", Instrument()["OUTP1:STAT"]);

            // Random amplitude: new levels within the boxes' range, then the interval from its box
            // (the settings file gives none) before the next.
            Site.F<UICheckBox>(fm, "uiChk_RandomAmp").Checked = true;
            Site.F<Control>(fm, "uiTxt_Random_Amp_High_Max").Text = "5";
            Site.F<Control>(fm, "uiTxt_Random_Amp_High_Min").Text = "3";
            Site.F<UIDoubleUpDown>(fm, "uiDouble_RandomIntervalTime").Value = 2;
            Site.Click(fm, "uiBtn_FixedStart");
            // A high level other than the fixed 3V shows that a random level was applied, taken
            // from the 3 to 5 range set in the boxes.
            Assert.True(Site.WaitFor(() => Instrument()["SOUR1:VOLT:HIGH"] != "3V", 2));
            string high = Instrument()["SOUR1:VOLT:HIGH"];
            Site.Pump(1);
            // The interval box is 2 and only 1 is pumped, so no second random level may be written
            // yet; the value captured above must still hold.
            Assert.Equal(high, Instrument()["SOUR1:VOLT:HIGH"]);
            Site.Click(fm, "uiBtn_StopTest");
            // Unchecked again so that the sweep below runs with plain levels.
            Site.F<UICheckBox>(fm, "uiChk_RandomAmp").Checked = false;

            // Sweep 100 to 110 kHz in 5 kHz steps, 1 s each; the main window hears each step.
            Site.Click(fm, "uiBtn_SweepStart");
            // The sweep's first step is its start frequency, 100000, with the output switched on.
            Assert.True(Site.WaitFor(() => Instrument()["SOUR1:FREQ"] == "100000" && Instrument()["OUTP1:STAT"] == "1", 2));
            Assert.True(Site.WaitFor(() => Instrument()["SOUR1:FREQ"] == "105000", 3));
            // The main window's status shows the step in kHz with three decimals: 105000 Hz is
            // shown as 105.000kHz.
            Assert.True(Site.WaitFor(() => main.StatusText == "Function generator: 105.000kHz", 1));

            // Paused, the output stays on the step; continued, it goes on to the next.
            Site.Click(fm, "uiBtn_Pause");
            // Each step lasts 1 s, so 2 pumped seconds while paused would have moved past 105000
            // had the pause not held it.
            Site.Pump(2);
            Assert.Equal("105000", Instrument()["SOUR1:FREQ"]);
            // The same button toggles, so a second click continues the sweep.
            Site.Click(fm, "uiBtn_Pause");
            Assert.True(Site.WaitFor(() => Instrument()["SOUR1:FREQ"] == "110000", 3));

            Site.Click(fm, "uiBtn_StopTest");
            Site.Pump(0.5);
            // After Stop and half a second of pumping, the output must be off and the status label
            // must say Stop.
            Assert.Equal("0", Instrument()["OUTP1:STAT"]);
            Assert.Contains("Stop", Site.F<Control>(fm, "uiLb_Status").Text);
        }

        [Fact]
        public void SpecialPattern_LinesToCsvAndBack_GeneratesTheDpsIntoThePatternQueue()
        {
            string dir = Site.NewRunFolder();
            ITS_Tool main = Site.StartMainWindow();
            main.btnSpecialPattern.PerformClick();
            GenSpecialPattern fm = main.fmGenSpecialPattern;
            Application.DoEvents();

            Site.F<NumericUpDown>(fm, "num_StartX").Value = 5;
            Site.F<NumericUpDown>(fm, "num_StartY").Value = 4;
            Site.F<NumericUpDown>(fm, "num_EndX").Value = 30;
            Site.F<NumericUpDown>(fm, "num_EndY").Value = 20;
            // Adds the line from (5,4) to (30,20). Only StartX changes for the second line, so
            // that line runs from (10,4) to (30,20).
            Site.Click(fm, "btn_AddLine");
            Site.F<NumericUpDown>(fm, "num_StartX").Value = 10;
            Site.Click(fm, "btn_AddLine");
            Site.Click(fm, "btn_SaveAsCsv", dir + "Lines.csv");
            // The CSV holds two rows per line, start point then end point, so two lines give the
            // four rows checked here.
            Assert.Equal(new[] { "5,4", "30,20", "10,4", "30,20" }, File.ReadAllLines(dir + "Lines.csv"));

            Site.F<ListView>(fm, "listView_Pattern").Items.Clear();
            Site.Click(fm, "btn_LoadCsv", dir + "Lines.csv");
            // Loading pairs the four rows back into two lines. The list is cleared first, so any
            // rows from before cannot make up the count.
            Assert.Equal(2, Site.F<ListView>(fm, "listView_Pattern").Items.Count);

            // Generating writes Pattern.dps in the run folder and queues exactly one pattern test,
            // whose format holds both lines. The coordinates are doubles, compared to 3 decimals:
            // StartX of the first line is 5 and EndY of the second is 20.
            Site.Click(fm, "btn_GenPattern");
            Assert.True(File.Exists(dir + "Pattern.dps"));
            Pattern_Format format = UI_GBV.mDev[0].LocalVariable.PanelTestTool_Var.PatternSettingVar.PatternFormat;
            Assert.Single(UI_GBV.mDev[0].LocalVariable.VarPanelTest_Multi.PatternTestQueue);
            Assert.Equal(2, format.StartX.Count);
            Assert.Equal(5, format.StartX[0], 3);
            Assert.Equal(20, format.EndY[1], 3);
        }

        [Fact]
        public void ExternalPanelTest_EscReturnsTheControl()
        {
            Site.NewRunFolder();
            ITS_Tool main = Site.StartMainWindow();
            main.btnExternalPanelTest.PerformClick();
            Application.DoEvents();
            ExternalPanelTest fm = main.fmExternalPanelTest;
            Assert.True(fm.Visible);
            Assert.False(main.Visible);
            // The private key handler is called directly with Escape, so the result does not
            // depend on which window has focus. The form must then hide and the main window show
            // again.
            typeof(ExternalPanelTest).GetMethod("ExternalPanelTest_KeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(fm, new object[] { fm, new KeyEventArgs(Keys.Escape) });
            Application.DoEvents();
            Assert.False(fm.Visible);
            Assert.True(main.Visible);
        }
    

        [Fact]
        public void SettingsHiddenParameterEditor_StaysBehindTheDomainCheck()
        {
            Site.NewRunFolder();
            Site.StartMainWindow();
            SensorTest_Setting fm = new SensorTest_Setting();
            fm.SelectedDev = 0;
            // Guards the premise: run under that domain name, the test fails here instead of at
            // the last assert.
            Assert.NotEqual("CORPDOMAIN", Environment.UserDomainName);
            // Alt+Z, sent the same way through the private key handler, must open no
            // hidden-parameter editor when the domain differs.
            typeof(SensorTest_Setting).GetMethod("SensorTest_Setting_KeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(fm, new object[] { fm, new KeyEventArgs(Keys.Z | Keys.Alt) });
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is SensorTest_ProfileHideParams);
        }
    

        internal static string Key(string file, string section, string key)
        {
            // Reads one key with an empty string passed as the default; the tests compare the
            // result as text.
            return new ThirdPartyTools.INI_Tool(file).IniReadValue(section, key, "");
        }

        [Fact]
        public void SensorTestSettings_EditSaveSaveAsClose_TheProfileOnDiskChanges()
        {
            string dir = Site.NewRunFolder();
            string profile = dir + "Profile.ini";
            // The painting item and a TimeOut(s) of 45 are appended so that the painting page has
            // a known value to show and to edit.
            File.AppendAllText(profile, "[Drawing_Test]\r\nEnable=True\r\n[Paint_PaintRectangle]\r\nTimeOut(s)=45\r\n");
            ITS_Tool main = Site.StartMainWindow(profile);
            SensorTest_Setting fm = null;
            Site.Answering(() => { fm = main.LoadSensorTestSetting(); fm.Show(); Application.DoEvents(); });
            TreeNode flow = Site.F<TreeView>(fm, "treeView_MainSettings").Nodes[1];
            // The second root node lists the test flow; its first four items must come in this
            // order.
            Assert.Equal(new[] { "IC_Verify", "Open_Test", "Uniformity_Test", "MicroOpen_Test" }, flow.Nodes.Cast<TreeNode>().Select(n => n.Text).Take(4));

            // OP mode switch, report file name rule and report path; auto-gen threshold.
            Site.Answering(() =>
            {
                Site.F<UISwitch>(fm, "swTestFailStop").Active = true;
                Site.F<CheckBox>(fm, "cbReportResult").Checked = true;
                Site.F<Control>(fm, "tbReportPath").Text = "Reports";
            });
            // The report rule text shown here is what the save below stores as ReportFileRule 3.
            Assert.Equal("{Date:yyyyMMdd_HHmmss}_{Result:OK_NG}.csv", Site.F<Control>(fm, "txtBox_ReportRulePath").Text);
            // If the threshold dialog is modal, the Click below returns only after it closes, so
            // the answer has to come from a timer that ticks inside the dialog's own message loop.
            // The timer checks every 200 ms and stops itself once the dialog is found.
            Timer answer = new Timer { Interval = 200 };
            answer.Tick += delegate
            {
                SensorTest_AutoGen_Thr_Setting thr = Application.OpenForms.OfType<SensorTest_AutoGen_Thr_Setting>().FirstOrDefault();
                if (thr == null)
                    return;
                answer.Stop();
                // Sets the dialog's first numeric box to 40 and presses its first button; the save
                // below stores the value as "40%".
                thr.Controls.OfType<NumericUpDown>().First().Value = 40;
                thr.Controls.OfType<Button>().First().PerformClick();
            };
            answer.Start();
            Site.Click(fm, "btn_autogen_thr_set", null, "btn_autogen_set_Click");
            Assert.Equal("40%", Key(dir + "Config\\AnalyzerSetting.ini", "Block_Setting_Default", "Open"));

            // Painting patterns: the page shows the profile's pattern settings; an edit is saved.
            Site.Answering(() => typeof(SensorTest_Setting).GetMethod("ShowSpecOnUI", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(fm, new object[] { TestItemNameDefine.enPaintingTest }));
            Assert.Equal("tpPaintingTest", Site.F<TabControl>(fm, "tbSPEC_Settings").SelectedTab.Name);
            DataGridView paint = Site.F<Dictionary<enPaintTestPattern, DataGridView>>(fm, "DataGridViewArr")[enPaintTestPattern.Paint_PaintRectangle];
            Assert.Equal("Rectangle type1", paint.Parent.Text);
            // Finds the TimeOut(s) row by its name cell. It must show "45", the string appended to
            // the profile above.
            DataGridViewRow timeOut = paint.Rows.Cast<DataGridViewRow>().Single(r => "TimeOut(s)".Equals(r.Cells[0].Value));
            Assert.Equal("45", timeOut.Cells[1].Value);
            Site.Answering(() => timeOut.Cells[1].Value = "50");

            // A single save writes the grid edit, the OP-mode switch, the report rule and path,
            // and the enabled items into the profile that was opened.
            Site.Click(fm, "ToolStripMenuItem_SaveProfile");
            Assert.Equal("50", Key(profile, "Paint_PaintRectangle", "TimeOut(s)"));
            Assert.Equal("True", Key(profile, "OP_Mode", "TestFailStop"));
            Assert.Equal("3", Key(profile, "Report", "ReportFileRule"));
            Assert.Equal("Reports", Key(profile, "Report", "Path"));
            Assert.Equal("6", Key(profile, "Block_Setting", "Width"));
            Assert.Equal("True", Key(profile, "Open_Test", "Enable"));

            Site.Answering(() => Site.F<UISwitch>(fm, "swShowTestErrorCode").Active = true);
            // Save As moves the tool onto Copy.ini. The switch set just before lands only in the
            // copy, while the original keeps False and the copy keeps the report path.
            Site.Click(fm, "ToolStripMenuItem_SaveAsProfile", dir + "Copy.ini");
            Assert.Equal(dir + "Copy.ini", UI_GBV.mDev[0].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            Assert.Equal("True", Key(dir + "Copy.ini", "OP_Mode", "ShowTestErrorCode"));
            Assert.Equal("False", Key(profile, "OP_Mode", "ShowTestErrorCode"));
            Assert.Equal("Reports", Key(dir + "Copy.ini", "Report", "Path"));

            // Load Panel Info (the HID device's pin tests off) runs on to the frequency and charge-curve defaults.
            Site.Click(fm, "m_btPanelInfoLoad");
            Assert.Equal("OFF", Key(dir + "Copy.ini", "GPIO_Test", "GPIO_Pin_Direction"));
            Assert.Equal("True", Key(dir + "Copy.ini", "ChargeCurve", "Enable"));

            Site.Click(fm, "ToolStripMenuItem_CloseProfile");
            Assert.True(fm.IsDisposed);
        }

        [Fact]
        public void SensorTestSettings_Save_KeepsTheAutoGenSettingsAndWritesTheToolVersion()
        {
            string dir = Site.NewRunFolder();
            string profile = dir + "Profile.ini";
            // Changes three keys before the window starts. Emptying ITS_Tool_Ver means a non-empty
            // value after the save proves the save wrote the version itself.
            File.WriteAllText(profile, File.ReadAllText(profile).Replace("NewProfileName=AutoGen", "NewProfileName=Panel_A.ini").Replace("Count=10", "Count=7").Replace("ITS_Tool_Ver=1.0.0.0", "ITS_Tool_Ver="));
            ITS_Tool main = Site.StartMainWindow(profile);
            SensorTest_Setting fm = null;
            Site.Answering(() => { fm = main.LoadSensorTestSetting(); fm.Show(); Application.DoEvents(); });
            Site.Click(fm, "ToolStripMenuItem_SaveProfile");
            Assert.Equal("Panel_A.ini", Key(profile, "Auto_Gen.", "NewProfileName"));
            Assert.Equal("7", Key(profile, "Auto_Gen.", "Count"));
            Assert.NotEqual("", Key(profile, "System", "ITS_Tool_Ver"));
        }

        [Fact]
        public void SensorTestSettings_FirmwareHex_ItsCrcComparedWithTheDevice_Saved()
        {
            string dir = Site.NewRunFolder();
            string profile = dir + "Profile.ini";
            File.AppendAllText(profile, "[FW_Verify]\r\nEnable=True\r\n");
            File.Copy(Path.Combine(Site.DataDir, "fw_07000002.hex"), dir + "fw_07000002.hex");
            // The tool's own hex decoding (the CommonFlow stand-in refuses the native one).
            Directory.CreateDirectory(dir + "NoFwUpgradeCommonFlow");
            ITS_Tool main = Site.StartMainWindow(profile);
            SensorTest_Setting fm = null;
            Site.Answering(() => { fm = main.LoadSensorTestSetting(); fm.Show(); Application.DoEvents(); });
            TreeView tree = Site.F<TreeView>(fm, "treeView_MainSettings");
            // Selecting the FW_Verify node must switch to the upgrade page.
            Site.Answering(() => tree.SelectedNode = tree.Nodes[1].Nodes.Cast<TreeNode>().First(n => n.Text == "FW_Verify"));
            Assert.Equal("tpUpgrade", Site.F<TabControl>(fm, "tbSPEC_Settings").SelectedTab.Name);

            // Choosing the hex file lists its block CRCs in the info box. The box is cleared
            // afterwards so that the capture's device lines are checked alone.
            Site.Click(fm, "btnFWPath", dir + "fw_07000002.hex");
            RichTextBox info = Site.F<RichTextBox>(fm, "richTextBox_FW_Info");
            // The hex file's block CRCs beside the device's (the stand-in's flash was never written).
            Assert.Contains("Hex Block_0 : 0x2403", info.Text);
            Assert.Contains("Hex Block_1 : 0x01AF", info.Text);
            info.Clear();
            Site.Click(fm, "btn_CaptureFW_CRC");
            Assert.Contains("Device Block_0 : 0x0000", info.Text);
            // A V3 device with a verify code more than the hex has blocks: that block is NULL.
            var multi = UI_GBV.mDev[0].LocalVariable.Var_Multi;
            int blocks = UI_GBV.mDev[0].m_GBV.Globe_Multi.m_Flow.LocalVariable.VarUpgrade_Multi.CodeBlock.Count;
            multi.ProtocolType = enPROTOCOL.V3;
            // Gives a V3 device one verify code more than the hex has blocks. With two hex blocks,
            // for example, the third code has no block to match and the line reads "Hex Block_2 :
            // NULL".
            multi.DevPanelInfo.VerifyCode = Enumerable.Repeat("0", blocks + 1).ToList();
            typeof(SensorTest_Setting).GetMethod("CompareICandHex_CRC", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fm, new object[] { true, false, "2901", false });
            Assert.Contains("Hex Block_" + blocks + " : NULL", info.Text);

            Site.Click(fm, "ToolStripMenuItem_SaveProfile");
            // The path is stored as the bare file name, not the full path that was chosen, and
            // FW_CheckOnly is saved as False.
            Assert.Equal("fw_07000002.hex", Key(profile, "FW_Verify", "Path"));
            Assert.Equal("False", Key(profile, "FW_Verify", "FW_CheckOnly"));
        }

        [Fact]
        public void SensorTestSettings_ShortTestGrid_ShowsTheSpecValues()
        {
            string dir = Site.NewRunFolder();
            File.AppendAllText(dir + "Profile.ini", "[Short_Test]\r\nEnable=True\r\n");
            ITS_Tool main = Site.StartMainWindow(dir + "Profile.ini");
            SensorTest_Setting fm = null;
            Site.Answering(() => { fm = main.LoadSensorTestSetting(); fm.Show(); Application.DoEvents(); });
            Site.Answering(() => typeof(SensorTest_Setting).GetMethod("ShowSpecOnUI", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(fm, new object[] { TestItemNameDefine.enShortTest }));
            DataGridView grid = Site.F<DataGridView>(fm, "dgvShortTestSPEC");
            Assert.Equal("tpShortTest", Site.F<TabControl>(fm, "tbSPEC_Settings").SelectedTab.Name);
            // The visible specs with their values; the hidden ones stay out of the grid.
            Assert.Equal("BOTH_Skip", grid.Rows[0].Cells[0].Value);
            // The cell holds a boxed double, so it must be compared with 0.0; a boxed int 0 would
            // not be equal to it.
            Assert.Equal(0.0, grid.Rows[0].Cells[1].Value);
            Assert.DoesNotContain(grid.Rows.Cast<DataGridViewRow>(), r => "S_Threshold".Equals(r.Cells[0].Value));
            // Selecting a value shows its hint.
            grid.CurrentCell = grid.Rows[0].Cells[1];
            Assert.Contains("Max_Threshold", Site.F<RichTextBox>(fm, "richTextBox_Short_Hint").Text);
        }

        [Fact]
        public void SensorTestSettings_UniformityEditor_ShowsTheProfilesBlockLayout()
        {
            string dir = Site.NewRunFolder();
            ITS_Tool main = Site.StartMainWindow(dir + "Profile.ini");
            SensorTest_Setting fm = null;
            Site.Answering(() => { fm = main.LoadSensorTestSetting(); fm.Show(); Application.DoEvents(); });
            Site.Answering(() => typeof(SensorTest_Setting).GetMethod("ShowSpecOnUI", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(fm, new object[] { TestItemNameDefine.enUniformityTest }));
            Assert.Equal("tpUniformityTest", Site.F<TabControl>(fm, "tbSPEC_Settings").SelectedTab.Name);
            // The uniformity page embeds exactly one raw-data editor. It must load without an
            // error message, on the raw-data keyword, and with its block-setting form open.
            SensorTest_RawDataSetting editor = Site.F<Panel>(fm, "panel_Uniformity").Controls.OfType<SensorTest_RawDataSetting>().Single();
            Assert.Equal("", editor.strErrMsg);
            Assert.Equal(SensorTest_RawDataSetting.Uniformity_Item.Uniformity_RawData, editor.FormLoad_KeyWord);
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "BlockSettingFm");
        }

        [Fact]
        public void SensorTestSettings_ProfileOfAnotherVersion_IsOpenedWithAWarning()
        {
            string dir = Site.NewRunFolder();
            string profile = dir + "Profile.ini";
            File.WriteAllText(profile, File.ReadAllText(profile).Replace("ProfileVersion=1.0.3.14", "ProfileVersion=1.0.3.12"));
            ITS_Tool main = Site.StartMainWindow(profile);
            SensorTest_Setting fm = null;
            List<string> shown = Site.Answering(() => { fm = main.LoadSensorTestSetting(); fm.Show(); Application.DoEvents(); });
            Assert.Contains(shown, s => s.Contains("1.0.3.12") && s.Contains("1.0.3.14"));
            // The version is not taken: the second test item is selected instead of the one asked.
            Assert.Equal("Open_Test", Site.F<TreeView>(fm, "treeView_MainSettings").SelectedNode.Text);
        }
    }
}
