/*
 * Tests the function generator and special-pattern windows that open beside the main window,
 * calling their button handlers through Site so that message boxes and file dialogs are answered.
 * The generator test checks instrument state read back from a file beside the test assembly. The
 * pattern test checks the pattern the window writes into the first device's shared pattern
 * settings. Each test starts from a fresh run folder and main window.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonExt;
using ITS_Studio.AllForms;
using Xunit;

namespace ITS_Studio.Tests
{
    /// <summary>
    /// The set-up windows beside the main window: the function generator and the special pattern.
    /// </summary>
    [Collection("ITS_Studio")]
    public class SettingsFormTests
    {
        static string Instrument(string key)
        {
            string state = Path.Combine(Path.GetDirectoryName(typeof(SettingsFormTests).Assembly.Location), "visa32.ini.state");
            // Each state line is key, tab, value; Last takes the latest write, so after Stop the
            // "0" wins over the earlier "1". If no line matches, Last throws.
            return File.ReadAllLines(state).Where(l => l.StartsWith(key + "\t")).Select(l => l.Split('\t')[1]).Last();
        }

        // An empty sweep field is refused with a message; the panel-test control's Stop switches
        // the output off.
        [Fact]
        public void FunctionGenerator_EmptySweepField_IsRefused_PanelTestControlStop_SwitchesTheOutputOff()
        {
            Site.NewRunFolder();
            ITS_Tool main = Site.StartMainWindow();
            main.btnFuncGen.PerformClick();
            FuncGenfm fm = main.fmFuncGen;
            Application.DoEvents();
            Site.Click(fm, "uiBtn_Connect");

            Control start = Site.F<Control>(fm, "uiTxt_Sweep_Start_Freq");
            start.Text = "";
            // Click returns the texts of the message boxes it confirmed, so the refusal shows up
            // as one of them.
            Assert.Contains(Site.Click(fm, "uiBtn_SweepStart"), s => s.Contains("設定值不得為空"));
            // The field is refilled so that later clicks in this window are not refused again.
            start.Text = "100";

            Site.Click(fm, "uiBtn_PanelTestControl");
            Assert.Equal("1", Instrument("OUTP1:STAT"));
            Site.Click(fm, "uiBtn_StopTest");
            Assert.Equal("0", Instrument("OUTP1:STAT"));
        }

        // A pattern of one dot is generated, and a line-style CSV with an odd number of lines
        // loads its whole lines.
        [Fact]
        public void SpecialPattern_OneDot_AndAnOddLineCsv_AreGenerated()
        {
            string dir = Site.NewRunFolder();
            ITS_Tool main = Site.StartMainWindow();
            main.btnSpecialPattern.PerformClick();
            GenSpecialPattern fm = main.fmGenSpecialPattern;
            Application.DoEvents();

            // Answering confirms any message box that the mode change opens, so it cannot block
            // the test.
            Site.Answering(() => Site.F<RadioButton>(fm, "radio_Dot").Checked = true);
            Site.F<NumericUpDown>(fm, "num_StartX").Value = 5;
            Site.F<NumericUpDown>(fm, "num_StartY").Value = 4;
            Site.Click(fm, "btn_AddDot");
            Site.Click(fm, "btn_GenPattern");
            Pattern_Format format = UI_GBV.mDev[0].LocalVariable.PanelTestTool_Var.PatternSettingVar.PatternFormat;
            Assert.Equal(5, format.StartX.Single(), 3);

            Site.Answering(() => Site.F<RadioButton>(fm, "radio_Line").Checked = true);
            // Lines pair as start and end points: (5,4)-(30,20) makes the one item, and the
            // unpaired third line is dropped.
            File.WriteAllLines(dir + "Odd.csv", new[] { "5,4", "30,20", "10,4" });
            Site.Click(fm, "btn_LoadCsv", dir + "Odd.csv");
            Assert.Single(Site.F<ListView>(fm, "listView_Pattern").Items);
            format = UI_GBV.mDev[0].LocalVariable.PanelTestTool_Var.PatternSettingVar.PatternFormat;
            Assert.Equal(20, format.EndY.Single(), 3);
        }
    }
}
