using System.Collections.Generic;
using CommonExt;
using FuncMethodCmd;
using FuncMethodCmd.V6;
using Xunit;

namespace FuncMethodCmd.Tests
{
    public class CommandFlowTests
    {
        /// <summary>
        /// A one-die V6 panel of 10 x 10 channels whose mutual frame holds 3000 on the given lines
        /// (first index) and 0 elsewhere; the scan range is the whole panel.
        /// </summary>
        private static void SetFrame(NotStaticVar var, params int[] lines)
        {
            var.Var_Multi.ProtocolType = enPROTOCOL.V6;
            var.Var_Multi.DevPanelInfo.iDieNum = 1;
            var.Var_Multi.DevPanelInfo.iAA_X = 10;
            var.Var_Multi.DevPanelInfo.iAA_Y = 10;
            var.VarCDCTool_Multi.MutualData = new int[10, 10];
            foreach (int line in lines)
                for (int i = 0; i < 10; i++)
                    var.VarCDCTool_Multi.MutualData[line, i] = 3000;
        }

        [Fact]
        public void AutoScan_RefusesRunsShorterThanTheMinimum_AndKeepsALongRun()
        {
            NotStaticVar var;
            GBV gbv = FuncMethodCmdTests.NewDevice(out var);
            AutoScanCh scan = new AutoScanCh(0, ref gbv);
            byte[] range = { 0, 9, 0, 9 };
            byte[] ret = new byte[4];
            string err = "";

            // Seven neighbouring lines (InSpecCount 5 by default) make the channel range.
            SetFrame(var, 2, 3, 4, 5, 6, 7, 8);
            Assert.True(scan.ScanRX(range, ref ret, ref err), err);
            Assert.Equal(new byte[] { 2, 8 }, new[] { ret[2], ret[3] });

            // Three lines at the end of the range, or two in the middle, are too short.
            SetFrame(var, 7, 8, 9);
            Assert.False(scan.ScanRX(range, ref ret, ref err));
            SetFrame(var, 2, 3);
            Assert.False(scan.ScanRX(range, ref ret, ref err));

            // ScanTX takes runs of two or more; a single marked channel at the end is none.
            SetFrame(var);
            for (int i = 0; i < 10; i++)
                var.VarCDCTool_Multi.MutualData[i, 9] = 3000;
            Assert.False(scan.ScanTX(range, ref ret, ref err));
        }

        [Fact]
        public void AutoScan_TypicalLevel_IsTheAverageOfTheGroupAfterARise()
        {
            NotStaticVar var;
            GBV gbv = FuncMethodCmdTests.NewDevice(out var);
            AutoScanCh scan = new AutoScanCh(0, ref gbv);
            // Line medians 1000, then six lines at 3000, then 1000 again: the group of 3000 ends at
            // the drop.
            int[] level = { 1000, 3000, 3000, 3000, 3000, 3000, 3000, 1000 };
            int[,] frame = new int[10, level.Length];
            for (int j = 0; j < level.Length; j++)
                for (int i = 0; i < 10; i++)
                    frame[i, j] = level[j];
            var.Var_Multi.ProtocolType = enPROTOCOL.V6;
            var.VarCDCTool_Multi.MutualData = frame;
            Assert.Equal(3000, scan.Get_ScanCh_Val(0, 9, 0, level.Length - 1, frame));
        }

        [Fact]
        public void SlaveIdMask_HasOneBitPerSlave()
        {
            NotStaticVar var;
            GBV gbv = FuncMethodCmdTests.NewDevice(out var);
            var flow = gbv.Globe_Multi.m_Flow;
            Assert.Equal(1, flow.Transform_ALL_SLAVE_ID(1));
            Assert.Equal(3, flow.Transform_ALL_SLAVE_ID(2));
            Assert.Equal(7, flow.Transform_ALL_SLAVE_ID(3));
        }

        [Fact]
        public void TuningWrite_LastBlockShorterThanThePacket_IsPaddedAndSent()
        {
            NotStaticVar var;
            GBV.GlobeClass g = FuncMethodCmdTests.OpenV6Device(out var, out _);
            Assert.Equal(1, StaticVar.iNowDeviceCnts);
            g.m_Flow.g_OpenReadMonitor();
            try
            {
                // 40 parameter bytes, written in blocks of 32: the second block holds 8.
                List<byte> data = new List<byte>(new byte[40]);
                string err = "";
                Assert.True(g.m_Flow.vfWriteTuning_Data(data, 32, 32, new byte[] { 3, 0 }, ref err), err);
            }
            finally
            {
                g.m_Flow.g_StopReadMonitor(0);
            }
        }
    }
}
