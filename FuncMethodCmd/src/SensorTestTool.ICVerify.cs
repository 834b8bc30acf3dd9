/*
 * Reads the selected touch device's state and runs the IC Verify sensor test item, which checks IC
 * type, interface, PID and channel counts against the spec. ReloadNowDeviceStatus and
 * Get_IC_InformationOnline query the device through the m_GBV_globe flow objects and publish
 * results through out parameters or shared LocalVariable fields. IC_VerifyTest_API dispatches on
 * the FunType in Parameters[0]. Init defines the report page and spec entries in ArrTestResult.
 * The test path either reads live values from the device (START) or re-parses the saved _Report
 * lines (retests), judges each item, fills a one-column DataTable and updates the shared fail
 * counters and stop flag. GPIOTest_API dispatches the GPIO item in the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdPartyTools;
using ErrorMessage;
using System.Windows.Forms;
using static FuncMethodCmd.GBV;
using CommonExt;
using System.Text.RegularExpressions;
using System.Data;
using FuncMethodCmd.Tools;



namespace FuncMethodCmd
{
    public partial class SensorTestTool
    {
        /// <summary>
        /// Opens the selected device, runs the common init/CRC/info sequence and reports its MCU
        /// name and protocol. Returns false when no device is attached, bridge setup fails, init or
        /// CRC read fails, or the firmware is not in AP mode. The out strings are already filled
        /// before the AP-mode check, so a caller still gets them when that last check returns
        /// false.
        /// </summary>
        public bool ReloadNowDeviceStatus(out string NowProtocol, out string Protocol, out string MCU, ref string ErrMsg)
        {
            // Out parameters must be assigned on every path, including the early returns.
            NowProtocol = ""; Protocol = ""; MCU = "";

            if (StaticVar.iNowDeviceCnts == 0)
                return false;

            //Init Flow -> bridge device
            m_GBV_globe.m_Flow.g_OpenReadMonitor();
            string _ProocolType = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType.Desc();
            // Only a USB bridge needs its power-on delay and INT pin set before the protocol is
            // initialised; a failure here appends to ErrMsg and aborts.
            if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE)
            {
                if (!m_GBV_globe.m_Flow.BridgeSettingInit_API(StaticVar.bridgeSetting.m_bridge_var.iPower_On_DelayTime) ||
                            !m_GBV_globe.m_Flow.SetBridge_INT_Status_API(GPIO_PIN_TYPE.HIGH))
                {
                    ErrMsg += string.Format("Bridge initial error or connection error!!\n");
                    return false;
                }
            }

            m_GBV_globe.m_Flow.vfProtocolInit();

            int iRet;

            IntPtr dev = IntPtr.Zero;
            CommonFlow.ilitek_common_info common_info = new CommonFlow.ilitek_common_info();
            CommonFlow.ilitek_ts_callback ts_callback = new CommonFlow.ilitek_ts_callback();

            // The CRC read and info read run only if the previous step returned a non-negative
            // code.
            if ((iRet = m_GBV_globe.m_Flow.commonflow_dev_init(ref dev, ref ts_callback, ref common_info, "setting")) >= 0)
            {
                if ((iRet = m_GBV_globe.m_Flow.api_get_ic_crc(dev)) >= 0)
                {
                    m_GBV_globe.m_Flow.commonflow_get_info(dev, ref common_info);

                }
            }
            // The device handle is released whatever the init and CRC results were.
            m_GBV_globe.m_Flow.commonflow_dev_exit(ref dev);

            // iRet holds the result of the last call made, either init or the CRC read; the return
            // of commonflow_get_info is not checked.
            if (iRet < 0)
            {
                return false;
            }

            // MCU and version are taken from the shared LocalVariable panel and protocol fields
            // rather than from common_info.
            MCU = LocalVariable.Var_Multi.DevPanelInfo.MCU;

            // Hex without padding, so version 6.0.2 becomes "0x6.0x0.0x2".
            Protocol = string.Format("0x{0:X}.0x{1:X}.0x{2:X}",
                LocalVariable.Var_Multi.Protocol_VerNum.Major, LocalVariable.Var_Multi.Protocol_VerNum.Minor, 
                LocalVariable.Var_Multi.Protocol_VerNum.Build);

            // Any protocol type other than V6 is shown as V3, giving for example "Protocol_V6_"
            // followed by the interface description taken earlier.
            NowProtocol = string.Format("Protocol_V{0}_{1}", (LocalVariable.Var_Multi.ProtocolType == 
                enPROTOCOL.V6 ? 6 : 3), _ProocolType);

            if (LocalVariable.FW_Upgrade_DevStatus.Master_Mode != FW_MODE.AP_MODE)
            {
                ErrMsg += string.Format("[MSG] Now Device is not AP Mode!!\n");
                return false;
            }

            return true;
        }

        /// <summary>for dynamic analysis custID and fwId use</summary>
        /// <returns></returns>
        public bool Get_IC_InformationOnline()
        {
            string sCustomerID = "not support";
            string sFWID = "not support";

            FW_MODE nowMode = FW_MODE.AP_MODE;

            bool ret_b = false;
            // ret_b reports a device error; btemp tells whether the device answered as ICE mode.
            bool btemp = m_GBV_globe._DeviceMain.CheckDevMode_API(ref ret_b, FW_MODE.ICE_MODE);
            // Error gives UNKNOW_MODE, otherwise ICE or AP. On error the method returns before
            // anything is stored.
            nowMode = (ret_b ? FW_MODE.UNKNOW_MODE : (btemp ? FW_MODE.ICE_MODE : FW_MODE.AP_MODE));
            if (ret_b)
                return false;

            //use temp value
            byte[] data = new byte[0];
            // If the protocol version cannot be read, 0.0.0 is passed to Get_ChromeInfo.
            Version ic_ver = new Version(0, 0, 0);
            if (m_GBV_globe.m_Method_CMD.Get_ProtocolVersion(out data))
                ic_ver = new Version(data[0], data[1], data[2]);
            m_GBV_globe.m_Method_CMD.Get_ChromeInfo(nowMode, ic_ver, out data);

            // When no info is returned, both IDs keep the "not support" text.
            if (data != null)
            {
                // Little-endian bytes are printed high byte first: data[0]=0x34 and data[1]=0x12
                // give "0x1234"; the FW ID uses bytes 2 and 3 the same way.
                sCustomerID = string.Format("0x{0}{1}", data[1].ToString("X2"), data[0].ToString("X2"));
                sFWID = string.Format("0x{0}{1}", data[3].ToString("X2"), data[2].ToString("X2"));
            }

            // The IDs are published through shared state instead of a return value; the method
            // returns true even when they stay "not support".
            LocalVariable.VarSenTest_Multi.sOriginalCustomerID = sCustomerID;
            LocalVariable.VarSenTest_Multi.sOriginalFWID = sFWID;
            return true;
        }


        #region === IC Verify Function ===

        /// <summary>
        /// IC Verify Function
        /// </summary>
        /// <param name="Parameters"></param>
        /// <returns></returns>
        public bool IC_VerifyTest_API(params object[] Parameters)
        {
            // Parameters[0] must be a FunType; START and both retest kinds share one test routine,
            // and every other value returns false.
            FunType _ItemFunType = (FunType)(Parameters[0]);

            switch (_ItemFunType)
            {
                case FunType.Init:
                    return IC_VerifyTest_Init();
                case FunType.START:
                case FunType.RETEST:
                case FunType.RETEST_SINGLE_ITEM:
                    return IC_VerifyTest_Test(Parameters);
                default:
                    return false;
            }
        }

        /// <summary>IC Verify Function initial parameter</summary>
        /// <returns></returns>
        public bool IC_VerifyTest_Init()
        {
            // Builds the Panel_Info entry: one report page named "IC_Verify", one empty DataTable,
            // and the report marked as empty until a test fills it.
            MultiSenTest_VAR.TestStatus item = ArrTestResult[TestItemNameDefine.enPanel_Info];
            item.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enPanel_Info);

            item.iResultCnts = 1;
            item.ReportPageName = new string[item.iResultCnts];
            item.ReportPageName[0] = "IC_Verify";

            // Only the outer array is made here; the test routine creates the row-name array once
            // it knows how many items there are.
            item.RowHeaderName = new string[item.iResultCnts][];

            item.DT_ReportArr = new System.Data.DataTable[item.iResultCnts];
            for (int i = 0; i < item.iResultCnts; ++i)
            {
                item.DT_ReportArr[i] = new System.Data.DataTable();
            }

            item.IsReportNull = Enumerable.Repeat(true, item.iResultCnts).ToList();

            AddTestItemAttributes(ref item.SPEC, "IC_Type", "" , "{0:S}"
                , enSPECShowType.SingleShowAndCheck, enSPECFormat.Text, enSPECVisible.Visible);
            // The Interface spec's choices are the enum names joined by ';', i.e.
            // "I2C;USB_BRIDGE".
            AddTestItemAttributes(ref item.SPEC, "Interface", "", string.Join(";",
                    new string[]{ DEV_INTERFACE_TYPE.I2C.ToString(),DEV_INTERFACE_TYPE.USB_BRIDGE.ToString()})
                , enSPECShowType.ExtraControl, enSPECFormat.Text, enSPECVisible.Visible);
            AddTestItemAttributes(ref item.SPEC, "PID", "0x0001" , "0x{0:X}"
                , enSPECShowType.SingleShowAndCheck, enSPECFormat._Hex, enSPECVisible.Visible);
            AddTestItemAttributes(ref item.SPEC, "XChannel", "0" , "{0}"
                , enSPECShowType.SingleShowAndCheck, enSPECFormat.Number, enSPECVisible.Visible);
            AddTestItemAttributes(ref item.SPEC, "YChannel", "0" , "{0}"
                , enSPECShowType.SingleShowAndCheck, enSPECFormat.Number, enSPECVisible.Visible);

            // The edited entry is stored back into ArrTestResult.
            ArrTestResult[TestItemNameDefine.enPanel_Info] = item;
            return true;
        }

        /// <summary>IC Verify Function start to test</summary>
        /// <param name="Parameters"></param>
        /// <returns></returns>
        public bool IC_VerifyTest_Test(params object[] Parameters)
        {
            FunType _ItemFunType = (FunType)(Parameters[0]);
            // The optional message in Parameters[3] is passed on to every grid update.
            string _strMsg = (Parameters.Length > 3) ? (string)(Parameters[3]) : "";
            if (_ItemFunType == FunType.START)
            {
                StaticVar.LogWrite(ConsoleLogType.Title, "\r\n************Sensor Test - IC Verify************\r\n");

                // Only a full START switches touch mode: FingerTouch is disabled on V6, DebugMode
                // on other protocols.
                if (LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V6)
                {
                    m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.FingerTouch, Command._SWITCH.Dis);
                }
                else
                {
                    m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.DebugMode, Command._SWITCH.Dis);
                }
            }

            string _strProtocol = "";
            int iCnts = (int)enWM_MultiDev.DevTestStart;
            // Tells the main form this device's test has started, then sends the first progress
            // step, tagged "Panel_Info:index".
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_Multi_DeviceControl, (IntPtr)iCnts, (IntPtr)m_iSelectedDev);

            iCnts = 1;
            string Item = string.Format("{0}:{1}", TestItemNameDefine.enPanel_Info, m_iSelectedDev);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MultiDev_Progressbar, (IntPtr)iCnts, Item);

            MultiSenTest_VAR.TestStatus _result = ArrTestResult[TestItemNameDefine.enPanel_Info];
            if (_ItemFunType == FunType.START)
            {
                m_GBV_globe.m_Flow.g_OpenReadMonitor();
            }

            // The fail count and device-error flag are reset on each run; the global total is only
            // ever increased.
            _result.iFailCnts = 0;
            LocalVariable.VarSenTest_Multi.bIsDevErr = false;

            bool bNeedTestFail = false;
            bool bIsReportNull = false;

            // START checks the live device: not responding or not in AP mode appends the matching
            // error text and forces failure.
            if (_ItemFunType == FunType.START)
            {
                //Test HandShack Mode
                if (!m_GBV_globe._DeviceMain.CheckDevMode_API(ref LocalVariable.VarSenTest_Multi.bIsDevErr, FW_MODE.AP_MODE))
                {
                    if (LocalVariable.VarSenTest_Multi.bIsDevErr)
                    {
                        LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode += ErrorMessage.ErrMsg.SensorTest.DeviceNotFound.Desc() + "\r\n";
                    }
                    else
                    {
                        LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode += ErrorMessage.ErrMsg.SensorTest.Device_Not_AP_Mode.Desc() + "\r\n";
                    }
                    bNeedTestFail = true;
                }

                // Select yields one bool per listed device, so Count equals the number of listed
                // devices and is zero only when the list is empty.
                var ConnectCnts = StaticVar.lsMain_USBDevInfo.Select(x => x.NowDevStatus == DevStatus.Opened).ToList();
                if (ConnectCnts.Count == 0)
                {
                    bNeedTestFail = true;
                    LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode += ErrorMessage.ErrMsg.SensorTest.DeviceNotFound.Desc() + "\r\n";
                }
            }
            else if (_Report.ContainsKey(TestItemNameDefine.enPanel_Info))
            {
                var vfResult = _Report[TestItemNameDefine.enPanel_Info];
                bNeedTestFail = (vfResult.Find(x => x.Contains(ErrorMessage.ErrMsg.SensorTest.DeviceNotFound.Desc()))) != null;
                bNeedTestFail |= (vfResult.Find(x => x.Contains(ErrorMessage.ErrMsg.SensorTest.Device_Not_AP_Mode.Desc()))) != null;
                bIsReportNull |= vfResult.Find(x => x.Contains("[IC_Verify]")).Contains("NG");
            }
            else
            {
                //2016/12/13 V1.0.10.0 pt 13.0 fix for Sensor Test - "IC Verify" SetTestResult Check();
                bNeedTestFail = true;
                bIsReportNull = true;
            }

            // The forced-fail path counts one failure, updates the grid, sets the stop flag and
            // returns false without building the result table.
            if (bNeedTestFail)
            {
                LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                _result.iFailCnts++;
                vfTestDataGridShowResult(_ItemFunType, TestItemNameDefine.enPanel_Info, new object[3] { _result.iFailCnts, true, _strMsg });
                ArrTestResult[TestItemNameDefine.enPanel_Info] = _result;

                if (_ItemFunType == FunType.START)
                {
                    StaticVar.LogWrite(ConsoleLogType.ErrorMsg, string.Format("{0}\r\n", LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode));
                    StaticVar.LogWrite(ConsoleLogType.LogFile, "Result: FAIL\r\n");
                }
                LocalVariable.VarSenTest_Multi.bTestFailStop = true;
                // The log text is either a fixed "force stop" line or the collected error codes,
                // indented by six spaces.
                if (string.IsNullOrEmpty(LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode))
                {
                    _strProtocol += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "      Panel Info Error, force stop!\n");
                }
                else
                {
                    _strProtocol += ("      " + LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode);
                }
                // On START a record with only interface and channel counts filled is still sent to
                // the test log, so the failed run appears there.
                if (_ItemFunType == FunType.START)
                {
                    CommonFlow.ilitek_common_info common;
                    common = new CommonFlow.ilitek_common_info();
                    common.quirks = 0;
                    // Interface code: 0 for I2C, 1 for HID over I2C, and 2 for anything else.
                    common._interface = 2;
                    if (m_GBV_globe.m_Flow.isI2C(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                        common._interface = 0;
                    else if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].bIsHID_Over_I2C)
                        common._interface = 1;
                    common.tp.x_ch = (ushort)LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
                    common.tp.y_ch = (ushort)LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
                    common.mcu.ic_full_name = new char[16];
                    common.sys.pid = 0;
                    common.hid.pid = 0;
                    common.protocol.ver = 0;

                    GenLog.SensorTest.AddTestLogStr(LocalVariable.VarSenTest_Multi.handle, _strProtocol, _strProtocol.Length);
                    GenLog.SensorTest.IcVerify(LocalVariable.VarSenTest_Multi.handle, ref common);
                }
                return false;
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MultiDev_Progressbar, (IntPtr)iCnts++, Item);
            // Each Testitem_IC_Verify value becomes one row; the row-name array is sized to the
            // number of items.
            IEnumerable<Testitem_IC_Verify> AllTestItem = (EnumTool.EnumToList<Testitem_IC_Verify>());
            _result.DT_ReportArr[0] = new System.Data.DataTable();
            string Header = "Test Result";
            _result.DT_ReportArr[0].Columns.Add(Header, typeof(string));

            _result.RowHeaderName[0] = new string[AllTestItem.Count()];

            int iPos = 0;

            string sReadMcu = null;
            string sReadInterface = null;
            string sReadIcPID = null;
            string sReadCh = null;

            //get gui status
            bool b_sReadMcu = false;
            bool b_sReadInterface = false;
            bool b_sReadIcPID = false;
            bool b_sReadCh = false;

            ushort pid_high_low = 0;

            string tempStr;
            byte[] hidInfo;
            // Retests take the measured values from the saved report instead of the device.
            if ((_ItemFunType == FunType.RETEST ||
                _ItemFunType == FunType.RETEST_SINGLE_ITEM))
            {
                // Takes the second report line mentioning the item name, which needs at least two
                // such lines, then the field after the first comma.
                sReadMcu = _Report[TestItemNameDefine.enPanel_Info].FindAll(
                    x => x.Contains(Testitem_IC_Verify.IC_Type.ToString()))[1];
                sReadMcu = sReadMcu.Split(',')[1];

                sReadInterface = _Report[TestItemNameDefine.enPanel_Info].FindAll(
                    x => x.Contains(Testitem_IC_Verify.Interface.ToString()))[1];
                sReadInterface = sReadInterface.Split(',')[1];

                sReadIcPID = _Report[TestItemNameDefine.enPanel_Info].FindAll(
                    x => x.Contains(Testitem_IC_Verify.PID.ToString()))[1];
                sReadIcPID = sReadIcPID.Split(',')[1];
                // Strips the two-character prefix, so "0x2301" becomes "2301", unless the spec was
                // "No Judge".
                if (!sReadIcPID.Equals("No Judge"))
                    sReadIcPID = sReadIcPID.Remove(0, 2);

                sReadCh = _Report[TestItemNameDefine.enPanel_Info].Find(
                    x => x.Contains("Channel") && x.Contains("X") && x.Contains("Y"));
                if (sReadCh != null)
                    sReadCh = sReadCh.Split(',')[1].Replace("*", "");

                string pattern = @"X:(\d+)\s+Y:(\d+)";

                // Restores the channel counts from text such as "X:12 Y:20", giving iAA_X=12 and
                // iAA_Y=20; if nothing matches, the previous counts stay.
                Match channel = System.Text.RegularExpressions.Regex.Match(sReadCh ?? "", pattern);
                if (channel.Success)
                {
                    LocalVariable.Var_Multi.DevPanelInfo.iAA_X = int.Parse(channel.Groups[1].Value);
                    LocalVariable.Var_Multi.DevPanelInfo.iAA_Y = int.Parse(channel.Groups[2].Value);
                }
            }
            else
            {
                string strErrCode = "";
                // Refreshes the shared panel info from the device before MCU and channel counts
                // are read from it.
                m_GBV_globe._DeviceMain.Get_IC_Information(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, false, ref strErrCode, ref _result.strErrCode);

                sReadMcu = LocalVariable.Var_Multi.DevPanelInfo.MCU;
                sReadInterface = string.Format("{0}", StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType);

                //2016/12/07 V1.0.10.0 pt 10.1 add Hidinfo PID
                hidInfo = new byte[0];
                m_GBV_globe.m_Method_CMD.Get_HID_Info(FW_MODE.AP_MODE, LocalVariable.Var_Multi.Protocol_VerNum, out hidInfo);
                if (hidInfo != null)
                {
                    // The HID PID is little-endian: hidInfo[0]=0x01 and hidInfo[1]=0x23 give
                    // 0x2301, shown as "2301".
                    int pid = (hidInfo[1] << 8) | hidInfo[0];
                    sReadIcPID = pid.ToString("X4");
                    pid_high_low = (ushort)((hidInfo[1] << 8) | hidInfo[0]);
                }
                else
                {
                    // Without HID info, a plain USB device reports its enumerated PID and a
                    // HID-over-I2C device takes the spec PID instead.
                    if (!StaticVar.lsMain_USBDevInfo[m_iSelectedDev].bIsHID_Over_I2C)
                        sReadIcPID = string.Format("{0:X4}", StaticVar.lsMain_USBDevInfo[m_iSelectedDev].usPID);
                    else
                        GetSpecData(_result.SPEC, Testitem_IC_Verify.PID.ToString(), out sReadIcPID);
                }

                sReadCh = string.Format("X:{0} Y:{1}", LocalVariable.Var_Multi.DevPanelInfo.iAA_X, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);

            }

            // START and single-item retests let the GenLog IcVerify call judge the values; a full
            // RETEST judges them locally below.
            if(_ItemFunType != FunType.RETEST)
            {
                CommonFlow.ilitek_common_info common;
                common = new CommonFlow.ilitek_common_info();
                common.quirks = 0;
                if (_ItemFunType == FunType.RETEST_SINGLE_ITEM)
                {
                    // "No Judge" maps to PID 0; otherwise the PID text is parsed as hex.
                    common.sys.pid = sReadIcPID.Equals("No Judge") ? (ushort)0 : ushort.Parse(sReadIcPID, System.Globalization.NumberStyles.HexNumber);
                    common.hid.pid = common.sys.pid;

                    // The interface comes from the report text, which must parse as a
                    // DEV_INTERFACE_TYPE name.
                    if (m_GBV_globe.m_Flow.isI2C(EnumTool.ParseEnum<DEV_INTERFACE_TYPE>(sReadInterface))) 
                        common._interface = 0;
                    else if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].bIsHID_Over_I2C)
                        common._interface = 1;
                    else
                        common._interface = 2;

                    common.tp.x_ch = (ushort)LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
                    common.tp.y_ch = (ushort)LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

                    char[] ic_name = sReadMcu.ToCharArray();
                    common.mcu.ic_full_name = new char[16]; // 只允許15，預留1位給結束字元‘\0';
                    // Copies at most 16 characters, so longer MCU names are cut off.
                    Array.Copy(ic_name, 0, common.mcu.ic_full_name, 0, Math.Min(common.mcu.ic_full_name.Length, ic_name.Length));

                    common.protocol.ver = 0;
                }
                else
                {
                    common._interface = 2;
                    if (m_GBV_globe.m_Flow.isI2C(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType))
                        common._interface = 0;
                    else if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].bIsHID_Over_I2C)
                        common._interface = 1;

                    common.tp.x_ch = (ushort)LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
                    common.tp.y_ch = (ushort)LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

                    char[] ic_name = sReadMcu.ToCharArray();
                    common.mcu.ic_full_name = new char[16]; // 只允許15，預留1位給結束字元‘\0';
                    Array.Copy(ic_name, 0, common.mcu.ic_full_name, 0, Math.Min(common.mcu.ic_full_name.Length, ic_name.Length));

                    common.sys.pid = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].usPID;
                    common.hid.pid = pid_high_low;
                    // Packs the version as 0xMMmmbb: 6.0.2 gives (6<<16)+(0<<8)+2 = 393218.
                    common.protocol.ver = (uint)(
                            (LocalVariable.Var_Multi.Protocol_VerNum.Major << 16)
                          + (LocalVariable.Var_Multi.Protocol_VerNum.Minor << 8)
                          + LocalVariable.Var_Multi.Protocol_VerNum.Build
                        );
                }

                GenLog.SensorTest.IcVerify(LocalVariable.VarSenTest_Multi.handle, ref common);
                // The per-item pass flags come back from the log library in the same order as the
                // four items.
                GenLog.SensorTest.Get_IcVerify_Result(LocalVariable.VarSenTest_Multi.handle, out b_sReadMcu
                , out b_sReadInterface, out b_sReadIcPID, out b_sReadCh);
            }
            else
            {
                // A full retest passes every item when the first report line contains "OK";
                // otherwise each value is compared with the spec.
                if(_Report[TestItemNameDefine.enPanel_Info][0].Contains("OK"))
                {
                    b_sReadMcu = true;
                    b_sReadInterface = true;
                    b_sReadIcPID = true;
                    b_sReadCh = true;
                }
                else
                {

                tempStr = "";
                GetSpecData(_result.SPEC, Testitem_IC_Verify.IC_Type.ToString(), out tempStr);
                b_sReadMcu = (sReadMcu.Equals(tempStr)) ? true : false;

                // 2017/05/08 v1.0.11.2 pt 1.1 fix Sensor Test,IC Verify re-test cannot do icverify.
                GetSpecData(_result.SPEC, Testitem_IC_Verify.Interface.ToString(), out tempStr);
                b_sReadInterface = (sReadInterface.Equals(tempStr)) ? true : false;

                GetSpecData(_result.SPEC, Testitem_IC_Verify.PID.ToString(), out tempStr);
                // A HID-over-I2C device always passes the PID check; other devices fail only when
                // the spec and read PIDs, both parsed as hex, differ.
                if(!tempStr.Equals("No Judge"))
                {
                    tempStr = tempStr.ToUpper().Replace("0X", "");
                    int hid_spc = int.Parse(tempStr, System.Globalization.NumberStyles.HexNumber);
                    int hid_get = int.Parse(sReadIcPID, System.Globalization.NumberStyles.HexNumber);
                    b_sReadIcPID = ((!StaticVar.lsMain_USBDevInfo[m_iSelectedDev].bIsHID_Over_I2C 
                        && hid_spc != hid_get) ? false : true);       
                }
                else
                {
                    b_sReadIcPID = true;
                }

                // Compares against the counts just restored from the report, so "X:12 Y:20"
                // matches when the text has no extra content.
                tempStr = string.Format("X:{0} Y:{1}", LocalVariable.Var_Multi.DevPanelInfo.iAA_X, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);
                b_sReadCh = (sReadCh.Equals(tempStr))?true: false;
                }
            }

            bool bResult = true;
            Testitem_IC_Verify temp_enum;
            string Cell_XYchNum = "";

            // Every item adds one row, sends a progress step and writes its value, with a leading
            // '*' when it failed.
            foreach (Testitem_IC_Verify type in AllTestItem)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MultiDev_Progressbar, (IntPtr)iCnts++, Item);
                DataRow InsertRow = _result.DT_ReportArr[0].NewRow();
                // A placeholder; the real cell value is written below once the verdict is known.
                InsertRow[Header] = "0";

                _result.DT_ReportArr[0].Rows.Add(InsertRow);

                // The row is addressed by the enum value, so the enum values must run 0, 1, 2… in
                // the order EnumToList returns them.
                iPos = (int)type;
                _result.RowHeaderName[0][iPos] = type.ToString();

                switch (type)
                {
                    case Testitem_IC_Verify.IC_Type:

                        Cell_XYchNum = sReadMcu;
                        bResult = b_sReadMcu;
                        break;

                    case Testitem_IC_Verify.Interface:
                        Cell_XYchNum = sReadInterface;
                        bResult = b_sReadInterface;
                        break;

                    case Testitem_IC_Verify.PID:
                        Cell_XYchNum = sReadIcPID;
                        bResult = b_sReadIcPID;
                        break;

                    case Testitem_IC_Verify.Channel:
                        Cell_XYchNum = sReadCh;
                        bResult = b_sReadCh;
                        break;
                }

                if (!bResult)
                {
                    _result.iFailCnts++;
                    _result.DT_ReportArr[0].Rows[iPos][0] = "*" + Cell_XYchNum;

                    if (_ItemFunType == FunType.START)
                        StaticVar.LogWrite(ConsoleLogType.ErrorMsg, string.Format("{0}\r\n", _result.strErrCode));
                }
                else
                    _result.DT_ReportArr[0].Rows[iPos][0] = Cell_XYchNum;

                // Any written row marks the report as non-empty.
                _result.IsReportNull[0] = false;
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MultiDev_Progressbar, (IntPtr)iCnts++, Item);

            // The grid and ArrTestResult are updated with the table before the report-null check,
            // which may then add one more failure.
            vfTestDataGridShowResult(_ItemFunType, TestItemNameDefine.enPanel_Info, new object[3] { _result.iFailCnts, true, _strMsg });
            ArrTestResult[TestItemNameDefine.enPanel_Info] = _result;
            if (_ItemFunType == FunType.START)
            {
                // After START the device is left with DebugMode disabled.
                m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.DebugMode, Command._SWITCH.Dis);
            }
            // A saved report flagged "NG" counts one extra failure and stops the run even if every
            // item matched.
            if (bIsReportNull)
            {
                LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                _result.iFailCnts++;
                vfTestDataGridShowResult(_ItemFunType, TestItemNameDefine.enPanel_Info, new object[3] { _result.iFailCnts, true, _strMsg });
                ArrTestResult[TestItemNameDefine.enPanel_Info] = _result;
                LocalVariable.VarSenTest_Multi.bTestFailStop = true;
                return false;
            }

            //2016/12/16 V1.0.10.0 add flow log
            if (_result.iFailCnts == 0)
            {
                StaticVar.LogWrite(ConsoleLogType.LogFile, "Result: PASS\r\n");
            }
            else
            {
                StaticVar.LogWrite(ConsoleLogType.LogFile, "Result: FAIL\r\n");
            }

            // Passes only when no item failed; any failure sets the shared stop flag.
            bool bRet = _result.iFailCnts == 0;
            if (!bRet)
            {
                LocalVariable.VarSenTest_Multi.bTestFailStop = true;
            }

            return bRet;
        }
        #endregion

        /// <summary>
        /// GPIO Test function
        /// </summary>
        /// <param name="Parameters"></param>
        /// <returns></returns>
        bool GPIOTest_API(params object[] Parameters)
        {
            // Init builds the GPIO item. START is skipped with false when auto-gen setting is
            // enabled; otherwise START logs a header and START or RETEST runs the test. A
            // single-item retest is not supported and returns false.
            FunType _ItemFunType = (FunType)(Parameters[0]);
            switch (_ItemFunType)
            {
                case FunType.Init:
                    return GPIOTest_Init();
                case FunType.START:
                case FunType.RETEST:
                    if (_ItemFunType == FunType.START)
                    {
                        //2017/01/20 v1.0.11.0 p17.1 add for m_setting.enable true,can not test GPIO PIN
                        if (m_AutoGen.m_setting.enable == true)
                            return false;
                        StaticVar.LogWrite(ConsoleLogType.Title, "\r\n************Sensor Test - GPIO_Test************\r\n");
                    }
                    return GPIOTest_Test(Parameters);
                case FunType.RETEST_SINGLE_ITEM:
                    return false;
                default:
                    return false;
            }
        }
    }
}
