using System;
using System.Collections.Generic;
using System.Threading;
using CommonExt;
using CyveNex;
using Xunit;

namespace CyveNex.Tests
{
    /// <summary>
    /// PacketCore against the touch-controller stand-in (stubs/native, touchdev.ini: V6, 40 x 24
    /// channels), found and opened through Static_HID and HID_API as the tools do.
    /// </summary>
    public class DeviceTests : IDisposable
    {
        private readonly HID_API m_Hid = new HID_API();
        private NotStaticVar m_Local = new NotStaticVar();
        private readonly PacketCore m_Core;
        private Thread m_Reader;
        private volatile bool m_bStop;

        public DeviceTests()
        {
            StaticVar.m_VID_Filter.Clear();
            StaticVar.m_VID_Filter.Add(0x222A);
            StaticVar.iNowDeviceCnts = Static_HID.EnumDevice(0);
            Assert.Equal(1, StaticVar.iNowDeviceCnts);
            Static_HID.SyncMaiDevInfoBuff(DevSyncStatus.ADD_NEW);
            m_Local.Var_Multi.bUSBMonitor_Opened = m_Hid.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[0].strDevPath);
            Assert.True(m_Local.Var_Multi.bUSBMonitor_Opened);

            m_Core = new PacketCore(0, m_Hid, ref m_Local);
            m_Core._DecodeMethod = new DecodeMethod_V6(ref m_Local);
            m_Core.AssignDECODE_Func();
        }

        /// <summary>
        /// Hands each input report to PacketCore the way the tools' monitor thread does.
        /// </summary>
        private void StartReader()
        {
            m_Reader = new Thread(() =>
            {
                byte[] report;
                while (!m_bStop && m_Hid.HID_MonitorRead(out report, ref m_Local.Var_Multi.bUSBMonitor_Opened))
                {
                    Array.Copy(report, m_Local.Var_Multi.g_InBuffer, report.Length);
                    m_Local.Var_Multi.HID_Receive_ACK = true;
                }
            });
            m_Reader.IsBackground = true;
            m_Reader.Start();
        }

        public void Dispose()
        {
            m_bStop = true;
            m_Local.Var_Multi.bUSBMonitor_Opened = m_Hid.Close_USBMonitor();
            if (m_Reader != null)
                m_Reader.Join(2000);
        }

        [Fact]
        public void ScriptQueryStoresTheDevicesPanelInfo()
        {
            StartReader();
            m_Local.Var_Multi.ICMemory.Add("XCH", (byte)0);
            m_Local.Var_Multi.ICMemory.Add("YCH", (byte)0);
            m_Local.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.DEMOKIT_VERSION;

            // Panel information (0x20): reply [03, A3, 20, 10, X res, Y res, X ch, Y ch, ...].
            List<KeyValuePair<CMD_Type, object>> script = new List<KeyValuePair<CMD_Type, object>>
            {
                new KeyValuePair<CMD_Type, object>(CMD_Type.Read, "0x03,0xA3,0x01,0x10,0x20"),
                new KeyValuePair<CMD_Type, object>(CMD_Type.InterruptIn, new QUERY_RES_FORMAT(0x20, 16, AnalysisType.ForSpecific, new List<string> { "XCH,8", "YCH,10" })),
            };

            Assert.True(m_Core.RunScript(ref script));
            Assert.Empty(script);
            Assert.Equal(40, m_Local.Var_Multi.GetVal("XCH"));
            Assert.Equal(24, m_Local.Var_Multi.GetVal("YCH"));
        }

        [Fact]
        public void ScriptReadFollowedByAnotherStepIsSkipped()
        {
            // A Read whose next entry is neither LongPkt nor InterruptIn does nothing; the next
            // entry runs as its own step.
            List<KeyValuePair<CMD_Type, object>> script = new List<KeyValuePair<CMD_Type, object>>
            {
                new KeyValuePair<CMD_Type, object>(CMD_Type.Read, "0x03,0xA3,0x01,0x10,0x20"),
                new KeyValuePair<CMD_Type, object>(CMD_Type.Sleep, 1),
            };

            Assert.True(m_Core.RunScript(ref script));
            Assert.Empty(script);
        }

        [Fact]
        public void ScriptStopsAtAFailingReadFeature()
        {
            // Report ID 0x99 is not a REPORT_ID, so the read fails and the script stops there.
            List<KeyValuePair<CMD_Type, object>> script = new List<KeyValuePair<CMD_Type, object>>
            {
                new KeyValuePair<CMD_Type, object>(CMD_Type.ReadFeature, "0x99,0x407;" + string.Format(DecodeFormat.CDC_RawData.Format, 965, 966)),
            };

            Assert.False(m_Core.RunScript(ref script));
            Assert.Single(script);
        }

        [Fact]
        public void ScriptReadsAMutualCdcFrameFromTheDevice()
        {
            m_Local.Var_Multi.DevPanelInfo = new Panel_Info();
            m_Local.Var_Multi.DevPanelInfo.iAA_X = 40;
            m_Local.Var_Multi.DevPanelInfo.iAA_Y = 24;
            m_Local.VarCDCTool_Multi.MutualData = new int[40, 24];
            m_Local.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_mutual;

            // CDC initial with the raw type (F1 01), then the first mutual chunk through feature
            // report 0x08: 12 rows of 40 nodes, samples at 6..965, checksum at 966.
            List<KeyValuePair<CMD_Type, object>> script = new List<KeyValuePair<CMD_Type, object>>
            {
                new KeyValuePair<CMD_Type, object>(CMD_Type.Send, "0x03,0xA3,0x02,0x00,0xF1,0x01"),
                new KeyValuePair<CMD_Type, object>(CMD_Type.Sleep, 20),
                new KeyValuePair<CMD_Type, object>(CMD_Type.ReadFeature, "0x08,0x407;" + string.Format(DecodeFormat.CDC_RawData.Format, 965, 966)),
            };

            Assert.True(m_Core.RunScript(ref script));
            int[,] mutual = m_Local.VarCDCTool_Multi.MutualData;
            for (int y = 0; y < 12; y++)
                for (int x = 0; x < 40; x++)
                    Assert.InRange(mutual[x, y], 2990, 3130);
            Assert.Equal(0, mutual[0, 12]);
        }
    }
}
