/*
 * Drives a touch controller over HID by overriding the FlowClass_V6_COM flow for firmware-mode
 * switching, flash erase and write, CDC raw-data capture, tuning-parameter transfer and several
 * device queries. Most device operations follow one pattern: arm the ack flag, send a command
 * through the shared MethodClass, wait for an ack, and fall back to PollingBusy when that wait
 * fails. Larger reads are split into packets, and each packet is requested again and then fetched
 * with a ReadFeature script whose format string tells the decoder what to parse. DECODE_TYPE in
 * the shared thread variables is set before such a script and put back to Decode_Null after it.
 * Flags such as bForceStopCDC and bRunningStatus, the panel sizes and the packet size all live in
 * LocalVariable, which is shared with the rest of the program. Firmware-mode switches hold the
 * global _ManualEnumUSB mutex while the device re-enumerates.
 */
using CommonExt;
using CyveNex;
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdPartyTools;

namespace FuncMethodCmd.CommandFlow
{
    /// <summary>
    /// The HID variant of the V6 flow. It reuses the base class's ack, busy-poll and touch-mode
    /// helpers and replaces the transport-specific steps with HID report scripts.
    /// </summary>
    public class FlowClass_V6_HID : FlowClass_V6_COM
    {
        /// <summary>
        /// The same arguments go to the base constructor and are also stored here. The selected
        /// index is the one used later to look up this device's HID report tags in
        /// StaticVar.lsMain_USBDevInfo.
        /// </summary>
        public FlowClass_V6_HID(int inIndex, HID_API _HidAPI, ref MethodClass _MethodClass) : base(inIndex, _HidAPI, ref _MethodClass)
        {
            m_iSelectedDev = inIndex;
            m_MethodClass = _MethodClass;
            LocalVariable = _MethodClass.LocalVariable;
            m_HID_API = _HidAPI;
        }

        /// <summary>
        /// Turns touch reporting off, sends the tuning-mode command and checks the mode that
        /// results. Touch mode is then set back to NormalMode on every path except an early failure
        /// to disable reporting.
        /// </summary>
        public override bool Set_FW_TuningMode(byte _mode)
        {
            bool bResult = true;
            // Disable Touch-Report.
            if (!SetTouchMode(TouchMode.DeInit, Command._SWITCH.Dis))
            {
                bResult = false;
                return bResult;
            }

            int _iMaxDelayTime = 5000;
            string outMessage = "";

            // The ack flag is armed before the command goes out so that the wait which follows
            // covers the reply to this command.
            SetWaitAckFlag(_iMaxDelayTime);
            if (m_MethodClass.Set_FW_TuningMode_Cmd(_mode, CMD_Type.Send))
            {
                if (!WaitAck(_iMaxDelayTime, ref outMessage))
                {
                    int _iPollBusyNextTime = 100;
                    // A missing ack is not a failure by itself. Only when the busy poll also fails
                    // is the run marked as stopped and the result set to false.
                    if (!PollingBusy(_iPollBusyNextTime, 100, true))
                    {
                        LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                        outMessage += string.Format("(Set_CurveCDC) {0}ms Time Out)\r\n", _iPollBusyNextTime * 10);
                        bResult = false;
                    }
                }
                else
                {
                    // After an ack, a 200 ms pause comes before the read-back. The result is then
                    // ANDed with Check_FW_TuningMode_Status, so the call can still fail even
                    // though the device acked.
                    m_MethodClass.Set_Delay_ms(200);
                    bResult &= m_MethodClass.Check_FW_TuningMode_Status(_mode);
                }
            }
            else
            {
                bResult = false;
            }

            // Change Normal Mode.
            bResult &= SetTouchMode(TouchMode.NormalMode, Command._SWITCH.Dis);

            // bResult is false if the command could not be sent, if both the ack and the busy poll
            // failed, if the status check failed, or if going back to NormalMode failed.
            return bResult;
        }

        /// <summary>
        /// Switches the device to BL_MODE and waits for it to re-enumerate. The whole sequence
        /// holds _ManualEnumUSB, so no other enumeration can run while the device drops off and
        /// returns on the bus.
        /// </summary>
        public override bool BeginProgram(ref string strmessage)
        {
            StaticVar._ManualEnumUSB.WaitOne();
            // Show Device Status.
            LocalVariable.Var_Multi.MultiDev_SendMSG((IntPtr)StaticVar.MainFormHandle, enWM_MSG.Check_Device_IsConnected, (IntPtr)m_iSelectedDev, IntPtr.Zero);
            // The upgrade form is notified only outside InSpector mode. The main form is told
            // about the device before and after the switch.
            if (StaticVar._ITSTool_Var != enMode.InSpector)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG((IntPtr)StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.FormEvt, (IntPtr)enFWEvtName.FW_UpgradeStatus, (IntPtr)StaticVar._FW_Status.Boot);
            }
            FW_MODE swMode = FW_MODE.BL_MODE;
            // All three steps run even when an earlier one fails, because each result is ANDed
            // rather than returned early. The mutex is therefore released on every normal return
            // path.
            bool bResult = Switch_FW_Mode(swMode, ref strmessage, 0);
            bResult &= ManualEnumUSB(ref strmessage);
            bResult &= CheckDevMode(swMode);

            // Show Device Status.
            LocalVariable.Var_Multi.MultiDev_SendMSG((IntPtr)StaticVar.MainFormHandle, enWM_MSG.Check_Device_IsConnected, (IntPtr)m_iSelectedDev, StaticVar.MainFormHandle);
            StaticVar._ManualEnumUSB.ReleaseMutex();

            return bResult;
        }

        /// <summary>
        /// Puts the device in MPTool touch mode for CDC capture. The return value comes only from
        /// that final call, so a failed switch to NormalMode does not fail the method.
        /// </summary>
        public override bool CDC_GetReady(bool bNeedNormalMode, ref string errMessage)
        {
            if (bNeedNormalMode)
            {
                // Switch Normal mode for HID device.
                if (StaticVar._ITSTool_Var != enMode.InSpector)
                {
                    // The NormalMode switch is skipped when the sensor-test station is CDC. The 1
                    // s delay that follows still runs in that case.
                    if (LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.CDC)
                    {
                        SetTouchMode(TouchMode.NormalMode, Command._SWITCH.Dis);
                    }
                    MyTool.Delay_ms(1000);
                }
            }

            return SetTouchMode(TouchMode.MPTool, Command._SWITCH.Dis);
        }

        /// <summary>
        /// Mirror of BeginProgram that returns the device to AP_MODE. Under ITS_Tool it refuses to
        /// run unless the device is open, and this check happens before the mutex is taken.
        /// </summary>
        public override bool EndProgram(ref string strmessage)
        {
            if (StaticVar.NowExecuteTool == enToolName.ITS_Tool && StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus != DevStatus.DevOpen)
                return false;

            // Enable mutex.
            StaticVar._ManualEnumUSB.WaitOne();
            // Show Device Status.
            LocalVariable.Var_Multi.MultiDev_SendMSG((IntPtr)StaticVar.MainFormHandle, enWM_MSG.Check_Device_IsConnected, (IntPtr)m_iSelectedDev, IntPtr.Zero);
            if (StaticVar._ITSTool_Var != enMode.InSpector)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG((IntPtr)StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.FormEvt, (IntPtr)enFWEvtName.FW_UpgradeStatus, (IntPtr)StaticVar._FW_Status.Boot);
            }
            FW_MODE swMode = FW_MODE.AP_MODE;
            bool bResult = Switch_FW_Mode(swMode, ref strmessage, 0);
            bResult &= ManualEnumUSB(ref strmessage);
            // Touch reporting is de-initialised after re-enumeration, and its result does not
            // affect bResult.
            SetTouchMode(TouchMode.DeInit, Command._SWITCH.Dis);
            bResult &= CheckDevMode(swMode);

            // Show Device Status.
            LocalVariable.Var_Multi.MultiDev_SendMSG((IntPtr)StaticVar.MainFormHandle, enWM_MSG.Check_Device_IsConnected, (IntPtr)m_iSelectedDev, StaticVar.MainFormHandle);
            StaticVar._ManualEnumUSB.ReleaseMutex();
            return bResult;
        }

        /// <summary>
        /// Erases the sectors of one code block. The progress text goes to the console when one is
        /// present and to the upgrade form otherwise.
        /// </summary>
        public override bool EraseSector(int iCodeBlock, ref string strmessage)
        {
            object[] obj;
            if (!StaticVar.bIsConsole_present)
            {
                obj = new object[]
                {
                    StaticVar.FirmwareUpgradeFormHandle,
                    enWM_MSG.RefreshFWForm_ShowMSG,
                    IntPtr.Zero,
                    string.Format("Erase CodeBlock_{0}\r\n", iCodeBlock)
                };
            }
            else
            {
                obj = new object[] { ThirdPartyTools._ITS_Console_.MsgType.Ctrl_Cmd_ShowMsg, "Erase CodeBlock_" + iCodeBlock + "\r\n" };
            }
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.bIsConsole_present, obj);

            bool bResult = true;
            // The start address and sector count come from the block table in VarUpgrade_Multi, so
            // iCodeBlock must be a valid index into CodeBlock.
            uint _iflash_addr = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].StartAddress;
            int _ierace_sector_num = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].iSectorCounts;
            m_MethodClass.Set_SectorErase(_iflash_addr, _ierace_sector_num);

            // The ack flag is armed after the erase command has been issued, unlike the other
            // methods in this class, which arm it before sending.
            SetWaitAckFlag();
            int _iTimeOut = 3000;
            if (!WaitAck(_iTimeOut, ref strmessage))
            {
                int _iBusyTimeOut = 100;
                // When no ack arrives within 3 s, the busy poll decides the result, and only a
                // poll failure adds the timeout text to strmessage.
                if (!PollingBusy(_iBusyTimeOut, 10, false))
                {
                    strmessage += "Wait EraseSector Timeout!!\r\n";
                    bResult = false;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Reads key CDC data in four steps: all-node init, ack wait, busy poll and raw read. The
        /// flow aborts with false whenever bForceStopCDC is raised between steps.
        /// </summary>
        public override bool Get_KeyCDC(enCDC_DecodeType CDC_Type, ref string strErrCode)
        {
            strErrCode = "";
            bool bResult = true;

            // MUTUAL_KEY uses the mutual-key init parameters. Every other decode type passed in
            // uses the self-key parameters.
            int[] iSetAllNodeInitParameter = (CDC_Type == enCDC_DecodeType.MUTUAL_KEY) ? LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_M_key : LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_S_key;

            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            // ! Step 1 : Send Init all node command.
            m_MethodClass.Set_AllNodeInitial(iSetAllNodeInitParameter, CMD_Type.Send);
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            int _iCMDTimeOut = 10000;// 10s
            int _iPollBusyNextTime = 100;

            // ! Step 2 : Wait Device ACK.
            bResult = WaitAck_CDC_(_iCMDTimeOut, ref strErrCode);
            // ! Step 3 : Polling busy status.
            if (!bResult)
            {
                // The busy poll runs only when the ack wait fails. The result of whichever check
                // ran last decides whether the raw read happens.
                bResult = PollingBusy(_iPollBusyNextTime, 10);
            }
            if (!bResult)
            {
                // On timeout, bRunningStatus is cleared so the rest of the CDC run sees the stop,
                // and strErrCode is replaced rather than appended to.
                LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                strErrCode = string.Format("[Key] PollingBusy Timeout");
                return bResult;
            }
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            // ! Step 4: Get raw data.
            int outBackData = 0;
            string[,] strData = new string[20, 2];
            // The raw read reports nothing back, so the return value reflects only the init and
            // wait steps.
            GetRawData_Key(CDC_Type, ref outBackData, ref strData);

            if (!bResult)
            {
                strErrCode = string.Format("HID_KeyCDC Error");
            }
            return bResult;
        }

        /// <summary>
        /// Requests one key packet and reads it through a feature report. The packet length depends
        /// on the key count and on which key data is selected.
        /// </summary>
        public override void GetRawData_Key(enCDC_DecodeType _CDC_Type, ref int inCMDLen, ref string[,] strData)
        {
            string outBackData = "";
            SetWaitAckFlag();
            m_MethodClass.Set_CDC_RawData_F2(DEV_INTERFACE_TYPE.HID);
            int _iPollBusyNextTime = 100;
            // On ack failure followed by busy-poll failure, or on a forced stop, the method
            // returns without reading. The caller is not told.
            if (!WaitAck_CDC_(10000, ref outBackData))
            {
                if (!PollingBusy(_iPollBusyNextTime, 10))
                {
                    return;
                }
            }
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return;

            int trunkLen = 0;
            // The length is two bytes per value. For example, with iKeyAmounts = 3, JustKeyDiff
            // and self-key reads take (3 + 1) × 2 = 8 bytes, while any other mutual-key read takes
            // 3 × 2 = 6 bytes.
            if (LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name == V6_CDC_MODE_Define.CDC_Type_Mutual.Mutual_JustKeyDiff)
            {
                trunkLen = (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts + 1) * 2;
            }
            else
            {
                trunkLen = (_CDC_Type == enCDC_DecodeType.MUTUAL_KEY) ? LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts * 2 : (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts + 1) * 2;
            }
            HID_CDC_Read_Feature(
                Command.CMD_ReportID_Key,
                _CDC_Type,
                trunkLen
                );
        }
        /// <summary>
        /// Starts a mutual CDC frame and reads it. The HID_ACK value and flag are cleared first so
        /// that an ack left over from an earlier command cannot satisfy this wait.
        /// </summary>
        protected override bool Get_MutualData_API(ref string strErrCode, bool IsNeedShowUI)
        {
            LocalVariable.Var_Multi.SetVal(Command.enum_STATUS.HID_ACK.ToString(), 0);
            LocalVariable.Var_Multi.HID_Receive_ACK = false;
            m_MethodClass.Set_AllNodeInitial(LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual, CMD_Type.Send);
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            // The ack timeout comes from CDCDelayTime, not from the fixed 10 s used by the self,
            // pen and key paths.
            int _iTimeOut = CDCDelayTime;
            int _iPollBusyNextTime = 100;

            // ! Step 2 : Wait Device ACK.
            bool bResult = WaitAck_CDC_(_iTimeOut, ref strErrCode);
            // A run that another part of the program stopped while this method was waiting ends
            // here with false, even if the ack arrived.
            if (!LocalVariable.VarCDCTool_Multi.bRunningStatus)
                return false;
            // ! Step 3 : Polling busy status.
            if (!bResult)
            {
                bResult = PollingBusy(_iPollBusyNextTime, 10);
            }
            if (!bResult)
            {
                LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                strErrCode += "[Mutual] Check Busy State Time Out";
                return false;
            }
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            // ! Step 4: Get Mutual data.
            int outBackData = 0;
            string[,] strData = new string[100, 2];
            // The mutual read is capped per packet at the firmware packet size iFW_PrePacketSize.
            // The method returns true whether or not that read fetched any data.
            GetRawData_Mutual(ref outBackData, ref strData, (int)LocalVariable.iFW_PrePacketSize, false);

            return true;
        }

        /// <summary>
        /// Same init, ack, busy-poll and read sequence as the mutual path, but it uses the self
        /// init parameters and clears g_IntFlag instead of the HID_ACK value.
        /// </summary>
        protected override bool Get_SelfData_API(ref string strErrCode)
        {
            LocalVariable.Var_Multi.g_IntFlag = false;
            LocalVariable.Var_Multi.HID_Receive_ACK = false;

            m_MethodClass.Set_AllNodeInitial(LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Self, CMD_Type.Send);
            // ! Step 2 : Wait Device ACK.
            int _iCMDTimeOut = 10000;
            bool bResult = WaitAck_CDC_(_iCMDTimeOut, ref strErrCode);

            // ! Step 3 : Polling busy status.
            int _iPollBusyNextTime = 100;
            if (!bResult)
            {
                bResult = PollingBusy(_iPollBusyNextTime, 10);
            }
            if (!bResult)
            {
                LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                strErrCode += "[Self] Check Busy State Time Out";
                return false;
            }
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            // ! Step 4: Get self data.
            GetRawData_Self((int)LocalVariable.iFW_PrePacketSize);

            return true;
        }

        /// <summary>
        /// Pen CDC capture. The single pen init parameter is sent as a one-element array and is
        /// also cast to CDC_Type_Pen to pick the data layout for the read.
        /// </summary>
        protected override bool PenCDC_API(ref string strErrCode)
        {
            LocalVariable.Var_Multi.g_IntFlag = false;
            LocalVariable.Var_Multi.HID_Receive_ACK = false;

            m_MethodClass.Set_AllNodeInitial(new int[] { LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Pen }, CMD_Type.Send);
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;
            // ! Step 2 : Wait Device ACK.
            int _iCMDTimeOut = 10000;
            bool bResult = WaitAck_CDC_(_iCMDTimeOut, ref strErrCode);

            // ! Step 3 : Polling busy status.
            int _iPollBusyNextTime = 100;
            if (!bResult)
            {
                bResult = PollingBusy(_iPollBusyNextTime, 10);
            }
            if (!bResult)
            {
                LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                strErrCode += "[Pen] Check Busy State Time Out";
                return false;
            }
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            // ! Step 4: Get pen data.
            V6_CDC_MODE_Define.CDC_Type_Pen _format = (V6_CDC_MODE_Define.CDC_Type_Pen)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Pen;
            if (!GetRawData_Pen(_format))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads pen data in packets that are a whole number of X rows. Every packet is requested
        /// with its own F2 command and ack wait before the feature read.
        /// </summary>
        private bool GetRawData_Pen(V6_CDC_MODE_Define.CDC_Type_Pen _format)
        {
            int _iX, _iY;
            CalculateDataRange(_format, out _iX, out _iY);
            // Get from fw DMA maximum buff size. e.g. 4096. The packet size has to be devisable by X channel.
            int FW_BuffSz = ((int)LocalVariable.iFW_PrePacketSize);
            // The block size is the firmware buffer rounded down to a multiple of one X row, which
            // is iAA_X × 2 bytes. For example, a 4096-byte buffer with iAA_X = 40 gives 4096 −
            // 4096 % 80 = 4080.
            int _iDeviderblock = FW_BuffSz - FW_BuffSz % (LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2);

            int _iTranSzCnt = (_iX + _iY) * 2;
            // The packet count is a ceiling division. For example, _iX = 2500 and _iY = 1500 give
            // 8000 bytes, and 8000 / 4080 = 1 with a remainder of 3920, so 2 packets are read.
            int _iNextPackSz = _iTranSzCnt / _iDeviderblock;
            _iNextPackSz += (_iTranSzCnt % _iDeviderblock == 0 ? 0 : 1);

            for (int _idx = 0; _idx < _iNextPackSz; _idx++)
            {
                SetWaitAckFlag();
                m_MethodClass.Set_CDC_RawData_F2(DEV_INTERFACE_TYPE.HID);

                int _iPollBusyNextTime = 100;
                string outBackData = "";
                if (!WaitAck_CDC_(10000, ref outBackData))
                {
                    if (!PollingBusy(_iPollBusyNextTime, 10))
                    {
                        return false;
                    }
                }
                if (LocalVariable.Var_Multi.bForceStopCDC)
                    return false;

                // Every packet but the last is a full block, and the last one takes the remainder.
                // In the example above, packet 0 reads 4080 bytes and packet 1 reads 8000 % 4080 =
                // 3920. When the total is an exact multiple, the last packet is a full block as
                // well.
                int next_datasize = ((_iTranSzCnt - ((_idx + 1) * _iDeviderblock)) >= 0) ? _iDeviderblock : _iTranSzCnt % _iDeviderblock;
                HID_CDC_Read_Feature(
                    Command.CMD_ReportID_CDC,
                    enCDC_DecodeType.PEN,
                    next_datasize,
                    _iX,
                    _iY
                    );
            }
            return true;
        }

        /// <summary>
        /// Short-test capture on X, then on Y. The two channel selectors are packed into
        /// MutualCDC_CMD.
        /// </summary>
        protected override bool Get_ShortData_API(ref string strErrCode)
        {

            // The high byte selects X and the low byte selects Y. For example, a MutualCDC_CMD of
            // 0x1234 sends 0x12 for X and 0x34 for Y. The dictionary keys are used later to size
            // the read.
            Dictionary<string, int> dictShort_Channels = new Dictionary<string, int>()
            {
                { string.Format("X channel"),((LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.MutualCDC_CMD & 0xFF00) >> 8) },
                { string.Format("Y channel"),(LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.MutualCDC_CMD & 0x00FF)},
            };

            foreach (KeyValuePair<string, int> pair in dictShort_Channels)
            {
                LocalVariable.Var_Multi.HID_Receive_ACK = false;
                // Each channel gets its own init command and ack, and a busy-poll failure on X
                // returns false before Y is tried.
                m_MethodClass.Set_AllNodeInitial(new int[] { pair.Value }, CMD_Type.Send);
                // Step 2 : Wait Device ACK.
                int _iCMDTimeOut = 10000;
                if (!WaitAck_CDC_(_iCMDTimeOut, ref strErrCode))
                {
                    // Step 3 : Polling busy status.
                    int _iPollBusyNextTime = 100;
                    if (!PollingBusy(_iPollBusyNextTime, 10))
                    {
                        return false;
                    }
                }
                // Step 4:Get Daata.
                vfGetShort_Data_HID(pair.Key);
            }
            return true;
        }

        /// <summary>
        /// Asks the device for a SHA-256 over an address range and reads the value back only if the
        /// ack or the busy poll succeeded. On failure OutValue is an empty string.
        /// </summary>
        public override bool GetSHA256(uint iStartAddress, uint iEndAddress, out string OutValue)
        {
            SetWaitAckFlag();
            m_MethodClass.Get_RangeSHA256_CD(iStartAddress, iEndAddress);
            // Wait device ack.
            string strmessage = "";
            int _iTimeOut = 3000;
            bool bResult = WaitAck(_iTimeOut, ref strmessage);
            if (!bResult)
            {
                _iTimeOut = 100;
                bResult = PollingBusy(_iTimeOut, 10, false);
            }
            string _outValue = (bResult) ? m_MethodClass.Get_SHA256_CD() : "";

            OutValue = _outValue;

            return bResult;
        }

        /// <summary>
        /// Same sequence as GetSHA256, but for a CRC16. A failed wait returns false with OutValue
        /// set to 0.
        /// </summary>
        public override bool GetRangeCRC16(uint iStartAddress, uint iEndAddress, out uint OutValue)
        {
            SetWaitAckFlag();
            m_MethodClass.Get_RangeCRC16_CD(iStartAddress, iEndAddress);
            // Wait device ack.
            string strmessage = "";
            int _iTimeOut = 3000;
            bool bResult = WaitAck(_iTimeOut, ref strmessage);
            if (!bResult)
            {
                _iTimeOut = 100;
                bResult = PollingBusy(_iTimeOut, 10, false);
            }
            uint _outValue = (uint)((bResult) ? m_MethodClass.Get_CRC16_CD() : 0);

            OutValue = _outValue;

            return bResult;
        }

        /// <summary>
        /// Reads one mutual frame of iAA_Mutual_Points nodes, two bytes each, in packets cut to
        /// whole X rows. Each packet is requested again with the F2 command before the feature
        /// read.
        /// </summary>
        public override void GetRawData_Mutual(ref int inCMDLen, ref string[,] strData, int inMaxDataSize, bool IsNeedShowUI)
        {
            // 1. To get the reported data (Each node is a word).
            int _iDataSize = LocalVariable.Var_Multi.DevPanelInfo.iAA_Mutual_Points * 2;
            string _outDataStr = "";
            int _iSzCounter = _iDataSize;
            bool bWhile = true;

            do
            {
                SetWaitAckFlag();
                m_MethodClass.Set_CDC_RawData_F2(DEV_INTERFACE_TYPE.HID);

                // !Step3. Polling busy status.
                int _iPollBusyNextTime = 100;
                if (!WaitAck_CDC_(10000, ref _outDataStr))
                {
                    if (!PollingBusy(_iPollBusyNextTime, 10))
                    {
                        return;
                    }
                }
                if (LocalVariable.Var_Multi.bForceStopCDC)
                    return;

                // The packet is capped at inMaxDataSize and then rounded down to whole rows. For
                // example, 40 × 60 nodes give 4800 bytes. With a 4096-byte cap and iAA_X = 40, the
                // first packet is 4096 / 80 = 51 rows, or 4080 bytes, and the second takes the
                // remaining 720 bytes, which is 9 rows.
                int _iNextPackSz = ((_iSzCounter > inMaxDataSize) ? inMaxDataSize : _iSzCounter);

                int _ix_count = _iNextPackSz / (LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2);
                _iNextPackSz = _ix_count * LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2;

                HID_CDC_Read_Feature(Command.CMD_ReportID_CDC,
                                   enCDC_DecodeType.MUTUAL,
                                   _iNextPackSz);
                _iSzCounter -= _iNextPackSz;

                // The loop ends once the whole frame has been counted off. Early exits on a
                // busy-poll failure or a forced stop leave the frame partly read without telling
                // the caller.
                bWhile = (_iSzCounter > 0) ? true : false;
            } while (bWhile);
        }

        /// <summary>
        /// Reads the self data for the active CDC style. Packets are capped at inMaxDataSize, with
        /// no row alignment, unlike the mutual read.
        /// </summary>
        public override void GetRawData_Self(int inMaxDataSize)
        {
            // 1. To get the reported data (Each node is a word).
            enCDCSMStyle _cdc_data_style = LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.CDC_Data_Style;
            int _iDataSize = 0;
            // The size adds 2 bytes per Y node and 2 per X node for each flag set. For example,
            // with both flags set, iAA_X = 40 and iAA_Y = 60 give 200 bytes.
            if ((_cdc_data_style & enCDCSMStyle.Self_Y) == enCDCSMStyle.Self_Y)
                _iDataSize += LocalVariable.Var_Multi.DevPanelInfo.iAA_Y * 2;
            // X is tested on the selected CDC's style too, as the device sends the self data of
            // that CDC.
            if ((_cdc_data_style & enCDCSMStyle.Self_X) == enCDCSMStyle.Self_X)
                _iDataSize += LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2;


            string _outDataStr = "";
            int _iSzCounter = _iDataSize;
            bool bWhile = true;

            do
            {
                SetWaitAckFlag();
                m_MethodClass.Set_CDC_RawData_F2(DEV_INTERFACE_TYPE.HID);

                // !Step3. Polling busy status.
                int _iPollBusyNextTime = 100;
                if (!WaitAck_CDC_(10000, ref _outDataStr))
                {
                    if (!PollingBusy(_iPollBusyNextTime, 10))
                    {
                        return;
                    }
                }
                if (LocalVariable.Var_Multi.bForceStopCDC)
                    return;

                int _iNextPackSz = ((_iSzCounter > inMaxDataSize) ? inMaxDataSize : _iSzCounter);

                HID_CDC_Read_Feature(Command.CMD_ReportID_CDC,
                                   enCDC_DecodeType.SELF_XY,
                                   _iNextPackSz);
                _iSzCounter -= _iNextPackSz;

                bWhile = (_iSzCounter > 0) ? true : false;
            } while (bWhile);
        }
        /// <summary>
        /// Paint-tool setup is just NormalMode with the switch enabled. Other NormalMode calls in
        /// this class pass Dis.
        /// </summary>
        public override bool PaintTool_InitInterface()
        {
            bool bResult = true;

            bResult = SetTouchMode(TouchMode.NormalMode, Command._SWITCH.En);
            return bResult;
        }

        /// <summary>
        /// Reads the CRC of one flash block in two scripts. The first asks the device to compute it
        /// and waits. The second reads back the two CRC bytes into tags of the shared value table.
        /// </summary>
        public override bool ReadBlockCRC(Int32 iBlock, out byte[] returnData)
        {
            int _ibase_add = 0x0;
            int _idata_L = 0x3;
            int _icmd_len = 0;
            int _szCurPkgIdx = 0;
            Command.TP_CMD_0XC _icmd_H = Command.TP_CMD_0XC.BlockCRC_CF;
            string[,] strCMD = new string[20, 2];
            strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.Send).ToString();
            strCMD[_szCurPkgIdx, 1] = LocalVariable.Var_Multi.SendCMD_Format(Command.CMD_ReportID,
                                    Head_0XA.IC_0xA3, _idata_L, _ibase_add, _icmd_H, _icmd_len, iBlock);
            _szCurPkgIdx++;
            SetWaitAckFlag();
            // After each script, ClearBuff resets the packet index and command table so that the
            // second script starts again at slot 0.
            m_MethodClass.SrciptAction(_szCurPkgIdx, strCMD);

            // Reset protocol Stuff
            MyTool.ClearBuff(ref _szCurPkgIdx, ref strCMD, "");


            string strErrCode = "";
            returnData = new byte[0];
            int _iPollBusyNextTime = 100;
            if (!WaitAck(5000, ref strErrCode))
            {
                if (!PollingBusy(_iPollBusyNextTime, 10, false))
                {
                    // If the compute step fails both the ack wait and the busy poll, the method
                    // returns false with the empty returnData set just above.
                    return false;
                }
            }

            _idata_L = 0x2;
            _ibase_add = 0x2;
            int _idata_H = 1;
            strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.Send).ToString();
            strCMD[_szCurPkgIdx, 1] = LocalVariable.Var_Multi.SendCMD_Format(Command.CMD_ReportID,
                                    Head_0XA.IC_0xA3, _idata_L, _ibase_add, _icmd_H, _idata_H);
            _szCurPkgIdx++;

            // This is expected "return-format."
            string outFormat = string.Format("{0},{1}:{2},{3};",
                Command.enum_STATUS.GetCRC16_H0, (int)0x4, Command.enum_STATUS.GetCRC16_L0, (int)0x5
            );
            // The trailing separator is removed, so the format reads
            // "GetCRC16_H0,4:GetCRC16_L0,5". The tag before each comma names where the decoder
            // stores a byte, and the number after it is its offset in the reply.
            outFormat = outFormat.Remove(outFormat.Length - 1, 1);

            strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.InterruptIn).ToString();
            strCMD[_szCurPkgIdx, 1] = m_MethodClass.ReturnDataFormat((byte)0x2, _icmd_H, _ibase_add) + outFormat;
            _szCurPkgIdx++;

            m_MethodClass.SrciptAction(_szCurPkgIdx, strCMD);

            // Reset protocol Stuff
            MyTool.ClearBuff(ref _szCurPkgIdx, ref strCMD, "");
            // Splitting on ':' and then on ',' recovers the tag names in order, high byte first.
            // Each is then looked up with GetVal to build the two-byte result.
            string[] outValues = outFormat.Split(new char[] { ':' });
            string[] outNodeTags = new string[outValues.Length];
            Array.Copy(
                outValues.Select(x => x.Split(new char[] { ',' })[0]).ToArray(),
                0,
                outNodeTags,
                0,
                outNodeTags.Length
            );
            returnData = outNodeTags.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();


            // The result is true once the compute step succeeds. The read-back script's own result
            // is not checked.
            return true;
        }

        /// <summary>
        /// Sends one fixed command and reports whether it was acked or, failing that, whether the
        /// busy poll succeeded.
        /// </summary>
        public override bool SetFW_Test_PinID()
        {
            SetWaitAckFlag();
            int _szCurPkgIdx = 0;
            string[,] strCMD = new string[20, 2];

            int _idata_L = 0x2;
            int _ibase_add = 0x0;
            int _icmd_H = 40;
            int _icmd_L = 0;
            strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.Send).ToString();
            strCMD[_szCurPkgIdx, 1] = LocalVariable.Var_Multi.SendCMD_Format(Command.CMD_ReportID,
                                    0xA3, _idata_L, _ibase_add, _icmd_H, _icmd_L);
            _szCurPkgIdx++;
            m_MethodClass.SrciptAction(_szCurPkgIdx, strCMD);

            string strmessage = "";
            int _iPollBusyNextTime = 100;
            int _iSetSWTimeOut = 1000;
            bool bResult = WaitAck(_iSetSWTimeOut, ref strmessage);
            if (!bResult)
            {
                // bResult is false on this path, so OR-ing in the poll gives exactly the poll's
                // result.
                bResult |= PollingBusy(_iPollBusyNextTime, 10);
            }

            return bResult;
        }
        /// <summary>
        /// Enables the application range and then asks for the requested mode. The range and the
        /// fixed 100 ms gap come before the mode command, and the method reports true without
        /// checking either call.
        /// </summary>
        public override bool Switch_FW_Mode(FW_MODE SelectMode, ref string strmessage, int iCodeBlock)
        {
            uint _iStartAddr = LocalVariable.VarUpgrade_Multi.CodeBlock[0].StartAddress;
            // The range always comes from code block 0 whatever iCodeBlock is, and it ends two
            // bytes before that block's real data end.
            uint _iEndAddr = LocalVariable.VarUpgrade_Multi.CodeBlock[0].HexRealData_EndAddress - 2;
            // Each address is written as three hex bytes, low byte first. For example, a start of
            // 0x012345 becomes "452301", and the start and end are joined by ':'.
            string _sMessage = string.Format("{0:X2}{1:X2}{2:X2}:{3:X2}{4:X2}{5:X2}",
                                                    _iStartAddr & 0x0000ff,
                                                    (_iStartAddr & 0x00ff00) >> 8,
                                                    (_iStartAddr & 0xff0000) >> 16, _iEndAddr & 0x0000ff,
                                                    (_iEndAddr & 0x00ff00) >> 8,
                                                    (_iEndAddr & 0xff0000) >> 16);

            Set_EnabledAP(_sMessage);

            m_MethodClass.Set_Delay_ms(100);

            Set_FW_Mode(SelectMode);

            return true;
        }

        /// <summary>
        /// bBridgePowerOff is not used by this override, which only sets NormalMode with the switch
        /// disabled.
        /// </summary>
        public override void TP_BackToNormal(bool bBridgePowerOff)
        {
            SetTouchMode(TouchMode.NormalMode, Command._SWITCH.Dis);
        }

        /// <summary>
        /// Runs a UART check. A write sends the command and waits for the ack or busy poll, with
        /// ReturnData fixed at -1. A read sends the command and an interrupt-in script in one go.
        /// </summary>
        public override bool UART_Test(DataDirect _DataDir, out int ReturnData)
        {
            int _szCurPkgIdx = 0;
            string[,] strCMD = new string[20, 2];
            int _data_l = 0;
            if (_DataDir == DataDirect.Data_Write)
            {
                SetWaitAckFlag();
                _data_l = 0;
                strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.Send).ToString();
                strCMD[_szCurPkgIdx, 1] = LocalVariable.Var_Multi.SendCMD_Format(Command.CMD_ReportID,
                                            0xA3, 0x2, _data_l, 0x2A, (int)_DataDir);
                _szCurPkgIdx++;
                m_MethodClass.SrciptAction(_szCurPkgIdx, strCMD);

                int _iSetSWTimeOut = 1000;
                string strmessage = "";
                bool bResult = WaitAck(_iSetSWTimeOut, ref strmessage);
                if (!bResult)
                {
                    _iSetSWTimeOut = 100;
                    bResult = PollingBusy(_iSetSWTimeOut, 10, false);
                }

                ReturnData = -1;
                return bResult;
            }
            else
            {
                _data_l = 1;
                strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.Send).ToString();
                strCMD[_szCurPkgIdx, 1] = LocalVariable.Var_Multi.SendCMD_Format(Command.CMD_ReportID,
                                            0xA3, 0x2, _data_l, 0x2A, (int)_DataDir);
                _szCurPkgIdx++;

                string _size = ((PacketSz)PacketSz.PacketSz_4096_).ToString();
                string outFormat = m_MethodClass.BackData_Format(typeof(PacketSz), _size, 0x4, _data_l);
                strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.InterruptIn).ToString();
                strCMD[_szCurPkgIdx, 1] = m_MethodClass.ReturnDataFormat((byte)0x2, 0x2A, _data_l) + outFormat;
                _szCurPkgIdx++;
                m_MethodClass.SrciptAction(_szCurPkgIdx, strCMD);
                // The value is looked up by the first tag in the returned format. The read
                // direction succeeds only when that value equals 2.
                ReturnData = LocalVariable.Var_Multi.GetVal(outFormat.Split(new char[] { ',' })[0]);

                if (ReturnData != 2)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads ROM data from the bootloader through a feature report. DECODE_TYPE is switched to
        /// the HID bootloader decoder only for the duration of the script.
        /// </summary>
        public override bool Get_BL_ROM_Data(Int32 iCMD)
        {
            if (StaticVar.iNowDeviceCnts == 0) return false;
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.DecodeFromBootLoader_HID;
            int _szCurPkgIdx = 0;
            string[,] strCMD = new string[20, 2];
            // Feature size is equal to 1031.
            // IC is only 1024
            var _2nd_feature = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag.First(x => 1024 + sizeof(byte) + 3 + 3 <= x.Value.HID_Buff_Size);
            strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.ReadFeature).ToString();
            strCMD[_szCurPkgIdx, 1] = m_MethodClass.ReturnDataFormat((byte)0x00, _2nd_feature.Key, iCMD)
                + string.Format("Interface,{0}:FW_PrePacketSize,{1}:REVIDX,{2}:DataSize,{3}:DataShift,{4}",
                                DEV_INTERFACE_TYPE.I2C, PacketSz.BL_Read_ROM, 0x0, (int)PacketSz.BL_Read_ROM, 4);
            _szCurPkgIdx++;
            bool bResult = m_MethodClass.SrciptAction(_szCurPkgIdx, strCMD);
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.Decode_Null;
            return bResult;
        }

        /// <summary>
        /// Sends a tuning read command and then fetches the data through the first feature report
        /// that can hold a full firmware packet plus header. BufIdx, iDataSize and iDataShift are
        /// passed to the decoder in the format string.
        /// </summary>
        public override bool vfGetTuning_Data(Int32 iDataSize, Int32 iDataShift, int BufIdx, byte[] sub_cmd)
        {
            int _ibase_add = 4, _szCurPkgIdx = 0;
            string[,] strCMD = new string[20, 2];

            // sub_cmd must hold at least three bytes. The pair 0x2, 0x0 in bytes 1 and 2 selects
            // the VOLTAGE decoder, and any other pair uses the bootloader decoder.
            if (sub_cmd[1] == 0x2 && sub_cmd[2] == 0x0)
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.VOLTAGE;
            else
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.DecodeFromBootLoader_HID;

            int _icmd = 0x65;
            strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.Send).ToString();
            strCMD[_szCurPkgIdx, 1] = LocalVariable.Var_Multi.SendCMD_Format(Command.CMD_ReportID,
                                        0xA3, _ibase_add, 0, _icmd, sub_cmd[0], sub_cmd[1], sub_cmd[2]);
            _szCurPkgIdx++;

            var _2nd_feature = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag.First(x => (int)LocalVariable.iFW_PrePacketSize + sizeof(byte) + 3 + 3 <= x.Value.HID_Buff_Size);
            strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.ReadFeature).ToString();
            strCMD[_szCurPkgIdx, 1] = m_MethodClass.ReturnDataFormat((byte)0x00, _2nd_feature.Key, _icmd)
                + string.Format("Interface,{0}:FW_PrePacketSize,{1}:REVIDX,{2}:DataSize,{3}:DataShift,{4}",
                                "HID", LocalVariable.iFW_PrePacketSize, BufIdx, iDataSize, iDataShift);
            _szCurPkgIdx++;
            bool bResult = m_MethodClass.SrciptAction(_szCurPkgIdx, strCMD);
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.Decode_Null;
            return bResult;
        }
        /// <summary>
        /// Prepares the device for a tuning transfer. If the prepare command itself reports
        /// failure, it returns before any wait.
        /// </summary>
        public override bool vfPrepareTuning_Data(ref string strErrorMsg, byte[] sub_cmd)
        {
            SetWaitAckFlag();
            if (!m_MethodClass.Set_PrepareTuning(sub_cmd))
            {
                return false;
            }
            int _iTimeOut = 3000;
            bool bResult = WaitAck(_iTimeOut, ref strErrorMsg);
            if (!bResult)
            {
                int _ibusyTimeOut = 3;
                // This busy poll uses 3 and 1000 as arguments, where the CDC paths use 100 and 10.
                // The text added on failure states the 3000 ms ack timeout.
                bResult = PollingBusy(_ibusyTimeOut, 1000, false);
                if (!bResult)
                {
                    strErrorMsg += string.Format("PollingBusy Timeout, {0}ms\r\n", _iTimeOut);
                }
            }

            return bResult;
        }
        /// <summary>
        /// Sends rawdata_size bytes of Data, from startadd, as one feature-report write with an ack
        /// read expected back.
        /// </summary>
        public override bool vfWriteTuning_Data(System.Collections.Generic.List<byte> Data, Int32 startadd, Int32 rawdata_size, byte[] sub_cmd, ref string errMessage)
        {
            if (StaticVar.iNowDeviceCnts == 0)
                return false;

            // Take stops at the end of Data, so a short source yields fewer bytes. For example, 80
            // available bytes for a rawdata_size of 100 are padded with 20 zeros.
            List<byte> Buf = new List<byte>(Data.Skip(startadd).Take(rawdata_size));
            int _orgdata_size = Buf.Count;
            // Data shorter than startadd + rawdata_size is padded with zeros to rawdata_size.
            Buf.AddRange(Enumerable.Repeat((byte)0x00, rawdata_size - _orgdata_size).ToArray());

            // The report is the first tag whose buffer is strictly larger than rawdata_size.
            // First() throws when none qualifies.
            var _2nd_feature = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag.First(x => rawdata_size < x.Value.HID_Buff_Size);
            int _readsize = rawdata_size;
            // The buffer is then padded with zeros up to the report size minus 10. For example,
            // rawdata_size = 100 with a 256-byte report adds 146 zeros, making 246 bytes.
            if (Buf.Count < (_2nd_feature.Value.HID_Buff_Size - 10))
            {
                _readsize = _2nd_feature.Value.HID_Buff_Size - 10 - Buf.Count;
                _orgdata_size = Buf.Count;
                Buf.AddRange(Enumerable.Repeat((byte)0x00, _readsize).ToArray());
            }

            int _icmd = 0x65, _szCurPkgIdx = 0;
            string[,] strCMD = new string[20, 2];
            strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.Send).ToString();
            // The two length bytes carry rawdata_size + 4, low byte first, and not the padded
            // length. For example, 100 gives 0x68 and 0x00. The buffer bytes follow as a
            // comma-separated hex list built from BitConverter output.
            strCMD[_szCurPkgIdx, 1] = string.Format("0x{0:X2},0xA3,0x{1:X2},0x{2:X2},0x00,0x00,0x{3:X2},0x{4:X2},0x{5:X2},0x{6:X2},0x{7}"
                                                , (byte)_2nd_feature.Key, (rawdata_size + 4) & 0xff, ((rawdata_size + 4) & 0xff00) >> 8,
                                                 _icmd, 0, sub_cmd[0], sub_cmd[1], BitConverter.ToString(Buf.ToArray()).Replace("-", ",0x")
                                );
            _szCurPkgIdx++;
            strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.InterruptIn).ToString();
            strCMD[_szCurPkgIdx, 1] = m_MethodClass.ReturnDataFormat((byte)0x2, _icmd, 0x1, Command.enum_STATUS.HID_ACK);
            _szCurPkgIdx++;
            SetWaitAckFlag();
            // Send Tuning Parameter
            m_MethodClass.SrciptAction(_szCurPkgIdx, strCMD);

            // Reset protocol Stuff
            MyTool.ClearBuff(ref _szCurPkgIdx, ref strCMD, "");

            int _iTimeOut = 3000;
            // An ack or a successful busy poll counts as success. Only a poll failure appends the
            // timeout text and returns false.
            bool bResult = WaitAck(_iTimeOut, ref errMessage);
            if (!bResult)
            {
                int _ibusyTimeOut = 3;
                bResult = PollingBusy(_ibusyTimeOut, 1000, false);
                if (!bResult)
                {
                    errMessage += string.Format("Polling busy Time Out!!\n");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the next slice of a block to ROM. iSendPackSize returns the slice length so the
        /// caller can advance iLastDataAddress by it.
        /// </summary>
        public override bool WriteData(
            byte[] OneBlockData,
            Int32 iLastDataAddress,
            Int32 iDataSize,
            ref Int32 iSendPackSize
            )
        {

            int _szCurPkgIdx = 0;
            string[,] strCMD = new string[20, 2];

            // The slice is the smaller of iDataSize and what is left. For example, a 1000-byte
            // block at offset 960 with iDataSize = 64 sends 40 bytes.
            iSendPackSize = (OneBlockData.Length - iLastDataAddress) < iDataSize ? (OneBlockData.Length - iLastDataAddress) : iDataSize;

            List<byte> SendBuf = OneBlockData.ToList().GetRange(iLastDataAddress, iSendPackSize);

            // Slices above 63 bytes go in a feature report chosen by buffer size, with a two-byte
            // length of size + 1. Smaller ones use report 0x03 with a single length byte. For
            // example, a 40-byte slice sends a length of 41, which is 0x29.
            if (iSendPackSize > 63)
            {
                int itmpSize = iSendPackSize;
                var _2nd_feature = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag.First(x => itmpSize < x.Value.HID_Buff_Size);

                strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.Send).ToString();
                strCMD[_szCurPkgIdx, 1] = string.Format("0x{0:X2},0xA3,0x{1:X2},0x{2:X2},0x00,0x00,0x{3:X2},0x{4}"
                    , (byte)_2nd_feature.Key, (iSendPackSize + 1) & 0xff, ((iSendPackSize + 1) & 0xff00) >> 8, (int)Command.TP_CMD_0XC.Write_ROM_Data_C3,
                    BitConverter.ToString(SendBuf.ToArray()).Replace("-", ",0x"));
                _szCurPkgIdx++;

            }
            else
            {
                strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.Send).ToString();
                strCMD[_szCurPkgIdx, 1] = string.Format("0x03,0xA3,0x{0:X2},0x00,0x{1:X2},0x{2}"
                    , (iSendPackSize + 1), (int)Command.TP_CMD_0XC.Write_ROM_Data_C3,
                    BitConverter.ToString(SendBuf.ToArray()).Replace("-", ",0x"));
                _szCurPkgIdx++;
            }

            strCMD[_szCurPkgIdx, 0] = ((CMD_Type)CMD_Type.InterruptIn).ToString();
            // Both forms expect an interrupt-in ack for Write_ROM_Data_C3, and the script result
            // is returned directly, with no busy-poll fallback.
            strCMD[_szCurPkgIdx, 1] = m_MethodClass.ReturnDataFormat((byte)0x2, Command.TP_CMD_0XC.Write_ROM_Data_C3, 0x1, Command.enum_STATUS.HID_ACK);
            _szCurPkgIdx++;

            // Send Tuning Parameter
            return m_MethodClass.SrciptAction(_szCurPkgIdx, strCMD);
        }

        /// <summary>
        /// Reads key information through a feature report. Returns null data at once when no device
        /// is connected.
        /// </summary>
        public override bool Get_KeyInfo(out byte[] returnData)
        {
            if (StaticVar.iNowDeviceCnts == 0)
            {
                returnData = null;
                return false;
            }

            //Head Command
            int _tag_1st = 0x1, _ibase_add = 0x0;

            int _icmd_H = (int)Command.TP_CMD_0XA.Get_Key_Info_22;
            List<KeyValuePair<CMD_Type, object>> lsCDCScript = new List<KeyValuePair<CMD_Type, object>>();

            string strCMD = LocalVariable.Var_Multi.SendCMD_Format(Command.CMD_ReportID,
                                    Head_0XA.IC_0xA3, _tag_1st, _ibase_add, _icmd_H);
            lsCDCScript.Add(new KeyValuePair<CMD_Type, object>(CMD_Type.Send, strCMD));

            // Setting data length and shift
            _ibase_add = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts * 5 + 5;

            //Prepare Return format      
            string _Opcode = ((PacketSz)PacketSz.PacketSz_4096_).ToString();

            string outDataFormat = m_MethodClass.BackData_Format(typeof(PacketSz), _Opcode, 0x6, _ibase_add);
            strCMD = string.Format(@"{0};{1}", LocalVariable.Var_Multi.SendCMD_Format(Command.CMD_ReportID_Key, _icmd_H), outDataFormat);

            lsCDCScript.Add(new KeyValuePair<CMD_Type, object>(CMD_Type.ReadFeature, strCMD));

            bool bResult = m_MethodClass.SrciptAction(ref lsCDCScript);

            // As in ReadBlockCRC, the tag names in the format string are recovered in order and
            // looked up to build returnData. This happens even when the script fails.
            string[] outValues = outDataFormat.Split(new char[] { ':' });
            string[] outNodeTags = new string[outValues.Length];
            Array.Copy(
                outValues.Select(x => x.Split(new char[] { ',' })[0]).ToArray(),
                0,
                outNodeTags,
                0,
                outNodeTags.Length
            );
            returnData = outNodeTags.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();
            return bResult;
        }

        #region
        /// <summary>
        /// Reads one CDC packet through a feature report. param holds the report id, the decode
        /// type and the byte count in that order, and PEN reads also need the X and Y counts at
        /// positions 3 and 4.
        /// </summary>
        private void HID_CDC_Read_Feature(params object[] param)
        {
            var _report_id = (REPORT_ID)param[0];
            var _cdc_type = (enCDC_DecodeType)param[1];
            var _ftsize = (int)param[2];
            int _desoffset = 0;

            Command.TP_CMD_0XF _icmd_h = Command.TP_CMD_0XF.Get_CDC_Raw_Data_F2;
            string[,] strCMD = new string[10, 2];
            int Send_Counter = _desoffset;

            //Prepare Receive Decode format >>>
            //Set Now Receive CDC Type
            strCMD[Send_Counter, 0] = ((CMD_Type)CMD_Type.ReadFeature).ToString();
            // Each case sets the decoder type that matches the format it builds. The byte count is
            // offset by 5 and 6 in the format arguments, and key reads also pass the decode type
            // and the selected mutual CDC name.
            switch (_cdc_type)
            {
                case enCDC_DecodeType.PEN:
                    LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_pen;
                    strCMD[Send_Counter, 1] = m_MethodClass.ReturnDataFormat(
                        (byte)0x00, _report_id, _icmd_h)
                        + string.Format(CommonExt.DecodeFormat.CDC_PenRawData.Format,
                        _ftsize + 5, _ftsize + 6, (int)param[3], (int)param[4]);
                    break;
                case enCDC_DecodeType.MUTUAL:
                case enCDC_DecodeType.SELF_XY:
                    if (_cdc_type == enCDC_DecodeType.MUTUAL)
                    {
                        LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_mutual;
                    }
                    else if (_cdc_type == enCDC_DecodeType.SELF_XY)
                    {
                        LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_self;
                    }
                    strCMD[Send_Counter, 1] = m_MethodClass.ReturnDataFormat(
                        (byte)0x00, _report_id, _icmd_h) + string.Format(CommonExt.DecodeFormat.CDC_RawData.Format, _ftsize + 5, _ftsize + 6);
                    break;
                case enCDC_DecodeType.MUTUAL_KEY:
                case enCDC_DecodeType.SELF_XY_KEY:
                    LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_key;
                    strCMD[Send_Counter, 1] = m_MethodClass.ReturnDataFormat(
                        (byte)0x00, _report_id, _icmd_h) + string.Format(CommonExt.DecodeFormat.CDC_KeyRawData.Format, _ftsize + 5, _cdc_type, LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name);

                    break;
                // An unlisted decode type leaves slot 0 without a format string and the decoder
                // type unchanged, but the script is still run.
                default:
                    break;
            }

            Send_Counter++;

            m_MethodClass.SrciptAction(Send_Counter, strCMD);

            // Reset protocol Stuff
            MyTool.ClearBuff(ref Send_Counter, ref strCMD, "");

            //Reset Return Decodetype
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.Decode_Null;
        }

        /// <summary>
        /// Reads short-test data for one channel, in packets no larger than the CDC report buffer
        /// minus its 7-byte header. The size is chosen by whether the key text contains X or Y.
        /// </summary>
        private void vfGetShort_Data_HID(string ShortDataType)
        {
            var _report_id = Command.CMD_ReportID_CDC;
            int _idev_buff_sz = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag[_report_id].HID_Buff_Size;

            int _per_packet_sz = _idev_buff_sz - 7; // Header size = 7B
            string outStrMessage = "";

            int _iCnt = 0xf2;
            int _iTotal_Size = 0;
            string _Short_Type = ShortDataType;

            //Prepare Receive Decode format >>>
            if (_Short_Type.ToUpper().Contains("X"))
            {
                _iTotal_Size += LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2;
            }
            else if (_Short_Type.ToUpper().Contains("Y"))
            {
                _iTotal_Size += LocalVariable.Var_Multi.DevPanelInfo.iAA_Y * 2;
            }

            int Send_Counter = 0;
            string[,] strCMD = new string[20, 2];
            int rawdata_size = _iTotal_Size;
            do
            {
                SetWaitAckFlag();
                // Send short test cmd
                m_MethodClass.Set_CDC_RawData_F2(DEV_INTERFACE_TYPE.HID);

                int _iPollBusyNextTime = 100;
                if (!WaitAck_CDC_(10000, ref outStrMessage))
                {
                    if (!PollingBusy(_iPollBusyNextTime, 10))
                    {
                        return;
                    }
                }
                // For example, a 1031-byte report buffer gives 1024 bytes per packet, so 80 bytes
                // for 40 X nodes are read in one round.
                int next_datasize = (rawdata_size > _per_packet_sz) ? _per_packet_sz : rawdata_size;

                //request short data block
                strCMD[Send_Counter, 0] = ((CMD_Type)CMD_Type.ReadFeature).ToString();

                strCMD[Send_Counter, 1] = m_MethodClass.ReturnDataFormat(
                    (byte)0x00, _report_id, _iCnt)
                    + string.Format(CommonExt.DecodeFormat.CDC_ShortRawData.Format, next_datasize, _Short_Type);
                Send_Counter++;
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_SHORT;
                m_MethodClass.SrciptAction(Send_Counter, strCMD);

                // Reset protocol Stuff
                MyTool.ClearBuff(ref Send_Counter, ref strCMD, "");

                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.Decode_Null;
                rawdata_size -= next_datasize;
            } while (rawdata_size > 0);
        }

        /// <summary>
        /// Starts a charge-curve capture by sending init parameter 0x1f. It allows up to 60 s for
        /// the ack before falling back to the busy poll.
        /// </summary>
        public override bool Set_CurveCDC(ref string strErrCode)
        {
            strErrCode = "";

            LocalVariable.Var_Multi.HID_Receive_ACK = false;
            m_MethodClass.Set_AllNodeInitial(new int[] { 0x1f }, CMD_Type.Send);
            bool bResult = WaitAck(60000, ref strErrCode);
            if (!bResult)
            {
                int _iDelayTimeForPollingBusy_100ms = 100;
                if (!PollingBusy(_iDelayTimeForPollingBusy_100ms, 100, true))
                {
                    LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                    // The reported time is the poll argument × 10, which gives 1000 ms, and
                    // bRunningStatus is cleared so the run stops.
                    strErrCode += string.Format("(Set_CurveCDC) {0}ms Time Out\r\n)", _iDelayTimeForPollingBusy_100ms * 10);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads one frame of charge-curve data, two bytes per node, in packets limited by the CDC
        /// report buffer minus its 7-byte header. Each packet is decoded as STEP_COUNTS groups of
        /// nine 16-bit values.
        /// </summary>
        public override bool Get_CurvRawData(int iOneFrameNodes, ref string strErrCode)
        {
            var _report_id = Command.CMD_ReportID_CDC;
            int _idev_buff_sz = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag[_report_id].HID_Buff_Size;
            int _per_packet_sz = _idev_buff_sz - 7; // Header size = 7B
            int _iCnt = 0xf2;

            // Reset default status.
            strErrCode = "";

            int _iRawDataSize = iOneFrameNodes * 2;
            int Send_Counter = 0;
            string[,] strCMD = new string[20, 2];
            int _szCounter = _iRawDataSize;
            bool bWhile = true;

            do
            {
                SetWaitAckFlag();
                m_MethodClass.Set_CDC_RawData_F2(DEV_INTERFACE_TYPE.HID);

                // This path waits with WaitAck, not WaitAck_CDC_, and a busy-poll failure returns
                // false with the timeout appended to strErrCode.
                if (!WaitAck(10000, ref strErrCode))
                {
                    int _iPollBusyNextTime = 100;
                    if (!PollingBusy(_iPollBusyNextTime, 10))
                    {
                        strErrCode += string.Format("(PollingBusy) {0}ms Timeout.", _iPollBusyNextTime * 10);
                        return false;
                    }
                }

                int _iNextPackSz = ((_szCounter > _per_packet_sz) ? _per_packet_sz : _szCounter);

                // For example, with a 519-byte buffer (512 per packet) and 300 nodes (600 bytes),
                // the first packet holds 512 / 18 = 28 steps and consumes 504 bytes. The second
                // holds 96 / 18 = 5 steps, leaving 6 bytes, which ends the loop.
                int _iZCount = _iNextPackSz / (sizeof(Int16) * 9);
                //Set Receive Formate
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CHARGE_CURVE;
                strCMD[Send_Counter, 0] = ((CMD_Type)CMD_Type.ReadFeature).ToString();
                // The decoder reads from offset 6 over the packet's byte range and splits it into
                // the computed number of steps.
                strCMD[Send_Counter, 1] = m_MethodClass.ReturnDataFormat(
                                            (byte)0x00, _report_id, _iCnt) +
                                            string.Format("DATA_START,{0}:DATA_RANGE,{1}:STEP_COUNTS,{2}", 6, _iNextPackSz, _iZCount);
                Send_Counter++;
                //Get data
                m_MethodClass.SrciptAction(Send_Counter, strCMD);

                MyTool.ClearBuff(ref Send_Counter, ref strCMD, "");

                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.Decode_Null;


                // The counter drops only by whole 18-byte steps, so any remainder of a packet
                // stays in the counter for the next round. A remainder below one step ends the
                // loop.
                _szCounter -= _iZCount * 18;
                bWhile = (_szCounter >= 18) ? true : false;
            } while (bWhile);

            return true;
        }
        #endregion
    }
}
