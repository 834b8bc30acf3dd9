/*
 * Covers four areas: firmware image decoding, the console tool, sensor-test judgement and report
 * helpers, and reads from a real device through the V6 flow. NewDevice builds a GBV around its own
 * NotStaticVar, for tests that enumerate nothing. OpenV6Device enumerates HID devices filtered to
 * vendor 0x222A and wires the V6 decode method, method set, HID flow and device main onto the
 * first one found. Device tests open the read monitor before any request and stop it in finally.
 * StaticVar and the device are shared by the whole process, so the assembly attribute runs the
 * test classes one at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using CommonExt;
using FuncMethodCmd;
using FuncMethodCmd.Tools.ProcessorTools;
using FuncMethodCmd.V6;
using ThirdPartyTools;
using Xunit;

// The test classes share the one device of the process (the stand-in) and StaticVar: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FuncMethodCmd.Tests
{
    public class FuncMethodCmdTests
    {
        private static string Data(string name)
        {
            // Resolves test inputs from the data folder beside the built test assembly, so they do
            // not depend on the working directory.
            return Path.Combine(Path.GetDirectoryName(typeof(FuncMethodCmdTests).Assembly.Location), "data", name);
        }

        /// <summary>
        /// The per-device objects as the studio and console build them.
        /// </summary>
        internal static GBV NewDevice(out NotStaticVar LocalVariable)
        {
            // The variable set is handed back through out so a test can fill panel and CDC data
            // that the GBV's tools then read.
            LocalVariable = new NotStaticVar();
            // Device index 0 with a fresh HID_API; unlike OpenV6Device, no enumeration or vendor
            // filtering happens here.
            return new GBV(0, new CyveNex.HID_API(), ref LocalVariable);
        }

        /// <summary>
        /// The touch-controller stand-in (touchdev.ini: V6, 40 x 24 channels), found as the tools
        /// find it, with the V6 method set, HID flow and device main as the console assigns them.
        /// </summary>
        internal static GBV.GlobeClass OpenV6Device(out NotStaticVar var, out GBV gbv)
        {
            // The vendor filter is static, so it is cleared first to drop entries left by earlier
            // calls before 0x222A is added.
            StaticVar.m_VID_Filter.Clear();
            StaticVar.m_VID_Filter.Add(0x222A);
            // The device tests assert this count is 1; lsMain_USBDevInfo[0] below needs at least
            // one enumerated device.
            StaticVar.iNowDeviceCnts = CyveNex.Static_HID.EnumDevice(0);
            CyveNex.Static_HID.SyncMaiDevInfoBuff(CyveNex.DevSyncStatus.ADD_NEW);
            var = new NotStaticVar();
            CyveNex.HID_API hid = new CyveNex.HID_API();
            gbv = new GBV(0, hid, ref var);
            GBV.GlobeClass g = gbv.Globe_Multi;
            // Order matters: the decode method is set before AssignDECODE_Func uses it, the method
            // set is built on the script core, the flow wraps the method set by ref, and the
            // device main wraps the flow.
            g.m_ScriptCore._DecodeMethod = new CyveNex.DecodeMethod_V6(ref var);
            g.m_ScriptCore.AssignDECODE_Func();
            g.m_Method_CMD = new FuncMethod_V6(g.m_ScriptCore, StaticVar.lsMain_USBDevInfo[0].stuDeviceType, ref var);
            g.m_Flow = new CommandFlow.FlowClass_V6_HID(0, hid, ref g.m_Method_CMD);
            g._DeviceMain = new DeviceMain_V6(0, g.m_Flow);
            return g;
        }

        [Fact]
        public void IntelHex_ParsedAndWrittenBack_GivesTheSameBlocks()
        {
            NotStaticVar var;
            GBV gbv = NewDevice(out var);
            var flow = gbv.Globe_Multi.m_Flow;
            string err = "";

            // The decoded blocks land in var.VarUpgrade_Multi.CodeBlock, the variable set this GBV
            // was built with.
            FirmwareUpgrade upgrade = new FirmwareUpgrade(0, flow);
            Assert.True(upgrade.DecodeFile_API_forMerage2Hex("", Data("fw_v6.hex"), ref err), err);
            // Keeps each block's address, data and CRC from the first decode, to compare with the
            // blocks after the write-back and second decode.
            var blocks = var.VarUpgrade_Multi.CodeBlock.Select(x => new { x.StartAddress, Data = x.OneBlockData, x.Block_CRC16 }).ToList();
            // The code below the mapping (with the mapping) and the one flash block the mapping names.
            Assert.Equal(2, blocks.Count);
            Assert.Equal(0x3000u, blocks[1].StartAddress);
            Assert.Equal(0xA5, blocks[1].Data[0]);

            Hex_Processor hex = new Hex_Processor(flow);
            // ParserHexInfo takes no file name; the version fields asserted below are those of the
            // image decoded just above.
            hex.ParserHexInfo();
            Assert.True(hex.DecodeHexInfo.bIsV6);
            Assert.Equal(new Version(6, 0, 8), hex.DecodeHexInfo.ProtocolVer);
            Assert.Equal(new[] { 1, 2, 3, 4 }, hex.DecodeHexInfo.ArrTuningVersion);
            Assert.Equal(3, hex.DecodeHexInfo.EnableModeCnt);

            // A GUID file name keeps runs from colliding; the file is deleted in finally even when
            // an assertion fails.
            string outPath = Path.Combine(Path.GetTempPath(), "fmc_written_" + Guid.NewGuid().ToString("N") + ".hex");
            try
            {
                // One tuning entry at 0x4000 goes into the combine, yet the re-decoded file must
                // still give the same two blocks.
                var tuning = new List<TuningVariable.XML_DATA> { new TuningVariable.XML_DATA { inStartAddr = 0x4000 } };
                new TuningCompare_V6(flow).Combine_TuningToHex(new StringBuilder(), var.VarUpgrade_Multi.CodeBlock.ToList(), tuning, hex, outPath);

                Assert.True(upgrade.DecodeFile_API_forMerage2Hex("", outPath, ref err), err);
                var again = var.VarUpgrade_Multi.CodeBlock;
                // Round trip: the written file must decode to the same block count, with equal
                // start address, bytes and CRC16 for every block.
                Assert.Equal(blocks.Count, again.Count);
                for (int i = 0; i < blocks.Count; i++)
                {
                    Assert.Equal(blocks[i].StartAddress, again[i].StartAddress);
                    Assert.Equal(blocks[i].Data, again[i].OneBlockData);
                    Assert.Equal(blocks[i].Block_CRC16, again[i].Block_CRC16);
                }
            }
            finally
            {
                File.Delete(outPath);
            }
        }

        [Fact]
        public void IntelHex_WithABadChecksum_IsRefused()
        {
            NotStaticVar var;
            GBV gbv = NewDevice(out var);
            // Works on a temporary copy so the shared data file is never altered.
            string path = Path.Combine(Path.GetTempPath(), "fmc_bad_" + Guid.NewGuid().ToString("N") + ".hex");
            try
            {
                // The last data line gets a wrong checksum byte.
                string[] lines = File.ReadAllLines(Data("fw_v6.hex"));
                // Replaces the last two hex digits of the line before the last, which hold the
                // Intel HEX record checksum, with 00; the test relies on the original byte not
                // being 00.
                lines[lines.Length - 2] = lines[lines.Length - 2].Substring(0, lines[lines.Length - 2].Length - 2) + "00";
                File.WriteAllLines(path, lines);
                string err = "";
                FirmwareUpgrade upgrade = new FirmwareUpgrade(0, gbv.Globe_Multi.m_Flow);
                // Refusal means a false result together with an error text that mentions Checksum.
                Assert.False(upgrade.DecodeFile_API_forMerage2Hex("", path, ref err));
                Assert.Contains("Checksum", err);
                // The managed decode that the FW verify and upgrade use refuses it too.
                typeof(FirmwareUpgrade).GetField("use_commonflow", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(upgrade, false);
                Assert.True(upgrade.DecodeFile_API("", path, ref err, false) < 0);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ScriptCsv_KeepsTheCommandLines()
        {
            NotStaticVar var;
            GBV gbv = NewDevice(out var);
            List<string> script;
            // LoadScript hands back the kept lines through out.
            new ConsoleTool(0, gbv.Globe_Multi.m_Flow).LoadScript(Data("script.csv"), out script);
            // Comment lines (any '#') and blank lines are dropped; the order stays.
            Assert.Equal(new[] { "Cmd,0x03,0xA3,0x01,0x03,0x42", "Delay,50", "Cmd,0x03,0xA3,0x01,0x08,0x40" }, script);
        }

        [Fact]
        public void ConsoleTool_Stop_EndsTheListeningThatStartBegan()
        {
            NotStaticVar var;
            GBV gbv = NewDevice(out var);
            ConsoleTool tool = new ConsoleTool(0, gbv.Globe_Multi.m_Flow);
            // Start must raise the console running flag; Stop must clear it together with the
            // thread-listening flag.
            tool.ConsoleTool_Start();
            Assert.True(var._Console_VAR.bRunningStatus);
            tool.ConsoleTool_Stop();
            Assert.False(var.VarThread_Multi.m_bThreadListening);
            Assert.False(var._Console_VAR.bRunningStatus);
        }

        [Fact]
        public void OpenTestJudgement_MarksTheFailedNodesOfAFrame()
        {
            // The panel is built by hand, without a GBV: 3 x 2 nodes and no keys, which is all
            // Judge_Open_LowLimit_Test reads here.
            NotStaticVar var = new NotStaticVar();
            var.Var_Multi.DevPanelInfo = new Panel_Info();
            var.Var_Multi.DevPanelInfo.iAA_X = 3;
            var.Var_Multi.DevPanelInfo.iAA_Y = 2;
            var.Var_Multi.DevPanelInfo.iKeyAmounts = 0;
            var.Var_Multi.DevPanelInfo.g_KeyInfo = new Key_Prototype(enKey_Mode.NO_Key, null);
            // Frame index is x + y * 3, so the raw 12 at index 4 is the only failed node.
            var.VarSenTest_Multi.Open.frame_raw = new[] { 100, 101, 102, 103, 12, 105 };
            var.VarSenTest_Multi.Open.node_failed = new[] { false, false, false, false, true, false };

            MultiSenTest_VAR.TestStatus status = new MultiSenTest_VAR.TestStatus();
            DataTable table = new DataTable();
            // One report table with columns X_1 to X_3 and two rows, one per Y line; IsReportNull
            // starts true and must turn false once results are written.
            for (int x = 0; x < 3; x++)
                table.Columns.Add("X_" + (x + 1), typeof(string));
            table.Rows.Add("", "", "");
            table.Rows.Add("", "", "");
            status.DT_ReportArr = new[] { table };
            status.IsReportNull = new List<bool> { true };

            new SensorTest_Judgement(0, ref var).Judge_Open_LowLimit_Test(0, ref status);

            // Node (x=1, y=1) is index 1 + 1 * 3 = 4: starred and counted once.
            Assert.Equal(1, status.iFailCnts);
            // The failed cell gets a '*' before its raw value; row 1, column 0 is index 3 and is
            // written plainly as 103.
            Assert.Equal("*12", table.Rows[1][1]);
            Assert.Equal("103", table.Rows[1][0]);
            Assert.False(status.IsReportNull[0]);
        }

        /// <summary>
        /// The sensor test's grid-to-table conversion (ThirdPartyTools) copies the headers and the
        /// cell values of every row.
        /// </summary>
        [Fact]
        public void GridToTable_CopiesTheHeadersAndTheRows()
        {
            using (System.Windows.Forms.DataGridView grid = new System.Windows.Forms.DataGridView())
            {
                grid.Columns.Add("name", "Test_Name");
                grid.Columns.Add("value", "Value");
                grid.Rows.Add("Short", "10");
                grid.Rows.Add("Open", "20");
                // The headers come from the grid's header texts, not its column names, and each
                // cell value is copied in order.
                DataTable table = new DataTable_Interchange().DataGridView2DataTable(grid);
                Assert.Equal(new[] { "Test_Name", "Value" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new[] { "Short,10", "Open,20" }, table.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
            }
        }

        [Fact]
        public void DeviceInfo_ReadThroughTheV6Flow_FromTheDevice()
        {
            NotStaticVar var;
            GBV gbv;
            // Needs a matching HID device to be attached and asserts exactly one was found.
            GBV.GlobeClass g = OpenV6Device(out var, out gbv);
            Assert.Equal(1, StaticVar.iNowDeviceCnts);
            // The read monitor is opened before any request and stopped in finally, even when an
            // assertion fails.
            g.m_Flow.g_OpenReadMonitor();
            try
            {
                string info = "", err = "";
                // Besides the info text, Get_IC_Information fills the panel size in var; 40 x 24
                // is the size set in touchdev.ini.
                Assert.True(g._DeviceMain.Get_IC_Information(FW_MODE.AP_MODE, true, ref info, ref err), err);
                Assert.Contains("[Protocol Version]\r\n0x06.", info);
                Assert.Equal(40, var.Var_Multi.DevPanelInfo.iAA_X);
                Assert.Equal(24, var.Var_Multi.DevPanelInfo.iAA_Y);
                Assert.True(g._DeviceMain.CheckDevMode_API(FW_MODE.AP_MODE));
            }
            finally
            {
                g.m_Flow.g_StopReadMonitor(0);
            }
        }

        [Fact]
        public void MutualRawFrame_ReadThroughTheV6CdcTool_FromTheDevice()
        {
            NotStaticVar var;
            GBV gbv;
            GBV.GlobeClass g = OpenV6Device(out var, out gbv);
            Assert.Equal(1, StaticVar.iNowDeviceCnts);
            // OpenV6Device sets no CDC tool, so the V6 one is built here on the same flow.
            g._CDCTool_ = new CDCTool_V6(0, g.m_Flow);
            g.m_Flow.g_OpenReadMonitor();
            try
            {
                string info = "", err = "";
                Assert.True(g._DeviceMain.Get_IC_Information(FW_MODE.AP_MODE, true, ref info, ref err), err);
                // The protocol from the version read, as TalvaVan's device setup sets it.
                var.Var_Multi.ProtocolType = var.Var_Multi.Protocol_VerNum.Major == 6 ? enPROTOCOL.V6 : enPROTOCOL.V3;
                Assert.Equal(enPROTOCOL.V6, var.Var_Multi.ProtocolType);
                // The mode is chosen by the description string of its enum value.
                g._CDCTool_.NowSelect_CDC(V6_CDC_MODE_Define.CDC_Type_Mutual.Mutual_Raw.GetEnumDescription());
                Assert.True(g._CDCTool_.CDCTool_Init(new ThirdPartyTools.INI_Tool(ITS_Directory.CDCTool_INI), false, 1, false));
                // The callers (sensor test, auto scan) mark the CDC run before reading.
                var.VarCDCTool_Multi.bRunningStatus = true;
                string msg = "";
                // One local CDC read fills MutualData indexed as [x, y].
                Assert.True(g._CDCTool_.CDC_MainEntry_Local(ref msg, false, false), msg);

                // touchdev.ini [CDC]: raw base 3000, a gradient of 120 * (x + y) / (X + Y) over
                // the panel and noise of at most 8 on each node.
                int[,] m = var.VarCDCTool_Multi.MutualData;
                Assert.Equal(40, m.GetLength(0));
                Assert.Equal(24, m.GetLength(1));
                for (int x = 0; x < 40; x++)
                    for (int y = 0; y < 24; y++)
                    {
                        // Integer division with X + Y = 64; for example x = 39, y = 23 gives 120 *
                        // 62 / 64 = 116, so 3116 plus or minus 8.
                        int expected = 3000 + 120 * (x + y) / 64;
                        Assert.InRange(m[x, y], expected - 8, expected + 8);
                    }

                // The self data (X channels, then Y) is the selected CDC's, also when the tool's
                // style lacks its X bit: 3000 + 120 * i / 64 on self channel i.
                var.VarCDCTool_Multi.CDC_Data_Style &= ~enCDCSMStyle.Self_X;
                // Zeroing the Y self values first means the check below passes only if the read
                // refilled them.
                Array.Clear(var.VarCDCTool_Multi.SelfData[enSelf.Y], 0, 24);
                Assert.True(g._CDCTool_.CDC_MainEntry_Local(ref msg, false, false), msg);
                for (int y = 0; y < 24; y++)
                    Assert.InRange(var.VarCDCTool_Multi.SelfData[enSelf.Y][y], 3000 + 120 * (40 + y) / 64 - 8, 3000 + 120 * (40 + y) / 64 + 8);
            }
            finally
            {
                // The CDC run is stopped before the read monitor.
                g._CDCTool_.CDC_Stop();
                g.m_Flow.g_StopReadMonitor(0);
            }
        }

        [Fact]
        public void PenPlayback_OldFormat_FirstFrameAfterAResetSetsMaxAndMin()
        {
            NotStaticVar var;
            GBV gbv = NewDevice(out var);
            // Pen CDC style with a WGP pen: the live X data holds 0 and the recorded playback
            // frame holds 500.
            var.VarCDCTool_Multi.CDC_Data_Style = enCDCSMStyle.Pen;
            var.Var_Multi.DevPanelInfo.SupportPenType = Pen_CDC_Format.enPenType.WGP;
            var.VarCDCTool_Multi.Orig_PenData[enPenCDC._X] = new List<short> { 0 };
            var._PlayBar_VAR.PlayBar_Frame.Add(new _PlayBar_Frame_New { Record_PenData = new Dictionary<enPenCDC, List<short>> { { enPenCDC._X, new List<short> { 500 } } } });
            // IsPlayback_Mode is static, so it is reset in finally to keep later tests out of
            // playback.
            StaticVar.IsPlayback_Mode = true;
            try
            {
                // The lists are reset to the extremes, so the one value is both the max and the min.
                new CDCTool(0, gbv.Globe_Multi.m_Flow).MaxMinAnalysis(0);
            }
            finally
            {
                StaticVar.IsPlayback_Mode = false;
            }
            // Both lists hold 500, taken from the recorded frame and not from the live 0.
            Assert.Equal(new short[] { 500 }, var.VarCDCTool_Multi.PenData_Max[enPenCDC._X]);
            Assert.Equal(new short[] { 500 }, var.VarCDCTool_Multi.PenData_Min[enPenCDC._X]);
        }

        [Fact]
        public void SensorTest_IcVerify_JudgesTheDeviceAgainstTheProfile()
        {
            // The tools find Config\ChargeCurve.xml beside themselves, so the sensor test runs in
            // a domain whose base is this folder (the test host's is its own).
            string dir = Path.GetDirectoryName(typeof(FuncMethodCmdTests).Assembly.Location) + Path.DirectorySeparatorChar;
            // A second AppDomain (.NET Framework only) with this folder as its base. Values cross
            // the boundary through SetData and GetData, because DoCallBack only runs a
            // parameterless static method.
            AppDomain domain = AppDomain.CreateDomain("SensorTest", null, new AppDomainSetup { ApplicationBase = dir });
            try
            {
                // touchdev.ini: an ILI2901 on HID.
                domain.SetData("IC_Type", "ILI2901");
                domain.DoCallBack(RunSensorTest);
                // ILI2901 matches the device, so neither the panel-info item nor the whole test
                // counts a failure.
                Assert.Equal(0, (int)domain.GetData("ItemFails"));
                Assert.Equal(0, (int)domain.GetData("TotalFails"));

                // The same domain runs again with a type the device does not match: the item fails
                // once and the total is nonzero.
                domain.SetData("IC_Type", "ILI2511");
                domain.DoCallBack(RunSensorTest);
                Assert.Equal(1, (int)domain.GetData("ItemFails"));
                Assert.NotEqual(0, (int)domain.GetData("TotalFails"));
            }
            finally
            {
                // Unloading in finally releases the domain and the assemblies it loaded.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// A V6 sensor test (managed flow) with a profile enabling the IC verify only, as the
        /// studio loads it: the test items and the profile's key names, then the file.
        /// </summary>
        private static void RunSensorTest()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            // The Config folder may not exist yet in the domain's base; the copy overwrites so
            // repeated runs succeed.
            Directory.CreateDirectory(Path.GetDirectoryName(ITS_Directory.ChargeCurveSetting));
            File.Copy(Data("ChargeCurve.xml"), ITS_Directory.ChargeCurveSetting, true);
            // A private work folder holds the profile and the report, and is deleted in finally.
            string work = Path.Combine(Path.GetTempPath(), "FuncMethodCmd.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            string profile = Path.Combine(work, "Profile.ini");
            // The profile enables only IC verify, takes its IC type from the data the caller set,
            // and writes reports to an absolute path under the work folder.
            File.WriteAllText(profile, string.Join("\r\n", new[] {
                "[System]", "ProtocolVersion=0x06.0x00.0x09",
                "[IC_Verify]", "Enable=True", "IC_Type=" + (string)domain.GetData("IC_Type"), "Interface=HID",
                "[Report]", "Path=" + Path.Combine(work, "Report"), "PathRule=Absolute Path", "" }));

            NotStaticVar var;
            GBV gbv;
            GBV.GlobeClass g = OpenV6Device(out var, out gbv);
            // The CDC, noise-frequency and charge-curve tools are attached to g before
            // SensorTestTool_V6 is built from it.
            g._CDCTool_ = new CDCTool_V6(0, g.m_Flow);
            g._NoiseFrq_ = new NoiseFrequency_V6(0, ref g.m_Flow);
            g._ChargeCurveTool_ = new ChargeCurveTool(0, ref g.m_Flow);
            g.m_Flow.g_OpenReadMonitor();
            try
            {
                string info = "", err = "";
                // The result is not checked here; the call reads the device information before the
                // sensor test starts.
                g._DeviceMain.Get_IC_Information(FW_MODE.AP_MODE, true, ref info, ref err);
                var.Var_Multi.ProtocolType = enPROTOCOL.V6;
                SensorTestTool_V6 tool = new SensorTestTool_V6(0, ref g);
                gbv._SensorTestTool_ = tool;
                // The managed flow (the native one is the common-flow library's).
                typeof(SensorTestTool).GetField("use_commonflow", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(tool, false);
                var.VarSenTest_Multi.strProfileAbsolutePath = profile;
                string msg = "";
                // Studio order: reset the test items, load the profile from its path, then start
                // single mode.
                tool.ResetAllTestContains(enReadFrom.File, ref msg);
                tool.vfLoadProfile(enReadFrom.File_Path, profile);
                tool.MainEntry(enSensorTest.SingleMode);
                // MainEntry returns while the test goes on in g.bgwWorker, which is polled every
                // 50 ms until it is no longer busy.
                do { System.Threading.Thread.Sleep(50); } while (g.bgwWorker.IsBusy);
                // Results are left in domain data for the outer test to read after DoCallBack
                // returns.
                domain.SetData("ItemFails", tool.ArrTestResult[TestItemNameDefine.enPanel_Info].iFailCnts);
                domain.SetData("TotalFails", var.VarSenTest_Multi.iTotalFailCounts);
            }
            finally
            {
                g.m_Flow.g_StopReadMonitor(0);
                Directory.Delete(work, true);
            }
        }
    }
}
