using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ITS_Console;
using TalvaVan;
using Xunit;

namespace ITS_Console.Tests
{
    /// <summary>
    /// The built program in a folder of its own, with the test data beside it (IDPinSetting.ini,
    /// hex files, an empty Config\History.ini), run as "mono ITS_Console.exe args" against the
    /// touch-controller stand-in (touchdev.ini: V6 6.0.9, ILI2901, PID 0x5021, 40 x 24).
    /// </summary>
    public class ConsoleProgram : IDisposable
    {
        public readonly string Dir;

        public ConsoleProgram()
        {
            string src = Path.GetDirectoryName(typeof(ConsoleProgram).Assembly.Location);
            Dir = Path.Combine(Path.GetTempPath(), "its_console_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            foreach (string f in Directory.GetFiles(src))
                File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
            foreach (string f in Directory.GetFiles(Path.Combine(src, "data")))
                File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
            // The hex file is parsed and the reports decoded by the program itself, not by the
            // common flow.
            Directory.CreateDirectory(Path.Combine(Dir, "NoFwUpgradeCommonFlow"));
            Directory.CreateDirectory(Path.Combine(Dir, "NoReportCommonFlow"));
            // The sensor test reads its charge-curve settings from Config\ChargeCurve.xml.
            File.Copy(Path.Combine(Dir, "ChargeCurve.xml"), Path.Combine(Dir, "Config\\ChargeCurve.xml"));
            // The program names it Config\History.ini, one file name here.
            File.WriteAllText(Path.Combine(Dir, "Config\\History.ini"), "[SensorTest_ProfilePath]\r\nPath=\r\n");
        }

        /// <summary>
        /// Runs the program on a device of its own (fresh memory); returns the exit code, with the
        /// output in output.
        /// </summary>
        public int Run(out string output, params string[] args)
        {
            return RunOnDevice(null, null, out output, args);
        }

        /// <summary>
        /// As Run, on the device the settings file describes (null: touchdev.ini) with the memory
        /// kept in the state file (null: a fresh one).
        /// </summary>
        public int RunOnDevice(string deviceIni, string state, out string output, params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "ITS_Console.exe " + string.Join(" ", args.Select(x => "\"" + x + "\"")));
            psi.WorkingDirectory = Dir;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.RedirectStandardInput = true;
            psi.EnvironmentVariables["ITS_DEVICE_STATE"] = state ?? Path.Combine(Dir, Guid.NewGuid().ToString("N") + ".state");
            if (deviceIni != null)
                psi.EnvironmentVariables["ITS_DEVICE_INI"] = deviceIni;
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Close();
                var err = p.StandardError.ReadToEndAsync();
                output = p.StandardOutput.ReadToEnd() + err.Result;
                Assert.True(p.WaitForExit(120000), "the program did not end");
                return p.ExitCode;
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    public class ConsoleTests : IClassFixture<ConsoleProgram>
    {
        private readonly ConsoleProgram m_Program;

        public ConsoleTests(ConsoleProgram program)
        {
            m_Program = program;
        }

        [Fact]
        public void Info_ShowsTheVersionsAndPanelOfTheDevice()
        {
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/i"));
            Assert.Contains("[Firmware Version]\r\n0x07.0x00.0x00.0x01", output);
            Assert.Contains("AA X Channel : 40", output);
        }

        [Fact]
        public void RawCommand_ShowsTheReplyBytes()
        {
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/cmd=03,A3,01,03,42"));
            Assert.Contains("Reply: 0x06,0x00,0x09", output);
        }

        [Fact]
        public void SetMode_IsWhatGetModeReadsBack()
        {
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/setmode2", "/getmode"));
            Assert.Contains("Mode: 2", output);
        }

        [Fact]
        public void TouchOffAndOn_SwitchTheDeviceMode()
        {
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/touch_off", "/cmd=03,A3,01,02,F0", "/touch_on", "/cmd=03,A3,01,02,F0"));
            int off = output.IndexOf("Reply: 0x01,"), on = output.IndexOf("Reply: 0x00,");
            Assert.True(off >= 0 && on > off, output);
        }

        [Fact]
        public void CheckIC_PassesForTheDeviceICAndGivesItsCodeForAnother()
        {
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/chkic=ILI2901"));
            Assert.Equal((int)ErrorCodes.ITS_ERR_CHECK_IC_NG, m_Program.Run(out output, "/chkic=ILI2316"));
        }

        [Fact]
        public void SoftwareReset_PutsTheDeviceBackToItsStartMode()
        {
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/touch_off", "/sw_rst", "/cmd=03,A3,01,02,F0"));
            Assert.Contains("Reply: 0xFF,", output);
        }

        /// <summary>
        /// The check finds the firmware different, the upgrade writes it (the device reports its
        /// version after), then the check finds it the same; force writes it again.
        /// </summary>
        [Fact]
        public void Upgrade_WritesTheFirmwareTheDeviceReportsAfter()
        {
            string state = Path.Combine(m_Program.Dir, Guid.NewGuid().ToString("N") + ".state");
            string output;
            Assert.Equal((int)ErrorCodes.ITS_ERR_UPGRADE_FW_NG, m_Program.RunOnDevice(null, state, out output, "/c", "fw_07000002.hex"));
            Assert.Contains("CRC different!!", output);
            Assert.Equal(0, m_Program.RunOnDevice(null, state, out output, "fw_07000002.hex"));
            Assert.Contains("Upgrade Done!!", output);
            Assert.Equal(0, m_Program.RunOnDevice(null, state, out output, "/i"));
            Assert.Contains("[Firmware Version]\r\n0x07.0x00.0x00.0x02", output);
            Assert.Equal(0, m_Program.RunOnDevice(null, state, out output, "/c", "fw_07000002.hex"));
            Assert.Contains("CRC OK!!", output);
            Assert.Equal(0, m_Program.RunOnDevice(null, state, out output, "/f", "fw_07000002.hex"));
        }

        [Fact]
        public void Upgrade_OfAHexFileForAnotherIC_IsRefused()
        {
            string output;
            Assert.Equal((int)ErrorCodes.ITS_ERR_FW_NOT_MATCHED, m_Program.Run(out output, "fw_ili2316.hex"));
            Assert.Equal((int)ErrorCodes.ITS_ERR_FW_NOT_FOUND, m_Program.Run(out output, "missing.hex"));
        }

        /// <summary>
        /// A line whose checksum is wrong stops the decode before the hex names its IC: the
        /// upgrade fails, the file is not taken for another IC's.
        /// </summary>
        [Fact]
        public void Upgrade_OfAHexFileWithABrokenLineChecksum_Fails()
        {
            string[] lines = File.ReadAllLines(Path.Combine(m_Program.Dir, "fw_07000002.hex"));
            lines[1] = lines[1].Substring(0, lines[1].Length - 2) + "00";
            File.WriteAllLines(Path.Combine(m_Program.Dir, "fw_broken.hex"), lines);
            string output;
            Assert.Equal((int)ErrorCodes.ITS_ERR_UPGRADE_FW_NG, m_Program.Run(out output, "fw_broken.hex"));
            Assert.Contains("Hex Checksum Error!", output);
        }

        [Fact]
        public void CallITS_KeepsTheProfileOfTheDeviceSensorID()
        {
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/call_its"));
            Assert.Contains("Path=Profile\\Sensor_ID_1.ini", File.ReadAllText(Path.Combine(m_Program.Dir, "Config\\History.ini")));
        }

        /// <summary>
        /// The profile /call_its keeps (Profile\Sensor_ID_1.ini for sensor ID 1) passes the IC
        /// verify and its report is written; a profile for another IC fails; none is lost.
        /// </summary>
        [Fact]
        public void SensorTest_OfTheProfileCallITSChose_WritesItsReport()
        {
            string profile = Path.Combine(m_Program.Dir, "Profile_Sensor.ini");
            File.Copy(profile, Path.Combine(m_Program.Dir, "Profile\\Sensor_ID_1.ini"), true);
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/call_its", "/sensortest"));
            Assert.Contains("Sensor test: PASS", output);
            string report = Directory.GetFiles(m_Program.Dir, "Report_PASS.csv", SearchOption.AllDirectories).Single();
            Assert.Contains("[IC_Verify],PASS", File.ReadAllText(report));
            // The short test's channel values, both rows read in the short CDC mode, are in the
            // report (touchdev.ini: ShortBase=3900, Noise=8).
            Assert.Contains("[Short_Test],PASS\nX_SLK,(X_000)", File.ReadAllText(report));
            Assert.Contains("\nY_SLK,(X_000)", File.ReadAllText(report));
            string[] lines = File.ReadAllLines(report);
            foreach (string row in new[] { "X_SLK,", "Y_SLK," })
                Assert.All(lines[Array.FindIndex(lines, l => l.StartsWith(row)) + 1].Split(',').Skip(1), v => Assert.InRange(int.Parse(v), 3892, 3908));
            Assert.Contains("[Open_Test],PASS\nNormal,(X_000)", File.ReadAllText(report));

            File.WriteAllText(Path.Combine(m_Program.Dir, "Profile_Other.ini"), File.ReadAllText(profile).Replace("ILI2901", "ILI2511"));
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, m_Program.Run(out output, "/sensortest=Profile_Other.ini"));
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_PROFILE_LOST, m_Program.Run(out output, "/sensortest=missing.ini"));
        }

        /// <summary>
        /// The open item judges each node against its Min_Threshold (the device's open frame
        /// rises from touchdev.ini's OpenBase=2200): nodes below it fail the test.
        /// </summary>
        [Fact]
        public void SensorTest_OfAnOpenItemBelowItsMinimum_Fails()
        {
            string profile = File.ReadAllText(Path.Combine(m_Program.Dir, "Profile_Sensor.ini"));
            File.WriteAllText(Path.Combine(m_Program.Dir, "Profile_OpenMin.ini"), profile.Replace("[Open_Test]\r\n", "[Open_Test]\r\nMin_Threshold=2250\r\n"));
            string output;
            Assert.Equal((int)ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL, m_Program.Run(out output, "/sensortest=Profile_OpenMin.ini"));
            Assert.Contains("Open_Test: FAIL", output);
        }

        [Fact]
        public void GetProtocol_ShowsTheProtocolVersion()
        {
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/get_protocol"));
            Assert.Contains("Protocol: V6.0.9", output);
        }

        [Fact]
        public void CDC_WritesTheFramesOfThePanel()
        {
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/cdc=Mutual_Raw,3"));
            // The program names the record Record_CDC\<time>.cdc under its folder.
            string record = File.ReadAllText(Directory.GetFiles(m_Program.Dir, "*.cdc").Single());
            Assert.Contains("F=3;", record);
            Assert.Contains("X=40;Y=24;", record);
        }

        /// <summary>
        /// A device with a pen (touchdev.ini [Touch] Pen=1) that hovers and touches by turns.
        /// </summary>
        [Fact]
        public void WaitForHoverAndPen_EndWhenThePenHoversAndTouches()
        {
            string penIni = Path.Combine(m_Program.Dir, "touchdev_pen.ini");
            File.WriteAllText(penIni, File.ReadAllText(Path.Combine(m_Program.Dir, "touchdev.ini")).Replace("Pen=0", "Pen=1"));
            string output;
            Assert.Equal(0, m_Program.RunOnDevice(penIni, null, out output, "/wait_hover=5000", "/wait_pen=5000"));
            Assert.Contains("Pen Hover: OK", output);
            Assert.Contains("Pen Touch: OK", output);
            Assert.Equal((int)ErrorCodes.ITS_ERR_OTHERS_NG, m_Program.Run(out output, "/wait_pen=300"));
        }

        [Fact]
        public void LogPath_WritesTheRunToALogFileThere()
        {
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/log_path=logs", "/get_protocol"));
            string log = Directory.GetFiles(m_Program.Dir, "logs\\ITS_Log_*.txt").Single();
            Assert.Contains("Protocol: V6.0.9", File.ReadAllText(log));
        }

        [Fact]
        public void Help_ListsTheCommands()
        {
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/h"));
            Assert.Contains("check_mcu", output);
        }

        [Fact]
        public void StressTest_RepeatsTheCommandsUntilTheInputEnds()
        {
            string output;
            Assert.Equal(0, m_Program.Run(out output, "/stresstest", "/get_protocol"));
            Assert.Contains("round 1", output);
        }

        /// <summary>
        /// Arguments that are no command, or a command whose value does not parse, end with their
        /// error code before or without touching the device.
        /// </summary>
        [Fact]
        public void BadArguments_GiveTheirErrorCodes()
        {
            string output;
            Assert.Equal((int)ErrorCodes.ITS_ERR_OTHERS_NG, m_Program.Run(out output, "/nonsense"));
            Assert.Equal((int)ErrorCodes.ITS_ERR_CMD_EMPTY_NG, m_Program.Run(out output, "/cmd="));
            Assert.Equal((int)ErrorCodes.ITS_ERR_SET_TUNING_MODE_NUM_NG, m_Program.Run(out output, "/setmode"));
            Assert.Equal((int)ErrorCodes.ITS_ERR_PARSE_CDC_CHARTTYPE_NG, m_Program.Run(out output, "/cdc=NoSuchType"));
            Assert.Equal((int)ErrorCodes.ITS_ERR_INITAIL_DEVICE_NG, m_Program.Run(out output, "/pid=0x1234", "/get_protocol"));
            Assert.Equal(0, m_Program.Run(out output, "/pid=0x5021", "/get_protocol"));
        }

        /// <summary>
        /// A file name ending in .hex is the upgrade; switches with a value are taken by prefix.
        /// </summary>
        [Fact]
        public void Parsing_MatchesHexFilesAndValuedSwitches()
        {
            Assert.Equal(enCMD_List.upgrade, CommandExtensions.ParseCommand("fw_07000002.hex"));
            Assert.Equal(enCMD_List.None, CommandExtensions.ParseCommand("fw.hex.txt"));
            Assert.Equal(enCMD_Parms_List.pid, "/pid=0x5021".ParseCommandParms());
            Assert.Equal(enCMD_Parms_List.logpath, "/log_path=logs".ParseCommandParms());
            Assert.Equal(enCMD_Parms_List.None, "/cdc=Mutual_Raw".ParseCommandParms());
        }
    }

    /// <summary>
    /// The lot-number link to the production-line host (TalvaVan's NetConnection), against a host
    /// on loopback.
    /// </summary>
    public class NetConnectionTests
    {
        // A SET_LOT_NO message is answered OK and its lot taken; when the host closes the
        // connection, the waiting thread ends.
        [Fact]
        public void WaitData_AnswersTheLotNumber_AndEndsWhenTheHostCloses()
        {
            TcpListener host = new TcpListener(IPAddress.Loopback, 0);
            host.Start();
            NetConnection net = new NetConnection();
            net.IniSetting.strIP = "127.0.0.1";
            net.IniSetting.strPort = ((IPEndPoint)host.LocalEndpoint).Port.ToString();
            Assert.True(net.ConnectServer());
            TcpClient peer = host.AcceptTcpClient();
            NetConnection.MyObject obj = new NetConnection.MyObject();
            Thread wait = new Thread(net.WaitData) { IsBackground = true };
            wait.Start(obj);

            byte[] msg = Encoding.ASCII.GetBytes("<?xml version='1.0' encoding='UTF-8'?><Request><Cmd>SET_LOT_NO</Cmd><Param1>LOT42</Param1></Request>");
            peer.GetStream().Write(msg, 0, msg.Length);
            byte[] reply = new byte[1024];
            int n = peer.GetStream().Read(reply, 0, reply.Length);
            Assert.Contains("<Result>OK</Result>", Encoding.ASCII.GetString(reply, 0, n));

            peer.Close();
            Assert.True(wait.Join(3000));
            Assert.Equal("LOT42", obj.result);
            host.Stop();
        }
    }
}
