using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

public class CallItsTests : IDisposable
{
    // Laid out as Call_ITS finds it under Mono, where '\' is a file-name character:
    //   work/                          the working directory
    //   work\IDPinSetting.ini          <working directory>\IDPinSetting.ini
    //   ITS\ITS_Main.sh                the existence check of <Path>\<Executable_File_Name>
    //   ITS/ITS_Main.sh                what Process.Start runs (Mono turns '\' into '/' there)
    //   ITS\Config\History.ini         <Path>\Config\History.ini
    //   touchdev.ini                   the touch-controller stand-in's settings
    readonly string m_Root = Path.Combine(Path.GetTempPath(), "Call_ITS.Tests." + Guid.NewGuid().ToString("N"));
    string History { get { return Path.Combine(m_Root, @"ITS\Config\History.ini"); } }
    string Started { get { return Path.Combine(m_Root, "started.txt"); } }

    const string Script = "#!/bin/sh\n"
        + "d=$(dirname \"$0\")\n"
        + "echo \"started $(grep Path= \"$d\\\\Config\\\\History.ini\" | tr -d '\\r')\" >> \"$d/../started.txt\"\n"
        + "sleep 1\n"
        + "echo ended >> \"$d/../started.txt\"\n";

    public CallItsTests()
    {
        Directory.CreateDirectory(Path.Combine(m_Root, "work"));
        Directory.CreateDirectory(Path.Combine(m_Root, "ITS"));
        File.WriteAllText(Path.Combine(m_Root, "ITS/ITS_Main.sh"), Script);
        File.WriteAllText(Path.Combine(m_Root, @"ITS\ITS_Main.sh"), Script);
        Process.Start("chmod", "+x \"" + Path.Combine(m_Root, "ITS/ITS_Main.sh") + "\"").WaitForExit();
        File.WriteAllText(History, "[SensorTest_ProfilePath]\r\nPath=old.ini\r\n");
    }

    public void Dispose()
    {
        Directory.Delete(m_Root, true);
    }

    void Layout(string sequence, int sensorId, int customerId, int firmwareId)
    {
        File.WriteAllText(Path.Combine(m_Root, @"work\IDPinSetting.ini"),
            "[INI_FILE]\r\nTest_Sequence=" + sequence + "\r\n" +
            "[PATH]\r\nPath=" + Path.Combine(m_Root, "ITS") + "\r\nPathRule=Absolute_Path\r\nExecutable_File_Name=ITS_Main.sh\r\n" +
            "[SENSOR_ID]\r\n7=D:\\Profile\\Sensor7.ini\r\n9=D:\\Profile\\Sensor9.ini\r\n" +
            "[FWID]\r\nAB120102=D:\\Profile\\AB12_0102.ini\r\n" +
            "[EDID]\r\nEDID_StartByte=8\r\nEDID_EndByte=11\r\nEDID1_Data=4C2D0F0A\r\nEDID1_Profile=D:\\Profile\\Edid1.ini\r\n" +
            "EDID2_Data=4C2D0F0B\r\nEDID2_Profile=D:\\Profile\\Edid2.ini\r\n");
        File.WriteAllText(Path.Combine(m_Root, "touchdev.ini"), string.Format(
            "[Device]\r\nVID=0x222A\r\nPID=0x5021\r\nProtocol=V6\r\nSensorID={0}\r\nCustomerID=0x{1:X4}\r\nFirmwareID=0x{2:X4}\r\n",
            sensorId, customerId, firmwareId));
    }

    /// <summary>
    /// Runs Call_ITS.exe from its start; each "Error" message box is answered with Enter.
    /// Returns the number of message boxes.
    /// </summary>
    int Run()
    {
        string exe = Path.Combine(Path.GetDirectoryName(typeof(CallItsTests).Assembly.Location), "Call_ITS.exe");
        ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\"");
        psi.UseShellExecute = false;
        psi.WorkingDirectory = Path.Combine(m_Root, "work");
        psi.RedirectStandardError = true;
        psi.EnvironmentVariables["ITS_DEVICE_INI"] = Path.Combine(m_Root, "touchdev.ini");
        HashSet<string> boxes = new HashSet<string>();
        using (Process p = Process.Start(psi))
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!p.WaitForExit(300))
            {
                foreach (string w in Xdotool("search --onlyvisible --pid " + p.Id + " --name ^Error$").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Xdotool("key --window " + w + " Return");
                    boxes.Add(w);
                }
                if (sw.Elapsed > TimeSpan.FromSeconds(60))
                {
                    p.Kill();
                    throw new TimeoutException("Call_ITS did not end");
                }
            }
            Assert.True(p.ExitCode == 0, p.StandardError.ReadToEnd());
        }
        return boxes.Count;
    }

    static string Xdotool(string args)
    {
        ProcessStartInfo psi = new ProcessStartInfo("xdotool", args);
        psi.UseShellExecute = false;
        psi.RedirectStandardOutput = true;
        psi.RedirectStandardError = true;
        using (Process p = Process.Start(psi))
        {
            string s = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return s;
        }
    }

    [Fact]
    public void SensorId_ProfileWrittenIntoHistory_ProgramStartedAndWaitedFor()
    {
        Layout("SENSOR_ID", 7, 0xAB12, 0x0102);
        Assert.Equal(0, Run());
        Assert.Contains("Path=D:\\Profile\\Sensor7.ini", File.ReadAllLines(History));
        Assert.Equal(new[] { "started Path=D:\\Profile\\Sensor7.ini", "ended" }, File.ReadAllLines(Started));
    }

    [Fact]
    public void SensorIdWithoutEntry_NextModeLooksUpCustomerAndFirmwareIdAsUpperHex()
    {
        Layout("SENSOR_ID|FWID", 3, 0xAB12, 0x0102);
        Assert.Equal(1, Run());
        Assert.Contains("Path=D:\\Profile\\AB12_0102.ini", File.ReadAllLines(History));
        Assert.Equal("started Path=D:\\Profile\\AB12_0102.ini", File.ReadAllLines(Started)[0]);
    }

    [Fact]
    public void NoEntryMatches_HistoryKept_NothingStarted()
    {
        Layout("SENSOR_ID|FWID", 3, 0xAB12, 0x0103);
        Assert.Equal(2, Run());
        Assert.Contains("Path=old.ini", File.ReadAllLines(History));
        Assert.False(File.Exists(Started));
    }

    [Fact]
    public void Edid_BytesOfTheRegistryMonitorPickTheirProfile()
    {
        // Mono keeps the registry under MONO_REGISTRY_PATH; the monitor's instance below Enum is
        // what the WMI query names, its Device Parameters hold the EDID bytes compared (8..11).
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(m_Root, "registry"));
        byte[] edid = new byte[128];
        new byte[] { 0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00, 0x4C, 0x2D, 0x0F, 0x0B }.CopyTo(edid, 0);
        using (RegistryKey k = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Enum\DISPLAY\SAM0F0B\5&1a2b3c4d&0&UID4352\Device Parameters"))
            k.SetValue("EDID", edid, RegistryValueKind.Binary);
        Layout("EDID|SENSOR_ID", 7, 0xAB12, 0x0102);
        Assert.Equal(0, Run());
        Assert.Equal(new[] { "started Path=D:\\Profile\\Edid2.ini", "ended" }, File.ReadAllLines(Started));
    }

    /// <summary>
    /// A monitor name under Enum\DISPLAY with no device instance, so that WMI lists no display
    /// (written as files of Mono's registry: its path is fixed in this process by the first test).
    /// </summary>
    void DisplayNameWithoutDevice()
    {
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(m_Root, "registry"));
        Directory.CreateDirectory(Path.Combine(m_Root, "registry/LocalMachine/system/currentcontrolset/enum/display/sam0f0b"));
    }

    [Fact]
    public void EdidWithoutKnownDisplay_ReportedAndNextModeRuns()
    {
        DisplayNameWithoutDevice();
        Layout("EDID|SENSOR_ID", 7, 0xAB12, 0x0102);
        Assert.Equal(1, Run());
        Assert.Equal(new[] { "started Path=D:\\Profile\\Sensor7.ini", "ended" }, File.ReadAllLines(Started));
    }

    [Fact]
    public void TwoModesEndingWithoutSuccess_ToolEndsNormally()
    {
        // SENSOR_ID finds no History.ini, EDID an end byte below the start byte: both stop the monitor
        // (the first stop closes the form, so EDID's message box closes at once).
        DisplayNameWithoutDevice();
        Layout("SENSOR_ID|EDID", 7, 0xAB12, 0x0102);
        File.Delete(History);
        string ini = Path.Combine(m_Root, @"work\IDPinSetting.ini");
        File.WriteAllText(ini, File.ReadAllText(ini).Replace("EDID_EndByte=11", "EDID_EndByte=7"));
        Run();
        Assert.False(File.Exists(Started));
    }
}
