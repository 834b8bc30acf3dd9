/*
 * Declares the shared enums, delegates and value structs that the rest of the program passes
 * around; apart from the two ComboBoxItem constructors, nothing here runs. Many enums tag members
 * with a Description attribute whose text is separate from the member name and from its number. A
 * few enums are [Flags] bit masks whose members combine with |. Several enums restart or jump
 * their numbering partway through, so a member's value often cannot be read from its position. The
 * structs only hold fields, and a few fix their memory layout with StructLayout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace CommonExt
{
    /// <summary>
    /// Its only member is 0, so a zero-initialized field of this type already reads as NodeTest_En.
    /// The Description text is kept as it stands and is not the member's value.
    /// </summary>
    public enum enDefineFunction
    {
        [Description("000001b")]
        NodeTest_En = 0,
    }

    public enum enITS_Params
    {
        /// <summary>
        /// NONE is 0, so a field that was never assigned reads as NONE rather than as any of the
        /// four real parameters.
        /// </summary>
        NONE = 0,
        BARCODE = 1,
        DEVICE = 2,
        DISCONNECT = 3,
        RESPOND = 4
    }

    public enum enITS_WakeUpMode
    {
        /// <summary>
        /// NONE holds 0, the default for an unassigned field, and the three wake-up modes take 1 to
        /// 3.
        /// </summary>
        NONE = 0,
        PIPE_MODE = 1,
        AUTO_BARCODE_MODE = 2,
        SOCKET_MODE = 3
    }

    public enum enLangTable
    {
        LANG_TRADITIONAL_CHINESE = 0,
        LANG_SIMPLIFIED_CHINESE = 1,
        LANG_ENGLISH = 2,
        /// <summary>
        /// En has no explicit value, so it follows LANG_ENGLISH and is 3. It is a separate member,
        /// not another name for LANG_ENGLISH (2).
        /// </summary>
        En,
    }
    public enum NumberFormat
    {
        HexFormat,
        DecFormatA,
        DecFormatB,
        DecFormatC,
        BinFormat,
        /// <summary>
        /// Values run 0 to 5 in declaration order, so DecFormatD is 5 and comes after BinFormat
        /// (4). The four decimal formats are therefore not one contiguous range: they are 1, 2, 3,
        /// then 5.
        /// </summary>
        DecFormatD,
    }

    public enum ShowType
    {
        COMBOBOX,
        TEXTBOX
    }

    public enum enKey_Mode
    {
        /// <summary>
        /// NO_Key through HW_Self_Key count 0 to 4 in declaration order.
        /// </summary>
        NO_Key,
        HW_Key_1,
        HW_Key_2,
        Virtual_Key,
        HW_Self_Key,
        /// <summary>
        /// FW_disable is set apart at 255 so it cannot collide with the sequential key modes 0 to
        /// 3.
        /// </summary>
        FW_disable = 255,
        /// <summary>
        /// Members after FW_disable keep counting from 255: Type_XY is 256, Type_HW 257, I2C 259
        /// and USB 260. None of these values fits in a byte.
        /// </summary>
        Type_XY,
        Type_HW,
        无按鍵,
        I2C,
        USB,
    }

    public enum enCustomFormatMember
    {
        /// <summary>
        /// Values 0 to 4 are explicit and contiguous, so they can also index a five-slot array
        /// ordered Barcode, Result, LogPath, NoteInformation, ErrorStatus.
        /// </summary>
        Barcode = 0,
        Result = 1,
        LogPath = 2,
        NoteInformation = 3,
        ErrorStatus = 4
    }

    public enum enGPIO_Pin
    {
        INT_PIN,
        Touch_EN,
        GPIO_0,
        GPIO_1,
        Reset_Pin,
        MultiChip_Pin,
        Force_INT_Pin,
    }

    public enum enGPIO_RST_Direct
    {
        /// <summary>
        /// OFF is -1 in the three GPIO direction enums. A zero-initialized field therefore reads as
        /// IN (or OUT for INT), not OFF.
        /// </summary>
        OFF = -1,
        IN = 0,
        /// <summary>
        /// ERROR follows IN and is 1 here, while in enGPIO_Direct 1 is OUT and ERROR is 2. Casting
        /// a number between the direction enums therefore changes its meaning.
        /// </summary>
        ERROR,
    }

    public enum enGPIO_INT_Direct
    {
        OFF = -1,
        OUT = 0,
        ERROR,
    }

    public enum enGPIO_Direct
    {
        OFF = -1,
        IN = 0,
        OUT = 1,
        /// <summary>
        /// ERROR is 2 here because OUT takes 1.
        /// </summary>
        ERROR,
    }

    public enum TriggerMode
    {
        [Description("Button")]
        Button,
        [Description("BarCode")]
        BarCode,
        [Description("BarCodeButton")]
        BarCodeButton,
        [Description("Bridge GPIO")]
        GPIO,
        [Description("Auto_Mode(I2C)")]
        I2C,
        /// <summary>
        /// BarcodeReport (5) and Gesture (6) carry no Description attribute, unlike the five
        /// members before them. Code that reads that attribute finds none for these two.
        /// </summary>
        BarcodeReport,
        Gesture,
    }

    public enum enInt_InDataType
    {
        /// <summary>
        /// Painting starts at 1 and no member is 0, so a zero-initialized field holds a value with
        /// no name.
        /// </summary>
        Painting = 1,
        SenTest_Painting,
        Console,
        CDC,
        FrequcecySpec,
        PanelTest,
        CModelReplay,
        OTHER_MODE = 99,
        /// <summary>
        /// Members after OTHER_MODE count on from 99: WaitIntRelease is 100, Debug_Mode 110 and
        /// byUpgradeHIDType, the last, 132.
        /// </summary>
        WaitIntRelease,
        MCUDebug_data,
        DebugData,
        CDCData,
        INT,
        DATA_I2C_DataReady,
        DATA_I2C_UnKnown,
        IDATATYPE_CDC_KEY,
        DATA_UART_Test,
        INT_CMD,
        Debug_Mode,
        MultiDev_USB_Self_HID,
        MultiDev_GhostMode_USB_Self_HID,
        MultiDev_DownloadMode_USB_Self_HID,
        MultiDev_USB_HID,
        mutual,
        ChargeMode,
        Auto,
        AutoMode,
        FULL_RAW,
        PaintingTool,
        Normal,
        PaintingTool_InterruptOnly,
        ConsolePrint,
        CDC_Short,
        NoiseFreTool_InterruptOnly,
        CallPaintTool,
        PAT_START,
        MultiDev,
        MutualDebug,
        ProtocolV3,
        WaitEvents,
        byUpgradeHIDType,
    }

    public enum _KeyEventArg
    {
        /// <summary>
        /// The values are character codes, listed out of numeric order: 13 is carriage return, 32
        /// space and 8 backspace.
        /// </summary>
        ENTER = 13,
        SPACE = 32,
        Backpace = 8
    }

    public enum enOP_Mode
    {
        /// <summary>
        /// All 28 members are explicit and contiguous from 0 to 27, so each value equals its
        /// position and the enum can index a 28-entry table. Adding a new member at 28 keeps that
        /// property.
        /// </summary>
        TriggerOption = 0,
        SensorTestStation = 1,
        TestFailStop  = 2,
        ToolStart_AutoTest = 3,
        TestAllDone_FailStop = 4,
        TestAllDone_FailClose = 5,
        TestAllDone_PassClose = 6,
        TestFinishPwrDown = 7,
        BarcodeWaitForTest = 8,
        I2CDetect = 9,
        ShowMPResultButton = 10,
        Drawing_Test_FailStop = 11,
        ShowTestDetail = 12,
        ShowTestInfoViewer = 13,
        ShowTestErrorCode = 14,
        ShowBarCodeScanWaterMark = 15,
        ShowProductionInfo = 16,
        ShowWarningBox = 17,
        /// <summary>
        /// The three bridge GPIO entries run TS2, TS1, PN0 at 18, 19, 20. That is the same order as
        /// TS_2, TS_1, PN_0 in enBridge_Pin, where they are 1, 2 and 3.
        /// </summary>
        BridgeGpioTS2 = 18,
        BridgeGpioTS1 = 19,
        BridgeGpioPN0 = 20,
        BridgeGpioPassDuration = 21,
        BridgeGpioFailDuration = 22,
        EnableFixtureCheck = 23,
        CheckLCMFixtureGPIOPin = 24,
        CountDownNumber = 25,
        LCMDetectType = 26,
        CheckLCMFixtureEachItem = 27,
    }
    
    public enum enBridgeGpioUsage
    {
        /// <summary>
        /// The roles take 0 to 4 and unused is 5, the last value. Each Description holds the label
        /// text for that role.
        /// </summary>
        [Description("StartTest")]
        START_PIN = 0,
        [Description("Pass")]
        PASS_PIN = 1,
        [Description("Fail")]
        FAIL_PIN = 2,
        [Description("Noise_Pattern")]
        Noise_Pattern_PIN = 3,
        [Description("Pattern_Change")]
        Pattern_Change_PIN = 4,
        [Description("UnUsed")]
        unused = 5
    }

    public enum enBridgeGpioTrigger
    {
        /// <summary>
        /// high is 0 and low is 1, so a zero-initialized trigger reads as Level_High.
        /// </summary>
        [Description("Level_High")]
        high = 0,
        [Description("Level_Low")]
        low = 1
    }

    public enum ValueFormat
    {
       HEX,
       DEC,
       BIN
    }

    public enum ValueLength
    {
        /// <summary>
        /// Each value is the byte width of the field. Multiplying it by 8 gives the bit count:
        /// TOTAL_16_BITS is 2, and 2 × 8 = 16.
        /// </summary>
        TOTAL_8_BITS = 1,
        TOTAL_16_BITS = 2,
        TOTAL_32_BITS = 4
    }

    public enum ValueShow
    {
        /// <summary>
        /// DISPLAY is 0, so an unset field means the value is shown.
        /// </summary>
        DISPLAY,
        HIDE
    }

    public enum _IC_MODE_
    {
        /// <summary>
        /// Debug_Mode is 1 and Normal_Mode 2. No member is 0, so a zero-initialized field has no
        /// named value.
        /// </summary>
        Debug_Mode = 1,
        Normal_Mode = 2
    }

    public enum _IC_STATUS_MODE_
    {
        /// <summary>
        /// Values 0 to 9 are explicit. Master_Multi_Mode_2 is 9 and comes after the slave modes
        /// rather than next to Master_Multi_Mode_1 (1), so the master modes do not form one
        /// interval.
        /// </summary>
        Master_Unknown_Mode = 0,
        Master_Multi_Mode_1 = 1,
        Master_Debug_Mode = 2,
        Slave_14_Mutual_Mode = 3,
        Slave_14_Self_Mode = 4,
        Slave_14_Normal_Mode = 5,
        Slave_11_Mutual_Mode = 6,
        Slave_11_Self_Mode = 7,
        Slave_11_Normal_Mode = 8,
        Master_Multi_Mode_2 = 9
    }

    /// <summary>
    /// Values 0 to 4 are explicit, and ACTIVE, the zero member, is what an unassigned field holds.
    /// </summary>
    public enum _TP_FORMAT_ { ACTIVE = 0, INT_STACTIVE = 1, INT_OTHERS = 2, TIME_DATA = 3, ACTIVE_TX_I2C = 4 }

    /// <summary>
    /// START is 0 and STOP 4. RETRY_START and RETRY_SETPARA sit between the steps, not at the end.
    /// </summary>
    public enum _FPC_TEST_STATUS_ { START = 0, RETRY_START = 1, RUNNING = 2, RETRY_SETPARA = 3, STOP = 4 }


    public enum _FPCItem
    {
        SHORT = 0,
        OPEN = 1,
    }

    public enum _SensorTestRes_
    {
        /// <summary>
        /// NoTest is 0, so a result that was never written reads as N/A, not as PASS or NG. The
        /// Description strings are the display text.
        /// </summary>
        [Description("N/A")]
        NoTest = 0,
        [Description("PASS")]
        PASS = 1,
        [Description("NG")]
        NG = 2,
        [Description("Error")]
        Error = 3
    }

    public enum TestitemCheck
    {
        [Description("IC_Verify")]
        IC_Verify = 0
    }

    [Flags]
    public enum enCDC_Data:uint
    {
        /// <summary>
        /// The enum is [Flags] with uint storage and each data kind is a single bit. A set such as
        /// MutualData | SelfData is 3, and each kind is tested with &amp;.
        /// </summary>
        [Description("None")]
        None = 0,
        [Description("MutualData")]
        MutualData = 1,
        [Description("SelfData")]
        SelfData = 2,
        [Description("KeyData")]
        KeyData = 4,
        [Description("PenData")]
        PenData = 8,
    }

    [Flags]
    public enum enCDCSMStyle
    {
        [Description("None")]
        None = 0,
        /// <summary>
        /// Mutual, Self_X, Self_Y, Key and Pen take bits 1, 2, 4, 8 and 16. The later members are
        /// mixes of these bits or higher bits, so their values are not in declaration order.
        /// </summary>
        [Description("MutualData")]
        Mutual = 1,
        /// <summary>
        /// Self_X and Self_Y carry the same "SelfData" description. A lookup from description back
        /// to member cannot pick between them.
        /// </summary>
        [Description("SelfData")]
        Self_X = 2,
        [Description("SelfData")]
        Self_Y = 4,
        [Description("KeyData")]
        Key = 8,
        [Description("PenData")]
        Pen = 16,
        /// <summary>
        /// _Key_X is 10, which is Self_X (2) | Key (8), and _Key_Mutual is 9, which is Mutual (1) |
        /// Key (8). A value of 10 prints as _Key_X, and HasFlag(Key) is true for both members.
        /// </summary>
        [System.ComponentModel.Description("KeyData")]
        _Key_X = 10,
        [System.ComponentModel.Description("KeyData")]
        _Key_Mutual = 9,
        /// <summary>
        /// IS_RESULT_JITTER (64) and IS_M_S_OPEN (32) are single bits above Pen (16), declared with
        /// the higher bit first.
        /// </summary>
        [System.ComponentModel.Description("JitterData")]
        IS_RESULT_JITTER = 64,
        [System.ComponentModel.Description("OpenData")]
        IS_M_S_OPEN = 32,
        /// <summary>
        /// SelfContained is 6, which is Self_X (2) | Self_Y (4). A value holding both self bits
        /// prints as SelfContained rather than as the pair.
        /// </summary>
        [System.ComponentModel.Description("SelfData")]
        SelfContained = 6,
    }

    public enum enCDCDataFormat
    {
        /// <summary>
        /// Values 0 to 5 are explicit. The Description strings are the display names, such as
        /// "Delta (Max-Min)" for iDelta.
        /// </summary>
        [Description("Original")]
        inOriginal = 0,
        [Description("Max Hold")]
        inMax = 1,
        [Description("Min Hold")]
        inMin = 2,
        [Description("Delta (Max-Min)")]
        iDelta = 3,
        [Description("Signal")]
        iSignal = 4,
        [Description("Windows 2")]
        iWindows2 = 5,

    }

    public enum enFrqDataType
    {
        [Description("Sine")]
        _MC_SINE_ = 0,
        [Description("Mutual SW Cap")]
        _MC_SW_Cap_ = 1,
        [Description("Self SW Cap")]
        _SC_SW_Cap_ = 2,
        [Description("Short Dump1")]
        _SC_Dump1_ = 3,
        [Description("Short Dump2")]
        _SC_Dump2_ = 4,
        [Description("Pen")]
        _Pen_ = 5,
        /// <summary>
        /// Members from MC_TCS on take no explicit value and follow _Pen_ (5), so MC_TCS is 6 and
        /// EN_DRIVE_SEL is 11.
        /// </summary>
        [System.ComponentModel.Description("MC_TCS")]
        MC_TCS,
        [System.ComponentModel.Description("MC_TCS2")]
        MC_TCS2,
        [System.ComponentModel.Description("FrqType_TP")]
        FrqType_TP,
        [System.ComponentModel.Description("EN_SEL_SENSE")]
        EN_SEL_SENSE,
        [System.ComponentModel.Description("EN_SEL_DRIVE")]
        EN_SEL_DRIVE,
        [System.ComponentModel.Description("EN_DRIVE_SEL")]
        EN_DRIVE_SEL,
    }

    public enum enFuncGenDataType
    {
        /// <summary>
        /// _COMMON_ is 0 and is the value of an unassigned field. The other four types take 1 to 4.
        /// </summary>
        [Description("Common")]
        _COMMON_ = 0,
        [Description("Fixed")]
        _FIXED_ = 1,
        [Description("Sweep")]
        _SWEEP_ = 2,
        [Description("Modulation")]
        _MODULATION_ = 3,
        [Description("Pulse")]
        _PULSE_ = 4

    }

    public enum emCDC
    {
        /// <summary>
        /// Self_Y is 1 here, while enCDCSMStyle.Self_Y is 4. The two share a name but not a value,
        /// so convert between them by name, not by number.
        /// </summary>
        Sense,
        Self_Y
    }

    /// <summary>
    /// All codes are negative, -1 to -6, with NG_otherError at -99, so none of them can be confused
    /// with 0 or with a positive value.
    /// </summary>
    public enum _FPC_ErrorNum_ { NG_Short_L_L = -1, NG_Open_L = -2, NG_Short_Key_Resister = -3, NG_Open_Channel_In_Sense = -4, NG_Open_Channel_In_Self = -5, NG_Open_Channel_In_Key = -6, NG_otherError = -99 }

    /// <summary>
    /// Holds the fields for one open-test entry. A default instance has null strTitle and BarValues
    /// and zero for every count and limit.
    /// </summary>
    public struct _FPC_OpenTest
    {
        public string strTitle;
        public int iChTypeCnts;
        public int iAA_RawData;
        public int Set_Timer_Max;
        public int Set_Bar_Max;
        public string BarValues;
    }

    public enum _DECODE_TYPE_
    {
        /// <summary>
        /// Values run 0 to 12 with no gaps, 13 members in all.
        /// </summary>
        RawDataIn_Mutual = 0,
        RawDataIn_Self = 1,
        RawDataIn_FreeRun = 2,
        RawDataIn_Short = 3,
        RawDataIn_Key = 4,
        RawDataIn_Pen = 5,
        RawDataIn_Tuning = 6,
        RawDataIn_MPResult = 7,
        RawDataIn_V6NoiseFreq = 8,
        RawDataIn_ChargeCurve = 9,
        InterruptIn_V3Open = 10,
        InterruptIn_Other = 11,
        RawDataIn_SerieNumber = 12,
    }
    public enum _Debug_Mode_Funct_
    {
        /// <summary>
        /// Values 0 to 7 are the enum numbers. The Description strings are separate text kept with
        /// each member and are not those numbers.
        /// </summary>
        [Description("None")]
        None = 0,
        [Description("017AH")]
        Charge_Curve = 1,
        [Description("01BCH")]
        Press_Roller = 2,
        [Description("00E8H")]
        Power_Mode = 3,
        [Description("029AH")]
        Free_Run = 4,
        [Description("02E4H")]
        I2C_Address = 5,
        [Description("0363H")]
        Tuning_Mode = 6,
        [Description("0340H")]
        WaterProofing = 7,
    }
    public enum _ANALYSIS_

    {
        /// <summary>
        /// NORMAL_MODE is 0, so a zero-initialized analysis mode reads as normal.
        /// </summary>
        NORMAL_MODE = 0,
        NUMERIC_MODE = 1,
        BIT_LEVEL_MODE = 2
    }

    public enum _ADC_SELF_MAP_FORMAT
    {
        Self = 0,
        Self_Align = 1,
        Self_KeyCh = 2,
        /// <summary>
        /// ADD_KEY_Multiple is 3 and VERIFY 4 here, while enSelfMapFormat gives ADD_KEY_Multiple 0
        /// and Verify 1. Casting a value from one enum to the other lands on a different or unnamed
        /// member.
        /// </summary>
        ADD_KEY_Multiple = 3,
        VERIFY = 4,
    }
    public enum emNewDataType
    {
        X,
        Y
    }

    public enum enSelfMapFormat
    {
        /// <summary>
        /// ADD_KEY_Multiple is 0 here, the default for a zero-initialized field.
        /// </summary>
        ADD_KEY_Multiple = 0,
        Verify = 1,
    }

    public enum enCDC_DecodeType
    {
        /// <summary>
        /// MUTUAL is 0 and is the default. Each _KEY variant comes two places after its plain form:
        /// MUTUAL_KEY is 2 and SELF_XY_KEY is 3.
        /// </summary>
        MUTUAL,
        SELF_XY,
        MUTUAL_KEY,
        SELF_XY_KEY,
        PEN,
        NORMAL,
        enV6_intrrup_KeyCDC_MData,
        DECODE_24_BITS_TYPE,
    }
    public enum TableHeaderName
    {
        /// <summary>
        /// none is -1 so it sits outside the column indexes that start at 0.
        /// </summary>
        [Description("none")] none = -1,
        [Description("File")] _Source = 0,
        [Description("Report")] _Report = 1,
    }
    public enum TblayoutPercent
    {
        /// <summary>
        /// Each Description is the layout share as a percentage. The two add up to 100%.
        /// </summary>
        [Description("80%")] FrameSize = 0,
        [Description("20%")] Self_Pen = 1,
    }
    public enum enPaintPenStyle
    {
        /// <summary>
        /// Rectangle is 0 and KeyPass 3, in declaration order.
        /// </summary>
        Rectangle,
        KeyDef,
        KeyTouch,
        KeyPass
    }

    //版本拒絕原因:正負物件，不同系統不易閱讀
    public enum enCrossDirection
    {
        [Description("LeftTop to RightBottom")]
        LT_RB =0,
        [Description("RightBottom to LeftTop")]
        RB_LT =1,
        [Description("RightTop to LeftBottom")]
        RT_LB =2,
        [Description("LeftBottom to RightTop")]
        LB_RT =3, 
        /// <summary>
        /// Only the four diagonal directions have explicit values (0 to 3) and a Description. Left,
        /// Right, Up and Down follow as 4 to 7 with no Description.
        /// </summary>
        Left,
        Right,
        Up,
        Down,
    }

    /// <summary>
    /// Maps one Point to another. Point is a struct, so the argument arrives as a copy and the
    /// result comes back by value.
    /// </summary>
    public delegate System.Drawing.Point TransformPos_delegate(Point Parameter);

    /// <summary>
    /// A caller may pass zero or more arguments, or an object[] directly. With no arguments,
    /// Parameter is an empty array; an explicit null argument makes Parameter itself null.
    /// </summary>
    public delegate bool delScriptFunc(params object[] Parameter);

    public delegate void delSetUIEnabled(bool bEn);

    public enum enCMD_Type
    {
        /// <summary>
        /// Values 0 to 5 are explicit and contiguous, from Connect_Status to Version.
        /// </summary>
        Connect_Status = 0,
        Start_Test = 1,
        Test_Result = 2,
        Power_Off = 3,
        Close_Tool = 4,
        Version = 5
    }

    public enum enPROTOCOL : byte
    {
        /// <summary>
        /// The enum is stored as a byte. V3 and V6 are pinned to 3 and 6, and every later member
        /// counts on from 6: ILI9881 is 7, Ver_2 is 11 and Ver_7 is 12. The digits in Ver_2 and
        /// Ver_7 are therefore not their values.
        /// </summary>
        none = 0x0,
        V3 = 0x3,
        V6 = 0x6,
        ILI9881,
        Cmd_0x48,
        WELROVIK,
        APROTOCOL_B_00_003,
        Ver_2,
        Ver_7,
        I8,
        I9,
        ProtocolV351,
        BootData,
        HID_OVER_SPI,
        ILI2302,
        ILI6K,
        P3,
        P8,
        SPI_4PIN,
        SPI_V2,
        /// <summary>
        /// USB_I2C, the last member, is 24, well below the byte limit of 255.
        /// </summary>
        USB_I2C,
    }

    /// <summary>
    /// Settings for one trajectory check: two on/off switches, a range width and a TestReliability
    /// value. A default instance has both switches off and a width of 0.
    /// </summary>
    public struct TrajectoryTemplate //V3 complier
    {
        public bool bDetectOverRange;
        public bool bDetectRandomPoint;
        public double RangeWidth;
        public TestReliability CornerReliability;
    }

    public enum enDirection
    {
        [Description("Free Drawing")]
        FreeDrawing = 0
    }

    public enum V3_ShortTestRowHeader
    {
        /// <summary>
        /// X rows take 0 to 3 and Y rows 4 to 7, with the same four kinds in the same order, so a Y
        /// row is its X row plus 4. The raw-data and limit rows follow as 8 to 11.
        /// </summary>
        X_CH = 0,
        X_SLK,//4999
        X_LK,//4E4B
        X_DIFF,
        Y_CH,
        Y_SLK,
        Y_LK,
        Y_DIFF,
        X_RawData,
        Y_RawData,
        X_NodeIsLimit,
        Y_NodeIsLimit,
    }

    public enum V6_ShortTestRowHeader
    {
        /// <summary>
        /// X rows are 0 to 2 and Y rows 3 to 5, so a Y row is its X row plus 3.
        /// </summary>
        X_CH = 0,
        X_SLK,//4999
        XNULL,
        Y_CH,
        Y_SLK,
        YNULL,
    }

    public enum V6_ShortTestRowHeader_Res
    {
        /// <summary>
        /// The layout matches V6_ShortTestRowHeader, with a resistance row where that enum has its
        /// null row, so index 2 and index 5 hold resistance here.
        /// </summary>
        X_CH = 0,
        X_SLK,
        X_Resistance,
        Y_CH,
        Y_SLK,
        Y_Resistance,
    }
    public enum V3_MCU
    {
        /// <summary>
        /// Each value, written in hex, repeats the digits of the member name; 0x2312 for ILI2312 is
        /// 8978 as a decimal int.
        /// </summary>
        ILI2312 = 0x2312,     //0x8cB4->
        ILI2315 = 0x2315,
        ILI2510 = 0x2510,
        ILI2511 = 0x2511,
        ILI2712 = 0x2712,
    }
    public enum Special_V6_MCU
    {
        /// <summary>
        /// Here the Description names a different model than the member, for example ILI2133 with
        /// "ILI2132S". Text from ToString and text from the Description therefore differ.
        /// </summary>
        [Description("ILI2132S")]
        ILI2133 = 0x2133, //0x8CB3->
        [Description("ILI2521S")]
        ILI2522 = 0x2522,
        [Description("ILI2322S")]
        ILI2324 = 0x2324,
    }
    public enum V6_MCU_Dual
    {
        /// <summary>
        /// NULL is -1, outside the chip values, so it cannot equal any model. A zero-initialized
        /// field holds 0, which is not NULL.
        /// </summary>
        [Description("NULL")]
        NULL =-1,
        [Description("ILI2326")]
        ILI2326 = 0x2326, //0x8cb3 --> 0x8cb5
        [Description("ILI2921")]
        ILI2921 = 0x2921 ,
        /// <summary>
        /// In V6_MCU_Dual, ILI2901M is 0x2901, while V6_29XX_MCU gives it 0x2921. The same chip
        /// name therefore maps to different numbers depending on which enum is used.
        /// </summary>
        [Description("ILI2901M")]
        ILI2901M = 0x2901  //0x9CB0 --> 0x9CB2
    }
    public enum V6_29XX_MCU
    {
        [Description("ILI2900")]
        ILI2900 = 0x2900,
        [Description("ILI2901")]
        ILI2901 = 0x2901,
        [Description("ILI2910")]
        ILI2910 = 0x2910,
        [Description("ILI2911")]
        ILI2911 = 0x2911,
        [Description("ILI2531")]
        ILI2531 = 0x2531, //9CB1 -> M Serial
        [Description("ILI2532")]
        ILI2532 = 0x2532,
        /// <summary>
        /// ILI2901M shares the value 0x2921 with ILI2921, so a cast from 0x2921 cannot tell the two
        /// apart. Enum.GetName or ToString on that value may return either name, and a switch
        /// cannot hold both members as separate cases.
        /// </summary>
        [Description("ILI2901M")]
        ILI2901M = 0x2921, //9D10 -> M Serial
        [Description("ILI2921")]
        ILI2921 = 0x2921,
        /// <summary>
        /// These values, 0x25011 and 0x25012, need more than 16 bits. They do not fit a UInt16 chip
        /// ID field the way the other models in this enum do.
        /// </summary>
        [Description("ILI25011")]
        ILI25011 = 0x25011,
        [Description("ILI25012")]
        ILI25012 = 0x25012,
    }
    public enum V6_2501X_MCU
    {
        /// <summary>
        /// These are the same two values as the last two members of V6_29XX_MCU, so a value cast
        /// between the two enums keeps its name.
        /// </summary>
        [Description("ILI25011")]
        ILI25011 = 0x25011,
        [Description("ILI25012")]
        ILI25012 = 0x25012,
    }
    public enum enBridge_Pin
    {
        /// <summary>
        /// OFF is 0, the default, and PIN_ERROR is 4, after the three pins at 1 to 3.
        /// </summary>
        OFF,
        TS_2,
        TS_1,
        PN_0,
        PIN_ERROR,
    }

    public enum enBridge_INTPin
    {
        /// <summary>
        /// INT is 0, so an unset INT pin choice reads as INT; enBridge_RSTPin has the same layout
        /// with RST at 0.
        /// </summary>
        INT,
        PIN_INT,
    }

    public enum enBridge_RSTPin
    {
        RST,
        PIN_RST,
    }

    [Flags]
    public enum enCDC_Self_Mux
    {
        /// <summary>
        /// The enum is [Flags]: mutual, self and key are bits 1, 2 and 4, so all three together are
        /// 7 and None is the empty set.
        /// </summary>
        [Description("None")]
        None = 0, 
        [Description("Mutual Data")]
        mutual = 0x1,
        [Description("Self Data")]
        self = 0x2,
        [Description("Key Data")]
        key = 0x4,

    }

    /// <summary>
    /// 轉換規律，v602 下高8bytes為常態，低8bytes為自動生成
    /// </summary>
    public enum VendorMode //v602
    {
        DefaultMode =0x50,
        WelrovikMode = 0x51
    }
    /// <summary>
    /// 轉換規律，v602 下高8bytes為常態，低8bytes為自動生成
    /// </summary>
    public enum SignatureType
    {
        /// <summary>
        /// Checksum is 0 and CRC 1, and Type_UseCRC16 follows as 2.
        /// </summary>
        Checksum =0x00,
        CRC = 0x01,
        Type_UseCRC16,
    }

    public enum _SaveFilterChange
    {
        /// <summary>
        /// En is 0 and Disable 510. Only these two values have names, so any other number cast to
        /// this enum has none.
        /// </summary>
        En = 0, //全開
        Disable =510
    }

    public enum _ReportFmt_
    {
        /// <summary>
        /// Both values are explicit, and Welrovik_Std at 0 is the default.
        /// </summary>
        Welrovik_Std = 0,
        Briveria_Std = 1
    }

    public enum TouchMode
    {
        /// <summary>
        /// The first four members are 0 to 3, and Playback then jumps to 0xFF (255).
        /// </summary>
        NormalMode,
        TestMode,
        DebugMode,
        SuspendMode,
        Playback = 0xFF,
        /// <summary>
        /// Counting resumes after Playback, so HandShake is 256 and ModeFactory 267. These values
        /// do not fit a byte: an unchecked cast to byte turns HandShake into 0, the same number as
        /// NormalMode.
        /// </summary>
        HandShake,
        HandShake_Count,
        MPTool,
        DeInit,
        Sense,
        FingerTouch,
        IDLE_MODE,
        AIT_MODE,
        BL_Mode,
        FuncMode,
        TestModeSensor,
        ModeFactory,
    }
    public enum TouchMode_UI
    {
        /// <summary>
        /// UI_Only is 0 and CMD_and_UI 2.
        /// </summary>
        UI_Only,
        CMD_Only,
        CMD_and_UI,
    }

    public enum Testitem_IC_Verify
    {
        /// <summary>
        /// Interface is 0, and the next three follow as 1 to 3.
        /// </summary>
        Interface = 0,
        PID,
        IC_Type,
        Channel
    }

    public enum Testitem_EEPROM
    {
        /// <summary>
        /// Values are positions 0 to 4. The hex numbers in the trailing comments are separate from
        /// them.
        /// </summary>
        Upgrade_BarCode = 0,//0x08
        CheckScanBarCode,
        PCBA_PartNumber,//0x28
        Manufacturer_Code,
        PCBA_Version,//0x38
    }


    public enum enMode
    {
        /// <summary>
        /// RDMode starts at 1 and no member is 0, so NoneMode (13) is not the default and a
        /// zero-initialized field holds an unnamed value. Law_Connect, the last member, is 24.
        /// </summary>
        RDMode = 0x01,
        OPMode,
        Multi_OPMode,
        Console_Mode,
        V6_CDC,
        ProductionTest,
        Normal,
        ITSP,
        ITS_Tool,
        AUTO_TEST,
        ITS,
        ITSTOOL_V3,
        NoneMode,
        InSpector,
        MP_Mode,
        Sheldon,
        M_2,
        Auto_Test,
        TouchTest,
        MonitorMode,
        RawData,
        DLL,
        auto,
        Law_Connect,
    }

    public enum TuningPage
    {
        /// <summary>
        /// Values 0 to 4 follow declaration order, so WriteParaPage is the default.
        /// </summary>
        WriteParaPage,
        AutoScanCHPage,
        NoiseFrePage,
        TuningCompare,
        ChargeCurve
    }

    /// <summary>
    /// The members are not declared in numeric order, so sorting or iterating by value gives Enable
    /// first, then Multiple_1 to Multiple_8, then Disable.
    /// </summary>
    public enum _Compress_Mode
    {
        /// <summary>
        /// Enable is 0 and Disable is 255. The multiples take 1 to 8, so any value from 1 to 8
        /// names a multiple, not an on/off state.
        /// </summary>
        Enable = 0,
        Disable = 255,
        Multiple_1 = 1,
        Multiple_2,
        Multiple_3,
        Multiple_4,
        Multiple_5,
        Multiple_6,
        Multiple_7,
        Multiple_8
    }

    public enum TuningData_Magic_Num
    {
        /// <summary>
        /// These are byte counts. _16_Align, 0x10, is a 16-byte alignment. For example, a payload
        /// of 37 bytes padded to 16 becomes 48.
        /// </summary>
        RD_HeaderSz_V603 = 2,
        /// <summary>
        /// The V604 read header is 6 bytes, 4 more than the V603 header. Using the V603 size on
        /// V604 data would start the payload 4 bytes early.
        /// </summary>
        RD_HeaderSz_V604 = 6,
        WR_HeaderSz = 4,
        HID_WR_HeaderSz = 10,
        /// <summary>
        /// RCR_Info_Sz and _16_Align are both 16, and CRC_Sz shares 2 with RD_HeaderSz_V603.
        /// Converting 16 or 2 back to this enum yields one name for two members.
        /// </summary>
        RCR_Info_Sz = 16,
        End_Tag_Sz = 32,
        CRC_Sz = 2,
        _16_Align = 0x10,
    }
    
    public enum UI_Component_Set
    {
        splitContainer_Panel1 = 0,
        toolStrip_BridgeVer = 1,
    }

    public enum _FileSuffix
    {
        /// <summary>
        /// Values run 0 to 11 in order. CSV is 4 and CSV_Nometa 11, so the two CSV kinds are not
        /// adjacent.
        /// </summary>
        BIN, HEX, DMP, RUN, CSV, INI, H, PNG, JPEG, BMP, JPG, CSV_Nometa,
    };

    public enum enSelfMAP_Params
    {
        /// <summary>
        /// The seven parameters take 0 to 6. CH_Y is 255 and CH_X 254, set apart at the top of the
        /// byte range and in reverse order.
        /// </summary>
        Y_AA_SPAN = 0,
        Y_NOTCH_SPAN,
        Y_AA_W_KGD,
        Y_NOTCH_W_KGD,
        SELF_KEY_NUM_MAX,
        SELF_XCH_NUM_MAX,
        SELF_YCH_NUM_MAX,
        CH_Y = 255,
        CH_X = 254
    }

    public enum FrmPTag_Auto_Gen
    {
        /// <summary>
        /// Values 0 to 6 are explicit and contiguous, starting with Enable at 0.
        /// </summary>
        Enable = 0,
        PathRule =1,
        CollectionPath = 2,
        NewProfileName =3,
        Count = 4,
        Uniformity_Judgement = 5,
        AddDate_toNewProfileName = 6,
    }

    public enum _AutoSaveFeedbackInfInterval
    {
        ms_500 = 500, //per 0.5s
        ms_1000 = 1000,//per 1s
        /// <summary>
        /// s_1 and ms_1000 are both 1000. Converting 1000 back to this enum gives one name for
        /// both, so neither name can be relied on when displaying the value.
        /// </summary>
        s_1 = 1000,
        /// <summary>
        /// Every value is a count of milliseconds: s_5 is 5000 ms, and m_1 is 60000 ms, one minute.
        /// </summary>
        s_5 = 5000,
        s_15 = 15000,
        m_1 = 60000, //per 1m
    }

    public enum Uniformity_TestItems
    {
        /// <summary>
        /// The first nine members are explicit, 0 to 8. The rest count on from there, so Normal_Raw
        /// is 9 and LCM_Driving, the last, is 33.
        /// </summary>
        [Description("RawData_Max")] Uniformity_RawData_Max = 0,
        [Description("RawData_Min")] Uniformity_RawData_Min = 1,
        [Description("Win1_Max")] Uniformity_Win1_Max = 2,
        [Description("Win2_Max")] Uniformity_Win2_Max = 3,
        [Description("KeyRawData_Max")] Uniformity_KeyRawData_Max = 4,
        [Description("KeyRawData_Min")] Uniformity_KeyRawData_Min = 5,
        [Description("TxDiff_Max(%)")] Uniformity_TxDiff_Max = 6,
        [Description("RxDiff_Max(%)")] Uniformity_RxDiff_Max = 7,
        [Description("MinMax_Min(%)")] Uniformity_RawData_MinMax_Min = 8,
        [System.ComponentModel.Description("Normal_Raw")]
        Normal_Raw,
        [System.ComponentModel.Description("Normal_Delta")]
        Normal_Delta,
        [System.ComponentModel.Description("Key_Raw")]
        Key_Raw,
        [System.ComponentModel.Description("Key_Delta")]
        Key_Delta,
        /// <summary>
        /// Rx_Diff (13) and RX_Diff (19), and likewise Tx_Diff (15) and TX_Diff (18), differ only
        /// in letter case, and so do their Description strings. A case-insensitive lookup by name
        /// or description cannot tell either pair apart.
        /// </summary>
        [System.ComponentModel.Description("Rx_Diff")]
        Rx_Diff,
        [System.ComponentModel.Description("Win1_Diff")]
        Win1_Diff,
        [System.ComponentModel.Description("Tx_Diff")]
        Tx_Diff,
        [System.ComponentModel.Description("Win2_Diff")]
        Win2_Diff,
        [System.ComponentModel.Description("Diff_Max_Min")]
        Diff_Max_Min,
        [System.ComponentModel.Description("TX_Diff")]
        TX_Diff,
        [System.ComponentModel.Description("RX_Diff")]
        RX_Diff,
        [System.ComponentModel.Description("KeyMax")]
        KeyMax,
        [System.ComponentModel.Description("KeyMin")]
        KeyMin,
        [System.ComponentModel.Description("MaxMinusMin")]
        MaxMinusMin,
        [System.ComponentModel.Description("Win1")]
        Win1,
        [System.ComponentModel.Description("Win2")]
        Win2,
        [System.ComponentModel.Description("RawdataMax")]
        RawdataMax,
        [System.ComponentModel.Description("RawdataMin")]
        RawdataMin,
        [System.ComponentModel.Description("P2P")]
        P2P,
        [System.ComponentModel.Description("DA_P2P")]
        DA_P2P,
        [System.ComponentModel.Description("F2F_P2P")]
        F2F_P2P,
        [System.ComponentModel.Description("Linearity_P2P")]
        Linearity_P2P,
        [System.ComponentModel.Description("Average")]
        Average,
        [System.ComponentModel.Description("Variance")]
        Variance,
        [System.ComponentModel.Description("LCM_Driving")]
        LCM_Driving,
    }

    public enum Uniformity_SectorName
    {
        /// <summary>
        /// The first seven members are explicit, 0 to 6. RawData follows as 7, a different value
        /// from Uniformity_RawData (0), and MaxNg, the last, is 17.
        /// </summary>
        Uniformity_RawData = 0,
        Uniformity_Win1 = 1,
        Uniformity_Win2 = 2,
        Uniformity_KeyRawData = 3,
        Uniformity_TxDiff = 4,
        Uniformity_RxDiff = 5,
        Uniformity_RawData_MinMax = 6,
        RawData,
        PanelDiff_Tx,
        PanelDiff_Rx,
        KeyRawData,
        Uniformity_Sensitivity_Row,
        Uniformity_Sensitivity_Col,
        Golden_En,
        AVGNoScreen,
        DELTAHWKey,
        DELTANoScreen,
        MaxNg,
    }

    public enum _MagRatioIndex
    {
        /// <summary>
        /// Use_Curwin is 0, the value an unset index holds.
        /// </summary>
        Use_Curwin = 0,
        Use_Win3 = 1, //暫時沒有使用win2
    }

    public enum enINFO_TAG_Name
    {
        /// <summary>
        /// Total_Frame_Count is 0 and the tags follow as 1 to 3, with INFO_START_TAG and
        /// INFO_STOP_TAG on either side of Panel_Info_RowCount.
        /// </summary>
        Total_Frame_Count = 0,
        INFO_START_TAG,
        Panel_Info_RowCount,
        INFO_STOP_TAG,
    }

    /// <summary>
    /// Pack = 1 with CharSet.Auto. strDevPath is marshalled inline as a fixed 256-character buffer,
    /// and longer paths are cut to fit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
    public struct USBHID_DATA
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string strDevPath;                                       // 設備路徑
        /// <summary>
        /// A Dictionary field is a reference type. Copying this struct copies the reference, so
        /// both copies share one dictionary.
        /// </summary>
        public Dictionary<REPORT_ID, DEV_FEATURE_DESCRIPT> Dev_Item_Tag;//設備項目         
        /// <summary>
        /// stuDeviceType and stuDeviceTypeForReplay are separate fields of the same type, so the
        /// replay value can differ from the live one.
        /// </summary>
        public DEV_INTERFACE_TYPE stuDeviceType;                        // 設備T y p e
        public DEV_INTERFACE_TYPE stuDeviceTypeForReplay;               // 設備Type_For存取檔案   
        /// <summary>
        /// usPID and usVID are 16-bit, the width of USB product and vendor IDs, and both are 0 in a
        /// fresh instance.
        /// </summary>
        public UInt16 usPID;                                            // 設備P I D
        public UInt16 usVID;                                            // 設備V I D
        /// <summary>
        /// Holds the UI row number for the device, 0 to 9.
        /// </summary>
        public int UI_Idx;                                              // 設備對應UI列編號０~9 
        public Boolean bIsHID_Over_I2C;                                 // HID-over-I2C = true ;else use HID-over-USB
        public DevStatus NowDevStatus;                                  // 當前USB設備狀態
        public Device_Port_Binding Port_Info;
        /// <summary>
        /// IsFirstPlug is Never (0) in a new instance until it is set.
        /// </summary>
        public enFirstPlug IsFirstPlug;                                 // 第一次插拔設備
        public UInt32 daemon_ver;
        public UInt32 driver_ver;
    }

    public enum enInt_Polling_Status
    {
        Active,
        ReRead,
    }

    public enum enFirstPlug
    {
        /// <summary>
        /// Never is 0, so a zero-initialized plug state reads as Never, which is distinct from NO
        /// (2).
        /// </summary>
        Never,
        YES,
        NO,
    }

    public enum _DevMode
    {
        /// <summary>
        /// Values 0 to 5 are explicit, and default_mode is the zero member.
        /// </summary>
        default_mode = 0,
        debug_mode = 1,
        suspend_mode = 2,
        Test_mode = 3,
        Write_mode = 4,
        demo_mode = 5,
    }

    public enum DevCtrl
    {
        read_from_flash = 0,
        config,
        data,
    }

    public enum _ReportID
    {
        /// <summary>
        /// Report IDs 1 to 5 are contiguous, then the two pen IDs jump to 11 and 12. The values 0
        /// and 6 to 10 have no name.
        /// </summary>
        enReportID_BRUSH = 1,
        enReportID_FINGER = 2,
        enReportID_USB = 3,
        enReportID_GESTURE = 4,
        enReportID_USB_ORG = 5,
        enReportID_PEN_1 = 11,
        enReportID_PEN_2 = 12,

    }

    public enum _Dev_SetData_CMDType
    {
        /// <summary>
        /// enSetData_END follows as 3, the count of command types before it, and can serve as the
        /// exclusive upper bound when looping over them.
        /// </summary>
        EN_SET_START = 0,
        EN_SET_RAWCMD = 1,
        EN_SET_CLTLFUNC = 2,
        enSetData_END
    }

    /// <summary>
    /// A default instance leaves both arrays null. Code must allocate Slave_Mode and CRC before
    /// indexing them.
    /// </summary>
    public struct _IC_STATUS_
    {
        public FW_MODE Master_Mode;
        public FW_MODE[] Slave_Mode;
        public Int32[] CRC;
    }

    public enum _Dump_LogPath_
    {
        Default = 0,
        Debug_Report,
    }

    public enum enFW_STATUS
    {
        /// <summary>
        /// LOCKDOWN is 0, so an unset status reads as LOCKDOWN, not as NONE (2).
        /// </summary>
        LOCKDOWN = 0,
        FUNCTION,
        NONE,
        NORMAL,
        DEBUG,
        TEST,
        TOUCH,

    }

    public enum enFW_Actual_Lock
    {
        /// <summary>
        /// Values 0 to 6 follow declaration order, and UPDATE_FLASH is the default.
        /// </summary>
        UPDATE_FLASH,
        SHARE_RAM,
        UPDATE_SFB,
        UPDATE_TAG000,
        UPDATE_RUN,
        UPDATE_ALLFLASH,
        START_BURN,
    }

    /// <summary>
    /// Each stage starts at a multiple of 65536: 0, 0x10000, 0x20000. end_update takes the next
    /// value after write_flash_data, which is 131073, not 196608.
    /// </summary>
    public enum _UpdateProgress
    {
        analysis = 0,
        pre_convert = 65536,
        write_flash_data = 131072,
        end_update,
    }

    public enum _BIN_Format
    {
        Flash_Data = 0,
        Header_Info,
        /// <summary>
        /// End_Info is 2 here but 1 in _Convert_Format, which has no Header_Info, so convert
        /// between the two enums by name.
        /// </summary>
        End_Info,
    }

    public enum _Convert_Format
    {
        Flash_Data = 0,
        End_Info,
    }

    /// <summary>
    /// The members and values match _DECODE_TYPE_ one for one. When either enum changes, the other
    /// has to follow if values are cast between them.
    /// </summary>
    public enum enDECODE_TYPE
    {
        CDC_mutual = 0,
        CDC_self = 1,
        FREE_BASE_DATA,
        CDC_SHORT,
        CDC_key,
        CDC_pen,
        VOLTAGE,
        RawDataIn_MPResult,
        FREQUENCY_OFFSET,
        CHARGE_CURVE,
        NEW_OPEN_HID,
        DEMOKIT_VERSION,
        RawDataIn_SerieNumber,
        /// <summary>
        /// DC_VOLTAGE (13) through DATA_DecodeRawData (33) have no member in _DECODE_TYPE_, whose
        /// last value is RawDataIn_SerieNumber at 12.
        /// </summary>
        DC_VOLTAGE,
        NORMALIZE_FREQUENCY,
        IDLE,
        ITO_KEY,
        KEYMODE_AA_HEX,
        /// <summary>
        /// DECODE_NONE (18), NULL (20), Decode_Null (21) and NON (23) are four distinct values. A
        /// zero-initialized field is CDC_mutual, not any of them.
        /// </summary>
        DECODE_NONE,
        MUTUAL_JUNGLE_IC,
        NULL,
        Decode_Null,
        DecodeFromBootLoader_HID,
        NON,
        CDC_Data_2,
        CDC_Data_AllViewer,
        ROM_Data,
        SRAM_Data,
        timing_specific_CDC_RawData,
        reading_SENSORTest,
        reading_SENSORTest_Pen,
        waiting_response_PKG,
        DATA_DecodeRawDataWithSEQ,
        DATA_DecodeRawData,
    }

    public enum enDumpType
    {
        /// <summary>
        /// None is 0, and the four dump kinds take 1 to 4.
        /// </summary>
        None,
        Dump1,
        Dump2,
        TX,
        RX,
    }

    public enum enDBG_MSG_
    {
        /// <summary>
        /// The Description names the bit position of each value, for example bit_3 is 8. Keep each
        /// value a power of two so the bit names stay true.
        /// </summary>
        [Description("bit_0")] INFO_MSG_APPEND = 1,//0x01
        /// <summary>
        /// The enum has no [Flags], so a combined value such as INFO_MSG_APPEND | ERROR_MSG_APPEND
        /// (3) has no name, and ToString prints the number 3.
        /// </summary>
        [Description("bit_1")] ERROR_MSG_APPEND = 2,//0x02
        [Description("bit_2")] INFO_MSG_COVER = 4,//0x04
        [Description("bit_3")] ERROR_MSG_COVER = 8,//0x08
        [Description("bit_4")] CLEAR = 16,//0x10
    }

    /// <summary>
    /// All 32 fields are int, so with Pack = 1 the native block is 128 bytes in declaration order.
    /// CharSet.Ansi has no effect because there are no string fields. Reordering or adding fields
    /// changes every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct Spec_sValue
    {

        public int _Enable_;
        public int _Chip_Spec_Verion;
        public int _Fw_Version_;

        public int _TX_NUM_;
        public int _RX_NUM_;
        public int _A_;
        public int _KEY_NUM_;
        public int _LINE_RATE_;

        public int _RawData_MutualMax_L_;
        public int _RawData_MutualMax_H_;
        public int _RawData_MutualMin_L_;
        public int _RawData_MutualMin_H_;
        public int _RawData_MutualShortR_;
        public int _RawData_MutualKeyMax_L_;
        public int _RawData_MutualKeyMax_H_;
        public int _RawData_MutualKeyMin_L_;
        public int _RawData_MutualKeyMin_H_;
        public int _RawData_SelfMin_L_;
        public int _RawData_SelfMin_H_;
        public int _RawData_SelfMax_L_;
        public int _RawData_SelfMax_H_;
        public int _RawData_StdDev_L_;
        public int _RawData_StdDev_H_;

        public int _DC_MutualMax_;
        public int _DC_SelfMax_;
        public int _DC_SCMax_B_;
        public int _DC_SCMax_T_;

        public int _Detect_Self_Touch_N_;
        public int _Detect_Mutual_Touch_N_;
        public int _Detect_Key_Touch_N_;
        public int _Delay_Time_Stable_;
        public int _RunBIST_Test_;

    }

    public enum enKeepPowerOn
    {
        /// <summary>
        /// None is 0, so an unset keep-power choice reads as None.
        /// </summary>
        None,
        Delay,
        Automatic,
    }

    /// <summary>
    /// The member index runs from 0 to 8, and each name carries its voltage. For example, _3_3v_6
    /// is 3.3 V at index 6.
    /// </summary>
    public enum enKeepPowerOnVolt
    {
        minimum_0 = 0,
        _1_7v_1 = 1,
        _2v_2 = 2,
        _2_4v_3 = 3,
        _2_7v_4 = 4,
        _3v_5 = 5,
        _3_3v_6 = 6,
        _3_7v_7 = 7,
        maximum_8 = 8,
    }

    [Flags]
    public enum enPaintTestPattern
    {
        /// <summary>
        /// The first sixteen members are single bits, 0x1 to 0x8000: the finger patterns use the
        /// low nine bits and the pen patterns 0x200 to 0x8000.
        /// </summary>
        [Description("Rectangle type1")] Paint_PaintRectangle = 0x1,
        [Description("Cross type1")] Paint_PaintCross = 0x2,
        [Description("Rectangle type2")] Paint_PaintRectangle2 = 0x4,
        [Description("Cross type2")] Paint_PaintCross2 = 0x8,
        [Description("Rectangle type3")] Paint_PaintRectangle3 = 0x10,
        [Description("Cross type3")] Paint_PaintCross3 = 0x20,
        [Description("Finger Detection")] Paint_FingerDetection = 0x40,
        [Description("Finger Key")] Paint_PaintKey = 0x80,
        [Description("Free Drawing")] Paint_FreeDrawing = 0x100,
        //Pen
        [Description("Pen Rectangle type1")] Paint_PenRectangle = 0x200,
        [Description("Pen Cross type1")] Paint_PenCross = 0x400,
        [Description("Pen Rectangle type2")] Paint_PenRectangle2 = 0x800,
        [Description("Pen Cross type2")] Paint_PenCross2 = 0x1000,
        [Description("Pen Rectangle type3")] Paint_PenRectangle3 = 0x2000,
        [Description("Pen Cross type3")] Paint_PenCross3 = 0x4000,
        [Description("Pen Free Drawing")] Paint_PenFreeDrawing = 0x8000,
        /// <summary>
        /// Key and every member after it carry no explicit value and count on from 0x8000, so Key
        /// is 0x8001 and Gesture 0x8002. These are not single bits: Key shares bit 0x1 with
        /// Paint_PaintRectangle, so Key.HasFlag(Paint_PaintRectangle) is true, and
        /// Paint_PaintRectangle | Paint_PenFreeDrawing prints as Key.
        /// </summary>
        [System.ComponentModel.Description("Key")]
        Key,
        [System.ComponentModel.Description("Gesture")]
        Gesture,
        [System.ComponentModel.Description("Gesture_Aod")]
        Gesture_Aod,
        [System.ComponentModel.Description("Rectangle")]
        Rectangle,
        [System.ComponentModel.Description("Rectangle_OnLine")]
        Rectangle_OnLine,
        [System.ComponentModel.Description("CrossLine")]
        CrossLine,
        [System.ComponentModel.Description("CrossLine_OnLine")]
        CrossLine_OnLine,
        [System.ComponentModel.Description("DetectFingers")]
        DetectFingers,
        [System.ComponentModel.Description("TrajectoryTracking")]
        TrajectoryTracking,
        [System.ComponentModel.Description("DoubleClickTest")]
        DoubleClickTest,
        [System.ComponentModel.Description("DrawTriangle")]
        DrawTriangle,
        [System.ComponentModel.Description("DrawName")]
        DrawName,
        [System.ComponentModel.Description("Rectangle2")]
        Rectangle2,
        [System.ComponentModel.Description("Rectangle3")]
        Rectangle3,
        [System.ComponentModel.Description("CrossLine2")]
        CrossLine2,
        [System.ComponentModel.Description("CrossLine3")]
        CrossLine3,
        [System.ComponentModel.Description("P2Pxy")]
        P2Pxy,
        [System.ComponentModel.Description("P2Pxy_V")]
        P2Pxy_V,
        [System.ComponentModel.Description("P2PReport_Line")]
        P2PReport_Line,
        [System.ComponentModel.Description("P2P_SE_xy")]
        P2P_SE_xy,
        [System.ComponentModel.Description("P2P_SE_xy_V")]
        P2P_SE_xy_V,
        [System.ComponentModel.Description("P2P_SE_Report_Line")]
        P2P_SE_Report_Line,
        [System.ComponentModel.Description("P2P_Detail_xy")]
        P2P_Detail_xy,
        [System.ComponentModel.Description("P2P_Detail_xy_V")]
        P2P_Detail_xy_V,
        [System.ComponentModel.Description("P2P_Detail_R_Line")]
        P2P_Detail_R_Line,
        [System.ComponentModel.Description("PaintRectangle3")]
        PaintRectangle3,
        [System.ComponentModel.Description("PaintRectangle3Multi")]
        PaintRectangle3Multi,
        [System.ComponentModel.Description("PaintCross")]
        PaintCross,
        [System.ComponentModel.Description("PaintCrossMulti")]
        PaintCrossMulti,
        [System.ComponentModel.Description("PaintCross3")]
        PaintCross3,
        [System.ComponentModel.Description("PaintCross3Multi")]
        PaintCross3Multi,
        [System.ComponentModel.Description("InputTest")]
        InputTest,
        [System.ComponentModel.Description("PaintKey")]
        PaintKey,
        [System.ComponentModel.Description("PaintRectangle")]
        PaintRectangle,
        [System.ComponentModel.Description("PaintRectangleMulti")]
        PaintRectangleMulti,
        [System.ComponentModel.Description("RectangleCorner")]
        RectangleCorner,
        [System.ComponentModel.Description("Cross")]
        Cross,
        [System.ComponentModel.Description("CrossCorner")]
        CrossCorner,
        [System.ComponentModel.Description("AreaMap")]
        AreaMap,
        [System.ComponentModel.Description("DeadZone")]
        DeadZone,
        [System.ComponentModel.Description("colorDeviation")]
        colorDeviation,
        [System.ComponentModel.Description("Trajectory")]
        Trajectory,
        [System.ComponentModel.Description("TrajectoryCorner")]
        TrajectoryCorner,
        [System.ComponentModel.Description("TrajectoryDistortion")]
        TrajectoryDistortion,
        [System.ComponentModel.Description("TrajectoryLinearity")]
        TrajectoryLinearity,
        [System.ComponentModel.Description("Rectangle3_TEST")]
        Rectangle3_TEST,
        [System.ComponentModel.Description("Cross3")]
        Cross3,
        [System.ComponentModel.Description("Cross3_TEST")]
        Cross3_TEST,
        [System.ComponentModel.Description("DeltaX")]
        DeltaX,
        [System.ComponentModel.Description("SensitivetyNoise")]
        SensitivetyNoise,
        [System.ComponentModel.Description("Paint_2mms_Rectangle")]
        Paint_2mms_Rectangle,
        [System.ComponentModel.Description("Paint_TwoTap_Rectangle")]
        Paint_TwoTap_Rectangle,
        [System.ComponentModel.Description("Paint_3mms_FreeDrawing")]
        Paint_3mms_FreeDrawing,
        [System.ComponentModel.Description("Paint_Rootkey")]
        Paint_Rootkey,
        [System.ComponentModel.Description("Paint_Cross")]
        Paint_Cross,
        [System.ComponentModel.Description("Paint_TwoTap_Cross")]
        Paint_TwoTap_Cross,
        [System.ComponentModel.Description("Paint_3mms_Cross")]
        Paint_3mms_Cross,
        [System.ComponentModel.Description("Paint_2mms_Cross")]
        Paint_2mms_Cross,
        [System.ComponentModel.Description("Paint_Trajectory_Rectangle")]
        Paint_Trajectory_Rectangle,
        [System.ComponentModel.Description("Paint_Trajectory_Rectangle_RL")]
        Paint_Trajectory_Rectangle_RL,
        [System.ComponentModel.Description("Paint_Trajectory_Cross")]
        Paint_Trajectory_Cross,
        [System.ComponentModel.Description("Paint_Trajectory_Cross_RL")]
        Paint_Trajectory_Cross_RL,
        [System.ComponentModel.Description("Paint_Rectangle")]
        Paint_Rectangle,
        [System.ComponentModel.Description("Paint_3mms_Rectangle")]
        Paint_3mms_Rectangle,
        /// <summary>
        /// ResultPass carries on the count after Paint_3mms_Rectangle. From here to Color_Lock, no
        /// member has a Description.
        /// </summary>
        ResultPass,
        FreeDrawing_KeepLine,
        PenDrawing_KeepLine,
        PenDrawing_trajectory_Rectangle,
        PenDrawing_trajectory_Cross,
        Finger_Rectangle_Logo,
        Finger_Cross_Logo,
        Pen_Rectangle_Logo,
        Pen_Cross_Logo,
        Pen_Trajectory_Rectangle,
        Pen_Trajectory_Cross,
        Free,
        DigonalLine,
        HindWidth,
        TrajectoryOfCross,
        TrajectoryOfLeft,
        TrajectoryOfRectangle,
        TrajectoryOfRight,
        GreyRectangle,
        GreyCross,
        DraggedRectangle,
        DraggedCross,
        OddCrowRectangle_dragedOutline,
        OddCrowRectangle_dragedInner,
        OddCrowRectangle_CrossOutline,
        OddCrowRectangle_CrossInner,
        Rectangle1_1,
        Rectangle4_4,
        Cross1_2,
        Cross4_11,
        Slash,
        VerLine,
        Pen_Slash,
        Pen_VerLine,
        cross_talk,
        partial_reporting_rate,
        report_rate_test,
        Color_Lock,
    }

    public enum enBackGroundPattern
    {
        /// <summary>
        /// None is 0, so no background pattern is drawn by default.
        /// </summary>
        None,
        Straight_Line,
        Diagonal_Line,//斜線
    }

    /// <summary>
    /// The value is ARGB with full alpha: 0xFF000000 is opaque black. The enum is uint because
    /// 0xFFFFFFFF does not fit in int.
    /// </summary>
    public enum enBackGroundColor : uint
    {
        /// <summary>
        /// Color.FromArgb takes an int, so these values need an unchecked cast: White becomes -1
        /// and Black -16777216.
        /// </summary>
        White = 0xFFFFFFFF,
        Black = 0xFF000000,
    }
    //WriteConfiguration 全域變數
    public struct _ChargeCurveTest
    {
        /// <summary>
        /// Result is null in a default instance and must be allocated before use. BlockSum starts
        /// at 0, not at the normal sum.
        /// </summary>
        public int[] Result;
        /// <summary>
        /// The sum of a normal block is 214 (0xD6).
        /// </summary>
        public int BlockSum;//區塊總和，正常=214(0xD6)
    }


    public enum enCross
    {
        /// <summary>
        /// BackSlash starts at 1 and no member is 0. Horizontal and Vertical follow as 3 and 4.
        /// </summary>
        BackSlash = 1,
        Slash = 2,
        Horizontal,
        Vertical,
    }

    public enum enMask_TXRX
    {
        /// <summary>
        /// Both is 2, not TX | RX (which would be 1), so it has to be compared as its own value.
        /// </summary>
        TX,
        RX,
        Both
    }
    public enum enDataStatus
    {
        /// <summary>
        /// valid is 0, so a zero-initialized status reads as valid, and isnull is 3.
        /// </summary>
        valid = 0,
        invalid,
        reject,
        isnull
    }


    public enum enINTChangeStatus
    {
        /// <summary>
        /// Values 0 to 2 are explicit, with _NoChange as the zero member.
        /// </summary>
        _NoChange = 0x00,
        _ChangeLow = 0x01,
        _ChangeHigh = 0x02
    }

    [Flags]
    public enum enBackGroundTest
    {
        /// <summary>
        /// The names and bit values (1, 2, 4, 8) are the same as in enCDC_Data, though this enum is
        /// int-based, so a cast by value between the two keeps the member.
        /// </summary>
        [Description("None")]
        None = 0,
        [Description("Mutual Data")]
        MutualData = 0x1,
        [Description("Self Data")]
        SelfData = 0x2,
        [Description("Key Data")]
        KeyData = 0x4,
        [Description("Pen Data")]
        PenData = 0x8,
    }

    /// <summary>
    /// Display is what the list shows and Value is what the code reads back. Both are object, so
    /// callers must cast.
    /// </summary>
    public class ComboBoxItem
    {
        /// <summary>
        /// Leaves Value and Display null until the properties are set.
        /// </summary>
        public ComboBoxItem()
        {

        }
        /// <summary>
        /// Stores the two arguments as given: the first becomes Value and the second Display.
        /// </summary>
        public ComboBoxItem(object iValue, object iDisPlay)
        {
            this.Value = iValue;
            this.Display = iDisPlay;
        }

        /// <summary>
        /// The class does not override ToString, so a list control shows this text only when its
        /// DisplayMember is set to "Display"; otherwise it shows the type name.
        /// </summary>
        public object Display { set; get; }

        public object Value { set; get; }
    }

    /// <summary>
    /// A default instance has zero for every number, false for every switch and null for both URL
    /// strings. Each of the four corners takes an X and a Y double.
    /// </summary>
    public struct Setting_Format
    {
        public int iMachineSelectedIndex;
        public int iColumns;
        public int iRows;
        public int iXRes;
        public int iYRes;
        public double dWidth;
        public double dHeight;
        public double dBorderWidth;
        public double dBorderHeight;
        public string sPattern_URL;
        public string sSetting_URL;
        public double dEdgeLimit;
        public double dCenterLimit;
        public int iJudgementSelectedIndex;
        public int iLCM_SCALE_X_Default;
        public int iLCM_SCALE_Y_Default;
        public int iLCM_SCALE_X;
        public int iLCM_SCALE_Y;
        public int iLCM_LCD_AA_X;
        public int iLCM_LCD_AA_Y;
        public int iLCM_TP_AA_X;
        public int iLCM_TP_AA_Y;
        public int iOFFSET_X;
        public int iOFFSET_Y;
        public double dHoldingTime;
        public bool isIDEALMAPPING;
        public bool isSaveRawData;
        public bool isCalculateScale;
        public double dLeftTopX;
        public double dLeftTopY;
        public double dLeftDownX;
        public double dLeftDownY;
        public double dRightTopX;
        public double dRightTopY;
        public double dRightDownX;
        public double dRightDownY;
        public bool NewSunUp_Indentation;
        public double dStDevP_StartIndex;
        public bool GenBriveriaReport;
        public bool PassRateByID;
    }

    /// <summary>
    /// Font is a reference type, so copies of this struct share one Font object, while Color is a
    /// value and is copied.
    /// </summary>
    public struct VerifyTest_CellStyle
    {
        public System.Drawing.Font FontStyle;
        public System.Drawing.Color BackColor;
        public string strResult;
    }

    /// <summary>
    /// The row and the report column are identified by string, and the test-item column by
    /// TestItemNameDefine.
    /// </summary>
    public struct VerifyTest_CellPosition
    {
        public string Row_SourceFile;
        public TestItemNameDefine Col_Testitem;
        public string Col_Report;
    }

    /// <summary>
    /// Because _IC_Info is a struct, setting a property through a copy, such as an element read
    /// from a List or a value returned by a property, changes only that copy. The whole struct has
    /// to be written back.
    /// </summary>
    public struct _IC_Info
    {
        /// <summary>
        /// eByte wraps each field of the chip info. The struct holds these properties by value.
        /// </summary>
        public eByte MCU { set; get; }
        public eByte FW { set; get; }
        public eByte FW_Mode { set; get; }
        public eByte Vendor { set; get; }
        public eByte XCH { set; get; }
        public eByte YCH { set; get; }
        public eByte KeyCH { set; get; }
        public eByte SelfCH { set; get; }
        public eByte Upgradable { set; get; }
        public eByte BufferMode { set; get; }
        public eByte Mutual { set; get; }
        public eByte Self { set; get; }
    }

    public enum enBridge_Version
    {
        /// <summary>
        /// Each version number equals its value, with None as 0.
        /// </summary>
        None = 0,
        V1 = 1,
        V2 = 2,
        V3 = 3,
        V4 = 4,
    }

    /// <summary>
    /// LayoutKind.Auto lets the runtime reorder fields, so this struct and the other Auto structs
    /// cannot be marshalled to native code. They hold managed data only.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public struct UsbDeviceDescriptor
    {
        public byte bDescriptorType;
        public byte bDeviceClass;
        public byte bDeviceProtocol;
        public byte bDeviceSubClass;
        public byte bMaxPacketSize0;
        public byte bNumConfigurations;
        public string DeviceVersion;
        /// <summary>
        /// idVendor and idProduct are 16-bit, and the string fields stay null until filled.
        /// </summary>
        public ushort idProduct;
        public ushort idVendor;
        public string Manufacturer;
        public string Product;
        public string SerialNumber;
        public string UsbVersion;
    }

    /// <summary>
    /// Pack = 1 keeps the endpoint descriptor followed directly by ScheduleOffset, with no padding
    /// in between.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct USB_PIPE_INFO
    {
        public USB_ENDPOINT_DESCRIPTOR EndpointDescriptor;
        public uint ScheduleOffset;
    }

    [StructLayout(LayoutKind.Auto)]
    public struct UsbPipeInfo
    {
        /// <summary>
        /// Carries the endpoint values as plain fields beside ScheduleOffset, with no nested
        /// descriptor struct.
        /// </summary>
        public byte bDescriptorType;
        public byte bEndpointAddress;
        public byte bInterval;
        public byte bmAttributes;
        public uint ScheduleOffset;
        public ushort wMaxPacketSize;
    }

    [StructLayout(LayoutKind.Auto)]
    public struct UsbNodeConnectionInformation
    {
        public int ConnectionIndex;
        public USB_CONNECTION_STATUS ConnectionStatus;
        public byte CurrentConfigurationValue;
        public int DeviceAddress;
        public UsbDeviceDescriptor DeviceDescriptor;
        public bool DeviceIsHub;
        public string DevicePath;
        public int NumberOfOpenPipes;
        /// <summary>
        /// PipeList is null in a default instance. NumberOfOpenPipes is a separate int that this
        /// struct does not tie to the array length.
        /// </summary>
        public USB_PIPE_INFO[] PipeList;
        public byte Speed;
    }

    public struct USB_HUB_INFORMATION
    {
        public USB_HUB_DESCRIPTOR HubDescriptor;
        /// <summary>
        /// HubIsBusPowered is a byte here and a bool in UsbNodeInformation, so copying it across
        /// maps a nonzero byte to true.
        /// </summary>
        public byte HubIsBusPowered;
    }

    public struct USB_MI_PARENT_INFORMATION
    {
        public int NumberOfInterfaces;
    }

    public enum USB_HUB_NODE : uint
    {
        /// <summary>
        /// The enum is uint-based. UsbHub is 0, so a zero-initialized NodeType selects the hub
        /// member of UsbNodeUnion.
        /// </summary>
        UsbHub = 0,
        UsbMIParent = 1
    }

    /// <summary>
    /// HubInformation and MiParentInformation overlap at offset 0. Read only the member that
    /// USB_HUB_NODE NodeType selects in USB_NODE_INFORMATION.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct UsbNodeUnion
    {
        [FieldOffset(0)]
        public USB_HUB_INFORMATION HubInformation;
        [FieldOffset(0)]
        public USB_MI_PARENT_INFORMATION MiParentInformation;
    }

    public struct USB_NODE_INFORMATION
    {
        /// <summary>
        /// NodeType decides which union member is meaningful. It comes first, and its default,
        /// UsbHub, selects HubInformation.
        /// </summary>
        public USB_HUB_NODE NodeType;
        public UsbNodeUnion NodeUnion;
    }

    [StructLayout(LayoutKind.Auto)]
    public struct UsbNodeInformation
    {
        /// <summary>
        /// Flat managed form of the hub details, with HubIsBusPowered as a bool and the strings
        /// null until set.
        /// </summary>
        public string DevicePath;
        public short HubCharacteristics;
        public byte HubControlCurrent;
        public bool HubIsBusPowered;
        public string Name;
        public USB_HUB_NODE NodeType;
        public int NumberOfInterfaces;
        public int NumberOfPorts;
        public string PNPDeviceID;
        public byte PowerOnToPowerGood;
    }
}
