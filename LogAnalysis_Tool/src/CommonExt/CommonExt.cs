/*
 * Shared enumerations, plain data structs and two delegate types that the rest of the program uses
 * for settings keys, test items, device modes, drawing patterns and USB descriptors, with no
 * executable logic of its own. Many enums carry System.ComponentModel.Description attributes whose
 * text differs from the member name, so code that reads the attribute gets a display label or
 * composite string rather than the identifier. The flag-style enums give each choice its own bit
 * so that choices combine with the | operator. Structs that hold arrays, lists, dictionaries or
 * fonts copy only the references when assigned, and a default instance leaves those fields null
 * until they are filled. A few structs carry interop layout attributes that fix, pack or overlap
 * field positions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq.Expressions;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms.DataVisualization.Charting;

namespace CommonExt
{
    #region Define Type -- Enum
    /// <summary>
    /// Each value equals the protocol number in its name, so casting V3 to int gives 3 and V6 gives
    /// 6; none is 0, which is also what a default-initialised field of this type holds.
    /// </summary>
    public enum enPROTOCOL
    {
        none = 0,
        V3 = 3,
        V6 = 6,
    }

    /// <summary>
    /// Members have no explicit values and are numbered 0 to 14 in declaration order, so inserting
    /// or moving a member renumbers every member after it wherever these values are stored or
    /// compared as integers.
    /// </summary>
    public enum enOP_Mode
    {
        TriggerOption,
        SensorTestStation,
        TestFailStop,
        ToolStart_AutoTest,
        TestAllDone_FailStop,
        TestAllDone_FailClose,
        TestAllDone_PassClose,
        TestFinishPwrDown,
        BarcodeWaitForTest,
        I2CDetect,
        ShowMPResultButton,
        Drawing_Test_FailStop,
        ShowTestDetail,
        ShowTestInfoViewer,
        ShowTestErrorCode,
    }

    public enum emNewDataType
    {
        X,
        Y,
    }

    public enum enAuto_Gen
    {
        Enable,
        PathRule,
        CollectionPath,
        NewProfileName,
        Count,
        Uniformity_Judgement,
    }
    #endregion



    #region Define Type -- Struct

    /// <summary>
    /// Assigning this struct copies the ListArray reference, not the list, so both copies see the
    /// same list; in a default value ListArray is null until a list is assigned.
    /// </summary>
    public struct SHORT_STRUCT
    {
        public List<int> ListArray;
        public double ResistancePara;
        public double VrefL;
    }

    /// <summary>
    /// Holds one frame: its number and time, arrays for mutual, self and key channels, and
    /// dictionaries keyed by SHORT_NAME and enPenCDC. Every array and dictionary field is null in a
    /// default instance, and assigning the struct copies only references, so changing an element
    /// through one copy changes it in the other.
    /// </summary>
    public struct _PlayBar_Frame_New
    {
        public int FrameNo;
        public double FrameTime;
        /// <summary>
        /// A rectangular two-dimensional array: its dimensions come from GetLength(0) and
        /// GetLength(1), while Length gives the total cell count.
        /// </summary>
        public int[,] AA_Mutual;
        public int[] AA_Self_X;
        public int[] AA_Self_Y;
        public int[] AA_Self_LK_X;
        public int[] AA_Self_LK_Y;

        public int[] Key_Mutual;
        public int[] Key_Self_X;
        public int[] Key_Self_Y;
        public Dictionary<SHORT_NAME, SHORT_STRUCT> Record_ShortData;
        public Dictionary<enPenCDC, List<short>> Record_PenData;
    };

    public struct _FPC_OpenTest
    {
        public string strTitle;
        public int iChTypeCnts;
        public int iAA_RawData;
        public int Set_Timer_Max;
        public int Set_Bar_Max;
        public string BarValues;
    }

    /// <summary>
    /// Master_Mode is a single value while Slave_Mode and CRC are arrays whose lengths set how many
    /// entries are held; both arrays are null until allocated.
    /// </summary>
    public struct _IC_STATUS_
    {
        public FW_MODE Master_Mode;
        public FW_MODE[] Slave_Mode;
        public int[] CRC;
    }
    #endregion

    #region Define Type -- Enum
    /// <summary>
    /// Members name one setting key each and take the values 0 to 26 in declaration order.
    /// Setting_Format also has sSetting_URL, which has no member here, so the enum and the struct
    /// do not pair up by position.
    /// </summary>
    public enum SettingXML
    {
        Machine,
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
        CalculateScale
    }

    /// <summary>
    /// In a default instance the strings are null, the numbers zero and the bools false, so it has
    /// no pattern or setting path until these are filled.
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
    }

    /// <summary>
    /// The Description gives each station's label, e.g. FPC reads "FPC_Mode"; underlying values are
    /// 0 to 5 in declaration order.
    /// </summary>
    public enum SensorTestStation
    {
        [System.ComponentModel.Description("Module_Mode")]
        MODULE,

        [System.ComponentModel.Description("FPC_Mode")]
        FPC,

        [System.ComponentModel.Description("AutoGen_Mode")]
        AUTOGEN,

        [System.ComponentModel.Description("Report_Mode")]
        REPORT,

        [System.ComponentModel.Description("Stress_Test")]
        STRESS_TEST,

        [System.ComponentModel.Description("Verify_Test")]
        VERIFY_TEST,
    }

    /// <summary>
    /// Each Description packs three colon-separated parts: splitting enShortTest's text on ':'
    /// gives "ITEM_NAME", "Short_Test" and "tpShortTest". The second and third parts are not
    /// interchangeable, e.g. enPaintingTest has "Drawing_Test" as its second part but
    /// "tpPaintingTest" as its third.
    /// </summary>
    public enum TestItemNameDefine
    {
        [System.ComponentModel.Description("ITEM_NAME:FW_Verify:tpUpgrade")]
        enUpgrade,

        [System.ComponentModel.Description("ITEM_NAME:IC_Verify:tpPanel_Info")]
        enPanel_Info,

        [System.ComponentModel.Description("ITEM_NAME:GPIO_Test:tpGpio_Test")]
        enGpio_Test,

        [System.ComponentModel.Description("ITEM_NAME:FrequencyScan:tpFrequencyScan")]
        enFrequencyScan,

        [System.ComponentModel.Description("ITEM_NAME:Short_Test:tpShortTest")]
        enShortTest,

        [System.ComponentModel.Description("ITEM_NAME:Open_Test:tpOpenTest")]
        enOpenTest,

        [System.ComponentModel.Description("ITEM_NAME:Uniformity_Test:tpUniformityTest")]
        enUniformityTest,

        [System.ComponentModel.Description("ITEM_NAME:P2P_Test:tpP2PTest")]
        enP2PTest,

        [System.ComponentModel.Description("ITEM_NAME:MicroOpen_Test:tpMicroOpen")]
        enMicroOpenTest,

        [System.ComponentModel.Description("ITEM_NAME:Drawing_Test:tpPaintingTest")]
        enPaintingTest,
    }

    public enum Testitem_IC_Verify
    {
        Interface,
        PID,
        IC_Type,
        Channel,
    }

    /// <summary>
    /// Font is a reference type, so copies of this struct share one Font object; in a default value
    /// FontStyle is null and BackColor equals Color.Empty.
    /// </summary>
    public struct VerifyTest_CellStyle
    {
        public Font FontStyle;
        public Color BackColor;
        public string strResult;
    }

    public struct VerifyTest_CellPosition
    {
        public string Row_SourceFile;
        public TestItemNameDefine Col_Testitem;
        public string Col_Report;
    }

    /// <summary>
    /// The Description text "2132S" differs from both the member name and its 0x2133 value, so code
    /// that shows the Description displays that text. Check_ARMorDSP in USBHID_INFO compares
    /// against this member's value.
    /// </summary>
    public enum V6_MCU
    {
        [System.ComponentModel.Description("2132S")]
        IC_2133 = 0x2133,
    }

    /// <summary>
    /// NULL is -1, outside the non-negative hex ids that the other members use.
    /// </summary>
    public enum V6_MCU_Dual
    {
        NULL = -1,
        IC_2326 = 0x2326,
        IC_2921 = 0x2921,
    }

    /// <summary>
    /// The hex digits of each value repeat the number in the name, so formatting a value with "X4"
    /// gives, for example, "2531" for IC_2531.
    /// </summary>
    public enum V6_29XX_MCU
    {
        IC_2900 = 0x2900,
        IC_2901 = 0x2901,
        IC_2910 = 0x2910,
        IC_2911 = 0x2911,
        IC_2531 = 0x2531,
        IC_2532 = 0x2532,
    }

    public enum V3_MCU
    {
        IC_2312 = 0x2312,
        IC_2315 = 0x2315,
        IC_2510 = 0x2510,
        IC_2511 = 0x2511,
        IC_2712 = 0x2712,
    }

    /// <summary>
    /// Eight row headers, four for X at 0 to 3 and four for Y at 4 to 7.
    /// </summary>
    public enum V3_ShortTestRowHeader
    {
        X_CH,
        X_SLK,
        X_LK,
        X_DIFF,
        Y_CH,
        Y_SLK,
        Y_LK,
        Y_DIFF,
    }

    /// <summary>
    /// Three rows per axis, X at 0 to 2 and Y at 3 to 5, so Y_CH is 3 here but 4 in
    /// V3_ShortTestRowHeader; integer values do not carry over between the V3 and V6 headers.
    /// </summary>
    public enum V6_ShortTestRowHeader
    {
        X_CH,
        X_SLK,
        XNULL,
        Y_CH,
        Y_SLK,
        YNULL,
    }

    /// <summary>
    /// Positions match V6_ShortTestRowHeader one for one, with the third row of each axis named for
    /// resistance, so a value cast between the two V6 enums keeps its row.
    /// </summary>
    public enum V6_ShortTestRowHeader_Res
    {
        X_CH,
        X_SLK,
        X_Resistance,
        Y_CH,
        Y_SLK,
        Y_Resistance,
    }

    public struct TrajectoryTemplate
    {
        public bool bDetectOverRange;
        public bool bDetectRandomPoint;
        public double RangeWidth;
    }

    public enum TouchMode_UI
    {
        UI_Only,
        CMD_Only,
        CMD_and_UI,
    }

    /// <summary>
    /// Values run from 0 to 8; the Description is the column label and can differ from the member
    /// name, e.g. Uniformity_RawData_MinMax reads "MinMax_Min(%)".
    /// </summary>
    public enum Uniformity_TestItems
    {
        [System.ComponentModel.Description("RawData_Max")]
        Uniformity_RawData_Max = 0,

        [System.ComponentModel.Description("RawData_Min")]
        Uniformity_RawData_Min,

        [System.ComponentModel.Description("Win1_Max")]
        Uniformity_Win1_Max,

        [System.ComponentModel.Description("Win2_Max")]
        Uniformity_Win2_Max,

        [System.ComponentModel.Description("KeyRawData_Max")]
        Uniformity_KeyRawData_Max,

        [System.ComponentModel.Description("KeyRawData_Min")]
        Uniformity_KeyRawData_Min,

        [System.ComponentModel.Description("TxDiff_Max(%)")]
        Uniformity_TxDiff_Max,

        [System.ComponentModel.Description("RxDiff_Max(%)")]
        Uniformity_RxDiff_Max,

        [System.ComponentModel.Description("MinMax_Min(%)")]
        Uniformity_RawData_MinMax,
    }

    public enum UI_Component_Set
    {
        splitContainer_Panel1,
        toolStrip_BridgeVer,
    }

    public enum enSTATUS_
    {
        SENDING_FILE,
        PROGRAM_SLAVE,
        RECONNECTING,
        SEARCH_DEV,
        FINISH,
        SWITCH_MODE,
        PROGRAM_FAIL,
        SHOW,
        HIDE,
    }

    /// <summary>
    /// The modes use 0 to 3 but Playback is 0xFF (255), so the values are not contiguous and a loop
    /// from 0 to the member count would miss Playback.
    /// </summary>
    public enum TouchMode
    {
        NormalMode = 0,
        TestMode = 1,
        DebugMode = 2,
        SuspendMode = 3,
        Playback = 0xFF
    }

    /// <summary>
    /// GPIO and I2C both have Description text beginning "Auto_Mode", with the interface in
    /// parentheses.
    /// </summary>
    public enum TriggerMode
    {

        [System.ComponentModel.Description("Button")]
        Button,
        [System.ComponentModel.Description("BarCode")]
        BarCode,
        [System.ComponentModel.Description("BarCodeButton")]
        BarCodeButton,
        [System.ComponentModel.Description("Auto_Mode(GPIO)")]
        GPIO,
        [System.ComponentModel.Description("Auto_Mode(I2C)")]
        I2C,
    }

    /// <summary>
    /// The two Description percentages add up to 100, "80%" plus "20%".
    /// </summary>
    public enum TblayoutPercent
    {

        [System.ComponentModel.Description("80%")]
        FrameSize,
        [System.ComponentModel.Description("20%")]
        Self_Pen,
    }

    /// <summary>
    /// none is -1 and the following members have no explicit values, so they count on from it:
    /// _Source is 0 and _Report is 1.
    /// </summary>
    public enum TableHeaderName
    {
        [System.ComponentModel.Description("none")]
        none = -1,
        [System.ComponentModel.Description("File")]
        _Source,

        [System.ComponentModel.Description("Report")]
        _Report,
    }

    public enum TuningPage
    {
        WriteParaPage = 0,
        AutoScanCHPage = 1,
        NoiseFrePage = 2,
        TuningCompare = 3,
        ChargeDump = 4,
    };

    /// <summary>
    /// The Sz members hold sizes: the read header size depends on the version, 2 for V603 and 6 for
    /// V604, while WR_HeaderSz is 4 and HID_WR_HeaderSz is 10; (int)CRC_Sz gives 2.
    /// </summary>
    public enum TuningData_Magic_Num
    {
        RD_HeaderSz_V603 = 2,
        RD_HeaderSz_V604 = 6,
        WR_HeaderSz = 4,
        HID_WR_HeaderSz = 10,
        End_Tag_Sz = 32,
        CRC_Sz = 2,
        _16_Align = 16,
    }

    public enum ScreenList
    {
        Keep_aspect_ratio,
        Fill_Form
    }

    public enum SignatureType
    {
        Checksum,
        CRC,
    }

    /// <summary>
    /// NoTest is 0, the value a default field of this type holds, and its Description is "N/A"; the
    /// other Descriptions give the displayed result text.
    /// </summary>
    public enum _SensorTestRes_
    {
        [System.ComponentModel.Description("N/A")]
        NoTest,

        [System.ComponentModel.Description("PASS")]
        PASS,

        [System.ComponentModel.Description("NG")]
        NG,

        [System.ComponentModel.Description("Error")]
        Error
    }

    public enum _FPCItem
    {
        SHORT,
        OPEN,
    }

    /// <summary>
    /// The blank lines only group members; numbering continues through them, so FrqScanResult is 9,
    /// FrqScanThr_Type is 15 and FrqScanKey_Min is 21.
    /// </summary>
    public enum CDC_Debug_Test_
    {
        TestFunc1,
        TestFunc2,
        CDCTestFunc1_Enable,
        CDCTestFunc2_Enable,
        CDCTestFunc1,
        CDCTestFunc2,
        CDCTestResult,
        ShortTestResult,
        OpenTestResult,

        FrqScanResult,
        ShowDebugInfo,
        CDCMaxMinDetect,
        CDC_Max,
        CDC_Min,
        CDCThr_Type,

        FrqScanThr_Type,
        FrqScanTX_Max,
        FrqScanTX_Min,
        FrqScanRX_Max,
        FrqScanRX_Min,
        FrqScanKey_Max,
        FrqScanKey_Min,
    }

    /// <summary>
    /// OutputReport and enReport list the same first thirteen names in the same order, so a shared
    /// name has the same integer in both, e.g. ChromeInfo_FWID is 12.
    /// </summary>
    public enum OutputReport
    {
        Path,
        PathRule,
        ReportFolderRule,
        ReportFileRule,
        Barcode_Length,
        Barcode_ScanInterval,
        ReportFileFormat,
        GenResult_TXT,
        MPResult_Save,
        MPResult_StationName,
        MPResult_Number,
        ChromeInfo_CustomerID,
        ChromeInfo_FWID,
    }

    /// <summary>
    /// Barcode_FocusEnter, at 13, is the one member that OutputReport lacks.
    /// </summary>
    public enum enReport
    {
        Path,
        PathRule,
        ReportFolderRule,
        ReportFileRule,
        Barcode_Length,
        Barcode_ScanInterval,
        ReportFileFormat,
        GenResult_TXT,
        MPResult_Save,
        MPResult_StationName,
        MPResult_Number,
        ChromeInfo_CustomerID,
        ChromeInfo_FWID,
        Barcode_FocusEnter,
    }

    public enum enCustomFormatMember
    {
        Barcode,
        Result,
        LogPath,
        NoteInformation,
    }

    public enum enBridge_Pin
    {
        OFF,
        TS_2,
        TS_1,
        PN_0,
    }

    public enum enBridge_INTPin
    {
        INT,
    }

    public enum enBridge_RSTPin
    {
        RST,
    }

    /// <summary>
    /// Each value is a byte count: _1_BYTE is 1, _2_BYTE is 2 and _4_BYTE is 4.
    /// </summary>
    public enum ENUM_RSP_STS
    {
        _1_BYTE = 1,
        _2_BYTE = 2,
        _4_BYTE = 4
    }

    /// <summary>
    /// Stored as a byte: I2C is 0 and SPI is 1.
    /// </summary>
    public enum enBridgeInterface : byte
    {
        I2C,
        SPI
    }

    public enum enGPIO_Pin
    {
        INT_PIN,
        Touch_EN,
        GPIO_0,
        GPIO_1,
    }

    /// <summary>
    /// According to the Descriptions, the first digit in each name is CPHA and the second CPOL, and
    /// the stored byte equals those two digits read as binary: Mode10 is 2, meaning CPHA 1 and CPOL
    /// 0.
    /// </summary>
    public enum enSPIPhaPol : byte
    {
        [System.ComponentModel.Description("CPHA = 0,CPOL = 0")]
        Mode00,
        [System.ComponentModel.Description("CPHA = 0,CPOL = 1")]
        Mode01,
        [System.ComponentModel.Description("CPHA = 1,CPOL = 0")]
        Mode10,
        [System.ComponentModel.Description("CPHA = 1,CPOL = 1")]
        Mode11
    }

    /// <summary>
    /// OFF is -1 in all three direction enums, but 0 means OUT here while it means IN in
    /// enGPIO_RST_Direct and enGPIO_Direct, so the same integer names different directions across
    /// them.
    /// </summary>
    public enum enGPIO_INT_Direct
    {
        OFF = -1,
        OUT = 0,
    }

    public enum enGPIO_RST_Direct
    {
        OFF = -1,
        IN = 0
    }

    public enum enGPIO_Direct
    {
        OFF = -1,
        IN = 0,
        OUT = 1,
    }

    public enum enPaintTestObj
    {
        none = 0,
        Finger = 1,
        Pen = 2,
    }

    public enum enPaintPenStyle
    {
        Rectangle = 0,
        KeyDef = 1,
        KeyTouch = 2,
        KeyPass = 3,
    }

    /// <summary>
    /// none is -1, and _X and _Y are 0 and 1.
    /// </summary>
    public enum enPenCDC
    {
        none = -1,
        _X = 0,
        _Y = 1,
    }

    public enum enSensorTest
    {
        Stop,
        SingleMode,
        MultiMode
    }

    public enum enSelf
    {
        Sense = 0,
        Drive = 1
    }

    public enum enRectangleDirection
    {

        [System.ComponentModel.Description("Left to Right")]
        LeftToRight = 0,
        [System.ComponentModel.Description("Top to Bottom")]
        TopToBottom = 1,
        [System.ComponentModel.Description("Right to Left")]
        RightToLeft = 2,
        [System.ComponentModel.Description("Bottom to Top")]
        BottomToTop = 3
    }

    /// <summary>
    /// Values start at 1, so Group1 is 1 and using a value as a zero-based index means subtracting
    /// 1.
    /// </summary>
    public enum enRectangle
    {

        [System.ComponentModel.Description("Line 1")]
        Group1 = 1,
        [System.ComponentModel.Description("Line 2")]
        Group2 = 2,
        [System.ComponentModel.Description("Line 3")]
        Group3 = 3,
        [System.ComponentModel.Description("Line 4")]
        Group4 = 4
    }

    /// <summary>
    /// BackSlash and Slash are separate bits, 1 and 2, so OR-ing them gives 3; because there is no
    /// [Flags] attribute, ToString prints that combination as "3".
    /// </summary>
    public enum enCross
    {
        BackSlash = 0x01,
        Slash = 0x02
    }

    public enum enCrossDirection
    {
        [System.ComponentModel.Description("LeftTop to RightBottom")]
        LT_RB = 0,
        [System.ComponentModel.Description("RightBottom to LeftTop")]
        RB_LT = 1,
        [System.ComponentModel.Description("RightTop to LeftBottom")]
        RT_LB = 2,
        [System.ComponentModel.Description("LeftBottom to RightTop")]
        LB_RT = 3
    }

    public enum enDirection
    {

        [System.ComponentModel.Description("Free Drawing")]
        FreeDrawing = 0,
    }

    /// <summary>
    /// For values 0 to 4 the Description is a colour name rather than the member name, e.g.
    /// Pressure reads "Blue"; values 5 and 6 carry "Sanity_Check" and "Auto_Gen".
    /// </summary>
    public enum enSpeedSetting
    {

        [System.ComponentModel.Description("Red")]
        Musical_Instruments_Record = 0,
        [System.ComponentModel.Description("Blue")]
        Pressure = 1,
        [System.ComponentModel.Description("Green")]
        Window1 = 2,
        [System.ComponentModel.Description("Yellow")]
        Window2 = 3,
        [System.ComponentModel.Description("Pink")]
        Free_Drawing = 4,
        [System.ComponentModel.Description("Sanity_Check")]
        SpeedCheck = 5,
        [System.ComponentModel.Description("Auto_Gen")]
        AutoGen = 6,
    }

    public enum enDefineFunction
    {
        [System.ComponentModel.Description("000001b")]
        NodeTest_En = 0,
    }

    public enum enFuncGenDataType
    {

        [System.ComponentModel.Description("Common")]
        _COMMON_ = 0,

        [System.ComponentModel.Description("Fixed")]
        _FIXED_ = 1,

        [System.ComponentModel.Description("Sweep")]
        _SWEEP_ = 2,

        [System.ComponentModel.Description("Modulation")]
        _MODULATION_ = 3,
    }

    public enum enFrqDataType
    {
        [System.ComponentModel.Description("Sine")]
        _MC_SINE_ = 0,

        [System.ComponentModel.Description("Mutual SW Cap")]
        _MC_SW_Cap_ = 1,

        [System.ComponentModel.Description("Self SW Cap")]
        _SC_SW_Cap_ = 2,

        [System.ComponentModel.Description("Pen")]
        _Pen_ = 3
    }

    /// <summary>
    /// The Description is the display text, e.g. iDelta reads "Delta (Max-Min)".
    /// </summary>
    public enum enCDCDataFormat
    {

        [System.ComponentModel.Description("Original")]
        inOriginal = 0,
        [System.ComponentModel.Description("Max Hold")]
        inMax = 1,
        [System.ComponentModel.Description("Min Hold")]
        inMin = 2,
        [System.ComponentModel.Description("Delta (Max-Min)")]
        iDelta = 3,
        [System.ComponentModel.Description("Signal")]
        iSignal = 4,
        [System.ComponentModel.Description("Windows 2")]
        iWindows2 = 5
    }

    /// <summary>
    /// Each member is its own bit from 1 &lt;&lt; 0 to 1 &lt;&lt; 11, so any set of patterns fits
    /// in one int: Paint_PaintRectangle | Paint_PenRectangle is 1 + 128 = 129. The members labelled
    /// "Pen" are bits 7 to 11; a single pattern is tested with (value &amp; flag) != 0 or HasFlag.
    /// </summary>
    [Flags]
    public enum enPaintTestPattern
    {
        [System.ComponentModel.Description("Rectangle type1")]
        Paint_PaintRectangle = 1 << 0,

        [System.ComponentModel.Description("Cross type1")]
        Paint_PaintCross = 1 << 1,

        [System.ComponentModel.Description("Rectangle type2")]
        Paint_PaintRectangle2 = 1 << 2,

        [System.ComponentModel.Description("Cross type2")]
        Paint_PaintCross2 = 1 << 3,

        [System.ComponentModel.Description("Finger Detection")]
        Paint_FingerDetection = 1 << 4,

        [System.ComponentModel.Description("Key")]
        Paint_PaintKey = 1 << 5,

        [System.ComponentModel.Description("Free Drawing")]
        Paint_FreeDrawing = 1 << 6,

        [System.ComponentModel.Description("Pen Rectangle type1")]
        Paint_PenRectangle = 1 << 7,

        [System.ComponentModel.Description("Pen Cross type1")]
        Paint_PenCross = 1 << 8,

        [System.ComponentModel.Description("Pen Rectangle type2")]
        Paint_PenRectangle2 = 1 << 9,

        [System.ComponentModel.Description("Pen Cross type2")]
        Paint_PenCross2 = 1 << 10,

        [System.ComponentModel.Description("Pen Free Drawing")]
        Paint_PenFreeDrawing = 1 << 11,

    }

    public enum enPenPressureEffect
    {
        None = 0,
        x1 = 1,
        x2 = 2
    }

    /// <summary>
    /// The values match the character codes of carriage return (13), space (32) and backspace (8).
    /// </summary>
    public enum _KeyEventArg
    {
        ENTER = 0x0D,
        SPACE = 0x20,
        Backpace = 0x08//Keys.Back
    }

    /// <summary>
    /// FW_disable is 0x0FF (255), set apart from the key modes 0 to 3.
    /// </summary>
    public enum enKey_Mode
    {
        NO_Key = 0,
        HW_Key_1 = 1,
        HW_Key_2 = 2,
        Virtual_Key = 3,
        FW_disable = 0x0FF
    };

    public enum enITS_Params
    {
        NONE = 0,
        AUTO_BARCODE_MODE = 1,
        PIPE_MODE = 2,
        BARCODE = 3,
        DISCONNECT = 4,
        RESPOND = 5
    }

    public enum enDECODE_TYPE
    {
        RawDataIn_Mutual = 0,
        RawDataIn_Self = 1,
        RawDataIn_FreeRun = 2,
        RawDataIn_Short = 3,
        RawDataIn_Key = 4,
        RawDataIn_Pen = 5,
        RawDataIn_Tuning = 6,
        RawDataIn_MPResult = 7,
        RawDataIn_V6NoiseFreq = 8,
        RawDataIn_ChargeDump = 9,

        InterruptIn_V3Open = 10,
        InterruptIn_Other = 11,

        RawDataIn_SerieNumber = 12,
    };

    public enum enCDC_DecodeType
    {
        MUTUAL = 0,
        SELF_XY = 1,
        MUTUAL_KEY = 2,
        SELF_XY_KEY = 3,
        PEN = 4,
    }

    public enum enReportPathRule
    {
        [System.ComponentModel.Description("Absolute Path")]
        Absolute_Path = 0,

        [System.ComponentModel.Description("Relative Path")]
        Relative_Path,
    }

    /// <summary>
    /// The enum is backed by uint because both values set the top byte; read as 32-bit ARGB they
    /// are opaque white and opaque black. Converting 0xFFFFFFFF to a signed int needs an unchecked
    /// cast, since it exceeds int.MaxValue.
    /// </summary>
    public enum enBackGroundColor : uint
    {
        White = 0xFFFFFFFF,
        Black = 0xFF000000
    }

    public enum enBackGroundPattern
    {
        None = 0,
        Straight_Line,
        Diagonal_Line
    }

    /// <summary>
    /// Each flag sits in its own hex digit (0x1, 0x10, 0x100, 0x1000) rather than in adjacent bits,
    /// so MutualData | SelfData is 0x11 and all four together give 0x1111; None is 0, and
    /// HasFlag(None) is true for every value.
    /// </summary>
    [Flags]
    public enum enCDC_Data : uint
    {

        [System.ComponentModel.Description("None")]
        None = 0x00000000,

        [System.ComponentModel.Description("MutualData")]
        MutualData = 0x00000001,

        [System.ComponentModel.Description("SelfData")]
        SelfData = 0x00000010,

        [System.ComponentModel.Description("KeyData")]
        KeyData = 0x00000100,

        [System.ComponentModel.Description("PenData")]
        PenData = 0x00001000,

    }

    /// <summary>
    /// The flags are adjacent bits 1, 2, 4, 8 and 16. Self_X and Self_Y are separate bits, and
    /// Self_X | Self_Y is 6, but both have the Description "SelfData", so the Description alone
    /// cannot tell them apart.
    /// </summary>
    [Flags]
    public enum enCDCSMStyle
    {

        [System.ComponentModel.Description("None")]
        None = 0,

        [System.ComponentModel.Description("MutualData")]
        Mutual = 0x0001,

        [System.ComponentModel.Description("SelfData")]
        Self_X = 0x0002,

        [System.ComponentModel.Description("SelfData")]
        Self_Y = 0x0004,

        [System.ComponentModel.Description("KeyData")]
        Key = 0x08,

        [System.ComponentModel.Description("PenData")]
        Pen = 0x0010,

    }

    public enum enSPECFormat
    {
        _Hex,
        _Double,
        _String,
        _Bool,
    }

    public enum enSPECVisible
    {
        False,
        True,
        Setting_Only
    }

    public enum enSPECShowType
    {
        DataGridViewTextBox,
        DataGridViewComboBox,
        DataTable,
        Checkbox,
        ComboBox
    }

    public enum ShowType
    {
        COMBOBOX,
        TEXTBOX
    }

    public enum ValueFormat
    {
        HEX,
        DEC,
        BIN,
    }

    /// <summary>
    /// Each value is a byte count: TOTAL_16_BITS is 2 because 16 bits make 2 bytes.
    /// </summary>
    public enum ValueLength
    {
        TOTAL_8_BITS = 1,
        TOTAL_16_BITS = 2,
        TOTAL_32_BITS = 4,
    }

    public enum ValueShow
    {
        DISPLAY,
        HIDE,
    }

    public enum enSenTest_FPC_OpenTest
    {
        _Show,
        _Stop,
        _Set_AllInitValue,
        _Set_TimerText,
        _Set_BarValue,
    }

    public enum FilterClassView
    {
        Check,
        Calculation
    }

    public enum VendorMode
    {
        DefaultMode = 0x50,
        WelrovikMode = 0x51
    }

    public enum HandleLibraryClass
    {
        gen_rpt
    }

    /// <summary>
    /// Each value is a single bit from 1 to 16, and the Description names its position, e.g.
    /// INFO_MSG_COVER is 1 &lt;&lt; 2 = 4 with "bit_2". There is no [Flags] attribute, so a
    /// combined value prints as its number.
    /// </summary>
    public enum enDBG_MSG_
    {
        [System.ComponentModel.Description("bit_0")]
        INFO_MSG_APPEND = 1 << 0,

        [System.ComponentModel.Description("bit_1")]
        ERROR_MSG_APPEND = 1 << 1,

        [System.ComponentModel.Description("bit_2")]
        INFO_MSG_COVER = 1 << 2,

        [System.ComponentModel.Description("bit_3")]
        ERROR_MSG_COVER = 1 << 3,

        [System.ComponentModel.Description("bit_4")]
        CLEAR = 1 << 4,
    }

    /// <summary>
    /// Named values are 1 to 6 and 99 with no member at 0, so a default field of this type holds an
    /// unnamed value.
    /// </summary>
    public enum enInt_InDataType
    {
        Painting = 1,
        SenTest_Painting = 2,
        Console = 3,
        CDC = 4,
        FrequcecySpec = 5,
        PanelTest = 6,
        OTHER_MODE = 99,
    }

    /// <summary>
    /// Values start at 1; 0 is unnamed, so a default field holds an unnamed value.
    /// </summary>
    public enum enMode
    {
        RDMode = 1,
        OPMode = 2,
        Multi_OPMode = 3,
        Console_Mode = 4,
    }

    public enum enPanel_Info
    {
        XChannel,
        YChannel,
        TouchKeyChannel,
        X_resolution,
        Y_resolution,
        Fingers_counts,
        AAXmax,
        AAXmin,
        AAYmax,
        AAYmin,
        PenType,
    }

    /// <summary>
    /// Err is -1, set below Play at 0.
    /// </summary>
    public enum enPlaybackStatus
    {
        Err = -1,
        Play = 0,
        Stop = 1,
        Forward = 2,
        Backward = 3,
    }

    public enum enReadFrom
    {
        INI,
        Memory,
        Report,
    }

    /// <summary>
    /// The enum is backed by uint with UsbHub at 0 and UsbMIParent at 1; USB_NODE_INFORMATION uses
    /// it to say which member of its union holds data.
    /// </summary>
    public enum USB_HUB_NODE : uint
    {
        UsbHub,
        UsbMIParent,
    }

    #endregion

    #region Define Type -- Struct
    /// <summary>
    /// Sequential layout with Pack = 1 keeps the fields in declared order, with no padding between
    /// them, when the struct is marshalled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
    public struct USBHID_DATA
    {
        /// <summary>
        /// ByValTStr with SizeConst 256 marshals the path inline as a fixed 256-character buffer
        /// that includes the terminating null, so at most 255 characters of a longer path survive.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string strDevPath;
        public Dictionary<REPORT_ID, DEV_FEATURE_DESCRIPT> Dev_Item_Tag;
        public DEV_INTERFACE_TYPE stuDeviceType;
        public DEV_INTERFACE_TYPE stuDeviceTypeForReplay;
        public ushort usPID;
        public ushort usVID;
        public int UI_Idx;
        public bool bIsHID_Over_I2C;
        public DevStatus NowDevStatus;
        public Device_Port_Binding Port_Info;
        public uint daemon_ver;
        public uint driver_ver;
    }

    public struct USB_HUB_INFORMATION
    {
        public USB_HUB_DESCRIPTOR HubDescriptor;
        public byte HubIsBusPowered;
    }

    public struct USB_MI_PARENT_INFORMATION
    {
        public int NumberOfInterfaces;
    }

    /// <summary>
    /// Explicit layout puts both members at offset 0, so they share storage and writing one
    /// overwrites the start of the other; only the member selected by NodeType in
    /// USB_NODE_INFORMATION holds meaningful data.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct UsbNodeUnion
    {
        [FieldOffset(0)]
        public USB_HUB_INFORMATION HubInformation;
        [FieldOffset(0)]
        public USB_MI_PARENT_INFORMATION MiParentInformation;
    }

    /// <summary>
    /// Read NodeType first: UsbHub means NodeUnion.HubInformation applies, UsbMIParent means
    /// NodeUnion.MiParentInformation applies.
    /// </summary>
    public struct USB_NODE_INFORMATION
    {
        public USB_HUB_NODE NodeType;
        public UsbNodeUnion NodeUnion;
    }

    /// <summary>
    /// Pack = 1 places ScheduleOffset directly after EndpointDescriptor with no alignment padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct USB_PIPE_INFO
    {
        public USB_ENDPOINT_DESCRIPTOR EndpointDescriptor;
        public uint ScheduleOffset;
    }

    /// <summary>
    /// LayoutKind.Auto lets the runtime reorder the fields, so this struct cannot be marshalled to
    /// native code; the string fields are null in a default value.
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
        public ushort idProduct;
        public ushort idVendor;
        public string Manufacturer;
        public string Product;
        public string SerialNumber;
        public string UsbVersion;
    }

    /// <summary>
    /// Like UsbDeviceDescriptor, this uses Auto layout and stays managed-only; PipeList is null
    /// until an array is assigned, and NumberOfOpenPipes is stored separately from its length.
    /// </summary>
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
        public USB_PIPE_INFO[] PipeList;
        public byte Speed;
    }

    /// <summary>
    /// Auto layout again, so the struct cannot be marshalled; the hub fields and NumberOfInterfaces
    /// mirror the two cases of USB_HUB_NODE in NodeType.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public struct UsbNodeInformation
    {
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

    /// <summary>
    /// Auto layout, so the struct cannot be marshalled; it flattens USB_PIPE_INFO's endpoint
    /// descriptor into separate fields alongside ScheduleOffset.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public struct UsbPipeInfo
    {
        public byte bDescriptorType;
        public byte bEndpointAddress;
        public byte bInterval;
        public byte bmAttributes;
        public uint ScheduleOffset;
        public ushort wMaxPacketSize;
    }
    #endregion
    #region Delegate
    /// <summary>
    /// The single bool argument carries the enabled state to apply.
    /// </summary>
    public delegate void delSetUIEnabled(bool bEn);
    #endregion

    /// <summary>
    /// Because of params, callers can pass any number of arguments or none, which gives Parameter
    /// an empty array; an explicit null gives a null array.
    /// </summary>
    public delegate bool delScriptFunc(params object[] Parameter);

}
