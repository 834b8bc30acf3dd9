/*
 * Implements the Wi-Fi variant of the V3 command flow on top of the COM flow. Test-mode exit and
 * checksum requests go to the shared MethodClass, while upgrade and painting go to static helpers
 * in FlowClass_Wifi_COM, which carry the wireless packets. The short, mutual, self and key CDC
 * reads each work out a receive length from the panel channel counts and the selected data
 * resolution. Each then passes that length, a command byte and a config value taken from the
 * VarCDCTool_Multi init-parameter arrays to cdc_helper. Noise-frequency data is polled directly in
 * 64-byte reports until the expected count arrives. Painting decode picks the finger-count byte by
 * interface type.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using static FuncMethodCmd.CommonFlow.CDC;
using CyveNex;
using System.Runtime.InteropServices;
using ThirdPartyTools;
using CommonExt;

namespace FuncMethodCmd.CommandFlow
{
    /// <summary>
    /// The constructor stores the device index, MethodClass, its LocalVariable and the HID API
    /// after the base constructor runs; every override below reads these fields.
    /// </summary>
    public class FlowClass_V3_Wifi : FlowClass_V3_COM
    {

        public FlowClass_V3_Wifi(int inIndex,CyveNex.HID_API _HidAPI, ref MethodClass _MethodClass):base(inIndex, _HidAPI, ref _MethodClass)
        {
            m_iSelectedDev = inIndex;
            m_MethodClass = _MethodClass;
            // LocalVariable comes from the MethodClass passed in, and the Wi-Fi helpers receive it
            // by ref.
            LocalVariable = _MethodClass.LocalVariable;
            m_HID_API = _HidAPI;
        }

        public override bool Get_Checksum_C7_API(int iDelay, out string returnStrData)
        {
            // I2C-type devices use the Get_Checksum_C7 overload that takes the delay; every other
            // interface calls the overload without it, so iDelay has no effect for them.
            if(isI2C(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                return m_MethodClass.Get_Checksum_C7(iDelay, out returnStrData);
            else
                return m_MethodClass.Get_Checksum_C7(out returnStrData);
        }

        public override void TP_BackToNormal(bool bBridgePowerOff)
        {
            // With an empty device list the method returns before any command is sent.
            if (StaticVar.lsMain_USBDevInfo.Length <= 0)
                return;

            m_MethodClass.SetTestMode(Command._SWITCH.Dis);

            m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);

        }

        public override bool RemoteUpgrade(bool bForceUpgrade, bool bFW_CheckOnly, bool bIsConsoleMode, ref string strmessage)
        {
            // The whole upgrade is done by the Wi-Fi helper using the file at
            // FirmwareUpgrade.hexPath; error text is appended to strmessage.
            return FlowClass_Wifi_COM.upgrade_helper(ref LocalVariable, TestItemNameDefine.Fw_Upgrade, bForceUpgrade, bFW_CheckOnly, bIsConsoleMode, ref strmessage);
        }

        #region GetMode
        protected override bool Get_ShortData_API(ref string strErrCode)
        {
            int iRcvLen;
            int x_ch = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int y_ch = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            Dictionary<string, int[]> dicShortModeBuf = new Dictionary<string, int[]>();

            // Builds one entry per TEST_MODE_SHORT value, keyed by element [1] of
            // mode.DescArr(','); two values with the same key would make Add throw.
            foreach (V3_CDC_MODE_Define.TEST_MODE_SHORT mode in EnumTool.EnumToList<V3_CDC_MODE_Define.TEST_MODE_SHORT>())
            {
                string FunctionType = mode.DescArr(',')[1];
                // Splits the enum value into three bytes, high first: a value of 0x0A0102 gives
                // {0x0A, 0x01, 0x02}, later sent as cmd [0] and config [2].
                int[] value = { (((int)mode) & 0xff0000) >> 16, (((int)mode) & 0xff00) >> 8, (((int)mode) & 0xff) };
                dicShortModeBuf.Add(FunctionType, value);
            }

            foreach (var dic in dicShortModeBuf)
            {
                // The mutual init parameter is overwritten with each short-mode triple, so after
                // the loop it holds the last one.
                LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual = dic.Value;
                iRcvLen = 0;
                // Keys containing "X_" read one value per X channel, plus one per key when keys
                // are hardware keys, e.g. 20 channels and 3 keys give 23. Other keys read the Y
                // channels plus a single extra value.
                if (dic.Key.Contains("X_"))
                {
                    iRcvLen = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
                    if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
                        iRcvLen += LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;
                }
                else
                {
                    iRcvLen = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
                    if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
                        iRcvLen++;
                }

                // Element [1] of the triple is not sent. The first failed read ends the loop and
                // returns false, skipping the remaining modes.
                if (!FlowClass_Wifi_COM.cdc_helper(ref LocalVariable, enDECODE_TYPE.CDC_SHORT, m_MethodClass.getDCS(), dic.Key, iRcvLen, LocalVariable.iFW_PrePacketSize, x_ch, y_ch, false, (byte)(dic.Value)[0], (ushort)(byte)(dic.Value)[2]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Get MultiData
        /// </summary>
        /// <returns></returns>
        protected override bool Get_MutualData_API(ref string strErrCode, bool IsNeedShowUI)
        {
            int iCDC_Mutal_Type = LocalVariable.Var_Multi.DevPanelInfo.iAA_Mutual_Points;
            int x_ch = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int y_ch = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            bool bIs16bitMutualOption = LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual == V3_CDC_MODE_Define._DATA_Resolution._16_BITS;

            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            // One byte per mutual point at 8-bit resolution and two at 16-bit: 600 points become
            // 1200 bytes.
            if (bIs16bitMutualOption)
                iCDC_Mutal_Type *= 2;
            ushort config;
            // With more than three parameters, [2] and [3] form a 16-bit config, e.g. 0x01 and
            // 0x20 give 0x0120, which cdc_helper sends as two bytes. Otherwise [2] alone is used,
            // so the array needs at least three entries.
            if (LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual.Length > 3)
                config = (ushort)((LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual[2] << 8) +
                        (LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual[3]));
            else
                config = Convert.ToUInt16(LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual[2]);

            // Element [0] is the CDC command byte; the key is null because mutual data needs no
            // key name.
            return FlowClass_Wifi_COM.cdc_helper(ref LocalVariable, enDECODE_TYPE.CDC_mutual, m_MethodClass.getDCS(), null, iCDC_Mutal_Type, LocalVariable.iFW_PrePacketSize, x_ch, y_ch, bIs16bitMutualOption, (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual[0], config);
        }

        /// <summary>
        /// Get SelfData
        /// </summary>
        /// <returns></returns>
        protected override bool Get_SelfData_API(ref string strErrCode)
        {
            // Self data has one value per self channel on both axes, e.g. 10 X plus 16 Y channels
            // give 26 bytes, or 52 at 16-bit resolution.
            int iRcvLen = LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X + LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_Y;
            int x_ch = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int y_ch = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            bool bIs16bitSelfOption = LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Self == V3_CDC_MODE_Define._DATA_Resolution._16_BITS;
            if (bIs16bitSelfOption)
                iRcvLen *= 2;
            // Only [0] and [2] of the self parameters are sent; the (byte) cast keeps the config
            // to one byte, so cdc_helper sends it as a single byte.
            return FlowClass_Wifi_COM.cdc_helper(ref LocalVariable, enDECODE_TYPE.CDC_self, m_MethodClass.getDCS(), null, iRcvLen, LocalVariable.iFW_PrePacketSize, x_ch, y_ch, bIs16bitSelfOption, (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Self[0], (ushort)(byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Self[2]);
        }

        /// <summary>
        /// Get KeyCDCData
        /// </summary>
        /// <param name="CDC_Type"></param>
        /// <param name="strErrCode"></param>
        /// <returns></returns>
        public override bool Get_KeyCDC(enCDC_DecodeType CDC_Type, ref string strErrCode)
        {
            strErrCode = "";
            int iRcvLen = 0;
            int x_ch = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int y_ch = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            // The resolution flag follows the mutual data setting.
            bool bIs16bitOption = LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual == V3_CDC_MODE_Define._DATA_Resolution._16_BITS;
            int Max_Packet_Size = 32;
            // Two bytes per key, capped at 32: 10 keys ask for 20 bytes, while 20 keys are cut to
            // 32.
            iRcvLen = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts * 2;
            iRcvLen = iRcvLen > Max_Packet_Size ? Max_Packet_Size : iRcvLen;
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            if (!FlowClass_Wifi_COM.cdc_helper(ref LocalVariable, enDECODE_TYPE.CDC_key, m_MethodClass.getDCS(), enCDC_DecodeType.MUTUAL_KEY.ToString(), iRcvLen, LocalVariable.iFW_PrePacketSize, x_ch, y_ch, bIs16bitOption, (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_M_key[0], (ushort)(byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_M_key[2]))
            {
                // Only this path fills strErrCode; it was cleared on entry, so success leaves it
                // empty.
                strErrCode = string.Format("Get_KeyCDC Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get Noise Freq Data
        /// </summary>
        /// <param name="readlen"></param>
        /// <returns></returns>
        public override bool Get_NoiseFreqData(int readlen)
        {
            // Each pass requests one report and appends bytes 6 to 63 of the 64-byte reply, 58
            // values, until iTotalCount is reached.
            byte[] ReportBuffer = new byte[64], recReportBuf;
            int i2c_bufLen = 0;
            bool resendTrims = false;
            LocalVariable.NoiseFrqVar.lsNoiseFrqData.Clear();
            LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_Cnt = 0;
            LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved = false;

            while (!LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved)
            {
                i2c_bufLen = 0;
                ReportBuffer[i2c_bufLen++] = 3;     // Report ID
                ReportBuffer[i2c_bufLen++] = 0xA3;     // Fixed 0xA3
                // Only the first request carries the start flag 0x01; later ones send 0x00 so the
                // device continues the same data run.
                if (resendTrims == false)
                    ReportBuffer[i2c_bufLen++] = 0x01;     // Set j up  event mode
                else
                    ReportBuffer[i2c_bufLen++] = 0x00;     // continue data is not need start point
                // readlen is cut to its low byte.
                ReportBuffer[i2c_bufLen++] = (byte)readlen;     // Read data length 
                ReportBuffer[i2c_bufLen++] = 0xE4;
                resendTrims = true;
                // A failed send, or no reply within 5000 ms, returns false and leaves the values
                // already collected in lsNoiseFrqData.
                if (CommonExt.Wifi_Var.AsyncSend((byte)CommonExt.FlowCmdType.GetData, ref ReportBuffer, i2c_bufLen) < 0 ||
                    CommonExt.Wifi_Var.AsyncReceive(out recReportBuf, 64, 5000) < 0)
                    return false;
                LocalVariable.NoiseFrqVar.lsNoiseFrqData.AddRange(recReportBuf.ToList<byte>().GetRange(6, 58).Select((x) => (int)x).ToArray());
                LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_Cnt += 58;
                // Counting goes in 58-value steps, so the last report can overshoot. With
                // iTotalCount 100, two reports give 116 values, and all 116 stay in the list.
                if (LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_Cnt >= LocalVariable.NoiseFrqVar.Sine._params.iTotalCount)
                {
                    LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved = true;
                    LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_Cnt = 0;
                }
            }
            return true;
        }

        #endregion
        public override bool vfDecodePainting(byte[] pBuffer, enPaintingCount PaintCount, bool bUpdateInfo = true)
        {
            DEV_INTERFACE_TYPE _Type = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType;
            // In playback the interface is inferred from the report ID in byte 0: 3 or 4 marks an
            // I2C recording, anything else Wi-Fi. The result is also stored in
            // stuDeviceTypeForReplay.
            if (StaticVar.IsPlayback_Mode)
            {
                if (pBuffer[0] == 0x03 || pBuffer[0] == 04)
                    StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceTypeForReplay = DEV_INTERFACE_TYPE.I2C;
                else
                    StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceTypeForReplay = DEV_INTERFACE_TYPE.WIFI_;
                _Type = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceTypeForReplay;
            }
            byte _FingerCountIdx;
            // The finger count sits at byte 62 of I2C reports and byte 56 of Wi-Fi reports, so I2C
            // buffers must hold at least 63 bytes.
            if(isI2C(_Type))
                _FingerCountIdx = pBuffer[62];
            else
                _FingerCountIdx = pBuffer[56];
            return vfDecodePainting_COM(pBuffer, pBuffer, _FingerCountIdx, PaintCount);
        }

        #region PaintTool_Interface
        public override bool PaintTool_InitInterface()
        {
            // Initialisation only switches the device to normal touch mode; the streaming worker
            // is started later by paint_prepare.
            return FlowClass_Wifi_COM.paint_init_helper(this);
        }

        public override bool paint_prepare()
        {
            // Starts painting on the device and launches the background reader that fills the
            // report queue.
            return FlowClass_Wifi_COM.paint_start_helper(LocalVariable, this);
        }

        public override bool paint_unprepare()
        {
            // Cancels the background reader and tells the device to end painting.
            return FlowClass_Wifi_COM.paint_stop_helper();
        }

        #endregion
        #region C Model
        /// <summary>
        /// Issue C-model start
        /// </summary>
        public override void c_model_start()
        {
            ; /* do nothing */
        }

        /// <summary>
        /// Issue C-model close
        /// </summary>
        /// <returns></returns>
        public override bool c_model_stop()
        {
            // Returns false without sending anything; c_model_start likewise sends nothing.
            return false;
        }
        #endregion
    }
}
