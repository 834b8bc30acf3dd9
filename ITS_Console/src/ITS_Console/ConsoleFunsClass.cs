/*
 * Runs a list of command-line arguments against a touch controller and turns each one into an
 * ErrorCodes result. cmd_init fills two tables keyed by enCMD_List, one of help text and one of
 * matcher and handler pairs, and it must run before Action. Action first matches every argument to
 * a handler. It connects the device through Device_Init only when the first handler other than the
 * delay needs it, then calls the handlers in order and stops at the first failure. The handlers
 * share m_cmd (the delay and upgrade switches), m_Dev with its Globe and LocalVariable views, and
 * m_CdcConfig, and they report through StaticVar.LogWrite.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

using CommonExt;
using CyveNex;
using FuncMethodCmd;
using TalvaVan;
using ThirdPartyTools;

namespace ITS_Console
{
    /// <summary>
    /// Base of ConsoleClass: the device the commands run on, one handler per enCMD_List command
    /// and the help text of each. Every handler returns the ErrorCodes value of its command.
    /// </summary>
    public class ConsoleFunsClass
    {
        /// <summary>
        /// Protected so that classes built on this one can find the console window and show or hide
        /// it.
        /// </summary>
        [DllImport("kernel32.dll")]
        protected static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        protected static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Asks Windows to post device-change messages for one device-interface class to a window;
        /// the returned handle is kept in m_hDevNotify.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, ref DEV_BROADCAST_DEVICEINTERFACE NotificationFilter, int Flags);

        /// <summary>
        /// Laid out sequentially to match the Win32 structure of the same name; dbcc_size must hold
        /// the marshaled size, and dbcc_name stands for the first character of the name that
        /// Windows fills in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            public short dbcc_name;
        }

        /// <summary>
        /// The filter type for a device-interface class, and the flag that sends the notifications
        /// to a window handle rather than to a service.
        /// </summary>
        private const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        private const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;

        /// <summary>
        /// Section and key of Config\History.ini that hold the sensor-test profile /call_its
        /// chose.
        /// </summary>
        private const string HISTORY_SECTION = "SensorTest_ProfilePath";

        /// <summary>
        /// Choice table of /call_its, as Call_ITS reads it: [INI_FILE] Test_Sequence and
        /// [Mode_Setting] key = profile.
        /// </summary>
        private static readonly string IDPinSetting_INI = ITS_Directory.Tool_CurrentDirectory + "IDPinSetting.ini";

        /// <summary>
        /// Switches of the run; Action replaces this with the console_ctl it is given, so
        /// cmd_init's defaults hold only until then.
        /// </summary>
        protected console_ctl m_cmd;
        /// <summary>
        /// Picks the decode path of Func_Upgrade: DecodeFile_API when true, the merge-form decode
        /// when false.
        /// </summary>
        protected bool m_use_commonflow = true;
        protected Dictionary<enCMD_List, string> m_Commandline;
        /// <summary>
        /// Matcher and handler for each command; Action uses the first entry whose condition
        /// accepts an argument.
        /// </summary>
        protected List<FuncParams> m_FuncList;
        /// <summary>
        /// Null until Device_Init connects, and set back to null when the connection fails; Globe
        /// and LocalVariable read through it.
        /// </summary>
        protected CtrlILIDevice m_Dev;
        /// <summary>
        /// Settings of the last CDC or pen-wait command; each of those commands builds a new one.
        /// </summary>
        protected CdcTestConfig m_CdcConfig;
        protected IntPtr m_hDevNotify = IntPtr.Zero;

        /// <summary>
        /// Shared flow objects of the connected device; valid only after Device_Init has set m_Dev.
        /// </summary>
        protected GBV.GlobeClass Globe { get { return m_Dev.m_GBV.Globe_Multi; } }

        #region Version
        /// <summary>
        /// Gives the assembly version alone for CustomID.Unknown, otherwise the version, an
        /// underscore and the id's description.
        /// </summary>
        public static string GetAppVersion(CustomID id)
        {
            string strVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            return (id == CustomID.Unknown) ? strVer : string.Format("{0}_{1}", strVer, id.Desc());
        }

        public static string GetProductVersion()
        {
            // ProductVersion can be null when the file carries no such resource; the plain
            // assembly version is used then.
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion ?? GetAppVersion(CustomID.Unknown);
        }
        #endregion

        /// <summary>
        /// Asks for the HID arrival and removal messages of the console window.
        /// </summary>
        protected void RegisterUsbDeviceNotification(IntPtr hWnd)
        {
            DEV_BROADCAST_DEVICEINTERFACE dbi = new DEV_BROADCAST_DEVICEINTERFACE();
            // Windows checks the size field, so it holds the marshaled size of the whole struct.
            dbi.dbcc_size = Marshal.SizeOf(dbi);
            dbi.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
            // Filters on the HID interface class, so only HID devices arriving or leaving raise
            // messages.
            Static_HID.HidD_GetHidGuid(out dbi.dbcc_classguid);
            // Flag 0 sends WM_DEVICECHANGE to hWnd; the handle is zero when the call fails.
            m_hDevNotify = RegisterDeviceNotification(hWnd, ref dbi, DEVICE_NOTIFY_WINDOW_HANDLE);
        }

        /// <summary>
        /// Default switches and the handler and help text of each command.
        /// </summary>
        protected void cmd_init()
        {
            // The log file is closed (flushed) when the process ends, after the last line.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => StaticVar.LogClose();
            // Fresh defaults: no log path, the tool mode from StaticVar and empty upgrade info,
            // whose us_pid of 0 makes Device_Init take device 0.
            m_cmd = new console_ctl();
            m_cmd.str_log_path = "";
            m_cmd.mode = (int)StaticVar._ITSTool_Var;
            m_cmd.upgrade_info = new _upgrade_info();

            m_Commandline = new Dictionary<enCMD_List, string>();
            m_Commandline.Add(enCMD_List.delay, "/delay=<ms>        wait <ms> milliseconds after each of the following commands");
            m_Commandline.Add(enCMD_List.infomation, "/i, /info          show the IC information");
            m_Commandline.Add(enCMD_List.cmdline, "/cmd=<b0,b1,...>   send the packet 03,A3,wlen,rlen,cmd,... as given; shows the rlen reply bytes");
            m_Commandline.Add(enCMD_List.getmode, "/getmode           show the firmware mode (tuning mode) number");
            m_Commandline.Add(enCMD_List.setmode, "/setmode<n>        switch the firmware to mode <n>, e.g. /setmode1");
            m_Commandline.Add(enCMD_List.touch_switch, "/touch_on, /touch_off  turn the touch reports on or off");
            m_Commandline.Add(enCMD_List.upgrade, "<file>.hex         upgrade the firmware; /c check only, /f force, /pid=<pid> only the device of that PID");
            m_Commandline.Add(enCMD_List.check_mcu, "/chkic=<IC>        check the IC type, e.g. /chkic=ILI2901");
            m_Commandline.Add(enCMD_List.sw_rst, "/sw_rst            software reset");
            m_Commandline.Add(enCMD_List.sensortest, "/sensortest[=<profile>]  sensor test with the profile (default: the History.ini profile)");
            m_Commandline.Add(enCMD_List.call_its, "/call_its          choose the sensor-test profile by IDPinSetting.ini and keep it in History.ini");
            m_Commandline.Add(enCMD_List.cdc, "/cdc=<type>[,<frames>[,<format>[,<BG|BK>]]]  record CDC frames under Record_CDC, e.g. /cdc=Mutual_Raw,5");
            m_Commandline.Add(enCMD_List.wait_hover, "/wait_hover[=<ms>] wait until the pen hovers (default 10000 ms)");
            m_Commandline.Add(enCMD_List.wait_pen, "/wait_pen[=<ms>]   wait until the pen touches (default 10000 ms)");
            m_Commandline.Add(enCMD_List.GetProtocol, "/get_protocol      show the protocol version");

            // Action takes the first entry whose condition matches, so where conditions overlap
            // the order of these calls decides which handler runs.
            m_FuncList = new List<FuncParams>();
            AddFunc(enCMD_List.delay, Func_Delay);
            AddFunc(enCMD_List.infomation, Func_Information);
            AddFunc(enCMD_List.cmdline, Func_CmdLine);
            AddFunc(enCMD_List.getmode, Func_GetMode);
            AddFunc(enCMD_List.setmode, Func_SetMode);
            AddFunc(enCMD_List.touch_switch, Func_TouchSwitch);
            AddFunc(enCMD_List.upgrade, Func_Upgrade);
            AddFunc(enCMD_List.check_mcu, Func_CheckMCU);
            AddFunc(enCMD_List.sw_rst, Func_SoftReset);
            AddFunc(enCMD_List.sensortest, Func_SensorTest);
            AddFunc(enCMD_List.call_its, Func_CallITS);
            AddFunc(enCMD_List.cdc, Func_CDC);
            AddFunc(enCMD_List.wait_hover, Func_WaitHover);
            AddFunc(enCMD_List.wait_pen, Func_WaitPen);
            AddFunc(enCMD_List.GetProtocol, Func_GetProtocol);
        }

        private void AddFunc(enCMD_List cmd, Func<string, object[], ErrorCodes> action)
        {
            // The lambda captures cmd, so each entry accepts exactly the arguments that
            // ParseCommand maps to its own command.
            m_FuncList.Add(new FuncParams(x => CommandExtensions.ParseCommand(x, cmd) == cmd, action));
        }

        /// <summary>
        /// Runs the commands in order and returns the ErrorCodes value of the first that fails
        /// (ITS_OK when all pass). The device is connected before the first command that needs
        /// it. With /stresstest the list runs again until a command fails or ENTER (or the end of
        /// the input) is read.
        /// </summary>
        protected int Action(List<string> iter_list, console_ctl ctl)
        {
            // The caller's switches replace the defaults, and log output is switched to shown
            // before any command runs.
            m_cmd = ctl;
            StaticVar.myLog.Set_m_show(true);

            // Every argument is matched before anything runs, so one unknown argument fails the
            // whole list with ITS_ERR_OTHERS_NG and no device is opened. lsFunc[i] always belongs
            // to iter_list[i].
            List<FuncParams> lsFunc = new List<FuncParams>();
            foreach (string arg in iter_list)
            {
                FuncParams func = m_FuncList.FirstOrDefault(x => x.Condition(arg));
                if (func == null)
                {
                    StaticVar.LogWrite(ConsoleLogType.Error, "Unknown command: {0}\r\n", arg);
                    return Finish(ErrorCodes.ITS_ERR_OTHERS_NG);
                }
                lsFunc.Add(func);
            }

            bool bStop = false;
            if (m_cmd.b_stressTest)
            {
                // A background thread blocks on one line of input; when it returns, bStop ends the
                // stress loop after the current round. As a background thread it does not keep the
                // process alive.
                Thread thStop = new Thread(() => { Console.ReadLine(); bStop = true; });
                thStop.IsBackground = true;
                thStop.Start();
            }

            ErrorCodes ret = ErrorCodes.ITS_OK;
            int iRound = 0;
            do
            {
                iRound++;
                if (m_cmd.b_stressTest)
                    StaticVar.LogWrite(ConsoleLogType.Msg, "\r\n[Stress test] round {0}\r\n", iRound);
                // The ret check stops a round at the first failure, and the do-while then also
                // stops repeating.
                for (int i = 0; i < lsFunc.Count && ret == ErrorCodes.ITS_OK; i++)
                {
                    // Only /delay can run without a device. The first other command connects it,
                    // and later rounds reuse that connection; if connecting fails, its error code
                    // becomes the result.
                    if (m_Dev == null && lsFunc[i].Action != Func_Delay)
                    {
                        ret = Device_Init();
                        if (ret != ErrorCodes.ITS_OK)
                            break;
                    }
                    // Each handler gets its own argument text, with the device in paras.
                    ret = lsFunc[i].Action(iter_list[i], new object[] { m_Dev });
                    // Once /delay has set it, the wait follows every command, the /delay command
                    // itself included; e.g. "/delay=100 /i /getmode" sleeps 100 ms after each of
                    // the three. It also follows a command that failed.
                    if (m_cmd.i_delay_time > 0)
                        Thread.Sleep(m_cmd.i_delay_time);
                }
            } while (m_cmd.b_stressTest && ret == ErrorCodes.ITS_OK && !bStop);

            // The read monitor is stopped before the device is disconnected; nothing is closed
            // when no command ever connected.
            if (m_Dev != null)
            {
                Globe.m_Flow.g_StopReadMonitor(0);
                m_Dev.DisconnectionBase();
            }
            return Finish(ret);
        }

        private int Finish(ErrorCodes ret)
        {
            // The code is printed as at least two hex digits followed by its description, and the
            // same value becomes the return code.
            StaticVar.LogWrite(ConsoleLogType.Msg, "\r\nResult: 0x{0:X2} {1}", (uint)ret, ret.Desc());
            return (int)ret;
        }

        /// <summary>
        /// Enumerates the touch controller (the one of /pid=<pid> when given), connects it and
        /// selects its protocol.
        /// </summary>
        protected ErrorCodes Device_Init()
        {
            // Device index 0 is used unless /pid asked for a particular PID.
            int iDev = 0;
            if (m_cmd.upgrade_info.us_pid != 0)
            {
                // Enumerating and syncing first makes lsMain_USBDevInfo current, so the index
                // found belongs to the list just read. A negative count is clamped to 0, which
                // searches nothing and gives -1.
                StaticVar.iNowDeviceCnts = Static_HID.EnumDevice(0);
                Static_HID.SyncMaiDevInfoBuff(DevSyncStatus.ADD_NEW);
                iDev = Array.FindIndex(StaticVar.lsMain_USBDevInfo, 0, Math.Max(StaticVar.iNowDeviceCnts, 0), x => x.usPID == m_cmd.upgrade_info.us_pid);
                if (iDev < 0)
                {
                    StaticVar.LogWrite(ConsoleLogType.Error, "No device of PID 0x{0:X4}\r\n", m_cmd.upgrade_info.us_pid);
                    return ErrorCodes.ITS_ERR_INITAIL_DEVICE_NG;
                }
            }
            // The bridge settings fall back to a new MultiBridge_VAR when none were loaded.
            StaticVar.InitBridgeSettings();
            MultiBridge_VAR bridge = (StaticVar.bridgeSetting != null) ? StaticVar.bridgeSetting.m_bridge_var : new MultiBridge_VAR();
            m_Dev = new CtrlILIDevice(iDev, StaticVar.m_VID_Filter.ToArray(), bridge);

            string strMsg;
            // On failure m_Dev is reset to null, which keeps the disconnect step at the end of
            // Action from running for it.
            bool bConnect = m_Dev.LocalConnectionBase(out strMsg);
            if (!bConnect)
            {
                StaticVar.LogWrite(ConsoleLogType.Error, "{0}\r\n", strMsg);
                m_Dev = null;
                return ErrorCodes.ITS_ERR_INITAIL_DEVICE_NG;
            }
            // The MCU and protocol come from the connection just made; the PID is read from entry
            // iDev of the USB list.
            StaticVar.LogWrite(ConsoleLogType.Msg, "Device: {0} {1} (PID 0x{2:X4})\r\n", LocalVariable.Var_Multi.DevPanelInfo.MCU, Globe.NowSelectedProtocol, StaticVar.lsMain_USBDevInfo[iDev].usPID);
            return ErrorCodes.ITS_OK;
        }

        /// <summary>
        /// Per-device variables of m_Dev; like Globe, this needs a connected device.
        /// </summary>
        protected NotStaticVar LocalVariable { get { return m_Dev.LocalVariable; } }

        /// <summary>
        /// Text after the first '=' of a command, or after its alias when it has none.
        /// </summary>
        private static string CmdValue(string arg, string alias)
        {
            // Examples: "/delay=200" gives "200"; "/setmode1" with alias "/setmode" gives "1";
            // "/sensortest" gives an empty string. Math.Min keeps an argument shorter than its
            // alias from throwing and yields an empty string.
            int idx = arg.IndexOf('=');
            return (idx >= 0) ? arg.Substring(idx + 1).Trim() : arg.Substring(Math.Min(alias.Length, arg.Length)).Trim();
        }

        #region Commands
        private ErrorCodes Func_Delay(string arg, object[] paras)
        {
            int iDelay;
            // Negative or non-numeric values fail, and 0 switches the waits off. The new value
            // applies from this command on, because Action sleeps after each handler.
            if (!int.TryParse(CmdValue(arg, "/delay="), out iDelay) || iDelay < 0)
                return ErrorCodes.ITS_ERR_OTHERS_NG;
            m_cmd.i_delay_time = iDelay;
            return ErrorCodes.ITS_OK;
        }

        private ErrorCodes Func_Information(string arg, object[] paras)
        {
            string strInfo = "", strErr = "";
            // The flow writes the information to the log (console) as it reads it.
            bool bResult = Globe._DeviceMain.Get_IC_Information(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, true, ref strInfo, ref strErr);
            if (!bResult)
            {
                StaticVar.LogWrite(ConsoleLogType.Error, "{0}\r\n", strErr);
                return ErrorCodes.ITS_ERR_SHOW_IC_INFORMAITON_NG;
            }
            return ErrorCodes.ITS_OK;
        }

        /// <summary>
        /// /cmd=03,A3,01,08,40 : the bytes (hex, with or without 0x) go out as one report; when
        /// rlen (byte 3) is not 0 the reply to cmd (byte 4) is read and shown.
        /// </summary>
        private ErrorCodes Func_CmdLine(string arg, object[] paras)
        {
            // A bare /cmd, or /cmd= with nothing after it, fails as an empty command.
            string strValue = CmdValue(arg, "/cmd=");
            if (strValue == "")
                return ErrorCodes.ITS_ERR_CMD_EMPTY_NG;
            List<int> lsByte = new List<int>();
            foreach (string str in strValue.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int iValue;
                // Each token is read as hex with any 0x prefix removed. HexNumber allows no sign,
                // so only 00 to FF pass, and one bad token fails the whole command before anything
                // is sent.
                if (!int.TryParse(str.Replace("0x", "").Replace("0X", ""), System.Globalization.NumberStyles.HexNumber, null, out iValue) || iValue > 0xFF)
                    return ErrorCodes.ITS_ERR_SEND_CMD_NG;
                lsByte.Add(iValue);
            }
            // rlen is byte 3 only when a cmd byte (byte 4) exists; with four bytes or fewer the
            // packet is sent without a read. Example: 03,A3,01,08,40 gives rlen 8 and the names
            // Console_Cmd_0 to Console_Cmd_7.
            int iReadLen = (lsByte.Count > 4) ? lsByte[3] : 0;
            // Script rows of command type and text; SrciptAction gets the number of rows in use, 2
            // for send-and-read and 1 for send only.
            string[,] lineText = new string[3, 2];
            string[] names = Enumerable.Range(0, iReadLen).Select(x => string.Format("Console_Cmd_{0}", x)).ToArray();
            if (iReadLen > 0)
            {
                lineText[0, 0] = CMD_Type.Read.ToString();
                lineText[0, 1] = LocalVariable.Var_Multi.SendCMD_Format(lsByte.ToArray());
                lineText[1, 0] = CMD_Type.InterruptIn.ToString();
                lineText[1, 1] = Globe.m_Method_CMD.ReturnDataFormat(2, lsByte[4], iReadLen, names);
                // The script stores the reply bytes in these variables, so they are registered
                // first and read back with GetVal afterwards.
                foreach (string name in names)
                    LocalVariable.Var_Multi.AddVab(name);
            }
            else
            {
                lineText[0, 0] = CMD_Type.Send.ToString();
                lineText[0, 1] = LocalVariable.Var_Multi.SendCMD_Format(lsByte.ToArray());
            }
            if (!Globe.m_Method_CMD.SrciptAction(iReadLen > 0 ? 2 : 1, lineText))
                return ErrorCodes.ITS_ERR_SEND_CMD_NG;
            if (iReadLen > 0)
                StaticVar.LogWrite(ConsoleLogType.Msg, "Reply: {0}\r\n", string.Join(",", names.Select(x => string.Format("0x{0:X2}", LocalVariable.Var_Multi.GetVal(x)))));
            return ErrorCodes.ITS_OK;
        }

        private ErrorCodes Func_GetMode(string arg, object[] paras)
        {
            try
            {
                // Reads the mode number and supported modes into TuningVar; any exception there
                // counts as a failed read.
                Globe.m_Flow.Update_TuningSupportMode();
            }
            catch (Exception)
            {
                return ErrorCodes.ITS_ERR_GET_TUNING_MODE_NG;
            }
            StaticVar.LogWrite(ConsoleLogType.Msg, "Mode: {0} (modes: {1})\r\n", LocalVariable.TuningVar.inFWCurrentModeNumber, LocalVariable.TuningVar.inFWSupportModes);
            return ErrorCodes.ITS_OK;
        }

        private ErrorCodes Func_SetMode(string arg, object[] paras)
        {
            byte byMode;
            // Parsed as a byte, so values outside 0 to 255 and non-numbers fail before the
            // firmware is asked; /setmode=2 and /setmode2 both give 2.
            if (!byte.TryParse(CmdValue(arg, "/setmode"), out byMode))
                return ErrorCodes.ITS_ERR_SET_TUNING_MODE_NUM_NG;
            if (!Globe.m_Flow.Set_FW_TuningMode(byMode))
                return ErrorCodes.ITS_ERR_SET_TUNING_MODE_NG;
            StaticVar.LogWrite(ConsoleLogType.Msg, "Mode {0} set\r\n", byMode);
            return ErrorCodes.ITS_OK;
        }

        /// <summary>
        /// /touch_on (or /touch=on, /touch=1): normal mode, the controller reports touches;
        /// /touch_off (/touch=off, /touch=0): test mode, no reports.
        /// </summary>
        private ErrorCodes Func_TouchSwitch(string arg, object[] paras)
        {
            // CmdValue leaves "_on" for /touch_on and "on" for /touch=on; trimming the underscore
            // and lower-casing make both forms, and any letter case, compare the same.
            string strValue = CmdValue(arg, "/touch").TrimStart('_').ToLower();
            bool bOn;
            if (strValue == "on" || strValue == "1")
                bOn = true;
            else if (strValue == "off" || strValue == "0")
                bOn = false;
            else
                return ErrorCodes.ITS_ERR_OTHERS_NG;

            // The flag is set before the switch and stays set whatever the result.
            StaticVar.bIsChangeToNormalMode = bOn;
            bool bResult = Globe._DeviceMain.SetTouchMode_API(bOn ? TouchMode.NormalMode : TouchMode.TestMode, Command._SWITCH.Dis);
            StaticVar.LogWrite(ConsoleLogType.Msg, "Touch {0}: {1}\r\n", bOn ? "on" : "off", bResult ? "OK" : "NG");
            if (!bResult)
                return bOn ? ErrorCodes.ITS_ERR_ENALBE_TOUCH_MODE_NG : ErrorCodes.ITS_ERR_DISALBE_TOUCH_MODE_NG;
            return ErrorCodes.ITS_OK;
        }

        private ErrorCodes Func_Upgrade(string arg, object[] paras)
        {
            // The whole argument is the file path, resolved against the current directory;
            // b_upgrade is set even when the file turns out to be missing.
            m_cmd.upgrade_info.b_upgrade = true;
            m_cmd.upgrade_info.hex = Path.GetFullPath(arg);
            if (!File.Exists(m_cmd.upgrade_info.hex))
            {
                StaticVar.LogWrite(ConsoleLogType.Error, "Hex file not found: {0}\r\n", arg);
                return ErrorCodes.ITS_ERR_FW_NOT_FOUND;
            }
            string strErr = "";
            string strMCU = LocalVariable.Var_Multi.DevPanelInfo.MCU;
            int ret;
            // DecodeFile_API returns 0 or a negative ErrCode value; the else branch builds the
            // same kind of value, so the checks below serve both paths.
            if (m_use_commonflow)
            {
                ret = Globe._FWUpgrade_.DecodeFile_API(strMCU, m_cmd.upgrade_info.hex, ref strErr, false);
            }
            else
            {
                // Without the common flow the file is parsed here; the parse tells its result
                // only through the merge form of the decode.
                FirmwareUpgrade.hexPath = m_cmd.upgrade_info.hex;
                bool bDecode = Globe._FWUpgrade_.DecodeFile_API_forMerage2Hex(strMCU, m_cmd.upgrade_info.hex, ref strErr);
                // A failed merge decode counts as a wrong MCU only when the hex file named an MCU
                // that differs from the device's; otherwise it becomes the block-log error.
                ret = bDecode ? 0 : (LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU != null && LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU != strMCU) ? -(int)ErrCode.eUpgradeErr_Hex_File_Invalid_MCU : -(int)ErrCode.eUpgradeErr_Hex_Get_Block_Log_Fail;
            }
            StaticVar.LogWrite(ConsoleLogType.Msg, "{0}", strErr);
            // A wrong MCU and a missing file get their own codes; any other negative value is a
            // generic upgrade failure.
            if (ret == -(int)ErrCode.eUpgradeErr_Hex_File_Invalid_MCU)
                return ErrorCodes.ITS_ERR_FW_NOT_MATCHED;
            if (ret == -(int)ErrCode.eUpgradeErr_Hex_File_NotFound)
                return ErrorCodes.ITS_ERR_FW_NOT_FOUND;
            if (ret < 0)
                return ErrorCodes.ITS_ERR_UPGRADE_FW_NG;

            string strMsg = "";
            // b_force and b_check_fw come from the /f and /c switches of the run; any non-zero
            // result fails.
            ret = Globe._FWUpgrade_.UpgradeAction_API(ref strMsg, m_cmd.upgrade_info.b_force, m_cmd.upgrade_info.b_check_fw);
            StaticVar.LogWrite(ConsoleLogType.Msg, "{0}\r\n", strMsg);
            if (ret != 0)
                return ErrorCodes.ITS_ERR_UPGRADE_FW_NG;

            byte[] fw;
            // Shows only the first four version bytes, as two-digit hex joined by dots; a failed
            // read skips only this line.
            if (Globe.m_Flow.Get_FirmwareVersion_API(out fw))
                StaticVar.LogWrite(ConsoleLogType.Msg, "Firmware version: {0}\r\n", string.Join(".", fw.Take(4).Select(x => x.ToString("X2"))));
            return ErrorCodes.ITS_OK;
        }

        private ErrorCodes Func_CheckMCU(string arg, object[] paras)
        {
            string strIC = CmdValue(arg, "/chkic=");
            string strMCU = LocalVariable.Var_Multi.DevPanelInfo.MCU;
            // The ILI prefix is added when missing, so /chkic=2901 and /chkic=ILI2901 both compare
            // as ILI2901, case ignored.
            if (!strIC.StartsWith("ILI", StringComparison.OrdinalIgnoreCase))
                strIC = "ILI" + strIC;
            bool bSame = string.Equals(strIC, strMCU, StringComparison.OrdinalIgnoreCase);
            StaticVar.LogWrite(ConsoleLogType.Msg, "IC: {0}, expected {1}: {2}\r\n", strMCU, strIC, bSame ? "OK" : "NG");
            return bSame ? ErrorCodes.ITS_OK : ErrorCodes.ITS_ERR_CHECK_IC_NG;
        }

        private ErrorCodes Func_SoftReset(string arg, object[] paras)
        {
            // Any failed reset is reported as a send error.
            bool bResult = Globe._ConsolTool.Set_SoftReset();
            StaticVar.LogWrite(ConsoleLogType.Msg, "Software reset: {0}\r\n", bResult ? "OK" : "NG");
            return bResult ? ErrorCodes.ITS_OK : ErrorCodes.ITS_ERR_SEND_CMD_NG;
        }

        /// <summary>
        /// Loads the profile (the one given, else the one Config\History.ini names), runs the
        /// sensor test and waits for its end; fails with the count of failed items.
        /// </summary>
        private ErrorCodes Func_SensorTest(string arg, object[] paras)
        {
            // A profile given on the command wins. History.ini is read only when none is given and
            // that file exists, and an empty or missing path fails before the device is touched.
            string strProfile = CmdValue(arg, "/sensortest");
            if (strProfile == "" && File.Exists(ITS_Directory.History_INI))
                strProfile = new INI_Tool(ITS_Directory.History_INI).IniReadValue(HISTORY_SECTION, "Path", "");
            if (strProfile == "" || !File.Exists(strProfile))
            {
                StaticVar.LogWrite(ConsoleLogType.Error, "Sensor test profile not found: {0}\r\n", strProfile);
                return ErrorCodes.ITS_ERR_SENSOR_TEST_PROFILE_LOST;
            }
            // The test tool gets this absolute path, both in strProfileAbsolutePath and for
            // loading.
            strProfile = Path.GetFullPath(strProfile);

            SensorTestTool tool = m_Dev.m_GBV._SensorTestTool_;
            LocalVariable.VarSenTest_Multi.strProfileAbsolutePath = strProfile;
            string strErr = "";
            // The test items are reset from file before the profile is loaded and the test
            // started; a failed reset stops here.
            if (!tool.ResetAllTestContains(enReadFrom.File, ref strErr))
            {
                StaticVar.LogWrite(ConsoleLogType.Error, "{0}\r\n", strErr);
                return ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL;
            }
            tool.vfLoadProfile(enReadFrom.File_Path, strProfile);
            tool.MainEntry(enSensorTest.SingleMode);
            // The test ends (report written) when its worker is done and the finish step has run.
            do
            {
                Thread.Sleep(50);
            } while (Globe.bgwWorker.IsBusy || LocalVariable.VarSenTest_Multi.bRunningStatus);

            // The result comes from the total fail count alone, zero meaning pass; the error-code
            // summary of the grid is logged either way.
            int iFail = LocalVariable.VarSenTest_Multi.iTotalFailCounts;
            StaticVar.LogWrite(ConsoleLogType.Msg, "Sensor test: {0}\r\n{1}\r\n", (iFail == 0) ? "PASS" : "FAIL", LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode);
            return (iFail == 0) ? ErrorCodes.ITS_OK : ErrorCodes.ITS_ERR_SENSOR_TEST_FAIL;
        }

        /// <summary>
        /// Builds the key of the device (the items of [INI_FILE] Test_Sequence) and keeps the
        /// profile [Mode_Setting] gives for it in Config\History.ini.
        /// </summary>
        private ErrorCodes Func_CallITS(string arg, object[] paras)
        {
            // Without the choice table, nothing is asked of the device.
            if (!File.Exists(IDPinSetting_INI))
            {
                StaticVar.LogWrite(ConsoleLogType.Error, "Not Found IDPinSetting.ini\r\n");
                return ErrorCodes.ITS_ERR_CALL_ITS;
            }
            INI_Tool ini = new INI_Tool(IDPinSetting_INI);
            List<enTestSelect> lsSequence = new List<enTestSelect>();
            // Items are comma-separated, trimmed and matched by enum description, and the first
            // unknown item fails the command. An empty Test_Sequence gives an empty list.
            foreach (string str in ini.IniReadValue("INI_FILE", "Test_Sequence", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!EnumTool.IsContainsDescription<enTestSelect>(str.Trim()))
                {
                    StaticVar.LogWrite(ConsoleLogType.Error, "Unknown Test_Sequence item: {0}\r\n", str);
                    return ErrorCodes.ITS_ERR_CALL_ITS;
                }
                lsSequence.Add(EnumTool.GetValueFromDescription<enTestSelect>(str.Trim()));
            }
            string strErr = "";
            // CallITSFunc gets the table, the sequence and the device index that m_Dev was opened
            // with.
            if (!m_Dev.CallITSFunc(ini, lsSequence, m_Dev.m_iDev, ref strErr))
            {
                StaticVar.LogWrite(ConsoleLogType.Error, "{0}\r\n", strErr);
                return ErrorCodes.ITS_ERR_CALL_ITS;
            }
            // The path is read back from History.ini, so it shows what a later /sensortest without
            // a profile would use.
            StaticVar.LogWrite(ConsoleLogType.Msg, "Sensor test profile: {0}\r\n", new INI_Tool(ITS_Directory.History_INI).IniReadValue(HISTORY_SECTION, "Path", ""));
            return ErrorCodes.ITS_OK;
        }

        /// <summary>
        /// /cdc=&lt;type&gt;[,&lt;frames&gt;[,&lt;format&gt;[,&lt;BG|BK&gt;]]]: type is a CDC type of
        /// the device's protocol (e.g. Mutual_Raw); the frames go to Record_CDC.
        /// </summary>
        private ErrorCodes Func_CDC(string arg, object[] paras)
        {
            // CmdValue takes the text after '=', so /cdc=Mutual_Raw,5 gives [Mutual_Raw, 5]; empty
            // items are dropped.
            string[] strParams = CmdValue(arg, "/cdc").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();
            if (strParams.Length == 0)
                return ErrorCodes.ITS_ERR_PARSE_CDC_CMD_NG;

            // Defaults when not given: one frame and the original data format.
            m_CdcConfig = new CdcTestConfig(true, PaintTool_Var.enum_Pen_Status.NA);
            m_CdcConfig.frame_cnt = 1;
            m_CdcConfig.format = enCDCDataFormat.inOriginal;
            // V3 devices use the V3 mutual CDC types and every other protocol the V6 ones; the
            // name must be one of them, case ignored.
            Type typeCDC = (LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3) ? typeof(V3_CDC_MODE_Define.CDC_Type_Mutual) : typeof(V6_CDC_MODE_Define.CDC_Type_Mutual);
            if (!Enum.GetNames(typeCDC).Contains(strParams[0], StringComparer.OrdinalIgnoreCase))
                return ErrorCodes.ITS_ERR_PARSE_CDC_CHARTTYPE_NG;
            m_CdcConfig.type = Enum.Parse(typeCDC, strParams[0], true);
            // The frame count must parse to a positive number. The format and the BG/BK setting
            // are parsed into their enums, case ignored, and a bad item fails before the tool is
            // set up.
            if (strParams.Length > 1 && (!int.TryParse(strParams[1], out m_CdcConfig.frame_cnt) || m_CdcConfig.frame_cnt <= 0))
                return ErrorCodes.ITS_ERR_PARSE_CDC_CMD_NG;
            if (strParams.Length > 2 && !Enum.TryParse(strParams[2], true, out m_CdcConfig.format))
                return ErrorCodes.ITS_ERR_PARSE_CDC_CMD_NG;
            if (strParams.Length > 3 && !Enum.TryParse(strParams[3], true, out m_CdcConfig.TestModeParams))
                return ErrorCodes.ITS_ERR_PARSE_CDC_CMD_NG;

            CDCTool cdc = Globe._CDCTool_;
            // Marks the CDC tool as the running tool for the time of the recording.
            StaticVar.NowExecuteTool = enToolName.CDCTool;
            LocalVariable._CDCTool_VAR.CDCDataType = m_CdcConfig.format;
            // The tool selects the type by its description, not by its enum name.
            cdc.NowSelect_CDC(((Enum)m_CdcConfig.type).Desc());
            if (!cdc.CDCTool_Init(new INI_Tool(ITS_Directory.CDCTool_INI), false, m_CdcConfig.frame_cnt, false, false, false))
                return ErrorCodes.ITS_ERR_DO_CDC_CMD_NG;

            // Record_CDC is created under RecordPath if missing, and the header is written once
            // before the first frame.
            Directory.CreateDirectory(Path.Combine(ITS_Directory.RecordPath, "Record_CDC"));
            cdc.m_iFileCount = 0;
            // The frame counter starts at 1, so the final message shows m_iRecordFrameCounts minus
            // 1 as the number recorded.
            cdc.m_iRecordFrameCounts = 1;
            cdc.RecordFile_Header(StaticVar.ITS_ToolVer);
            cdc.m_checktime.Restart();
            LocalVariable.VarCDCTool_Multi.bRunningStatus = true;
            ErrorCodes ret = ErrorCodes.ITS_OK;
            // Each pass reads and writes one frame; the first failed read stops the loop with the
            // CDC error.
            for (int i = 0; i < m_CdcConfig.frame_cnt; i++)
            {
                string strMsg = "";
                if (!cdc.CDC_MainEntry_Local(ref strMsg, false, false))
                {
                    StaticVar.LogWrite(ConsoleLogType.Error, "{0}\r\n", strMsg);
                    ret = ErrorCodes.ITS_ERR_DO_CDC_CMD_NG;
                    break;
                }
                cdc.RecordCDC_RAW(LocalVariable.VarCDCTool_Multi.MutualData, 0, 0);
            }
            // Stopping, removing the CDC handle and restoring the main tool run after the loop
            // whether or not a frame failed.
            cdc.CDC_Stop();
            GenLog.CDC.RemoveCdcHandle(LocalVariable.VarCDCTool_Multi.handle);
            LocalVariable.VarCDCTool_Multi.handle = IntPtr.Zero;
            StaticVar.NowExecuteTool = enToolName.Main;
            StaticVar.LogWrite(ConsoleLogType.Msg, "CDC {0}: {1} frame(s) recorded\r\n", m_CdcConfig.type, cdc.m_iRecordFrameCounts - 1);
            return ret;
        }

        private ErrorCodes Func_WaitHover(string arg, object[] paras)
        {
            // Hover and touch share WaitPenStatus; only the alias and the target status differ.
            return WaitPenStatus(arg, "/wait_hover", PaintTool_Var.enum_Pen_Status.Hover);
        }

        private ErrorCodes Func_WaitPen(string arg, object[] paras)
        {
            return WaitPenStatus(arg, "/wait_pen", PaintTool_Var.enum_Pen_Status.Touch);
        }

        /// <summary>
        /// Listens to the touch reports until the pen reaches the status or the time (ms) runs
        /// out.
        /// </summary>
        private ErrorCodes WaitPenStatus(string arg, string alias, PaintTool_Var.enum_Pen_Status status)
        {
            // /wait_pen alone waits the default 10000 ms and /wait_pen=3000 waits 3000 ms; a
            // non-number fails, and 0 or less ends at once as a time out.
            string strValue = CmdValue(arg, alias);
            m_CdcConfig = new CdcTestConfig(false, status);
            m_CdcConfig.i_waittime = 10000;
            if (strValue != "" && !int.TryParse(strValue, out m_CdcConfig.i_waittime))
                return ErrorCodes.ITS_ERR_OTHERS_NG;

            StaticVar.LogWrite(ConsoleLogType.Msg, "Waiting for the pen ({0}) ...\r\n", status);
            // The reports are decoded as the paint tool's, with the controller in its reporting
            // (normal) mode.
            StaticVar.NowExecuteTool = enToolName.enPaintTool;
            StaticVar.bIsChangeToNormalMode = true;
            // The paint tool is set up with a zero size and started, so the reports are decoded
            // while polling.
            Globe._PaintTool.Interface_Init_API();
            Globe._PaintTool.Parameter_Init_API(new System.Drawing.Size(0, 0));
            Globe._PaintTool.StartPainting_API();
            Stopwatch sw = Stopwatch.StartNew();
            bool bFound = false;
            // The status is polled every 10 ms until it matches or the time runs out; the paint
            // tool is then stopped either way.
            while (sw.ElapsedMilliseconds < m_CdcConfig.i_waittime)
            {
                if (Globe.m_Flow.Get_TouchHover_Type() == status)
                {
                    bFound = true;
                    break;
                }
                Thread.Sleep(10);
            }
            Globe._PaintTool.StopPainting_API();
            StaticVar.NowExecuteTool = enToolName.Main;
            StaticVar.LogWrite(ConsoleLogType.Msg, "Pen {0}: {1}\r\n", status, bFound ? "OK" : "time out");
            return bFound ? ErrorCodes.ITS_OK : ErrorCodes.ITS_ERR_OTHERS_NG;
        }

        private ErrorCodes Func_GetProtocol(string arg, object[] paras)
        {
            byte[] ver;
            // At least three bytes are needed; they are shown in decimal as V<a>.<b>.<c>.
            if (!Globe.m_Method_CMD.Get_ProtocolVersion(out ver) || ver == null || ver.Length < 3)
                return ErrorCodes.ITS_ERR_GET_PROTOCOL_NG;
            StaticVar.LogWrite(ConsoleLogType.Msg, "Protocol: V{0}.{1}.{2}\r\n", ver[0], ver[1], ver[2]);
            return ErrorCodes.ITS_OK;
        }
        #endregion
    }
}
