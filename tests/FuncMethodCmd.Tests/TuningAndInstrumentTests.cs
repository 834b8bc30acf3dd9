/*
 * Exercises the device library's tuning-record writers and its function-generator driver without
 * the studio's windows. The V3 and V6 writers each turn the same six page entries from
 * TwoPagesOfThreeModes into hex text. SegmentRecords then filters out the address records, so both
 * writers are checked against one expected pair. The template test gives a device version lists
 * that are too short and checks that both tool versions refuse to load. The generator tests go
 * through FuncGen, which adds a write-then-read query so each setting can be read back after it is
 * sent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CommonExt;
using FuncMethodCmd.Tools.ProcessorTools;
using FuncMethodCmd.V3;
using FuncMethodCmd.V6;
using Xunit;

namespace FuncMethodCmd.Tests
{
    public class TuningAndInstrumentTests
    {
        /// <summary>
        /// The function generator with its query pair, as GetDeviceInfo sends *IDN?.
        /// </summary>
        private class FuncGen : TEK_AFG3XXX
        {
            /// <summary>
            /// Sends the command and returns the reply with every trailing newline removed, so
            /// asserts can compare bare values such as "1500.5".
            /// </summary>
            public string Query(string command)
            {
                Write(command);
                return Read().TrimEnd('\n');
            }
        }

        /// <summary>
        /// Two pages of three modes, the second page in another 64 KB segment; one 2-byte value
        /// and four bytes that take the CRC and sum.
        /// </summary>
        private static List<TuningVariable.XML_DATA> TwoPagesOfThreeModes()
        {
            // Six entries: start address 0x1F000 for modes 1 to 3, then 0x2F000 for modes 1 to 3.
            // pages.Count / 3 + 1 numbers the first three page 1 (Count 0 to 2) and the last three
            // page 2 (Count 3 to 5). The 2-byte value is 0x100 times the mode: 0x100, 0x200,
            // 0x300.
            var pages = new List<TuningVariable.XML_DATA>();
            foreach (uint addr in new uint[] { 0x1F000, 0x2F000 })
                for (int mode = 1; mode <= 3; mode++)
                    pages.Add(new TuningVariable.XML_DATA
                    {
                        strPageName = "Page",
                        inPageID = pages.Count / 3 + 1,
                        inModeID = mode,
                        inStartAddr = addr,
                        lsTuningVar = new List<TuningVariable.TuningParameter>
                        {
                            new TuningVariable.TuningParameter { inLen = 2, alValue = new List<int> { 0x100 * mode } },
                            new TuningVariable.TuningParameter { inLen = 4, alValue = new List<int> { 0 } },
                        },
                    });
            return pages;
        }

        /// <summary>
        /// The extended-address records of the tuning records, in order.
        /// </summary>
        private static string[] SegmentRecords(StringBuilder records)
        {
            // Splits on CRLF and drops empty lines. It keeps only lines starting ":02000004", the
            // hex format's type-04 extended linear address records, which carry the upper 16
            // address bits.
            return records.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Where(x => x.StartsWith(":02000004")).ToArray();
        }

        [Fact]
        public void TuningRecords_OfTheSecondPage_CarryItsSegment()
        {
            NotStaticVar var;
            GBV gbv = FuncMethodCmdTests.NewDevice(out var);
            var flow = gbv.Globe_Multi.m_Flow;

            StringBuilder v3 = new StringBuilder();
            new TuningCompare_V3(flow).vbPreTuningDataToSave(ref v3, TwoPagesOfThreeModes(), new Hex_Processor(flow));
            // 0x1F000 lies in segment 0x0001 and 0x2F000 in 0x0002. Each checksum is the two's
            // complement of the byte sum: 02+00+00+04+00+01 = 0x07 gives F9, and 0x08 gives F8. A
            // second record shows the writer changed segment at page 2.
            Assert.Equal(new[] { ":020000040001F9", ":020000040002F8" }, SegmentRecords(v3));

            // V6 with segment CRCs (protocol 6.0.10): the block of each page ends in its own
            // segment-CRC table.
            var.TuningVar.bFWSupportCRC = true;
            Hex_Processor hex = new Hex_Processor(flow);
            hex.DecodeHexInfo.bIsV6 = true;
            hex.DecodeHexInfo.ProtocolVer = Ver.AP_60A;
            StringBuilder v6 = new StringBuilder();
            // The V6 writer runs on a pool thread, so a writer stuck on the second page fails the
            // Wait after 10 s instead of hanging the run. The lambda captures v6, so its ref
            // argument is the same builder read below.
            Task run = Task.Run(() => new TuningCompare_V6(flow).vbPreTuningDataToSave(ref v6, TwoPagesOfThreeModes(), hex));
            Assert.True(run.Wait(10000), "the second page never ends");
            Assert.Equal(new[] { ":020000040001F9", ":020000040002F8" }, SegmentRecords(v6));
        }

        [Fact]
        public void TuningTemplate_WithAShortVersionRead_IsNotFound()
        {
            NotStaticVar var;
            GBV gbv = FuncMethodCmdTests.NewDevice(out var);
            var.Var_Multi.DevPanelInfo.MCU = "ILI2901";
            // A version query that gave two bytes only.
            var.Var_Multi.DevPanelInfo.TuningVersion = new List<byte> { 1, 2 };
            var.Var_Multi.DevPanelInfo.CoreVersion = new List<byte> { 1, 2 };

            Assert.False(new TuningTool_V6(0, ref gbv).bfLoadTPL());
            // The V6 load fails, yet it has already stored the two bytes joined by a dot as the
            // template version.
            Assert.Equal("1.2", var.TuningVar.strTuningVersionTPL);
            Assert.False(new TuningTool_V3(0, ref gbv).bfLoadTPL());
        }

        [Fact]
        public void FunctionGenerator_WithoutASession_FailsItsCommands()
        {
            FuncGen gen = new FuncGen();
            // No ConnectDevice call comes first, so both setters must return false rather than
            // succeed or throw.
            Assert.False(gen.SetOutput(true));
            Assert.False(gen.SetFrequence(1000));
        }

        [Fact]
        public void FunctionGenerator_OnACommaLocale_GetsPointDecimals()
        {
            // The thread's culture is saved so the finally block can put it back for later tests
            // on this thread.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            FuncGen gen = new FuncGen();
            try
            {
                // de-DE writes 1500.5 as "1500,5", so a command formatted with the current culture
                // would carry a comma.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // If the connection fails, ErrorMsg becomes the failure message.
                Assert.True(gen.ConnectDevice(), gen.ErrorMsg);
                Assert.True(gen.SetFrequence(1500.5));
                Assert.True(gen.SetVolt(3.3f, 0.5f));
                Assert.True(gen.SetPhase(45.5));
                Assert.True(gen.SetAMFreq(10.5));
                Assert.True(gen.SetAMDept(50.5));

                // Each query reads back what the instrument stored. Point decimals here show the
                // setters formatted their numbers without the thread's culture.
                Assert.Equal("1500.5", gen.Query("SOUR1:FREQ?"));
                Assert.Equal("3.3V", gen.Query("SOUR1:VOLT:HIGH?"));
                Assert.Equal("0.5V", gen.Query("SOUR1:VOLT:LOW?"));
                Assert.Equal("45.5DEG", gen.Query("SOUR1:PHASE:ADJUST?"));
                Assert.Equal("10.5Hz", gen.Query("SOUR1:AM:INT:FREQ?"));
                Assert.Equal("50.5", gen.Query("SOUR1:AM:DEPT?"));
            }
            finally
            {
                // Runs even when an assert fails, so neither the culture nor the instrument
                // session leaks into other tests.
                Thread.CurrentThread.CurrentCulture = culture;
                gen.DisConnectDevice();
            }
        }
    }
}
