/*
 * Declares named settings grouped into enums, one enum per section. Each member's integer is an
 * explicit position starting at 0, and its DescriptionAttribute from System.ComponentModel carries
 * the setting's value as text. The text comes in a few shapes: plain numbers, True or False, hex
 * strings, records split by semicolons and commas, four-field node strings, and four-field
 * two-digit area bounds. _enumSection lists section names, and _STATUS_ lists states with no
 * attribute text. Nothing in this file parses the strings, so separators and field counts stay
 * exactly as written.
 */
using System;
using System.ComponentModel;
namespace LogAnalysisTool_Lib.Func
{
    /// <summary>
    /// A key's position differs between enums: Color_Background is 7 here, 1 in
    /// _Paint_PenFreeDrawing, 5 in _Paint_PenRectangle and _Paint_PenRectangle2, and 6 in
    /// _Paint_PenRectangle3. An integer therefore means nothing without its enum type; TimeOut sits
    /// at 0 in every _Paint_ enum.
    /// </summary>
    public enum _Paint_PenCross3
    {
        [Description("60")]
        TimeOut = 0,
        [Description("15")]
        Retry = 1,
        /// <summary>
        /// Colors are held as six hex digits behind a 0x prefix, and the attribute keeps only the
        /// string, so no numeric value exists until that text is converted.
        /// </summary>
        [Description("0xFF00FF")]
        Color_Rectangle = 2,
        [Description("0x00BFFF")]
        Color_StartEllipse = 3,
        [Description("0x0009B2")]
        Color_EndEllipse = 4,
        [Description("0x8080FF")]
        Color_Direction = 5,
        [Description("0x008000")]
        Color_PassEllipse = 6,
        [Description("0xFFFFFF")]
        Color_Background = 7,
        [Description("10")]
        RangeWidth = 8,
        /// <summary>
        /// Two records split by a semicolon, each with seven comma-separated fields: a name, four
        /// numbers within 0..16384, a fifth number (811 here) and a direction word; 16384 equals
        /// X_resolution and Y_resolution in _Panel_Info.
        /// </summary>
        [Description("Line_1,0,0,16384,16384,811,LT_RB;Line_2,16384,0,0,16384,811,RT_LB")]
        LineSetting_Cross3 = 9,
        /// <summary>
        /// Same seven-field shape as LineSetting_Cross3, except the second record's four
        /// coordinates read 0,16384,16384,0 instead of 16384,0,0,16384 and both records use 200 in
        /// place of 811.
        /// </summary>
        [Description("Line_1,0,0,16384,16384,200,LT_RB;Line_2,0,16384,16384,0,200,RT_LB")]
        LineSetting = 10,
    }
    public enum _Paint_PenFreeDrawing
    {
        [Description("60")]
        TimeOut = 0,
        [Description("0xFFFFFF")]
        Color_Background = 1,
        [Description("0xFF00FF")]
        Color_Rectangle = 2,
        /// <summary>
        /// Booleans are the words True and False, the text bool.ToString produces, so bool.Parse
        /// reads them back; CornerReliability in _Paint_PenRectangle2 holds a word that is not a
        /// boolean.
        /// </summary>
        [Description("False")]
        ClickResultButton = 3,
    }
    public enum _Paint_PenRectangle
    {
        [Description("60")]
        TimeOut = 0,
        [Description("6")]
        Gap_Percent = 1,
        /// <summary>
        /// Four records split by semicolons, each with six fields: an index 1 to 4, four numbers
        /// and a direction word. 1638 is 16384 × 0.1 rounded down, and 14746 + 1638 = 16384, so
        /// records 2 and 3 end exactly at 16384.
        /// </summary>
        [Description("1,0,0,16384,1638,LeftToRight;2,14746,0,1638,16384,TopToBottom;3,0,14746,16384,1638,RightToLeft;4,0,0,1638,16384,BottomToTop")]
        LineSetting = 2,
        [Description("15")]
        Retry = 3,
        [Description("500")]
        LineGap = 4,
        [Description("0xFFFFFF")]
        Color_Background = 5,
        [Description("0xFF00FF")]
        Color_Rectangle = 6,
        [Description("0x00BFFF")]
        Color_StartEllipse = 7,
        [Description("0x0009B2")]
        Color_EndEllipse = 8,
        [Description("0x8080FF")]
        Color_Direction = 9,
        [Description("0x008000")]
        Color_PassEllipse = 10,
        [Description("1")]
        FingerNumber = 11,
    }
    public enum _Paint_PenRectangle2
    {
        [Description("60")]
        TimeOut = 0,
        [Description("False")]
        DetectOverRange = 1,
        [Description("True")]
        DetectRandomPoint = 2,
        [Description("15")]
        Retry = 3,
        [Description("1")]
        RangeWidth = 4,
        [Description("0xFFFFFF")]
        Color_Background = 5,
        [Description("0x0015AB")]
        Color_Rectangle = 6,
        [Description("0x008000")]
        Color_PassColor = 7,
        [Description("0xFF0000")]
        Color_FailColor = 8,
        [Description("Exact")]
        CornerReliability = 9,
    }
    public enum _Paint_PenRectangle3
    {
        [Description("100")]
        TimeOut = 0,
        [Description("6")]
        Gap_Percent = 1,
        /// <summary>
        /// Same text as LineSetting in _Paint_PenRectangle.
        /// </summary>
        [Description("1,0,0,16384,1638,LeftToRight;2,14746,0,1638,16384,TopToBottom;3,0,14746,16384,1638,RightToLeft;4,0,0,1638,16384,BottomToTop")]
        LineSetting = 2,
        /// <summary>
        /// Each record gains a seventh field running 0 to 3; the width narrows to 1147 (16384 ×
        /// 0.07 rounded), and 15237 + 1147 = 16384 keeps records 2 and 3 flush with the 16384 edge.
        /// </summary>
        [Description("1,0,0,16384,1147,LeftToRight,0;2,15237,0,1147,16384,TopToBottom,1;3,0,15237,16384,1147,RightToLeft,2;4,0,0,1147,16384,BottomToTop,3")]
        LineSetting_Rect3 = 3,
        [Description("15")]
        Retry = 4,
        [Description("500")]
        LineGap = 5,
        [Description("0xFFFFFF")]
        Color_Background = 6,
        [Description("0xFF00FF")]
        Color_Rectangle = 7,
        [Description("0x00BFFF")]
        Color_StartEllipse = 8,
        [Description("0x0009B2")]
        Color_EndEllipse = 9,
        [Description("0x8080FF")]
        Color_Direction = 10,
        [Description("0x008000")]
        Color_PassEllipse = 11,
        [Description("1")]
        FingerNumber = 12,
        [Description("3")]
        RangeWidth = 13,
    }
    public enum _Panel_Info
    {
        /// <summary>
        /// XChannel 28 and YChannel 17 equal the largest values in _Uniformity_RawData_BlockLayout,
        /// which reaches 28 in its first and third fields and 17 in its second and fourth.
        /// </summary>
        [Description("28")]
        XChannel = 0,
        [Description("17")]
        YChannel = 1,
        [Description("0")]
        TouchKeyChannel = 2,
        /// <summary>
        /// X_resolution, Y_resolution, AAXmax and AAYmax share 16384, the upper bound of the
        /// coordinates written in the paint LineSetting strings.
        /// </summary>
        [Description("16384")]
        X_resolution = 3,
        [Description("16384")]
        Y_resolution = 4,
        [Description("10")]
        Fingers_counts = 5,
        [Description("16384")]
        AAXmax = 6,
        [Description("0")]
        AAXmin = 7,
        [Description("16384")]
        AAYmax = 8,
        [Description("0")]
        AAYmin = 9,
        [Description("Disable")]
        PenType = 10,
    }
    public enum _RX_Delta
    {
        /// <summary>
        /// Four comma-separated numbers closed by a semicolon, the shape shared by every Node, AA
        /// and Edge member in this file.
        /// </summary>
        [Description("0,200,-1,1;")]
        Node = 0,
    }
    public enum _RX_Delta_BlockLayout
    {
        /// <summary>
        /// Each area holds four two-digit fields. Across Area0, Area1 and Area2 the first and third
        /// fields cover 01–01, 02–26 and 27–27. Across Area0, Area3 and Area6 the second and fourth
        /// fields cover 01–01, 02–16 and 17–17. Read as start and end pairs, the nine areas form a
        /// 3-by-3 grid over 27 by 17 whose outer strips are one unit wide.
        /// </summary>
        [Description("01,01,01,01")]
        Area0 = 0,
        [Description("02,01,26,01")]
        Area1 = 1,
        [Description("27,01,27,01")]
        Area2 = 2,
        [Description("01,02,01,16")]
        Area3 = 3,
        [Description("02,02,26,16")]
        Area4 = 4,
        [Description("27,02,27,16")]
        Area5 = 5,
        [Description("01,17,01,17")]
        Area6 = 6,
        [Description("02,17,26,17")]
        Area7 = 7,
        [Description("27,17,27,17")]
        Area8 = 8,
    }
    public enum _Report
    {
        [Description("Log")]
        Path = 0,
        [Description("Relative Path")]
        PathRule = 1,
        [Description("1")]
        ReportFolderRule = 2,
        [Description("3")]
        ReportFileRule = 3,
        [Description("0")]
        Barcode_Length = 4,
        [Description("5000")]
        Barcode_ScanInterval = 5,
        /// <summary>
        /// Braces hold name:format pieces and the rest stays literal, ending in .csv.
        /// yyyyMMdd_HHmmss.fff is written with .NET custom date and time specifiers, where MM is
        /// month, mm minute, HH a 24-hour hour and fff milliseconds.
        /// </summary>
        [Description("{Date:yyyyMMdd_HHmmss.fff}_{Result:PASS_FAIL}.csv")]
        ReportFileFormat = 6,
        [Description("")]
        Barcode_SpecifiedFormat = 7,
        [Description("False")]
        GenResult_TXT = 8,
        [Description("False")]
        MPResult_Save = 9,
        [Description("ILI_Test")]
        MPResult_StationName = 10,
        [Description("1")]
        MPResult_Number = 11,
        [Description("")]
        ChromeInfo_CustomerID = 12,
        [Description("")]
        ChromeInfo_FWID = 13,
        [Description("False")]
        Barcode_FocusEnter = 14,
    }
    /// <summary>
    /// Unlike the settings enums, these members carry no Description attribute; they run 0 to 8 in
    /// declaration order.
    /// </summary>
    public enum _STATUS_
    {
        SENDING_FILE = 0,
        PROGRAM_SLAVE = 1,
        RECONNECTING = 2,
        SEARCH_DEV = 3,
        FINISH = 4,
        SWITCH_MODE = 5,
        PROGRAM_FAIL = 6,
        SHOW = 7,
        HIDE = 8
    }
    public enum _Short_Test
    {
        [Description("True")]
        Enable = 0,
        [Description("1")]
        Frame_Count = 1,
        [Description("5")]
        Test_Count = 2,
        [Description("1")]
        Pass_Count = 3,
        [Description("8000")]
        FailLimit = 4,
        [Description("750")]
        Max_Threshold = 5,
        [Description("0x75")]
        Dump1 = 6,
        [Description("0x15")]
        Dump2 = 7,
        [Description("750")]
        KeyTX_Threshold = 8,
        [Description("750")]
        KeyRX_Threshold = 9,
        /// <summary>
        /// The only decimal number among the settings, written with a period as its separator.
        /// </summary>
        [Description("0.3")]
        VrefL = 10,
        [Description("0x4")]
        Short_PostIdle_L = 11,
        [Description("0x0")]
        Short_PostIdle_H = 12,
        [Description("False")]
        PatternEnable = 13,
        [Description("Close_Monitor")]
        PatternType = 14,
        /// <summary>
        /// PatternColor uses a # prefix, while the paint color entries use 0x.
        /// </summary>
        [Description("#000000")]
        PatternColor = 15,
        [Description("1000")]
        PatternDelayTime = 16,
        [Description("False")]
        Frequency_Auto_PostIdle = 17,
        [Description("False")]
        ShortJudgeByPassRate = 18,
    }
    public enum _System
    {
        [Description("6/14/2023")]
        Save_Date = 0,
        [Description("1.0.3.12")]
        ProfileVersion = 1,
        [Description("1.0.13.0")]
        ITS_Tool_Ver = 2,
        [Description("I2C")]
        Interface = 3,
        [Description("0x6.0x0.0xA")]
        ProtocolVersion = 4,
        [Description("2")]
        Screen_Number = 5,
    }
    public enum _TX_Avg_Delta
    {
        [Description("0,200,-1,1;")]
        Node = 0,
    }
    public enum _Uniformity_Golden
    {
        [Description("0,-1,-1,1;")]
        Node = 0,
    }
    public enum _Uniformity_RawData
    {
        [Description("0,4500,500,1;")]
        Node = 0,
    }
    /// <summary>
    /// Bounds reach 28 and 17, the XChannel and YChannel values in _Panel_Info. The RX_Delta,
    /// RxDiff and Win2 layouts stop at 27 on the first axis, and the TxDiff, Win1 and Win2 layouts
    /// stop at 16 on the second.
    /// </summary>
    public enum _Uniformity_RawData_BlockLayout
    {
        [Description("01,01,01,01")]
        Area0 = 0,
        [Description("02,01,27,01")]
        Area1 = 1,
        [Description("28,01,28,01")]
        Area2 = 2,
        [Description("01,02,01,16")]
        Area3 = 3,
        [Description("02,02,27,16")]
        Area4 = 4,
        [Description("28,02,28,16")]
        Area5 = 5,
        [Description("01,17,01,17")]
        Area6 = 6,
        [Description("02,17,27,17")]
        Area7 = 7,
        [Description("28,17,28,17")]
        Area8 = 8,
    }
    public enum _Uniformity_RxDiff
    {
        [Description("0,15,-1,1;")]
        AA = 0,
        [Description("0,10,-1,1;")]
        Edge = 1,
    }
    public enum _Uniformity_RxDiff_BlockLayout
    {
        [Description("01,01,01,01")]
        Area0 = 0,
        [Description("02,01,26,01")]
        Area1 = 1,
        [Description("27,01,27,01")]
        Area2 = 2,
        [Description("01,02,01,16")]
        Area3 = 3,
        [Description("02,02,26,16")]
        Area4 = 4,
        [Description("27,02,27,16")]
        Area5 = 5,
        [Description("01,17,01,17")]
        Area6 = 6,
        [Description("02,17,26,17")]
        Area7 = 7,
        [Description("27,17,27,17")]
        Area8 = 8,
    }
    public enum _Uniformity_Test
    {
        [Description("True")]
        Enable = 0,
        [Description("True")]
        V3_BK_Enable = 1,
        [Description("1")]
        Frame_Count = 2,
        [Description("False")]
        Detail_Log = 3,
        [Description("False")]
        OpenFail_DontTestUniformity = 4,
        /// <summary>
        /// Each check has its own _En flag beside its thresholds: RawData, TxDiff and RxDiff are
        /// on, while Win1, Win2, KeyRawData and RawData_MinMax are off.
        /// </summary>
        [Description("True")]
        Uniformity_RawData_En = 5,
        [Description("0")]
        Uniformity_RawData_Max_Threshold_Tolerance = 6,
        [Description("0")]
        Uniformity_RawData_Min_Threshold_Tolerance = 7,
        [Description("False")]
        Uniformity_Win1_En = 8,
        [Description("0")]
        Uniformity_Win1_Max_Threshold_Tolerance = 9,
        [Description("False")]
        Uniformity_Win2_En = 10,
        /// <summary>
        /// Among the threshold tolerances, Win2's 20 is the only one above 0; the TxDiff and RxDiff
        /// node tolerances are 3.
        /// </summary>
        [Description("20")]
        Uniformity_Win2_Max_Threshold_Tolerance = 11,
        [Description("False")]
        Uniformity_KeyRawData_En = 12,
        /// <summary>
        /// 4500 and 500 match the second and third fields of the _Uniformity_RawData node string
        /// 0,4500,500,1.
        /// </summary>
        [Description("4500")]
        Uniformity_KeyRawData_Max_Threshold = 13,
        [Description("500")]
        Uniformity_KeyRawData_Min_Threshold = 14,
        [Description("True")]
        Uniformity_TxDiff_En = 15,
        [Description("3")]
        Uniformity_TxDiff_Node_Tolerance = 16,
        [Description("True")]
        Uniformity_RxDiff_En = 17,
        [Description("3")]
        Uniformity_RxDiff_Node_Tolerance = 18,
        [Description("False")]
        Uniformity_RawData_MinMax_En = 19,
        [Description("60")]
        Uniformity_RawData_MinMax_Min_Threshold = 20,
        [Description("4096")]
        V3_Uniformity_Vref = 21,
        [Description("200")]
        V3_Uniformity_Tolerance = 22,
    }
    public enum _Uniformity_TxDiff
    {
        /// <summary>
        /// TxDiff and RxDiff both give AA 15 and Edge 10 in the second field, with every other
        /// field equal.
        /// </summary>
        [Description("0,15,-1,1;")]
        AA = 0,
        [Description("0,10,-1,1;")]
        Edge = 1,
    }
    public enum _Uniformity_TxDiff_BlockLayout
    {
        [Description("01,01,01,01")]
        Area0 = 0,
        [Description("02,01,27,01")]
        Area1 = 1,
        [Description("28,01,28,01")]
        Area2 = 2,
        [Description("01,02,01,15")]
        Area3 = 3,
        [Description("02,02,27,15")]
        Area4 = 4,
        [Description("28,02,28,15")]
        Area5 = 5,
        [Description("01,16,01,16")]
        Area6 = 6,
        [Description("02,16,27,16")]
        Area7 = 7,
        [Description("28,16,28,16")]
        Area8 = 8,
    }
    public enum _Uniformity_Win1
    {
        [Description("0,200,-1,1;")]
        Node = 0,
    }
    public enum _Uniformity_Win1_BlockLayout
    {
        [Description("01,01,01,01")]
        Area0 = 0,
        [Description("02,01,27,01")]
        Area1 = 1,
        [Description("28,01,28,01")]
        Area2 = 2,
        [Description("01,02,01,15")]
        Area3 = 3,
        [Description("02,02,27,15")]
        Area4 = 4,
        [Description("28,02,28,15")]
        Area5 = 5,
        [Description("01,16,01,16")]
        Area6 = 6,
        [Description("02,16,27,16")]
        Area7 = 7,
        [Description("28,16,28,16")]
        Area8 = 8,
    }
    public enum _Uniformity_Win2
    {
        [Description("0,30,-1,1;")]
        Node = 0,
    }
    public enum _Uniformity_Win2_BlockLayout
    {
        [Description("01,01,01,01")]
        Area0 = 0,
        [Description("02,01,26,01")]
        Area1 = 1,
        [Description("27,01,27,01")]
        Area2 = 2,
        [Description("01,02,01,15")]
        Area3 = 3,
        [Description("02,02,26,15")]
        Area4 = 4,
        [Description("27,02,27,15")]
        Area5 = 5,
        [Description("01,16,01,16")]
        Area6 = 6,
        [Description("02,16,26,16")]
        Area7 = 7,
        [Description("27,16,27,16")]
        Area8 = 8,
    }
    /// <summary>
    /// Values run 0 to 45 with no gaps. Every attributed enum in this file matches one member here
    /// by name once its leading underscore is dropped, as _Panel_Info matches Panel_Info = 3 and
    /// _Uniformity_RxDiff_BlockLayout matches Uniformity_RxDiff_BlockLayout = 45.
    /// </summary>
    public enum _enumSection
    {
        System = 0,
        Auto_Gen = 1,
        OP_Mode = 2,
        Panel_Info = 3,
        Report = 4,
        FW_Verify = 5,
        IC_Verify = 6,
        Short_Test = 7,
        Open_Test = 8,
        Uniformity_Test = 9,
        Drawing_Test = 10,
        Paint_PenRectangle = 11,
        Paint_PenCross = 12,
        Paint_PenRectangle3 = 13,
        Paint_PenCross3 = 14,
        Paint_PenFreeDrawing = 15,
        Paint_PenRectangle2 = 16,
        Paint_PenCross2 = 17,
        Paint_PaintRectangle = 18,
        Paint_PaintCross = 19,
        Paint_PaintRectangle2 = 20,
        Paint_PaintCross2 = 21,
        Paint_PaintRectangle3 = 22,
        Paint_PaintCross3 = 23,
        Paint_FreeDrawing = 24,
        Paint_FingerDetection = 25,
        MicroOpen_Test = 26,
        GPIO_Test = 27,
        ChargeCurve = 28,
        FrequencyScan_V6 = 29,
        Uniformity_RawData = 30,
        Uniformity_Golden = 31,
        Uniformity_Win1 = 32,
        Uniformity_Win2 = 33,
        Uniformity_TxDiff = 34,
        Uniformity_RxDiff = 35,
        RX_Delta = 36,
        TX_Avg_Delta = 37,
        Block_TH = 38,
        Block_Setting = 39,
        /// <summary>
        /// The six _BlockLayout enums take the consecutive values 40 to 45.
        /// </summary>
        Uniformity_RawData_BlockLayout = 40,
        Uniformity_Win1_BlockLayout = 41,
        Uniformity_Win2_BlockLayout = 42,
        RX_Delta_BlockLayout = 43,
        Uniformity_TxDiff_BlockLayout = 44,
        Uniformity_RxDiff_BlockLayout = 45,
    }
}
