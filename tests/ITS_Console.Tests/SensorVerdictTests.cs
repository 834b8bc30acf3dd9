using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ITS_Console.Tests
{
    /// <summary>
    /// Sensor-test items through /sensortest=profile: the item's verdict, the exit code and the
    /// report (its name and Result line) agree, and the report holds the device's values.
    /// </summary>
    public class SensorVerdictTests : IClassFixture<ConsoleProgram>
    {
        private readonly ConsoleProgram m_Program;

        public SensorVerdictTests(ConsoleProgram program)
        {
            m_Program = program;
        }

        /// <summary>
        /// Runs the sensor test of a profile holding the IC verify and the given sections (lines
        /// joined with CRLF) on the device memory in state (null: a fresh one); returns the exit
        /// code, with the report's name and text.
        /// </summary>
        private int SensorTest(string state, out string reportName, out string report, params string[] lines)
        {
            string profile = Path.Combine(m_Program.Dir, "Profile_Verdict.ini");
            File.WriteAllText(profile, string.Join("\r\n", new[] { "[System]", "ProtocolVersion=0x06.0x00.0x09",
                "[IC_Verify]", "Enable=True", "IC_Type=ILI2901", "Interface=HID", "[Report]", "Path=Report",
                "PathRule=Relative Path", "ReportFolderRule=0", "ReportFileRule=0" }.Concat(lines)) + "\r\n");
            string reports = Path.Combine(m_Program.Dir, "Report\\.csv");
            if (Directory.Exists(reports))
                Directory.Delete(reports, true);
            string output;
            int code = m_Program.RunOnDevice(null, state ?? Path.Combine(m_Program.Dir, Guid.NewGuid().ToString("N") + ".state"), out output, "/sensortest=Profile_Verdict.ini");
            string file = Directory.GetFiles(reports).Single();
            reportName = Path.GetFileName(file);
            report = File.ReadAllText(file);
            return code;
        }

        /// <summary>
        /// Check-only: the device's block codes (fw_07000002.hex written: B57D, 69B4, two blank
        /// blocks) against Master_CRC; the upgrade form fails on a hex file that is not there.
        /// </summary>
        [Fact]
        public void FwVerify_PassesOnTheDeviceCodesAndFailsOnOthers()
        {
            string state = Path.Combine(m_Program.Dir, Guid.NewGuid().ToString("N") + ".state");
            string output, name, report;
            Assert.Equal(0, m_Program.RunOnDevice(null, state, out output, "fw_07000002.hex"));
            Assert.Equal(0, SensorTest(state, out name, out report, "[FW_Verify]", "Enable=True", "FW_CheckOnly=True", "Master_CRC=B57D,69B4,0000,0000"));
            Assert.Equal("Report_PASS.csv", name);
            Assert.Contains("[FW_Verify],PASS\nBefore verify,\nIC FW Ver,7.0.0.2.0.0.0.0,\nIC Verify Code,0xB57D,0x69B4,0x0000,0x0000,", report);
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, SensorTest(state, out name, out report, "[FW_Verify]", "Enable=True", "FW_CheckOnly=True", "Master_CRC=B57D,69B5,0000,0000"));
            Assert.Equal("Report_FAIL.csv", name);
            Assert.Contains("[FW_Verify],FAIL", report);
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, SensorTest(state, out name, out report, "[FW_Verify]", "Enable=True", "Path=no_such.hex"));
            Assert.Contains("[FW_Verify],FAIL", report);
        }

        /// <summary>
        /// The curve of nine points on the panel (40 x 24) over the sweep of ChargeCurve.xml
        /// (50 to 300 by 10: 26 steps), read again on a second run; a point off the panel is
        /// refused by the device and fails the item.
        /// </summary>
        [Fact]
        public void ChargeCurve_ReadsTheCurveOfPointsOnThePanelAndFailsOffIt()
        {
            string points = "Position=1,1 20,1 40,1 1,12 20,12 40,12 1,24 20,24 40,24";
            string name, report;
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(0, SensorTest(null, out name, out report, "[ChargeCurve_Test]", "Enable=True", "[ChargeCurve]", points));
                Assert.Equal("Report_PASS.csv", name);
                string[] lines = report.Split('\n');
                int node = Array.FindIndex(lines, l => l.Contains("Node_9, Position: {X=40,Y=24}"));
                int[] values = lines[node + 1].Split(',').Skip(1).Select(int.Parse).ToArray();
                Assert.Equal(26, values.Length);
                Assert.True(values.First() > values.Last(), lines[node + 1]);
            }
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, SensorTest(null, out name, out report, "[ChargeCurve_Test]", "Enable=True", "[ChargeCurve]", points.Replace("40,24", "41,24")));
            Assert.Equal("Report_FAIL.csv", name);
            Assert.Contains("Position_Error", report);
        }

        /// <summary>
        /// The GPIO item stops (its V6 pin specs are made by no set-up): the run fails, and so do
        /// the report's name and Result line.
        /// </summary>
        [Fact]
        public void ItemThatStops_FailsTheReportAsTheExitCode()
        {
            string name, report;
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, SensorTest(null, out name, out report, "[GPIO_Test]", "Enable=True"));
            Assert.Equal("Report_FAIL.csv", name);
            Assert.EndsWith("Result,FAIL\n", report);
        }
    }
}
