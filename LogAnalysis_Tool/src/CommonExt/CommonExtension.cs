/*
 * Shared process-wide state and helpers: packed version numbers, a timestamped text log,
 * application paths, and bridge settings read from an INI file. StaticVar holds the global fields
 * and owns the single Log_Ctrl behind LogWrite and LogClose. Its InitBridgeSettings builds a
 * Read_BridgeSetting from the Setting.ini path in ITS_Directory, which parses the file at once
 * into a MultiBridge_VAR. Logging needs SetLogCtrl before LogWrite; until then, writes are
 * dropped. NotStaticVar, PlayBar_Var and CDCTool_Var are containers whose constructors set their
 * starting values.
 */
namespace CommonExt
{
    using LogAnalysis_Tool.Func;
    using LogAnalysisTool_Lib.Func;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Packs each version array into one integer by reading its elements as hex digits, most
    /// significant first. The properties recompute on every read, so changing an array element
    /// changes the next result.
    /// </summary>
    public static class VersionInfo
    {
        public static int LowCompatible_BridgeVersion
        {
            get
            {
                // Element i is weighted by 16^(Length-1-i): {3,1,0,0} gives 3*4096 + 1*256 =
                // 12544, that is 0x3100. An element of 16 or more spills into the next digit, and
                // an empty array sums to 0.
                return Enumerable.Sum(Enumerable.Select<int, int>(Compatible_BridgeVersion, delegate(int t, int i)
                {
                    return t * Convert.ToInt32(Math.Pow(16.0, (double)((Compatible_BridgeVersion.Length - i) - 1)));
                }));
            }
        }

        public static int SupportCurrentDetect_Ver
        {
            get
            {
                // Same packing: {3,1,1,0} becomes 0x3110, or 12560.
                return Enumerable.Sum(Enumerable.Select<int, int>(CurrentDetect_BridgeVersion, delegate(int t, int i)
                {
                    return t * Convert.ToInt32(Math.Pow(16.0, (double)((CurrentDetect_BridgeVersion.Length - i) - 1)));
                }));
            }
        }

        public static int SupportPenPainting_Ver
        {
            get
            {
                // {3,1,3,0} becomes 0x3130, or 12592. A plain integer comparison therefore orders
                // versions digit by digit as long as each element stays below 16.
                return Enumerable.Sum(Enumerable.Select<int, int>(Pen_BridgeVersion, delegate(int t, int i)
                {
                    return t * Convert.ToInt32(Math.Pow(16.0, (double)((Pen_BridgeVersion.Length - i) - 1)));
                }));
            }
        }

        /// <summary>
        /// These arrays are public and mutable. Unlike the three arrays below, ProfileVersion and
        /// ReportVersion have no packing property.
        /// </summary>
        public static int[] ProfileVersion = new int[] { 1, 0, 3, 7 };

        public static int[] ReportVersion = new int[] { 0, 0, 1, 3 };

        public static int[] Compatible_BridgeVersion = new int[] { 3, 1, 0, 0 };

        public static int[] CurrentDetect_BridgeVersion = new int[] { 3, 1, 1, 0 };

        public static int[] Pen_BridgeVersion = new int[] { 3, 1, 3, 0 };
    }

    /// <summary>
    /// Writes formatted text to an optional console echo and an optional log file. The file is
    /// opened in the constructor and stays open until CloseFile.
    /// </summary>
    public class Log_Ctrl
    {
        /// <summary>
        /// log turns the file on and show turns the console echo on. They are independent, so an
        /// instance can echo without writing, or write without echoing.
        /// </summary>
        public Log_Ctrl(bool log, string log_path, bool show)
        {
            this.m_bEnable_log = log;
            // The name has one-second resolution, so instances created in the same second in the
            // same folder get the same file name.
            string str = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
            // An empty log_path falls back to the field initializer's value, the working directory
            // at construction time. This works because field initializers run before this body.
            if (log_path == "")
            {
                this.m_str_log_path = this.m_str_log_path + string.Format(@"\ITS_Log_{0}.txt", str);
            }
            else
            {
                this.m_str_log_path = string.Format(@"{0}\ITS_Log_{1}.txt", log_path, str);
            }
            if (this.m_bEnable_log)
            {
                if (File.Exists(this.m_str_log_path))
                {
                    File.Delete(this.m_str_log_path);
                }
                // Opened once and held for the object's life. When logging is off the stream stays
                // null, which AddText and CloseFile guard against through m_bEnable_log.
                this.m_fs_log = File.Create(this.m_str_log_path);
            }
            this.m_show = show;
        }

        /// <summary>
        /// The same format and args go to both the console and the file. Any exception, such as a
        /// FormatException from a bad format string or an ObjectDisposedException after CloseFile,
        /// is caught and reported on the console instead of reaching the caller.
        /// </summary>
        public void Write(string format, params object[] arg)
        {
            try
            {
                // When the echo is on, a format error is thrown here first, so neither output gets
                // the text.
                if (this.m_show)
                {
                    Console.Write(format, arg);
                }
                // No newline is added; callers put line breaks in the format themselves.
                string str = string.Format(format, arg);
                this.AddText(str);
            }
            catch (Exception exception)
            {
                Console.WriteLine("Log write failed, err: {0}", exception.ToString());
            }
        }

        private void AddText(string value)
        {
            if (this.m_bEnable_log)
            {
                // GetBytes never emits the byte-order mark, even though the encoding is built with
                // it enabled, so the file holds UTF-8 with no preamble.
                byte[] bytes = new UTF8Encoding(true).GetBytes(value);
                // Writes go through the FileStream's buffer, so recent text may reach disk only
                // when the buffer fills or CloseFile runs.
                this.m_fs_log.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Does nothing when logging is off. Once the file is closed, later Write calls fail inside
        /// Write and are reported to the console.
        /// </summary>
        public void CloseFile()
        {
            if (this.m_bEnable_log)
            {
                this.m_fs_log.Close();
            }
        }

        private bool m_show;

        private bool m_bEnable_log;

        private string m_str_log_path = Directory.GetCurrentDirectory();

        private FileStream m_fs_log;
    }

    /// <summary>
    /// Process-wide globals shared by every form and helper. They are plain static fields with no
    /// locking, and the handle fields stay IntPtr.Zero until assigned.
    /// </summary>
    public static class StaticVar
    {
        /// <summary>
        /// 0x20 is 32. lsMain_USBDevInfo below is also allocated with 0x20 slots, written as a
        /// literal.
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
        /// Null until the first read of bIsConsole_present, then holds the cached result.
        /// </summary>
        private static bool? _console_present;

        public static bool bIsConsole_present
        {
            get
            {
                // Probes once: the read below throws when the process has no usable console, and
                // the outcome is cached for the life of the process.
                if (!_console_present.HasValue)
                {
                    _console_present = true;
                    try
                    {
                        // The value is discarded; only whether the read throws matters.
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
        public static bool IsPlayback_Mode = false;
        public static enCDC_Data CDC_DataType = enCDC_Data.None;
        public static int iNowDeviceCnts = 0;
        /// <summary>
        /// Fixed 32 slots. iNowDeviceCnts starts at 0 and is tracked apart from this array.
        /// </summary>
        public static USBHID_DATA[] lsMain_USBDevInfo = new USBHID_DATA[0x20];
        /// <summary>
        /// Unnamed, so it coordinates only threads within this process. It starts unowned.
        /// </summary>
        public static Mutex _ManualEnumUSB = new Mutex();
        public static enMode _ITSTool_Var = enMode.RDMode;
        public static string ITS_ToolVer = "";
        public static string ITS_ToolVer_Customer = "";
        public static List<ushort> m_VID_Filter = new List<ushort>();

        public static _AssignedPortInfo AssignedPortInfo = new _AssignedPortInfo();

        public static string INI_SensorTestStation = "";
        public static int iRectFingerNum = 0;
        public static int iLineGap = 0;
        public static int iDetect_FingerNum = 0;
        /// <summary>
        /// 0x3e8 is 1000.
        /// </summary>
        public static int iAtuoTestTimerInterval = 0x3e8;
        public static bool bStartTimerOnTouch = false;
        public static bool bDrawingTestFailStop = false;
        public static bool bToolStart_AutoTest = false;
        public static bool bI2CDetect = false;
        public static bool bOPModeShowMPResult = false;
        public static bool bSensorTestShowTestDetail = false;
        public static bool bSensorTestInfoViewerVisible = false;
        public static bool bShowTestErrorCode = false;
        public static bool bTestAllDone_FailStop = false;
        public static bool bTestAllDone_FailClose = false;
        public static bool bTestAllDone_PassClose = false;
        public static bool bTestFinishPwrDown = false;
        public static bool bI2CByPassINT = false;
        public static bool bDisplayFrameData = false;
        public static bool bReportShowResistance = false;
        public static bool bContainsKey = false;
        public static bool bDrawingShowPass = false;
        public static List<string> lsBuf = new List<string>();
        public static List<string> lsFPC_Warning = new List<string>();
        public static string strInterface = "";
        public static Read_BridgeSetting bridgeSetting;
        public static string INI_ProtocolVersion = "";
        public static bool bIsMP_StressTest = false;
        public static bool bIsVerifyTest = false;
        public static Log_Ctrl myLog;
        public static bool bCDC_Record = false;
        public static bool bPaint_Record = false;

        /// <summary>
        /// Returns false and leaves bridgeSetting untouched (null on first use) when Setting.ini is
        /// missing. Otherwise it replaces bridgeSetting with a freshly parsed reader. Parse errors
        /// thrown by Read_BridgeSetting, such as a non-hex I2C_Addr, propagate out of this method.
        /// </summary>
        public static bool InitBridgeSettings()
        {
            //get the Setting.ini path
            FileInfo fileInfo = new FileInfo(ITS_Directory.Setting_INI);
            if (!fileInfo.Exists)
            {
                return false;
            }
            INI_Tool_LAT settingINI = new INI_Tool_LAT(ITS_Directory.Setting_INI);
            bridgeSetting = new Read_BridgeSetting(settingINI);
            return true;
        }

        /// <summary>
        /// Dropping the old reference does not close its file. Call LogClose first, or the previous
        /// FileStream stays open until garbage collection finalizes it.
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
        /// Leaves myLog set, so later LogWrite calls still reach the closed instance. Its Write
        /// catches the resulting error and reports it on the console.
        /// </summary>
        public static void LogClose()
        {
            if (myLog != null)
            {
                myLog.CloseFile();
            }
        }

        /// <summary>
        /// Before SetLogCtrl runs, the message is dropped with no echo and no error.
        /// </summary>
        public static void LogWrite(string format, params object[] arg)
        {
            if (myLog != null)
            {
                myLog.Write(format, arg);
            }
        }

        public struct _AssignedPortInfo
        {
            public string AssignedPort_Chain;
        }
    }

    /// <summary>
    /// Paths are computed once in the type initializer from the application base folder, so they do
    /// not follow later changes to the working directory.
    /// </summary>
    public static class ITS_Directory
    {
        /// <summary>
        /// The Format call just copies ApplicationBase. The concatenations below add no separator,
        /// so they rely on that base ending in a backslash.
        /// </summary>
        public static readonly string Tool_CurrentDirectory = string.Format(@"{0}", AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
        public static readonly string CDCTool_INI = Tool_CurrentDirectory + @"Config\CDCTool.ini";
        public static readonly string FWUpgrade_INI = Tool_CurrentDirectory + @"Config\FWUpgrade.ini";
        public static readonly string History_INI = Tool_CurrentDirectory + @"Config\History.ini";
        public static readonly string PaintTool_INI = Tool_CurrentDirectory + @"Config\PaintTool.ini";
        public static readonly string Setting_INI = Tool_CurrentDirectory + @"Config\Setting.ini";
        public static readonly string ChargeDumpSetting = Tool_CurrentDirectory + @"Config\ChargeDump.xml";
        public static readonly string FuncGenSetting = Tool_CurrentDirectory + @"Config\FuncGen.xml";
        public static readonly string WiFi = Tool_CurrentDirectory + @"Config\WiFi.ini";

        /// <summary>
        /// Unlike the other paths, it has no Config folder and no extension.
        /// </summary>
        public static readonly string AssignedPort_INI = Tool_CurrentDirectory + @"AssignedPort";
   }

    /// <summary>
    /// Parses the Setting_Bridge section into a MultiBridge_VAR inside its constructor. The values
    /// are a snapshot taken at construction, so rereading the file needs a new instance.
    /// </summary>
    public class Read_BridgeSetting
    {
        public INI_Tool_LAT m_ini_tool;

        public MultiBridge_VAR m_bridge_var;

        public Read_BridgeSetting(INI_Tool_LAT ini_tool)
        {
            this.m_ini_tool = ini_tool;
            this.m_bridge_var = new MultiBridge_VAR();
            this.LoadBridgeSettings();
        }

        private void LoadBridgeSettings()
        {
            string section = "Setting_Bridge";
            // Enum-backed keys store description text, not member names. The default passed in is
            // the description of the default member, and GetValueFromDescription maps the stored
            // text back to a member before the byte cast.
            string value = this.m_ini_tool.IniReadValue(section, "I2C_Clock", EnumTool_LAT.GetEnumDescription(Bridge_CLK.C400KHz));
            this.m_bridge_var.byI2CClock_CM = (byte)EnumTool_LAT.GetValueFromDescription<Bridge_CLK>(value);
            value = this.m_ini_tool.IniReadValue(section, "SPI_Clock", EnumTool_LAT.GetEnumDescription(Bridge_SPI_CLK.C10MHz));
            this.m_bridge_var.bySPIClock_CM = (byte)EnumTool_LAT.GetValueFromDescription<Bridge_SPI_CLK>(value);
            value = this.m_ini_tool.IniReadValue(section, "NowInterface", EnumTool_LAT.GetEnumDescription(enBridgeInterface.I2C));
            this.m_bridge_var.byInterface = (byte)EnumTool_LAT.GetValueFromDescription<enBridgeInterface>(value);
            value = this.m_ini_tool.IniReadValue(section, "SPI_PHAPOL", EnumTool_LAT.GetEnumDescription(enSPIPhaPol.Mode00));
            this.m_bridge_var.bySPIPhaPol = (byte)EnumTool_LAT.GetValueFromDescription<enSPIPhaPol>(value);
            // Addresses are hex text: the default "41" becomes 0x41, or 65, and "AA" becomes 170.
            // A value that is not valid hex makes Convert.ToInt32 throw, which ends the
            // constructor.
            value = this.m_ini_tool.IniReadValue(section, "I2C_Addr", "41").Trim();
            this.m_bridge_var.iI2CAddress = Convert.ToInt32(value, 16);
            value = this.m_ini_tool.IniReadValue(section, "SPI_Header", "AA").Trim();
            this.m_bridge_var.iSPIHeader = Convert.ToInt32(value, 16);
            value = this.m_ini_tool.IniReadValue(section, "VDD", "V330");
            // Unlike the keys above, VDD stores the member name, which Enum.Parse matches
            // case-sensitively; an unknown name throws ArgumentException. VDD_CMD gets the
            // member's underlying value, not the digits in its name.
            Bridge_Volt volt = (Bridge_Volt)Enum.Parse(typeof(Bridge_Volt), value);
            this.m_bridge_var.VDD_CMD = (int) volt;
            value = this.m_ini_tool.IniReadValue(section, "VDDIO", "V330");
            // VDDIO keeps the digits from the text instead: "V330" becomes 330. If parsing fails,
            // TryParse sets VDDIO_CMD to 0 and no error is raised.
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
    /// Per-instance state, as opposed to StaticVar's process-wide fields. The constructor makes the
    /// three lists empty rather than null.
    /// </summary>
    public class NotStaticVar
    {
        public List<MultiCommon_VAR> Var_Multi;

        public List<MultiCDCTool_VAR> VarCDCTool_Multi;

        public List<PlayBar_Var> _PlayBar_VAR;

        public welrovik_tpdev tpdev = new welrovik_tpdev();
        public string strName = "";
        public PacketSz iFW_PrePacketSize = PacketSz.PacketSz_1024_;

        public enShortChannel ShortChannelType = enShortChannel._Dual;

        public NotStaticVar()
        {
            this.Var_Multi = new List<MultiCommon_VAR>();
            this.VarCDCTool_Multi = new List<MultiCDCTool_VAR>();
            this._PlayBar_VAR = new List<PlayBar_Var>();
        }

        /// <summary>
        /// Both pointers start as IntPtr.Zero until assigned.
        /// </summary>
        public class welrovik_tpdev
        {
            public IntPtr dev = IntPtr.Zero;
            public IntPtr update = IntPtr.Zero;
        }
    }

    public class PlayBar_Var
    {
        public List<_PlayBar_Frame_New> PlayBar_Frame_New;

        public CdcFunc.CdcInfo cdcinfo;

        public string full_fn;

        public string fn;

        /// <summary>
        /// full_fn and fn stay null until assigned; only the frame list and cdcinfo are created
        /// here.
        /// </summary>
        public PlayBar_Var()
        {
            this.PlayBar_Frame_New = new List<_PlayBar_Frame_New>();
            this.cdcinfo = new CdcFunc.CdcInfo();
        }
    }
    #region ====CDC Tool====

    public class CDCTool_Var
    {
        /// <summary>
        /// Typed as object, so the enum default is boxed. Readers must cast back to the stored type
        /// before comparing.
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
