using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;

using CyveNex;

using ThirdPartyTools;

namespace FuncMethodCmd.CommandFlow
{
    /// <summary>
    /// Command flow for controllers on the older V3 protocol. Each step is built as rows of a
    /// string table and run through SrciptAction: column 0 says how the row is executed, column 1
    /// holds its content.
    /// </summary>
    public class FlowClass_V3_COM : FlowClass
    {
        /// <summary>
        /// The base constructor already stores the device index and the HID handle. This one also
        /// keeps the shared MethodClass and its LocalVariable, which every flow step below reads
        /// and writes.
        /// </summary>
        public FlowClass_V3_COM(Int32 inIndex, CyveNex.HID_API _HidAPI, ref MethodClass _MethodClass)
            : base(inIndex, _HidAPI, ref _MethodClass)
        {//Constructor,用來初始化class的內容
            m_iSelectedDev = inIndex;
            m_MethodClass = _MethodClass;
            LocalVariable = _MethodClass.LocalVariable;

            m_HID_API = _HidAPI;
        }

        #region override 
        /// <summary>
        /// Clears interrupt, engineer and test mode before the I2C address and protocol mode are
        /// set again, so the bridge starts from a known state. Without the 100 ms and 200 ms waits
        /// the controller may not have settled before the next command.
        /// </summary>
        public override void BridgeModeReset()
        {
            SetBridge_INT_Status_API(CommonExt.GPIO_PIN_TYPE.RECOVER_SETTING);
            m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);
            m_MethodClass.SetTestMode(Command._SWITCH.Dis);
            m_MethodClass.Set_Delay_ms(100);

            var _I2CAddr = MyTool.IntToHexStr(64, 2, ThirdPartyTools.HEX_TYPE.I2C_HEX);

            // When the stored I2C address setting is not marked correct, the boot loader variant
            // of the address config is used instead.
            if (LocalVariable.Var_Multi.bIsI2CAddressSettingCorrect)
                m_MethodClass.vfSetI2CAddConfig0(Command.Bridge_CMD.Key_I2C_Config_B7_V3012X_87, Command.I2C_TRIGER_CONFIG.LowLevel_Trigger);
            else
                m_MethodClass.vfSetI2CAddConfig0ForBLMode(Command.Bridge_CMD.Key_I2C_Config_B7_V3012X_87, Command.I2C_TRIGER_CONFIG.LowLevel_Trigger);

            m_MethodClass.Set_ProtocolMode(CommonExt.VendorMode.WelrovikMode);
            m_MethodClass.Set_Delay_ms(200);
        }
        /// <summary>
        /// Engineer and test mode are disabled first and then enabled again, so they restart even
        /// if they were already on. Returns false at the first step that fails and puts that step's
        /// name in errMessage.
        /// </summary>
        public override bool CDC_GetReady(bool bNeedNormalMode, ref String errMessage)
        {
            bool _ret = false;

            if (!m_MethodClass.SetEngineerMode(Command._SWITCH.Dis)) { errMessage = "SetEngineerMode(Command._SWITCH.Dis) failed\r\n"; return _ret; }
            if (!m_MethodClass.SetTestMode(Command._SWITCH.Dis)) { errMessage = "SetTestMode(Command._SWITCH.Dis) failed\r\n"; return _ret; }

            m_MethodClass.Set_Delay_ms(100);

            // Engineer mode is enabled with a falling edge interrupt, which the CDC reads below
            // appear to rely on.
            if (!m_MethodClass.SetEngineerMode(Command._SWITCH.En, CommonExt.GPIO_PIN_TYPE.FALLING_EDGE)) { errMessage = "SetEngineerMode(Command._SWITCH.En, GPIO_INT_TYPE.FALLING_EDGE) failed\r\n"; return _ret; }
            if (!m_MethodClass.SetTestMode(Command._SWITCH.En)) { errMessage = "SetTestMode(Command._SWITCH.En) failed\r\n"; return _ret; }
            m_MethodClass.Set_Delay_ms(100);

            if (!m_MethodClass.Set_ProtocolMode(CommonExt.VendorMode.WelrovikMode)) 
            { 
                errMessage = "Set_ProtocolMode(ProtocolMode.WelrovikMode) failed\r\n";
                return _ret;
            }
            _ret = true;
            return _ret;
        }

        /// <summary>
        /// Reads the touch key CDC frame. A busy timeout while the device is not Opened is treated
        /// as a forced stop and returns true, so the caller's thread winds down instead of
        /// reporting an error.
        /// </summary>
        public override bool Get_KeyCDC(CommonExt.enCDC_DecodeType CDC_Type, ref String strErrCode)
        {
            strErrCode = "";

            // 宣告一次性設定的狀態
            m_MethodClass.Set_AllNodeInitial(LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_M_key, CommonExt.CMD_Type.Send);

            #region Check Busy State
            int _timeout = 1000;
            // Waits up to 1000 ms for the controller to become ready, polling every 10 ms.
            bool _bIsBusy = PollingBusy(_timeout, 10, true);

            //Polling Busy 失敗
            if (!_bIsBusy)
            {
                //若PollingBusy失敗，且目前狀態非為Close，則 強制關閉Thread，強制上報結果; 以強制關閉Thread來說，並不關心報告結果的正確性，完成之後自動進行Device Reset
                if (CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus != CommonExt.DevStatus.Opened)
                {
                    LocalVariable.Var_Multi.bForceStopCDC = true;
                    _bIsBusy = true;
                }
                //PollingBusy失敗，且問題時發生於(Opened)狀態下，表示PollingBusy問題，回報失敗
                else
                {
                    LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                    strErrCode = string.Format("[Key] PollingBusy Timeout");
                }

                return _bIsBusy;
            }
            #endregion

            // Only I2C devices deliver this data through the interrupt listener, so the listener
            // is started before the script is run.
            if (isI2C(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                Start_ListenInterrupt_API(CommonExt.enInt_InDataType.IDATATYPE_CDC_KEY);

            int _len = 0;
            #region GET CDC DATA
            string[,] func = new string[20, 2]; // 第一行決定執行指令方式, 第二行為執行內容

            GetRawData_Key(CommonExt.enCDC_DecodeType.NORMAL, ref _len, ref func);

            // The decode type stays set to ITO_KEY for exactly the length of the script run. It is
            // set back to IDLE straight afterwards so later packets are not decoded as key data.
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = CommonExt.enDECODE_TYPE.ITO_KEY;

            LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved = false;

            _bIsBusy = m_MethodClass.SrciptAction(_len, func);
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = CommonExt.enDECODE_TYPE.IDLE;

            // Same rule as the busy check: a failure on a device that is not Opened becomes a
            // forced stop, and only a failure in the Opened state is reported as an error.
            if (!_bIsBusy)
            {
                if (CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus != CommonExt.DevStatus.Opened)
                {
                    LocalVariable.Var_Multi.bForceStopCDC = true;
                    _bIsBusy = true;
                }
                else
                {
                    strErrCode = string.Format("GetRawData_Key Error");
                    m_MethodClass.Stop_ListenInterrupt();
                }
            }
            #endregion

            return _bIsBusy;
        }
        /// <summary>
        /// Reads the key layout in blocks. The first block has a 4-byte header followed by 5 bytes
        /// per key, and at most 25 key bytes (5 keys) fit in one block. The bytes are returned
        /// concatenated in enum_KeyInfo_v3 order.
        /// </summary>
        public override bool Get_KeyInfo(out byte[] returnData)
        {
            int i = 0, iCount = 0;
            string[,] func = new string[20, 2]; // 第一行決定執行指令方式, 第二行為執行內容

            int iStep = 0;
            iStep = 1;
            iCount = 0;

            Command.TP_CMD_0X2 id = Command.TP_CMD_0X2.Get_KeyInfo_22;

            #region 實做
            // 因為一個key需要5個byte空間，一次送出最多「一個Section」單位（最多6個Key），因此依需求比例切出n個Sub Block
            int iCmdBlock = (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts / 6) + 1;
            int iNowSzie = 0;
            int iUpperBound;
            string strData = "";
            int dp_size = 25;
            int _iStart = 0;
            var EnumList = ThirdPartyTools.EnumTool.EnumToList<CMD_V3.enum_KeyInfo_v3>();
            List<byte> lsReturn = new List<byte>();
            // Example with 8 keys: iCmdBlock = 8/6+1 = 2. Block 0 reads 25+4 = 29 bytes. iNowSzie
            // then becomes 8-5 = 3, so block 1 reads 15 bytes.
            for (i = 0; i < iCmdBlock; i++)
            {
                if (i == 0)
                {
                    // The first block reads 29 bytes whenever there are at least 5 keys, because
                    // 5*5+4 is also 29.
                    iUpperBound = (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts > 5) ? dp_size + 4 : (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts * 5) + 4;
                }
                else
                {
                    iUpperBound = (iNowSzie > 5) ? dp_size : (iNowSzie * 5);
                }

                // Only the first block uses step 1; every later block is sent with step 0.
                iStep = (i == 0) ? iStep : 0;

                func[iCount, 0] = CommonExt.CMD_Type.Send.ToString();
                func[iCount, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03,
                                                                         CommonExt.Head_0XA.IC_0xA3,
                                                                         iStep,
                                                                         iUpperBound,
                                                                         (int)id
                                                                            );
                iCount++;

                // Takes the next iUpperBound enum entries starting at _iStart. GetRange throws if
                // enum_KeyInfo_v3 has fewer entries than the blocks ask for in total.
                var SubList = EnumList.ToList().GetRange(_iStart, iUpperBound).ToArray();
                strData = m_MethodClass.BackData_Format(SubList.Select(x => x.ToString()).ToArray(), 4);

                func[iCount, 0] = CommonExt.CMD_Type.InterruptIn.ToString();
                func[iCount, 1] = m_MethodClass.ReturnDataFormat((int)CommonExt.CMD_Type.InterruptIn, id, iUpperBound) + strData;
                iCount++;

                // The result of the script run is not checked here. The method always returns
                // true.
                m_MethodClass.SrciptAction(iCount, func);

                // strData has the form "name<sign>…:name<sign>…". Only the part before chSignIn is
                // kept, and each part is used to look up its stored byte.
                string[] Key_STR = strData.Replace(";", "").Split(':');
                string[] Key_STRc = new string[Key_STR.Length];
                Array.Copy(Key_STR.Select(x => x.Split(CommonExt.StaticVar.chSignIn)[0]).ToArray(), 0, Key_STRc, 0, Key_STRc.Length);
                lsReturn.AddRange(Key_STRc.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray());

                // The count of keys still to read drops by 5 for each finished block. A negative
                // value makes the next block length 0 or less.
                iNowSzie = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts - (5 * (i + 1));
                _iStart += iUpperBound;
            } //接收回傳的資料
            #endregion

            returnData = lsReturn.ToArray();
            return true;
        }
        /// <summary>
        /// Reads every enum_PANEL_INFO field in one request. The read length equals the number of
        /// enum entries, and the bytes are returned in enum order.
        /// </summary>
        public override bool Get_PanelInfo(out byte[] returnData)
        {
            int iCount = 0;
            string[,] func = new string[40, 2]; // 第一行決定執行指令方式, 第二行為執行內容
            Command.TP_CMD_0X2 id = Command.TP_CMD_0X2.Get_PanelInfo_20;
            int iReadLen = ThirdPartyTools.EnumTool.EnumToList<CMD_V3.enum_PANEL_INFO>().Count();
            var iStep = 1;
            func[iCount, 0] = CommonExt.CMD_Type.Send.ToString();
            func[iCount, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03,
                                                                     CommonExt.Head_0XA.IC_0xA3,
                                                                     iStep,
                                                                     iReadLen,
                                                                     (int)id
                                                                            );
            iCount++;

            var m = typeof(CMD_V3.enum_PANEL_INFO);
            string strData = m_MethodClass.BackData_Format(m, "all", 4, 0);

            func[iCount, 0] = CommonExt.CMD_Type.InterruptIn.ToString();
            func[iCount, 1] = m_MethodClass.ReturnDataFormat((int)CommonExt.CMD_Type.InterruptIn, id, iReadLen) + strData;
            iCount++;

            bool _Bret = m_MethodClass.SrciptAction(iCount, func);

            // func is cleared after the run, but strData still holds the field names, and those
            // names are used to look up the received values.
            MyTool.ClearBuff(ref iCount, ref func, "");


            string[] PANEL_INF_STR = strData.Split(':');
            string[] PANEL_INFO_STRc = new string[PANEL_INF_STR.Length];
            Array.Copy(PANEL_INF_STR.Select(x => x.Split(CommonExt.StaticVar.chSignIn)[0]).ToArray(), 0, PANEL_INFO_STRc, 0, PANEL_INFO_STRc.Length);


            returnData = PANEL_INFO_STRc.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();
            return _Bret;
        }
        /// <summary>
        /// Reads scan channel info for iMode. The bytes come back in enum_ScanChInfo_v3 order,
        /// taken from the values stored under those names.
        /// </summary>
        public override bool GetScanChInfo(int iMode, int iReadLength, out byte[] returnData)
        {
            int iCount = 0;
            string[,] func = new string[20, 2]; // 第一行決定執行指令方式, 第二行為執行內容
            Command.TP_CMD_0XF id = Command.TP_CMD_0XF.Set_ScanChannelInfo_V3_FA;
            func[iCount, 0] = CommonExt.CMD_Type.Send.ToString();
            func[iCount, 1] = LocalVariable.Var_Multi.SendCMD_Format(
                                                                      CommonExt.REPORT_ID._0X03,
                                                                      CommonExt.Head_0XA.IC_0xA3,
                                                                        2,
                                                                        iReadLength,
                                                                        id,
                                                                        iMode
                                                                     );
            iCount++;
            var md = typeof(CMD_V3.enum_ScanChInfo_v3);

            string strData = m_MethodClass.BackData_Format(md, "ALL", 4, 0);

            func[iCount, 0] = CommonExt.CMD_Type.InterruptIn.ToString();
            // This script row ends with an extra ';' that the other readers in this class do not
            // add.
            func[iCount, 1] = m_MethodClass.ReturnDataFormat((int)CommonExt.CMD_Type.InterruptIn, id, iReadLength) + strData + ";";
            iCount++;

            bool _retB = m_MethodClass.SrciptAction(iCount, func);

            //檢驗
            string[] QQQ = strData.Split(':');
            string[] QQQc = new string[QQQ.Length];
            Array.Copy(QQQ.Select(x => x.Split(CommonExt.StaticVar.chSignIn)[0]).ToArray(), 0, QQQc, 0, QQQc.Length);

            returnData = QQQc.Select(x => LocalVariable.Var_Multi.GetVal(x)).ToArray();
            return _retB;
        }

        /// <summary>
        /// Checks the firmware file format first. A device that is already in boot loader mode
        /// returns true at once and skips the switch.
        /// </summary>
        public override bool HID_OVER_I2C_BeginProgram(ref String strmessage)
        {
            strmessage += "This is HID over I2C device\n";
            if (!vbCheckFWFormat(ref strmessage))
                return false;

            if (CheckDevMode(CommonExt.FW_MODE.BL_MODE))
                return true;

            if (!Switch_FW_Mode(CommonExt.FW_MODE.BL_MODE, ref strmessage, 0))
            {
                // The forms are told about the result only outside AUTO_TEST; in AUTO_TEST the
                // failure is written to the log instead.
                if (CommonExt.StaticVar._ITSTool_Var != CommonExt.enMode.AUTO_TEST)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_USER_FW_MODE_STATUS, (IntPtr)0, (IntPtr)CommonExt.FW_MODE.BL_MODE);
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.FirmwareUpgradeFormHandle, CommonExt.enWM_MSG.WM_USER_ITS_COMMAND_STATUS, (IntPtr)CommonExt.enITS_FUNC_TODO.EXIT_MODE, (IntPtr)CommonExt.enITS_FUNC_RETURN_RESULT.FAIL);
                }
                else
                    CommonExt.StaticVar.LogWrite(CommonExt.ConsoleLogType.ERR_MSG, "Switching to BL mode was a failed\r\n");
                return false;
            }
            LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.FirmwareUpgradeFormHandle, CommonExt.enWM_MSG.WM_USER_ITS_COMMAND_STATUS, (IntPtr)CommonExt.enITS_FUNC_TODO.EXIT_MODE, (IntPtr)CommonExt.enITS_FUNC_RETURN_RESULT.PASS);


            // Waits 1000 ms so the controller has re-enumerated in its new mode before that mode
            // is checked.
            MyTool.Delay_ms(1000);
            bool isBL_Mode = CheckDevMode(CommonExt.FW_MODE.BL_MODE);
            LocalVariable.FW_Upgrade_DevStatus.Master_Mode = isBL_Mode ? CommonExt.FW_MODE.BL_MODE : CommonExt.FW_MODE.AP_MODE;
            CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus = CommonExt.DevStatus.Opened;
            // The result comes from a fresh mode check, not from isBL_Mode.
            return CheckDevMode(CommonExt.FW_MODE.BL_MODE);
        }
        /// <summary>
        /// Switches back to application firmware and reports the mode that was actually reached to
        /// the main form, with 1000 as the second message parameter.
        /// </summary>
        public override bool HID_OVER_I2C_EndProgram(ref String strmessage)
        {
            if (!Switch_FW_Mode(CommonExt.FW_MODE.AP_MODE, ref strmessage, 0))
            {
                if (CommonExt.StaticVar._ITSTool_Var != CommonExt.enMode.AUTO_TEST)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_USER_FW_MODE_STATUS, (IntPtr)0, (IntPtr)CommonExt.FW_MODE.BL_MODE);
                }
                else
                    CommonExt.StaticVar.LogWrite(CommonExt.ConsoleLogType.ERR_MSG, "Switching to BL mode was failure\r\n");
                return false;
            }
            MyTool.Delay_ms(1000);
            bool isAP_Mode = CheckDevMode(CommonExt.FW_MODE.AP_MODE);
            LocalVariable.FW_Upgrade_DevStatus.Master_Mode = isAP_Mode ? CommonExt.FW_MODE.AP_MODE : CommonExt.FW_MODE.BL_MODE;
            LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_USER_UPDATE_FIRMWARE_ARYS, (IntPtr)LocalVariable.FW_Upgrade_DevStatus.Master_Mode, (IntPtr)1000);
            CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus = CommonExt.DevStatus.Opened;
            return isAP_Mode;
        }

        /// <summary>
        /// Starts a noise frequency sweep. Start and end are sent divided by 10, so a 1000 to 2000
        /// range goes out as 100 and 200. The sweep fails if fewer samples arrive than iTotalCount.
        /// </summary>
        public override bool NoiseFreTool_Start_API(ref String strError)
        {
            bool _bRet = true;

            #region GET CDC DATA

            int[] useFreq = new int[]
            {
                15,
                (LocalVariable.NoiseFrqVar.Sine._params.iStart / 10),
                (LocalVariable.NoiseFrqVar.Sine._params.iEnd / 10),
                LocalVariable.NoiseFrqVar.Sine._params.iStep,
            };

            m_MethodClass.Set_AllNodeInitial(useFreq, CommonExt.CMD_Type.Send);
            // The 200 ms delay comes before polling: the sweep needs time to begin, and
            // PollingBusy then gives it 200 ms at a 100 ms interval.
            MyTool.Delay_ms(200);
            int TimeOut = 200;
            if (!PollingBusy(TimeOut, 100, false))
            {
                strError += "checkbusy time out!\n";
                _bRet = false;
            }
            else
            {
                _bRet = GetNoiseFreData();
                // Any extra samples beyond iTotalCount are ignored. Only the first iTotalCount
                // samples are copied into m_listMax.
                if (_bRet == false || LocalVariable.NoiseFrqVar.Sine._params.iTotalCount > LocalVariable.NoiseFrqVar.lsNoiseFrqData.Count)
                {
                    _bRet = false;
                    strError = String.Format(
                        "Receive Wrong Data!\nreturn value:{0}, totalcnt:{1}, cdc:{2}",
                        _bRet,
                        LocalVariable.NoiseFrqVar.Sine._params.iTotalCount,
                        LocalVariable.NoiseFrqVar.lsNoiseFrqData.Count);
                }
                else
                {
                    for (int i = 0; i < LocalVariable.NoiseFrqVar.Sine._params.iTotalCount; i++)
                    {
                        // m_listMax items are read out, changed and written back. If the element
                        // type is a struct, changing it in place would not update the list.
                        var item = LocalVariable.NoiseFrqVar.Sine.m_listMax[i];
                        item.iValue = LocalVariable.NoiseFrqVar.lsNoiseFrqData[i];
                        LocalVariable.NoiseFrqVar.Sine.m_listMax[i] = item;
                    }
                }
            }

            #endregion
            return _bRet;
        }
        /// <summary>
        /// Sends the enter-AP command. An empty parameter sends only the two marker bytes (3 data
        /// bytes in all). Otherwise the parameter must look like "AA…:BBCCDD…:EEFFGG…", and the
        /// first 2, 6 and 6 hex digits of its three fields add 7 bytes, 10 in all.
        /// </summary>
        public override void Set_EnabledAP(object Parameter)
        {
            int i = 0;
            string[,] func = new string[40, 2]; // 第一行決定執行指令方式, 第二行為執行內容
            string strSetMode = Parameter.ToString();

            func[i, 0] = CommonExt.CMD_Type.Send.ToString();
            if (String.IsNullOrEmpty(strSetMode))
                func[i, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03,
                                                                    CommonExt.Head_0XA.IC_0xA3,
                                                                    3,
                                                                    0,
                                                                    (int)Command.TP_CMD_0XC.Set_Write_En_C4,
                                                                    0x5A,
                                                                    0xA5
                                                                                                                    );
            else
            {
                // Fewer than three ':' fields, or fields shorter than those digit counts, throw
                // here.
                string[] strValue = strSetMode.Split(':');

                func[i, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03,
                                                                    CommonExt.Head_0XA.IC_0xA3,
                                                                    10,
                                                                    0,
                                                                    (int)Command.TP_CMD_0XC.Set_Write_En_C4,
                                                                    0x5A,
                                                                    0xA5,
                                                                    (int)Convert.ToInt32(strValue[0].Substring(0, 2), 16),
                                                                                                      Convert.ToInt32(strValue[1].Substring(0, 2), 16),
                                                                                                          Convert.ToInt32(strValue[1].Substring(2, 2), 16),
                                                                                                           Convert.ToInt32(strValue[1].Substring(4, 2), 16),
                                                                                                       Convert.ToInt32(strValue[2].Substring(0, 2), 16),
                                                                                                            Convert.ToInt32(strValue[2].Substring(2, 2), 16),
                                                                                                            Convert.ToInt32(strValue[2].Substring(4, 2), 16)
                                                                                                                                                            );
            }
            i++;

            m_MethodClass.SrciptAction(i, func);
        }
        /// <summary>
        /// Selects the firmware mode with a single data byte: 0xC1 for application mode, and 0xC2
        /// for any other mode value.
        /// </summary>
        public override bool Set_FW_Mode(CommonExt.FW_MODE Mode)
        {
            // 宣告一次性設定的狀態
            int i = 0;
            string[,] func = new string[40, 2]; // 第一行決定執行指令方式, 第二行為執行內容
            int dataMode = (Mode == CommonExt.FW_MODE.AP_MODE) ?
                            0xC1 : 0xC2;



            func[i, 0] = CommonExt.CMD_Type.Send.ToString();
            func[i, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03,
                                                                CommonExt.Head_0XA.IC_0xA3,
                                                                1,
                                                                0,
                                                                dataMode
                                                                                                                           );
            i++;

            return m_MethodClass.SrciptAction(i, func);
        }
        /// <summary>
        /// Writes scan channel info. Byte 0 is the command, bytes 1 and 2 are 0, byte 3 is 1, and
        /// trx_data fills bytes 4 onward. wrLen must be at least 4, and trx_data must hold at least
        /// wrLen-4 bytes.
        /// </summary>
        public override bool SetScanChInfo(byte[] trx_data, int wrLen)
        {
            int i = 0;
            string[,] func = new string[20, 2]; // 第一行決定執行指令方式, 第二行為執行內容

            int[] rtData = new int[wrLen];

            for (int j = 0; j < wrLen; ++j) { rtData[j] = 0; }
            rtData[0] = (int)Command.TP_CMD_0XF.Set_ScanChannelInfo_V3_FA;
            rtData[1] = 0x00;
            rtData[3] = 0x01;

            for (int j = 0; j < (wrLen - 4); ++j)
            {
                rtData[4 + j] = trx_data[j];
            }
            string DataStr = "";
            // The bytes are written as "0xNN," text and appended to the command row. Example: 0xFA
            // becomes "0xFA,".
            foreach (int hh in rtData)
            {
                DataStr += "0x" + hh.ToString("X2") + ",";
            }

            int _timeout;
            func[i, 0] = CommonExt.CMD_Type.Send.ToString();
            func[i, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03,
                                                                CommonExt.Head_0XA.IC_0xA3,
                                                                wrLen,
                                                                                                          (int)0
                                                                                                        ) + DataStr;
            i++;

            // A 3 ms delay row follows the write before the busy poll is started.
            func[i, 0] = CommonExt.CMD_Type.Sleep.ToString();
            func[i, 1] = "3";
            i++;

            bool _bret = m_MethodClass.SrciptAction(i, func);
            if (!_bret)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.AutoScanFormHandle, CommonExt.enWM_MSG.WM_USER_DECODE_DATA, (IntPtr)1, "[ERROR] 0xFA failed\n");
                return false;
            }
            MyTool.ClearBuff(ref i, ref func, "");
            // Applying the scan setting can take a while, so the poll allows up to 10 s at a 20 ms
            // interval.
            _timeout = 10000;
            if (!PollingBusy(_timeout, 20, false))
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.AutoScanFormHandle, CommonExt.enWM_MSG.WM_USER_DECODE_DATA, (IntPtr)1, "[ERROR] PollingBusy Timeout\n");
                return false;
            }
            return true;
        }
        /// <summary>
        /// A request for normal mode does nothing and returns true unless the global
        /// change-to-normal flag is set. Only the WELROVIK protocol below AP_600 is handled here;
        /// anything else returns false.
        /// </summary>
        public override bool SetTouchMode(CommonExt.TouchMode TouchMode, Command._SWITCH EngMode_En)
        {
            if (TouchMode == CommonExt.TouchMode.NormalMode && !CommonExt.StaticVar.bIsChangeToNormalMode)
            {
                return true;
            }

            // HandShake_Count is sent to the device as plain HandShake.
            if (TouchMode == CommonExt.TouchMode.HandShake_Count)
                TouchMode = CommonExt.TouchMode.HandShake;

            if (LocalVariable.Var_Multi.ProtocolType != CommonExt.enPROTOCOL.WELROVIK)
            {
                return false;
            }

            if (LocalVariable.Var_Multi.Protocol_VerNum >= CommonExt.Ver.AP_600)
            {
                return false;
            }

            if (EngMode_En == Command._SWITCH.En)
                m_MethodClass.SetEngineerMode(EngMode_En, CommonExt.GPIO_PIN_TYPE.FALLING_EDGE);
            else
                m_MethodClass.SetEngineerMode(EngMode_En);
            m_MethodClass.Set_Delay_ms(100);

            // Test mode is on only for HandShake and off for every other mode. Each switch is
            // followed by a 100 ms wait.
            if (TouchMode == CommonExt.TouchMode.HandShake)
                m_MethodClass.SetTestMode(Command._SWITCH.En);
            else
                m_MethodClass.SetTestMode(Command._SWITCH.Dis);

            m_MethodClass.Set_Delay_ms(100);

            return true;
        }
        /// <summary>
        /// Always returns true. Neither the enter-AP result nor the mode result is checked, so
        /// callers find out whether the switch worked by checking the mode afterwards.
        /// </summary>
        public override bool Switch_FW_Mode(CommonExt.FW_MODE SelectMode, ref String strmessage, int iCodeBlock)
        {

            Set_EnabledAP("");
            // MCUs listed in OldV3_MCU get 1000 ms after enter-AP instead of 100 ms.
            if (EnumTool.IsEnumDefined<CommonExt.OldV3_MCU>(LocalVariable.Var_Multi.DevPanelInfo.MCU))
                m_MethodClass.Set_Delay_ms(1000);
            else
                m_MethodClass.Set_Delay_ms(100);

            Set_FW_Mode(SelectMode);

            return true;
        }
        /// <summary>
        /// On I2C the result arrives later through the interrupt listener, so ReturnData is -1 and
        /// only the send result is returned. On other links the value read back must be 2 for the
        /// test to pass.
        /// </summary>
        public override bool UART_Test(CommonExt.DataDirect _DataDir, out int ReturnData)
        {
            int iCount = 0;
            string[,] func = new string[20, 2]; // 第一行決定執行指令方式, 第二行為執行內容

            int _iTestPin;
            if (_DataDir == CommonExt.DataDirect.I2C)
            {
                SetBridge_INT_Status_API(CommonExt.GPIO_PIN_TYPE.FALLING_EDGE);
                Start_ListenInterrupt_API(CommonExt.enInt_InDataType.DATA_UART_Test);

                // Test pin 0 is used on the I2C path and pin 1 on every other path.
                _iTestPin = 0;
                func[iCount, 0] = CommonExt.CMD_Type.Send.ToString();
                func[iCount, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03,
                                                                         0xA3,
                                                                         4,
                                                                                                          _iTestPin,
                                                                                                          (int)Command.TP_REG_0X2.ReadReadRegister,
                                                                                                          0x49,
                                                                                                          0x4C,
                                                                                                          0x49
                                                                                                                            );
                iCount++;
                func[iCount, 0] = CommonExt.CMD_Type.Sleep.ToString();
                func[iCount, 1] = "200";
                iCount++;

                ReturnData = -1;
                return m_MethodClass.SrciptAction(iCount, func);
            }

            _iTestPin = 1;
            func[iCount, 0] = CommonExt.CMD_Type.Send.ToString();
            func[iCount, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03,
                                                                     0xA3,
                                                                     1,
                                                                                                        _iTestPin,
                                                                                                        (int)Command.TP_REG_0X2.ReadReadRegister
                                                                                                        );
            iCount++;


            string strCMD = CommonExt.PacketSz.PacketSz_4096_.ToString();
            string strData = m_MethodClass.BackData_Format(typeof(CommonExt.PacketSz), strCMD, 4, _iTestPin);

            func[iCount, 0] = CommonExt.CMD_Type.InterruptIn.ToString();
            func[iCount, 1] = m_MethodClass.ReturnDataFormat((int)CommonExt.CMD_Type.InterruptIn, Command.TP_CMD_0X2.UART_Pin_Test_2A, _iTestPin) + strData;
            iCount++;

            m_MethodClass.SrciptAction(iCount, func);

            //檢驗
            ReturnData = LocalVariable.Var_Multi.GetVal(strData.Split(CommonExt.StaticVar.chSignIn)[0]);
            if (ReturnData != 2)
                return false;

            return true;
        }
        /// <summary>
        /// Builds the MCU name from the two kernel bytes in high-then-low order. Example: buff
        /// {0x34, 0x12} gives "ILI1234", while the version text prints the bytes in received order.
        /// An MCU name not in V3_MCU fails. Outside application mode the method stops before the
        /// module name is read.
        /// </summary>
        public override bool Updata_KernelVersion(CommonExt.FW_MODE NowDeviceFW_Mode, ref String InfoMsg, ref String strErrMessage)
        {
            string TestVer = "";
            byte[] buff = new byte[0];

            bool _bRet = Get_KernelVersion_API(NowDeviceFW_Mode, out buff);

            // Throws if the kernel version call returned fewer than 2 bytes.
            LocalVariable.Var_Multi.DevPanelInfo.MCU = string.Format("ILI{0:X2}{1:X2}", buff[1], buff[0]); ;

            //大小byte對應
            TestVer = String.Format("0x{0:X02}.0x{1:X02}", buff[0], buff[1]);

            InfoMsg += String.Format("[Kernel Version]\n{0}\n", TestVer);

            string _IC_MCU = String.Format("{0}", LocalVariable.Var_Multi.DevPanelInfo.MCU);
            
            if (!EnumTool.IsEnumDefined<CommonExt.V3_MCU>(LocalVariable.Var_Multi.DevPanelInfo.MCU))
            {
                strErrMessage += String.Format("MCU not match!! =>IC:{0}\r\n", _IC_MCU);
                InfoMsg += String.Format("MCU not match!! {0}\n", _IC_MCU);
                return false;
            }
            else
            {
                if (NowDeviceFW_Mode != CommonExt.FW_MODE.AP_MODE)
                {
                    InfoMsg += String.Format("Now Device FW_Mode : {0}\n", NowDeviceFW_Mode);
                    return true;
                }
            }

            Update_ModuleName(NowDeviceFW_Mode, false, buff, ref InfoMsg);
            return _bRet;
        }

        /// <summary>
        /// Needs at least 8 core version bytes. Byte 1 names the interface type, and this is shown
        /// only for MCUs listed in OldV3_MCU.
        /// </summary>
        public override bool Update_CoreVersion(ref String InfoMsg, ref String strErrMessage)
        {
            string TestVer = "";
            byte[] buff;

            m_MethodClass.Get_CoreVersion(out buff);
            LocalVariable.Var_Multi.DevPanelInfo.CoreVersion.Clear();
            LocalVariable.Var_Multi.DevPanelInfo.CoreVersion.AddRange(buff);
            TestVer = String.Format("0x{0:X02}.0x{1:X02}.0x{2:X02}.0x{3:X02}", buff[0], buff[1], buff[2], buff[3]);

            InfoMsg += String.Format("[Core Version]\n{0}\n", TestVer);

            // Check Internal/V30 MCU?
            if (EnumTool.IsEnumDefined<CommonExt.OldV3_MCU>(LocalVariable.Var_Multi.DevPanelInfo.MCU))
            {
                // core ver info include interface type
                switch (buff[1])
                {
                    case 0x00:
                        InfoMsg += "(Dual Interface)\n";
                        break;
                    case 0x01:
                        InfoMsg += "(USB Interface)\n";
                        break;
                    case 0x02:
                        InfoMsg += "(I2C Interface)\n";
                        break;
                }
            }

            //Test Version
            //Reserved byte7
            int Testbyte = buff[7];
            if (Testbyte == 0xFF)
            {
                TestVer = "Release Version";
            }
            else
            {
                TestVer = ((Testbyte & 0x80) != 0) ? "Algorithm provider" : "Application provider";
            }                        
            InfoMsg += String.Format("[Test Version]\n{0}\n", TestVer);

            return true;
        }
        /// <summary>
        /// 0x55 0xAA in the first two bytes marks firmware that supports mode switching, and byte 2
        /// then holds the current mode; 0xFF there counts as not supported. From protocol 3.4.0 the
        /// enabled mode count comes from panel info and is capped at 3.
        /// </summary>
        public override void Update_TuningSupportMode()
        {
            int[] QQQ;
            m_MethodClass.Get_FWSupportModes(out QQQ);

            if (QQQ[0] == 0x55 && QQQ[1] == 0xAA && QQQ[2] != 0xff)
            {
                // Get Support Mode has value
                LocalVariable.TuningVar.inFWSupportModes = 3;
                LocalVariable.TuningVar.inFWCurrentModeNumber = QQQ[2];

                if (LocalVariable.Var_Multi.Protocol_VerNum >= new Version(3, 4, 0))
                {
                    var enSupoortMode = LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.MODESWITCH_SUPPORT_MODE);
                    LocalVariable.TuningVar.inFWEnabledModes = (enSupoortMode > 3) ? 3 : enSupoortMode;
                }
                else
                {
                    LocalVariable.TuningVar.inFWEnabledModes = 3;
                }
            }
            else
            {
                // 如果沒有此功能Mode Switch功能,則Default視為只有一個 DemoMode
                LocalVariable.TuningVar.inFWSupportModes = 1;
                LocalVariable.TuningVar.inFWEnabledModes = 1;
                LocalVariable.TuningVar.inFWCurrentModeNumber = 0;
            }
        }
        /// <summary>
        /// Stores the panel info bytes and sizes every CDC buffer from them. An AA channel count of
        /// 0 or above 512 is stored as 0 and makes the whole result false.
        /// </summary>
        public override bool UpdatePanelInfo(out String strOut, byte[] ReturnValue)
        {
            bool _bRet = true;
            strOut = "";
            //03h[AA X]
            _bRet &= LocalVariable.Var_Multi.SetVal<CMD_V3.enum_PANEL_INFO>(ReturnValue);

            LocalVariable.Var_Multi.DevPanelInfo.iAA_X = LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.PANEL_INF_AA_XchNum);
            LocalVariable.Var_Multi.DevPanelInfo.iAA_X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X > 512 ? 0 : LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            _bRet &= ((LocalVariable.Var_Multi.DevPanelInfo.iAA_X == 0) ? false : true);

            //04h[AA Y]
            LocalVariable.Var_Multi.DevPanelInfo.iAA_Y = LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.PANEL_INF_AA_YchNum);
            LocalVariable.Var_Multi.DevPanelInfo.iAA_Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y > 512 ? 0 : LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            _bRet &= ((LocalVariable.Var_Multi.DevPanelInfo.iAA_Y == 0) ? false : true);


            int tmpX = LocalVariable.Var_Multi.DevPanelInfo.iAA_X,
                tmpY = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

            //Res_X
            strOut += "\n[Panel Information]\n";
            // Resolution is high byte << 8 plus low byte. Example: 0x07 and 0x80 give 1920.
            strOut += string.Format("X resolution : {0:D}\n", ((LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.PANEL_INF_X_Res_H) << 8) + LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.PANEL_INF_X_Res_L)));
            //Res_Y
            strOut += string.Format("Y resolution : {0:D}\n", (LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.PANEL_INF_Y_Res_H) << 8) + LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.PANEL_INF_Y_Res_L));
            //03h
            strOut += string.Format("AA X Channel : {0:D}\n", tmpX);
            //04h
            strOut += string.Format("AA Y Channel : {0:D}\n", tmpY);

            LocalVariable.Var_Multi.DevPanelInfo.iAA_Mutual_Points = tmpX * tmpY;


            LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_X = tmpX;
            LocalVariable.Var_Multi.DevPanelInfo.iSelf_Channel_Y = tmpY;

            LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts = LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.TouchKey_Num);
            LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;
            LocalVariable.Var_Multi.DevPanelInfo.iMaxTouchPoint = LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.MaxFingerPoint);
            LocalVariable.Var_Multi.DevPanelInfo.SupportPenType = CommonExt.Pen_CDC_Format.enPenType.None;


            CommonExt.enKey_Mode Key_Mode = CommonExt.enKey_Mode.NO_Key;
            int _iwX = 0, _iwY = 0;
            // A key count of 255 is treated the same as 0, meaning no keys, and no key info is
            // read.
            if ((LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts > 0) && (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts != 255))
            {
                byte[] keyData;
                Get_KeyInfo(out keyData);

                #region Get Width, Height

                // The key info header holds the width (bytes 0 and 1) and height (bytes 2 and 3),
                // both big-endian and shared by every key. Byte 4 is skipped.
                if (_iwX == 0 | _iwY == 0)
                {
                    _iwX = keyData[0] << 8 | keyData[1];
                    _iwY = keyData[2] << 8 | keyData[3];
                }
                #endregion

                List<CommonExt.KEY_TEMPLATE> _qData = new List<CommonExt.KEY_TEMPLATE>();
                byte bFingerID;
                int iX, iY;
                Point pPos;
                // Key i takes 5 bytes starting at 5+5i. X is big-endian at offset +0 and +1, Y at
                // offset +2 and +3. Example: key 1 reads X from bytes 10 and 11.
                for (int i = 0; i < LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts; i++)
                {
                    bFingerID = 0;
                    iX = keyData[5 + (i * 5)] << 8 | keyData[6 + (i * 5)];                                                          //KeyX Position
                    iY = keyData[7 + (i * 5)] << 8 | keyData[8 + (i * 5)];                                                          //KeyY Position
                    pPos = new Point(iX, iY);

                    _qData.Add(new CommonExt.KEY_TEMPLATE(bFingerID, pPos, _iwX, _iwY));
                } //End of for

                // The four channel bounds are ANDed together. For byte values the result is 255
                // only when all four are 0xFF, and only that case counts as hardware keys.
                int _iChannelRange = LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.Touch_Channel_Y_Start);
                _iChannelRange &= LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.Touch_Channel_Y_End);
                _iChannelRange &= LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.Touch_Channel_X_Start);
                _iChannelRange &= LocalVariable.Var_Multi.GetVal(CMD_V3.enum_PANEL_INFO.Touch_Channel_X_End);

                Key_Mode = (_iChannelRange == 255) ? CommonExt.enKey_Mode.Type_HW : CommonExt.enKey_Mode.Type_XY;

                LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo = new CommonExt.Key_Prototype(Key_Mode, _qData);
                LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_ScreenPosition = new CommonExt.KEY_TEMPLATE[LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts];
            }
            else
            {
                LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo = new CommonExt.Key_Prototype(Key_Mode, null);
            }

            strOut += String.Format("Support {0:D} Fingers\nSupport {1:D} Touch Keys\n", LocalVariable.Var_Multi.DevPanelInfo.iMaxTouchPoint, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts);
            if (LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts > 0)
                strOut += String.Format("Key Mode : ({0})\n\n", LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);


            // Buffers are only reallocated when both AA counts are nonzero, which keeps the Win2
            // size of ×(Y-1) from going negative.
            if (_bRet)
            {
                int _iTmpAAy_Add = tmpY;

                // Hardware keys take one extra Y row in every mutual array.
                if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
                    _iTmpAAy_Add += 1;

                LocalVariable.VarCDCTool_Multi.MutualData = new int[tmpX, _iTmpAAy_Add];
                LocalVariable.VarCDCTool_Multi.MutualData_Max = new int[tmpX, _iTmpAAy_Add];
                LocalVariable.VarCDCTool_Multi.MutualData_Min = new int[tmpX, _iTmpAAy_Add];
                LocalVariable.VarCDCTool_Multi.MutualData_Delta = new int[tmpX, _iTmpAAy_Add];
                LocalVariable.VarCDCTool_Multi.MutualData_Signal = new int[tmpX, _iTmpAAy_Add];
                LocalVariable.VarCDCTool_Multi.MutualData_1stFrame = new int[tmpX, _iTmpAAy_Add];
                LocalVariable.VarCDCTool_Multi.MutualData_Win2 = new int[(tmpX - 1), (_iTmpAAy_Add - 1)];

                // Key values start at int.MinValue, and Min starts at int.MaxValue, so the first
                // real sample always replaces them.
                LocalVariable.VarCDCTool_Multi.MutualKey = Enumerable.Repeat(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
                LocalVariable.VarCDCTool_Multi.MutualKey_Max = Enumerable.Repeat(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
                LocalVariable.VarCDCTool_Multi.MutualKey_Min = Enumerable.Repeat(int.MaxValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
                LocalVariable.VarCDCTool_Multi.MutualKey_Signal = Enumerable.Repeat(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
                LocalVariable.VarCDCTool_Multi.MutualKey_1stFrame = Enumerable.Repeat(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();

                foreach (var Self in EnumTool.EnumToList<CommonExt.enSelf>())
                {
                    // Self X data has one entry per Y channel and self Y data one per X channel.
                    int Len = (Self == CommonExt.enSelf.X) ? tmpY : tmpX;

                    if (Len > 0)
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[Self] = new int[Len];
                        LocalVariable.VarCDCTool_Multi.SelfData_Max[Self] = new int[Len];
                        LocalVariable.VarCDCTool_Multi.SelfData_Min[Self] = new int[Len];
                        LocalVariable.VarCDCTool_Multi.SelfData_Delta[Self] = new int[Len];
                        LocalVariable.VarCDCTool_Multi.SelfData_1stFrame[Self] = new int[Len];
                        LocalVariable.VarCDCTool_Multi.SelfData_Signal[Self] = new int[Len];
                    }
                }

                if (CommonExt.StaticVar._ITSTool_Var != CommonExt.enMode.AUTO_TEST)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_USER_PRINT_MSG_TO_PAINTBOOTH, (IntPtr)CommonExt.StaticVar.iMain_Color_Info, "");

                }
            }
            else
            {
                if (CommonExt.StaticVar._ITSTool_Var != CommonExt.enMode.AUTO_TEST)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_USER_PRINT_MSG_TO_PAINTBOOTH, (IntPtr)CommonExt.StaticVar.iMain_Color_Info, "Please Check FW!!");
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_USER_PRINT_MSG_TO_PAINTBOOTH, (IntPtr)CommonExt.StaticVar.iMain_Color_Error, "(PanelInfo Error)");
                }
                else
                {
                    CommonExt.StaticVar.LogWrite(CommonExt.ConsoleLogType.ERR_MSG, "Please Check FW!\r\n");
                    CommonExt.StaticVar.LogWrite(CommonExt.ConsoleLogType.ERR_MSG, "(PanelInfo Error)\r\n");
                }
            }


            return _bRet;
        }

        /// <summary>
        /// Creates the panel and key info objects if they are missing, clears the cached IC memory
        /// and registers every enum whose names are used as value keys by the readers above.
        /// PacketSz is registered with SPI_4K as its value.
        /// </summary>
        public override void vfProtocolInit()
        {
            if (LocalVariable.Var_Multi.DevPanelInfo == null)
                LocalVariable.Var_Multi.DevPanelInfo = new CommonExt.Panel_Info();

            if (LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo == null)
                LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo = new CommonExt.Key_Prototype(CommonExt.enKey_Mode.NO_Key, null);

            LocalVariable.Var_Multi.ICMemory.Clear();

            LocalVariable.Var_Multi.ProtocolEnumType(typeof(CommonExt.enPanel_Info));
            LocalVariable.Var_Multi.ProtocolEnumType(typeof(CMD_V3.enum_PANEL_INFO));
            LocalVariable.Var_Multi.ProtocolEnumType(typeof(Command.enum_STATUS));
            LocalVariable.Var_Multi.ProtocolEnumType(typeof(Command.enum_VERSION));
            LocalVariable.Var_Multi.ProtocolEnumType(typeof(CMD_V3.enum_ScanChInfo_v3));
            LocalVariable.Var_Multi.ProtocolEnumType(typeof(CMD_V3.enum_KeyInfo_v3));
            LocalVariable.Var_Multi.ProtocolEnumType(typeof(CommonExt.PacketSz), (int)CommonExt.PacketSz.PacketSz_4096_);
        }
        #endregion

        #region 內部使用
        /// <summary>
        /// Runs every short test mode in turn. Each mode's enum value packs three parameter bytes:
        /// 0x123456 gives {0x12, 0x34, 0x56}. The second comma-separated field of its description
        /// is the name.
        /// </summary>
        internal bool Get_ShortData_Main(ref String strErrCode)
        {
            int _timeout = 300;
            if (!PollingBusy(_timeout, 10, true))
            {
                LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                strErrCode = "[Mutual] Check Busy State Time Out"; return false;
            }

            Dictionary<string, int[]> teModeShort = new Dictionary<string, int[]>();


            foreach (var item in EnumTool.EnumToList< CommonExt.V3_CDC_MODE_Define.TEST_MODE_SHORT>())
            {
                var Key = item.DescArr(',')[1];
                var Values = new int[] { ((int)item & 0x00FF0000) >> 16, ((int)item & 0x0000FF00) >> 8, ((int)item & 0x000000FF) };
                // Dictionary.Add throws if two short modes share the same description name.
                teModeShort.Add(Key, Values);
            }
            #region Get each Channel=> x y mutual short

            foreach (var ShortPair in teModeShort)
            {
                LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual = ShortPair.Value;
                m_MethodClass.Set_AllNodeInitial(ShortPair.Value, CommonExt.CMD_Type.Send);

                _timeout = 300;
                if (!PollingBusy(_timeout, 10, true))
                {
                    LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
                    strErrCode = "[Short] Check Busy State Time Out";
                    return false;
                }

                int _iCDCReadDataSize = 0;
                // Names containing "X_" read X channels plus one per key when hardware keys exist.
                // All other names read Y channels plus one row.
                if (ShortPair.Key.Contains("X_"))
                {
                    _iCDCReadDataSize =LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
                    if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
                    {
                        _iCDCReadDataSize += LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;
                    } //X_mutual , X_Self
                }
                else
                {
                    _iCDCReadDataSize = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
                    if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
                    { _iCDCReadDataSize++; } //Y_mutual,Y_self                    
                }

                // A forced stop ends the loop before the next read and returns false.
                if (LocalVariable.Var_Multi.bForceStopCDC)
                    return false;

                Get_ShortData_Action(_iCDCReadDataSize, (int)LocalVariable.iFW_PrePacketSize, ShortPair);
            }

            #endregion

            return true;
        }
        /// <summary>
        /// Splits the read into packets of DataMaxSize-2 values, and each request adds 2 to the
        /// length. Example: 40 values with DataMaxSize 34 gives packets of 32 and 8, requested as
        /// 34 and 10.
        /// </summary>
        private void Get_ShortData_Action(int iCDCReadDataSize, int DataMaxSize, object ShortPair)
        {
            string[,] func = new string[100, 2]; // 第一行決定執行指令方式, 第二行為執行內容
            #region Get Index Value
            int iCount = 0;

            double OrgSize = Convert.ToDouble(iCDCReadDataSize);
            int PacketSize = Convert.ToInt16(DataMaxSize - 2);
            int NowValueSize = (int)OrgSize;
            bool isFirstPacket = true;

            KeyValuePair<string, int[]> short_PAIR = (KeyValuePair<string, int[]>)ShortPair;
            int LoopCount = (int)Math.Ceiling(OrgSize / PacketSize);

            // The third packed byte of the short mode is sent as the command id.
            int _iLogType = short_PAIR.Value[2];
            for (int k = 0; k < LoopCount; k++)
            {
                NowValueSize = NowValueSize >= PacketSize ? PacketSize + 2 : NowValueSize + 2;

                #region 設定Command Type_1
                func[iCount, 0] = CommonExt.CMD_Type.Send.ToString();
                func[iCount, 1] = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03,
                                                                         CommonExt.Head_0XA.IC_0xA3,
                                                                         1,
                                                                                                                   NowValueSize,
                                                                                                                   _iLogType
                                                                                                        );
                iCount++;
                #endregion //End of 設定Command Type_1

                #region 設定TYPE_2
                func[iCount, 0] = CommonExt.CMD_Type.InterruptIn.ToString();
                // Every packet carries the data name, the total size and whether it is the first
                // packet, so the decoder can place the values.
                func[iCount, 1] = m_MethodClass.ReturnDataFormat((int)CommonExt.CMD_Type.InterruptIn, _iLogType, NowValueSize, "", "", "STARTBYTE_6") + String.Format("DataName,{0}:Range,{1}:bIsFirstPacket,{2}", short_PAIR.Key, OrgSize, isFirstPacket);
                iCount++;
                #endregion //End of 設定TYPE_2

                #region final setup
                // The remaining count is figured from the size just requested. It only comes out
                // right while every earlier packet was a full packet.
                NowValueSize = (int)OrgSize - ((NowValueSize - 2) * (k + 1)); //剩餘Size
                isFirstPacket = false;
                #endregion //End of Final setup
            }

            // SHORT decoding is in effect only during the script run and is set back to IDLE
            // afterwards.
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = CommonExt.enDECODE_TYPE.CDC_SHORT;

            m_MethodClass.SrciptAction(iCount, func);

            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = CommonExt.enDECODE_TYPE.IDLE;
            #endregion

            return;
        }
        /// <summary>
        /// Noise sweeps need handshake mode with engineer mode on, and an empty CDC buffer.
        /// </summary>
        public override void NoiseFreTool_Init_API()
        {
            SetTouchMode(CommonExt.TouchMode.HandShake, Command._SWITCH.En);
            CDC_Buff_Reset();
        }

        /// <summary>
        /// Fills each debug mapping buffer from the raw report. An entry is either "index" for a
        /// whole byte, or "index&lt;sep&gt;start&lt;sep&gt;end" for the bits start to end, packed
        /// so that bit start becomes bit 0. Entries named "NA" and empty parts are skipped.
        /// </summary>
        private void CollectAllFinger(byte[] pBuffer)
        {
            Dictionary<string, string> _remapData = LocalVariable.VarPaint_Multi.DebugSectionMapping;
            foreach (KeyValuePair<string, string> kvp in _remapData)
            {
                if (kvp.Key == "NA")
                    continue;

                List<int> _tmp = LocalVariable.VarPaint_Multi.DebugMappingBuff[kvp.Key];
                _tmp.Clear();

                string[] _tmpstr = kvp.Value.Split(',');
                foreach (string str in _tmpstr)
                {
                    if (str == "")
                        continue;

                    string[] _tmpcut = str.Split(CommonExt.StaticVar.chFuncSymbolLine);

                    // An index past the end of pBuffer, or text that is not a number, throws here.
                    int _indexValue = int.Parse(_tmpcut[0]);

                    byte _rawbyte = pBuffer[_indexValue];

                    if (_tmpcut.Length == 1) //單一Byte
                    {
                        _tmp.Add((int)_rawbyte);
                    }
                    else //Bit合併
                    {
                        int _start = int.Parse(_tmpcut[1]);
                        int _end = int.Parse(_tmpcut[2]);

                        int _numbits = 0;
                        int _index = 0;

                        for (int k = _start; k <= _end; k++)
                        {
                            _numbits |= ((MyTool.GetIntegerSomeBit((int)_rawbyte, k))) << _index++;
                        }
                        _tmp.Add(_numbits);
                    }
                }

                LocalVariable.VarPaint_Multi.DebugMappingBuff[kvp.Key] = _tmp;
            }
        }
        /// <summary>
        /// Decodes an I2C touch report in 5-byte finger records. Byte 0 equal to 1 means 6 fingers
        /// and 0 means none; any other value keeps the panel's maximum finger count.
        /// </summary>
        private void DecodePainting_NormalMode_I2C(byte[] pBuffer, int iFingerCnts, CommonExt.enPaintingCount PaintCount)
        {
            bool bIsTouch = false;
            LocalVariable.PaintTool_Var.iReportRateCount++;

            LocalVariable.VarPaint_Multi.iFingerID = 0;
            int _iTouchNum = 0;

            int iPosX = 0, iPosY = 0, iPressure = 0;
            Point iPoint = Point.Empty;
            int _iMulti = 0;
            int i, j;


            #region Check Finger is Zero
            if (pBuffer[0] == 1)
                iFingerCnts = 6;
            else if (pBuffer[0] == 0)
                iFingerCnts = 0;
            #endregion


            for (i = 0; i < iFingerCnts; ++i)
            {
                CommonExt.KEY_TEMPLATE _tmpKEY;
                #region 計算Offset

                // On links other than HID over I2C, fingers after the sixth start one byte later.
                // Example: finger 6 begins at 5*6+1 = 31.
                if (CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType != CommonExt.DEV_INTERFACE_TYPE.USB_HID_I2C)
                    _iMulti = (i > 5) ? 1 : 0;

                j = 5 * i + _iMulti;
                #endregion

                //Checkk =255 is end of packet
                if (pBuffer[j + 5] != 0xFF)
                {
                    bIsTouch = ((pBuffer[j + 1] & 0x80) >> 7) == 1;
                    if (bIsTouch) //full touch 30ms
                    {                        
                        LocalVariable.VarPaint_Multi.iFingerCount++;
                        LocalVariable.VarPaint_Multi.bTouchStatus = bIsTouch;
                    }

                    _iTouchNum = 1 + i;
                    // Bit 7 of the X high byte is the touch flag, and the mask keeps only 14 bits
                    // of each coordinate. Example: 0x81 0x20 gives touch true and X 0x0120.
                    iPosX = ((pBuffer[j + 1] << 8) | pBuffer[j + 2]) & 0x3FFF; //byte0          
                    iPosY = ((pBuffer[j + 3] << 8) | pBuffer[j + 4]) & 0x3FFF; //byte0 
                    iPressure = pBuffer[j + 5];
                    iPoint = new Point(iPosX, iPosY);
                    if (i + 1 > LocalVariable.VarPaint_Multi.Finger_History.Length)
                        break;
                    // A record is used when the finger is down now or was down before, so a
                    // release is still passed on once.
                    if (bIsTouch || LocalVariable.VarPaint_Multi.Finger_History[i].bTouch)
                    {
                        LocalVariable.VarPaint_Multi.Finger_History[i].bTouch = bIsTouch;

                        #region 回報網格數據到Paint Tool
                        if (_iTouchNum > 0 &&
                            LocalVariable.Var_Multi.m_Int_InDataType != CommonExt.enInt_InDataType.DATA_I2C_DataReady &&
                            LocalVariable.Var_Multi.m_Int_InDataType != CommonExt.enInt_InDataType.DATA_I2C_UnKnown)
                            LocalVariable.VarPaint_Multi.MonitorFingerBuff[i] = new CommonExt.MultiPaintTool_VAR.FingerStatus(true, true, iPosX, iPosY, iPressure);
                        #endregion
                        #region Old key to Paint                        
                        if (LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode != CommonExt.enKey_Mode.NO_Key)
                        {
                            // A touch that lands exactly on a key's start point marks that key. A
                            // default template, with finger ID 0, means no key matched.
                            _tmpKEY = LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Template.FirstOrDefault(x => x.Start_Point == iPoint);
                            if (_tmpKEY._FingerID != 0x00)
                            {
                                LocalVariable.VarPaint_Multi.strKey_New[i].bTouch = bIsTouch;
                                LocalVariable.VarPaint_Multi.bKeyChanged = true;
                            }
                        }
                        #endregion



                        if (_iTouchNum >= 1 && _iTouchNum <= iFingerCnts)
                        {
                            // The first sample for a finger in a frame goes into the old set and
                            // later samples into the new set. iChangeFlag lists which fingers
                            // changed, in the order they arrived.
                            if (LocalVariable.VarPaint_Multi.dicFinger_Old[PaintCount][i].bDataIn == false)
                            {
                                LocalVariable.VarPaint_Multi.dicFinger_Old[PaintCount][i] = new CommonExt.MultiPaintTool_VAR.FingerStatus(true, bIsTouch, iPosX, iPosY, iPressure);
                                LocalVariable.VarPaint_Multi.iChangeFlag[LocalVariable.VarPaint_Multi.iFingerID] = i;//1120-做為finger有變化的flag
                            }
                            else
                            {
                                LocalVariable.VarPaint_Multi.dicFinger_New[PaintCount][i] = new CommonExt.MultiPaintTool_VAR.FingerStatus(true, bIsTouch, iPosX, iPosY, iPressure);
                                LocalVariable.VarPaint_Multi.iChangeFlag[LocalVariable.VarPaint_Multi.iFingerID] = i;//1120-做為finger有變化的flag
                            }
                            LocalVariable.VarPaint_Multi.iFingerID++;
                        }
                    }
                }//Check byte 5
            }
            if (LocalVariable.VarPaint_Multi.bTouchStatus == false)
                LocalVariable.VarPaint_Multi.iFingerCount = 0;
        }
        /// <summary>
        /// Decodes a HID touch report. Byte 55 holds the finger count, and at most 10 are read.
        /// Each 5-byte record has flags and ID in byte 1+5i (bit 6 is touch, the low 6 bits are
        /// ID-1), then X and Y little-endian.
        /// </summary>
        private void DecodePainting_NormalMode_HID(byte[] pBuffer, int iFingerCnts, CommonExt.enPaintingCount PaintCount)
        {
            LocalVariable.PaintTool_Var.iReportRateCount++;

            LocalVariable.VarPaint_Multi.iFingerID = 0;
            var bIsTouch = false;
            int _iFingerID = 0, iPosX = 0, iPosY = 0;

            for (int i = 0; i < pBuffer[55] && i < 10; i++)
            {
                bIsTouch = ((pBuffer[1 + (5 * i)] & 0x40) >> 6) == 1;
                if (bIsTouch)
                {
                    LocalVariable.VarPaint_Multi.iFingerCount++;
                    LocalVariable.VarPaint_Multi.bTouchStatus = bIsTouch;
                }
                _iFingerID = (pBuffer[1 + (5 * i)] & 0x3F) + 1; //byte0           
                iPosX = ((pBuffer[3 + (5 * i)] << 8) | pBuffer[2 + (5 * i)]); //byte0          
                iPosY = ((pBuffer[5 + (5 * i)] << 8) | pBuffer[4 + (5 * i)]); //byte0 


                #region 回報網格數據到Paint Tool
                if (LocalVariable.Var_Multi.m_Int_InDataType != CommonExt.enInt_InDataType.DATA_I2C_DataReady &&
                    LocalVariable.Var_Multi.m_Int_InDataType != CommonExt.enInt_InDataType.DATA_I2C_UnKnown)
                {
                    // An ID beyond the monitor buffer ends decoding of the whole report, not only
                    // that finger.
                    if (_iFingerID - 1 >= LocalVariable.VarPaint_Multi.MonitorFingerBuff.Length)
                        return;

                    LocalVariable.VarPaint_Multi.MonitorFingerBuff[_iFingerID - 1] = new CommonExt.MultiPaintTool_VAR.FingerStatus(true, bIsTouch, iPosX, iPosY, 0);
                }
                #endregion
                // IDs above the panel's maximum finger count are reported as "Error Touch ID" and
                // are not stored.
                if (_iFingerID >= 1 && _iFingerID <= iFingerCnts)
                {
                    if (LocalVariable.VarPaint_Multi.dicFinger_Old[PaintCount][_iFingerID - 1].bDataIn == false)
                    {
                        LocalVariable.VarPaint_Multi.dicFinger_Old[PaintCount][_iFingerID - 1].bDataIn = true;
                        LocalVariable.VarPaint_Multi.dicFinger_Old[PaintCount][_iFingerID - 1].bTouch = bIsTouch;
                        LocalVariable.VarPaint_Multi.dicFinger_Old[PaintCount][_iFingerID - 1].iPosition_X = iPosX;
                        LocalVariable.VarPaint_Multi.dicFinger_Old[PaintCount][_iFingerID - 1].iPosition_Y = iPosY;

                        #region changeflag
                        LocalVariable.VarPaint_Multi.iChangeFlag[LocalVariable.VarPaint_Multi.iFingerID] = _iFingerID - 1;//1120-做為finger有變化的flag
                        LocalVariable.VarPaint_Multi.iFingerID += 1;
                        #endregion
                    }
                    else
                    {
                        LocalVariable.VarPaint_Multi.dicFinger_New[PaintCount][_iFingerID - 1].bDataIn = true;
                        LocalVariable.VarPaint_Multi.dicFinger_New[PaintCount][_iFingerID - 1].bTouch = bIsTouch;
                        LocalVariable.VarPaint_Multi.dicFinger_New[PaintCount][_iFingerID - 1].iPosition_X = iPosX;
                        LocalVariable.VarPaint_Multi.dicFinger_New[PaintCount][_iFingerID - 1].iPosition_Y = iPosY;
                        #region changeflag
                        LocalVariable.VarPaint_Multi.iChangeFlag[LocalVariable.VarPaint_Multi.iFingerID] = _iFingerID - 1;//1120-做為finger有變化的flag
                        LocalVariable.VarPaint_Multi.iFingerID += 1;
                        #endregion
                    }
                }
                else
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_USER_PRINT_MSG_TO_PAINTBOOTH, (IntPtr)CommonExt.StaticVar.iMain_Color_Info, "Error Touch ID");
                }
            }
            if (LocalVariable.VarPaint_Multi.bTouchStatus == false)
                LocalVariable.VarPaint_Multi.iFingerCount = 0;
        }

        /// <summary>
        /// 取得Raw Data用來繪圖觸摸
        /// </summary>
        /// <param name="pBuffer">取得資料</param>
        internal bool vfDecodePainting_COM(byte[] pBuffer, byte[] _pBuffer, byte algo, CommonExt.enPaintingCount PaintCount)
        {
            // Outside the DataReady and UnKnown input types, the monitor buffer from the previous
            // frame must hold every finger, or the report is dropped. The buffer is then rebuilt
            // at full size below.
            int _iFingerCnts = LocalVariable.Var_Multi.DevPanelInfo.iMaxTouchPoint;

            if (LocalVariable.Var_Multi.m_Int_InDataType != CommonExt.enInt_InDataType.DATA_I2C_DataReady &&
                LocalVariable.Var_Multi.m_Int_InDataType != CommonExt.enInt_InDataType.DATA_I2C_UnKnown)
                if (LocalVariable.VarPaint_Multi.MonitorFingerBuff.Length < _iFingerCnts) { return false; }

            // The touch flag is cleared first, and the decoders set it again for any finger that
            // is down. If none is down, the finger count goes back to 0.
            LocalVariable.VarPaint_Multi.bTouchStatus = false;
            LocalVariable.PaintTool_Var.AlgoMode = algo;

            #region 當Key模式為Demo或Key產生key，則前6指X座標為Key狀態(Hiden手勢)，以下會由該些遮罩中取得對應值
            // The mapping reads the first buffer, while the finger decoders read the second.
            CollectAllFinger(pBuffer);
            #endregion End of Key模式為Demo或Key產生key

            #region 定義顯示幾指模式            

            LocalVariable.VarPaint_Multi.MonitorFingerBuff = new CommonExt.MultiPaintTool_VAR.FingerStatus[_iFingerCnts];

            LocalVariable.VarPaint_Multi.MonitorFingerBuff = LocalVariable.VarPaint_Multi.MonitorFingerBuff.Select(x => x = new CommonExt.MultiPaintTool_VAR.FingerStatus()).ToArray();

            // In playback the recorded device type decides which decoder is used, not the type of
            // the device that is connected.
            var _tpDefice = CommonExt.StaticVar.IsPlayback_Mode ? CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceTypeForReplay : CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType;
            
            if (isI2C(_tpDefice))
                DecodePainting_NormalMode_I2C(_pBuffer, _iFingerCnts, PaintCount);
            else
                DecodePainting_NormalMode_HID(_pBuffer, _iFingerCnts, PaintCount);
            #endregion


            if (LocalVariable.Var_Multi.m_Int_InDataType != CommonExt.enInt_InDataType.DATA_I2C_UnKnown &&
                LocalVariable.Var_Multi.m_Int_InDataType != CommonExt.enInt_InDataType.DATA_I2C_DataReady)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_USER_MAIN_SEND_DATA_2_PAINTFORM, (IntPtr)0, (IntPtr)0);
            }
            return true;
        }
        #endregion
    }
}
