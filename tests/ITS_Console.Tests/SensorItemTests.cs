using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ITS_Console.Tests
{
    /// <summary>
    /// Items of the V6 sensor test run one at a time (after the IC verify) by "/sensortest=" against
    /// the touch-controller stand-in, whose mutual frames rise from touchdev.ini's RawBase=3000 by up
    /// to Spread=120 over the panel, with Noise=8. The item's verdict, the exit code and the report
    /// (its name and Result line) agree, and the report holds the device's values.
    /// </summary>
    public class SensorItemTests : IClassFixture<ConsoleProgram>
    {
        private readonly ConsoleProgram m_Program;

        public SensorItemTests(ConsoleProgram program)
        {
            m_Program = program;
        }

        /// <summary>
        /// Runs the sensor test of a profile with the IC verify and the item with its settings
        /// (lines) on the device memory in state (null: a fresh one); returns the exit code, with
        /// the output and the name and text of the run's report.
        /// </summary>
        private int RunItem(string item, string settings, out string output, out string reportName, out string report, string state = null)
        {
            string name = item + "_" + Guid.NewGuid().ToString("N");
            string profile = File.ReadAllText(Path.Combine(m_Program.Dir, "Profile_Sensor.ini"));
            profile = profile.Substring(0, profile.IndexOf("[Short_Test]")).Replace("Path=Report", "Path=" + name);
            File.WriteAllText(Path.Combine(m_Program.Dir, name + ".ini"), profile + "[" + item + "]\r\nEnable=True\r\n" + settings.Replace("\n", "\r\n") + "\r\n");
            int code = m_Program.RunOnDevice(null, state, out output, "/sensortest=" + name + ".ini");
            string file = Directory.GetFiles(m_Program.Dir, "Report_*.csv", SearchOption.AllDirectories).Single(f => f.Contains(name));
            reportName = Path.GetFileName(file);
            report = File.ReadAllText(file);
            return code;
        }

        /// <summary>
        /// The values of the report row that follows the line starting with header.
        /// </summary>
        private static int[] RowAfter(string report, string header)
        {
            string[] lines = report.Split('\n');
            return lines[Array.FindIndex(lines, l => l.StartsWith(header)) + 1].Split(',').Skip(1).Select(v => int.Parse(v.TrimStart('*'))).ToArray();
        }

        [Fact]
        public void P2P_JudgesTheDeviceFrameAgainstItsMaximum()
        {
            string output, name, report;
            Assert.Equal(0, RunItem("P2P_Test", "Max_Threshold=3200", out output, out name, out report));
            Assert.Contains("[P2P_Test],PASS\nMax_Threshold,3200\nP2P_Test,(X_000)", report);
            Assert.All(RowAfter(report, "P2P_Test,"), v => Assert.InRange(v, 2990, 3130));
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, RunItem("P2P_Test", "Max_Threshold=3050", out output, out name, out report));
            Assert.Contains("P2P_Test: FAIL", output);
            Assert.Contains(",*3", report);
        }

        [Fact]
        public void Uniformity_JudgesTheEnabledRawDataSectorAgainstItsMaximum()
        {
            string output, name, report;
            Assert.Equal(0, RunItem("Uniformity_Test", "RawData_En=True\nUniformity_RawData_Max_Threshold=3200", out output, out name, out report));
            Assert.Contains("[Uniformity_Test],PASS", report);
            Assert.All(RowAfter(report, "RawData_Max,"), v => Assert.InRange(v, 2990, 3130));
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, RunItem("Uniformity_Test", "RawData_En=True\nUniformity_RawData_Max_Threshold=3050", out output, out name, out report));
            Assert.Contains("Uniformity_Test: FAIL", output);
        }

        /// <summary>
        /// Neighbouring nodes differ by the panel's gradient and noise (under 20), TX lines on
        /// average by about 2.
        /// </summary>
        [Fact]
        public void MicroOpen_JudgesTheRxAndTxDeltasAgainstTheirThresholds()
        {
            string output, name, report;
            const string en = "RX_Delta_En=True\nTX_Avg_Delta_En=True\nTX_Avg_Delta_Threshold=100\n";
            Assert.Equal(0, RunItem("MicroOpen_Test", en + "RX_Delta_Threshold=100", out output, out name, out report));
            Assert.Contains("[MicroOpen_Test],PASS", report);
            Assert.All(RowAfter(report, "RX_Delta,"), v => Assert.InRange(v, 0, 20));
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, RunItem("MicroOpen_Test", en + "RX_Delta_Threshold=10", out output, out name, out report));
            Assert.Contains("MicroOpen_Test: FAIL", output);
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
            Assert.Equal(0, RunItem("FW_Verify", "FW_CheckOnly=True\nMaster_CRC=B57D,69B4,0000,0000", out output, out name, out report, state));
            Assert.Equal("Report_PASS.csv", name);
            Assert.Contains("[FW_Verify],PASS\nBefore verify,\nIC FW Ver,7.0.0.2.0.0.0.0,\nIC Verify Code,0xB57D,0x69B4,0x0000,0x0000,", report);
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, RunItem("FW_Verify", "FW_CheckOnly=True\nMaster_CRC=B57D,69B5,0000,0000", out output, out name, out report, state));
            Assert.Equal("Report_FAIL.csv", name);
            Assert.Contains("[FW_Verify],FAIL", report);
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, RunItem("FW_Verify", "Path=no_such.hex", out output, out name, out report, state));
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
            string output, name, report;
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(0, RunItem("ChargeCurve_Test", "[ChargeCurve]\n" + points, out output, out name, out report));
                Assert.Equal("Report_PASS.csv", name);
                string[] lines = report.Split('\n');
                int node = Array.FindIndex(lines, l => l.Contains("Node_9, Position: {X=40,Y=24}"));
                int[] values = lines[node + 1].Split(',').Skip(1).Select(int.Parse).ToArray();
                Assert.Equal(26, values.Length);
                Assert.True(values.First() > values.Last(), lines[node + 1]);
            }
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, RunItem("ChargeCurve_Test", "[ChargeCurve]\n" + points.Replace("40,24", "41,24"), out output, out name, out report));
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
            string output, name, report;
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, RunItem("GPIO_Test", "", out output, out name, out report));
            Assert.Equal("Report_FAIL.csv", name);
            Assert.EndsWith("Result,FAIL\n", report);
        }
    }
}
