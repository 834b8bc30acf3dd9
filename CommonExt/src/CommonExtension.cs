/*
 * Holds the process-wide state the device tools share and the per-device state each device gets.
 * StaticVar is a static collection of window handles, flags, the USB device table, loaded profile
 * data and the log. None of its fields is locked, so every thread reads and changes the same
 * values, and _ManualEnumUSB is the only synchronisation object it offers. InitBridgeSettings has
 * to run before bridgeSetting is read: it finds Setting.ini through ITS_Directory and hands an
 * INI_Tool to Read_BridgeSetting, whose constructor loads the Setting_Bridge section at once.
 * SetLogCtrl has to run before the log helpers write anything, since LogWrite drops text while
 * myLog is null. NotStaticVar and its helper classes bundle a fresh set of tool objects for each
 * device.
 */
namespace CommonExt
{
    using ThirdPartyTools;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    // Built from LogAnalysis_Tool/src/CommonExt/CommonExtension.cs: the shared state of the
    // device tools. INI and enum helpers come from ThirdPartyTools instead of the LogAnalysis
    // library, so CommonExt depends on nothing of LogAnalysis. VersionInfo and Log_Ctrl stand in
    // AboutITS.cs.
    public static class StaticVar
    {
        /// <summary>
        /// 0x20 is 32, so lsMain_USBDevInfo below has 32 slots, indices 0 to 31, all starting at
        /// their default value.
        /// </summary>
        public const int iMaxSupportDev = 0x20;
        public static Form MainFormParent;
        public static IntPtr PlayBarFormHandle;
        public static IntPtr MainFormHandle;
        public static IntPtr FirmwareUpgradeFormHandle;
        public static IntPtr AutoScanFormHandle;
        public static IntPtr CDCToolformHandle;
        public static IntPtr PaintToolFormHandle;
        public static IntPtr MonitorFormHandle;
        public static IntPtr TuningFormHandle;
        public static IntPtr SensorTest_D_FormHandle;
        public static IntPtr C_Model_FormHandle;
        public static IntPtr AutoScan_WaitUIPanelHandle;
        public static IntPtr Program_WaitUIPanelHandle;
        /// <summary>
        /// Cache for bIsConsole_present: null until the property is first read, then fixed for the
        /// rest of the process.
        /// </summary>
        private static bool? _console_present;

        public static bool bIsConsole_present
        {
            get
            {
                // The probe runs only on the first read. Reading Console.WindowHeight throws when
                // the process has no console, and the catch turns that into false. The flag is set
                // to true beforehand so that a successful read leaves it true.
                if (!_console_present.HasValue)
                {
                    _console_present = true;
                    try
                    {
                        int windowHeight = Console.WindowHeight;
                    }
                    catch
                    {
                        _console_present = false;
                    }
                }
                return _console_present.Value;
            }
        }
        public static enToolName NowExecuteTool = enToolName.Main;
        public static DevObject NowExecute_Dev = DevObject.Master;
        public static bool IsPlayback_Mode = false;
        public static enCDC_Data CDC_DataType = enCDC_Data.None;
        public static int iNowDeviceCnts = 0;
        public static USBHID_DATA[] lsMain_USBDevInfo = new USBHID_DATA[iMaxSupportDev];
        /// <summary>
        /// Created unowned and unnamed, so it only serialises threads of this process. Because a
        /// Mutex is owned by a thread, WaitOne and ReleaseMutex must be called on the same thread.
        /// </summary>
        public static Mutex _ManualEnumUSB = new Mutex();
        public static enMode _ITSTool_Var = enMode.RDMode;
        public static enLangTable g_Lang = enLangTable.LANG_ENGLISH;
        public static string ITS_ToolVer = "";
        public static string ITS_ToolVer_Customer = "";
        /// <summary>
        /// Starts empty. The list object itself is shared, so adding to it changes it for every
        /// reader of StaticVar.
        /// </summary>
        public static List<ushort> m_VID_Filter = new List<ushort>();

        /// <summary>
        /// _AssignedPortInfo is a struct held in a field, so assigning
        /// StaticVar.AssignedPortInfo.AssignedPort_Chain changes the shared value in place. Copying
        /// AssignedPortInfo to a local and changing the copy leaves the shared value untouched.
        /// </summary>
        public static _AssignedPortInfo AssignedPortInfo = new _AssignedPortInfo();

        /// <summary>
        /// Test items of the loaded sensor-test profile, keyed by item.
        /// </summary>
        public static Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus> ArrTestResult = new Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus>();
        /// <summary>
        /// Main settings of the loaded profile, one list per INI section.
        /// </summary>
        public static Dictionary<string, List<MultiSenTest_VAR.MainSetting>> INI_Contents = new Dictionary<string, List<MultiSenTest_VAR.MainSetting>>();
        /// <summary>
        /// Separates a name from its tail in script and panel-info strings ("name#...").
        /// </summary>
        public static char chSignIn = '#';
        public static char chFuncSymbolLine = '|';
        public static byte bitMask = 0xFF;

        public static string INI_SensorTestStation = "";
        public static int iRectFingerNum = 0;
        public static int iRect3FingerNum = 0;
        public static int iLineGap = 0;
        public static int iDetect_FingerNum = 0;
        /// <summary>
        /// 0x3e8 is 1000.
        /// </summary>
        public static int iAtuoTestTimerInterval = 0x3e8;
        /// <summary>
        /// Colours are kept as ARGB ints: Black.ToArgb() is -16777216 (0xFF000000) and Red.ToArgb()
        /// is -65536 (0xFFFF0000). Color.FromArgb turns them back into colours.
        /// </summary>
        public static int iMain_Color_Info = System.Drawing.Color.Black.ToArgb();
        public static int iMain_Color_Error = System.Drawing.Color.Red.ToArgb();
        public static bool bStartTimerOnTouch = false;
        public static bool bDrawingTestFailStop = false;
        public static bool bToolStart_AutoTest = false;
        public static bool bI2CDetect = false;
        public static bool bOPModeShowMPResult = false;
        public static bool bSensorTestShowTestDetail = false;
        public static bool bSensorTestInfoViewerVisible = false;
        public static bool bShowTestErrorCode = false;
        public static bool bShowWarningBox = false;
        public static bool bShowBarCodeScanWaterMark = false;
        public static bool bShowLogWithSpace = false;
        public static bool bTestAllDone_FailStop = false;
        public static bool bTestAllDone_FailClose = false;
        public static bool bTestAllDone_PassClose = false;
        public static bool bTestFinishPwrDown = false;
        public static bool bI2CByPassINT = false;
        public static bool bDisplayFrameData = false;
        public static bool bReportShowResistance = false;
        public static bool bContainsKey = false;
        public static bool bDrawingShowPass = false;
        public static bool bIsCmodelPage = false;
        public static bool bIsChangeToNormalMode = false;
        public static bool bisEnterPressed = false;
        public static bool bFull_Screen = false;
        public static bool bAutoRotationAngle = false;
        public static List<string> lsBuf = new List<string>();
        public static List<string> lsFPC_Warning = new List<string>();
        public static string strInterface = "DEF";
        public static Read_BridgeSetting bridgeSetting;
        /// <summary>
        /// new Version() is 0.0, so any version above 0.0 compares greater than it until the field
        /// is replaced.
        /// </summary>
        public static Version INI_ProtocolVersion = new Version();
        public static bool bIsMP_StressTest = false;
        public static bool bIsVerifyTest = false;
        public static Log_Ctrl myLog;
        public static bool bCDC_Record = false;
        public static bool bPaint_Record = false;

        /// <summary>
        /// Firmware state the upgrade flow reports to the upgrade form.
        /// </summary>
        public enum _FW_Status
        {
            AP = 0,
            Boot = 1,
        }

        /// <summary>
        /// Returns false when Setting.ini does not exist, leaving bridgeSetting as it was (null if
        /// never set). Otherwise it replaces bridgeSetting with one freshly read from the file. A
        /// key whose value does not parse makes Read_BridgeSetting throw, and the exception passes
        /// out of this method.
        /// </summary>
        public static bool InitBridgeSettings()
        {
            //get the Setting.ini path
            FileInfo fileInfo = new FileInfo(ITS_Directory.Setting_INI);
            if (!fileInfo.Exists)
            {
                return false;
            }
            INI_Tool settingINI = new INI_Tool(ITS_Directory.Setting_INI);
            bridgeSetting = new Read_BridgeSetting(settingINI);
            return true;
        }

        /// <summary>
        /// Builds a new Log_Ctrl from the three arguments and makes it the one LogWrite and
        /// LogClose use from then on.
        /// </summary>
        public static void SetLogCtrl(bool log, string log_path, bool show)
        {
            if (myLog != null)
            {
                myLog = null;
            }
            myLog = new Log_Ctrl(log, log_path, show);
        }

        /// <summary>
        /// Does nothing before SetLogCtrl. myLog stays assigned after the close.
        /// </summary>
        public static void LogClose()
        {
            if (myLog != null)
            {
                myLog.CloseFile();
            }
        }

        /// <summary>
        /// Formats only when arguments are given. LogWrite(t, "x={0}", 5) writes "x=5", while
        /// LogWrite(t, "{x}") writes "{x}" as it stands instead of throwing a FormatException.
        /// Nothing is written while myLog is null.
        /// </summary>
        public static void LogWrite(ConsoleLogType type, string format, params object[] arg)
        {
            if (myLog != null)
            {
                myLog.Write(arg.Length == 0 ? format : string.Format(format, arg));
            }
        }

        /// <summary>
        /// The line break is added to the format before formatting, so "v={0}" with 3 writes
        /// "v=3\r\n". The same null-log and no-argument rules as LogWrite apply.
        /// </summary>
        public static void LogWriteLine(ConsoleLogType type, string format, params object[] arg)
        {
            LogWrite(type, format + "\r\n", arg);
        }

        public struct _AssignedPortInfo
        {
            public string AssignedPort_Chain;
        }
    }

    public static class ITS_Directory
    {
        /// <summary>
        /// string.Format with a lone {0} returns ApplicationBase unchanged. The paths below append
        /// to it with no separator, so they rely on it ending in a backslash.
        /// </summary>
        public static readonly string Tool_CurrentDirectory = string.Format(@"{0}", AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
        /// <summary>
        /// Each path is computed once, when ITS_Directory is first used. None is checked for
        /// existence here.
        /// </summary>
        public static readonly string CDCTool_INI = Tool_CurrentDirectory + @"Config\CDCTool.ini";
        public static readonly string FWUpgrade_INI = Tool_CurrentDirectory + @"Config\FWUpgrade.ini";
        public static readonly string History_INI = Tool_CurrentDirectory + @"Config\History.ini";
        public static readonly string PaintTool_INI = Tool_CurrentDirectory + @"Config\PaintTool.ini";
        public static readonly string Setting_INI = Tool_CurrentDirectory + @"Config\Setting.ini";
        public static readonly string CsvSetting = Tool_CurrentDirectory + @"Config\CsvSetting.ini";
        public static readonly string AnalyzerSetting_path = Tool_CurrentDirectory + @"Config\AnalyzerSetting.ini";
        public static readonly string SensorTestDefaultSpec = Tool_CurrentDirectory + @"Config\SensorTestDefaultSpec.ini";
        public static readonly string ChargeDumpSetting = Tool_CurrentDirectory + @"Config\ChargeDump.xml";
        public static readonly string ChargeCurveSetting = Tool_CurrentDirectory + @"Config\ChargeCurve.xml";
        public static readonly string FuncGenSetting = Tool_CurrentDirectory + @"Config\FuncGen.xml";
        public static readonly string WiFi = Tool_CurrentDirectory + @"Config\WiFi.ini";
        /// <summary>
        /// Folder under which the Record_CDC, Record_Paint, Record_NoiseFrq ... folders are made.
        /// </summary>
        public static readonly string RecordPath = Tool_CurrentDirectory;

        /// <summary>
        /// Unlike the other paths, this one has no Config folder and no file extension.
        /// </summary>
        public static readonly string AssignedPort_INI = Tool_CurrentDirectory + @"AssignedPort";
    }

    /// <summary>
    /// Reads the Setting_Bridge section into a new MultiBridge_VAR. The values are loaded once, in
    /// the constructor, so a later change to the file needs a new Read_BridgeSetting.
    /// </summary>
    public class Read_BridgeSetting
    {
        public INI_Tool m_ini_tool;

        public MultiBridge_VAR m_bridge_var;

        public Read_BridgeSetting(INI_Tool ini_tool)
        {
            this.m_ini_tool = ini_tool;
            this.m_bridge_var = new MultiBridge_VAR();
            this.LoadBridgeSettings();
        }

        /// <summary>
        /// Missing keys fall back to the given defaults. The clock, interface and phase/polarity
        /// keys are stored as enum descriptions: the default is the description of the named
        /// member, and EnumTool maps the text back to that member, whose number is cast to byte.
        /// </summary>
        private void LoadBridgeSettings()
        {
            string section = "Setting_Bridge";
            string value = this.m_ini_tool.IniReadValue(section, "I2C_Clock", EnumTool.GetEnumDescription(Bridge_CLK.C400KHz));
            this.m_bridge_var.byI2CClock_CM = (byte)EnumTool.GetValueFromDescription<Bridge_CLK>(value);
            value = this.m_ini_tool.IniReadValue(section, "SPI_Clock", EnumTool.GetEnumDescription(Bridge_SPI_CLK.C10MHz));
            this.m_bridge_var.bySPIClock_CM = (byte)EnumTool.GetValueFromDescription<Bridge_SPI_CLK>(value);
            value = this.m_ini_tool.IniReadValue(section, "NowInterface", EnumTool.GetEnumDescription(enBridgeInterface.I2C));
            this.m_bridge_var.byInterface = (byte)EnumTool.GetValueFromDescription<enBridgeInterface>(value);
            value = this.m_ini_tool.IniReadValue(section, "SPI_PHAPOL", EnumTool.GetEnumDescription(enSPIPhaPol.Mode00));
            this.m_bridge_var.bySPIPhaPol = (byte)EnumTool.GetValueFromDescription<enSPIPhaPol>(value);
            // I2C_Addr and SPI_Header are read as hex: the default "41" gives 65 and "AA" gives
            // 170. Text that is not hex makes Convert.ToInt32 throw a FormatException.
            value = this.m_ini_tool.IniReadValue(section, "I2C_Addr", "41").Trim();
            this.m_bridge_var.iI2CAddress = Convert.ToInt32(value, 16);
            value = this.m_ini_tool.IniReadValue(section, "SPI_Header", "AA").Trim();
            this.m_bridge_var.iSPIHeader = Convert.ToInt32(value, 16);
            // VDD is parsed by member name, case-sensitively, so "V330" must match a Bridge_Volt
            // name exactly or Enum.Parse throws. VDD_CMD then gets that member's number, not the
            // digits in the name.
            value = this.m_ini_tool.IniReadValue(section, "VDD", "V330");
            Bridge_Volt volt = (Bridge_Volt)Enum.Parse(typeof(Bridge_Volt), value);
            this.m_bridge_var.VDD_CMD = (int)volt;
            // VDDIO keeps the digits of the text instead: "V330" becomes 330. If what remains is
            // not an integer, TryParse sets VDDIO_CMD to 0 and no error is raised.
            value = this.m_ini_tool.IniReadValue(section, "VDDIO", "V330");
            int.TryParse(value.Replace("V", ""), out this.m_bridge_var.VDDIO_CMD);
            this.m_bridge_var.bBridges_Pwr_Reset = this.m_ini_tool.IniReadBool(section, "POWERON_RESET", false);
            this.m_bridge_var.HostDelay = this.m_ini_tool.IniReadInt(section, "I2C_W_R_GapTime", 1);
            this.m_bridge_var.bRepeatStart = this.m_ini_tool.IniReadBool(section, "I2C_RepeatStart", false);
            this.m_bridge_var.HostSPIDelay = this.m_ini_tool.IniReadInt(section, "SPI_W_R_GapTime", 50);
            this.m_bridge_var.bSPIRepeatStart = this.m_ini_tool.IniReadBool(section, "SPI_RepeatStart", false);
            this.m_bridge_var.bI2CClkVisible = this.m_ini_tool.IniReadBool(section, "I2C_Clock_Visible", false);
            this.m_bridge_var.bSPIClkVisible = this.m_ini_tool.IniReadBool(section, "SPI_Clock_Visible", false);
            this.m_bridge_var.bSPIPhaPolVisible = this.m_ini_tool.IniReadBool(section, "SPI_PhaPol_Visible", false);
            this.m_bridge_var.bInterfaceSelectVisible = this.m_ini_tool.IniReadBool(section, "Interface_Select_Visible", false);
            this.m_bridge_var.iPower_On_DelayTime = this.m_ini_tool.IniReadInt(section, "Power_On_DelayTime", 1000);
            this.m_bridge_var.bCurrentDetectEn = this.m_ini_tool.IniReadBool(section, "Current_Detect", false);
            this.m_bridge_var.iCurrentDetectTimes = this.m_ini_tool.IniReadInt(section, "Current_Detect_Times", 200);
            this.m_bridge_var.iCurrentDetectWait = this.m_ini_tool.IniReadInt(section, "Current_Detect_Wait", 200);
        }
    }

    /// <summary>
    /// The state of one device: one object of each tool's variable class.
    /// </summary>
    public class NotStaticVar
    {
        /// <summary>
        /// Each NotStaticVar creates its own new instance of every tool object, so two devices
        /// share none of these unless a caller assigns a shared one.
        /// </summary>
        public MultiCommon_VAR Var_Multi = new MultiCommon_VAR();
        public MultiCDCTool_VAR VarCDCTool_Multi = new MultiCDCTool_VAR();
        public NoiseFrqVariable NoiseFrqVar = new NoiseFrqVariable();
        public MultiSenTest_VAR VarSenTest_Multi = new MultiSenTest_VAR();
        public MultiFirmwareTool_VAR VarUpgrade_Multi = new MultiFirmwareTool_VAR();
        public MultiPaintTool_VAR VarPaint_Multi = new MultiPaintTool_VAR();
        public TuningVariable TuningVar = new TuningVariable();
        public MultiThread_VAR VarThread_Multi = new MultiThread_VAR();
        public ChargeCurveTool_VAR ChargeCurveVar = new ChargeCurveTool_VAR();
        public ChargeDumpTool_VAR ChargeDumpVar = new ChargeDumpTool_VAR();
        /// <summary>
        /// This is separate from StaticVar.bridgeSetting.m_bridge_var; nothing here copies one into
        /// the other.
        /// </summary>
        public MultiBridge_VAR BriSettings_Var = new MultiBridge_VAR();
        public PanelTest_Var PanelTestTool_Var = new PanelTest_Var();
        public PaintTool_Var PaintTool_Var = new PaintTool_Var();
        public MultiPanelTest_VAR VarPanelTest_Multi = new MultiPanelTest_VAR();
        public MultiCModel_VAR VarCModel_Multi = new MultiCModel_VAR();
        public CDCTool_Var _CDCTool_VAR = new CDCTool_Var();
        public PlayBar_Var _PlayBar_VAR = new PlayBar_Var();
        public Console_Var _Console_VAR = new Console_Var();
        public _IC_STATUS_ FW_Upgrade_DevStatus = new _IC_STATUS_();
        public MultiPaintTool_VAR.ReportIndex stuReportIndex = new MultiPaintTool_VAR.ReportIndex();

        /// <summary>
        /// All three handles start as IntPtr.Zero until something assigns them.
        /// </summary>
        public welrovik_tpdev tpdev = new welrovik_tpdev();
        public string strName = "";
        public PacketSz iFW_PrePacketSize = PacketSz.PacketSz_1024_;

        public enShortChannel ShortChannelType = enShortChannel._Dual;

        public class welrovik_tpdev
        {
            public IntPtr dev = IntPtr.Zero;
            public IntPtr update = IntPtr.Zero;
            public IntPtr cdc = IntPtr.Zero;
        }
    }

    /// <summary>
    /// Recorded CDC frames of one device, replayed by the play bar.
    /// </summary>
    public class PlayBar_Var
    {
        public List<_PlayBar_Frame_New> PlayBar_Frame;

        /// <summary>
        /// The constructor gives an empty frame list, while full_fn and fn stay null until
        /// assigned.
        /// </summary>
        public string full_fn;

        public string fn;

        public PlayBar_Var()
        {
            this.PlayBar_Frame = new List<_PlayBar_Frame_New>();
        }
    }

    /// <summary>
    /// The bytes the console tool received last and whether it is running.
    /// </summary>
    public class Console_Var
    {
        public List<byte> byReceiverData = new List<byte>();
        public bool bRunningStatus = false;
    }

    #region ====CDC Tool====

    public class CDCTool_Var
    {
        /// <summary>
        /// Typed as object, so the enCDCDataFormat value set below is boxed. Readers must cast it
        /// back before comparing, since == on object compares references.
        /// </summary>
        public object CDCDataType;
        public string strTChartTitle;
        public int inTChartSelfYIndex;
        public CDCTool_Var()
        {
            CDCDataType = enCDCDataFormat.inOriginal;
            strTChartTitle = "CDC";
            inTChartSelfYIndex = 1;
        }
    }
    #endregion
}
