/*
 * Drives the log tool end to end. Some tests start the built program under mono in a throwaway run
 * folder and read back the profile it writes. Others call the parser, the block limit calculation
 * and the Information tab's button handlers directly, reaching private members by reflection.
 * NewRunFolder comes first in each test because it creates the folder, copies the settings,
 * profile and logs into it, and makes it the current directory, which the tool's relative paths
 * resolve against. GBV's fields are shared static state, so tests that change them put them back,
 * and the WinForms collection keeps these tests from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LogAnalysis_Tool;
using LogAnalysisTool_Lib.Func;
using Xunit;

namespace LogAnalysis.Tests
{
    /// <summary>
    /// The command-line profile generation, the log parser's rejections, the by-node and by-block
    /// limits, and the Information tab. Each run works in a fresh folder laid out as the tool's
    /// own: config\AnalyzerSetting.ini and Profile\Test.ini are single file names there.
    /// </summary>
    [Collection("WinForms")]
    public class LogToolTests
    {
        /// <summary>
        /// Test data sits next to the test assembly under Data, so it is found from the assembly's
        /// location rather than from the current directory, which each test changes.
        /// </summary>
        static readonly string DataDir = Path.Combine(Path.GetDirectoryName(typeof(LogToolTests).Assembly.Location), "Data");

        /// <summary>
        /// Returns the run folder's path; a GUID name keeps separate runs from sharing files.
        /// </summary>
        static string NewRunFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "la_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Logs"));
            File.Copy(Path.Combine(DataDir, "AnalyzerSetting.ini"), Path.Combine(dir, "config\\AnalyzerSetting.ini"));
            File.Copy(Path.Combine(DataDir, "Log", "Test.ini"), Path.Combine(dir, "Profile\\Test.ini"));
            // Every file of Data/Log/Logs is copied, Log_broken.csv included, so the ByNode
            // averages below have to leave that log out.
            foreach (string f in Directory.GetFiles(Path.Combine(DataDir, "Log", "Logs")))
                File.Copy(f, Path.Combine(dir, "Logs", Path.GetFileName(f)));
            // The tool's relative paths resolve against this, so it must be set before the tool is
            // started or called.
            Environment.CurrentDirectory = dir;
            // Reset because it is static and a previous test may have left a value in it.
            GBV.m_upper_path = "";
            return dir;
        }

        /// <summary>
        /// Starts the program as its users do, "mono LogAnalysis_Tool.exe profile logs new avgBy",
        /// from the run folder.
        /// </summary>
        static string[] RunCommandLine(string avgBy)
        {
            string dir = NewRunFolder();
            string exe = typeof(MainForm).Assembly.Location;
            // The profile and output arguments are relative to the working directory and the logs
            // folder is absolute; avgBy goes unquoted as ByNode or ByBlock.
            ProcessStartInfo psi = new ProcessStartInfo("mono", string.Format("\"{0}\" \"Profile\\Test.ini\" \"{1}\" \"Output\\New.ini\" {2}", exe, Path.Combine(dir, "Logs"), avgBy));
            psi.WorkingDirectory = dir;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                // Standard output is drained before waiting, since a full pipe could block the
                // child until the two-minute wait ran out.
                p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(120000));
                Assert.Equal(0, p.ExitCode);
            }
            // The log file in the run folder shows that the save step was reached, not only that
            // the process exited with 0.
            Assert.Contains("Save a new profile", File.ReadAllText(Path.Combine(dir, "AutoGen_Log.txt")));
            return File.ReadAllLines(Path.Combine(dir, "Output\\New.ini"));
        }

        /// <summary>
        /// Returns the lines after the [name] header up to the first blank line or next header. A
        /// missing section gives an empty array, and a header with trailing spaces is not matched.
        /// </summary>
        static string[] Section(string[] lines, string name)
        {
            return lines.SkipWhile(l => l != "[" + name + "]").Skip(1).TakeWhile(l => l.Trim() != "" && !l.StartsWith("[")).ToArray();
        }

        [Fact]
        public void CommandLine_ByNode_WritesNodeLimitsFromTheLogAverages()
        {
            string[] profile = RunCommandLine("ByNode");
            string[] raw = Section(profile, "Uniformity_RawData");
            // Five rows, one per Y channel of the 6x5 profile.
            Assert.Equal(5, raw.Length);
            // Node (0,0) averages 1000, 1100, 1200 (the ,,,, log is left out): edge limits +-20 %.
            Assert.StartsWith("0,1320,880,1;", raw[0]);
            // Node (1,1) averages 1130: centre limits +-15 %.
            Assert.Equal("0,1300,961,1", raw[1].Split(';')[1]);
            Assert.StartsWith("0,1100,-1,1;", Section(profile, "Uniformity_Golden")[0]);
            // Spec sections the logs hold no data for keep the profile's rows.
            Assert.Equal(4, Section(profile, "Uniformity_TxDiff").Length);
        }

        [Fact]
        public void CommandLine_ByBlock_GivesEveryNodeOfABlockTheBlockAverageLimits()
        {
            // The loops are zero-based, so they cover rows 2..4 and columns 2..5 of the comment
            // below. 1165.17 × 1.15 = 1339.9 and 1165.17 × 0.85 = 990.4, expected as 1340 and 990.
            string[] raw = Section(RunCommandLine("ByBlock"), "Uniformity_RawData");
            // The centre block (x 2..5, y 2..4) averages 1165.17: every node gets 1340 / 990.
            for (int y = 1; y <= 3; y++)
                for (int x = 1; x <= 4; x++)
                    Assert.Equal("0,1340,990,1", raw[y].Split(';')[x]);
        }

        /// <summary>
        /// On V3 hardware with background data a block's raw-data limits are measured from Vref:
        /// the upper one by the maximum threshold, the lower one by the minimum threshold.
        /// </summary>
        [Fact]
        public void ByBlock_V3WithBackground_TakesTheLowerLimitFromTheMinimumThreshold()
        {
            // The three globals are saved first and restored in finally, since other tests read
            // them.
            bool v3 = GBV.m_is_v3, bk = GBV.m_have_bk;
            V3_Uniformity_Threshold thr = GBV.m_V3_Uniform_Thr;
            GBV.m_is_v3 = true;
            GBV.m_have_bk = true;
            GBV.m_V3_Uniform_Thr = new V3_Uniformity_Threshold { Vref = 4096, Tolerance = 200 };
            try
            {
                // The block average 5000 lies above Vref, so both absolute differences in the
                // expected values are positive: 1104 and 704.
                NodeDesc block = new NodeDesc { davg = 5000, _checked = 1 };
                OneNodeInfo node = new OneNodeInfo { dmax_val = 5100, dmin_val = 4900 };
                node.thr.max_th = "20%";
                node.thr.min_th = "10%";
                // GetMax_Min_thr is private and is reached by reflection; its results land in
                // block.dmax and block.dmin. 4096 + 1.2 × 1104 = 5420.8 and 4096 − 0.9 × 704 =
                // 3462.4, asserted as 5421 and 3462.
                StatisticsTabTests.Call(new BlockProcFunc(), "GetMax_Min_thr", 0, Enum_KeyName.Uniformity_RawDataMax, block, new NodeDesc(), node);
                // 4096 + 1.2 * |5000 - 4096 + 200| and 4096 - 0.9 * |5000 - 4096 - 200|.
                Assert.Equal(new[] { 5421d, 3462 }, new[] { block.dmax, block.dmin });
            }
            finally
            {
                GBV.m_is_v3 = v3;
                GBV.m_have_bk = bk;
                GBV.m_V3_Uniform_Thr = thr;
            }
        }

        /// <summary>
        /// Fewer than the four arguments of the command line are reported, and the tool exits
        /// instead of crashing.
        /// </summary>
        [Fact]
        public void CommandLine_WithTooFewArguments_SaysSo()
        {
            string dir = NewRunFolder();
            // Only the profile and Logs follow the program path, so the message must count 2.
            ProcessStartInfo psi = new ProcessStartInfo("mono", string.Format("\"{0}\" \"Profile\\Test.ini\" Logs", typeof(MainForm).Assembly.Location));
            psi.WorkingDirectory = dir;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                // Output is read to the end before waiting, as in RunCommandLine.
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(120000));
                Assert.Contains("Four arguments are required, 2 given.", output);
                // Exit code 1 tells this refusal apart from a successful run's 0.
                Assert.Equal(1, p.ExitCode);
            }
        }

        [Fact]
        public void Parser_RejectsFourCommasAndMissingChannelSize()
        {
            // Makes the run folder current for the parser; the returned path is not needed.
            NewRunFolder();
            BlockProcFunc bk;
            StatisticsFunc st = StatisticsTabTests.NewStatistics(out bk);
            // Log_1.csv is a good log. The second bad text differs from it only in its channel
            // size line, so that line alone decides the rejection.
            string good = File.ReadAllText(Path.Combine(DataDir, "Log", "Logs", "Log_1.csv"));
            string[] bad = new string[]
            {
                File.ReadAllText(Path.Combine(DataDir, "Log", "Logs", "Log_broken.csv")),
                good.Replace("IC Channel,X:6 Y:5", "Channels,6x5"),
            };
            foreach (string text in bad)
            {
                // A fresh GUID name keeps the two entries apart in m_AllLogs.
                string name = Guid.NewGuid().ToString("N") + ".csv";
                // Lines are split on CRLF only, so a text with bare LF endings would reach the
                // parser as a single line.
                st.m_AllLogs.Add(name, new LogContent { content = text.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList() });
                // Both the return value and the log's isValidFile flag must report the rejection.
                Assert.False(st.Parse_Data(name, name));
                Assert.False(st.m_AllLogs[name].isValidFile);
            }
        }

        /// <summary>
        /// Reads an instance field by name, public or not. A wrong name makes GetField return null,
        /// and the call then throws NullReferenceException.
        /// </summary>
        static T Get<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }

        /// <summary>
        /// Yields every descendant control depth first, each parent before its children; the
        /// control passed in is not included.
        /// </summary>
        static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grand in All(child))
                    yield return grand;
            }
        }

        /// <summary>
        /// Clicks a button of the form as a user does, while a timer answers the file dialog it
        /// opens with the given path and confirms the message boxes that follow.
        /// </summary>
        internal static void ClickAnswering(Form form, string handler, string path)
        {
            // A Windows Forms timer ticks on the UI thread. It keeps ticking while the handler
            // below waits in a modal dialog, because that dialog runs its own message loop.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // OpenForms is copied to a list because clicking a button can close a form and
                // change the collection during enumeration.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Dialogs are recognised by type name, and a message box is confirmed with its
                    // first button.
                    if (open.GetType().Name == "MessageBoxForm")
                    {
                        ((Button[])open.GetType().GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open))[0].PerformClick();
                    }
                    else if (open.GetType().Name == "DialogForm" && path != null)
                    {
                        // The file name box is the plain ComboBox in DropDown style; the
                        // exact-type check skips derived combo boxes.
                        ComboBox name = All(open).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox));
                        name.Text = path;
                        // Clearing path means only the first file dialog is answered; later ticks
                        // only confirm message boxes.
                        path = null;
                        // The first button captioned Open or Save accepts the dialog.
                        All(open).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                    }
                }
            };
            timer.Start();
            // The handler runs synchronously with a null sender and returns once its dialogs and
            // message boxes are closed, so the timer can then be stopped.
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            timer.Stop();
        }

        [Fact]
        public void InformationTab_LoadShowsTheProfile_AndUpgradeWritesIt()
        {
            string dir = NewRunFolder();
            GBV.m_AssignProfile = false;
            GBV.m_run_ui = true;
            // The profile is copied under a new name so the test can check that loading it records
            // that exact path in the settings.
            File.Copy(Path.Combine(DataDir, "Log", "Test.ini"), Path.Combine(dir, "Module.ini"));
            File.Copy(typeof(MainForm).Assembly.Location, Path.Combine(dir, "LogAnalysis_Tool.exe"));
            using (MainForm main = new MainForm())
            {
                main.Show();
                Application.DoEvents();
                // The window shows these three tabs in this order.
                Assert.Equal(new[] { "Information", "Log Statistics", "CDC Statistics" }, main.tabCtrl.TabPages.Cast<TabPage>().Select(t => t.Text));

                ClickAnswering(main.ToolInfoFm, "LoadProfile_Click", Path.Combine(dir, "Module.ini"));
                Assert.Equal("V1.0.3.12", Get<Label>(main.ToolInfoFm, "lb_profile_ver").Text);
                Assert.Equal("IC type:ILI2511, XChannel: 6, YChannel:5", Get<Label>(main.ToolInfoFm, "lb_channel").Text);
                // Loading stores the chosen path under Tool_Setting in the run folder's settings
                // file.
                Assert.Equal(Path.Combine(dir, "Module.ini"), new INI_Tool_LAT("config\\AnalyzerSetting.ini").IniReadValue("Tool_Setting", "Profile Path", ""));

                // Upgrade is inert unless the default profile name, set as the statistics page
                // mounts, is known.
                ClickAnswering(main.ToolInfoFm, "btn_upgrade_Click", Path.Combine(dir, "Upgraded.ini"));
                string[] upgraded = File.ReadAllLines(Path.Combine(dir, "Upgraded.ini"));
                Assert.Contains("[Report]", upgraded);
                Assert.Contains("XChannel=6", upgraded);
                // The first raw-data row of the upgraded file must equal that of Module.ini, so
                // upgrading keeps the limit rows.
                Assert.Equal(File.ReadAllLines(Path.Combine(dir, "Module.ini")).SkipWhile(l => l != "[Uniformity_RawData]").Skip(1).First(), Section(upgraded, "Uniformity_RawData")[0]);
                // The Information tab then names the upgraded file as the current profile.
                Assert.Equal(Path.Combine(dir, "Upgraded.ini"), Get<Label>(main.ToolInfoFm, "tx_Profilefile").Text);
                main.Close();
            }
        }
    }
}
