/*
 * Drives a touch controller behind an I2C bridge through the V3 command flow. It switches the
 * device into bootloader mode and back to application mode, checking each switch with
 * CheckDevMode. It reads mutual, self and key capacitance data in packets, writes firmware chunks
 * and checks painting reports. Most methods fill a two-column string table, one row per step
 * holding the command type and the formatted command text, and pass it with its row count to
 * m_MethodClass.SrciptAction to run. Data reads set the shared decode type before running a script
 * and reset it to NULL afterwards, and they turn ack mode off, turning it back on only when the
 * bridge settings enable it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using CommonExt;
using CyveNex;

namespace FuncMethodCmd.CommandFlow
{
    /// <summary>
    /// I2C variant of the V3 flow; it overrides the base class hooks for mode switching, CDC reads,
    /// painting decode and block writes.
    /// </summary>
    public class FlowClass_V3_I2C : FlowClass_V3_COM
    {
        /// <summary>
        /// Wait after the soft reset of a mode switch (the reset timing tRSP of the TP).
        /// </summary>
        protected int m_wait_after_softreset = 1100;
        /// <summary>
        /// WM_FWTOOL parameters of the V3 firmware tool: the step, then its state.
        /// </summary>
        private static readonly IntPtr Pro_initialize = (IntPtr)1;
        /// <summary>
        /// Sent as the state, with Pro_initialize as the step, after a successful switch to
        /// bootloader mode; BL_section_Fail replaces it once every attempt has failed.
        /// </summary>
        private static readonly IntPtr BL_section = (IntPtr)1;
        private static readonly IntPtr BL_section_Fail = (IntPtr)2;
        #region -Function Method-

        /// <summary>
        /// Stores the device index, the method class, its LocalVariable and the HID API in the
        /// inherited fields that every method here reads; m_iSelectedDev indexes
        /// StaticVar.lsMain_USBDevInfo in key reads and block writes.
        /// </summary>
        public FlowClass_V3_I2C(int inIndex, HID_API _HidAPI, ref MethodClass _MethodClass)
            : base(inIndex, _HidAPI, ref _MethodClass)
        {
            m_iSelectedDev = inIndex;
            m_MethodClass = _MethodClass;
            LocalVariable = _MethodClass.LocalVariable;
            m_HID_API = _HidAPI;
        }
        //This function intents to enter Update mode.
        public override bool BeginProgram(ref string strmessage)
        {
            // The bridge is reset before anything else, even when the firmware format check then
            // fails.
            BridgeModeReset();

            // A bad firmware format returns false before the device mode is touched.
            if (!vbCheckFWFormat(ref strmessage))
                return false;

            FW_MODE m_FW_Mode = FW_MODE.BL_MODE;

            // A device already in bootloader mode succeeds at once, with no switch and no
            // messages.
            if (CheckDevMode(m_FW_Mode)) return true;

            int iCount = 0;
            bool isEn = false;
            // Up to five attempts. An accepted switch is followed by the soft-reset wait,
            // disabling engineer mode, the bootloader I2C config, a 100 ms wait and a mode check.
            // A switch that returns false only costs the 10 ms delay and one attempt.
            while (iCount < 5)
            {
                if (Switch_FW_Mode(m_FW_Mode, ref strmessage))
                {
                    //Update FW step up = > start to burn
                    if (StaticVar._ITSTool_Var.Equals(enMode.ITSTOOL_V3))
                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.WM_FWTOOL, Pro_initialize, BL_section);
                    // Commands sent before the controller has finished its soft reset could not be
                    // answered, so the I2C setup waits m_wait_after_softreset, 1100 ms by default.
                    MyTool.Delay_ms(m_wait_after_softreset);
                    m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);
                    // Bootloader variant of the I2C config; EndProgram uses vfSetI2CAddConfig0 for
                    // application mode.
                    m_MethodClass.vfSetI2CAddConfig0ForBLMode(Command.Bridge_CMD.Key_I2C_Config_00, Command.I2C_TRIGER_CONFIG.LowLevel_Trigger);
                    m_MethodClass.Set_Delay_ms(100);
                    if (CheckDevMode(m_FW_Mode))
                    {
                        isEn = true;
                        break;
                    }
                    else
                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.WM_Add_String, IntPtr.Zero, " Switching to BL mode try again\r\n");
                }
                MyTool.Delay_ms(10);
                iCount++;
            }

            // After five failed attempts the V3 tool gets the wanted mode as its last message and
            // the fail state on the upgrade form; other tools only log a warning.
            if (!isEn)
            {
                if (StaticVar._ITSTool_Var.Equals(enMode.ITSTOOL_V3))
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_Last_Message, IntPtr.Zero, (IntPtr)(long)m_FW_Mode);
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.WM_FWTOOL, Pro_initialize, BL_section_Fail);
                }
                else
                    StaticVar.LogWrite(ConsoleLogType.Warning, "Switching to BL mode was a failed\r\n");
            }

            return isEn;
        }
        //This function intents to exit Update mode.
        public override bool EndProgram(ref string strmessage)
        {
            // The switch to application mode is tried at most twice, and the second call is made
            // only when the first returns false.
            FW_MODE m_FW_Mode = FW_MODE.AP_MODE;
            //部分Contatact Garbage FW,接收Reset指令後，IC會晚個500ms才開始Reset.
            //為了避免FW Upgrade與Reset指令在FW Reset前通訊,會跳出BL_return_fail.
            //所以先送reset後,在等待1Sec後再進行FW_Mode check,看是否已進入AP_Mode.
            if (Switch_FW_Mode(m_FW_Mode, ref strmessage) == false)
            {
                //For some of FW can't reponse Reset FW_Mode command.add workaround.
                if (Switch_FW_Mode(m_FW_Mode, ref strmessage) == false)
                {
                    if (StaticVar._ITSTool_Var.Equals(enMode.ITSTOOL_V3))
                    {
                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_Last_Message, IntPtr.Zero, (IntPtr)(long)m_FW_Mode);
                    }
                    else
                        StaticVar.LogWrite(ConsoleLogType.Warning, "Switching to {0} was failure\r\n", ((FW_MODE)m_FW_Mode).ToString());
                    // Both switch calls failed, so no mode check is made.
                    return false;
                }
            }
            else
            {
                // The 300 ms settle delay follows only a first-try success; a success on the retry
                // goes straight on.
                MyTool.Delay_ms(300);
            }
            // With bridge hardware reset enabled, a pin reset via ResetByEn(5) is bracketed by
            // one-second delays.
            if (LocalVariable.VarSenTest_Multi.bBridge_HW_Reset)
            {
                m_MethodClass.Set_Delay_ms(1000);
                ResetByEn(5);
                m_MethodClass.Set_Delay_ms(1000);
            }

            m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);
            m_MethodClass.vfSetI2CAddConfig0(Command.Bridge_CMD.Key_I2C_Config_00, Command.I2C_TRIGER_CONFIG.LowLevel_Trigger);
            m_MethodClass.Set_Delay_ms(100);
            // The result comes only from this final mode check, not from the switch calls.
            return CheckDevMode(m_FW_Mode);
        }
        protected override bool Get_MutualData_API(ref string strErrCode, bool IsNeedShowUI)
        {
            // The mutual CDC type chosen now decides the decode type used once the data has been
            // read.
            V3_CDC_MODE_Define.CDC_Type_Mutual DataType = LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.Mutual_CDC_Name;
            // Ack mode stays off for the whole read and is turned back on at the end only if the
            // bridge settings enable it.
            m_MethodClass.Switch_AckMode(false);
            strErrCode = "";
            bool isPass = true;
            // All nodes are initialised with the mutual parameters; the device must then clear its
            // busy state before any data is read.
            m_MethodClass.Set_AllNodeInitial(LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual, CMD_Type.Read_Back);
            //Polling busy
            int g_iPollingBusyRetryCnt = 1000;
            // Allows 1000 busy polls, against only 10 for the self read.
            isPass &= PollingBusy(g_iPollingBusyRetryCnt, 10, true);
            if (isPass == false)
            {
                // A timeout clears the running status; if CDC was force-stopped, strErrCode stays
                // empty instead of reporting a timeout.
                LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                if (!LocalVariable.Var_Multi.bForceStopCDC)
                {
                    strErrCode = "[Mutual] Check Busy State Time Out";
                }
            }
            else
            {
                //== Stop ListenInterrupt, 取得資料 ==
                m_MethodClass.Stop_ListenInterrupt();

                //== Get DiagnosticData & ProcessData ==
                string[,] Main_sTxRxDiagnosticMode = new string[1000, 2];
                // GetRawData_Mutual appends two rows per packet from row 0 and leaves the final
                // row count here.
                int iTmpCMDLen = 0;
                GetRawData_Mutual(ref iTmpCMDLen, ref Main_sTxRxDiagnosticMode, (int)LocalVariable.iFW_PrePacketSize, IsNeedShowUI);

                // If CDC was force-stopped while the script was being built, the script is not
                // run.
                if (!LocalVariable.Var_Multi.bForceStopCDC)
                {
                    // AutoPeakDelAA_2 data is decoded as MUTUAL_JUNGLE_IC, every other mutual type
                    // as CDC_mutual.
                    if (DataType.Equals(V3_CDC_MODE_Define.CDC_Type_Mutual.AutoPeakDelAA_2))
                        LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.MUTUAL_JUNGLE_IC;
                    else
                        LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_mutual;
                    m_MethodClass.SrciptAction(iTmpCMDLen, Main_sTxRxDiagnosticMode);
                    LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.NULL;
                }
            }
            if (LocalVariable.BriSettings_Var.bAckModeIsEn) m_MethodClass.Switch_AckMode(true);
            return isPass;
        }
        protected override bool Get_SelfData_API(ref string strErrCode)
        {
            // Same ack-mode handling as the mutual read.
            m_MethodClass.Switch_AckMode(false);
            strErrCode = "";

            m_MethodClass.Set_AllNodeInitial(LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Self, CMD_Type.Read_Back);
            // Only 10 busy polls are allowed here.
            int g_iPollingBusyRetryCnt = 10;

            if (!PollingBusy(g_iPollingBusyRetryCnt, 10, true))
            {
                LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                if (!LocalVariable.Var_Multi.bForceStopCDC)
                {
                    strErrCode = "[Self] Check Busy State Time Out";
                }
                return false;
            }

            // GetRawData_Self builds and runs its own script, using the firmware packet size as
            // its per-packet length.
            this.GetRawData_Self((int)LocalVariable.iFW_PrePacketSize);
            if (LocalVariable.BriSettings_Var.bAckModeIsEn) m_MethodClass.Switch_AckMode(true);
            return true;
        }
        protected override bool Get_ShortData_API(ref string strErrCode)
        {
            // Short-data reading is left to Get_ShortData_Main; this override only turns ack mode
            // off around it.
            m_MethodClass.Switch_AckMode(false);
            bool isPass = Get_ShortData_Main(ref strErrCode);

            if (LocalVariable.BriSettings_Var.bAckModeIsEn) m_MethodClass.Switch_AckMode(true);
            return isPass;
        }

        /// <summary>
        /// Appends a single send row and a single read row for the key data. The packet count goes
        /// out only as DecodeCuts in the read format.
        /// </summary>
        public override void GetRawData_Key(enCDC_DecodeType _CDC_Type, ref int inCMDLen, ref string[,] strData)
        {
            int iTmpPacketSize = 32;
            int iKeyCount = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts * 2;
            int iTotalPack = 0;
            int iCDCInitialVlue = 232;
            // Ceiling division by the 32-byte packet; for example 20 keys give iKeyCount 40, so
            // 40/32 = 1 plus 1 for the remainder, which makes 2 packets with iPackDataCount 32.
            iTotalPack = (iKeyCount / iTmpPacketSize);
            iTotalPack += ((iKeyCount % iTmpPacketSize).Equals(0) ? 0 : 1);
            int iPackDataCount = (iKeyCount > iTmpPacketSize) ? iTmpPacketSize : iKeyCount;
            // Evaluates to 1, the same offset as the first packet of the mutual and self reads.
            int iPackOffset = (1 + 0) + 0;

            strData[inCMDLen, 0] = CMD_Type.Send.ToString();
            strData[inCMDLen, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                REPORT_ID._0X08
                , Head_0XA.IC_0xA3
                , iPackOffset
                , iPackDataCount + 2
                , iCDCInitialVlue);
            inCMDLen++;
            strData[inCMDLen, 0] = CMD_Type.Read.ToString();
            strData[inCMDLen, 1] = m_MethodClass.ReturnDataFormat(2
                 , iCDCInitialVlue
                 , iPackDataCount + 2
                 , "Header"
                 , "Index"
                 , "START_BYTE")
            + String.Format("DATA_Resolution_Mutual,{0}:CDC_Signed_Mutual,{1}:DecodeCuts,{2}:stDeviceType,{3}"
            , LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual
            , LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.CDC_Signed_Mutual
            , iTotalPack
            , StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType);
            // Two rows are appended in all, so inCMDLen has advanced by 2.
            inCMDLen++;
        }


        /// <summary>
        /// Get Mutual type CDC Data
        /// </summary>
        public override void GetRawData_Mutual(ref int inCMDLen, ref string[,] strData, int SetParameter, bool IsNeedShowUI)
        {
            bool isShowKey = false;
            int iCDCInitialVlue = 230;

            // Key points are added to the mutual total only for AutoPeakDelAA_2 without UI, and
            // only when the panel has keys in a hardware key mode.
            if ((V3_CDC_MODE_Define.CDC_Type_Mutual.AutoPeakDelAA_2).Equals(LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.Mutual_CDC_Name) && !IsNeedShowUI)
            {
                isShowKey = (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts > 0 &&
                LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode)) ? true : false;
            }

            int TotalSize = isShowKey ?
                LocalVariable.Var_Multi.DevPanelInfo.iAA_Mutual_Points + LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts
                : LocalVariable.Var_Multi.DevPanelInfo.iAA_Mutual_Points;

            // Two bytes of each packet are reserved, and 16-bit data halves the count of points
            // that fit. SetParameter must exceed 2, or 3 for 16-bit data, or the modulo below
            // divides by zero.
            int DataMaxSize = SetParameter - 2;
            if (LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual == V3_CDC_MODE_Define._DATA_Resolution._16_BITS)
            {
                DataMaxSize = DataMaxSize / 2;
            }
            // Worked case: SetParameter 64 with 16-bit data gives 31 points per packet. A
            // TotalSize of 100 gives 100/31 = 3 remainder 7, so 4 packets: three of 62 bytes and a
            // last one of 7*2 = 14 bytes.
            int makeUpBase = TotalSize % DataMaxSize == 0 ? 0 : 1;
            int iTotalPack = (TotalSize / DataMaxSize) + makeUpBase;
            int iPackDataCount = 0;
            int iPackOffset = 0;
            for (int i = 0; i < iTotalPack; i++)
            {
                //most packet use maximum data count.if the last packet,use remainder and recalc data size.
                if (i == (iTotalPack - 1))
                {
                    int Total = TotalSize - (i * DataMaxSize);
                    iPackDataCount = (LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual.Equals(V3_CDC_MODE_Define._DATA_Resolution._16_BITS)) ? Total * 2 : Total;
                }
                else
                {
                    iPackDataCount = (LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual.Equals(V3_CDC_MODE_Define._DATA_Resolution._16_BITS)) ? DataMaxSize * 2 : DataMaxSize;
                }

                // Only the first packet carries offset 1, and later packets carry 0.
                iPackOffset = ((i).Equals(0)) ? 0x01 : 0x00;
                //UpdateCDCInit
                strData[inCMDLen, 0] = CMD_Type.Send.ToString();
                // Requests the packet's data bytes plus the two reserved bytes.
                strData[inCMDLen, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                     REPORT_ID._0X08
                    , 0xA3
                    , iPackOffset
                    , iPackDataCount + 2
                    , iCDCInitialVlue);
                inCMDLen++;

                //Send_Script_And_Receive_Data
                if (LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE == enDECODE_TYPE.MUTUAL_JUNGLE_IC
                    || (V3_CDC_MODE_Define.CDC_Type_Mutual.AutoPeakDelAA_2).Equals(LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.Mutual_CDC_Name))
                {
                    // The Volt field is the last mutual node-init parameter, so that array must
                    // not be empty on this path.
                    int iAACount = LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual.Length;
                    int iAAFinalVlue = LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual[iAACount - 1];
                    strData[inCMDLen, 0] = CMD_Type.Read.ToString();
                    strData[inCMDLen, 1] = m_MethodClass.ReturnDataFormat(2
                        , iCDCInitialVlue
                        , iPackDataCount + 2
                        , "ADDR_Y"
                        , "ADDR_X"
                        , "STARTBYTE_6")
                    + String.Format("DATA_Resolution_Mutual,{0}:CDC_Signed_Mutual,{1}:Volt,{2}",
                        LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual,
                        LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.CDC_Signed_Mutual,
                        iAAFinalVlue);
                    inCMDLen++;
                }
                else
                {
                    strData[inCMDLen, 0] = CMD_Type.Read.ToString();
                    strData[inCMDLen, 1] = m_MethodClass.ReturnDataFormat(2
                        , iCDCInitialVlue
                        , iPackDataCount + 2
                        , "ADDR_Y"
                        , "ADDR_X"
                        , "STARTBYTE_6")
                    + String.Format("DATA_Resolution_Mutual,{0}:CDC_Signed_Mutual,{1}",
                        LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual,
                        LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.CDC_Signed_Mutual);
                    inCMDLen++;
                }
            }
        }
        /// <summary>
        /// Get Self type CDC Data
        /// </summary>
        public override void GetRawData_Self(int DataMaxSize)
        {
            // The self read builds and runs its own 1000-row table instead of appending to a
            // caller's.
            string[,] sTxRxDiagnosticMode = new string[1000, 2];
            int iCmdCount = 0;
            int iSelfChannel = LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X + LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_Y;
            int iTotalPack = 0;
            int iPackOffset = 0;
            int iCDCInitialVlue = 230;

            // Packets are counted in bytes over the X plus Y channels, rounded up. For example, 50
            // channels at 16 bits with DataMaxSize 64 give 100/62 = 1 remainder 38, which makes 2
            // packets.
            if (LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Self == V3_CDC_MODE_Define._DATA_Resolution._16_BITS)
            {
                iTotalPack = iSelfChannel * 2 / (int)(DataMaxSize - 2);
                iTotalPack += (iSelfChannel * 2 % (int)(DataMaxSize - 2)).Equals(0) ? 0 : 1;
            }
            else//8bit
            {
                iTotalPack = iSelfChannel / (int)(DataMaxSize - 2);
                iTotalPack += (iSelfChannel % (int)(DataMaxSize - 2)).Equals(0) ? 0 : 1;
            }


            for (int i = 0; i < iTotalPack; i++)
            {
                //UpdateCDCInit
                iPackOffset = ((i).Equals(0)) ? 0x01 : 0x00;

                // Unlike the mutual read, every packet requests the full DataMaxSize, including
                // the last.
                sTxRxDiagnosticMode[iCmdCount, 0] = CMD_Type.Send.ToString();
                sTxRxDiagnosticMode[iCmdCount, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                     REPORT_ID._0X08
                    , Head_0XA.IC_0xA3
                    , iPackOffset
                    , DataMaxSize
                    , iCDCInitialVlue);
                iCmdCount++;

                //Send_Script_And_Receive_Data
                sTxRxDiagnosticMode[iCmdCount, 0] = CMD_Type.Read.ToString();
                sTxRxDiagnosticMode[iCmdCount, 1] = m_MethodClass.ReturnDataFormat(2
                    , iCDCInitialVlue
                    , DataMaxSize
                    , "ADDR_Y"
                    , "ADDR_X"
                    , "STARTBYTE_6")
                + String.Format("DATA_Resolution_Self,{0}:CDC_Signed_Self,{1}",
                    LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Self,
                    LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.CDC_Signed_Self);
                iCmdCount++;
            }
            //Send Script and Recevice Data
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_self;
            // Runs with decode type CDC_self, and the decode type is reset straight after.
            m_MethodClass.SrciptAction(iCmdCount, sTxRxDiagnosticMode);
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.NULL;

        }

        public override bool PaintTool_InitInterface()
        {
            // Resets the bridge, then disables engineer mode and re-enables it with the HWReset
            // pin type; it always returns true.
            BridgeModeReset();
            m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);
            m_MethodClass.SetEngineerMode(Command._SWITCH.En, GPIO_PIN_TYPE.HWReset);

            return true;
        }
        public override void TP_BackToNormal(bool bBridgePowerOff)
        {
            // Nothing is sent when no device is listed.
            if (StaticVar.lsMain_USBDevInfo.Length <= 0)
                return;

            // Test mode is disabled before engineer mode, and bridge power is cut last and only on
            // request.
            m_MethodClass.SetTestMode(Command._SWITCH.Dis);
            m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);
            if (bBridgePowerOff)
                m_MethodClass.SetBridgePwr_Dis();
        }
        public override bool vfDecodePainting(byte[] pBuffer, enPaintingCount PaintCount, bool bUpdateInfo = true)
        {
            // Only 64-byte reports that start with REPORT_ID._0X08, 0xA3 and 0x10 are decoded. The
            // common decoder gets the whole buffer, the bytes from index 4 on, and byte 35.
            if (pBuffer.Length != 64)
            {
                return false;
            }
            if (pBuffer[0] != (byte)REPORT_ID._0X08 || pBuffer[1] != 0xA3 || pBuffer[2] != 0x10)
            {
                return false;
            }
            return vfDecodePainting_COM(pBuffer, pBuffer.Skip(4).ToArray(), pBuffer[35], PaintCount);
        }

        /// <summary>
        /// Sends one chunk of OneBlockData from iLastDataAddress as a single-row script and returns
        /// the size actually sent through iSendPackSize.
        /// </summary>
        public override bool WriteData(byte[] OneBlockData, int iLastDataAddress, int iDataSize, ref int iSendPackSize)
        {
            int iTmpDataCnt = 0;
            string[,] TmpScript = new string[20, 2];
            //if last data addr plus send size over OneBlockData Length.=>use remain data.
            int remainData = OneBlockData.Length - iLastDataAddress;
            // The chunk is the smaller of the remaining and requested sizes; for example, with a
            // 1000-byte block, address 960 and iDataSize 64, it sends 40 bytes.
            iSendPackSize = (remainData < iDataSize) ? remainData : iDataSize;

            List<byte> RealData = new List<byte>();
            // GetRange throws if iLastDataAddress lies past the end of the block.
            RealData = OneBlockData.ToList().GetRange(iLastDataAddress, iSendPackSize);
            //If sendData great than 63,need to change i2C data report ID.to Bigdata report ID.
            if (iSendPackSize > 0x3F)
            {
                // Chunks over 63 bytes use the report ID of the first device tag whose
                // I2C_Buff_Size exceeds the chunk size; First throws when no tag is large enough.
                var g_iTmpSize = iSendPackSize;
                var i2CBufsizeTag = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag.First(x => g_iTmpSize < x.Value.I2C_Buff_Size);

                TmpScript[iTmpDataCnt, 0] = CMD_Type.Send.ToString();
                // The length is chunk size plus one, split low byte first; for example, 100 bytes
                // give 0x65,0x00. The chunk bytes follow as a comma-separated 0x list.
                TmpScript[iTmpDataCnt, 1] = String.Format("0x{0:X2},0xA4,0x{1:X2},0x{2:X2},0x00,0x00,0x{3:X2},0x{4}",
                        (byte)i2CBufsizeTag.Key//PackID
                        , (iSendPackSize + 1) & 0xFF
                        , ((iSendPackSize + 1) & 0xFF00) >> 8
                        , (byte)CommonExt.Head_0XA.I2C_DIFF_W_ADDR_MODE//0xC3//W_CMD
                        , BitConverter.ToString(RealData.ToArray()).Replace("-", ",0x"));
            }
            else
            {
                TmpScript[iTmpDataCnt, 0] = CMD_Type.Send.ToString();
                // Chunks of up to 63 bytes use a fixed header with a single length byte, again
                // chunk size plus one.
                TmpScript[iTmpDataCnt, 1] = String.Format("0x03,0xA3,0x{0:X2},0x00,0x{1:X2},0x{2}",
                        (iSendPackSize + 1)
                        , (byte)CommonExt.Head_0XA.I2C_DIFF_W_ADDR_MODE//0xC3//W_CMD
                        , BitConverter.ToString(RealData.ToArray()).Replace("-", ",0x"));
            }
            iTmpDataCnt++;
            // The write succeeds or fails with the script run.
            return m_MethodClass.SrciptAction(iTmpDataCnt, TmpScript);
        }


        public override bool Get_Checksum_C7_API(int iDelay, out string returnStrData)
        {
            // Delegates to the method class with the same delay and output string.
            return m_MethodClass.Get_Checksum_C7(iDelay, out returnStrData);
        }
        #endregion

    }

}
