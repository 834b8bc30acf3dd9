/*
 * Checks segment-addressed Intel HEX decoding, the V6 MP result table round trip, two failure
 * paths of the short test, the noise-frequency report split, and the panel-test pattern file and
 * point coordinates. Every test builds a GBV without opening a device, through
 * FuncMethodCmdTests.NewDevice. Private fields and methods are reached by reflection where no
 * public entry exists. Temporary files get GUID names under the temp folder and are deleted in
 * finally, and changed static tool versions are restored the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonExt;
using FuncMethodCmd;
using FuncMethodCmd.Tools;
using FuncMethodCmd.Tools.ProcessorTools;
using FuncMethodCmd.V6;
using Xunit;

namespace FuncMethodCmd.Tests
{
    public class PanelAndSensorTestToolTests
    {
        private static string Data(string name)
        {
            // Resolves test inputs from the data folder beside the built test assembly.
            return Path.Combine(Path.GetDirectoryName(typeof(PanelAndSensorTestToolTests).Assembly.Location), "data", name);
        }

        private static string TempFile(string ext)
        {
            // A GUID in the name keeps parallel or repeated runs from sharing a file.
            return Path.Combine(Path.GetTempPath(), "fmc_" + Guid.NewGuid().ToString("N") + ext);
        }

        [Fact]
        public void IntelHex_ExtendedSegmentAddress_PutsTheDataAtSegmentTimes16()
        {
            NotStaticVar var;
            GBV gbv = FuncMethodCmdTests.NewDevice(out var);
            FirmwareUpgrade upgrade = new FirmwareUpgrade(0, gbv.Globe_Multi.m_Flow);
            Hex_Processor hex = new Hex_Processor(gbv.Globe_Multi.m_Flow);
            string err = "";
            // The unchanged image is decoded first; its blocks are what the rewritten file must
            // reproduce.
            Assert.True(upgrade.DecodeFile_API_forMerage2Hex("", Data("fw_v6.hex"), ref err), err);
            var expected = var.VarUpgrade_Multi.CodeBlock.Select(x => new { x.StartAddress, Data = x.OneBlockData }).ToList();

            // The same image with the block at 0x3000 written as segment 0x0280 (base 0x2800)
            // plus offsets 0x0800 and 0x0810.
            string path = TempFile(".hex");
            try
            {
                List<string> lines = File.ReadAllLines(Data("fw_v6.hex")).ToList();
                // Finds the 16-byte data record (type 00) at address 0x3000; the test depends on
                // the data file holding it.
                int at = lines.FindIndex(x => x.StartsWith(":10300000"));
                Assert.NotEqual(-1, at);
                // Inserts an extended segment address record (type 02) with segment 0x0280, so
                // data addresses after it are offset by 0x0280 * 16 = 0x2800.
                lines.Insert(at, hex.GenerateHexFormat(0, 0x02, new byte[] { 0x02, 0x80 }).TrimEnd());
                // Keeps the record type and data from char 7 and drops the old checksum, behind
                // the new address 0x0800; 0x2800 + 0x0800 = 0x3000, and 0x0810 on the next line
                // gives 0x3010.
                lines[at + 1] = ":10" + "0800" + lines[at + 1].Substring(7, lines[at + 1].Length - 9);
                lines[at + 2] = ":10" + "0810" + lines[at + 2].Substring(7, lines[at + 2].Length - 9);
                // Both edited lines now lack a checksum, so each is rebuilt from its address
                // (chars 3 to 6) and 16 data bytes (from char 9) by GenerateHexFormat, which
                // writes a fresh checksum.
                for (int i = at + 1; i <= at + 2; i++)
                {
                    byte[] data = Enumerable.Range(0, 16).Select(k => Convert.ToByte(lines[i].Substring(9 + 2 * k, 2), 16)).ToArray();
                    lines[i] = hex.GenerateHexFormat(Convert.ToUInt32(lines[i].Substring(3, 4), 16), 0, data).TrimEnd();
                }
                File.WriteAllLines(path, lines);

                Assert.True(upgrade.DecodeFile_API_forMerage2Hex("", path, ref err), err);
                var blocks = var.VarUpgrade_Multi.CodeBlock;
                // The segment-addressed file must decode to the same blocks, at the same
                // addresses, as the original.
                Assert.Equal(expected.Count, blocks.Count);
                for (int i = 0; i < expected.Count; i++)
                {
                    Assert.Equal(expected[i].StartAddress, blocks[i].StartAddress);
                    Assert.Equal(expected[i].Data, blocks[i].OneBlockData);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void MPResult_V6Station_ReadsBackTheResultsItWasWritten()
        {
            NotStaticVar var;
            GBV.GlobeClass g = FuncMethodCmdTests.NewDevice(out var).Globe_Multi;
            var.Var_Multi.ProtocolType = enPROTOCOL.V6;
            // Eight zero firmware-version bytes, so the table can be generated without a device
            // read.
            var.Var_Multi.DevPanelInfo.FirmwareVer = new List<byte>(new byte[8]);
            // The static tool versions are set to fixed values and restored in finally, because
            // StaticVar is shared across tests.
            string toolVer = StaticVar.ITS_ToolVer, customerVer = StaticVar.ITS_ToolVer_Customer;
            StaticVar.ITS_ToolVer = "1.0.0.0";
            StaticVar.ITS_ToolVer_Customer = "0.0.0.0";
            try
            {
                SensorTestTool_MPResult_Proc proc = new SensorTestTool_MPResult_Proc(ref g);
                // MicroOpen and DAC each have one failure and Self Cap none; items absent from the
                // dictionary are expected to show N/A.
                var results = new Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus>
                {
                    { TestItemNameDefine.enMicroOpenTest, new MultiSenTest_VAR.TestStatus { bEnable = true, iFailCnts = 1 } },
                    { TestItemNameDefine.SelfCapTest, new MultiSenTest_VAR.TestStatus { bEnable = true, iFailCnts = 0 } },
                    { TestItemNameDefine.DACTest, new MultiSenTest_VAR.TestStatus { bEnable = true, iFailCnts = 1 } },
                };
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                // The private result map is replaced by reflection, so no test has to run.
                typeof(SensorTestTool_MPResult_Proc).GetField("m_testRet", flags).SetValue(proc, results);
                // Station 1 as Save_MPResult writes it, read back as Read_MPResult_Main shows it.
                object[] gen = { 1, new List<byte>() };
                // Invoke copies the by-ref list back into gen[1], which then holds the table
                // generated for station 1.
                typeof(SensorTestTool_MPResult_Proc).GetMethod("Gen_MPResult_Table", flags).Invoke(proc, gen);
                // Appends 1002 - 180 = 822 bytes of 0xFF after the generated table; the result is
                // the tuning data the parser reads.
                var.TuningVar.iTuningDataOriginal = ((List<byte>)gen[1]).Concat(Enumerable.Repeat((byte)0xFF, 1002 - 180)).ToArray();
                object[] parse = { "" };
                // The parsed text comes back through the by-ref string in parse[0].
                typeof(SensorTestTool_MPResult_Proc).GetMethod("Parse_MPResult_V6_New", flags).Invoke(proc, parse);
                // An enabled item with failures reads NG, one with none reads PASS, and an absent
                // item reads N/A.
                Assert.Contains("MicroOpen Test Result : NG\n", (string)parse[0]);
                Assert.Contains("Painting Test Result : N/A\n", (string)parse[0]);
                Assert.Contains("Self Cap Test Result : PASS\n", (string)parse[0]);
                Assert.Contains("DAC Test Result : NG\n", (string)parse[0]);
                Assert.Contains("GPIO Test Result : N/A\n", (string)parse[0]);
            }
            finally
            {
                StaticVar.ITS_ToolVer = toolVer;
                StaticVar.ITS_ToolVer_Customer = customerVer;
            }
        }

        /// <summary>
        /// A V6 sensor-test tool with its short test set up as the report API does, on the flow of
        /// a device whose protocol is not known yet: it gets ready for CDC, but gives no short data.
        /// </summary>
        private static SensorTestTool_V6 ShortTestTool(out List<MultiSenTest_VAR._SPEC_> spec)
        {
            NotStaticVar var;
            // The device is never opened, so no protocol version is read; only ProtocolType is set
            // to V6.
            GBV.GlobeClass g = FuncMethodCmdTests.NewDevice(out var).Globe_Multi;
            g._CDCTool_ = new CDCTool_V6(0, g.m_Flow);
            var.Var_Multi.ProtocolType = enPROTOCOL.V6;
            var.Var_Multi.DevPanelInfo.g_KeyInfo = new Key_Prototype(enKey_Mode.NO_Key, null);
            SensorTestTool_V6 tool = new SensorTestTool_V6(0, ref g);
            spec = new List<MultiSenTest_VAR._SPEC_>();
            // The caller's spec list is the same instance the test status holds, so entries added
            // after setup are seen by the short test.
            tool.ArrTestResult[TestItemNameDefine.enShortTest] = new MultiSenTest_VAR.TestStatus { SPEC = spec };
            // Prepares the short test as the report API does, before any direct or replay run.
            tool.ShortTest_API(FunType.ReportAPI, null, new List<Report_RawDataFormat> { Report_RawDataFormat.Rep_SHT_Data });
            return tool;
        }

        [Fact]
        public void ShortTest_ContinuePassWithEveryCaptureFailing_Fails()
        {
            List<MultiSenTest_VAR._SPEC_> spec;
            SensorTestTool_V6 tool = ShortTestTool(out spec);
            // Continue-pass over two captures; with no short data every capture fails, so the test
            // must return false with failures counted.
            spec.Add(new MultiSenTest_VAR._SPEC_ { Name = "Enable_Continue_Pass", bTestEn = true });
            spec.Add(new MultiSenTest_VAR._SPEC_ { Name = "Total_Test_Cnts", Default_Value = "2" });
            Assert.False(tool.vbShortTest_Test(FunType.DirectlyTest, null, new List<Report_RawDataFormat> { Report_RawDataFormat.Rep_SHT_Data }));
            Assert.NotEqual(0, tool.ArrTestResult[TestItemNameDefine.enShortTest].iFailCnts);
        }

        [Fact]
        public void ShortTest_ReplayOfAReportWithoutAShortSection_Fails()
        {
            List<MultiSenTest_VAR._SPEC_> spec;
            SensorTestTool_V6 tool = ShortTestTool(out spec);
            // The report holds only an Open section, so the replay finds no short data and counts
            // exactly one failure.
            tool._Report[TestItemNameDefine.enOpenTest] = new List<string> { "Open,OK" };
            Assert.False(tool.vbShortTest_Test(FunType.ReplayLog));
            Assert.Equal(1, tool.ArrTestResult[TestItemNameDefine.enShortTest].iFailCnts);
        }

        [Fact]
        public void NoiseFrequencyReport_WithThreeSections_SplitsEachSectionToTheNext()
        {
            NotStaticVar var;
            GBV gbv = FuncMethodCmdTests.NewDevice(out var);
            var flow = gbv.Globe_Multi.m_Flow;
            string path = TempFile(".csv");
            try
            {
                // Three summary lines, then one section per type after its marker, with a blank
                // line between sections; the last section runs to the end of the file.
                File.WriteAllLines(path, new[] {
                    "Sine,Pass", "Mutual_SW_Cap,Pass", "Self_SW_Cap,Pass",
                    "<Sine>,", "s1", "s2", "s3", "",
                    "<Mutual_SW_Cap>,", "m1", "",
                    "<Self_SW_Cap>,", "c1" });
                NoiseFrequency noise = new NoiseFrequency(0, ref flow);
                noise.LoadReport(path, false);

                // Each type keeps its summary line, then its own section (to the line before the
                // next marker; the last one to the end of the report).
                Assert.Equal(new[] { "Sine,Pass", "<Sine>,", "s1", "s2", "s3" }, noise._Report[enFrqDataType._MC_SINE_]);
                Assert.Equal(new[] { "Mutual_SW_Cap,Pass", "<Mutual_SW_Cap>,", "m1" }, noise._Report[enFrqDataType._MC_SW_Cap_]);
                Assert.Equal(new[] { "Self_SW_Cap,Pass", "<Self_SW_Cap>,", "c1" }, noise._Report[enFrqDataType._SC_SW_Cap_]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void PanelTestPattern_SavedWithFractionalPoints_ReadsBack()
        {
            NotStaticVar var;
            GBV gbv = FuncMethodCmdTests.NewDevice(out var);
            PanelTestTool tool = new PanelTestTool(0, gbv.Globe_Multi.m_Flow);
            string path = TempFile(".xml");
            try
            {
                // Fractional start and end points check that the saved XML keeps the decimals.
                Pattern_Format pattern = new Pattern_Format
                {
                    sURL = path,
                    PatternStyle = Pattern_Style.Horizontal,
                    iNumber = new List<int> { 1 },
                    iMax_X = new List<int> { 4 },
                    iMax_Y = new List<int> { 4 },
                    StartX = new List<double> { 0.5 },
                    StartY = new List<double> { 1.25 },
                    EndX = new List<double> { 3.5 },
                    EndY = new List<double> { 1.25 },
                    iRepeatCount = 1,
                };
                // The pattern is written to its own sURL, which the read below loads again.
                Assert.True(tool.SaveXmlForPattern(pattern));

                Pattern_Format read = tool.ReadAllPatternXMLData(path);
                Assert.Equal(new[] { 0.5 }, read.StartX);
                Assert.Equal(new[] { 1.25 }, read.StartY);
                Assert.Equal(new[] { 3.5 }, read.EndX);
                Assert.Equal(new[] { 1.25 }, read.EndY);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void PanelTestMutualPoints_WithNewIndentation_EndWhereTheyStart()
        {
            NotStaticVar var;
            GBV gbv = FuncMethodCmdTests.NewDevice(out var);
            // 101 x 101 controller units over a 100 x 100 mm panel with a 10 mm border: 10 units
            // of border, 80 of active area.
            PanelTestTool tool = new PanelTestTool(0, gbv.Globe_Multi.m_Flow)
            {
                MachineName = Machine.Handheld,
                dICResX = 101,
                dICResY = 101,
                dPanelWidth = 100,
                dPanelHeight = 100,
                deBorderWidth = 10,
                deBorderHeight = 10,
            };
            tool.bIsNewSunUpIndentation = true;
            // A 5 x 5 grid: an interior point, and a point on the right column of an interior row.
            Pattern_Format pattern = new Pattern_Format
            {
                PatternStyle = Pattern_Style.stMutual,
                iNumber = new List<int> { 1, 2 },
                iMax_X = new List<int> { 4, 4 },
                iMax_Y = new List<int> { 4, 4 },
                StartX = new List<double> { 1, 4 },
                StartY = new List<double> { 1, 1 },
                EndX = new List<double> { 1, 4 },
                EndY = new List<double> { 1, 1 },
            };
            // InitialTestCondition writes the computed start and end points into
            // PatternSettingVar.
            tool.InitialTestCondition(pattern);

            // Start and end lists are read back from the shared variable set, not from the
            // pattern.
            var starts = var.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_Start;
            var ends = var.PanelTestTool_Var.PatternSettingVar.PattenCoordinates_End;
            // Two computed points, then 50 filler points (65535) per point.
            Assert.Equal(2 * 51, starts.Count);
            // Interior: 1/4 * (100 - 10) + 5 on both axes.
            Assert.Equal(27.5, starts[0].X, 6);
            Assert.Equal(27.5, starts[0].Y, 6);
            // Right column: 100 - 5 on X.
            Assert.Equal(95.0, starts[1].X, 6);
            Assert.Equal(27.5, starts[1].Y, 6);
            // Start and end are equal in the pattern, so each computed end must equal its start on
            // both axes.
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(starts[i].X, ends[i].X, 6);
                Assert.Equal(starts[i].Y, ends[i].Y, 6);
            }
        }
    }
}
