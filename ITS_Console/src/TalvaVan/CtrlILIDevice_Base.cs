/*
 * Manages one device slot, identified by m_iDev, from protocol selection through connection.
 * AutoSelectTable holds every allowed protocol-plus-interface pair and m_stuProtocolTable mirrors
 * its rows by index, so every connect path picks a row by building a UI_ShowName filter, setting
 * SelectedIndex and calling ChangeProtocol, which loads the matching protocol and IC classes
 * through reflection. The remote, local and fixed-V6 connect paths load the default row when
 * nothing is selected, then switch to the row for the current protocol type and interface, report
 * the device mode through window messages and mark the slot Connected in the shared StaticVar
 * device list. Read monitoring is stopped around direct device access and reopened afterwards.
 * CallITSFunc reads device identifiers into a key, looks it up in an INI section and stores the
 * matched profile path in History.ini.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CyveNex;
using FuncMethodCmd;
using ThirdPartyTools;
using CommonExt;
using System.Threading;

namespace TalvaVan
{
    public class CtrlILIDevice_Base
    {
        public NotStaticVar LocalVariable;
        public GBV m_GBV;
        public HID_API m_HidAPI;
        public DynamicTool MyTool = new DynamicTool();
        /// <summary>
        /// Index of this device in StaticVar.lsMain_USBDevInfo; -1 until the derived constructor
        /// sets it.
        /// </summary>
        public int m_iDev = -1;
        /// <summary>
        /// One row per allowed protocol/interface pair, built by CreatAutoSelectTable; row indexes
        /// match the keys of m_stuProtocolTable.item.
        /// </summary>
        public DataTable AutoSelectTable = new DataTable();
        /// <summary>
        /// A struct held in a field, so its members are changed in place here; a copy taken
        /// elsewhere would not see later SelectedIndex updates.
        /// </summary>
        public _toolStrip_cb_AutoConnect m_stuProtocolTable;
        /// <summary>
        /// IC type name recorded by the last successful LocalConnectionBase or fakeConnectionBase.
        /// </summary>
        private string iLasttimeICType = "";
        private static Mutex EnumDevMutex = new Mutex();

        /// <summary>
        /// 外部設定 ToolStrip แสดง I2C / HID 選取內容.
        /// </summary>
        /// <param name="selectedIdx">
        /// 選取位置
        /// </param>
        public void set_toolStrip(int selectedIdx)
        {
            // No range check: the value must be a key of m_stuProtocolTable.item, because
            // ChangeProtocol reads item[SelectedIndex] and needs a matching table row.
            m_stuProtocolTable.SelectedIndex = selectedIdx;
        }

        /// <summary>
        /// 輔助 ChangeProtocol 換 Protocol_API 引用並協助處理其他關聯式操作.
        /// </summary>
        private void AssignProtocol_API(DataRow[] ProtocolItem)
        {
            // Only the first matching row is used, and an empty array throws here. Column 0 is the
            // UI_ShowName, passed as the command name to AssignProtocol.
            string cmd = ProtocolItem[0][0].ToString();

            // A new MainPortocol and MainICFuntion are built on every switch, over the same
            // per-device state passed by ref.
            MainPortocol portocol = new MainPortocol(m_iDev, ref LocalVariable, ref m_GBV);
            Type t = typeof(MainPortocol);
            // The method is looked up by name at run time, so renaming AssignProtocol or
            // MainFunction fails only when this runs; exceptions thrown inside arrive wrapped in
            // TargetInvocationException.
            var m = t.GetMethod("AssignProtocol");
            m.Invoke(portocol, new object[] { cmd });

            // Columns 1 and 2 hold the enum names written by CreatAutoSelectTable, so they parse
            // back to the same values.
            IC_PROTOCOL_FUN.enum_Protocol_Name _protocol_name = EnumTool.ParseEnum<IC_PROTOCOL_FUN.enum_Protocol_Name>(ProtocolItem[0][1].ToString());
            IC_PROTOCOL_FUN.enum_Interface_Name _interface_name = EnumTool.ParseEnum<IC_PROTOCOL_FUN.enum_Interface_Name>(ProtocolItem[0][2].ToString());

            MainICFuntion ICfun = new MainICFuntion(m_iDev, ref LocalVariable, ref m_GBV);
            t = typeof(MainICFuntion);
            m = t.GetMethod("MainFunction");
            m.Invoke(ICfun , new object[] { _protocol_name, _interface_name, V6_MCU_Dual.NULL });

            // Compares with the enum's zero value; the WM_UPDATE_BAR message goes to the CDC tool
            // form only for other protocol names.
            if (_protocol_name != 0)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.CDCToolformHandle, enWM_MSG.WM_UPDATE_BAR, IntPtr.Zero, IntPtr.Zero);
            }

            // Protocol initialisation runs last, after both the protocol and the IC function
            // classes have been assigned.
            m_GBV.Globe_Multi.m_Flow.vfProtocolInit();
        }

        /// <summary>
        /// 輔助 ChangeProtocol 換 AssignFWUpgradeClassFromDie_API 引用並協助處理其他關聯式操作.
        /// </summary>
        private void AssignV6FWUpgradeClass_API(int iDieNumber)
        {
            // Builds a fresh MainICFuntion over the same per-device state and invokes its
            // die-specific upgrade-class assignment by name.
            MainICFuntion ICfun = new MainICFuntion(m_iDev, ref LocalVariable, ref m_GBV);

            Type t = typeof(MainICFuntion);
            var m = t.GetMethod("AssignFWUpgradeClassFormDie_V6");
            m.Invoke(ICfun,new object[]{ iDieNumber});
        }

        /// <summary>
        /// EventFunction 換 Protocol_API 引用並協助處理其他關聯式操作.
        /// </summary>
        public void ChangeProtocol()
        {
            // The selected item text is that row's own UI_ShowName, so this finds the row at
            // SelectedIndex as long as the table is unchanged since CreatAutoSelectTable.
            DataRow[] ProtocolItem = AutoSelectTable.Select(string.Format("{0} = '{1}'", ICTableColumn.UI_ShowName.ToString(), m_stuProtocolTable.item[m_stuProtocolTable.SelectedIndex].ToString()));
            AssignProtocol_API(ProtocolItem);
            // Records the selected UI_ShowName as the current protocol in Globe_Multi.
            m_GBV.Globe_Multi.NowSelectedProtocol = string.Format("{0}", m_stuProtocolTable.item[m_stuProtocolTable.SelectedIndex].ToString());
        }

        /// <summary>
        /// ConnetBtnClick 連線控制處理並處理其他關聯性操作.
        /// </summary>
        public int ConnectionBase(string tag)
        {
            // The tag goes straight to commonflow_add_dev: the remote path passes "wifi", the
            // local path the device index as text. Callers here treat a negative result as
            // failure.
            int ret = m_GBV.Globe_Multi.m_Flow.commonflow_add_dev(tag);
            // Cleared before printing so msg_str collects only this call's text, which is appended
            // to strInforMessage at the end.
            CommonFlow.msg_str = string.Empty;
            CommonFlow.api_print_ts_info(LocalVariable.tpdev.dev);

            INI_Tool _ini = new INI_Tool(ITS_Directory.Setting_INI);

            //check dual usb
            if (_ini.IniReadBool("Main", "Read_DualUSB_Info", false))
            {	//Get map device path from Master USB
                m_GBV.Globe_Multi.m_Flow.g_StopReadMonitor(100);
                m_GBV.Globe_Multi.m_Flow.m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iDev].strDevPath);

                CommonFlow.api_read_then_print_m2v_info(LocalVariable.tpdev.dev);
                m_GBV.Globe_Multi.m_Flow.g_OpenReadMonitor();
            }

            m_GBV.ConsoleTool.strInforMessage += CommonFlow.msg_str;
            return ret;
        }

        /// <summary>
        /// ConnectBtnClick 離線連結切斷
        /// </summary>
        public void DisconnectionBase()
        {
            // Removal goes through the same flow object that ConnectionBase added the device
            // through.
            m_GBV.Globe_Multi.m_Flow.commonflow_remove_dev();
        }

        /// <summary>
        /// CMDTestTool 遠端或本機連線處理並處理其他關聯性操作.
        /// </summary>
        public bool RemoteConnectionBase()
        {
            // Marked DEVINITIAL first and set to Connected only at the end of the success path;
            // the failure returns leave it as DEVINITIAL.
            StaticVar.lsMain_USBDevInfo[m_iDev].NowDevStatus = DevStatus.DEVINITIAL;

            // SelectedIndex is 0 in a new struct, so the first connect always takes this branch
            // and loads the default row; the filter is built the same way CreatAutoSelectTable
            // builds UI_ShowName, "Protocol_DEF" followed by "Default".
            if (m_stuProtocolTable.SelectedIndex <= 0)
            {
                string drFilter = string.Format("{0} = '{1}{2}'", ICTableColumn.UI_ShowName, IC_PROTOCOL_FUN.enum_Protocol_Name.Protocol_DEF, IC_PROTOCOL_FUN.enum_Interface_Name.Default);
                DataRow[] _findRow = AutoSelectTable.Select(drFilter);
                // _findRow[0] throws if no default row exists; CreatAutoSelectTable adds one only
                // when both enums contain the Protocol_DEF and Default members.
                m_stuProtocolTable.SelectedIndex = AutoSelectTable.Rows.IndexOf(_findRow[0]);
                ChangeProtocol();
            }

            if (ConnectionBase("wifi") < 0)
            {
                return false;
            }

            m_GBV.Globe_Multi.m_Flow.g_StopReadMonitor(100);

            // The protocol type is read after ConnectionBase; for V6 the filter asks for
            // "Protocol_V6_WIFI", which exists only if enum_Protocol_Name has a Protocol_V6
            // member.
            string strFilter = string.Format("{0} = 'Protocol_{1}{2}'", ICTableColumn.UI_ShowName, LocalVariable.Var_Multi.ProtocolType, IC_PROTOCOL_FUN.enum_Interface_Name._WIFI);
            DataRow[] findRow = AutoSelectTable.Select(strFilter);

            // No matching row: report MCU and protocol version, send the info-lock message for
            // this device index, log in console mode and return false.
            if (findRow.Count() == 0)
            {
                string strMsg = string.Format("\r\nMCU:{0}\nProtocol:V{1}\n", LocalVariable.Var_Multi.DevPanelInfo.MCU, LocalVariable.Var_Multi.Protocol_VerNum);
                m_GBV.ConsoleTool.strInforMessage += strMsg;

                //Update passwork img, only support for 1 device
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_LOCK_INFO_PIC, (IntPtr)m_iDev, IntPtr.Zero);

                if (StaticVar._ITSTool_Var == enMode.Console_Mode)
                {
                    StaticVar.LogWrite(ConsoleLogType.Dbg, "Not found match protocol!\r\n");
                }
                return false;
            }

            // The row index equals the item key, so SelectedIndex and the loaded protocol stay in
            // step.
            m_stuProtocolTable.SelectedIndex = AutoSelectTable.Rows.IndexOf(findRow[0]);
            ChangeProtocol();

            //~~Welcome Messagebox
            m_GBV.Globe_Multi.m_Flow.g_OpenReadMonitor();
            // Two WM_USERMODE messages are sent: first with 16 and an empty text, then with 1 and
            // the mode text built below.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_USERMODE, (IntPtr)16, "");

            string strWMUSERMODEMsg = string.Format("Now Device is {0}.\n\n",
                LocalVariable.FW_Upgrade_DevStatus.Master_Mode.ToString());
            if (StaticVar._ITSTool_Var == enMode.Console_Mode)
            {
                StaticVar.LogWrite(ConsoleLogType.Msg, strWMUSERMODEMsg);
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_USERMODE, (IntPtr)1, strWMUSERMODEMsg);

            StaticVar.lsMain_USBDevInfo[m_iDev].NowDevStatus = DevStatus.Connected;
            m_GBV.Globe_Multi.m_Flow.g_OpenReadMonitor();


            return true;
        }

        /// <summary>
        /// CMDTestTool 遠端或本機離線斷開處理並處理其他關聯性操作.
        /// </summary>
        public bool RemoteDisconnect()
        {

            return true;
        }

        /// <summary>
        /// 取得 PID_API.
        /// </summary>
        public ushort GetDevicePid()
        {
            // A PID is returned only when exactly one device is enumerated; 0 covers both no
            // device and several devices.
            if (StaticVar.iNowDeviceCnts == 1)
            {
                return Static_HID.m_New_USBDevInfo[0].usPID;
            }
            else
            {
                return 0;
            }
        }

        private bool WriteProfilePath(string sPath, ref string err_msg)
        {
            bool ret;
            // History.ini must already exist; it is not created here, and err_msg is set when it
            // is missing.
            ret = System.IO.File.Exists(ITS_Directory.History_INI);

            if (ret == false)
            {
                err_msg = "History.ini doesn't exist\n";
                return false;
            }

            INI_Tool _ini = new INI_Tool(ITS_Directory.History_INI);
            _ini.IniWriteValueW("SensorTest_ProfilePath", "Path", sPath);

            return true;
        }

        /// <summary>
        /// Builds a lookup key from the device values named in lsItemSequence, in that order and
        /// joined by '_', finds that key in the Mode_Setting section of ChoiceINI and writes the
        /// matched path to History.ini. For SensorID value 3 followed by PID 0x1234 the key is
        /// "3_1234". Failures return false with err_msg set, except an unsupported item, which
        /// returns false without a message.
        /// </summary>
        public bool CallITSFunc(INI_Tool ChoiceINI, List<enTestSelect> lsItemSequence, int device_id, ref string err_msg)
        {
            byte[] temp_data = new byte[0];
            FW_MODE chk_mode = FW_MODE.UNKNOW_MODE;
            bool is_boot_mode = false;

            bool flag_normal_boot = m_GBV.Globe_Multi._DeviceMain.CheckDevMode_API(ref is_boot_mode, FW_MODE.AP_MODE);
            // A failed mode read is mapped to UNKNOW_MODE; otherwise AP_MODE if the check passes,
            // else BL_MODE.
            chk_mode = is_boot_mode ? FW_MODE.UNKNOW_MODE : (flag_normal_boot ? FW_MODE.AP_MODE : FW_MODE.BL_MODE);

            m_GBV.Globe_Multi.m_Method_CMD.Get_ProtocolVersion(out temp_data);
            // Needs at least three bytes from Get_ProtocolVersion; this version and chk_mode are
            // passed to each later read.
            Version protocol = new Version(temp_data[0], temp_data[1], temp_data[2]);

            int protocol_tp;
            string chrome_id_str, protocol_chrome_stage_str, hid_pid_str;
            Dictionary<string, string> dtMode = new Dictionary<string, string>();

            dtMode = ChoiceINI.IniReadAllKeysandValuesByString("Mode_Setting");
            // A null section result fails before any per-item device read.
            if (dtMode == null)
            {
                err_msg = "Mode list empty!\r\n";
                return false;
            }

            protocol_chrome_stage_str = string.Empty;

            foreach (enTestSelect lsItem in lsItemSequence)
            {
                switch (lsItem)
                {
                    case enTestSelect.SensorID:
                        m_GBV.Globe_Multi.m_Method_CMD.Get_TPSensor(chk_mode, protocol, out temp_data);
                        // Byte 2 of the sensor reply is the value; a null reply adds "-1" to the
                        // key instead of failing.
                        protocol_tp = (temp_data == null) ? -1 : temp_data[2];
                        protocol_chrome_stage_str += (protocol_chrome_stage_str == string.Empty) ? protocol_tp.ToString() : "_" + protocol_tp.ToString();
                        break;
                    case enTestSelect.EDID:
                        List<byte[]> monitorEDIDdata = new List<byte[]>();
                        string u16monitorEDIDstr = string.Empty;
                        try
                        {
                            m_GBV.Globe_Multi.m_Method_CMD.Get_UsingMonitorEDID(ref monitorEDIDdata);
                            // An empty EDID list adds nothing to the key; any exception, including
                            // an entry shorter than 12 bytes, fails with "EDID Read Fail!".
                            if (monitorEDIDdata.Count > 0)
                            {
                                u16monitorEDIDstr = "";
                                // Each byte pair is printed high byte first: bytes 8=0x01, 9=0x02,
                                // 10=0x03, 11=0x04 give "02010403".
                                u16monitorEDIDstr += monitorEDIDdata[0][9].ToString("X2");
                                u16monitorEDIDstr += monitorEDIDdata[0][8].ToString("X2");
                                u16monitorEDIDstr += monitorEDIDdata[0][11].ToString("X2");
                                u16monitorEDIDstr += monitorEDIDdata[0][10].ToString("X2");

                                protocol_chrome_stage_str += (protocol_chrome_stage_str == string.Empty) ? u16monitorEDIDstr : "_" + u16monitorEDIDstr;
                            }
                        }
                        catch (Exception)
                        {
                            err_msg = "EDID Read Fail!";
                            return false;
                        }
                        break;
                    case enTestSelect.FWID:

                        m_GBV.Globe_Multi.m_Method_CMD.Get_ChromeInfo(chk_mode, protocol, out temp_data);
                        // Bytes are swapped in pairs, high byte first: [0x01,0x02,0x03,0x04] gives
                        // "02010403". A null reply fails here, unlike SensorID and PID.
                        chrome_id_str = (temp_data != null) ? (temp_data[1].ToString("X2") + temp_data[0].ToString("X2") + temp_data[3].ToString("X2") + temp_data[2].ToString("X2")) : "not support";
                        if (chrome_id_str.Equals("not support"))
                        {
                            err_msg = "not supported FW ID.";
                            return false;
                        }
                        protocol_chrome_stage_str += (protocol_chrome_stage_str == string.Empty) ? chrome_id_str : "_" + chrome_id_str;
                        break;
                    case enTestSelect.PID:
                        m_GBV.Globe_Multi.m_Method_CMD.Get_HID_Info(chk_mode, protocol, out temp_data);
                        // The PID is little-endian in bytes 0 and 1, so [0x34,0x12] gives "1234";
                        // a null reply falls back to the enumerated PID of device_id, formatted
                        // the same way.
                        hid_pid_str = (temp_data != null) ? string.Format("{0:X4}", (temp_data[1] << 8) | temp_data[0]) : string.Format("{0:X4}", StaticVar.lsMain_USBDevInfo[device_id].usPID);
                        protocol_chrome_stage_str += (protocol_chrome_stage_str == string.Empty) ? hid_pid_str : "_" + hid_pid_str;
                        break;
                    default:
                        // Any other item aborts the whole lookup without setting err_msg.
                        return false;
                }
            }

            string str_profile_path = string.Empty;
            // Exact, case-sensitive comparison of the whole key against each INI key.
            foreach (KeyValuePair<string, string> kpMode in dtMode)
            {
                if (kpMode.Key == protocol_chrome_stage_str)
                {
                    str_profile_path = kpMode.Value;
                    break;
                }
            }
            if (str_profile_path == string.Empty)
            {
                err_msg = "Mode setting is not found.\n";
                return false;
            }

            return WriteProfilePath(str_profile_path, ref err_msg);
        }

        /// <summary>
        /// FW_Upgrade_API 連線控制處理並處理其他關聯性操作.
        /// </summary>
        public bool fakeConnectionBase(out string Msg)
        {
            // Connects without ConnectionBase or enumeration: the protocol type is forced to V6
            // and the I2C row "Protocol_V6I2C" is selected. Msg collects the error text and, for a
            // USB bridge, the bridge version text.
            Msg = string.Empty;
            if (m_stuProtocolTable.SelectedIndex <= 0)
            {
                string drFilter = string.Format("{0} = '{1}{2}'", ICTableColumn.UI_ShowName, IC_PROTOCOL_FUN.enum_Protocol_Name.Protocol_DEF, IC_PROTOCOL_FUN.enum_Interface_Name.Default);
                DataRow[] _findRow = AutoSelectTable.Select(drFilter);
                m_stuProtocolTable.SelectedIndex = AutoSelectTable.Rows.IndexOf(_findRow[0]);
                ChangeProtocol();
            }

            // Overwrites any protocol type found earlier, so the filter below always asks for the
            // V6 I2C row.
            LocalVariable.Var_Multi.ProtocolType = enPROTOCOL.V6;

            string strFilter = string.Format("{0} = 'Protocol_{1}{2}'", ICTableColumn.UI_ShowName, LocalVariable.Var_Multi.ProtocolType, IC_PROTOCOL_FUN.enum_Interface_Name.I2C);
            DataRow[] findRow;

            findRow = AutoSelectTable.Select(strFilter);

            if (findRow.Count() == 0)
            {
                string strMsg = string.Format("\r\n[MSG] MCU:{0}\nProtocol:V{1}\n",
                    LocalVariable.Var_Multi.DevPanelInfo.MCU, LocalVariable.Var_Multi.Protocol_VerNum);
                m_GBV.ConsoleTool.strInforMessage += strMsg;

                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_LOCK_INFO_PIC, (IntPtr)m_iDev, IntPtr.Zero);
                // A USB bridge goes through BridgePowerOff before the failure return; other
                // interface types are left as they are.
                if (CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE)
                {
                    BridgePowerOff();
                }
                if (CommonExt.StaticVar._ITSTool_Var == CommonExt.enMode.Console_Mode)
                {
                    CommonExt.StaticVar.LogWrite(ConsoleLogType.Dbg, "Not found match protocol!\r\n");
                }
                Msg += "[ERROR] Not found match protocol!";
                return false;
            }
            m_stuProtocolTable.SelectedIndex = AutoSelectTable.Rows.IndexOf(findRow[0]);
            // Records a fixed IC name, as no kernel read happens on this path.
            iLasttimeICType = "ILI2901";
            ChangeProtocol();

            //~~Welcome Messagebox
            LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, enWM_MSG.WM_USERMODE, (IntPtr)16, "");

            string strWMUSERMODEMsg = string.Format("Now Device is {0}.\n\n",
                LocalVariable.FW_Upgrade_DevStatus.Master_Mode.ToString());
            if (CommonExt.StaticVar._ITSTool_Var == CommonExt.enMode.Console_Mode)
            {
                CommonExt.StaticVar.LogWrite(ConsoleLogType.Msg, strWMUSERMODEMsg);
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_USERMODE, (IntPtr)1, strWMUSERMODEMsg);

            CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].NowDevStatus = DevStatus.Connected;
            m_GBV.Globe_Multi.m_Flow.g_OpenReadMonitor();



            if (CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE)
            {
                string dtempStr = "";
                // The bridge version is read only after the slot is marked Connected and
                // monitoring is reopened; its text is appended to Msg.
                m_GBV.Globe_Multi.strBridgeVer = m_GBV.Globe_Multi._DeviceMain.ReadBridgeVer_API(ref dtempStr);
                Msg += dtempStr;
            }

            return true;
        }

        /// <summary>
        /// FW_Upgrade_API 連線控制處理並處理其他關聯性操作.
        /// </summary>
        public bool LocalConnectionBase(out string Msg)
        {
            Msg = "";
            CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].NowDevStatus = DevStatus.DEVINITIAL;
            m_GBV.Globe_Multi.m_Flow.g_StopReadMonitor(100);

            // Enumeration updates the shared device count, and the ADD_NEW sync runs before
            // lsMain_USBDevInfo[m_iDev] is read below for its device type.
            CommonExt.StaticVar.iNowDeviceCnts = Static_HID.EnumDevice(0);
            // A zero or negative count fails, and the error is also copied into Msg.
            if (CommonExt.StaticVar.iNowDeviceCnts <= 0)
            {
                m_GBV.ConsoleTool.strInforMessage += "[ERROR] EnumDevice Fail!!";
                Msg += m_GBV.ConsoleTool.strInforMessage;
                return false;
            }
            Static_HID.SyncMaiDevInfoBuff(DevSyncStatus.ADD_NEW);

            if (CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE)
            {	//bridge need setting INT/VCC mode
                // Bridge setup must succeed before any protocol work: power-on with the shared
                // delay setting, then the INT pin pulled high; either failure returns false with
                // Msg still empty.
                if (m_GBV.Globe_Multi.m_Flow.BridgeSettingInit_API(CommonExt.StaticVar.bridgeSetting.m_bridge_var.iPower_On_DelayTime) == false)
                {
                    return false;
                }

                if (!m_GBV.Globe_Multi.m_Flow.SetBridge_INT_Status_API(GPIO_PIN_TYPE.PULL_HIGH))
                {
                    return false;
                }
            }

            if (m_stuProtocolTable.SelectedIndex <= 0)
            {
                string drFilter = string.Format("{0} = '{1}{2}'", ICTableColumn.UI_ShowName, IC_PROTOCOL_FUN.enum_Protocol_Name.Protocol_DEF, IC_PROTOCOL_FUN.enum_Interface_Name.Default);
                DataRow[] _findRow = AutoSelectTable.Select(drFilter);
                m_stuProtocolTable.SelectedIndex = AutoSelectTable.Rows.IndexOf(_findRow[0]);
                ChangeProtocol();
            }

            // The device index is the tag, e.g. "0" for slot 0; on failure a bridge is returned to
            // normal before returning.
            if (ConnectionBase(string.Format("{0}", m_iDev)) < 0)
            {
                if (CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE)
                {
                    BridgePowerOff();
                }
                return false;
            }
            // ConnectionBase may reopen monitoring in its dual-USB branch, so it is stopped again
            // here.
            m_GBV.Globe_Multi.m_Flow.g_StopReadMonitor(100);

            // The interface comes from the device type: for a V6 device USB_BRIDGE gives
            // "Protocol_V6I2C" and HID gives "Protocol_V6Hid".
            string strFilter = string.Format("{0} = 'Protocol_{1}{2}'",
                ICTableColumn.UI_ShowName, LocalVariable.Var_Multi.ProtocolType,
                get_interface(CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType));
            DataRow[] findRow = AutoSelectTable.Select(strFilter);

            if (findRow.Count() == 0)
            {
                string strMsg = string.Format("\r\n[MSG] MCU:{0}\nProtocol:V{1}\n", 
                    LocalVariable.Var_Multi.DevPanelInfo.MCU, LocalVariable.Var_Multi.Protocol_VerNum);
                m_GBV.ConsoleTool.strInforMessage += strMsg;

                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_LOCK_INFO_PIC, (IntPtr)m_iDev, IntPtr.Zero);
                if (CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE)
                {
                    BridgePowerOff();
                }
                if (CommonExt.StaticVar._ITSTool_Var == CommonExt.enMode.Console_Mode)
                {
                    CommonExt.StaticVar.LogWrite(ConsoleLogType.Dbg, "Not found match protocol!\r\n");
                }
                Msg += "[ERROR] Not found match protocol!";
                return false;
            }
            m_stuProtocolTable.SelectedIndex = AutoSelectTable.Rows.IndexOf(findRow[0]);
            // Records the MCU name read for this device.
            iLasttimeICType = LocalVariable.Var_Multi.DevPanelInfo.MCU;
            ChangeProtocol();

            //~~Welcome Messagebox
            LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, enWM_MSG.WM_USERMODE, (IntPtr)16, "");

            string strWMUSERMODEMsg = string.Format("Now Device is {0}.\n\n",
                LocalVariable.FW_Upgrade_DevStatus.Master_Mode.ToString());
            if (CommonExt.StaticVar._ITSTool_Var == CommonExt.enMode.Console_Mode)
            {
                CommonExt.StaticVar.LogWrite(ConsoleLogType.Msg, strWMUSERMODEMsg);
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_USERMODE, (IntPtr)1, strWMUSERMODEMsg);

            CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].NowDevStatus = DevStatus.Connected;
            m_GBV.Globe_Multi.m_Flow.g_OpenReadMonitor();



            if (CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE)
            {
                string dtempStr = "";
                m_GBV.Globe_Multi.strBridgeVer = m_GBV.Globe_Multi._DeviceMain.ReadBridgeVer_API(ref dtempStr);
                Msg += dtempStr;
            }

            return true;
        }

        private void BridgePowerOff()
        {
            bool flagDelay = false;
            // The delay is requested in every mode except DLL.
            if (CommonExt.StaticVar._ITSTool_Var != enMode.DLL)
            {
                flagDelay = true;
            }

            m_GBV.Globe_Multi.m_Flow.TP_BackToNormal(flagDelay);
        }

        /// <summary>
        /// 取得 Interface 名稱
        /// </summary>
        public IC_PROTOCOL_FUN.enum_Interface_Name get_interface(DEV_INTERFACE_TYPE type)
        {
            // A type not listed maps to Default, which CreatAutoSelectTable pairs only with
            // Protocol_DEF, so a filter such as "Protocol_V6Default" finds no row and the connect
            // path fails.
            switch (type)
            {
                case DEV_INTERFACE_TYPE.USB_BRIDGE:
                    return IC_PROTOCOL_FUN.enum_Interface_Name.I2C;
                case DEV_INTERFACE_TYPE.HID:
                case DEV_INTERFACE_TYPE.HIDHH:
                    return IC_PROTOCOL_FUN.enum_Interface_Name.Hid;
                case DEV_INTERFACE_TYPE.WIFIBridge_USB:
                case DEV_INTERFACE_TYPE.WIFIBridge_LAN:
                    return IC_PROTOCOL_FUN.enum_Interface_Name._WIFI;
                default:
                    return IC_PROTOCOL_FUN.enum_Interface_Name.Default;
            }
        }

        /// <summary>
        /// 處理 Return FW Update Protocol Name 真正實際工作事項.
        /// </summary>
        public string ReturnProtocolName()
        {
            bool flag = false;
            // One counter limits both retry loops. The check runs before the decrement, so the
            // first loop makes at most 11 attempts, timeout 10 down to 0.
            int timeout = 10;

            byte[] tmp = new byte[3];

            do
            {
                if (timeout-- < 0) { break; }
                flag = m_GBV.Globe_Multi.m_Method_CMD.Get_ProtocolVersion(out tmp);
            } while (!flag);
            // Protocol_VerNum decides ProtocolType below, which the connect paths use to pick the
            // table row.
            LocalVariable.Var_Multi.Protocol_VerNum = new Version(tmp[0], tmp[1], tmp[2]);

            switch (LocalVariable.Var_Multi.Protocol_VerNum.Major)
            {
                case 1:
                    // Major 1 splits on the minor number: 1.8 maps to V6, 1.7 to V3.
                    LocalVariable.Var_Multi.ProtocolType = LocalVariable.Var_Multi.Protocol_VerNum.Minor > 7 ? enPROTOCOL.V6 : enPROTOCOL.V3;
                    break;
                case 3:
                case 6:
                    // Maps the major number through enPROTOCOL's numeric values, so 6 becomes the
                    // member whose value is 6; Enum.GetName returns null when no member has that
                    // value, and Enum.Parse then throws.
                    LocalVariable.Var_Multi.ProtocolType = (enPROTOCOL)Enum.Parse(typeof(enPROTOCOL), Enum.GetName(typeof(enPROTOCOL), LocalVariable.Var_Multi.Protocol_VerNum.Major));
                    break;
                default:
                    LocalVariable.Var_Multi.ProtocolType = enPROTOCOL.none;
                    StaticVar.LogWrite(ConsoleLogType.Msg, string.Format("Not Support Protocol : V{0}\r\n", LocalVariable.Var_Multi.Protocol_VerNum));
                    break;
            }
            tmp = new byte[0];
            do
            {
                // Continues with what the first loop left: after one successful try timeout is 9
                // and up to 10 kernel reads follow; after 11 failed tries it is -2, this loop
                // exits at once and tmp stays empty, so the MCU name is kept.
                if (timeout-- < 0) { break; }
                flag = m_GBV.Globe_Multi.m_Flow.Get_KernelVersion_API(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out tmp);
            } while (!flag);

            if (tmp.Length > 0)
            {
                if (LocalVariable.Var_Multi.bUseKernelInfo == true)
                {
                    // With kernel info, the first five bytes are read as ASCII after "ILI";
                    // otherwise bytes 1 and 0 are printed in hex, so tmp[0]=0x34, tmp[1]=0x12
                    // gives "ILI1234".
                    LocalVariable.Var_Multi.DevPanelInfo.MCU = string.Format("ILI{0}", ThirdPartyTools.StringTool.ASCIIToString(tmp, 0, 5));
                }
                else
                {
                    LocalVariable.Var_Multi.DevPanelInfo.MCU = string.Format("ILI{0:X2}{1:X2}", tmp[1], tmp[0]);
                }
                LocalVariable.Var_Multi.DevPanelInfo.MCU = m_GBV.Globe_Multi.m_Flow.ILIxxxx_To_ILIxxxxS(LocalVariable.Var_Multi.DevPanelInfo.MCU);
            }
            IC_PROTOCOL_FUN.enum_Interface_Name interface_name = get_interface(CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType);
            // Returns a filter in the format the connect paths build, e.g. "UI_ShowName =
            // 'Protocol_V6Hid'" for a V6 HID device.
            return string.Format("{0} = 'Protocol_{1}{2}'", ICTableColumn.UI_ShowName, LocalVariable.Var_Multi.ProtocolType, interface_name);
        }

        /// <summary>
        /// 產生 AutoSelectTable and ToolStripCDC .ComboBox Data Source.
        /// </summary>
        public void CreatAutoSelectTable()
        {
            // Adding these columns again throws on the duplicate names, so this runs once per
            // instance, from the constructor.
            AutoSelectTable.Columns.Add(ICTableColumn.UI_ShowName.ToString(), typeof(string));
            AutoSelectTable.Columns.Add(ICTableColumn.Protocol.ToString(), typeof(string));
            AutoSelectTable.Columns.Add(ICTableColumn.Interface.ToString(), typeof(string));

            IEnumerable<IC_PROTOCOL_FUN.enum_Protocol_Name> ProtocolName = EnumTool.EnumToList<IC_PROTOCOL_FUN.enum_Protocol_Name>();
            IEnumerable<IC_PROTOCOL_FUN.enum_Interface_Name> InterfaceName = EnumTool.EnumToList<IC_PROTOCOL_FUN.enum_Interface_Name>();
            string CMD_Structure;

            foreach (var _protocol_name in ProtocolName)
            {
                foreach (var _interface_name in InterfaceName)
                {
                    // Protocol_DEF is paired only with Default and every other protocol only with
                    // non-Default interfaces; if the enums held Protocol_DEF, Protocol_V6 and
                    // Default, I2C, Hid, this would give Protocol_DEFDefault, Protocol_V6I2C and
                    // Protocol_V6Hid.
                    if ((_interface_name == IC_PROTOCOL_FUN.enum_Interface_Name.Default && _protocol_name == IC_PROTOCOL_FUN.enum_Protocol_Name.Protocol_DEF) ||
                        (_interface_name != IC_PROTOCOL_FUN.enum_Interface_Name.Default && _protocol_name != IC_PROTOCOL_FUN.enum_Protocol_Name.Protocol_DEF))
                    {
                        CMD_Structure = string.Format("{0}{1}", _protocol_name, _interface_name);
                        AutoSelectTable.Rows.Add(new object[] { CMD_Structure, _protocol_name.ToString(), _interface_name.ToString() });
                    }
                }
            }

            int iCnt = 0;
            // Replaces the item map; keys are 0-based row indexes in insertion order, so
            // SelectedIndex addresses the same row in both.
            m_stuProtocolTable.item = new Dictionary<int, string>();

            foreach (DataRow _scope in AutoSelectTable.Rows)
            {
                m_stuProtocolTable.item.Add(iCnt++, _scope[ICTableColumn.UI_ShowName.ToString()].ToString());
            }
        }

        /// <summary>
        /// 外部設定 ToolStrip แสดง I2C / HID 選取內容.
        /// </summary>
        public struct _toolStrip_cb_AutoConnect
        {
            /// <summary>
            /// 選取 AutoSelectTable.Row.Index.
            /// </summary>
            public int SelectedIndex;

            /// <summary>
            /// 包含 AutoSelectTable.Columns[enICTableColumn.UI_ShowName].Value.
            /// </summary>
            public Dictionary<int, string> item;
        }
    }
}
