/*
 * Drives a touch controller over a Wi-Fi link by overriding the V6 COM flow's ACK waits, CDC frame
 * reads, tuning-data transfer, CRC reads, charge-curve readout, bootloader ROM reads and C-model
 * streaming. Most operations build a command script and hand it to m_MethodClass.SrciptAction,
 * either as a two-column string array or as a list of typed pairs. They then read results through
 * shared LocalVariable state: HID_Receive_ACK, g_InBuffer and values looked up with GetVal. CDC
 * frame reads go through FlowClass_Wifi_COM.cdc_helper. Several reads branch on isI2C of the
 * selected device into _I2C and _HID variants. The usual order is SetWaitAckFlag, send, then
 * WaitAck, with PollingBusy as the fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ThirdPartyTools;
using System.Xml.Serialization;
using CyveNex;
using CommonExt;
using FuncMethodCmd;

namespace FuncMethodCmd.CommandFlow
{
    public class FlowClass_V6_Wifi : FlowClass_V6_COM
    {
        /// <summary>
        /// Background worker that pulls C-model packets; c_model_start creates it and c_model_stop
        /// cancels it and sets it back to null.
        /// </summary>
        public System.ComponentModel.BackgroundWorker data_queue_bgworker;

        /// <summary>
        /// Set by the worker each time it returns, whether its configuration step failed or its
        /// loop ended; c_model_stop resets it before cancelling and then blocks on it.
        /// </summary>
        public System.Threading.ManualResetEvent data_queue_WaitHandle =
        new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// The base constructor gets the same arguments; the fields are then assigned again here
        /// from the parameters.
        /// </summary>
        public FlowClass_V6_Wifi(int inIndex, HID_API _HidAPI, ref MethodClass _MethodClass)
            : base(inIndex, _HidAPI, ref _MethodClass)
        {
            this.m_iSelectedDev = inIndex;
            this.m_MethodClass = _MethodClass;
            this.LocalVariable = _MethodClass.LocalVariable;
            this.m_HID_API = _HidAPI;
        }
        /// <summary>
        /// Ignores show_message and treats RetryCounts as a millisecond timeout for a non-CDC ACK
        /// wait; the error text is thrown away and RetryCounts is not changed.
        /// </summary>
        public override bool Wait_INT_Even(ref int RetryCounts, bool show_message)
        {
            string strErrCode = "";
            return _WaitAck(false, RetryCounts, ref strErrCode);
        }
        /// <summary>
        /// CDC form of the ACK wait, which bForceStopCDC can cut short.
        /// </summary>
        public override bool WaitAck_CDC_(int iTimes, ref string strErrCode)
        {
            return _WaitAck(true, iTimes, ref strErrCode);
        }
        public override bool WaitAck(int iTimes, ref string strErrCode)
        {
            return _WaitAck(false, iTimes, ref strErrCode);
        }

        /// <summary>
        /// Polls once per millisecond for up to 2 * timeout_ms rounds, so timeout 3000 allows 6000
        /// polls of at least 1 ms each. It succeeds only when the ACK flag is set and byte 4 of the
        /// input buffer is 0xAC. A negative Wifi_Var.error_code or a CDC force-stop ends it with
        /// failure. On every exit the listening flag and Wifi_Var.timeout_ms go back to false and
        /// 0.
        /// </summary>
        private bool _WaitAck(bool isCDC, int timeout_ms, ref string strErrCode)
        {
            bool st = false;
            // The doubled value is both stored in the shared Wifi_Var.timeout_ms for the duration
            // of the wait and used as the poll count.
            Wifi_Var.timeout_ms = 2 * timeout_ms;
            // Unless the caller already armed listening, the flag is cleared before listening
            // starts, so an ACK left over from an earlier command cannot end this wait.
            if (!LocalVariable.VarThread_Multi.m_bThreadListening)
                LocalVariable.Var_Multi.HID_Receive_ACK = false;
            // Stays true only while the loop runs and is cleared after it, whatever the outcome.
            LocalVariable.VarThread_Multi.m_bThreadListening = true;
            int retryCnts = Wifi_Var.timeout_ms;
            do
            {
                if (isCDC && LocalVariable.Var_Multi.bForceStopCDC)
                {
                    st = false;
                    break;
                }
                if (LocalVariable.Var_Multi.HID_Receive_ACK == true)
                {
                    // An ACK whose byte 4 is not 0xAC ends the wait at once with st still false,
                    // so the caller sees a failure without sitting out the timeout.
                    if (LocalVariable.Var_Multi.g_InBuffer[4] != 0xAC)
                    {
                        break;
                    }

                    st = true;
                    break;
                }
                else if (Wifi_Var.error_code < 0)
                {
                    // The negative code is reset to 0 here, so the next wait does not fail on the
                    // same error.
                    Wifi_Var.error_code = 0;
                    st = false;
                    break;
                }

                MyTool.Delay_ms(1);
                retryCnts--;
            } while (retryCnts > 0);
            LocalVariable.VarThread_Multi.m_bThreadListening = false;
            Wifi_Var.timeout_ms = 0;

            if (!st)
            {
                // Appends rather than replaces, so text the caller already put in strErrCode is
                // kept.
                strErrCode += string.Format("Read ACK timeout or failed!\r\n");
            }
            return st;
        }

        /// <summary>
        /// bBridgePowerOff is ignored; only a switch to normal mode with the switch value Dis is
        /// sent.
        /// </summary>
        public override void TP_BackToNormal(bool bBridgePowerOff)
        {
            SetTouchMode(CommonExt.TouchMode.NormalMode, Command._SWITCH.Dis);
        }

        /// <summary>
        /// With no devices connected it returns false and a null array. Otherwise it picks the I2C
        /// or HID reader from the selected device's type.
        /// </summary>
        public override bool Get_KeyInfo(out byte[] returnData)
        {
            if (0 == CommonExt.StaticVar.iNowDeviceCnts) { returnData = null; return false; }
            if (isI2C(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                return Get_KeyInfo_I2C(out returnData);
            else
                return Get_KeyInfo_HID(out returnData);
        }


        /// <summary>
        /// Requests iKeyAmounts * 5 + 5 bytes, so 4 keys give 25, from start address 1 with a
        /// bridge-long 0xA4 command. Address and length are each split into low and high bytes. A
        /// script_WaitQuery step stores the reply into named fields. returnData gets those fields'
        /// values in format order, even when the script reports failure.
        /// </summary>
        private bool Get_KeyInfo_I2C(out byte[] returnData)
        {
            int Start_of_address = 1, length = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts * 5 + 5, 
                sub_cmd_0xA3 = (int)Command.TP_CMD_0XA.KeyInfo_Read;
            List<KeyValuePair<CommonExt.CMD_Type, object>> script_list = new List<KeyValuePair<CommonExt.CMD_Type, object>>();
            string SendCmd = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, CommonExt.Head_0XA.BridgeLong_0xA4,
                Start_of_address & 0xFF, (Start_of_address & 0xFF00) >> 8, length & 0xFF, (length & 0xFF00) >> 8,
                sub_cmd_0xA3);

            script_list.Add(new KeyValuePair<CommonExt.CMD_Type, object>(CommonExt.CMD_Type.Send, SendCmd));
            string strRPT = CommonExt.PacketSz.PacketSz_4096_.ToString();
            // The format string is split on ':' into entries whose first comma-separated part is
            // the name later read back with GetVal.
            List<string> getResFmt = m_MethodClass.BackData_Format(typeof(CommonExt.PacketSz), strRPT, 1, (int)(length))
                .Split(':').ToList();
            CommonExt.QUERY_RES_FORMAT query = new CommonExt.QUERY_RES_FORMAT((byte)sub_cmd_0xA3,
                ArrayTool.IntToByteArray((ushort)(length), true), CommonExt.AnalysisType.Get_ToBuffer, getResFmt);
            script_list.Add(new KeyValuePair<CommonExt.CMD_Type, object>(CommonExt.CMD_Type.script_WaitQuery, query));
            bool st = m_MethodClass.SrciptAction(ref script_list);

            string[] revData = getResFmt.Select(x => x.Split(',')[0]).ToArray();
            returnData = revData.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();
            return st;
        }

        /// <summary>
        /// Sends an 0xA3 key-info command with length 0. It then issues a second request whose
        /// reply is parsed from offset 6 for iKeyAmounts * 5 + 5 bytes. The values are collected by
        /// name just as in the I2C path.
        /// </summary>
        private bool Get_KeyInfo_HID(out byte[] returnData)
        {
            int Start_of_address = 0x1, length = 0x0, sub_cmd_0xA3 = (int)Command.TP_CMD_0XA.KeyInfo_Read;
            List<KeyValuePair<CommonExt.CMD_Type, object>> script_list = new List<KeyValuePair<CommonExt.CMD_Type, object>>();
            string SendCmd = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03
                , CommonExt.Head_0XA.IC_0xA3, Start_of_address, length, sub_cmd_0xA3);
            script_list.Add(new KeyValuePair<CommonExt.CMD_Type, object>(CommonExt.CMD_Type.Send, SendCmd));

            // length is reused: it was 0 in the first command and is now the expected reply size
            // for the response format.
            length = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts * 5 + 5;
            string strRPT = CommonExt.PacketSz.PacketSz_4096_.ToString();
            string getResFmt = m_MethodClass.BackData_Format(typeof(CommonExt.PacketSz), strRPT, 6, (int)(length));

            // The wait-and-get step takes the read command and the response format joined by ';'.
            SendCmd = string.Format("{0};{1}",
                LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, sub_cmd_0xA3), getResFmt);
            script_list.Add(new KeyValuePair<CommonExt.CMD_Type, object>(CommonExt.CMD_Type.script_HID_waitAPK_GetData, SendCmd));
            bool st = m_MethodClass.SrciptAction(ref script_list);

            //Get KEY info data.
            string[] revData = getResFmt.Split(':')
                .Select(x => x.Split(',')[0]).ToArray();
            returnData = revData.Select(
                x => LocalVariable.Var_Multi.GetVal(x)).ToArray();
            return st;
        }



        /// <summary>
        /// When normal mode is requested and the tool mode is not Sheldon, it switches to normal
        /// mode unless the station is Detect_Sensor_Ready. It then waits 1 s, even when the switch
        /// was skipped. It always ends by setting debug mode and returns only that result.
        /// </summary>
        public override bool CDC_GetReady(bool bNeedNormalMode, ref string errMessage)
        {
            if (bNeedNormalMode == true)
            {
                if (StaticVar._ITSTool_Var != enMode.Sheldon)
                {
                    if (LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.Detect_Sensor_Ready)
                        SetTouchMode(CommonExt.TouchMode.NormalMode, Command._SWITCH.Dis);
                    MyTool.Delay_ms(1000);
                }
            }

            return SetTouchMode(CommonExt.TouchMode.DebugMode, Command._SWITCH.Dis);
        }

        /// <summary>
        /// Reads the short data in two passes, X then Y, with 2 bytes per node of that axis; AA_X =
        /// 30 gives 60 bytes. X uses the high byte of MutualCDC_CMD as REVIDX and Y the low byte.
        /// It returns false on the first failed pass, and strErrCode is left untouched.
        /// </summary>
        protected override bool Get_ShortData_API(ref string strErrCode)
        {
            int findX = LocalVariable.Var_Multi.DevPanelInfo.iAA_X, findY = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            int[] getRawByte = { LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y * 2 };

            //XD Ext.
            byte[] subCmd_XD_Ext = new byte[2] {
            (byte)((LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.MutualCDC_CMD & 0xFF00) >> 8),
            (byte)(LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.MutualCDC_CMD & 0xFF)
            };

            // The force-stop flag is checked once here, before either pass, not between them.
            if (LocalVariable.Var_Multi.bForceStopCDC) return false;
            for (int i = 0; i < subCmd_XD_Ext.Length; i++)
            {
                if (!FlowClass_Wifi_COM.cdc_helper(ref LocalVariable, enDECODE_TYPE.timing_specific_CDC_RawData,
                        m_MethodClass.getDCS(), (i == 0 ? "X" : "Y"),
                        getRawByte[i], LocalVariable.iFW_PrePacketSize,
                        findX, findY, bNeedToSpecialParing: true,
                        REVIDX: subCmd_XD_Ext[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads 2 bytes per mutual point; the (byte) cast keeps only the low 8 bits of
        /// MutualCDC_CMD as REVIDX.
        /// </summary>
        protected override bool Get_MutualData_API(ref string strErrCode, bool IsNeedShowUI = true)
        {
            int getRawByte = LocalVariable.Var_Multi.DevPanelInfo.iAA_Mutual_Points * 2, findX = LocalVariable.Var_Multi.DevPanelInfo.iAA_X, findY = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            byte subCmd = (byte)LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.MutualCDC_CMD;

            if (LocalVariable.Var_Multi.bForceStopCDC) return false;
            ushort? BG_CDC;
            BG_CDC = default(ushort?);
            // A background parameter is passed only when one is selected; Convert.ToUInt16 throws
            // for values outside 0–65535 or ones that cannot be converted.
            if (LocalVariable.VarCDCTool_Multi.BG_SelectedParam != null)
            {
                BG_CDC = Convert.ToUInt16(LocalVariable.VarCDCTool_Multi.BG_SelectedParam);
            }
            return FlowClass_Wifi_COM.cdc_helper(ref LocalVariable, enDECODE_TYPE.CDC_mutual, m_MethodClass.getDCS(), null,
                getRawByte, LocalVariable.iFW_PrePacketSize,
                findX, findY, bNeedToSpecialParing: true,
                REVIDX: subCmd,
                BG_CDC: BG_CDC);
        }

        /// <summary>
        /// The byte count comes from the CDC_Data_Style flags: Vstack adds AA_Y * 2 and Hstack adds
        /// AA_X * 2. With both set, X = 30 and Y = 20 give 100 bytes. With neither set, the request
        /// is for 0 bytes. REVIDX is the first self init parameter.
        /// </summary>
        protected override bool Get_SelfData_API(ref string strErrCode)
        {
            byte subCmd = 0;
            int getRawByte = 0, findX = LocalVariable.Var_Multi.DevPanelInfo.iAA_X, findY = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            subCmd = (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Self[0];

            if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & ((int)(CommonExt.ShowDataStyle_CDC.Vstack))) == ((int)(CommonExt.ShowDataStyle_CDC.Vstack)))
                getRawByte += LocalVariable.Var_Multi.DevPanelInfo.iAA_Y * 2;
            if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & ((int)(CommonExt.ShowDataStyle_CDC.Hstack))) == ((int)(CommonExt.ShowDataStyle_CDC.Hstack)))
                getRawByte += LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2;

            if (LocalVariable.Var_Multi.bForceStopCDC) return false;
            ushort? BG_CDC;
            BG_CDC = default(ushort?);
            if (LocalVariable.VarCDCTool_Multi.BG_SelectedParam != null)
            {
                BG_CDC = Convert.ToUInt16(LocalVariable.VarCDCTool_Multi.BG_SelectedParam);
            }
            return FlowClass_Wifi_COM.cdc_helper(ref LocalVariable, enDECODE_TYPE.CDC_SHORT, m_MethodClass.getDCS(), null,
                getRawByte, LocalVariable.iFW_PrePacketSize,
                findX, findY, bNeedToSpecialParing: true,
                REVIDX: subCmd,
                BG_CDC: BG_CDC);
        }

        /// <summary>
        /// REVIDX comes from the first mutual-key or self-key init parameter, chosen by CDC_Type.
        /// In KeyCDC_extend mode the size is (keys + 1) * 2. Otherwise mutual key data is keys * 2
        /// and self key data is (keys + 1) * 2, so 4 keys give 8 or 10 bytes. CDC_Type's name is
        /// passed to the helper as its label.
        /// </summary>
        public override bool Get_KeyCDC(CommonExt.enCDC_DecodeType CDC_Type, ref string strErrCode)
        {
            strErrCode = "";
            int getRawByte = 0, findX = LocalVariable.Var_Multi.DevPanelInfo.iAA_X, findY = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            byte subCmd = (CDC_Type == CommonExt.enCDC_DecodeType.enV6_intrrup_KeyCDC_MData) ?
                (Byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_M_key[0] :
                (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_S_key[0];

            if (LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name == CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.KeyCDC_extend)
            {
                getRawByte = (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts + 1) * 2;
            }
            else
            {
                getRawByte = (CDC_Type == enCDC_DecodeType.enV6_intrrup_KeyCDC_MData) ?
                    LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts * 2 : (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts + 1) * 2;
            }

            if (LocalVariable.Var_Multi.bForceStopCDC) return false;
            ushort? BG_CDC;
            BG_CDC = default(ushort?);
            if (LocalVariable.VarCDCTool_Multi.BG_SelectedParam != null)
            {
                BG_CDC = Convert.ToUInt16(LocalVariable.VarCDCTool_Multi.BG_SelectedParam);
            }
            if (!FlowClass_Wifi_COM.cdc_helper(ref LocalVariable, enDECODE_TYPE.CDC_key, m_MethodClass.getDCS(), 
                    CDC_Type.ToString(), getRawByte, LocalVariable.iFW_PrePacketSize,
                    findX, findY, bNeedToSpecialParing: true,
                    REVIDX: subCmd,
                    BG_CDC: BG_CDC))
            {
                // The helper gives no detail, so only this fixed text is returned.
                strErrCode = string.Format("Get_KeyCDC Error");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The pen init parameter is used twice: as the REVIDX byte and as the pen CDC type.
        /// CalculateDataRange turns that type into X and Y pattern counts. The read is (patternX +
        /// patternY) * 2 bytes, and the counts go to the helper as "X;Y;".
        /// </summary>
        protected override bool PenCDC_API(ref string strErrCode)
        {
            int getRawByte = 0, findX = LocalVariable.Var_Multi.DevPanelInfo.iAA_X, findY = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            byte subCmd = (byte)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Pen;
            int patternX = 0, patternY = 0;

            CommonExt.V6_CDC_MODE_Define.CDC_Type_Pen target =
                (CommonExt.V6_CDC_MODE_Define.CDC_Type_Pen)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Pen;
            CalculateDataRange(target, out patternX, out patternY);

            getRawByte = (patternX + patternY) * 2;
            if (LocalVariable.Var_Multi.bForceStopCDC) return false;
            return FlowClass_Wifi_COM.cdc_helper(ref LocalVariable, enDECODE_TYPE.CDC_pen, m_MethodClass.getDCS(),
                    $"{patternX};{patternY};", getRawByte, LocalVariable.iFW_PrePacketSize,
                    findX, findY, bNeedToSpecialParing: true,
                    REVIDX: subCmd);
        }

        public override bool RemoteUpgrade(bool bForceUpgrade, bool bFW_CheckOnly, bool bIsConsoleMode, ref string strmessage)
        {
            return FlowClass_Wifi_COM.upgrade_helper(ref LocalVariable,
                                CommonExt.TestItemNameDefine.Remote_Upgrade,
                                bForceUpgrade, bFW_CheckOnly, bIsConsoleMode, ref strmessage);
        }

        /// <summary>
        /// Arms the ACK wait, sends the range-CRC command and waits up to 3000 ms, which is 6000
        /// polls in _WaitAck. If no ACK arrives it falls back to PollingBusy. The CRC is fetched
        /// only on success; on failure OutValue is 0.
        /// </summary>
        public override bool GetRangeCRC16(uint iStartAddress, uint iEndAddress, out uint OutValue)
        {
            int nTimeOut_ms = 3000;
            SetWaitAckFlag(nTimeOut_ms);
            m_MethodClass.Get_RangeCRC16_CD(iStartAddress, iEndAddress);
            string strErrorMsg = "";
            bool bRe = WaitAck(nTimeOut_ms, ref strErrorMsg);
            if (!bRe)
            {
                nTimeOut_ms = 100;
                bRe = PollingBusy(nTimeOut_ms, 10, false);
            }
            UInt32 χ = (UInt32)(bRe ? m_MethodClass.Get_CRC16_CD() : 0);
            OutValue = χ;
            return bRe;
        }

        /// <summary>
        /// Same arm-send-wait pattern as GetRangeCRC16, followed by three PollingBusy attempts when
        /// the ACK does not arrive; failure text is appended to strErrorMsg.
        /// </summary>
        public override bool vfPrepareTuning_Data(ref string strErrorMsg, byte[] sub_cmd)
        {
            int nTimeOut_ms = 3000;
            SetWaitAckFlag(nTimeOut_ms);
            m_MethodClass.Set_PrepareTuning(sub_cmd);
            bool bRe = WaitAck(nTimeOut_ms, ref strErrorMsg);
            if (!bRe)
            {
                int retryCount = 3;
                bRe = PollingBusy(retryCount, 1000, false);
                if (!bRe)
                {
                    strErrorMsg += string.Format("PollingBusy Timeout, {0}ms\r\n", nTimeOut_ms);
                }
            }
            return bRe;
        }

        /// <summary>
        /// Picks the I2C or HID tuning-data reader from the selected device's type; sub_cmd must
        /// hold at least three bytes.
        /// </summary>
        public override bool vfGetTuning_Data(int iDataSize, int iDataShift, int BufIdx, byte[] sub_cmd)
        {
            if (isI2C(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                return vfGetTuning_Data_I2C(iDataSize, iDataShift, BufIdx, sub_cmd);
            else
                return vfGetTuning_Data_HID(iDataSize, iDataShift, BufIdx, sub_cmd);
        }

        /// <summary>
        /// Sends an immediate-read command carrying the flash-read page, packet size (iDataSize +
        /// iDataShift) split into low and high bytes, and the three sub-command bytes. The Sleep
        /// step then waits for the reply, with the decode mode set beforehand and put back to
        /// waiting_response_PKG afterwards.
        /// </summary>
        private bool vfGetTuning_Data_I2C(int iDataSize, int iDataShift, int BufIdx, byte[] sub_cmd)
        {
            int page = (int)Command.TP_CMD_0XA.Host_Read_DataAddress_FLASH;
            int idx = 0;
            string[,] ArySetCommand = new string[20, 2];

            // Sub-command 0x02,0x00 in bytes 0 and 1 selects sensor-test decoding and anything
            // else pen decoding; the HID path tests bytes 1 and 2 instead.
            if (sub_cmd[0] == 0x02 && sub_cmd[1] == 0x00)
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.reading_SENSORTest;
            else
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.reading_SENSORTest_Pen;

            int iLenght = ((int)Command.TP_CMD_0XA.mp_flash_get_tuning_data);

            int packetSz;
            packetSz = iDataSize + iDataShift;

            ArySetCommand[idx, 0] = CommonExt.CMD_Type.Send.ToString();
            ArySetCommand[idx, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                CommonExt.REPORT_ID._0X03,
                (int)Command.enum_TP_CMD.TP_CMD_READ_TP_PACKET_IMMEDIATELY,
                page & 0xFF, (page & 0xFF00) >> 8,
                packetSz & 0xFF, (packetSz & 0xFF00) >> 8,
                iLenght, sub_cmd[0], sub_cmd[1], sub_cmd[2]);
            idx++;


            // Takes the first device report whose I2C buffer holds FW_PrePacketSize + 7 bytes;
            // Enumerable.First throws InvalidOperationException when none does.
            var i2c_dev_report =
                  Enumerable.First(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag,
                  x => (int)LocalVariable.iFW_PrePacketSize + 7 <=
                  x.Value.I2C_Buff_Size);
            ArySetCommand[idx, 0] = CommonExt.CMD_Type.Sleep.ToString();
            // The response format is followed by key/value pairs, where REVIDX carries BufIdx,
            // telling the decoder the interface, packet size, target buffer, data size and shift.
            ArySetCommand[idx, 1] = m_MethodClass.ReturnDataFormat(0, i2c_dev_report.Key, iLenght)
                        + string.Format("Interface,{0}:FW_PrePacketSize,{1}:REVIDX,{2}:DataSize,{3}:DataShift,{4}",
                          "I2C", (int)LocalVariable.iFW_PrePacketSize, BufIdx, iDataSize, iDataShift);
            idx++;

            bool bRe = m_MethodClass.SrciptAction(idx, ArySetCommand);
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.waiting_response_PKG;
            return bRe;
        }
        /// <summary>
        /// Sends an extended command with length 0 and lets one wait-and-get step collect the reply
        /// through the first report whose HID buffer holds FW_PrePacketSize + 7.
        /// </summary>
        private bool vfGetTuning_Data_HID(int iDataSize, int iDataShift, int BufIdx, byte[] sub_cmd)
        {
            int page = (int)Command.TP_CMD_0XA.Host_Read_DataAddress_FLASH;
            int idx = 0;
            string[,] ArySetCommand = new string[20, 2];

            if (sub_cmd[1] == 0x02 && sub_cmd[2] == 0x00)
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.reading_SENSORTest;
            else
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.reading_SENSORTest_Pen;

            int iLenght = ((int)Command.TP_CMD_0XA.mp_flash_get_tuning_data);

            ArySetCommand[idx, 0] = CommonExt.CMD_Type.Send.ToString();
            ArySetCommand[idx, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                CommonExt.REPORT_ID._0X03,
                (int)Command.enum_TP_CMD.TP_CMD_EXTEND,
                page, 0 /*length*/,
                    iLenght, sub_cmd[0], sub_cmd[1], sub_cmd[2]);
            idx++;
            var hid_dev_report = Enumerable.First(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag,
                  x => (int)LocalVariable.iFW_PrePacketSize + 7 <=
                  x.Value.HID_Buff_Size);
            ArySetCommand[idx, 0] = CommonExt.CMD_Type.script_HID_waitAPK_GetData.ToString();
            ArySetCommand[idx, 1] = m_MethodClass.ReturnDataFormat(0, hid_dev_report.Key, iLenght)
                        + string.Format("Interface,{0}:FW_PrePacketSize,{1}:REVIDX,{2}:DataSize,{3}:DataShift,{4}",
                          "HID", LocalVariable.iFW_PrePacketSize, BufIdx, iDataSize, iDataShift);
            idx++;

            bool bRe = m_MethodClass.SrciptAction(idx, ArySetCommand);
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.waiting_response_PKG;
            return bRe;
        }

        /// <summary>
        /// Takes rawdata_size bytes from Data starting at startadd and sends them in one command
        /// through the first report whose HID buffer is larger than rawdata_size. It then waits up
        /// to 3000 ms for an ACK. If that fails it tries PollingBusy three times before giving up.
        /// </summary>
        public override bool vfWriteTuning_Data(List<byte> Data, int startadd, int rawdata_size, byte[] sub_cmd, ref string errMessage)
        {
            if (0 == CommonExt.StaticVar.iNowDeviceCnts) { return false; }
            // Data shorter than startadd + rawdata_size is padded with zeros to rawdata_size.
            List<byte> WriteData = new List<byte>(Data.Skip(startadd).Take(rawdata_size));
            int Org_length = WriteData.Count;
            // Take never yields more than rawdata_size bytes, so the repeat count is never
            // negative. Data shorter than startadd + rawdata_size ends in zeros.
            WriteData.AddRange(Enumerable.Repeat((byte)(0), rawdata_size - Org_length).ToArray());
            var temp = CommonExt.StaticVar
                    .lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag
                    .Where(x => rawdata_size < x.Value.HID_Buff_Size)
                    .First();
            int Need_Add_length;
            // Pads the payload to 10 bytes less than the report buffer; a 64-byte buffer with 20
            // data bytes gets 34 zeros, for 54 bytes.
            if (WriteData.Count < (temp.Value.HID_Buff_Size) - 10)
            {
                Need_Add_length = (temp.Value.HID_Buff_Size) - 10 - WriteData.Count;
                Org_length = WriteData.Count;
                WriteData.AddRange(Enumerable.Repeat((byte)(0), Need_Add_length).ToArray());
            }

            int iCmd = (int)Command.enum_TP_CMD.TP_CMD_WRITE_TO_TUNING_PAGE; //101
            int idx = 0;
            string[,] ArySetCommand = new string[20, 2];
            ArySetCommand[idx, 0] = CommonExt.CMD_Type.Send.ToString();

            // The header holds report id, 0xA3, rawdata_size + 4 as low and high bytes, two zero
            // bytes, the command, 0 and two sub-command bytes. The length field counts the
            // unpadded size. BitConverter's "AA-BB" text becomes "0xAA,0xBB" by replacing '-' with
            // ",0x" after the leading "0x".
            ArySetCommand[idx, 1] = string.Format("0x{0:X2},0xA3,0x{1:X2},0x{2:X2},0x00,0x00,0x{3:X2},0x{4:X2},0x{5:X2},0x{6:X2},0x{7}"
                , (byte)(int)temp.Key, (rawdata_size + 4) & 0xFF, ((rawdata_size + 4) & 0xFF00) >> 8, iCmd, 0, sub_cmd[0], sub_cmd[1]
                    ,BitConverter.ToString(WriteData.ToArray()).Replace("-", ",0x"));
            idx++;

            ArySetCommand[idx, 0] = CommonExt.CMD_Type.Sleep.ToString();
            ArySetCommand[idx, 1] = m_MethodClass.ReturnDataFormat(2, iCmd, 1, Command.enum_STATUS.HID_ACK);
            idx++;

            int timeout_ms = 3000;
            SetWaitAckFlag(timeout_ms);
            m_MethodClass.SrciptAction(idx, ArySetCommand);
            MyTool.ClearBuff(ref idx, ref ArySetCommand);

            if (!WaitAck(timeout_ms, ref errMessage))
            {
                int iRetryCounts = 3;
                if (!PollingBusy(iRetryCounts, 1000, false))
                {
                    errMessage += string.Format("Polling busy Time Out!!\n");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Works in two phases. First it sends block CRC option 0 with the block number and waits
        /// for an ACK or busy-clear. Then it reads 2 bytes with option 1 and takes the high byte
        /// from reply offset 4 and the low byte from offset 5. returnData is empty if phase one
        /// fails; otherwise the method returns true without checking the second script's result.
        /// </summary>
        public override bool ReadBlockCRC(int iBlock, out byte[] returnData)
        {
            int length = 0x0, Start_of_address = 0x3, idx = 0, subOption = 0x00;
            Command.TP_CMD_0XC iCMD = Command.TP_CMD_0XC.BlockCRC_CF;
            string[,] ArySetCommand = new string[20, 2];
            ArySetCommand[idx, 0] = CommonExt.CMD_Type.Send.ToString();
            ArySetCommand[idx, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03
                , CommonExt.Head_0XA.IC_0xA3, Start_of_address, length, iCMD, subOption, iBlock);
            idx++;

            int timeout_ms = 5000;
            SetWaitAckFlag(timeout_ms);
            m_MethodClass.SrciptAction(idx, ArySetCommand);
            MyTool.ClearBuff(ref idx, ref ArySetCommand);

            string strErrMsg = "";
            returnData = new byte[0];
            int retryCount = 100;
            // Because of &&, PollingBusy runs only when the ACK wait fails.
            if (!WaitAck(timeout_ms, ref strErrMsg) && !PollingBusy(retryCount, 10, false))
            {
                return false;
            }

            Start_of_address = 0x2; length = 0x2;
            int readOption = 0x1;
            ArySetCommand[idx, 0] = CommonExt.CMD_Type.Send.ToString();
            ArySetCommand[idx, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03
                , CommonExt.Head_0XA.IC_0xA3, Start_of_address, length, iCMD, readOption);
            idx++;

            // The format builds as "GetCRC16_H0,4:GetCRC16_L0,5;" and the trailing ';' is removed
            // next, so each entry is a name and its reply offset.
            string getResFmt = string.Format("{0},{1}:{2},{3};",
                Command.enum_STATUS.GetCRC16_H0, 4, Command.enum_STATUS.GetCRC16_L0, 5);
            getResFmt = getResFmt.Remove(getResFmt.Length - 1, 1);

            ArySetCommand[idx, 0] = CommonExt.CMD_Type.Sleep.ToString();
            ArySetCommand[idx, 1] = m_MethodClass.ReturnDataFormat(2, iCMD, length) + getResFmt;
            idx++;

            m_MethodClass.SrciptAction(idx, ArySetCommand);
            MyTool.ClearBuff(ref idx, ref ArySetCommand);

            //Get CRC data.

            string[] CRC16_str = getResFmt.Split(':')
                                              .Select(x => x.Split(',')[0]).ToArray();
            returnData = CRC16_str.Select(
                x => LocalVariable.Var_Multi.GetVal(x)).ToArray();
            return true;
        }

        /// <summary>
        /// Paint setup, start and stop each hand off to the shared Wi-Fi helpers.
        /// </summary>
        public override bool PaintTool_InitInterface()
        {
            return FlowClass_Wifi_COM.paint_init_helper(this);
        }

        public override bool paint_prepare()
        {
            return FlowClass_Wifi_COM.paint_start_helper(LocalVariable, this);
        }

        public override bool paint_unprepare()
        {
            return FlowClass_Wifi_COM.paint_stop_helper();
        }

        /// <summary>
        /// Picks the I2C or HID curve setup from the selected device's type.
        /// </summary>
        public override bool Set_CurveCDC(ref string strErrCode)
        {
            if (isI2C(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                return Set_CurveCDC_I2C(ref strErrCode);
            else
                return Set_CurveCDC_HID(ref strErrCode);
        }

        /// <summary>
        /// Starts listening for a charge-mode interrupt with a 60 s limit, then sends all-node
        /// initial 0x1F. If no interrupt comes, it polls busy 100 times. On a final failure it
        /// clears bRunningStatus and returns false.
        /// </summary>
        private bool Set_CurveCDC_I2C(ref string strErrCode)
        {
            strErrCode = "";
            int iTimeout = 60000;
            Start_ListenInterrupt_API(CommonExt.enInt_InDataType.ChargeMode, iTimeout);
            m_MethodClass.Set_AllNodeInitial(new int[] { 0x1F }, CommonExt.CMD_Type.Send);
            if (!Wait_INT_Even(ref iTimeout, false))
            {
                int retryCount = 100;
                if (!PollingBusy(retryCount, 100, false))
                {
                    LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                    strErrCode += string.Format("(Set_CurveCDC) {0}ms Time Out)\r\n", retryCount * 10);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same sequence as the I2C form, but it waits for an ACK instead of an interrupt.
        /// </summary>
        private bool Set_CurveCDC_HID(ref string strErrCode)
        {
            strErrCode = "";
            int iTimeout = 60000;
            SetWaitAckFlag(iTimeout);
            m_MethodClass.Set_AllNodeInitial(new int[] { 0x1F }, CommonExt.CMD_Type.Send);
            if (!WaitAck(iTimeout, ref strErrCode))
            {
                int retryCount = 100;
                if (!PollingBusy(retryCount, 100, false))
                {
                    LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                    strErrCode += string.Format("(Set_CurveCDC) {0}ms Time Out)\r\n", retryCount * 10);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Picks the I2C or HID curve reader from the selected device's type.
        /// </summary>
        public override bool Get_CurvRawData(int iOneFrameNodes, ref string strErrCode)
        {
            if (isI2C(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                return Get_CurvRawData_I2C(iOneFrameNodes, ref strErrCode);
            else
                return Get_CurvRawData_HID(iOneFrameNodes, ref strErrCode);
        }

        /// <summary>
        /// Reads one frame of iOneFrameNodes * 2 bytes in chunks of up to FW_PrePacketSize, each
        /// cut into 18-byte steps. For 600 nodes and size 1024, the first chunk is 1024 bytes with
        /// 56 steps, leaving 1200 - 1008 = 192. The next is 192 + 5 = 197 bytes with 10 steps,
        /// leaving 12. Since 12 + 5 &lt; 18, the loop stops.
        /// </summary>
        private bool Get_CurvRawData_I2C(int iOneFrameNodes, ref string strErrCode)
        {
            int iMaxDataSize_1024 = (int)LocalVariable.iFW_PrePacketSize;
            // The report must hold the chunk plus 7 bytes, compared against one less than its I2C
            // buffer size.
            var hid_dev_report =
                   Enumerable.First(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag,
                   x => iMaxDataSize_1024 + 7 <=
                   x.Value.I2C_Buff_Size - 1);
            int iPage = 1;
            int pageSz = 0xF2;
            strErrCode = "";
            int idx = 0;
            string[,] ArySetCommand = new string[20, 2];
            int packetSz = iOneFrameNodes * 2;
            int timeout_ms = 5 * 1000;
            int remnantValue;
            bool keepLoopState = true;
            bool WaitI2C_InterruptFlag = true;

            do
            {
                remnantValue =
                    packetSz > iMaxDataSize_1024 ?
                                        iMaxDataSize_1024 : (packetSz + 5);
                var totalStep = remnantValue / 18;

                Start_ListenInterrupt_API(CommonExt.enInt_InDataType.ChargeMode, timeout_ms);

                //=== command busy ===
                int retryCnts = 100;

                ArySetCommand[idx, 0] = CMD_Type.Send.ToString();
                ArySetCommand[idx, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03
                , CommonExt.Head_0XA.IC_0xA3, iPage, 0, pageSz);
                idx++;
                m_MethodClass.SrciptAction(idx, ArySetCommand);
                MyTool.ClearBuff(ref idx, ref ArySetCommand);
                // Waits for the interrupt armed at the start of this chunk and falls back to busy
                // polling with the third argument true.
                bool bIntReceived = Wait_INT_Even(ref timeout_ms, false);
                if (!bIntReceived && !PollingBusy(retryCnts, 10, true))
                {
                    strErrCode += string.Format("PollingBusy {0}ms Timeout.", retryCnts * 10);
                    return false;
                }

                ArySetCommand[idx, 0] = CommonExt.CMD_Type.Send.ToString();
                ArySetCommand[idx, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03,
                    CommonExt.Head_0XA.BridgeLong_0xA4, 0x0, 0x0, remnantValue & 0xFF,
                    (remnantValue & 0xFF00) >> 8, pageSz);
                idx++;

                ArySetCommand[idx, 0] = CommonExt.CMD_Type.Sleep.ToString();
                ArySetCommand[idx, 1] = m_MethodClass.ReturnDataFormat(0, hid_dev_report.Key, pageSz)
                    + string.Format("DATA_START,{0}:DATA_RANGE,{1}:STEP_COUNTS,{2}", 6, remnantValue, totalStep);
                idx++;

                // The count is taken before the read so that growth after it shows this chunk was
                // decoded.
                int oriCnt = LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData.Count;
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CHARGE_CURVE;

                m_MethodClass.SrciptAction(idx, ArySetCommand);

                MyTool.ClearBuff(ref idx, ref ArySetCommand);

                int retryCount = 10;
                int newCnt = LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData.Count;
                // Checks about every 10 ms and gives up after ten delays, roughly 100 ms; a
                // timeout clears WaitI2C_InterruptFlag.
                do
                {
                    MyTool.Delay_ms(10);
                    if (--retryCount == 0)
                    {
                        strErrCode += string.Format("I2C Get F2 Data timeout\r\n");
                        WaitI2C_InterruptFlag = false;
                        break;
                    }

                    newCnt = LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData.Count;
                }
                while (newCnt <= oriCnt);

                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.waiting_response_PKG;

                // A timed-out chunk ends the whole read; the remaining chunks are not requested
                // and false is returned.
                if (!WaitI2C_InterruptFlag)
                    break;

                packetSz -= totalStep * 18;
                keepLoopState =
                    packetSz + 5 >= 18;
            } while (keepLoopState);
            return WaitI2C_InterruptFlag;
        }




        /// <summary>
        /// Sizes chunks from the HID buffer of report 0x03 minus 7, so 1031 gives 1024; the
        /// dictionary indexer throws if the device has no 0x03 report. Each chunk first sends the
        /// F2 raw-data command and waits up to 10 s for an ACK or busy-clear. It then reads up to
        /// min(remaining, max) bytes in 18-byte steps without the I2C +5, and continues while 18 or
        /// more bytes remain.
        /// </summary>
        private bool Get_CurvRawData_HID(int iOneFrameNodes, ref string strErrCode)
        {
            CommonExt.REPORT_ID currentRptKind = CommonExt.REPORT_ID._0X03;
            var hid_dev_report_amounts =
                   StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag[currentRptKind].HID_Buff_Size;
            int iMaxDataSize_1024 = hid_dev_report_amounts - 7;
            int pageSz = 0xF2;
            strErrCode = "";
            int idx = 0;
            string[,] ArySetCommand = new string[20, 2];
            int packetSz = iOneFrameNodes * 2;
            bool keepLoopState = true;
            int timeout_ms = 10 * 1000;
            do
            {
                SetWaitAckFlag(timeout_ms);
                m_MethodClass.Set_CDC_RawData_F2(CommonExt.DEV_INTERFACE_TYPE.USB);
                if (!WaitAck(timeout_ms, ref strErrCode))
                {
                    int retryCount = 100;
                    if (!PollingBusy(retryCount, 10, true))
                    {
                        strErrCode += string.Format("(PollingBusy) {0}ms Timeout.", retryCount * 10);
                        return false;
                    }
                }

                int remnantValue = packetSz > iMaxDataSize_1024 ? iMaxDataSize_1024 : packetSz;
                var totalStep = remnantValue / 18;
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CHARGE_CURVE;
                ArySetCommand[idx, 0] = CommonExt.CMD_Type.script_HID_waitAPK_GetData.ToString();
                ArySetCommand[idx, 1] = m_MethodClass.ReturnDataFormat(0, currentRptKind, pageSz)
                    + string.Format("DATA_START,{0}:DATA_RANGE,{1}:STEP_COUNTS,{2}", 6, remnantValue, totalStep);
                idx++;


                m_MethodClass.SrciptAction(idx, ArySetCommand);

                MyTool.ClearBuff(ref idx, ref ArySetCommand);

                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.waiting_response_PKG;
                packetSz -= totalStep * 18;
                keepLoopState =
                    packetSz >= 18;
            } while (keepLoopState);
            return true;
        }
        /// <summary>
        /// Returns false with no devices; otherwise it picks the I2C or HID ROM reader from the
        /// device type.
        /// </summary>
        public override bool Get_BL_ROM_Data(int iCMD)
        {
            if (0 == CommonExt.StaticVar.iNowDeviceCnts) { return false; }
            if (isI2C(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                return Get_BL_ROM_Data_I2C(iCMD);
            else
                return Get_BL_ROM_Data_HID(iCMD);
        }

        /// <summary>
        /// Needs a report with at least 1031 bytes of I2C buffer (1024 data + 7). Sends an
        /// immediate read of 1024 bytes for iCMD, then waits for the reply with pen decoding and a
        /// data shift of 1, resetting the decode mode afterwards.
        /// </summary>
        private bool Get_BL_ROM_Data_I2C(int iCMD)
        {
            int idx = 0;
            string[,] ArySetCommand = new string[20, 2];
            var hid_dev_report =
               Enumerable.First(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag,
               x => 1031 <=
               x.Value.I2C_Buff_Size);
            int DataRange = 1024;
            ArySetCommand[idx, 0] = CommonExt.CMD_Type.Send.ToString();
            ArySetCommand[idx, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03,
                (int)Command.enum_TP_CMD.TP_CMD_READ_TP_PACKET_IMMEDIATELY, 0x0, 0x0, DataRange & 0xFF, (DataRange & 0xFF00) >> 8, iCMD);
            idx++;
            ArySetCommand[idx, 0] = CommonExt.CMD_Type.Sleep.ToString();
            ArySetCommand[idx, 1] = m_MethodClass.ReturnDataFormat(0, hid_dev_report.Key, iCMD)
                + string.Format("Interface,{0}:FW_PrePacketSize,{1}:REVIDX,{2}:DataSize,{3}:DataShift,{4}",
                CommonExt.DEV_INTERFACE_TYPE.I2C, CommonExt.PacketSz.PacketSz_1024_, 0x0, DataRange, 0x1);
            idx++;
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.reading_SENSORTest_Pen;
            bool bRe = m_MethodClass.SrciptAction(idx, ArySetCommand);
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.waiting_response_PKG;
            return bRe;
        }

        /// <summary>
        /// Unlike the I2C form there is no send step: a single wait-and-get step fetches 1024 bytes
        /// for iCMD with a data shift of 4.
        /// </summary>
        private bool Get_BL_ROM_Data_HID(int iCMD)
        {
            int idx = 0;
            string[,] ArySetCommand = new string[20, 2];
            var hid_dev_report =
               Enumerable.First(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag,
               x => 1031 <=
               x.Value.HID_Buff_Size);
            int DataRange = 1024;
            ArySetCommand[idx, 0] = CommonExt.CMD_Type.script_HID_waitAPK_GetData.ToString();
            ArySetCommand[idx, 1] = m_MethodClass.ReturnDataFormat(0, hid_dev_report.Key, iCMD)
                + string.Format("Interface,{0}:FW_PrePacketSize,{1}:REVIDX,{2}:DataSize,{3}:DataShift,{4}",
                CommonExt.DEV_INTERFACE_TYPE.HID, CommonExt.PacketSz.PacketSz_1024_, 0x0, DataRange, 0x4);
            idx++;
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.reading_SENSORTest_Pen;
            bool bRe = m_MethodClass.SrciptAction(idx, ArySetCommand);
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.waiting_response_PKG;
            return bRe;
        }

        #region Models

        /// <summary>
        /// Sends configuration 0x0E with the interrupt setting and packet size (low and high byte)
        /// and waits for its ACK. It then loops until cancelled: it sends 0x0F, receives up to 64
        /// bytes and skips replies starting with 0xFF. Each reply is split into records of
        /// packet_bytes + 4 and fed to the C model. Failed sends or receives are simply retried on
        /// the next pass.
        /// </summary>
        private void c_model_start_dowork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            uint packetSize = CommonFlow.C_Model.setting.packet_bytes;

            #region Configure and build a command packet with the setting user have update late
            byte[] sbuf = new byte[64];
            int sz = 0;
            sbuf[sz++] = Convert.ToByte(CommonFlow.C_Model.setting.is_interrupt_method);
            sbuf[sz++] = Convert.ToByte(packetSize & 0xFF);
            sbuf[sz++] = Convert.ToByte((packetSize >> 8) & 0xFF);
            // If the configuration or its ACK fails, the worker sets the wait handle and
            // returns.
            if (Wifi_Var.AsyncSend((byte)0x0E, ref sbuf, sz) < 0 ||
                Wifi_Var.ReceiveAck() < 0) { data_queue_WaitHandle.Set(); return; }
            #endregion

            uint packetLength = packetSize + 4;
            byte[] buf;
            byte[] packet = new byte[packetLength];

            while (data_queue_bgworker != null && !data_queue_bgworker.CancellationPending)
            {
                if (Wifi_Var.AsyncSend((byte)0x0F, ref sbuf, 0) >= 0 &&
                    Wifi_Var.AsyncReceive(out buf, 64, 10000) >= 0 &&
                    buf[0] != 0xFF)
                {
                    // Each record is copied out whole, so the reply length must be a multiple of
                    // packetLength; a trailing partial record makes Array.Copy throw.
                    for (uint offset = 0; offset < buf.Length; offset += packetLength)
                    {
                        Array.Copy(buf, offset, packet, 0, packetLength);
                        CommonFlow.C_Model.__c_model_packets_in(
                            CommonFlow.C_Model.c_model, packetLength, packet, false);
                    }
                }
            }
            data_queue_WaitHandle.Set();
        }

        /// <summary>
        /// Sends command 0x11 with the polling method and packet size and requires its ACK; on
        /// failure it returns without preparing the model or starting the worker. The worker then
        /// sends its own 0x0E configuration using the stored interrupt setting.
        /// </summary>
        public override void c_model_start()
        {

            #region Command packet

            byte[] sbuf = new byte[64];
            int sz = 0;

            sbuf[sz++] = (byte)
                            CommonExt.IO_Method.Polling;

            sbuf[sz++] = Convert.ToByte(((CommonFlow.C_Model.setting.packet_bytes & 0x00FF) >> 0));
            sbuf[sz++] = Convert.ToByte(((CommonFlow.C_Model.setting.packet_bytes & 0xFF00) >> 8));

            if (Wifi_Var.AsyncSend((byte)0x11, ref sbuf, sz) < 0 ||
                Wifi_Var.ReceiveAck() < 0) { return; }

            #endregion
            CommonFlow.C_Model.__c_model_prepare(CommonFlow.C_Model.c_model);

            data_queue_bgworker = new System.ComponentModel.BackgroundWorker();
            data_queue_bgworker.DoWork += new System.ComponentModel.DoWorkEventHandler(c_model_start_dowork);
            data_queue_bgworker.WorkerSupportsCancellation = true;
            data_queue_bgworker.RunWorkerAsync();
        }

        /// <summary>
        /// When the worker is running, it cancels it and blocks until the worker signals. It then
        /// sends stop command 0x10 and needs its ACK. Only then does it drop the worker and stop
        /// the C model. With no running worker it just does those last two steps and returns true.
        /// </summary>
        public override bool c_model_stop()
        {
            if (data_queue_bgworker != null && data_queue_bgworker.IsBusy)
            {
                // Reset before cancelling, so a signal left from the worker's earlier exit cannot
                // end the wait early.
                data_queue_WaitHandle.Reset();
                data_queue_bgworker.CancelAsync();

                if (!data_queue_WaitHandle.WaitOne())
                {
                    Console.WriteLine("[CModel][ERR] Cancel data queue BG worker timeout");
                    data_queue_bgworker = null;
                    return false;
                }

                byte[] sbuf = new byte[64];

                // If the stop command or its ACK fails, it returns false before the worker
                // reference is cleared and before the C model is stopped.
                if (CommonExt.Wifi_Var.AsyncSend(
                    (byte)0x10, ref sbuf, 0) < 0 || Wifi_Var.ReceiveAck() < 0) { return false; }
            }

            data_queue_bgworker = null;
            CommonFlow.C_Model.c_model_stop(CommonFlow.C_Model.c_model);
            return true;
        }
        #endregion
    }
}
