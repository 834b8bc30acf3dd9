/*
 * Switches a HID-connected device between bootloader and application firmware around a download,
 * writes firmware blocks, and reads mutual, self and key raw data by building rows of script text
 * and running them through MethodClass.SrciptAction. BeginProgram switches to BL mode, WriteData
 * sends each block, and EndProgram switches back to AP mode. Both switches hold the shared
 * _ManualEnumUSB mutex while they switch and re-enumerate USB, and they tell the main form that
 * the device is in use. The raw-data reads send node-initial parameters, poll busy, start
 * interrupt listening, build rows with the GetRawData_* methods, and set the decode type in
 * VarThread_Multi for the length of the run. State is shared through LocalVariable, taken from the
 * MethodClass, and through StaticVar globals. Under MPAPTool, EndProgram needs the Run status that
 * BeginProgram sets.
 */
using CyveNex;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CommonExt;

namespace FuncMethodCmd.CommandFlow
{
    /// <summary>
    /// HID form of the V3 COM flow. It overrides the programming, raw-data, painting and
    /// block-write steps and reuses base helpers such as Switch_FW_Mode, CheckDevMode, PollingBusy,
    /// ManualEnumUSB and vfDecodePainting_COM.
    /// </summary>
    public class FlowClass_V3_HID : FlowClass_V3_COM
    {
        /// <summary>
        /// Carries the script result out of GetRawData_Self, which returns void. Get_SelfData_API
        /// resets it to true before each call and reads it afterwards, so it reflects only the
        /// latest self read.
        /// </summary>
        private bool m_bSelfScriptResult = true;

        /// <summary>
        /// Stores the device index, the method class, its LocalVariable and the HID API. Every flow
        /// step below reads per-device state through LocalVariable, which is the same object the
        /// method class uses.
        /// </summary>
        public FlowClass_V3_HID(Int32 inIndex, HID_API _HidAPI, ref MethodClass _MethodClass)
            :base(inIndex, _HidAPI, ref _MethodClass)
        {
            m_iSelectedDev = inIndex;
            m_MethodClass = _MethodClass;
            LocalVariable = _MethodClass.LocalVariable;
            m_HID_API = _HidAPI;
        }

        public override bool BeginProgram(ref string strmessage)
        {
            // A failed format check returns false before the mutex is taken, so nothing needs
            // releasing on that path.
            if (!vbCheckFWFormat(ref strmessage))//判斷dll是否含有standard mode的mcu flow
                return false;

            FW_MODE downloadMode = FW_MODE.BL_MODE;
            // A device already in bootloader mode needs no switch. Returning here also skips the
            // mutex, the USB-in-use messages and all grid updates.
            if (CheckDevMode(downloadMode))
                return true;
            // 進行USB list
            StaticVar._ManualEnumUSB.WaitOne();
            // Holds the enumeration mutex for the whole retry loop, so USB re-listing is
            // serialized across device flows. A zero lParam marks this device index as in use; the
            // matching message after the loop passes the main form handle instead.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.OP_USB_USE, (IntPtr)m_iSelectedDev, IntPtr.Zero);

            bool is_status = false;
            {
                // Up to five attempts. A failed Switch_FW_Mode sends no message and only waits 10
                // ms. A switch that succeeds but then fails enumeration or the mode check also
                // moves on to the next attempt.
                for (int i = 0; i < 5; i++)// Switch to BL
                {
                    if (Switch_FW_Mode(downloadMode, ref strmessage))
                    {
                        if (StaticVar._ITSTool_Var != enMode.ITS)
                            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.OP_GRID, (IntPtr)7, (IntPtr)(int)enFW_UpgradeStatus.Programing);

                        if (ManualEnumUSB(ref strmessage))//FW已接收完畢並且switching mode完成之後，USB會主動enum,因此要list USB device來判別device mode
                        {
                            // Run status and Master_Mode are recorded as soon as enumeration
                            // succeeds, before CheckDevMode confirms the mode. They stay set even
                            // if every later attempt fails.
                            StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus = DevStatus.Run;
                            LocalVariable.FW_Upgrade_DevStatus.Master_Mode = downloadMode;
                            // 判斷device是否進入BLUpdater mode, 進到BLMode則成功except 
                            // 經測試USB list device 有機會出現Stop Status(IDA 0xB0 = 2), 因此添加判斷條件
                            // 然後確認stop status是否到達
                            if (CheckDevMode(downloadMode))
                            {
                                // Success leaves the loop at once. is_status stays false when all
                                // five attempts end without reaching this point.
                                is_status = true;
                                break;
                            }
                            else
                                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.OP_STATUS_MSG, IntPtr.Zero, " Switching to BL mode try again\r\n");
                        }
                        else
                        {
                            if (StaticVar._ITSTool_Var == enMode.ITS)
                                StaticVar.LogWrite(ConsoleLogType.Error, "ReEnumUSB in BeginProgram() was failure\r\n");
                            else
                            {
                                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.OP_DSTATUS, IntPtr.Zero, (IntPtr)(int)downloadMode);
                                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.OP_GRID, (IntPtr)7, (IntPtr)(int)enFW_UpgradeStatus.FW_Error);
                                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.OP_STATUS_MSG, IntPtr.Zero, "Error: ReEnumUSB in BeginProgram() was failure\r\n");

                                // The retry notice is skipped on the fifth attempt (i == 4), since
                                // no attempt follows it.
                                if (i < 4)
                                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.OP_STATUS_MSG, IntPtr.Zero, " ReEnumUSB try again\r\n");
                            }
                        }
                    }
                    // 等待USB list device次數間的時間
                    MyTool.Delay_ms(10);
                }
            }
            // Hands the device back to the main form and releases the mutex on both outcomes. This
            // must pair with the WaitOne above, or later switches on other devices stay blocked.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.OP_USB_USE, (IntPtr)m_iSelectedDev, StaticVar.MainFormHandle);
            StaticVar._ManualEnumUSB.ReleaseMutex();

            // Under ITS only the log records the failure. Otherwise the main form gets the BL mode
            // status and grid row 7 is marked FW_Error.
            if (!is_status)
            {
                if (StaticVar._ITSTool_Var == enMode.ITS)
                    StaticVar.LogWrite(ConsoleLogType.Error, "Switching to BL mode was failure\r\n");
                else
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.OP_DSTATUS, IntPtr.Zero, (IntPtr)(int)downloadMode);
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.OP_GRID, (IntPtr)7, (IntPtr)(int)enFW_UpgradeStatus.FW_Error);
                }
            }
            return is_status;
        }

        /// <summary>
        /// Returns the device to application mode after a download, under the same mutex and in-use
        /// messages as BeginProgram.
        /// </summary>
        public override bool EndProgram(ref string strmessage)
        {
            // Under MPAPTool the switch back is refused unless BeginProgram marked this device
            // Run. A failed BeginProgram therefore also makes this return false.
            if (StaticVar.NowExecuteTool == enToolName.MPAPTool &&
                StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus != DevStatus.Run)
                return false;

            if (StaticVar._ITSTool_Var != enMode.ITS)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.OP_GRID, (IntPtr)7, (IntPtr)(int)enFW_UpgradeStatus.Programing);

            FW_MODE NextStatus = FW_MODE.AP_MODE;
            StaticVar._ManualEnumUSB.WaitOne();
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.OP_USB_USE, (IntPtr)m_iSelectedDev, IntPtr.Zero);

            // Starts the switch to AP mode; the result is only a partial status until enumeration
            // has run.
            bool is_status = Switch_FW_Mode(NextStatus, ref strmessage);   //Start-> Mode Switch to AP 

            // The compound & does not short-circuit, so USB is re-listed even after a failed
            // switch.
            is_status &= ManualEnumUSB(ref strmessage);

            // Master_Mode changes to AP only on success. On failure it keeps its earlier value.
            if (is_status)
                LocalVariable.FW_Upgrade_DevStatus.Master_Mode = (is_status) ? NextStatus : FW_MODE.UNKNOW_MODE;

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.OP_USB_USE, (IntPtr)m_iSelectedDev, StaticVar.MainFormHandle);
            StaticVar._ManualEnumUSB.ReleaseMutex();

            // The return value comes from a fresh CheckDevMode after the mutex is released, not
            // from is_status.
            return CheckDevMode(NextStatus);
        }

        /// <summary>
        /// Reads one mutual raw-data frame. It sends the node-initial parameters, polls busy for up
        /// to 1000 ms, builds the two-row script with GetRawData_Mutual and runs it with the
        /// matching decode type set.
        /// </summary>
        protected override bool Get_MutualData_API(ref string strErrCode, bool IsNeedShowUI)
        {
            V3_CDC_MODE_Define.CDC_Type_Mutual MutualCDCType = LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.Mutual_CDC_Name;
            bool bResult = false;

            strErrCode = "";

            m_MethodClass.Set_AllNodeInitial(LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual, CMD_Type.Send);

            // Check Busy State 時間為1000ms
            int iPollingTimeout_Ms = 1000;

            bResult = PollingBusy(iPollingTimeout_Ms);
            if (!bResult)
            {
                // A timeout clears bRunningStatus. The error text stays empty when the stop was
                // forced, so a user stop and a timeout leave different strErrCode values.
                LocalVariable.VarCDCTool_Multi.bRunningStatus = false;

                if (!LocalVariable.Var_Multi.bForceStopCDC)
                {
                    strErrCode = "[Mutual] Check Busy State Time Out";
                }
            }
            else
            {
                // Interrupt listening starts before the script is built and run. It is stopped
                // here only when the script fails.
                Start_ListenInterrupt_API(enInt_InDataType.INT_CMD);

                #region CMD
                int iCMDLen = 0;
                string[,] strData = new string[20, 2];

                // Fills strData with a PacketInfo row and an InterruptIn row and sets iCMDLen to
                // 2. The firmware packet size decides how many packets the decoder expects.
                GetRawData_Mutual(ref iCMDLen, ref strData, (int)LocalVariable.iFW_PrePacketSize, IsNeedShowUI);
                #endregion

                // GetRawData中有用到其他CDC指令, 因此判斷是否有異常中斷情況要放在Run Script之前(這會影響到後續CDC資料是否會解析到Input RawData Buffer中)
                if (!LocalVariable.Var_Multi.bForceStopCDC)
                {
                    // TF_HW_AA data is decoded as key-mode hex and every other mutual type as
                    // mutual CDC. When a forced stop is set, no script runs and the method returns
                    // the PollingBusy result.
                    if (MutualCDCType == V3_CDC_MODE_Define.CDC_Type_Mutual.TF_HW_AA)
                        LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.KEYMODE_AA_HEX;
                    else
                        LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_mutual;

                    // Cleared before the run so that completion is judged for this frame only.
                    LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved = false; // Init.

                    bResult = m_MethodClass.SrciptAction(iCMDLen, strData);

                    // The decode type goes back to DECODE_NONE whatever the script result, so
                    // later interrupt data is not decoded as mutual data.
                    LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.DECODE_NONE;
                    if (!bResult)
                    {
                        strErrCode = String.Format("HID_MutualCDC Error");
                        // Stop IN Data
                        m_MethodClass.Stop_ListenInterrupt();
                    }
                }
            }

            return bResult;
        }

        /// <summary>
        /// Self read, in the same sequence as the mutual read but with the self parameters and
        /// without a forced-stop check. The script is built and run inside GetRawData_Self.
        /// </summary>
        protected override bool Get_SelfData_API(ref string strErrCode)
        {
            bool bResult = false;
            strErrCode = "";

            m_MethodClass.Set_AllNodeInitial(LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Self, CMD_Type.Send);

            // Check Busy State 時間為1000ms
            int iPollingTimeout_Ms = 1000;
            bResult = PollingBusy(iPollingTimeout_Ms);

            if (!bResult)
            {
                strErrCode = String.Format("[Self] PollingBusy Timeout");
            }
            else
            {
                Start_ListenInterrupt_API(enInt_InDataType.INT_CMD);

                // GetRawData_Self runs its own script. bResult takes the script result, so a
                // failed script reaches the error below.
                m_bSelfScriptResult = true;
                GetRawData_Self((int)LocalVariable.iFW_PrePacketSize);
                bResult = m_bSelfScriptResult;

                if (!bResult)
                {
                    strErrCode = String.Format("HID_SelfCDC Error");
                    // Stop IN Data
                    m_MethodClass.Stop_ListenInterrupt();
                }
            }

            return bResult;
        }

        /// <summary>
        /// Short data uses the shared main routine unchanged.
        /// </summary>
        protected override bool Get_ShortData_API(ref string strErrCode)
        {
            return Get_ShortData_Main(ref strErrCode);
        }

        /// <summary>
        /// Adds a Send row and a Check row to the caller's script, advancing inCMDLen by 2. Each
        /// key takes two bytes, split into packets of at most 32 bytes.
        /// </summary>
        public override void GetRawData_Key(enCDC_DecodeType _CDC_Type, ref int inCMDLen, ref string[,] strData)
        {
            int MaxPacketSize = 32;
            int SendLen = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts * 2;
            int i = 0;
            int GetInfoCmdByte = 0xE8;
            int _PACKET_ID = 1;

            double Dataquotient = (double)SendLen / MaxPacketSize;
            int Datasurplus = SendLen % MaxPacketSize;


            // Ceiling division giving DecodeCuts. With 20 keys: SendLen 40, quotient 1.25
            // truncates to 1, remainder 8 adds one, so i = 2.
            i = ((int)Dataquotient + ((Datasurplus.Equals(0)) ? 0 : 1));

            #region 變數賦值
            int Send_CMD_LEN, _PACKET_SIZE;

            // The send length is capped at 32. With more than 16 keys the Send row asks for one
            // 32-byte packet (length field 34), while DecodeCuts still counts every packet.
            Send_CMD_LEN = (SendLen > MaxPacketSize) ? MaxPacketSize : SendLen;
            _PACKET_ID = 1;
            #endregion
            #region 記錄此次需求次數
            strData[inCMDLen, 0] = CMD_Type.Send.ToString();
            strData[inCMDLen, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, (int)Head_0XA.IC_0xA3, _PACKET_ID, (Send_CMD_LEN + 2), GetInfoCmdByte);
            inCMDLen++;
            #endregion

            #region chcek Package 
            strData[inCMDLen, 0] = CMD_Type.Check.ToString();
            strData[inCMDLen, 1] = m_MethodClass.ReturnDataFormat(2, GetInfoCmdByte, (Send_CMD_LEN + 2), "Header", "Index", "START_BYTE") +
                          string.Format("DATA_Resolution_Mutual,{0}:CDC_Signed_Mutual,{1}:DecodeCuts,{2}:stDeviceType,{3}"
                                    , LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual
                                    , LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.CDC_Signed_Mutual
                                    , i
                                    , StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType);
            inCMDLen++;
            #endregion
        }

        /// <summary>
        /// Adds a PacketInfo row and an InterruptIn row to the caller's script. The InterruptIn row
        /// carries resolution, signedness and the expected packet count for the decoder.
        /// </summary>
        public override void GetRawData_Mutual(ref int inCMDLen, ref string[,] strData, int SetParameter, bool IsNeedShowUI)
        {
            // Two bytes of each packet are taken off here and added back as +2 in the length
            // fields below. SetParameter 64 gives a 62-byte payload.
            int MaxPacketSize = SetParameter - 2;
            int i = 0;
            bool is_key_no_show_ui = false;
            // 按鍵模式下且不需show ui時需加上按鍵數量
            if (LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.Mutual_CDC_Name == V3_CDC_MODE_Define.CDC_Type_Mutual.TF_HW_AA && !IsNeedShowUI)
                is_key_no_show_ui = (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts > 0 &&
                                     LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode)) ? true : false;

            // Key values are appended to the AA points only for TF_HW_AA without UI, when keys
            // exist and the key mode is a hardware key.
            int Datanumber =  is_key_no_show_ui ? LocalVariable.Var_Multi.DevPanelInfo.iAA_Mutual_Points + LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts : LocalVariable.Var_Multi.DevPanelInfo.iAA_Mutual_Points;
            int GetInfoCmdByte = (int)Head_0XA.Read_Key;

            double Dataquotient;
            double Datasurplus;
            #region Calculate packet
            // 16-bit data doubles the byte count before the ceiling division. For 300 points: 600
            // / 62 = 9.67, which truncates to 9, and remainder 42 adds one, so i = 10.
            if (LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual == V3_CDC_MODE_Define._DATA_Resolution._16_BITS)
            {
                Dataquotient = (double)(Datanumber * 2) / MaxPacketSize;
                Datasurplus = (Datanumber * 2) % MaxPacketSize;
                i = ((int)Dataquotient + ((Datasurplus.Equals(0)) ? 0 : 1));
            }
            else
            {
                Dataquotient = (double)Datanumber / MaxPacketSize;
                Datasurplus = Datanumber % MaxPacketSize;
                i = ((int)Dataquotient + ((Datasurplus.Equals(0)) ? 0 : 1));
            }
            #endregion

            #region 記錄此次需求次數
            strData[inCMDLen, 0] = CMD_Type.PacketInfo.ToString();
            strData[inCMDLen, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, (int)Head_0XA.IC_0xA3, 0X01, (MaxPacketSize + 2), GetInfoCmdByte);

            inCMDLen++;
            #endregion

            #region  Read Key CMD
            // The key-mode form also passes a Volt value to the decoder; otherwise the row ends
            // after DecodeCuts.
            if (LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE == enDECODE_TYPE.KEYMODE_AA_HEX)
            {
                // The last element of the mutual node-initial array becomes Volt, so that array
                // must not be empty here.
                int iVOLT_DEBOUNCE_HighNoise = LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual[(LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual.Length)-1];

                strData[inCMDLen, 0] = CMD_Type.InterruptIn.ToString();

                strData[inCMDLen, 1] = m_MethodClass.ReturnDataFormat(2, GetInfoCmdByte, (MaxPacketSize + 2), "ADDR_Y", "ADDR_X", "DATA_START") +
                           string.Format("DATA_Resolution_Mutual,{0}:CDC_Signed_Mutual,{1}:DecodeCuts,{2}:Volt,{3}"
                                                , LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual
                                                , LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.CDC_Signed_Mutual
                                                , i
                                                , iVOLT_DEBOUNCE_HighNoise);

                inCMDLen++;

            }
            else
            {
                strData[inCMDLen, 0] = CMD_Type.InterruptIn.ToString();
                strData[inCMDLen, 1] = m_MethodClass.ReturnDataFormat(2, GetInfoCmdByte, (MaxPacketSize + 2), "ADDR_Y", "ADDR_X", "DATA_START") +
                           string.Format("DATA_Resolution_Mutual,{0}:CDC_Signed_Mutual,{1}:DecodeCuts,{2}"
                                                , LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual
                                                , LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.CDC_Signed_Mutual
                                                , i);

                inCMDLen++;
            }
            #endregion
        }

        /// <summary>
        /// Builds and runs its own two-row script with a fixed 58-byte packet. The parameter is not
        /// read. The result goes to m_bSelfScriptResult instead of being returned.
        /// </summary>
        public override void GetRawData_Self(int DataMaxSize)
        {
            int inCMDLen = 0;
            string[,] strData = new string[20, 2];

            int MaxPacketSize = 0x3A;       // 58(max is 64 under usb fs)
            int iData = LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X + LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_Y;
            int i = 0;
            int iSetInfoCmdByte_Self = (int)Head_0XA.Read_Key;

            #region Calculate packet
            // With X 40 and Y 30 channels at 16 bits: 140 bytes, 140 / 58 = 2.41, which truncates
            // to 2, and remainder 24 adds one, so DecodeCuts is 3.
            if (LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Self == V3_CDC_MODE_Define._DATA_Resolution._16_BITS)
            {
                double Dataquotient = (double)(iData * 2) / MaxPacketSize;
                int Datasurplus = (iData * 2) % MaxPacketSize;
                i = ((int)Dataquotient + ((Datasurplus.Equals(0)) ? 0 : 1));
            }
            else
            {
                double Dataquotient = (double)iData / MaxPacketSize;
                int Datasurplus = iData % MaxPacketSize;
                i = ((int)Dataquotient + ((Datasurplus.Equals(0)) ? 0 : 1));
            }
            #endregion

            #region 取得頻率及其他資訊CMD
            strData[inCMDLen, 0] = CMD_Type.PacketInfo.ToString();
            // Uses the same command byte as the mutual read. Only the packet size, the self
            // start-byte tag and the self resolution fields differ.
            strData[inCMDLen, 1] = LocalVariable.Var_Multi.SendCMD_Format(REPORT_ID._0X03, Head_0XA.IC_0xA3, 0X01, (MaxPacketSize + 2), iSetInfoCmdByte_Self);
            inCMDLen++;
            #endregion

            #region  Read Key CMD

            strData[inCMDLen, 0] = CMD_Type.InterruptIn.ToString();
            strData[inCMDLen, 1] = m_MethodClass.ReturnDataFormat(2, iSetInfoCmdByte_Self, (MaxPacketSize + 2), "ADDR_Y", "ADDR_X", "STARTBYTE_6") +
                       string.Format("DATA_Resolution_Self,{0}:CDC_Signed_Self,{1}:DecodeCuts,{2}"
                                            , LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Self
                                            , LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.CDC_Signed_Self
                                            , i);
            inCMDLen++;
            #endregion

            // Self decoding is active only while the script runs, then it is reset to DECODE_NONE.
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.CDC_self;
            LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved = false;

            m_bSelfScriptResult = m_MethodClass.SrciptAction(inCMDLen, strData);

            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.DECODE_NONE;
        }

        /// <summary>
        /// Disables and then re-enables engineer mode with the GPIO pin low, so the device enters
        /// it from a known state. It always returns true.
        /// </summary>
        public override bool PaintTool_InitInterface()
        {
            // 進入Engineer Mode
            m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);
            m_MethodClass.SetEngineerMode(Command._SWITCH.En, GPIO_PIN_TYPE.LOW);
            return true;
        }

        /// <summary>
        /// Returns early when the device list is empty, so no command is sent without a connected
        /// device.
        /// </summary>
        public override void TP_BackToNormal(bool bBridgePowerOff)
        {
            // 當PC and USB disconnection時，拉Switch GND及Force Enable會跑此Exception Code.
            if (StaticVar.lsMain_USBDevInfo.Length <= 0)
                return;

            // 離開Engineer Mode
            m_MethodClass.SetTestMode(Command._SWITCH.Dis);
            // Test mode is disabled before engineer mode is left.
            m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);
        }

        /// <summary>
        /// Rejects any report whose first byte is not 0x03. Recorded playback data may also start
        /// with 0x04 and is accepted.
        /// </summary>
        public override bool vfDecodePainting(Byte[] pBuffer, enPaintingCount PaintCount, bool bUpdateInfo = true)
        {
            // playback mode, the record data included report id and command type.
            if (StaticVar.IsPlayback_Mode)
            {
                if ((pBuffer[0] != 0x03) && (pBuffer[0] != 0x04))
                {
                    return false;
                }
            }
            else
            {
                if (pBuffer[0] != 0x03)
                {
                    return false;
                }
            }

            // The same buffer is passed as both data arguments, with its byte 56 as the third.
            // pBuffer must therefore hold at least 57 bytes.
            return vfDecodePainting_COM(pBuffer, pBuffer, pBuffer[56], PaintCount);
        }

        /// <summary>
        /// Sends the next slice of a firmware block as one Send row and returns the script result.
        /// iSendPackSize reports how many bytes went, so the caller can advance iLastDataAddress.
        /// </summary>
        public override bool WriteData(Byte[] OneBlockData, int iLastDataAddress, int iDataSize, ref int iSendPackSize)
        {
            // 32 bytes
            int iCMD_Row = 0;
            string[,] strScriptData = new string[20, 2];

            int iDataLength = OneBlockData.Length - iLastDataAddress;

            // Takes the smaller of the bytes left and iDataSize. For a 1000-byte block at address
            // 960 with iDataSize 128, 40 bytes remain, so 40 are sent.
            iSendPackSize = (iDataLength < iDataSize) ? iDataLength : iDataSize;
            List<byte> writingData = new List<byte>();
            writingData = OneBlockData.ToList<byte>().GetRange(iLastDataAddress, iSendPackSize);
            // Slices over 63 bytes use a two-byte little-endian length and a report ID chosen by
            // size. Smaller slices use report 0x03 and a single length byte.
            if (iSendPackSize > 63)
            {
                int itmpSize = iSendPackSize;
                // Picks the first device tag whose HID buffer is larger than the slice. First
                // throws InvalidOperationException when no tag qualifies.
                var ReportTag = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].Dev_Item_Tag
                                         .Where(x => (itmpSize < x.Value.HID_Buff_Size)).First();
                strScriptData[iCMD_Row, 0] = CMD_Type.Send.ToString();
                // The length is slice size + 1, split low then high. A 300-byte slice gives 301 =
                // 0x12D, written as 0x2D,0x01. The hex bytes are joined as 0xAB,0xCD by replacing
                // BitConverter's dashes.
                strScriptData[iCMD_Row, 1] = string.Format("0x{0:X2},0xA3,0x{1:X2},0x{2:X2},0x00,0x00,0x{3:X2},0x{4}",
                                                                                         (byte)ReportTag.Key,
                                                                                         (iSendPackSize + 1) & 0xFF,
                                                                                         ((iSendPackSize + 1) & 0xFF00) >> 8,
                                                                                         (int)Command.TP_CMD_0XC.Write_ROM_Data_C3,
                                                                                         BitConverter.ToString(writingData.ToArray()).Replace("-", ",0x"));
            }
            else
            {
                strScriptData[iCMD_Row, 0] = CMD_Type.Send.ToString();
                // A 40-byte slice gives the length byte 0x29 (41), followed by the write command
                // and the data bytes.
                strScriptData[iCMD_Row, 1] = string.Format("0x03,0xA3,0x{0:X2},0x00,0x{1:X2},0x{2}",
                                                                                              (iSendPackSize + 1),
                                                                                              (int)Command.TP_CMD_0XC.Write_ROM_Data_C3,
                                                                                              BitConverter.ToString(writingData.ToArray()).Replace("-", ",0x"));
            }
            iCMD_Row++;

            return m_MethodClass.SrciptAction(iCMD_Row, strScriptData);
        }

        /// <summary>
        /// The checksum and its text come straight from MethodClass.Get_Checksum_C7; iDelay is not
        /// passed on.
        /// </summary>
        public override bool Get_Checksum_C7_API(int iDelay, out string returnStrData)
        {
            return m_MethodClass.Get_Checksum_C7(out returnStrData);
        }
    }
}
