using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ITS_Console.Tests
{
    /// <summary>
    /// Items of the V6 sensor test run one at a time (after the IC verify) by "/sensortest=" against
    /// the touch-controller stand-in, whose mutual frames rise from touchdev.ini's RawBase=3000 by up
    /// to Spread=120 over the panel, with Noise=8.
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
        /// (lines); returns the exit code, with the output and the text of the run's report.
        /// </summary>
        private int RunItem(string item, string settings, out string output, out string report)
        {
            string name = item + "_" + Guid.NewGuid().ToString("N");
            string profile = File.ReadAllText(Path.Combine(m_Program.Dir, "Profile_Sensor.ini"));
            profile = profile.Substring(0, profile.IndexOf("[Short_Test]")).Replace("Path=Report", "Path=" + name);
            File.WriteAllText(Path.Combine(m_Program.Dir, name + ".ini"), profile + "[" + item + "]\r\nEnable=True\r\n" + settings.Replace("\n", "\r\n") + "\r\n");
            int code = m_Program.Run(out output, "/sensortest=" + name + ".ini");
            report = File.ReadAllText(Directory.GetFiles(m_Program.Dir, "Report_*.csv", SearchOption.AllDirectories).Single(f => f.Contains(name)));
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
            string output, report;
            Assert.Equal(0, RunItem("P2P_Test", "Max_Threshold=3200", out output, out report));
            Assert.Contains("[P2P_Test],PASS\nMax_Threshold,3200\nP2P_Test,(X_000)", report);
            Assert.All(RowAfter(report, "P2P_Test,"), v => Assert.InRange(v, 2990, 3130));
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, RunItem("P2P_Test", "Max_Threshold=3050", out output, out report));
            Assert.Contains("P2P_Test: FAIL", output);
            Assert.Contains(",*3", report);
        }

        [Fact]
        public void Uniformity_JudgesTheEnabledRawDataSectorAgainstItsMaximum()
        {
            string output, report;
            Assert.Equal(0, RunItem("Uniformity_Test", "RawData_En=True\nUniformity_RawData_Max_Threshold=3200", out output, out report));
            Assert.Contains("[Uniformity_Test],PASS", report);
            Assert.All(RowAfter(report, "RawData_Max,"), v => Assert.InRange(v, 2990, 3130));
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, RunItem("Uniformity_Test", "RawData_En=True\nUniformity_RawData_Max_Threshold=3050", out output, out report));
            Assert.Contains("Uniformity_Test: FAIL", output);
        }

        /// <summary>
        /// Neighbouring nodes differ by the panel's gradient and noise (under 20), TX lines on
        /// average by about 2.
        /// </summary>
        [Fact]
        public void MicroOpen_JudgesTheRxAndTxDeltasAgainstTheirThresholds()
        {
            string output, report;
            const string en = "RX_Delta_En=True\nTX_Avg_Delta_En=True\nTX_Avg_Delta_Threshold=100\n";
            Assert.Equal(0, RunItem("MicroOpen_Test", en + "RX_Delta_Threshold=100", out output, out report));
            Assert.Contains("[MicroOpen_Test],PASS", report);
            Assert.All(RowAfter(report, "RX_Delta,"), v => Assert.InRange(v, 0, 20));
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, RunItem("MicroOpen_Test", en + "RX_Delta_Threshold=10", out output, out report));
            Assert.Contains("MicroOpen_Test: FAIL", output);
        }
    }
}
