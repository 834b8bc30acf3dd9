/*
 * Drives a touch controller over I2C through a USB bridge. It covers firmware programming, mode
 * switching, checksum queries, tuning-data transfer and capture of capacitance raw data,
 * overriding the matching steps of FlowClass_V6_COM. Almost every operation follows one sequence:
 * set the bridge interrupt pin to falling edge and start listening, send a command, wait for the
 * interrupt with Wait_INT_Even, fall back to PollingBusy if that fails, then queue Read and
 * InterruptIn rows into a two-column string table and run them with m_MethodClass.SrciptAction.
 * Large reads are split into chunks sized by LocalVariable.iFW_PrePacketSize and the bridge I2C
 * buffer sizes, looping until no bytes remain. Per-device state in LocalVariable is shared by all
 * methods: bForceStopCDC aborts between steps, bRunningStatus is cleared on busy timeouts, and
 * DECODE_TYPE is set only around the script call that reads data.
 */
using CommonExt;
using CyveNex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace FuncMethodCmd.CommandFlow
{
    /// <summary>
    /// I2C flow for the single device whose index is given to the constructor; raw-data reads use
    /// iINT_Timeout as their interrupt-wait budget.
    /// </summary>
    public class FlowClass_V6_I2C : FlowClass_V6_COM
    {
        /// <summary>
        /// Re-stores the device index, method helper, local variables and HID handle after the base
        /// constructor has run, so this class works on the same per-device objects.
        /// </summary>
        public FlowClass_V6_I2C(int inIndex, HID_API _HidAPI, ref MethodClass _MethodClass) : base(inIndex, _HidAPI, ref _MethodClass)
        {
            this.m_iSelectedDev = inIndex;
            this.m_MethodClass = _MethodClass;
            LocalVariable = _MethodClass.LocalVariable;
            this.m_HID_API = _HidAPI;
            // The interrupt wait used by the CDC raw-data reads is configurable through the System
            // section of the tool INI, with 5000 ms as the default passed in.
            this.iINT_Timeout = CDC_Tool_INI.IniReadInt("System", "INT_Timeout", 5000);
        }

        /// <summary>
        /// Puts the firmware into tuning mode _mode. It switches to DebugMode, sends the tuning
        /// command, waits for the interrupt (3000 ms, then PollingBusy), and on success tri-states
        /// the pin, waits 200 ms and reads back the mode status. NormalMode and the listening type
        /// active on entry are restored whether or not the command succeeded.
        /// </summary>
        public override bool Set_FW_TuningMode(byte _mode)
        {
            SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE);
            // The current interrupt data type is saved so it can be handed back to
            // Start_ListenInterrupt_API at the end, after listening was forced to mutual here.
            enInt_InDataType enInt_InDataType = this.LocalVariable.Var_Multi.m_Int_InDataType;
            Start_ListenInterrupt_API(enInt_InDataType.mutual);
            bool flag = true;
            // flag is still true here, so the early return yields false when the switch to
            // DebugMode fails.
            if (!SetTouchMode(TouchMode.DebugMode, Command._SWITCH.Dis))
            {
                return !flag;
            }
            if (m_MethodClass.Set_FW_TuningMode_Cmd(_mode, CMD_Type.Send))
            {
                int iTimeout_ms = 3000;
                // The success branch reads the status back from the device; the timeout branch
                // only decides pass or fail from PollingBusy and never checks the mode.
                if (!Wait_INT_Even(ref iTimeout_ms, false))
                {
                    int iTimeout_ms_2 = 3;
                    if (!PollingBusy(iTimeout_ms_2, 1000, false))
                    {
                        LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                        SetBridge_INT_Status_API(GPIO_PIN_TYPE.TRI_STATE);
                        flag = false;
                    }
                    SetBridge_INT_Status_API(GPIO_PIN_TYPE.TRI_STATE);
                }
                else
                {
                    SetBridge_INT_Status_API(GPIO_PIN_TYPE.TRI_STATE);
                    // The 200 ms pause lies between the interrupt and the status read-back;
                    // Check_FW_TuningMode_Status is ANDed into flag so a mismatch fails the call.
                    m_MethodClass.Set_Delay_ms(200);
                    flag &= m_MethodClass.Check_FW_TuningMode_Status(_mode);
                }
            }
            else
            {
                flag = false;
            }
            // Always runs, even after a failed tuning command, so the device is not left in
            // DebugMode; a failure here also fails the call.
            flag &= SetTouchMode(TouchMode.NormalMode, Command._SWITCH.Dis);
            Start_ListenInterrupt_API(enInt_InDataType);
            return flag;
        }

        /// <summary>
        /// Prepares the bridge and device for firmware programming and switches the firmware to
        /// BL_MODE. The final result requires both Switch_FW_Mode and CheckDevMode to pass.
        /// </summary>
        public override bool BeginProgram(ref string strmessage)
        {
            m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);
            // Engineer mode is turned off and the bridge I2C configuration is set to low-level
            // trigger before the mode switch.
            m_MethodClass.vfSetI2CAddConfig0(Command.Bridge_CMD.Key_I2C_Config_00, Command.I2C_TRIGER_CONFIG.LowLevel_Trigger);
            // Ack mode is turned off only when the configured I2C clock setting is 4 or higher;
            // Switch_FW_Mode itself also turns ack mode off and back on.
            if (LocalVariable.BriSettings_Var.byI2CClock_CM >= 4) m_MethodClass.Switch_AckMode(false);
            MyTool.Delay_ms(100);
            FW_MODE SelectMode = FW_MODE.BL_MODE;
            bool b = Switch_FW_Mode(SelectMode, ref strmessage, 0);
            if (!b)
            {
                // In MP mode a failure is only logged; otherwise the main form and
                // firmware-upgrade form are notified through window messages carrying the mode and
                // a reset of the upgrade screen.
                if (StaticVar._ITSTool_Var == enMode.MP_Mode)
                    StaticVar.LogWrite(ConsoleLogType.Error, "Switching to {0} was failure", SelectMode.ToString());
                else
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_Update_MainForm, (IntPtr)(int)Form_Update_Process.Switch_Mode, (IntPtr)(int)FW_MODE.BL_MODE);
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.WM_Update_FirmwareUpgradeForm, (IntPtr)(int)FirmwareUpgradeForm.RestScreenValue.Range_Pass, (IntPtr)(int)FirmwareUpgradeForm.RestScreenValue.EnabledButton);
                }
            }
            // CheckDevMode still runs after a failed switch, but b stays false because of the AND.
            b &= CheckDevMode(SelectMode);
            return b;
        }

        /// <summary>
        /// Readies the device for CDC capture. It tri-states the interrupt pin, optionally returns
        /// to normal mode with a 1000 ms settle, enters TestMode, re-arms the falling-edge
        /// interrupt and enables ack mode. On failure it sets errMessage and returns false before
        /// ack mode is changed.
        /// </summary>
        public override bool CDC_GetReady(bool bNeedNormalMode, ref string errMessage)
        {
            SetBridge_INT_Status_API(GPIO_PIN_TYPE.TRI_STATE);

            // The normal-mode step is skipped in MP mode, and at the Second sensor-test station
            // only the 1000 ms settle is kept.
            if (bNeedNormalMode && StaticVar._ITSTool_Var != enMode.MP_Mode)
            {
                if (LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.Second)
                {
                    SetTouchMode(TouchMode.NormalMode, Command._SWITCH.Dis);
                }
                MyTool.Delay_ms(1000);
            }
            if (!SetTouchMode(TouchMode.TestMode, Command._SWITCH.Dis))
            {
                errMessage = "SetTouchMode(TouchMode.TestMode, Command._SWITCH.Dis) failed\r\n";
                return false;
            }
            if (!SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE))
            {
                errMessage = "SetBridge_INT_Status(GPIO_INT_TYPE.FALLING_EDGE) failed\r\n";
                return false;
            }
            m_MethodClass.Switch_AckMode(true);
            return true;
        }

        /// <summary>
        /// Switches the firmware to FW_Demo_Mode after programming, marks the device as being in
        /// demo mode, and optionally hardware-resets the bridge. A failed switch returns false at
        /// once after logging or notifying the forms.
        /// </summary>
        public override bool EndProgram(ref string strmessage)
        {
            strmessage = "";
            FW_MODE SelectMode = FW_MODE.FW_Demo_Mode;
            bool b = Switch_FW_Mode(SelectMode, ref strmessage, 0);
            if (!b)
            {
                if (StaticVar._ITSTool_Var == enMode.MP_Mode)
                    StaticVar.LogWrite(ConsoleLogType.Error, "Switching to {0} was failure\r\n", SelectMode.ToString());
                else
                {
                    // On this failure path the main form is still sent FW_MODE.BL_MODE as the mode
                    // value.
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_Update_MainForm, (IntPtr)(int)Form_Update_Process.Switch_Mode, (IntPtr)(int)FW_MODE.BL_MODE);
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.WM_Update_FirmwareUpgradeForm, (IntPtr)(int)FirmwareUpgradeForm.RestScreenValue.Range_Pass, (IntPtr)(int)FirmwareUpgradeForm.RestScreenValue.EnabledButton);
                }
                return false;
            }
            b &= CheckDevMode(SelectMode);
            // The stored device status is set to Demo_Mode whenever Switch_FW_Mode succeeded, even
            // if CheckDevMode then returned false.
            StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus = DevStatus.Demo_Mode;
            if (StaticVar._ITSTool_Var != enMode.MP_Mode)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_Update_Process, (IntPtr)(int)LocalVariable.FW_Upgrade_DevStatus.Master_Mode, IntPtr.Zero);
            }
            // The reset through ResetByEn(5) happens only when the mode check passed and
            // bBridge_HW_Reset is set; the 1000 ms pauses surround it.
            if (b && LocalVariable.VarSenTest_Multi.bBridge_HW_Reset)
            {
                m_MethodClass.Set_Delay_ms(1000);
                ResetByEn(5);
                m_MethodClass.Set_Delay_ms(1000);
            }
            return b;
        }

        /// <summary>
        /// Erases one code block. The start address and sector count are looked up in
        /// VarUpgrade_Multi.CodeBlock by iCodeBlock, so the index must be inside that table. It
        /// returns false and tri-states the pin only when both waits fail; on success the pin stays
        /// armed for falling edge.
        /// </summary>
        public override bool EraseSector(int iCodeBlock, ref string strmessage)
        {
            strmessage += $"Erase CodeBlock_{iCodeBlock}\r\n";
            SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE);
            Start_ListenInterrupt_API(enInt_InDataType.mutual);
            bool b = true;
            uint iStartAddress = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].StartAddress;
            int iEraseCount = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].iSectorCounts;
            m_MethodClass.Set_SectorErase(iStartAddress, iEraseCount);
            int iTimeout_ms = 1000;
            // With bI2C_ByPassINT set, the interrupt wait is skipped and only PollingBusy(100, 10,
            // false) decides completion; otherwise polling is the fallback after a 1000 ms
            // interrupt wait.
            if (!LocalVariable.VarUpgrade_Multi.bI2C_ByPassINT)
            {
                if (!Wait_INT_Even(ref iTimeout_ms, true))
                {
                    int iTimeout_ms_2 = 100;
                    if (!PollingBusy(iTimeout_ms_2, 10, false))
                    {
                        strmessage += "Wait EraseSector Timeout!!\r\n";
                        SetBridge_INT_Status_API(GPIO_PIN_TYPE.TRI_STATE);
                        b = false;
                    }
                }
            }
            else
            {
                int iTimeout_ms_2 = 100;
                if (!PollingBusy(iTimeout_ms_2, 10, false))
                {
                    strmessage += "Wait EraseSector Timeout!!\r\n";
                    SetBridge_INT_Status_API(GPIO_PIN_TYPE.TRI_STATE);
                    b = false;
                }
            }
            return b;
        }

        /// <summary>
        /// Reads key raw data in chunks. Each round sends the 0xA3 request, waits for the
        /// interrupt, then queues a Read of iPack_DataLenRound bytes and an InterruptIn row decoded
        /// as CDC_KeyRawData. strData must have at least two rows starting at inCMDLen. It returns
        /// silently on a force stop or when both waits fail.
        /// </summary>
        public override void GetRawData_Key(enCDC_DecodeType _CDC_Type, ref int inCMDLen, ref string[,] strData)
        {
            int iMaxDataSize_1024 = (int)LocalVariable.iFW_PrePacketSize;
            int KeycdcCMD = 0x01;
            // Byte count to read is (iKeyAmounts + 1) * 2; for example, 4 keys give 10 bytes.
            int b = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts + 1;
            b *= 2;
            const int ub = 0xf2;
            bool b2 = true;
            do
            {
                if (LocalVariable.Var_Multi.bForceStopCDC)
                    return;

                // A chunk shorter than the packet size gets 6 bytes added. With 10 bytes and a
                // 1024 packet size, the read length is 16 and the decoder is told 15. A full chunk
                // stays at 1024.
                int iPack_DataLenRound = (b > iMaxDataSize_1024) ? iMaxDataSize_1024 : b;
                if (iPack_DataLenRound < iMaxDataSize_1024) iPack_DataLenRound += 6;
                Start_ListenInterrupt_API(enInt_InDataType.mutual);
                int iTimeout_ms = this.iINT_Timeout;
                int iTimeout_ms_2 = 100;
                strData[inCMDLen, 0] = CMD_Type.Send.ToString();
                // The send row is built and run on its own, before the interrupt wait, so the
                // device has the request before the read is queued.
                strData[inCMDLen, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, 0xA3, KeycdcCMD, 0x00, ub);
                inCMDLen++;
                m_MethodClass.SrciptAction(inCMDLen, strData);
                MyTool.ClearBuff(ref inCMDLen, ref strData, "");
                if (!Wait_INT_Even(ref iTimeout_ms, false))
                {
                    if (!PollingBusy(iTimeout_ms_2, 10, true))
                    {
                        return;
                    }
                }
                strData[inCMDLen, 0] = CMD_Type.Read.ToString();
                // The read length goes out as two bytes, low then high; 16 becomes 0x10, 0x00.
                strData[inCMDLen, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, 0xA4, 0x00, 0x00, iPack_DataLenRound & 0xFF, (iPack_DataLenRound & 0xFF00) >> 8, ub);
                inCMDLen++;
                strData[inCMDLen, 0] = CMD_Type.InterruptIn.ToString();
                strData[inCMDLen, 1] = m_MethodClass.ReturnDataFormat(0x00, 0x05, ub) + string.Format(DecodeFormat.CDC_KeyRawData.Format, iPack_DataLenRound - 1, _CDC_Type, LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name);
                inCMDLen++;
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_mutual;
                m_MethodClass.SrciptAction(inCMDLen, strData);
                MyTool.ClearBuff(ref inCMDLen, ref strData, "");
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.NON;
                // The 6 added bytes are taken back out before subtracting. In the 10-byte example,
                // b becomes 10 - (16 - 6) = 0 and the loop ends; with 2000 bytes, the rounds
                // subtract 1018 and then 982.
                b -= iPack_DataLenRound - 6;
                b2 = (b > 0);
            } while (b2);
        }

        /// <summary>
        /// Captures mutual or self key CDC data. It sends the all-node initial command chosen by
        /// CDC_Type, waits for completion (iINT_Timeout, then PollingBusy(5, 10, true)), and then
        /// reads the data through GetRawData_Key. On a busy timeout it clears bRunningStatus and
        /// sets the error text.
        /// </summary>
        public override bool Get_KeyCDC(enCDC_DecodeType CDC_Type, ref string strErrCode)
        {
            bool flag = false;
            strErrCode = "";
            Start_ListenInterrupt_API(enInt_InDataType.mutual);

            // Only MUTUAL_KEY selects the _M_key parameters; every other decode type uses the
            // _S_key set.
            int[] cmd = (CDC_Type == enCDC_DecodeType.MUTUAL_KEY) ? LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_M_key :
               LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_S_key;

            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;
            m_MethodClass.Set_AllNodeInitial(cmd, CMD_Type.Send);

            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            int iOverTime_ms = this.iINT_Timeout;

            flag = Wait_INT_Even(ref iOverTime_ms, false);

            if (flag == false)
            {
                iOverTime_ms = 5;
                flag = PollingBusy(iOverTime_ms, 10, true);
            }

            if (flag == false)
            {
                LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                strErrCode = string.Format("[Key] PollingBusy Timeout", new object[0]);
                return flag;
            }

            // Listening stops before the data read whenever a sensor test mode other than
            // CloseSensorTest is active.
            if (LocalVariable.VarSenTest_Multi.SensorTestMode != enSensorTest.CloseSensorTest)
            {
                m_MethodClass.Stop_ListenInterrupt();
            }

            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            int len = 0;
            string[,] strData = new string[20, 2];
            // A fresh 20-row table is passed in, and GetRawData_Key uses two rows per round.
            GetRawData_Key(CDC_Type, ref len, ref strData);
            if (!flag)
            {
                strErrCode = string.Format("I2C_KeyCDC Error", new object[0]);
            }
            return flag;
        }

        /// <summary>
        /// Captures one mutual CDC frame: sends the mutual all-node initial command, waits for the
        /// interrupt, falls back to PollingBusy, then reads the frame with GetRawData_Mutual. It
        /// returns true once the read is started, because GetRawData_Mutual reports no result.
        /// </summary>
        protected override bool Get_MutualData_API(ref string strErrCode, bool IsNeedShowUI)
        {
            Start_ListenInterrupt_API(enInt_InDataType.mutual);
            m_MethodClass.Set_AllNodeInitial(LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual, CMD_Type.Send);
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;
            // This wait uses CDCDelayTime from the base class instead of iINT_Timeout.
            int iOverTime_ms = this.CDCDelayTime;
            int iTimeout_ms_2 = 100;
            bool gg = Wait_INT_Even(ref iOverTime_ms, false);
            // A false bRunningStatus after the wait ends the call before any polling, and
            // strErrCode is not set.
            if (LocalVariable.VarCDCTool_Multi.bRunningStatus == false)
            {
                return false;
            }

            if (gg == false)
            {
                gg = PollingBusy(iTimeout_ms_2, 10, true);
            }

            if (gg == false)
            {
                LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                strErrCode += "[Mutual] Check Busy State Time Out";
                return false;
            }
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;
            string[,] strData = new string[100, 2];
            int inCMDLen = 0;
            // The chunk size passed in is iFW_PrePacketSize, which GetRawData_Mutual rounds down
            // to whole rows.
            GetRawData_Mutual(ref inCMDLen, ref strData, (int)LocalVariable.iFW_PrePacketSize, false);
            return true;
        }

        /// <summary>
        /// Captures self CDC data with the same send, wait, poll and read order as the mutual
        /// capture. The command is SelfCDC_CMD of the selected CDC, and polling falls back with
        /// PollingBusy(5, 10, true).
        /// </summary>
        protected override bool Get_SelfData_API(ref string strErrCode)
        {
            Start_ListenInterrupt_API(enInt_InDataType.mutual);
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;
            m_MethodClass.Set_AllNodeInitial(new int[]
            {
                LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.SelfCDC_CMD
            }, CMD_Type.Send);
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;
            int iOverTime_ms = this.iINT_Timeout;
            int iTimeout_ms_2 = 5;
            bool gg = Wait_INT_Even(ref iOverTime_ms, false);
            if (LocalVariable.VarCDCTool_Multi.bRunningStatus == false)
            {
                return false;
            }

            if (gg == false)
            {
                gg = PollingBusy(iTimeout_ms_2, 10, true);
            }

            if (gg == false)
            {
                LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                strErrCode += "[Self] Check Busy State Time Out";
                return false;
            }
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;
            // Chunking for self data is only applied when the packet size is below 1024; see
            // GetRawData_Self.
            GetRawData_Self((int)LocalVariable.iFW_PrePacketSize);
            return true;
        }

        /// <summary>
        /// Captures pen CDC data. The pen parameter is used both as the all-node initial command
        /// and, cast to CDC_Type_Pen, as the format that sets the Tx/Rx data range for
        /// GetRawData_Pen.
        /// </summary>
        protected override bool PenCDC_API(ref string strErrCode)
        {
            Start_ListenInterrupt_API(enInt_InDataType.mutual);
            m_MethodClass.Set_AllNodeInitial(new int[]
            {
                LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Pen
            }, CMD_Type.Send);
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;
            int iOverTime_ms = this.iINT_Timeout;
            int iTimeout_ms_2 = 5;
            bool gg = Wait_INT_Even(ref iOverTime_ms, false);
            if (gg == false)
            {
                gg = PollingBusy(iTimeout_ms_2, 10, true);
            }
            if (gg == false)
            {
                LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                strErrCode += "[Pen] Check Busy State Time Out";
                return false;
            }
            if (LocalVariable.Var_Multi.bForceStopCDC)
                return false;

            // The same integer that started the capture selects the decode range, so the two
            // always match.
            V6_CDC_MODE_Define.CDC_Type_Pen pen_type = (V6_CDC_MODE_Define.CDC_Type_Pen)LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Pen;
            if (!GetRawData_Pen(pen_type))
                return false;
            return true;
        }

        /// <summary>
        /// Reads one pen frame in chunks whose size is a whole number of rows of iAA_X * 2 bytes.
        /// Each chunk re-sends the F2 raw-data request and waits for the interrupt. It returns
        /// false if the request fails, both waits time out, or a force stop is seen.
        /// </summary>
        private bool GetRawData_Pen(V6_CDC_MODE_Define.CDC_Type_Pen _format)
        {
            int datarange_start;
            int datarange_length;

            CalculateDataRange(_format, out datarange_start, out datarange_length);

            int iOneFrameNodes = (datarange_start + datarange_length) * 2; //Tx + Rx, 8bit to byte
            int iMaxDataSize = (int)LocalVariable.iFW_PrePacketSize;
            // The packet size is rounded down to a multiple of the row size. With a 1024 packet
            // and iAA_X = 40 the row is 80 bytes, 1024 % 80 = 64, and each chunk is 960 bytes. The
            // key chosen on the next line is the first bridge report whose I2C buffer is larger
            // than the packet size; First throws if there is none.
            int iPreData_ArrayLen = iMaxDataSize - (iMaxDataSize % (LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2));

            //若USB buffer 不夠就使用分段取得InMessage....Max Size:USB Buffer Size
            KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> key = StaticVar.lsMain_USBDevInfo[this.m_iSelectedDev].Dev_Item_Tag.First((KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> x) => iMaxDataSize < x.Value.I2C_Buff_Size);
            int iPreData_ArrayLen_2 = StaticVar.lsMain_USBDevInfo[this.m_iSelectedDev].Dev_Item_Tag[key.Key].I2C_Buff_Size;
            string[,] strData = new string[20, 2];
            int inCMDLen = 0;

            Command.TP_CMD_0XF ub = Command.TP_CMD_0XF.Get_CDC_Raw_Data_F2;
            // Ceiling division: 2000 frame bytes in 960-byte chunks gives 2000 / 960 = 2 plus 1
            // for the remainder, so 3 rounds.
            int loop = iOneFrameNodes / iPreData_ArrayLen;
            loop += ((iOneFrameNodes % iPreData_ArrayLen == 0) ? 0 : 1);

            for (int i = 0; i < loop; ++i)
            {
                Start_ListenInterrupt_API(enInt_InDataType.mutual);
                if (!m_MethodClass.Set_CDC_RawData_F2(DEV_INTERFACE_TYPE.I2C))
                {
                    return false;
                }
                int overtime = this.iINT_Timeout;
                int iTimeout_ms_2 = 100;
                //INT Blocking
                if (!Wait_INT_Even(ref overtime, false))
                {
                    if (!PollingBusy(iTimeout_ms_2, 10, true))
                    {
                        return false;
                    }
                }
                if (LocalVariable.Var_Multi.bForceStopCDC)
                    return false;
                // Every round but the last is a full chunk. In the 2000-byte example, rounds 0 and
                // 1 give 960 and round 2 gives 2000 % 960 = 80. If the frame is an exact multiple,
                // the last round is also full.
                int packet_length = iOneFrameNodes - (iPreData_ArrayLen * (i + 1)) >= 0 ? iPreData_ArrayLen : iOneFrameNodes % iPreData_ArrayLen;

                strData[inCMDLen, 0] = CMD_Type.Read.ToString();
                // The read request always asks for the full packet size; the real chunk length
                // goes only to the decoder format below.
                strData[inCMDLen, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                    REPORT_ID._0X03, (int)Head_0XA.BridgeLong_0xA4, PACKET_CMD_Sub.ModeB_Byte0, PACKET_CMD_Sub.ModeB_Byte1, iMaxDataSize & 0xFF, (iMaxDataSize & 0xFF00) >> 8, ub);

                inCMDLen++;

                strData[inCMDLen, 0] = CMD_Type.InterruptIn.ToString();
                // The decoder is given packet_length + 6 and + 7 together with the pen data range
                // start and length.
                strData[inCMDLen, 1] = m_MethodClass.ReturnDataFormat(0, key.Key, ub) +
                    string.Format(DecodeFormat.CDC_PenRawData.Format, packet_length + 6, packet_length + 7, datarange_start, datarange_length);

                inCMDLen++;
                // DECODE_TYPE is CDC_Data_2 only while this script runs and is put back to NON
                // afterwards.
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_Data_2;
                m_MethodClass.SrciptAction(inCMDLen, strData);    //send and wait
                MyTool.ClearBuff(ref inCMDLen, ref strData, "");
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.NON;
            }
            return true;
        }

        /// <summary>
        /// Captures short-test data for the X and Y channels. The high byte of MutualCDC_CMD is the
        /// X command and the low byte the Y command, so 0x1234 sends 0x12 for X and 0x34 for Y.
        /// Each channel gets its own command, interrupt wait and read.
        /// </summary>
        protected override bool Get_ShortData_API(ref string strErrCode)
        {
            Dictionary<string, int> dictionary = new Dictionary<string, int>
            {
                {
                    "X channel",
                    (LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.MutualCDC_CMD & 0xFF00) >> 8
                },
                {
                    "Y channel",
                    LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.MutualCDC_CMD & 0xFF
                }
            };
            // The dictionary key text also decides, in vfGetShort_Data_I2C, whether the length
            // comes from iAA_X or iAA_Y.
            foreach (KeyValuePair<string, int> item in dictionary)
            {
                Start_ListenInterrupt_API(enInt_InDataType.mutual);
                m_MethodClass.Set_AllNodeInitial(new int[]
                {
                    item.Value
                }, CMD_Type.Send);
                if (LocalVariable.Var_Multi.bForceStopCDC)
                {
                    return false;
                }
                int iOverTime_ms = this.iINT_Timeout;
                int iTimeout_ms_2 = 100;
                bool gg = Wait_INT_Even(ref iOverTime_ms, false);
                if (gg == false)
                {
                    gg = PollingBusy(iTimeout_ms_2, 10, true);
                }

                if (gg == false)
                {
                    // On a timeout, strErrCode is overwritten rather than appended to, and the
                    // remaining channel is skipped.
                    LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                    strErrCode = "[Short] Check Busy State Time Out";
                    return false;
                }
                if (LocalVariable.Var_Multi.bForceStopCDC)
                {
                    return false;
                }

                vfGetShort_Data_I2C(item.Key);
            }
            return true;
        }

        /// <summary>
        /// Asks the firmware for a SHA256 over the address range and returns it once the device
        /// signals completion; OutValue is empty when both waits fail.
        /// </summary>
        public override bool GetSHA256(uint iStartAddress, uint iEndAddress, out string OutValue)
        {
            SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE);
            Start_ListenInterrupt_API(enInt_InDataType.mutual);
            m_MethodClass.Get_RangeSHA256_CD(iStartAddress, iEndAddress);
            bool flag = false;
            int iTimeout_ms = 2000;
            // With bI2C_ByPassINT set, flag stays false, so the 2000 ms interrupt wait is skipped
            // and PollingBusy(100, 10, false) alone decides.
            if (LocalVariable.VarUpgrade_Multi.bI2C_ByPassINT == false)
            {
                flag = Wait_INT_Even(ref iTimeout_ms, false);
            }
            //INT Blocking
            if (flag == false)
            {
                iTimeout_ms = 100;
                flag = PollingBusy(iTimeout_ms, 10, false);
            }
            if (flag == true)
                OutValue = (m_MethodClass.Get_SHA256_CD());
            else
                OutValue = "";
            return flag;
        }

        /// <summary>
        /// Asks the firmware for a CRC16 over the address range, with the same interrupt-or-poll
        /// completion as GetSHA256. OutValue is 0 when both waits fail, so a 0 result needs the
        /// return value to tell it apart.
        /// </summary>
        public override bool GetRangeCRC16(uint iStartAddress, uint iEndAddress, out uint OutValue)
        {
            SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE);
            Start_ListenInterrupt_API(enInt_InDataType.mutual);
            m_MethodClass.Get_RangeCRC16_CD(iStartAddress, iEndAddress);
            bool flag = false;
            int iTimeout_ms = 2000;
            if (LocalVariable.VarUpgrade_Multi.bI2C_ByPassINT == false)
            {
                flag = Wait_INT_Even(ref iTimeout_ms, false);
            }
            //INT Blocking
            if (flag == false)
            {
                iTimeout_ms = 100;
                flag = PollingBusy(iTimeout_ms, 10, false);
            }
            OutValue = (uint)((flag == true) ? m_MethodClass.Get_CRC16_CD() : 0);
            return flag;
        }

        /// <summary>
        /// Reads one mutual frame of iAA_Mutual_Points * 2 bytes in chunks of at most
        /// inMaxDataSize, each rounded down to whole rows of iAA_X * 2 bytes. Every chunk re-sends
        /// the F2 request and waits for the interrupt. It returns silently when no device is
        /// connected, on a force stop, or when both waits fail.
        /// </summary>
        public override void GetRawData_Mutual(ref int inCMDLen, ref string[,] strData, int inMaxDataSize, bool IsNeedShowUI)
        {
            if (StaticVar.iNowDeviceCnts == 0)
                return;
            int iOneFrameNodes = LocalVariable.Var_Multi.DevPanelInfo.iAA_Mutual_Points * 2;
            int b = iOneFrameNodes;
            // The report is the first tag whose I2C buffer is larger than inMaxDataSize; First
            // throws if no tag qualifies.
            KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> key = StaticVar.lsMain_USBDevInfo[this.m_iSelectedDev].Dev_Item_Tag.First((KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> x) => inMaxDataSize < x.Value.I2C_Buff_Size);
            int iPreData_ArrayLen2 = StaticVar.lsMain_USBDevInfo[this.m_iSelectedDev].Dev_Item_Tag[key.Key].I2C_Buff_Size;

            do
            {
                if (LocalVariable.Var_Multi.bForceStopCDC)
                    return;
                Start_ListenInterrupt_API(enInt_InDataType.mutual);
                m_MethodClass.Set_CDC_RawData_F2(DEV_INTERFACE_TYPE.I2C);

                int overtime = iINT_Timeout;
                int iTimeout_ms_2 = 100;
                bool abab = Wait_INT_Even(ref overtime, false);
                if (abab == false)
                {
                    if (!PollingBusy(iTimeout_ms_2, 10, true))
                    {
                        return;
                    }
                }

                //若USB buffer 不夠就使用分段取得InMessage....Max Size:USB Buffer Size
                int packet_length = b > inMaxDataSize ? inMaxDataSize : b;
                // Rounding example: 40 x 30 points give 2400 bytes with 80-byte rows. A 1024 limit
                // gives 12 rows, so 960; the chunks are 960, 960 and 480. A chunk smaller than one
                // row is kept as is.
                int paxet_length_x = packet_length / (LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2);
                packet_length = paxet_length_x == 0 ? packet_length : (paxet_length_x * LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2);
                strData[inCMDLen, 0] = CMD_Type.Read.ToString();
                // The requested length is chunk + 7, sent low byte then high byte, so 960 becomes
                // 967 = 0xC7, 0x03.
                strData[inCMDLen, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                    REPORT_ID._0X03, (int)Head_0XA.BridgeLong_0xA4, PACKET_CMD_Sub.ModeB_Byte0, PACKET_CMD_Sub.ModeB_Byte1, packet_length + 7 & 0xFF, (packet_length + 7 & 0xFF00) >> 8, (int)Command.TP_CMD_0XF.Get_CDC_Raw_Data_F2);
                inCMDLen++;
                strData[inCMDLen, 0] = CMD_Type.InterruptIn.ToString();
                strData[inCMDLen, 1] = m_MethodClass.ReturnDataFormat(0, key.Key, Command.TP_CMD_0XF.Get_CDC_Raw_Data_F2) +
                    string.Format(DecodeFormat.CDC_RawData.Format, packet_length + 6, packet_length + 7);
                inCMDLen++;
                //開始取得inMessage & 解析
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_Data_AllViewer;
                // DECODE_TYPE is CDC_Data_AllViewer only during this script, and inCMDLen is reset
                // so the next chunk starts at row 0.
                m_MethodClass.SrciptAction(inCMDLen, strData);    //send and wait
                MyTool.ClearBuff(ref inCMDLen, ref strData, "");
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.NON;
                inCMDLen = 0;
                b -= packet_length;
            } while (b > 0);
        }

        /// <summary>
        /// Reads self data for the axes enabled in CDC_Data_Style. Each round sends the 0xA3
        /// request, waits for the interrupt, then reads with a length of chunk + 7. The do-while
        /// runs at least once, so with neither axis flag set it still makes one round with a chunk
        /// of 0.
        /// </summary>
        public override void GetRawData_Self(int inMaxDataSize)
        {
            string[,] array = new string[100, 2];
            int inCMDLen = 0;
            int iOnceFixedRxLen = 1;
            int value2 = 0;
            // The total is the sum of the enabled axes: Y contributes iAA_Y * 2 and X contributes
            // iAA_X * 2, so X = 40 and Y = 30 with both flags give 140 bytes.
            if ((LocalVariable.VarCDCTool_Multi.CDC_Data_Style & enCDCSMStyle.Self_Y) == enCDCSMStyle.Self_Y)
            {
                value2 += LocalVariable.Var_Multi.DevPanelInfo.iAA_Y * 2;
            }
            if ((LocalVariable.VarCDCTool_Multi.CDC_Data_Style & enCDCSMStyle.Self_X) == enCDCSMStyle.Self_X)
            {
                value2 += LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2;
            }
            int num = value2;
            bool flag = true;
            do
            {
                int num2 = 0;
                if (LocalVariable.Var_Multi.bForceStopCDC)
                {
                    return;
                }
                Start_ListenInterrupt_API(enInt_InDataType.mutual);
                int iTimeout_ms = iINT_Timeout;
                int iTimeout_ms_2 = 100;
                // Only packet sizes below 1024 are chunked and rounded to rows of iAA_X * 2. With
                // a limit of 64 and 80-byte rows, no whole row fits, so the chunks are 64, 64 and
                // 12. At 1024 or more, the whole 140 bytes are read in one round.
                if (inMaxDataSize < 1024)
                {
                    num2 = ((num > inMaxDataSize) ? inMaxDataSize : num);
                    int num3 = num2 / (LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2);
                    num2 = ((num3 != 0) ? (num3 * LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2) : num2);
                }
                else
                {
                    num2 = num;
                }
                array[inCMDLen, 0] = CMD_Type.Send.ToString();
                // This request is run on its own before the interrupt wait, and the row count is
                // cleared so the read rows below start at index 0 again.
                array[inCMDLen, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, (Head_0XA)0xA3, iOnceFixedRxLen, 0x00, Command.TP_CMD_0XF.Get_CDC_Raw_Data_F2);
                inCMDLen++;
                m_MethodClass.SrciptAction(inCMDLen, array);
                MyTool.ClearBuff(ref inCMDLen, ref array, "");
                inCMDLen = 0;
                bool flag2 = Wait_INT_Even(ref iTimeout_ms, false);
                if (!flag2)
                {
                    if (!PollingBusy(iTimeout_ms_2, 10, true))
                    {
                        return;
                    }
                }
                array[inCMDLen, 0] = CMD_Type.Read.ToString();
                array[inCMDLen, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, Head_0XA.BridgeLong_0xA4, PACKET_CMD_Sub.ModeB_Byte0, PACKET_CMD_Sub.ModeB_Byte1, num2 + 7 & 0xFF, (num2 + 7 & 0xFF00) >> 8, Command.TP_CMD_0XF.Get_CDC_Raw_Data_F2);
                inCMDLen++;
                array[inCMDLen, 0] = CMD_Type.InterruptIn.ToString();
                // Report ID 5 is fixed for self data here instead of being looked up from the
                // buffer sizes.
                array[inCMDLen, 1] = m_MethodClass.ReturnDataFormat(0, (REPORT_ID)5, Command.TP_CMD_0XF.Get_CDC_Raw_Data_F2) + string.Format(DecodeFormat.CDC_RawData.Format, num2 + 6, num2 + 7);
                inCMDLen++;
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_self;
                m_MethodClass.SrciptAction(inCMDLen, array);
                MyTool.ClearBuff(ref inCMDLen, ref array, "");
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.NON;
                inCMDLen = 0;
                num -= num2;
                flag = (num > 0);
            } while (flag);
        }

        /// <summary>
        /// Resets the bridge mode and puts the device into NormalMode with the switch enabled. It
        /// always returns true, whatever those calls return.
        /// </summary>
        public override bool PaintTool_InitInterface()
        {
            BridgeModeReset();
            SetTouchMode(TouchMode.NormalMode, Command._SWITCH.En);
            return true;
        }

        /// <summary>
        /// Reads the CRC of firmware block iBlock. It first sends the BlockCRC request and waits
        /// for completion, then reads the result and returns the two CRC bytes, high then low, in
        /// returnData. returnData is empty when a wait fails.
        /// </summary>
        public override bool ReadBlockCRC(int iBlock, out byte[] returnData)
        {
            int STARS_NEXT = 0;
            int BLOCK_NUM = 3;
            int TOTAL_BLOCK_NUM = 0;
            Command.TP_CMD_0XC selectMode = Command.TP_CMD_0XC.BlockCRC_CF;

            //Enable Interrupt
            SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE);
            Start_ListenInterrupt_API(enInt_InDataType.mutual);
            string[,] strData = new string[20, 2];
            int i = 0;

            strData[i, 0] = CMD_Type.Send.ToString();
            // The send row carries BLOCK_NUM 3, start/next 0, the BlockCRC mode, a total of 0 and
            // the block index.
            strData[i, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, (Head_0XA)0xA3, BLOCK_NUM, STARS_NEXT, selectMode, TOTAL_BLOCK_NUM, iBlock);
            i++;

            m_MethodClass.SrciptAction(i, strData);    //send and wait
            MyTool.ClearBuff(ref i, ref strData, "");
            returnData = new byte[0];

            int iOverTime_ms = 5000;
            int iTimeout_ms_2 = 300;
            bool flag;
            // Without bypass the device gets 5000 ms to raise the interrupt and then
            // PollingBusy(300, 10, false). With bypass, a fixed 200 ms delay comes before polling.
            if (LocalVariable.VarUpgrade_Multi.bI2C_ByPassINT == false)
            {
                flag = Wait_INT_Even(ref iOverTime_ms, true);

                if (flag == false)
                {
                    if (!PollingBusy(iTimeout_ms_2, 10, false))
                    {
                        return false;
                    }
                }
            }
            else
            {
                MyTool.Delay_ms(200);
                if (!PollingBusy(iTimeout_ms_2, 10, false))
                {
                    return false;
                }
            }

            // The read step reuses the same mode with BLOCK_NUM 2, start/next 2 and a data-ready
            // value of 1.
            BLOCK_NUM = 2;
            STARS_NEXT = 2;
            int DATAREADY = 1;

            strData[i, 0] = CMD_Type.Read.ToString();
            strData[i, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, (Head_0XA)0xA3, BLOCK_NUM, STARS_NEXT, selectMode, DATAREADY);
            i++;

            // The decode string pairs each status field with a byte position, H0 with 4 and L0
            // with 5, separated by ':'. The trailing ';' is removed so that splitting on ':' later
            // yields exactly two entries.
            string decode_type = string.Format("{0},{1}:{2},{3};", Command.enum_STATUS.GetCRC16_H0, 4, Command.enum_STATUS.GetCRC16_L0, 5);
            decode_type = decode_type.Remove(decode_type.Length - 1, 1);

            strData[i, 0] = CMD_Type.InterruptIn.ToString();
            strData[i, 1] = m_MethodClass.ReturnDataFormat(2, selectMode, STARS_NEXT) + decode_type;
            i++;

            m_MethodClass.SrciptAction(i, strData);    //send and wait
            MyTool.ClearBuff(ref i, ref strData, "");

            //Convert to byte[]
            string[] spit_1 = decode_type.Split(':');
            // Splitting on ':' and keeping the text before each ',' gives the two field names in
            // H0, L0 order; GetVal then fetches the value stored for each after the script ran.
            string[] value = new string[spit_1.Length];
            Array.Copy(spit_1.Select(x => x.Split(',')[0]).ToArray(), 0, value, 0, value.Length);
            returnData = value.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();

            return true;
        }

        /// <summary>
        /// Sends the panel-type command 0x28 with pin state 0 and waits up to 1000 ms for the
        /// interrupt. Listening stops before any fallback to PollingBusy(100, 10, true), and the
        /// result is whichever wait succeeded.
        /// </summary>
        public override bool SetFW_Test_PinID()
        {
            SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE);
            Start_ListenInterrupt_API(enInt_InDataType.mutual);

            int i = 0;
            string[,] strData = new string[20, 2];
            int BLOCK_NUM = 2;
            int STARS_NEXT = 0;
            int PENTEST_PIN_STATE = 0;
            Command.TP_CMD_0XC selectMode = Command.TP_CMD_0XC.SetPanelType_0X28;

            strData[i, 0] = CMD_Type.Send.ToString();
            strData[i, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, 0xA3, BLOCK_NUM, STARS_NEXT, (int)selectMode, PENTEST_PIN_STATE);
            i++;

            m_MethodClass.SrciptAction(i, strData);    //send and wait
            MyTool.ClearBuff(ref i, ref strData, "");
            int iTimeout_ms_2 = 100;
            int iOverTime_ms = 1000;
            bool bbbb = Wait_INT_Even(ref iOverTime_ms, false);
            m_MethodClass.Stop_ListenInterrupt();
            if (bbbb == false)
            {
                bbbb |= PollingBusy(iTimeout_ms_2, 10, true);
            }
            return bbbb;
        }

        /// <summary>
        /// Switches the firmware to SelectMode with up to 3 attempts. Each attempt sets the enabled
        /// application range from code block 0, requests the mode, reconfigures the bridge I2C
        /// trigger for BL or demo mode, waits, and reads the mode back. Ack mode is off during the
        /// attempts and is turned back on before the normal return.
        /// </summary>
        public override bool Switch_FW_Mode(FW_MODE SelectMode, ref string strmessage, int iCodeBlock)
        {
            int iRetry = 3;
            int Get_Mode = -1;
            bool b = true;
            m_MethodClass.Switch_AckMode(false);
            // iRetry-- != 0 with a start of 3 runs attempts 3, 2 and 1, then stops after the third
            // failure.
            while (iRetry-- != 0)
            {
                #region Fill EnAPRange
                uint _StartLine = this.LocalVariable.VarUpgrade_Multi.CodeBlock[0].StartAddress;
                // The range end is HexRealData_EndAddress - 2, so CodeBlock[0] must be filled
                // before any mode switch.
                uint _EndLine = this.LocalVariable.VarUpgrade_Multi.CodeBlock[0].HexRealData_EndAddress - 2;
                // Each address is written as three bytes, low first, in hex. A start of 0x001000
                // gives "001000" and an end of 0x01FFFD gives "FDFF01", joined by ':'.
                string FW_Range = String.Format("{0:X2}{1:X2}{2:X2}:{3:X2}{4:X2}{5:X2}",
                    (_StartLine & 0xff), ((_StartLine & 0xff00) >> 8), ((_StartLine & 0xff0000) >> 16),
                     (_EndLine & 0xff), ((_EndLine & 0xff00) >> 8), ((_EndLine & 0xff0000) >> 16));
                Set_EnabledAP(FW_Range);
                #endregion
                m_MethodClass.Set_Delay_ms(100);
                if (!Set_FW_Mode(SelectMode))
                    b = false;
                // BL_MODE uses the BL-mode I2C configuration call and FW_Demo_Mode the normal one;
                // any other mode skips both and engineer mode stays unchanged.
                if (SelectMode == FW_MODE.BL_MODE)
                {
                    m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);
                    m_MethodClass.vfSetI2CAddConfig0ForBLMode(Command.Bridge_CMD.Key_I2C_Config_00, Command.I2C_TRIGER_CONFIG.LowLevel_Trigger);
                    m_MethodClass.Set_Delay_ms(100);
                }
                else if (SelectMode == FW_MODE.FW_Demo_Mode)
                {
                    m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);
                    m_MethodClass.vfSetI2CAddConfig0(Command.Bridge_CMD.Key_I2C_Config_00, Command.I2C_TRIGER_CONFIG.LowLevel_Trigger);
                    m_MethodClass.Set_Delay_ms(100);
                }
                // One second passes after the mode request before the firmware mode is read back.
                m_MethodClass.Set_Delay_ms(1000);
                Get_Mode = -1;
                // A failed read-back ends the whole call at once with false, without further
                // retries.
                if (!m_MethodClass.Get_FWMode_Check(out Get_Mode))
                {
                    strmessage += "Get_Mode_Check Fail!!\n";
                    return false;
                }
                // Success is decided only by comparing the read-back value with the requested
                // mode.
                b = ((int)Get_Mode == (int)SelectMode) ? true : false;
                if (b == false)
                    continue;
                break;
            }
            if (b != true)
                strmessage += $"Switch_FW_Mode_{SelectMode.ToString()} Fail!!\n";
            m_MethodClass.Switch_AckMode(true);
            return b;
        }

        /// <summary>
        /// Returns the device to NormalMode and, when asked, also disables bridge power.
        /// </summary>
        public override void TP_BackToNormal(bool bBridgePowerOff)
        {
            SetTouchMode(TouchMode.NormalMode, Command._SWITCH.Dis);
            if (bBridgePowerOff)
            {
                m_MethodClass.SetBridgePwr_Dis();
            }
        }

        /// <summary>
        /// Runs one step of a UART loop test with setting 42. DevToBridge sends the setting, waits
        /// up to 2000 ms for the interrupt and then polls, and gives ReturnData -1. The other
        /// direction reads the response and passes only when the value read is 0x02.
        /// </summary>
        public override bool UART_Test(DataDirect _DataDir, out int ReturnData)
        {
            int index = 0;
            string[,] strData = new string[20, 2];
            int STARS_NEXT = 0;
            int SETUART = 42;
            // Only the send direction arms the falling-edge interrupt and starts listening; the
            // read direction goes straight to the script.
            if (_DataDir == DataDirect.DevToBridge)
            {
                SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE);
                Start_ListenInterrupt_API(enInt_InDataType.mutual);
                STARS_NEXT = 0;
                strData[index, 0] = CMD_Type.Send.ToString();
                strData[index, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, 0xA3, 2, STARS_NEXT, SETUART, (int)_DataDir);
                index++;

                m_MethodClass.SrciptAction(index, strData);    //send and wait
                MyTool.ClearBuff(ref index, ref strData, "");

                int iOverTime_ms = 2000;
                bool flag = Wait_INT_Even(ref iOverTime_ms, false);
                if (flag == false)
                {
                    int iTimeout_ms_2 = 100;
                    flag = PollingBusy(iTimeout_ms_2, 10, false);
                }
                ReturnData = -1;
                return flag;
            }
            else
            {
                STARS_NEXT = 1;
                strData[index, 0] = CMD_Type.Read.ToString();
                strData[index, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, 0xA3, 2, STARS_NEXT, SETUART, (int)_DataDir);
                index++;

                // The response descriptor is built from the PacketSz value 4096 and handed to
                // BackData_Format with position 4 and the current start/next value.
                string Response = ((PacketSz)4096).ToString();
                string dataStart = m_MethodClass.BackData_Format(typeof(PacketSz), Response, 4, STARS_NEXT);
                strData[index, 0] = CMD_Type.InterruptIn.ToString();
                strData[index, 1] = m_MethodClass.ReturnDataFormat(2, SETUART, STARS_NEXT) + dataStart;
                index++;

                m_MethodClass.SrciptAction(index, strData);    //send and wait
                MyTool.ClearBuff(ref index, ref strData, "");
                // The first comma-separated field of that descriptor names the value that GetVal
                // returns after the script ran.
                string[] returnData = dataStart.Split(',');
                ReturnData = LocalVariable.Var_Multi.GetVal(returnData[0]);
                if (ReturnData != 0x02)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Reads 1 KB of bootloader ROM data with command iCMD. It returns false when no device is
        /// connected, otherwise the result of SrciptAction. DECODE_TYPE is ROM_Data only for the
        /// call.
        /// </summary>
        public override bool Get_BL_ROM_Data(int iCMD)
        {
            if (StaticVar.iNowDeviceCnts == 0)
                return false;
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.ROM_Data;
            int _MTPIdx = 0;
            string[,] _data = new string[20, 2];
            // 1031 is 1024 data bytes plus the 7 bytes of overhead used in the other reads, so the
            // report must hold a whole 1 KB reply; First throws if none does.
            KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> key = StaticVar.lsMain_USBDevInfo[this.m_iSelectedDev].Dev_Item_Tag.First((KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> x) => 1031 <= x.Value.I2C_Buff_Size);
            int iFW_Rom_Size = 0x0400;//1KB
            _data[_MTPIdx, 0] = CMD_Type.Read.ToString();
            _data[_MTPIdx, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, (int)Head_0XA.BridgeLong_0xA4, PACKET_CMD_Sub.ModeB_Byte0, PACKET_CMD_Sub.ModeB_Byte1, iFW_Rom_Size & 0xFF, (iFW_Rom_Size & 0xFF00) >> 8, iCMD);
            _MTPIdx++;

            _data[_MTPIdx, 0] = CMD_Type.InterruptIn.ToString();
            _data[_MTPIdx, 1] = m_MethodClass.ReturnDataFormat(0, key.Key, iCMD) + string.Format("Interface,{0}:FW_PrePacketSize,{1}:REVIDX,{2}:DataSize,{3}:DataShift,{4}",
                            (DEV_INTERFACE_TYPE)4, (PacketSz)1024, 0, iFW_Rom_Size, 0x1);
            _MTPIdx++;

            bool flag = m_MethodClass.SrciptAction(_MTPIdx, _data);
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.NON;
            return flag;
        }

        /// <summary>
        /// Reads a block of tuning data described by sub_cmd, which needs at least three bytes. The
        /// request asks for iDataSize + iDataShift bytes with mode 0x65, and the reply is decoded
        /// with the I2C interface, packet size, buffer index, size and shift.
        /// </summary>
        public override bool vfGetTuning_Data(int iDataSize, int iDataShift, int BufIdx, byte[] sub_cmd)
        {
            int REPORTID = 4;
            int BLOCK_NUM = 0;
            string[,] _Packet = new string[20, 2];
            // Sub-commands 0x02, 0x00 select SRAM_Data decoding; every other pair selects
            // ROM_Data.
            if (sub_cmd[0] == 0x02 && sub_cmd[1] == 0x00)  //Flash Mode?
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.SRAM_Data;
            else
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.ROM_Data;

            int selectmode = 0x65;
            // The requested length includes the shift, sent low then high: 256 bytes with a shift
            // of 4 request 260 = 0x04, 0x01.
            int iDataEnd = iDataSize + iDataShift;
            _Packet[BLOCK_NUM, 0] = CMD_Type.Read.ToString();
            _Packet[BLOCK_NUM, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                    REPORT_ID._0X03, (int)Head_0XA.BridgeLong_0xA4, REPORTID & 0xFF, (REPORTID & 0xFF00) >> 8, iDataEnd & 0xFF, (iDataEnd & 0xFF00) >> 8,
                    selectmode, sub_cmd[0], sub_cmd[1], sub_cmd[2]);
            BLOCK_NUM++;

            // The reply report must hold a full packet plus 7 bytes of overhead.
            KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> key = StaticVar.lsMain_USBDevInfo[this.m_iSelectedDev].Dev_Item_Tag.First((KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> x) =>
                (int)LocalVariable.iFW_PrePacketSize + 7 <= x.Value.I2C_Buff_Size);
            _Packet[BLOCK_NUM, 0] = CMD_Type.InterruptIn.ToString();
            _Packet[BLOCK_NUM, 1] =
                m_MethodClass.ReturnDataFormat(0, key.Key, selectmode) +
                string.Format("Interface,{0}:FW_PrePacketSize,{1}:REVIDX,{2}:DataSize,{3}:DataShift,{4}",
                "I2C", (int)LocalVariable.iFW_PrePacketSize, BufIdx, iDataSize, iDataShift);
            BLOCK_NUM++;

            bool flag = m_MethodClass.SrciptAction(BLOCK_NUM, _Packet);
            MyTool.ClearBuff(ref BLOCK_NUM, ref _Packet, "");
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.NON;
            return flag;
        }

        /// <summary>
        /// Sends the prepare-tuning command for sub_cmd and waits for completion: an interrupt
        /// within 2000 ms, then PollingBusy(3, 1000, false). It returns false without a message if
        /// the command cannot be sent.
        /// </summary>
        public override bool vfPrepareTuning_Data(ref string strErrMsg, byte[] sub_cmd)
        {
            SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE);
            Start_ListenInterrupt_API(enInt_InDataType.mutual);
            if (!m_MethodClass.Set_PrepareTuning(sub_cmd))
            {
                return false;
            }
            int iTimeout_ms = 2000;
            bool flag = Wait_INT_Even(ref iTimeout_ms, false);
            if (flag == false)
            {
                int iTimeout_ms_2 = 3;
                flag = PollingBusy(iTimeout_ms_2, 1000, false);
                if (flag == false)
                {
                    strErrMsg += $"INT Timeout, {3000}ms\r\n";
                }
            }
            return flag;
        }

        /// <summary>
        /// Writes rawdata_size bytes of tuning data taken from Data at startadd with mode 0x65 and
        /// sub_cmd[0..1]. It waits for completion and tri-states the interrupt pin on both success
        /// and timeout. It returns false when no device is connected.
        /// </summary>
        public override bool vfWriteTuning_Data(List<byte> Data, int startadd, int rawdata_size, byte[] sub_cmd, ref string errMessage)
        {
            if (StaticVar.iNowDeviceCnts == 0)
                return false;
            int BLOCK_NUM = 0;
            string[,] _Packet = new string[20, 2];
            int selectmode = 0x65;
            SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE);
            Start_ListenInterrupt_API(enInt_InDataType.mutual);

            // Bytes past the end of Data are padded with zeros up to rawdata_size, so a start
            // beyond the list sends all zeros.
            List<byte> tmpData = new List<byte>(Data.Skip(startadd).Take(rawdata_size));
            int tmpdatalen = tmpData.Count;
            tmpData.AddRange(Enumerable.Repeat((byte)0x00, rawdata_size - tmpdatalen).ToArray());
            KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> key = StaticVar.lsMain_USBDevInfo[this.m_iSelectedDev].Dev_Item_Tag.First((KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> x) =>
                rawdata_size < x.Value.I2C_Buff_Size);

            // Payloads over 56 bytes use the long 0xA4 form with a two-byte length and the report
            // chosen by buffer size. Smaller ones use report 0x03 with 0xA3 and a one-byte length.
            if (rawdata_size > 56)
            {
                _Packet[BLOCK_NUM, 0] = CMD_Type.Send.ToString();
                // The length is rawdata_size + 4, counting the mode, the 0 byte and the two
                // sub_cmd bytes ahead of the data; 100 bytes send 104 = 0x68, 0x00.
                _Packet[BLOCK_NUM, 1] = $"0x{(byte)key.Key:X2},0xA4,0x{rawdata_size + 4 & 0xFF:X2},0x{(rawdata_size + 4 & 0xFF00) >> 8:X2},0x00,0x00,0x{selectmode:X2},0x{0:X2},0x{sub_cmd[0]:X2},0x{sub_cmd[1]:X2}," + string.Join(",", tmpData.Select(x => $"0x{x:X2}").ToArray());
            }
            else
            {
                _Packet[BLOCK_NUM, 0] = CMD_Type.Send.ToString();
                _Packet[BLOCK_NUM, 1] = $"0x{0x03:X2},0xA3,0x{rawdata_size + 4:X2},0x00,0x{selectmode:X2},0x{0:X2},0x{sub_cmd[0]:X2},0x{sub_cmd[1]:X2}," + string.Join(",", tmpData.Select(x => $"0x{x:X2}").ToArray());
            }
            BLOCK_NUM++;
            m_MethodClass.SrciptAction(BLOCK_NUM, _Packet);
            MyTool.ClearBuff(ref BLOCK_NUM, ref _Packet, "");

            //INT Blocking
            MyTool.Delay_ms(100);
            // The write waits for the device to finish through the interrupt and then a 3 x 1000
            // polling fallback. A timeout also clears bRunningStatus.
            int iTimeout_ms = 3000;
            if (Wait_INT_Even(ref iTimeout_ms, false) == false)
            {
                int iTimeout_ms_2 = 3;
                if (PollingBusy(iTimeout_ms_2, 1000, false) == false)
                {
                    errMessage += $"Polling busy Time Out!!\n";
                    LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                    SetBridge_INT_Status_API(GPIO_PIN_TYPE.TRI_STATE);
                    return false;
                }
            }
            SetBridge_INT_Status_API(GPIO_PIN_TYPE.TRI_STATE);
            return true;
        }

        /// <summary>
        /// Sends the next chunk of a firmware block with command byte 0xC3. It takes at most
        /// iDataSize bytes starting at iLastDataAddress and reports the count actually taken back
        /// through iSendPackSize. It returns the SrciptAction result.
        /// </summary>
        public override bool WriteData(byte[] OneBlockData, int iLastDataAddress, int iDataSize, ref int iSendPackSize)
        {
            List<byte> tmpData = new List<byte>();
            int _MTPIdx = 0;
            string[,] _data = new string[20, 2];
            // The chunk is shortened at the block end. A 1000-byte block at offset 960 with
            // iDataSize 256 leaves 40 bytes, so iSendPackSize is 40.
            int Existence_size = OneBlockData.Length - iLastDataAddress;
            iSendPackSize = ((Existence_size < iDataSize) ? Existence_size : iDataSize);
            tmpData = OneBlockData.ToList().GetRange(iLastDataAddress, iSendPackSize);

            // Over 63 bytes the long 0xA4 form is used with a two-byte length of size + 1 (the
            // extra byte is 0xC3); otherwise the short 0xA3 form with a one-byte length, so 40
            // bytes send 0x29.
            if (iSendPackSize > 63)
            {
                int itmpSize = iSendPackSize;
                KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> key = StaticVar.lsMain_USBDevInfo[this.m_iSelectedDev].Dev_Item_Tag.First((KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> x) =>
                    itmpSize < x.Value.I2C_Buff_Size);

                _data[_MTPIdx, 0] = CMD_Type.Send.ToString();
                // BitConverter gives "AA-BB"; replacing each '-' with ",0x" after a leading "0x"
                // turns it into the "0xAA,0xBB" list the script expects.
                _data[_MTPIdx, 1] = $"0x{(byte)key.Key:X2},0xA4,0x{iSendPackSize + 1 & 0xFF:X2},0x{(iSendPackSize + 1 & 0xFF00) >> 8:X2},0x00,0x00,0x{0xC3:X2},0x" + BitConverter.ToString(tmpData.ToArray()).Replace("-", ",0x");
            }
            else
            {
                _data[_MTPIdx, 0] = CMD_Type.Send.ToString();
                _data[_MTPIdx, 1] = $"0x{3:X2},0xA3,0x{iSendPackSize + 1:X2},0x00,0x{0xC3:X2},0x" + BitConverter.ToString(tmpData.ToArray()).Replace("-", ",0x");
            }
            _MTPIdx++;
            return m_MethodClass.SrciptAction(_MTPIdx, _data);
        }

        /// <summary>
        /// Writes one block of tuning data over either the HID or the I2C path. The HID path waits
        /// for an ACK report; the I2C path waits for the bridge interrupt. Both fall back to
        /// PollingBusy(3, 1000, false), and both zero-pad the data to rawdata_size.
        /// </summary>
        public bool WriteTuning_Data_Core(List<byte> Data, int startadd, int rawdata_size, byte[] sub_cmd, bool is_hid, ref string errMessage)
        {
            int selectmode = 0x65;
            int BLOCK_NUM = 0;
            string[,] _Packet = new string[20, 2];
            if (StaticVar.iNowDeviceCnts == 0)
                return false;
            // Only the I2C path arms the falling-edge interrupt; the HID path relies on the ACK
            // instead.
            if (!is_hid)
            {
                SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE);
                Start_ListenInterrupt_API(enInt_InDataType.mutual);
            }

            List<byte> tmpData = new List<byte>();
            for (int i = startadd; i < startadd + rawdata_size; i++)
            {
                if (i < Data.Count)
                    tmpData.Add(Data[i]);
                else tmpData.Add(0x00);
            }

            if (is_hid)
            {
                KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> key = StaticVar.lsMain_USBDevInfo[this.m_iSelectedDev].Dev_Item_Tag.First((KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> x) =>
                    rawdata_size < x.Value.HID_Buff_Size);
                // For HID the data is padded further to HID_Buff_Size - 10 so the report has a
                // fixed length. With a 64-byte buffer and 20 data bytes, 34 zeros are added to
                // reach 54.
                if ((int)tmpData.Count < (key.Value.HID_Buff_Size - 10))
                {
                    int PCKLen = key.Value.HID_Buff_Size - 10 - tmpData.Count;
                    for (int i = 0; i < PCKLen; i++)
                        tmpData.Add(0x00);
                }
                _Packet[BLOCK_NUM, 0] = CMD_Type.Read.ToString();
                _Packet[BLOCK_NUM, 1] = $"0x{(byte)key.Key:X2},0xA3,0x{rawdata_size + 4 & 0xFF:X2},0x{(rawdata_size + 4 & 0xFF00) >> 8:X2},0x00,0x00,0x{selectmode:X2},0x{0:X2},0x{sub_cmd[0]:X2},0x{sub_cmd[1]:X2},0x" + BitConverter.ToString(tmpData.ToArray()).Replace("-", ",0x");//initial for fixed data length
                BLOCK_NUM++;
                _Packet[BLOCK_NUM, 0] = CMD_Type.InterruptIn.ToString();
                _Packet[BLOCK_NUM, 1] = m_MethodClass.ReturnDataFormat(2, selectmode, 0x01, Command.enum_STATUS.HID_ACK);
                BLOCK_NUM++;

                // The wait-ack flag is set before the script runs so that an ACK arriving during
                // SrciptAction is not missed by WaitAck.
                SetWaitAckFlag();
                m_MethodClass.SrciptAction(BLOCK_NUM, _Packet);
                MyTool.ClearBuff(ref BLOCK_NUM, ref _Packet, "");

                bool bStatus = WaitAck(3000, ref errMessage);
                if (bStatus == false)
                {
                    int iTimeout_ms_2 = 3;
                    if (PollingBusy(iTimeout_ms_2, 1000, false) == false)
                    {
                        errMessage += $"Polling busy Time Out!!\n";
                        return false;
                    }
                }
            }
            else
            {
                KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> key = StaticVar.lsMain_USBDevInfo[this.m_iSelectedDev].Dev_Item_Tag.First((KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> x) =>
                    rawdata_size < x.Value.I2C_Buff_Size);
                // The I2C path uses 63 bytes as the switch to the long 0xA4 form, and the length
                // again counts the 4 header bytes before the data.
                if (rawdata_size > 63)
                {
                    _Packet[BLOCK_NUM, 0] = CMD_Type.Send.ToString();
                    _Packet[BLOCK_NUM, 1] = $"0x{(byte)key.Key:X2},0xA4,0x{rawdata_size + 4 & 0xFF:X2},0x{(rawdata_size + 4 & 0xFF00) >> 8:X2},0x00,0x00,0x{selectmode:X2},0x{0:X2},0x{sub_cmd[0]:X2},0x{sub_cmd[1]:X2}," + string.Join(",", tmpData.Select(x => $"0x{x:X2}").ToArray());//initial for fixed data length
                }
                else
                {
                    _Packet[BLOCK_NUM, 0] = CMD_Type.Send.ToString();
                    _Packet[BLOCK_NUM, 1] = $"0x{0x03:X2},0xA3,0x{rawdata_size + 4:X2},0x00,0x{selectmode:X2},0x{0:X2},0x{sub_cmd[0]:X2},0x{sub_cmd[1]:X2}," + string.Join(",", tmpData.Select(x => $"0x{x:X2}").ToArray());
                }
                BLOCK_NUM++;
                m_MethodClass.SrciptAction(BLOCK_NUM, _Packet);
                MyTool.ClearBuff(ref BLOCK_NUM, ref _Packet, "");
                // The fixed 100 ms pause comes after the send and before the interrupt wait
                // starts.
                MyTool.Delay_ms(100);

                //INT Blocking
                int iTimeout_ms = 3000;
                if (Wait_INT_Even(ref iTimeout_ms, false) == false)
                {
                    int iTimeout_ms_2 = 3;
                    if (PollingBusy(iTimeout_ms_2, 1000, false) == false)
                    {
                        errMessage += $"Polling busy Time Out!!\n";
                        LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                        SetBridge_INT_Status_API(GPIO_PIN_TYPE.TRI_STATE);
                        return false;
                    }
                }
                SetBridge_INT_Status_API(GPIO_PIN_TYPE.TRI_STATE);
            }
            return true;
        }
        #region Local Function
        /// <summary>
        /// Reads short-test data for one axis in chunks. The axis is chosen from ShortDataType:
        /// text containing X uses iAA_X * 2 bytes, otherwise text containing Y uses iAA_Y * 2, and
        /// any other text leaves 0. Each round re-sends the F2 request and waits for the interrupt,
        /// and the call returns silently on a force stop or when both waits fail.
        /// </summary>
        private void vfGetShort_Data_I2C(string ShortDataType)
        {
            REPORT_ID REPORTID = (REPORT_ID)5;
            int iMaxDataSize_1024 = (int)LocalVariable.iFW_PrePacketSize;
            int cmd_F2 = 0xF2;
            int b = 0;

            string iAA_Type = ShortDataType;
            if (iAA_Type.ToUpper().Contains("X"))
            {
                b += LocalVariable.Var_Multi.DevPanelInfo.iAA_X * 2;
            }
            else if (iAA_Type.ToUpper().Contains("Y"))
            {
                b += LocalVariable.Var_Multi.DevPanelInfo.iAA_Y * 2;
            }

            int index = 0;    //CMD count
            string[,] strData = new string[20, 2];

            int iMutual_Points = b;
            bool flag = true;
            do
            {
                if (LocalVariable.Var_Multi.bForceStopCDC)
                    return;
                Start_ListenInterrupt_API(enInt_InDataType.mutual);
                m_MethodClass.Set_CDC_RawData_F2(DEV_INTERFACE_TYPE.I2C);
                // As with key data, a partial chunk gets 6 bytes added and the decoder is given
                // that length minus 1. 80 X bytes give a read of 86 and a decoder value of 85.
                int iPreData_ArrayLen = iMutual_Points > iMaxDataSize_1024 ? iMaxDataSize_1024 : iMutual_Points;
                if (iPreData_ArrayLen < iMaxDataSize_1024)
                    iPreData_ArrayLen += 6;
                int iTimeout_ms = this.iINT_Timeout;
                int iTimeout_ms_2 = 100;
                bool flag2 = Wait_INT_Even(ref iTimeout_ms, false);
                if (flag2 == false)
                {
                    flag2 = PollingBusy(iTimeout_ms_2, 10, true);
                }
                if (flag2 == false)
                {
                    return;
                }

                strData[index, 0] = CMD_Type.Read.ToString();
                strData[index, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                    REPORT_ID._0X03, Head_0XA.BridgeLong_0xA4, PACKET_CMD_Sub.ModeB_Byte0, PACKET_CMD_Sub.ModeB_Byte1, iPreData_ArrayLen & 0xFF, (iPreData_ArrayLen & 0xFF00) >> 8, cmd_F2);

                index++;

                strData[index, 0] = CMD_Type.InterruptIn.ToString();
                strData[index, 1] = m_MethodClass.ReturnDataFormat(0, REPORTID, cmd_F2) + string.Format(DecodeFormat.CDC_ShortRawData.Format, iPreData_ArrayLen - 1, iAA_Type);
                index++;

                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_SHORT;
                m_MethodClass.SrciptAction(index, strData);
                MyTool.ClearBuff(ref index, ref strData, "");
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.NON;

                // The 6 added bytes are removed before subtracting, so the 80-byte example ends
                // after one round. With 0 bytes the do-while still makes one round and then stops
                // at -6.
                iMutual_Points -= iPreData_ArrayLen - 6;
                flag = (iMutual_Points > 0);
            } while (flag);
        }
        #endregion
        #region 用以設定 DAC, Reference Capacitance
        /// <summary>
        /// Starts the charge-curve setup by sending all-node initial command 0x1F as a Read. It
        /// allows up to 60000 ms for the interrupt and then PollingBusy(100, 100, true); a timeout
        /// clears bRunningStatus.
        /// </summary>
        public override bool Set_CurveCDC(ref string strErrCode)
        {
            strErrCode = "";
            SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE);  //1. INIT INT
            Start_ListenInterrupt_API(enInt_InDataType.mutual);
            m_MethodClass.Set_AllNodeInitial(new int[]{
                0x1F
            }, CMD_Type.Read);
            int iTimeout_ms = 60000;
            if (Wait_INT_Even(ref iTimeout_ms, false) == false)   //60 sec
            {
                int iTimeout_ms_2 = 100;
                if (PollingBusy(iTimeout_ms_2, 100, true) == false)
                {
                    LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                    strErrCode += $"(Set_CurveCDC) {iTimeout_ms_2 * 10}ms Time Out\r\n)";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads charge-curve data in chunks of 18-byte steps. For each chunk it sends the 0xA3 F2
        /// request, waits for the interrupt and then reads. It then waits for FW_MaxSteps_OriData
        /// to grow before moving on, and returns false on a busy timeout or when no new data
        /// arrives.
        /// </summary>
        public override bool Get_CurvRawData(int iOneFrameNodes, ref string strErrCode)
        {
            int iMaxDataSize_1024 = (int)LocalVariable.iFW_PrePacketSize;
            // The report must hold a full packet plus 7 bytes with one byte to spare; First throws
            // if none does.
            KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> key = StaticVar.lsMain_USBDevInfo[this.m_iSelectedDev].Dev_Item_Tag.First((KeyValuePair<REPORT_ID, DEV_FEATURE_DESCRIPT> x) => iMaxDataSize_1024 + 7 <= x.Value.I2C_Buff_Size - 1);
            int iODN = 0x01;
            int cmd = 0xF2;
            strErrCode = "";
            int index = 0;  //CMD count
            string[,] strData = new string[20, 2];

            // Each node is two bytes, so 100 nodes give 200 bytes to read.
            int _MutualTmp = iOneFrameNodes * 2;

            bool flag = true;
            bool flag_42 = true;
            do
            {
                // A full chunk is the packet size, and a last chunk is the remainder plus 5. 200
                // bytes give 205, so tt = 205 / 18 = 11 steps.
                int packet_length = _MutualTmp > iMaxDataSize_1024 ? iMaxDataSize_1024 : _MutualTmp + 5;
                int tt = packet_length / 18;

                SetBridge_INT_Status_API(GPIO_PIN_TYPE.FALLING_EDGE);
                Start_ListenInterrupt_API(enInt_InDataType.mutual);
                int iTimeout_ms = 5000;
                int iTimeout_ms_2 = 100;
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CHARGE_CURVE;

                strData[index, 0] = CMD_Type.Send.ToString();
                strData[index, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, (Head_0XA)0xA3, iODN, 0x00, cmd);
                index++;
                m_MethodClass.SrciptAction(index, strData);
                MyTool.ClearBuff(ref index, ref strData, "");

                bool gg = Wait_INT_Even(ref iTimeout_ms, false);
                // The pin is tri-stated right after the wait, whatever its result, and is armed
                // again at the start of the next chunk.
                SetBridge_INT_Status_API(GPIO_PIN_TYPE.TRI_STATE);
                if (gg == false && !PollingBusy(iTimeout_ms_2, 10, true)) //INT Blocking
                {
                    strErrCode += $"PollingBusy {iTimeout_ms_2 * 10}ms Timeout.";
                    return false;
                }
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CHARGE_CURVE;

                strData[index, 0] = CMD_Type.Read.ToString();
                strData[index, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                    REPORT_ID._0X03, Head_0XA.BridgeLong_0xA4, PACKET_CMD_Sub.ModeB_Byte0, PACKET_CMD_Sub.ModeB_Byte1, packet_length & 0xFF, (packet_length & 0xFF00) >> 8, cmd);
                index++;

                strData[index, 0] = CMD_Type.InterruptIn.ToString();
                strData[index, 1] = m_MethodClass.ReturnDataFormat(0, key.Key, cmd) + string.Format("DATA_START,{0}:DATA_RANGE,{1}:STEP_COUNTS,{2}", 6, packet_length, tt);
                index++;
                // The count before the read lets the loop below detect whether decoding added new
                // entries.
                int original_count = LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData.Count;
                m_MethodClass.SrciptAction(index, strData);
                MyTool.ClearBuff(ref index, ref strData, "");
                // The pre-decrement allows 9 checks of about 10 ms each; if the count has still
                // not grown, the error is recorded and the outer loop stops.
                int timeout_check_count = 10;
                int current_count = LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData.Count;
                do
                {
                    MyTool.Delay_ms(10);
                    if (--timeout_check_count == 0)
                    {
                        strErrCode += $"I2C Get F2 Data timeout\r\n";
                        flag_42 = false;
                        break;
                    }
                    current_count = LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData.Count;
                } while (current_count <= original_count);
                LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.NON;
                if (flag_42 == false)
                    break;
                // Whole steps are subtracted. In the 100-node example, 200 - 11 * 18 = 2 and 2 + 5
                // < 18 ends the loop. 600 nodes read 1024 (56 steps) and then 197 (10 steps),
                // leaving 12.
                _MutualTmp -= tt * 18;
                flag = (_MutualTmp + 5 >= 18);
            } while (flag);

            return flag_42;
        }
        #endregion
    }
}
