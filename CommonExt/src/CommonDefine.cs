/*
 * Declares the shared vocabulary of the program: enums for device interfaces, states, test items,
 * settings keys and report formats, plus plain data structs and three delegate types. None of them
 * holds methods or shared state. Many enums carry a DescriptionAttribute that code reads by
 * reflection: for the INI_Name_* enums it holds a whole "Key=default" line, and elsewhere a
 * display label, a group name or a bit pattern. Some enums give several names one value
 * (GPIO_PIN_TYPE, FunType, FrqDefault). The uint enums assign one hex digit per explicit member,
 * and later members count on from the last one.
 */
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System;
namespace CommonExt
{
    /// <summary>
    /// The explicit values cover 0x00 through 0x1A once each, though not in declaration order.
    /// EXTEND_ITS_BRIDGE has no initializer, so it takes 0x1B, one past WIFIBridge_LAN. Each
    /// Description names a transport group that many members share; for example HID, HID_BL, USB,
    /// ITS008, Bridge_USB, TYPE_C and HIDHH all read "HID". The text therefore cannot be mapped
    /// back to a single member.
    /// </summary>
    public enum DEV_INTERFACE_TYPE
    {
        /// <summary>
        /// [Description] and the fully qualified [System.ComponentModel.Description] used further
        /// down are the same DescriptionAttribute, resolved through the using directive. A reader
        /// gets the text by reflection on the enum field, so
        /// typeof(DEV_INTERFACE_TYPE).GetField("I2C_BL") yields "I2C".
        /// </summary>
        [Description("DEF")]         DEF     = 0x00,
        [Description("HID")]         HID     = 0x01,
        [Description("HID")]         HID_BL  = 0x02,
        [Description("I2C")]         I2C     = 0x03,
        [Description("I2C")]         I2C_BL  = 0x04,
        [Description("I2C")]         USB_BRIDGE     = 0x05,
        [Description("WIFI")]        WIFI_I2C = 0x06,
        [Description("WIFI")]        WIFI_HID = 0x07,
        [System.ComponentModel.Description("HID")]
        USB = 0x08,
        [System.ComponentModel.Description("HID")]
        ITS008 = 0x17,
        [System.ComponentModel.Description("SPI")]
        DEV_SPI = 0x11,
        [System.ComponentModel.Description("I2C")]
        USB_HID_I2C = 0x0D,
        [System.ComponentModel.Description("WIFI")]
        WIFI_ = 0x13,
        [System.ComponentModel.Description("COM")]
        SerialPort = 0x15,
        [System.ComponentModel.Description("SPI")]
        DEV_HID_SPI = 0x12,
        [System.ComponentModel.Description("I2C")]
        DEV_HID_I2C = 0x0B,
        [System.ComponentModel.Description("I2C")]
        DEV_I2CHID = 0x0C,
        [System.ComponentModel.Description("SPI")]
        SPI = 0x10,
        [System.ComponentModel.Description("HID")]
        Bridge_USB = 0x09,
        [System.ComponentModel.Description("I2C")]
        INTERFACE_I2C = 0x0E,
        [System.ComponentModel.Description("I2C")]
        I2C_Over_USB = 0x0F,
        [System.ComponentModel.Description("COM")]
        CDC_ACM = 0x16,
        [System.ComponentModel.Description("GPIO")]
        GPIO = 0x14,
        [System.ComponentModel.Description("HID")]
        TYPE_C = 0x0A,
        [System.ComponentModel.Description("HID")]
        HIDHH = 0x18,
        [System.ComponentModel.Description("WIFI")]
        WIFIBridge_USB = 0x19,
        [System.ComponentModel.Description("WIFI")]
        WIFIBridge_LAN = 0x1A,
        /// <summary>
        /// This member has no Description attribute, so a reflection lookup for one returns no
        /// attribute.
        /// </summary>
        EXTEND_ITS_BRIDGE,
    }

    /// <summary>
    /// All three values are explicit, so reordering the names does not change the numbers 0, 1 and
    /// 2.
    /// </summary>
    public enum ICTableColumn
    {
        UI_ShowName = 0,
        Protocol = 1,
        Interface = 2,
    }

    /// <summary>
    /// Has the same field order and types as the Win32 DEVPROPKEY: a GUID followed by a 32-bit
    /// property id. Because C# structs default to sequential layout, this can be passed where that
    /// structure is expected.
    /// </summary>
    public struct DEV_PROP_KEY
    {
        public Guid fmtid;
        public uint pid;
    }

    /// <summary>
    /// Only _Set and _Get are numbered. I2C continues at 2 and the rest count up to Output = 12, so
    /// inserting a member anywhere changes the value of every member after it.
    /// </summary>
    public enum DataDirect
    {
        _Set = 0,
        _Get = 1,
        I2C,
        Data_Write,
        DevToBridge,
        _W2R,
        _R2W,
        Out,
        In,
        PC_Tool_Read,
        PC_Tool_Write,
        Input,
        Output,
    }

    public enum DataDisplayMode
    {
        ListMode = 0,
        FullScreen = 1,
    }

    /// <summary>
    /// The Color parameter comes from System.Drawing, which is why that namespace is imported. Any
    /// void method taking (string, Color) can be assigned to it.
    /// </summary>
    public delegate void DelFunc_UpdateRichTextBox(string msg, Color color);

    public delegate void ModeSelectFun(enPROTOCOL _protocol);

    /// <summary>
    /// The argument is a plain object, so a handler must cast it itself, and a value-type argument
    /// is boxed at the call.
    /// </summary>
    public delegate void MyFunc(object _T);
   
    public enum DevOption
    {
        RemoveDevice = 0,
        AddDevice = 1,
        I2CErr = 2,
        ForceStop = 3,
    }

    /// <summary>
    /// The field names match the SetupAPI device property codes SPDRP_HARDWAREID and
    /// SPDRP_LOCATION_INFORMATION. In default(DeviceAttr) both strings are null.
    /// </summary>
    public struct DeviceAttr
    {
       public string SPDRP_HARDWAREID;
       public string SPDRP_LOCATION_INFORMATION;
    }

    /// <summary>
    /// A plain string holder; in a default instance all three fields are null.
    /// </summary>
    public struct HostControllerInfo
    {
        public string HcdDriverKeyName;
        public string Name;
        public string PNPDeviceID;
    };

    /// <summary>
    /// Master is 0xFF and Slave is 0x00. LOCAL takes its value from the member declared just before
    /// it, so it is 1, not 0x100, and the list runs up to Both = 5.
    /// </summary>
    public enum DevObject
    {
        Master = 0xFF,
        Slave = 0x00,
        LOCAL,
        OnTouch,
        File,
        MainThread,
        Both,
    }

    /// <summary>
    /// The explicit values stop at Existed = 3, so Stop is 4, NoChange 5 and Re_enum 6.
    /// </summary>
    public enum DevEnumResult
    {
        None = 0,
        NewJoin = 1,
        Removed = 2,
        Existed = 3,
        Stop,
        NoChange,
        Re_enum,
    }

    public enum RotationType
    {
        Normal = 0,
        Left,
        Right,
        UpsideDown,
    }

    /// <summary>
    /// Explicit numbering ends at Wifi_Connecting = 4. PAGE_PRE is 5 and the count runs to
    /// FlashDown = 18, so a new member belongs at the end if stored numbers must stay the same.
    /// </summary>
    public enum DevStatus
    {
        DeviceRemove = 0,
        Disconnect = 1,
        Connected = 2,
        HID_Programming = 3,
        Wifi_Connecting = 4,
        PAGE_PRE,
        PAGE_NORMAL,
        Opened,
        Run,
        FWMode,
        DevOpen,
        Demo_Mode,
        ControlCode,
        BOOT_MODE,
        Upgrading,
        Open,
        DevExist,
        DEVINITIAL,
        FlashDown,
    }

    public enum ExcelFontStyle
    {
        Arial = 0,
        Calibri = 1,
        Meiryo,
    }

    /// <summary>
    /// Each member's value equals the hex digits in its name. Each description holds two
    /// name:number pairs split by a comma; for example _0X08 splits into "I2C:4096" and "HID:1031".
    /// For _0X02 to _0X06 the HID number is 0, and for _0X07, _0X09 and _0X0A the I2C number is 0.
    /// </summary>
    public enum REPORT_ID
    {
        [Description("I2C:33,HID:0")]           _0X02 = 0x02,   //未知
        [Description("I2C:139,HID:0")]          _0X03 = 0x03,   //未知
        [Description("I2C:1089,HID:0")]         _0X04 = 0x04,   //2ms Mutual by Frame
        [Description("I2C:2177,HID:0")]         _0X05 = 0x05,   //未知
        [Description("I2C:273,HID:0")]          _0X06 = 0x06,   //未知
        [Description("I2C:0,HID:263")]          _0X07 = 0x07,   //Multi-Time Mutual
        [Description("I2C:4096,HID:1031")]      _0X08 = 0x08,   //Mutual
        [Description("I2C:0,HID:2055")]         _0X09 = 0x09,   //Self
        [Description("I2C:0,HID:4103")]         _0X0A = 0x0A,   //Mutual + Self
    }

    public enum INI_Name_MicroOpenTest
    {
        Frame_Count = 0,
        TX_Avg_Delta_Threshold = 1,
        TX_Avg_Delta_Threshold_AvoidCorner = 2,
        RX_Delta_Threshold = 3,
        RX_Delta_Threshold_Tolerance = 4,
        Report_Col,
        ST_UIFixThreshold,
        ST_Fix_Checker,
        ST_Threshold,
        Enable_HWShortToRx,
        Frame_Cnt,
        Frame_Delay,
        Limit,
    }

    public enum INI_Name_SRAMBist
    {
        Return_Value = 0,
        step,
    }

    public enum INI_Name_PowerTest
    {
        VDD33_LVD_Level_Sel = 0,
        VDD33_LVD_Flag_BitMask = 1,
        Number,
        Total,
        LVDFlag,
    }

    public enum INI_Name_MPResultTest
    {
        Upgrade_BarCode_En = 0,
        CheckScanBarCode_En = 1,
        PCBA_PartNumber_Range = 2,
        Manufacturer_Code_Range = 3,
        PCBA_Version_Range = 4,
        PCBA_PartNumber = 5,
        Manufacturer_Code = 6,
        PCBA_Version = 7,
    }

    public enum GPIO_PIN_TYPE
    {
        /// <summary>
        /// Every value lies between 0x00 and 0xFF, so any member fits in one byte.
        /// </summary>
        INT_DISABLE = 0xFF,
        LOW = 0x00,
        HIGH = 0x01,
        SAVE_NOW_SETTING = 0x02,
        RECOVER_SETTING = 0x03,
        FALLING_EDGE = 0x81,
        HWReset = 0x11,
        NULL = 0x17,
        Interrupt = 0x16,
        GPIO_0 = 0x10,
        /// <summary>
        /// Several names share one value. TRI_STATE, FLOATING, Float, HiZ, INPUT and OUTPUT_FLOAT
        /// are all 4, PULL_HIGH equals HIGH (1), and NULL equals Null (0x17). Enum.Parse on any
        /// alias gives the shared value, but ToString on that value returns only one of the names,
        /// and .NET does not say which one. A switch also cannot list two aliases as separate case
        /// labels.
        /// </summary>
        TRI_STATE = 4,
        DATA_READY = 0x14,
        PULL_HIGH_MUCH = 5,
        PULL_HIGH = 1,
        FLOATING = 4,
        Float = 4,
        HiZ = 4,
        ON = 0x18,
        INPUT = 4,
        OUTPUT_FLOAT = 4,
        ERROR = 0x15,
        Wait_Key = 0x1A,
        UpDown = 0x19,
        Null = 0x17,
        Clear = 0x12,
        Set = 0x13,
    }   

    /// <summary>
    /// Each Description holds a whole INI line: the key, then '=', then the default. Splitting at
    /// the first '=' turns "FingerNum=10" into key FingerNum and default 10. The key is not always
    /// the member name: TimeOut's key is "TimeOut(s)" and Background's is "Color-Background", so
    /// lookups must use the description, not ToString.
    /// </summary>
    public enum INI_Name_FingerDetection
    {
        [Description("TimeOut(s)=60")]                 TimeOut = 0,
        /// <summary>
        /// A colour default is six hex digits after "0x". Convert.ToInt32 with base 16 accepts the
        /// prefix and reads "0xFFFFFF" as 16777215.
        /// </summary>
        [Description("Color-Background=0xFFFFFF")]     Background = 1,
        [Description("Color-Rectangle=0xFF00FF")]      Rectangle = 2,
        [Description("FingerNum=10")]                  FingerNum = 3,
        [Description("CountDown(s)=0")]                CountDown = 4,
        /// <summary>
        /// From here on, values are implicit and continue from CountDown = 4. TapNth is 5 and
        /// INI_SpotSize is 9.
        /// </summary>
        [System.ComponentModel.Description("TapNth=1")]
        TapNth,
        [System.ComponentModel.Description("INI_Interval=0")]
        INI_Interval,
        [System.ComponentModel.Description("INI_LegendPath=")]
        INI_LegendPath,
        [System.ComponentModel.Description("INI_StdReportPath=")]
        INI_StdReportPath,
        [System.ComponentModel.Description("INI_SpotSize=0")]
        INI_SpotSize,
    }   

    /// <summary>
    /// TimeOut through RangeWidth are numbered 0 to 11. StdJsonPath continues at 12, and the list
    /// ends with LineDirection = 23.
    /// </summary>
    public enum INI_Name_PaintRectangle
    {
        [Description("TimeOut(s)=60")]                              TimeOut = 0,
        /// <summary>
        /// The default holds four entries separated by ';', each with six comma-separated numbers,
        /// for example "2,15384,0,1000,9600,2". In every entry the first and last numbers equal the
        /// entry's position, 1 to 4.
        /// </summary>
        [Description("LineSetting=1,0,0,16384,1000,1;2,15384,0,1000,9600,2;3,0,8600,16384,1000,3;4,0,0,1000,9600,4")] LineSetting = 1,
        [Description("Retry=3")]                                    Retry = 2,
        [Description("FingerNumber=1")]                             FingerNumber = 3,
        [Description("LineGap=1")]                                  LineGap = 4,
        [Description("Color-Rectangle=0xFF00FF")]                   Rectangle = 5,
        [Description("Color-StartEllipse=0x00BFFF")]                StartEllipse = 6,
        [Description("Color-EndEllipse=0x0009B2")]                  EndEllipse = 7,
        [Description("Color-Direction=0x8080FF")]                   Direction = 8,
        [Description("Color-PassEllipse=0x008000")]                 PassEllipse = 9,
        [Description("Color-Background=0xFFFFFF")]                  Background = 10,
        [Description("RangeWidth=5")]                               RangeWidth = 11,
        [System.ComponentModel.Description("StdJsonPath=")]
        StdJsonPath,
        [System.ComponentModel.Description("INI_StdReportPath=")]
        INI_StdReportPath,
        [System.ComponentModel.Description("INI_HotkeyPath=")]
        INI_HotkeyPath,
        [System.ComponentModel.Description("RealReportPath=")]
        RealReportPath,
        [System.ComponentModel.Description("LayoutPath=")]
        LayoutPath,
        [System.ComponentModel.Description("Legend_Rectangle=")]
        Legend_Rectangle,
        [System.ComponentModel.Description("TouchSpotSize=0")]
        TouchSpotSize,
        [System.ComponentModel.Description("PaintLines=1")]
        PaintLines,
        [System.ComponentModel.Description("Interval_X=0")]
        Interval_X,
        [System.ComponentModel.Description("ReportLinesFlag=0")]
        ReportLinesFlag,
        [System.ComponentModel.Description("StdLayoutPath=")]
        StdLayoutPath,
        /// <summary>
        /// This member's key is "Direction", while the Direction member above uses
        /// "Color-Direction". Going by member names would therefore read the wrong key for both.
        /// </summary>
        [System.ComponentModel.Description("Direction=1")]
        LineDirection,
    }

    public enum INI_Name_FreeDrawing
    {
        [Description("TimeOut(s)=60")]                  TimeOut = 0,
        [Description("Color-Background=0xFFFFFF")]      Background = 1,
        [Description("Color-Rectangle=0xFF00FF")]       Rectangle = 2,
        /// <summary>
        /// The default text "False" parses with bool.Parse, which ignores case.
        /// </summary>
        [Description("ClickResultButton=False")]        ClickResultButton = 3,
        [System.ComponentModel.Description("PaintToNumOfTimes=1")]
        PaintToNumOfTimes,
        [System.ComponentModel.Description("StdLayoutPath=")]
        StdLayoutPath,
        [System.ComponentModel.Description("INI_StdReportPath=")]
        INI_StdReportPath,
        [System.ComponentModel.Description("Report_FreeDraw_Check=False")]
        Report_FreeDraw_Check,
    }

    /// <summary>
    /// The three key colours TestKey, TouchKey and PassKey share the same default, 0xFFFF00.
    /// </summary>
    public enum INI_Name_PaintKey
    {
        [Description("TimeOut(s)=60")]                              TimeOut = 0,
        [Description("Key_Scale=4")]                                Key_Scale = 1,
        [Description("Color-Background=0xFFFFFF")]                  Background = 2,
        [Description("Color-TestKey=0xFFFF00")]                   TestKey = 3,
        [Description("Color-TouchKey=0xFFFF00")]                   TouchKey = 4,
        [Description("Color-PassKey=0xFFFF00")]                   PassKey = 5,
        [System.ComponentModel.Description("PaintTime=1")]
        PaintTime,
        [System.ComponentModel.Description("KeyTouchTimes=1")]
        KeyTouchTimes,
        [System.ComponentModel.Description("INI_HotkeyPath=")]
        INI_HotkeyPath,
        [System.ComponentModel.Description("INI_StdReportPath=")]
        INI_StdReportPath,
        [System.ComponentModel.Description("INI_StdJsonPath=")]
        INI_StdJsonPath,
        [System.ComponentModel.Description("INI_LegendPath=")]
        INI_LegendPath,
    }

    public enum INI_Name_PaintCross
    {
        [Description("TimeOut(s)=60")]                              TimeOut = 0,
        /// <summary>
        /// This default has two entries of seven fields each. Each entry starts with a label such
        /// as Line_1 and ends with a text tag such as LT_RB. That layout differs from the six
        /// all-number fields of INI_Name_PaintRectangle.LineSetting, so one parser cannot read
        /// both.
        /// </summary>
        [Description("LineSetting=Line_1,0,0,16384,16384,200,LT_RB;Line_2,0,16384,16384,0,200,RT_LB")]      LineSetting = 1,
        [Description("Retry=0")] Retry = 2,
        [Description("Color-StartEllipse=0x00BFFF")] StartEllipse = 3,
        [Description("Color-EndEllipse=0x0009B2")] EndEllipse = 4,
        [Description("Color-Direction=0x8080FF")] Direction = 5,
        [Description("Color-Background=0xFFFFFF")] Background = 6,
        [Description("Color-PassEllipse=0x008000")] PassEllipse = 7,
        [Description("RangeWidth=5")] RangeWidth = 8,
        [System.ComponentModel.Description("PaintLines=1")]
        PaintLines,
        [System.ComponentModel.Description("Legend_Cross=")]
        Legend_Cross,
        [System.ComponentModel.Description("ReportLinesFlag=0")]
        ReportLinesFlag,
        [System.ComponentModel.Description("StdReportPath=")]
        StdReportPath,
        [System.ComponentModel.Description("Hotkeypath=")]
        Hotkeypath,
        [System.ComponentModel.Description("JsonPath=")]
        JsonPath,
        [System.ComponentModel.Description("LayoutPath=")]
        LayoutPath,
        [System.ComponentModel.Description("StdJsonPath=")]
        StdJsonPath,
        [System.ComponentModel.Description("TouchSpotSize=0")]
        TouchSpotSize,
    }

    /// <summary>
    /// The keys and defaults match INI_Name_TrajectoryRectangle except for FailColor's default
    /// (0xFA0D00 here). Because this enum has no CornerReliability, AnalysisFrames is 9 here and 10
    /// there. Members with the same name in the two enums must not be converted by number.
    /// </summary>
    public enum INI_Name_TrajectoryCross
    {
        [Description("TimeOut(s)=60")]                              TimeOut = 0,
        [Description("DetectOverRange=False")]     DetectOverRange = 1,
        [Description("DetectRandomPoint=False")]     DetectRandomPoint = 2,
        [Description("Retry=15")]                       Retry = 3,
        [Description("RangeWidth=10")] RangeWidth = 4,
        [Description("Color-Background=0xFFFFFF")]     Background = 5,
        [Description("Color-Rectangle=0x0015AB")]                   Rectangle = 6,
        [Description("Color-PassColor=0x008000")]                   PassColor = 7,
        [Description("Color-FailColor=0xFA0D00")]                   FailColor = 8,
        [System.ComponentModel.Description("AnalysisFrames=1")]
        AnalysisFrames,
        [System.ComponentModel.Description("PlotDirection=False")]
        PlotDirection,
        [System.ComponentModel.Description("PlotHooverDv=False")]
        PlotHooverDv,
        [System.ComponentModel.Description("ReportLinesFlag=1")]
        ReportLinesFlag,
        [System.ComponentModel.Description("StdLayoutPath=")]
        StdLayoutPath,
        [System.ComponentModel.Description("INI_StdReportPath=")]
        INI_StdReportPath,
        [System.ComponentModel.Description("INI_HotkeyPath=")]
        INI_HotkeyPath,
        [System.ComponentModel.Description("LayoutPath=")]
        LayoutPath,
        [System.ComponentModel.Description("INI_StdJsonPath=")]
        INI_StdJsonPath,
    }

    public enum INI_Name_TrajectoryRectangle
    {
        [Description("TimeOut(s)=60")]                              TimeOut = 0,
        [Description("DetectOverRange=False")]     DetectOverRange = 1,
        [Description("DetectRandomPoint=False")]     DetectRandomPoint = 2,
        [Description("Retry=15")]                       Retry = 3,
        [Description("RangeWidth=10")]                               RangeWidth = 4,
        [Description("Color-Background=0xFFFFFF")]                  Background = 5,
        [Description("Color-Rectangle=0x0015AB")]                   Rectangle = 6,
        [Description("Color-PassColor=0x008000")]                   PassColor = 7,
        [Description("Color-FailColor=0xFF0000")]                   FailColor = 8,
        /// <summary>
        /// The default is a word, "Exact", not a number or a bool, so a reader must parse it as
        /// text.
        /// </summary>
        [Description("CornerReliability=Exact")]                   CornerReliability = 9,
        [System.ComponentModel.Description("AnalysisFrames=1")]
        AnalysisFrames,
        [System.ComponentModel.Description("PlotDirection=False")]
        PlotDirection,
        [System.ComponentModel.Description("PlotHooverDv=False")]
        PlotHooverDv,
        [System.ComponentModel.Description("ReportLinesFlag=1")]
        ReportLinesFlag,
        [System.ComponentModel.Description("StdLayoutPath=")]
        StdLayoutPath,
        [System.ComponentModel.Description("INI_StdReportPath=")]
        INI_StdReportPath,
        [System.ComponentModel.Description("INI_HotkeyPath=")]
        INI_HotkeyPath,
        [System.ComponentModel.Description("LayoutPath=")]
        LayoutPath,
        [System.ComponentModel.Description("INI_StdJsonPath=")]
        INI_StdJsonPath,
    }

    /// <summary>
    /// Numbers 0 to 14 are explicit. For 0–5 and 8–11, each pin name at an even value is followed
    /// by its _BridgePin partner at the next odd value; 6 and 7 are single test items. GPIO_Reset
    /// continues at 15 and the list ends at Bridge_IO_Pin_11 = 67.
    /// </summary>
    public enum INI_Name_GPIOTest
    {
        I2C_Touch_EN = 0,
        I2C_Touch_EN_BridgePin = 1,
        I2C_GPIO_0 = 2,
        I2C_GPIO_0_BridgePin = 3,
        I2C_GPIO_1 = 4,
        I2C_GPIO_1_BridgePin = 5,
        ID_Pin_Test = 6,
        UART_Test = 7,
        I2C_INT = 8,
        I2C_INT_BridgePin = 9,
        I2C_Reset = 10,
        I2C_Reset_BridgePin = 11,
        SensorID_Test = 12,
        SensorID_BitMask = 13,
        SensorID_CheckValue = 14,
        GPIO_Reset,
        GPIO_MultiChip,
        GPIO_Force_INT,
        Item_BothSide_Reset_Pin,
        Item_Int_Pin,
        Item_WakeUp_Pin,
        Item_BothWide_UART_FW_or_OPT_or_FPC,
        FW_InterruptPin,
        FW_DirectionPins,
        test_pin1,
        test_pin2,
        FW_ResetPin,
        SensorID_Value,
        CommUART,
        i2c_ChipID,
        Test_Round,
        I2C_SDA_Direct,
        I2C_SCL_Direct,
        I2C_INT_Direct,
        I2C_INT_IC_Direct,
        I2C_RST_Direct,
        SDA_Pin,
        SCL_Pin,
        INT_Pin,
        INT_IC_Or_VDD,
        RST_Pin,
        Pin_Mode_Conflict,
        Scanning_in_the_firmware,
        CMD_OFF,
        CMD_ON,
        Reset_BridgePin,
        SenseID,
        Reset_Pin_Status,
        LCM_Reset_Pin_Test,
        LCM_BL_Enable_Test,
        LCM_VSYNC_Test,
        Bridge_RESET_Pin_Test,
        SENSORID_CHECK,
        Enable,
        GPIO_Pin_Direction,
        GPIO_Pin_Status,
        IO_Pin_1,
        IO_Pin_3,
        IO_Pin_5,
        IO_Pin_8,
        IO_Pin_10,
        Bridge_IO_Pin_2,
        Bridge_IO_Pin_4,
        Bridge_IO_Pin_6,
        Bridge_IO_Pin_9,
        Bridge_IO_Pin_11,
    }
	
    /// <summary>
    /// Path through By_Pass_Block_Control are fixed at 0 to 14. Final_FW_CRC follows at 15, and the
    /// list ends with FW_Upgrade = 38.
    /// </summary>
    public enum INI_Name_FW_Verify
    {
        Path = 0,
        Force_Upgrade = 1,
        Bridge_HW_Reset = 2,
        FW_Ver = 3,
        Dev_FW_Ver = 4,
        Old_FW_Ver = 5,
        Master_CRC = 6,
        Slave_CRC = 7,
        M2V_FW_Ver = 8,
        M2V_CheckSum = 9,
        Block = 10,
        Slave_number = 11,
        FW_CheckOnly = 12,
        By_Pass_Block = 13,
        By_Pass_Block_Control = 14,
        Final_FW_CRC,
        FW_Verify_Code,
        Bin_File_FW_Version,
        IC_FW_Version,
        IC_Verify_Code_After,
        Block_Checksum_before,
        Block_Checksum_After,
        FWVerify_FW_Upgrade_Block_Index,
        Bin_File_Path,
        FW_Force_Upgrade_Enable,
        Upgrade_FW_Page_Disable,
        Use_Panel_Command_Doing_Update,
        IC_FW_Version_After,
        M2V_FirmwareVer,
        ConfigVer,
        IC_VerifyCode,
        FW_Version,
        MP_CheckSum,
        IC_ConfigVer,
        ICNum_Profile,
        IC_CheckedConrinueMode,
        Update,
        VerifyCode_from_DeviceHex,
        FW_Upgrade,
    }

    public enum INI_Name_FW_Fixed
    {
        Enable = 0,
        /// <summary>
        /// Path (1), File_Path (5) and FilePath (8) are three separate members with three separate
        /// values.
        /// </summary>
        Path = 1,
        FW_Ver = 2,
        Master_CRC = 3,
        Slave_CRC = 4,
        File_Path,
        Block_Checksum,
        FW_Version_FromBIN,
        FilePath,
        VerifyCode_Profile,
        IC_VerifyCode,
        ConfigVer,
    }

    /// <summary>
    /// Every member is numbered explicitly, 0 to 17. The Sine, SWCap, Self and Dump settings each
    /// take a Start, End and Step triple in that order, at 4–6, 7–9, 10–12 and 13–15.
    /// </summary>
    public enum INI_Name_FrequencyScan_V6
    {
        ScanDataType = 0,
        FrameCount = 1,
        MC_FrameCount = 2,
        Dump_FrameCount = 3,
        Sine_Start = 4,
        Sine_End = 5,
        Sine_Step = 6,
        SWCap_Start = 7,
        SWCap_End = 8,
        SWCap_Step = 9,
        Self_Start = 10,
        Self_End = 11,
        Self_Step = 12,
        Dump_Start = 13,
        Dump_End = 14,
        Dump_Step = 15,
        Window_Type = 16,
        Best_Frequency_Window_Type = 17,
    }

    /// <summary>
    /// Explicit numbering ends at Threshold = 2; DetectWait through Sense_Idle_uA run from 3 to 8.
    /// </summary>
    public enum INI_Name_CurrentTest
    {
        SamplingTime = 0,
        TestCounts = 1,
        Threshold = 2,
        DetectWait,
        TestCnt,
        Limit,
        Operation____uA,
        Sense_ON____uA,
        Sense_Idle_uA,
    }

    /// <summary>
    /// Frame_Count through Key_Threshold are fixed at 0 to 6. Channel_Short_SingleY starts the
    /// implicit run at 7, and FPC_TestCount ends it at 17.
    /// </summary>
    public enum INI_Name_OpenTest
    {
        Frame_Count = 0,
        FPC_Min_Threshold = 1,
        FPC_TX_Test_Count = 2,
        FPC_RX_Test_Count = 3,
        FPC_Test_Timeout = 4,
        Min_Threshold = 5,
        Key_Threshold = 6,
        Channel_Short_SingleY,
        Channel_Short_SingleX,
        Report_Col,
        FPC_Threshold,
        FPC_Fail_Limit,
        FPC_LowLimit,
        FPC_Open_Limit,
        ST_Open_ShortRateLimit,
        ST_Open_ShortCntLimit,
        FPC_RetryCount,
        FPC_TestCount,
    }

    /// <summary>
    /// Numbers 0 to 13 are explicit. From Item_ShortTestPattern (14) the values count up to
    /// ShortResistance = 45.
    /// </summary>
    public enum INI_Name_ShortTest
    {
        Frame_Count = 0,
        FPC_Max_Threshold = 1,
        Max_Threshold = 2,
        KeyTX_Threshold = 3,
        KeyRX_Threshold = 4,
        Test_Count = 5,
        Pass_Count = 6,
        FailLimit = 7,
        PatternEnable = 8,
        PatternType = 9,
        PatternColor = 10,
        PatternDelayTime = 11,
        Frequency_Auto_PostIdle = 12,
        ShortJudgeByPassRate = 13,
        Item_ShortTestPattern,
        Item_Short_Test_Delay_Time,
        Item_Short_Pattern,
        RX_Skip,
        BOTH_Skip,
        TX_Skip,
        Keyline_Skip,
        Relay_ChargeDelay,
        Relay_DisChargeDelay,
        S_Threshold,
        Refix,
        SHT_Pattern,
        SHT_Color,
        Refix_V,
        bNoDCDC_CmdMode,
        SHT_Base,
        ShotTestCount,
        ChkFailAmount,
        ChkPassAmount,
        ShortTestDifference,
        Enable_Pattern_N,
        shortTestPattern_Timeout,
        ShortTestPatternType,
        FrameCnts,
        Total_Test_Cnts,
        Total_Pass_Cnts,
        Threshold_Max,
        Enable_Continue_Pass,
        Report_TX,
        Enable,
        EnableHopping,
        ShortResistance,
    }

    public enum INI_Name_P2PTest
    {
        Frame_Count = 0,
        P2P_Delta_Threshold = 1,
        P2P_Type = 2,
        FrameCnts,
    }

    public enum INI_Name_UniformityTest
    {
        /// <summary>
        /// The Description is either "Hide" or "Show", never a key line as in the INI_Name_ enums
        /// above. Every *_Max_Threshold_Tolerance and *_Min_Threshold_Tolerance member reads
        /// "Show", as do Uniformity_RawData_MinMax_En and Uniformity_RawData_MinMax_Min_Threshold.
        /// The two *_Node_Tolerance members read "Hide".
        /// </summary>
        [Description("Hide")] Frame_Count = 0,
        [Description("Hide")] Uniformity_RawData_Max_Threshold = 1,
        [Description("Show")] Uniformity_RawData_Max_Threshold_Tolerance = 2,
        [Description("Hide")] Uniformity_RawData_Min_Threshold = 3,
        [Description("Show")] Uniformity_RawData_Min_Threshold_Tolerance = 4,
        [Description("Show")] Uniformity_RawData_MinMax_En = 5,
        [Description("Show")] Uniformity_RawData_MinMax_Min_Threshold = 6,
        [Description("Hide")] Uniformity_Win1_Max_Threshold = 7,
        [Description("Show")] Uniformity_Win1_Max_Threshold_Tolerance = 8,
        [Description("Hide")] Uniformity_Win2_Max_Threshold = 9,
        [Description("Show")] Uniformity_Win2_Max_Threshold_Tolerance = 10,
        [Description("Hide")] Uniformity_KeyRawData_Max_Threshold = 11,
        [Description("Hide")] Uniformity_KeyRawData_Min_Threshold = 12,
        [Description("Hide")] Uniformity_TxDiff_Node_Tolerance = 13,
        [Description("Hide")] Uniformity_TxDiff_Max_Threshold = 14,
        [Description("Show")] Uniformity_TxDiff_Max_Threshold_Tolerance = 15,
        [Description("Hide")] Uniformity_TxDiffEdge_Max_Threshold = 16,
        [Description("Show")] Uniformity_TxDiffEdge_Max_Threshold_Tolerance = 17,
        [Description("Hide")] Uniformity_RxDiff_Node_Tolerance = 18,
        [Description("Hide")] Uniformity_RxDiff_Max_Threshold = 19,
        [Description("Show")] Uniformity_RxDiff_Max_Threshold_Tolerance = 20,
        [Description("Hide")] Uniformity_RxDiffEdge_Max_Threshold = 21,
        [Description("Show")] Uniformity_RxDiffEdge_Max_Threshold_Tolerance = 22,
    }

    public enum HEX
    {
        /// <summary>
        /// The bit strings in the descriptions do not equal the values. APCode 0 shows 0001b and
        /// DataCode 1 shows 0010b, while Both 2 shows 0011b, the OR of the first two. HEX_M2
        /// through BL continue from 3 to 7 with plain-name descriptions.
        /// </summary>
        [Description("0001b")]      APCode = 0x0,
        [Description("0010b")]      DataCode = 0x1,
        [Description("0011b")]      Both = 0x2,
        [System.ComponentModel.Description("HEX_M2")]
        HEX_M2,
        [System.ComponentModel.Description("Hex1_AP_Tuning")]
        Hex1_AP_Tuning,
        [System.ComponentModel.Description("BIN")]
        BIN,
        [System.ComponentModel.Description("Main")]
        Main,
        [System.ComponentModel.Description("BL")]
        BL,
    }

    public enum ReportFolderRule
    {
        /// <summary>
        /// Each description is the bit 1 &lt;&lt; value written in binary: DateFolder 0 gives 0001b
        /// and ResultFolder 1 gives 0010b.
        /// </summary>
        [Description("0001b")]      DateFolder = 0x0,
        [Description("0010b")]      ResultFolder = 0x1,
    }

    public enum ReportFileRule
    {
        /// <summary>
        /// Each description again follows 1 &lt;&lt; value; for example enUID = 3 gives 001000b.
        /// en_DevName takes 4 and has no description.
        /// </summary>
        [Description("000001b")]     enDate = 0x0,
        [Description("000010b")]     enResult = 0x1,
        [Description("000100b")]     enBarcode = 0x2,
        [Description("001000b")]     enUID = 0x3,
        en_DevName,
    }

    public enum SensorTestStation
    {
        /// <summary>
        /// The first six descriptions differ from the member names (MODULE reads "Module_Mode"),
        /// while from CDC on each description repeats the name. Values run 0 to 22, ending at
        /// OpenShort.
        /// </summary>
        [Description("Module_Mode")]     MODULE = 0,
        [Description("FPC_Mode")]        FPC,
        [Description("AutoGen_Mode")]    AUTOGEN,
        [Description("Report_Mode")]     REPORT,
        [Description("Stress_Test")]     STRESS_TEST,
        [Description("Verify_Test")]     VERIFY_TEST,
        [System.ComponentModel.Description("CDC")]
        CDC,
        [System.ComponentModel.Description("Second")]
        Second,
        [System.ComponentModel.Description("Detect_Sensor_Ready")]
        Detect_Sensor_Ready,
        [System.ComponentModel.Description("TP_frNVDD_toOS")]
        TP_frNVDD_toOS,
        [System.ComponentModel.Description("PTL")]
        PTL,
        [System.ComponentModel.Description("TAP_Mode2")]
        TAP_Mode2,
        [System.ComponentModel.Description("FPC_Test_PreI2C")]
        FPC_Test_PreI2C,
        [System.ComponentModel.Description("FinalTest")]
        FinalTest,
        [System.ComponentModel.Description("ArrayTest")]
        ArrayTest,
        [System.ComponentModel.Description("Factory")]
        Factory,
        [System.ComponentModel.Description("FactoryTestStationC")]
        FactoryTestStationC,
        [System.ComponentModel.Description("Fixture_Off")]
        Fixture_Off,
        [System.ComponentModel.Description("FullTest")]
        FullTest,
        [System.ComponentModel.Description("JudgeAfterTest")]
        JudgeAfterTest,
        [System.ComponentModel.Description("Lego")]
        Lego,
        [System.ComponentModel.Description("OneAdjust")]
        OneAdjust,
        [System.ComponentModel.Description("OpenShort")]
        OpenShort,
    }

    public enum MicroOpen_TestItems
    {
        /// <summary>
        /// Each description repeats its member name, so ToString and the description give the same
        /// text.
        /// </summary>
        [Description("RX_Delta")]       RX_Delta = 0,
        [Description("TX_Avg_Delta")]   TX_Avg_Delta,
        [System.ComponentModel.Description("Tx_delta")]
        Tx_delta,
        [System.ComponentModel.Description("Sense_Excited")]
        Sense_Excited,
        [System.ComponentModel.Description("Drive_Excited")]
        Drive_Excited,
    }

    public enum Judgemant_Criteria
    {
        Tolerance = 0,
        LSM,
        TLS,
        None,
        HASE,
        ByPanel,
        ByBestFit,
    }

    public enum ScreenList
    {
        Keep_aspect_ratio = 0,
        Fill_Form = 1,
    }

    public enum Head_0XA
    {
        /// <summary>
        /// Every value fits in one byte. Four lie in 0xA1–0xA4, while Read_Key (0xE8) and
        /// I2C_DIFF_W_ADDR_MODE (0xC3) fall outside that range.
        /// </summary>
        BridgeW_0xA1 = 0xA1,
        BridgeR_0xA2 = 0xA2,
        IC_0xA3 = 0xA3,
        BridgeLong_0xA4 = 0xA4,
        Read_Key = 0xE8,
        I2C_DIFF_W_ADDR_MODE = 0xC3,
    }

    public enum Packet
    {
        /// <summary>
        /// Values run 0 to 3 in declaration order.
        /// </summary>
        Report_ID = 0,
        IC_Header,
        CMD,
        R_1,
    }

    public enum Long_Packet
    {
        /// <summary>
        /// Repeats Packet's four names with the same values and adds R_2 = 4, so the shared names
        /// agree between the two enums.
        /// </summary>
        Report_ID = 0,
        IC_Header,
        CMD,
        R_1,
        R_2,
    }

    public enum PacketSz
    {
        /// <summary>
        /// BL_Read_ROM (128) is declared last. Enum.GetValues sorts by value, though, so it is
        /// returned between PacketSz_64_ and PacketSz_256_.
        /// </summary>
        PacketSz_32_ = 32,
        PacketSz_60_ = 60,
        PacketSz_64_ = 64,
        PacketSz_256_ = 256,
        PacketSz_1024_ = 1024,
        PacketSz_2048_ = 2048,
        PacketSz_4096_ = 4096,
        BL_Read_ROM = 128,
    }

    public enum MCU_Type
    {
        LEGO = 0,
        /// <summary>
        /// The leading underscore is there because a C# identifier cannot begin with a digit.
        /// Values run LEGO 0, _29XX 1, _213X 2.
        /// </summary>
        _29XX,
        _213X,
    }

    public enum Paint_RecordFrameTitle
    {
        [Description("No")]  No = 0,
        [Description("Time(Frame)")]  Time = 1,
        [Description("Data")]         Data = 2,
    }

    //Algorithm
    public struct DataFormat
    {
        /// <summary>
        /// DataFormat is a struct, so assigning it copies all five fields.
        /// </summary>
        public PointType pointType;
        public ThirdPartyTools.PointD location;
        public Point Machinelocation;
        public int iMaxX;
        public int iMaxY;
    };

    public enum PointType
    {
        /// <summary>
        /// No member has the value 2, so (PointType)2 is a value with no name, and Enum.IsDefined
        /// returns false for it.
        /// </summary>
        Dot = 0,
        LineStart = 1,
        LineEnd = 3,
    }

    //Error
    public enum MPResult_TestItems
    {
        [Description("Upgrade_BarCode")]       Upgrade_BarCode = 0,
        [Description("Check_BarCode")]         Check_BarCode = 1,
    }

    #region Panel Test Pattern 1.0
    public enum PanelTestPatternXML
    {
        /// <summary>
        /// Numbered implicitly from 0 to 14, ending at PatternType.
        /// </summary>
        PattenFormat = 0,
        DrawCount,
        ContinuouslyDrawing,
        DrawCircle,
        RepeatCount,
        Number,
        Max_X,
        Min_X,
        Max_Y,
        Min_Y,
        StartPointX,
        StartPointY,
        EndPointX,
        EndPointY,
        PatternType,
    }

    public enum Pattern_Style
    {
        Line,
        Dot,
        ContinuouslyDrawing,
        Circle,
        CATNotify,
        EN_Pattern,
        stMutual,
        stOctagon,
        Squre,
        ContinuouslyDrawing_Circle,
        Vertical,
        Horizontal,
    }

    public struct Pattern_Format
    {
        /// <summary>
        /// Pattern_Format is a struct, yet its List fields are references. A copy shares those
        /// lists with the original, and in default(Pattern_Format) they are null until assigned.
        /// </summary>
        public string sURL;
        public Pattern_Style PatternStyle;
        public List<int> iNumber;
        public List<int> iMax_X;
        public List<int> iMax_Y;
        public List<double> StartX;
        public List<double> StartY;
        public List<double> EndX;
        public List<double> EndY;
        public bool isBorder;
        public bool isContinuouslyDrawing;
        public bool isDrawingCircle;
        public int iRepeatCount;
    }

    public enum SettingXML
    {
        /// <summary>
        /// Blank lines only group the names; values still count straight through, from Machine 0 to
        /// Pass_Rate_ByID 38, so inserting a member shifts every later one.
        /// </summary>
        Machine = 0,

        Cloumns,
        Rows,
        X_Res,
        Y_Res,
        Width,
        Height,
        Border_Width,
        Border_Height,

        Patten_URL,
        Edge_Limit,
        Center_Limit,
        Judgement_Criteria,
        IDEAL_MAPPING,

        LCM_SCALE_X_DEFAULT,
        LCM_SCALE_Y_DEFAULT,
        LCM_SCALE_X,
        LCM_SCALE_Y,

        LCM_LCD_AA_X,
        LCM_LCD_AA_Y,
        LCM_TP_AA_X,
        LCM_TP_AA_Y,

        OFFSET_X,
        OFFSET_Y,

        Holding_Time,

        Save_Raw,
        CalculateScale,

        /// <summary>
        /// The four machine corners take X/Y pairs at 27–34, in the order left top, left down,
        /// right top, right down.
        /// </summary>
        MachineLeftTopX,
        MachineLeftTopY,
        MachineLeftDownX,
        MachineLeftDownY,
        MachineRightTopX,
        MachineRightTopY,
        MachineRightDownX,
        MachineRightDownY,

        NewSunUp_Indentation,
        StDevP_StartIndex,
        Gen_BRIVERIA_Report,
        Pass_Rate_ByID,
    }

    public enum FW_MODE
    {
        /// <summary>
        /// AP_MODE, BL_MODE and UNKNOW_MODE each fit in a byte, so a mode byte can be cast straight
        /// to FW_MODE. A byte with any other value gives an unnamed value that Enum.IsDefined
        /// rejects.
        /// </summary>
        UNKNOW_MODE = 0xFF,
        AP_MODE = 0x5A,
        BL_MODE = 0x55,
        // Modes with no protocol value here: numbered apart from the device's mode bytes.
        Slave_Mode = 0x100,
        /// <summary>
        /// The implicit run continues from 0x100, so ROM_Mode is 0x101 and iTP_BL_SPI_MODE is
        /// 0x107. Casting one of these to byte keeps only the low eight bits; ROM_Mode becomes
        /// 0x01.
        /// </summary>
        ROM_Mode,
        FW_Demo_Mode,
        Demo,
        ICE_MODE,
        Main,
        iTP_SPI_MODE,
        iTP_BL_SPI_MODE,
    }

    public struct PLAYBAR_FRAME_STRUCT
    {
        public int FrameNo;
        public double FrameTime;
        /// <summary>
        /// Arrays and dictionaries in this struct are references, null in a default instance, and
        /// shared between copies of the struct.
        /// </summary>
        public int[,] AA_Mutual;
        public int[] AA_Self_X;
        public int[] AA_Self_Y;
        public int[] Key_Mutual;
        public int[] Key_Self_X;
        public int[] Key_Self_Y;

        /// <summary>
        /// SHORT_STRUCT is a struct, so the indexer returns a copy. Writing
        /// Record_ShortData[key].VrefL is a compile error; the entry must be read, changed and
        /// stored back. The list inside ListArray is a reference, though, and can be edited in
        /// place.
        /// </summary>
        public Dictionary<SHORT_NAME, SHORT_STRUCT> Record_ShortData;
        public Dictionary<enPenCDC, List<short>> Record_PenData;
        public byte[] Record_PaintData;
    }

    public enum SHORT_NAME
    {
        /// <summary>
        /// Values run 0 to 19, in declaration order.
        /// </summary>
        X_SLK = 0,
        X_LK,
        Y_SLK,
        Y_LK,
        X_DIFF,
        Y_DIFF,
        RecvY,
        TransY,
        RecvX,
        TransX,
        Xout,
        Xout_off,
        Yout,
        Yout_off,
        SHORT_X2,
        SHORT_X1,
        SHORT_Y2,
        SHORT_Y1,
        Xshort,
        Yshort,
    }

    public struct SHORT_STRUCT
    {
        /// <summary>
        /// ListArray is a reference type, so copies of SHORT_STRUCT share the same list.
        /// </summary>
        public List<int> ListArray;
        public double ResistancePara;
        public double VrefL;
    }

    public enum Report_RawDataFormat : uint
    {
        /// <summary>
        /// Each explicit member sets a single hex digit to 1, from 0x1 up to 0x10000000. ORing any
        /// set of them keeps one digit per member; for example Normal_2D | X_Delta is 0x00000011.
        /// </summary>
        [Description("2D")]      Normal_2D = 0x00000001,       
        [Description("2D X軸少一條")]      X_Delta = 0x00000010,         
        [Description("2D X軸Y軸各少一條")]     XY_Delta = 0x00000100,       
        [Description("2D Y軸少一條")]     Y_Delta = 0x00001000,       
        [Description("1D X軸")]      Normal_HorizontalAxis = 0x00010000,
        [Description("1D Y軸少一條")]     Y_Avg_VerticalAxis = 0x00100000,      
        [Description("2D X軸少一條，需要Golden做處理")]    X_Delta_Golden = 0x01000000,      
        [Description("2D Y軸少一條，需要Golden做處理")]    Y_Delta_Golden = 0x10000000,
        /// <summary>
        /// Normal continues from Y_Delta_Golden and takes 0x10000001, which equals Y_Delta_Golden |
        /// Normal_2D. The members after it count up to Report_Coordinate_Roughness_IP = 0x10000010.
        /// </summary>
        [System.ComponentModel.Description("Normal")]
        Normal,
        [System.ComponentModel.Description("FreqScan_Avg")]
        FreqScan_Avg,
        [System.ComponentModel.Description("FreqScan_EachFreq")]
        FreqScan_EachFreq,
        [System.ComponentModel.Description("vbUniformityTest_Fn")]
        vbUniformityTest_Fn,
        [System.ComponentModel.Description("vbUniformityTest_Tr")]
        vbUniformityTest_Tr,
        [System.ComponentModel.Description("Rep_SHT_Data")]
        Rep_SHT_Data,
        [System.ComponentModel.Description("RawData_2D")]
        RawData_2D,
        [System.ComponentModel.Description("RawData_1D")]
        RawData_1D,
        [System.ComponentModel.Description("Avg_1D")]
        Avg_1D,
        [System.ComponentModel.Description("Report_P2P")]
        Report_P2P,
        [System.ComponentModel.Description("Report_RTX_Curve_Vertify_Percent")]
        Report_RTX_Curve_Vertify_Percent,
        [System.ComponentModel.Description("Report_RTX_Curve_Vertify_Status")]
        Report_RTX_Curve_Vertify_Status,
        [System.ComponentModel.Description("Report_RTX_Curve_Vertify_Distance")]
        Report_RTX_Curve_Vertify_Distance,
        [System.ComponentModel.Description("Report_RTX_Curve_Vertify_Percent2")]
        Report_RTX_Curve_Vertify_Percent2,
        [System.ComponentModel.Description("Report_Coordinate_Roughness_RM")]
        Report_Coordinate_Roughness_RM,
        [System.ComponentModel.Description("Report_Coordinate_Roughness_IP")]
        Report_Coordinate_Roughness_IP,
    }

    public enum RawDataJudgeCondition : uint
     {
        /// <summary>
        /// The explicit members use the same one-digit layout, from 0x1 to Y_Avg = 0x01000000.
        /// </summary>
        Upper_Limit_ByFrame = 0x00000001,
        Lower_Limit_ByFrame = 0x00000010,
        Upper_Limit_ByNode = 0x00000100,
        Lower_Limit_ByNode = 0x00001000,
        Uniformity_Benchmark = 0x00010000,
        X_Delta = 0x00100000,
        Y_Avg = 0x01000000,
        /// <summary>
        /// The count continues from Y_Avg, so RawDataSave_Time is 0x01000001, the same as Y_Avg |
        /// Upper_Limit_ByFrame. SenterKey_Check_DC ends the list at 0x0100000F.
        /// </summary>
        RawDataSave_Time,
        RawDataSave_Manually,
        RawDataSave_FreqScan,
        RawDataSave_EachFreq,
        RawDataSave_vbUniformityTest_BK,
        RawDataSave_vbUniformityTest_Fn,
        Judge_LowLimit,
        RX_Delta,
        TX_Average_Delta,
        OpenTest_SetFreq_TX_InUse,
        RTX_Curve_CheckRotate,
        RTX_Curve_CheckDeltaCDC,
        Uniformity_Check_DC,
        KeyCenter_Check_DC,
        SenterKey_Check_DC,
    }
    #endregion

    #region V6 Item
    public enum OldV3_MCU
    {
        /// <summary>
        /// The hex literals repeat the digits in the names: 0x2312 is 8978 in decimal and 0x2315 is
        /// 8981.
        /// </summary>
        ILI2312 = 0x2312,
        ILI2315 = 0x2315,
    }

    public enum MPResult_SRAMBist
    {
        [Description("Return_Value")]       Return_Value = 0,
        [System.ComponentModel.Description("CRC")]
        CRC,
    }

    public enum MPResult_PowerTest
    {
        /// <summary>
        /// The description of the first member matches the INI_Name_PowerTest member name
        /// VDD33_LVD_Level_Sel, not this member's own name.
        /// </summary>
        [Description("VDD33_LVD_Level_Sel")]       VDD33_Low_Voltage_Detect_Sel = 0,
        [Description("VDD33_LVD_Flag")]            VDD33_Low_Voltage_Detect_Flag = 1,
        [System.ComponentModel.Description("number")]
        number,
        [System.ComponentModel.Description("total")]
        total,
    }

    public enum FileIdx
    {
        CDC_File,
        Painting_1,
        Painting_2,
    }

    public enum FunType
    {
        /// <summary>
        /// Values run NULL 0, Init 1, Test 2, ReplayLog 3 and VerifyTest 4. The aliases below share
        /// 1 or 2, so a switch may list only one name per value, and ToString on 1 or 2 may return
        /// any alias.
        /// </summary>
        NULL = 0,
        Init,
        Test,
        ReplayLog,
        VerifyTest,
        // The test items name the set-up pass and the test pass differently from file to file;
        // the flow sends Cmd_Return_ASetting_Line (set-up) and Start_Test (test), so those names
        // stand for Init and Test (DirectlyTest: the V6 items' test on the device). The other
        // names keep values of their own.
        Cmd_Return_ASetting_Line = Init,
        Initial = Init,
        ReportAPI = Init,
        Para_Init = Init,
        FT_Init__ALL = Init,
        Start_Test = Test,
        START = Test,
        JudgeTest = Test,
        Real_Test = Test,
        Para_Normal = Test,
        FT_Proc__ALLTest = Test,
        DirectlyTest = Test,
        /// <summary>
        /// The explicit 5 is needed because the last alias, DirectlyTest, leaves the implicit count
        /// at Test + 1 = 3. Without it, GUI_STATUS would equal ReplayLog. The count then runs up to
        /// Upgrade = 23.
        /// </summary>
        GUI_STATUS = 5,
        Get_OnlyValue,
        SenTest_Normal,
        RETEST,
        RETEST_SINGLE_ITEM,
        SaveReport,
        UnReady,
        ReTest,
        Para_GetGolden,
        Para_ReGolden,
        FT_Ret__Judge,
        FT_UI_CHK_EditStringData,
        TestItemDataGridView,
        Monitor,
        Autotest,
        Get_IC_Information,
        SensorTestTool,
        SensorTestLocalTool,
        Upgrade,
    }

    public enum Machine
    {
        /// <summary>
        /// Values run NewSunUp 0 to MFT 5.
        /// </summary>
        NewSunUp = 0,
        ConneXion,
        Handheld,
        MultiDisplay,
        novatek,
        MFT,
    }
    #endregion

    #region MP_Result
    public struct MPResultData
    {
        public int WeekofYear;
        public int Year;
        /// <summary>
        /// The List fields are references, null in default(MPResultData) and shared between copies
        /// of the struct.
        /// </summary>
        public List<Byte> FirmwareVer;
        public List<Byte> ModelName;
        public _SensorTestRes_ ShortTestRes;
        public _SensorTestRes_ OpenTestRes;
        public _SensorTestRes_ SelfCapRes;
        public _SensorTestRes_ AllNodeRes;
        public _SensorTestRes_ DACTestRes;
        public _SensorTestRes_ KeyRawRes;
        public _SensorTestRes_ FinalRes;
        public _SensorTestRes_ PaintTestRes;
        public _SensorTestRes_ MicroOpenRes;
        public _SensorTestRes_ GPIORes;
        public _SensorTestRes_ MPResultRes;
        public List<Byte> ToolVer;
        public List<Byte> BarCode;
        public List<Byte> MPResult_Ver;
        public int StatinNum;
        public int CustomID;
        public int FWID;
    }
    #endregion

    public enum FrqDefault
    {
        Sine_Start = 30,    //3.0MHz
        Sine_End = 90,      //9.0MHz
        Sine_Fr_Num = 100,   //scan 100 time

        /// <summary>
        /// SWCAP_Start and Self_Start are both 4, and SWCAP_End and Self_End are both 300. Each
        /// pair is a pair of aliases: parsing either name gives the same number, and ToString on 4
        /// or 300 may return either name.
        /// </summary>
        SWCAP_Start = 4,    //0.4MHz
        SWCAP_End = 300,    //3.0MHz

        Self_Start = 4,     //0.4MHz
        Self_End = 300,     //3.0MHz
    }

    public enum NoiseFrq_V6
    {
        /// <summary>
        /// This Sine_Start (0) is unrelated to FrqDefault.Sine_Start (30), so each use must be
        /// qualified with its enum type.
        /// </summary>
        Sine_Start = 0,
    }
}
