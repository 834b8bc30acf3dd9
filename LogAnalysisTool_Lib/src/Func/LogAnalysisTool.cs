/*
 * Declares the library's shared vocabulary as enums plus two small structs, with no methods. Many
 * enums attach a System.ComponentModel Description to each member. In some the text is a label or
 * message, and in the underscore-prefixed setting enums it is a value such as "True", "30", a hex
 * string or a delimited list. Every enum is numbered from 0 in declaration order, either
 * explicitly or by default, except WM_MSG, whose ids sit at 0x0400 and above. GenData and LogList
 * are plain value-type field bags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace LogAnalysisTool_Lib.Func
{
    /// <summary>
    /// No explicit values, so ByNode..ByLog get 0..3 from their position, and reordering the
    /// members changes the integers they carry.
    /// </summary>
    public enum AvgType
    {
        ByNode,
        ByBlock,
        ByProfile,
        ByLog
    }

    /// <summary>
    /// The two descriptions differ only in the trailing Max/Avg word, so code matching on the text
    /// must compare the whole string.
    /// </summary>
    public enum ChargeCurveValue
    {
        [Description("OneShot_Sine MaxData")]
        Max = 0,

        [Description("OneShot_Sine AvgData")]
        Avg = 1
    }

    /// <summary>
    /// Each member's Description text is identical to its name, so either one yields the same
    /// string for these eight values (0..7).
    /// </summary>
    public enum Enum_CdcName
    {
        [Description("Mutual")]
        Mutual = 0,

        [Description("Self_X")]
        Self_X = 1,

        [Description("Self_Y")]
        Self_Y = 2,

        [Description("Key_X")]
        Key_X = 3,

        [Description("Key_Y")]
        Key_Y = 4,

        [Description("Key_Mutual")]
        Key_Mutual = 5,

        [Description("Pen_X")]
        Pen_X = 6,

        [Description("Pen_Y")]
        Pen_Y = 7
    }

    /// <summary>
    /// Its only member is 0, so default(Enum_ChargeCurve) is MC_Sine.
    /// </summary>
    public enum Enum_ChargeCurve
    {
        MC_Sine = 0
    }

    /// <summary>
    /// Descriptions are short labels that differ from the member names, for example Short_XSLK is
    /// labelled "X_SLK". The labels are unique within this enum. Some of them reappear as
    /// descriptions in other enums: "RX_Delta", "TX_Avg_Delta" and "P2P_Test".
    /// </summary>
    public enum Enum_KeyName
    {
        [Description("X_SLK")]
        Short_XSLK = 0,

        [Description("X_LK")]
        Short_XLK = 1,

        [Description("X_DIFF")]
        Short_XDiff = 2,

        [Description("Y_SLK")]
        Short_YSLK = 3,

        [Description("Y_LK")]
        Short_YLK = 4,

        [Description("Y_DIFF")]
        Short_YDiff = 5,

        [Description("Normal")]
        Open_Normal = 6,

        [Description("Avg")]
        Open_Avg = 7,

        [Description("RawData_Max")]
        Uniformity_RawDataMax = 8,

        [Description("RawData_Min")]
        Uniformity_RawDataMin = 9,

        [Description("Win1_Max")]
        Uniformity_Win1 = 10,

        [Description("Win2_Max")]
        Uniformity_Win2 = 11,

        /// <summary>
        /// This label and the next include "(%)" literally, so any text comparison against them
        /// must keep the parentheses and percent sign.
        /// </summary>
        [Description("TxDiff_Max(%)")]
        Uniformity_TxDiff = 12,

        [Description("RxDiff_Max(%)")]
        Uniformity_RxDiff = 13,

        [Description("Golden")]
        Uniformity_Golden = 14,

        [Description("RX_Delta")]
        MicroOpen_RXDelta = 15,

        [Description("TX_Avg_Delta")]
        MicroOpen_TXAvgDelta = 16,

        [Description("P2P_Test")]
        P2P = 17,

        [Description("Snr_Options")]
        Snr_Options = 18,

        [Description("NoiseFreq_Scan_Options")]
        NoiseFreq_Scan_Options = 19,

        [Description("Last_Data_Check")]
        Last_Data_Check = 20
    }

    /// <summary>
    /// The number after the colon runs 1, 2, 4, while the member values run 0, 1, 2. Code that
    /// needs the 1/2/4 figure has to take it from the Description text, because the enum value will
    /// not give it.
    /// </summary>
    public enum Enum_NoiseData
    {
        [Description("Maximum:1")]
        _Max_ = 0,

        [Description("Average:2")]
        _Avg_ = 1,

        [Description("FrameCount:4")]
        _FCnt_ = 2
    }

    /// <summary>
    /// No descriptions. Short_Dump, Short_Dump1 and Short_Dump2 are three distinct values (4, 5,
    /// 6), not aliases.
    /// </summary>
    public enum Enum_NoiseScanMode
    {
        Sine = 0,
        Mutual_SW_Cap = 1,
        Self_SW_Cap = 2,
        Pen = 3,
        Short_Dump = 4,
        Short_Dump1 = 5,
        Short_Dump2 = 6
    }

    /// <summary>
    /// Values are explicit. If a member without an initializer were inserted mid-list, C# would
    /// give it the previous value plus one, and that would silently duplicate the next member's
    /// value. Names such as ToGetSeciton are used as they stand.
    /// </summary>
    public enum Enum_ParseStatus
    {
        ToGetSeciton = 0,
        ToSpecIdx = 1,
        ToSpecData = 2,
        ToDataIdx = 3,
        Goto_RawData = 4,
        RawData = 5,
        RawDataEnd = 6,
        ToFindSpec = 7,
        ToGet_SpecEnd = 8,
        Goto_ShortRawData = 9,
        Data_Error = 10
    }

    /// <summary>
    /// getdata_pass is 0, so an unassigned result of this type compares equal to getdata_pass.
    /// </summary>
    public enum Enum_Parse_Short_Ret
    {
        getdata_pass = 0,
        nextline_is_y = 1,
        getdata_error = 2,
        goto_nextSection = 3
    }

    /// <summary>
    /// Descriptions equal the member names. "P2P_Test" is also the Description of Enum_KeyName.P2P.
    /// </summary>
    public enum Enum_Section
    {
        [Description("Short_Test")]
        Short_Test = 0,

        [Description("Open_Test")]
        Open_Test = 1,

        [Description("Uniformity_Test")]
        Uniformity_Test = 2,

        [Description("MicroOpen_Test")]
        MicroOpen_Test = 3,

        [Description("P2P_Test")]
        P2P_Test = 4
    }

    /// <summary>
    /// _OK is 0, so default(ErrCode) reads as success. Histroy_BlockInfoWrong keeps its spelling,
    /// and any code or stored text that uses the name depends on it.
    /// </summary>
    public enum ErrCode
    {
        _OK = 0,
        FileNotFound = 1,
        FileNotOpened = 2,
        InvalidBlockArg = 3,
        BlockInfoWrong = 4,
        Histroy_BlockInfoWrong = 5,
        InvalidArg = 6,
        TargetLoss = 7,
        BlockBufNull = 8
    }

    /// <summary>
    /// Descriptions are sentence-style messages, and Pass = 0 is the default. Going by their texts,
    /// values 2 to 5 report a mismatch among logs and 6 to 9 report a mismatch between a profile
    /// and the logs.
    /// </summary>
    public enum Error_Define
    {
        [Description("Pass")]
        Pass = 0,

        [Description("Failed to load a File.")]
        LoadFile = 1,

        [Description("Profile Version of Logs are not compatible")]
        ProfileVer = 2,

        [Description("IC type of Logs are not compatible")]
        ICType = 3,

        [Description("X channel of Logs are not compatible")]
        XSize = 4,

        [Description("Y channel of Logs are not compatible")]
        YSize = 5,

        [Description("Profile version didn't match")]
        ProfileVer_profile = 6,

        [Description("The IC type of profile and Logs do not match")]
        ICType_profile = 7,

        [Description("The X channel of profile and Logs do not match")]
        XSize_profile = 8,

        [Description("The y channel of profile and Logs do not match")]
        YSize_profile = 9,

        [Description("Short data is NG")]
        ShortNG = 10,

        [Description("Open data is NG")]
        OpenNG = 11,

        [Description("Log spec. format is not correct")]
        SpecFormatErr = 12,

        [Description("Failed to parse short data.")]
        ShortDataErr = 13,

        [Description("Failed to classfiy logs.")]
        ClassifyLogFail = 14,

        [Description("The matched log was not found.")]
        NotFoundMatchedFile = 15,

        [Description("The valid log was not found.")]
        NoValidFile = 16
    }

    public enum Fence_Define
    {
        [Description("AA Upper Limit")]
        AA_Upper_Limit = 0,

        [Description("AA Lower Limit")]
        AA_Lower_Limit = 1,

        [Description("Edge Upper Limit")]
        Edge_Upper_Limit = 2,

        [Description("Edge Lower Limit")]
        Edge_Lower_Limit = 3
    }

    /// <summary>
    /// As a struct, a default instance has all three flags false, and assigning it copies the flags
    /// rather than sharing them.
    /// </summary>
    public struct GenData
    {
        public bool bGen_TxRxDiff;
        public bool bGen_Uni_Win;
        public bool bGen_MicroOpen_RxD_TxAvgD;
    }

    public enum LogID
    {
        [Description("EDID")]
        EDID = 0, /*ID_One*/

        [Description("IC Sensor ID")]
        SensorID = 1, /*ID_Two*/

        [Description("FWID")]
        FWID = 2, /*ID_Three*/

        [Description("PID")]
        PID = 3 /*ID_Four*/
    }

    /// <summary>
    /// Being a value type, a default LogList has full_fn null, tp_idx 0 and dVal 0.0. Changing a
    /// copied instance leaves the original untouched.
    /// </summary>
    public struct LogList
    {
        public string full_fn;
        public Int32 tp_idx;
        public double dVal;
    }

    /// <summary>
    /// The descriptions match Enum_KeyName.MicroOpen_RXDelta and MicroOpen_TXAvgDelta ("RX_Delta",
    /// "TX_Avg_Delta"), but the values are 0/1 there versus 15/16. Converting between the two enums
    /// therefore has to go through the text or an explicit mapping, not a cast.
    /// </summary>
    public enum MicroOpen_TestItem
    {
        [Description("RX_Delta")]
        RX_Delta = 0,

        [Description("TX_Avg_Delta")]
        TX_Avg_Delta = 1
    }

    /// <summary>
    /// The integers do not line up with Enum_KeyName. Uniformity_Win1 is 1 here but 10 there, and
    /// Uniformity_TxDiff is 3 here but 12 there, so an int from one enum names a different item in
    /// the other.
    /// </summary>
    public enum Profile_SpecName
    {
        Uniformity_RawData = 0,
        Uniformity_Win1 = 1,
        Uniformity_Win2 = 2,
        Uniformity_TxDiff = 3, /*Tx Max_Diff*/
        Uniformity_RxDiff = 4, /*Rx Max_Diff*/
        Uniformity_Golden = 5,
        RX_Delta = 6,
        TX_Avg_Delta = 7,
        Uniformity_KeyRawData = 8
    }

    /// <summary>
    /// Each Description is a five-digit pattern with a trailing 'b' and a single 1. That 1 sits at
    /// the position equal to the member value counted from the right: Default (0) is "00001b" and
    /// MaxValue (4) is "10000b".
    /// </summary>
    public enum RawName_Define
    {
        [Description("00001b")]
        Default = 0,

        [Description("00010b")]
        Select = 1,

        [Description("00100b")]
        Func = 2,

        [Description("01000b")]
        MinValue = 3,

        [Description("10000b")]
        MaxValue = 4
    }

    /// <summary>
    /// The digit in each name is one more than its value: _1 is 0 and _4 is 3.
    /// </summary>
    public enum StationItem
    {
        _1 = 0,
        _2 = 1,
        _3 = 2,
        _4 = 3
    }

    /// <summary>
    /// OK is 0, so an unset TestStatus reads as OK.
    /// </summary>
    public enum TestStatus
    {
        [Description("OK")]
        OK = 0,

        [Description("NG")]
        NG = 1
    }

    public enum WM_MSG
    {
        /// <summary>
        /// Ids start above 0x0400 (WM_USER) so they never collide with Windows' own message
        /// numbers; adding a new one means taking the next free offset, here 0x0400 + 14.
        /// </summary>
        WM_UPDATA_NODE_CHART = 0x0400 + 1,
        WM_CHANGE_RUN_BTN_STATUS = 0x0400 + 2,
        WM_SHOW_FILE_NAME = 0x0400 + 3,
        WM_LAYOUT_RADIOBUTTON = 0x0400 + 4,
        WM_PLEASE_WAIT = 0x0400 + 5,
        WM_UPDATA_ByNode_RADIO = 0x0400 + 6,
        WM_DISABLE_PAGE = 0x0400 + 7,
        WM_ENABLE_PAGE = 0x0400 + 8,

        WM_BLOCK_ADD = 0x0400 + 9,
        WM_BLOCK_MODIFY = 0x0400 + 10,
        WM_ZERO_VALID_FILE_CNT = 0x0400 + 11,
        WM_BY_GOLDEN_ENABLE = 0x0400 + 12,
        INITPLAYBAR = 0x0400 + 13,
        /// <summary>
        /// WM_USER equals the base itself, so no custom id collides with it. The offsets above run
        /// from 1 to 13 with no gaps.
        /// </summary>
        WM_USER = 0x0400
    }

    /// <summary>
    /// Every member's Description is a text setting value such as "False", "30" or a name. Any
    /// numeric or boolean use needs parsing: "30" gives 30 through int.Parse, and "False" gives
    /// false through bool.Parse.
    /// </summary>
    public enum _Auto_Gen
    {
        [Description("False")]
        Enable = 0,

        [Description("Relative Path")]
        PathRule = 1,

        [Description("AutoGenLog")]
        CollectionPath = 2,

        [Description("NewProfile.ini")]
        NewProfileName = 3,

        [Description("30")]
        Count = 4,

        [Description("False")]
        Uniformity_Judgement = 5,

        [Description("False")]
        AddDate_toNewProfileName = 6
    }

    /// <summary>
    /// Both values are text. int.Parse turns "28" into 28 for Width and "17" into 17 for Height.
    /// </summary>
    public enum _Block_Setting
    {
        [Description("28")]
        Width = 0,

        [Description("17")]
        Height = 1
    }

    /// <summary>
    /// Each list holds nine entries, each ending in ';'. String.Split(';') therefore returns ten
    /// pieces, and the tenth is empty.
    /// </summary>
    public enum _Block_TH
    {
        /// <summary>
        /// Entries are parenthesised pairs with a comma inside. Splitting the whole string on ','
        /// first would cut each pair in half, so ';' has to be split first. The fifth pair is
        /// (15%,15%), while the others are (20%,20%).
        /// </summary>
        [Description("(20%,20%);(20%,20%);(20%,20%);(20%,20%);(15%,15%);(20%,20%);(20%,20%);(20%,20%);(20%,20%);")]
        Uni_RawData = 0,

        [Description("200;200;200;200;200;200;200;200;200;")]
        Uni_Win1 = 1,

        [Description("30;30;30;30;30;30;30;30;30;")]
        Uni_Win2 = 2,

        [Description("200;200;200;200;200;200;200;200;200;")]
        MicroRx = 3,

        /// <summary>
        /// Each entry carries a '%' that must be removed before a numeric parse. The fifth entry is
        /// 10% and the rest are 15%, the same as RxDiff.
        /// </summary>
        [Description("15%;15%;15%;15%;10%;15%;15%;15%;15%;")]
        TxDiff = 4,

        [Description("15%;15%;15%;15%;10%;15%;15%;15%;15%;")]
        RxDiff = 5
    }

    public enum _ChargeCurve
    {
        [Description("True")]
        Enable = 0,

        [Description("_MC_SINE_")]
        ScanDataType = 1,

        [Description("1")]
        Frame_Count = 2,

        /// <summary>
        /// Comma-separated key:value fields in the order Start, Step, End, ending with a trailing
        /// comma. Split(',') yields four pieces, the last of them empty.
        /// </summary>
        [Description("Start:100,Step:10,End:1000,")]
        Frequency_Interval = 3,

        [Description("1")]
        ShotCnts = 4,

        /// <summary>
        /// Nine {x,y} pairs use commas both inside and between the braces, so a plain comma split
        /// gives eighteen numbers rather than nine pairs. Nine is also the entry count of each
        /// _Block_TH list.
        /// </summary>
        [Description("{2,2},{11,2},{21,2},{2,7},{11,7},{21,7},{2,13},{11,13},{21,13}")]
        Position = 5
    }

    /// <summary>
    /// Enable and each Paint_ flag are "True"/"False" text, which bool.Parse accepts regardless of
    /// case. Full_Screen and Paint_PaintRectangle2 are the only members set to "True".
    /// </summary>
    public enum _Drawing_Test
    {
        [Description("False")]
        Enable = 0,

        [Description("True")]
        Full_Screen = 1,

        [Description("False")]
        Paint_PaintRectangle = 2,

        [Description("False")]
        Paint_FingerDetection = 3,

        [Description("False")]
        Paint_FreeDrawing = 4,

        [Description("False")]
        Paint_PaintCross = 5,

        [Description("False")]
        Paint_StartTimerOnTouch = 6,

        [Description("True")]
        Paint_PaintRectangle2 = 7,

        [Description("False")]
        Paint_PaintCross2 = 8,

        [Description("False")]
        Paint_PenRectangle = 9,

        [Description("False")]
        Paint_PenCross = 10,

        [Description("False")]
        Paint_PenFreeDrawing = 11,

        [Description("False")]
        Paint_PenRectangle2 = 12,

        [Description("False")]
        Paint_PenCross2 = 13,

        [Description("False")]
        Paint_PaintRectangle3 = 14,

        [Description("False")]
        Paint_PaintCross3 = 15,

        [Description("False")]
        Paint_PenRectangle3 = 16,

        [Description("False")]
        Paint_PenCross3 = 17
    }

    public enum _FW_Verify
    {
        [Description("False")]
        Enable = 0,

        [Description("")]
        Path = 1,

        [Description("False")]
        Force_Upgrade = 2,

        [Description("True")]
        Bridge_HW_Reset = 3,

        /// <summary>
        /// Eight two-digit groups separated by dots, so Split('.') gives eight parts.
        /// </summary>
        [Description("07.00.00.00.00.00.00.00")]
        FW_Ver = 4,

        [Description("0")]
        Master_CRC = 5,

        [Description("0")]
        Slave_CRC = 6,

        [Description("5")]
        Block = 7,

        [Description("0")]
        Slave_number = 8,

        [Description("True")]
        FW_CheckOnly = 9,

        [Description("0")]
        Dev_FW_Ver = 10
    }

    /// <summary>
    /// ScanDataType here is the text "1", while the member of the same name in _ChargeCurve holds
    /// "_MC_SINE_". Members that share a name across these enums can hold differently formatted
    /// text.
    /// </summary>
    public enum _FrequencyScan_V6
    {
        [Description("True")]
        Enable = 0,

        [Description("1")]
        ScanDataType = 1,

        [Description("1")]
        Window_Type = 2,

        [Description("5")]
        Best_Frequency_Window_Type = 3,

        [Description("10")]
        Window_Sum_AllowRange = 4,

        [Description("10")]
        MC_FrameCount = 5,

        [Description("10")]
        Dump_FrameCount = 6,

        [Description("10")]
        FrameCount = 7,

        [Description("50")]
        Sine_Start = 8,

        [Description("250")]
        Sine_End = 9,

        [Description("1")]
        Sine_Step = 10,

        [Description("4")]
        SWCap_Start = 11,

        [Description("4")]
        SWCap_End = 12,

        [Description("3")]
        SWCap_Step = 13,

        [Description("4")]
        Self_Start = 14,

        [Description("4")]
        Self_End = 15,

        [Description("4")]
        Self_Step = 16,

        [Description("4")]
        Dump_Start = 17,

        [Description("300")]
        Dump_End = 18,

        [Description("4")]
        Dump_Step = 19
    }

    public enum _GPIO_Test
    {
        [Description("True")]
        Enable = 0,

        [Description("False")]
        UART_Test = 1,
        //---------------OFF[0~255] , ON[0~255]---------------
        [Description("0x00")]
        ID_Pin_Test = 2,

        [Description("OFF")]
        I2C_Touch_EN = 3,

        [Description("OFF")]
        I2C_GPIO_0 = 4,

        [Description("OFF")]
        I2C_GPIO_1 = 5,
        //---------------Bridge Board Control Pin---------------
        [Description("PN_0")]
        I2C_Touch_EN_BridgePin = 6,

        [Description("TS_1")]
        I2C_GPIO_0_BridgePin = 7,

        [Description("TS_2")]
        I2C_GPIO_1_BridgePin = 8,
        //---------------I2C Testing------------------
        [Description("OUT")]
        I2C_INT = 9,

        [Description("OFF")]
        I2C_Reset = 10,

        [Description("INT")]
        I2C_INT_BridgePin = 11,

        [Description("RST")]
        I2C_Reset_BridgePin = 12,

        //==========AP sensor ID test============
        [Description("False")]
        SensorID_Test = 13,

        /// <summary>
        /// Hex text with a "0x" prefix. Convert.ToInt32(s, 16) accepts the prefix, but int.Parse
        /// with NumberStyles.HexNumber rejects it unless the first two characters are stripped.
        /// </summary>
        [Description("0xFF")]
        SensorID_BitMask = 14,

        [Description("0x01")]
        SensorID_CheckValue = 15
    }

    /// <summary>
    /// Enable is 3 here, whereas in every other enum in this file that has an Enable member it is
    /// 0. Code that assumes Enable is the first value will pick IC_Type instead.
    /// </summary>
    public enum _IC_Verify
    {
        [Description("ILI2520")]
        IC_Type = 0,

        [Description("I2C")]
        Interface = 1,

        /// <summary>
        /// Hex text with a "0x" prefix, the same format as the sensor ID mask above.
        /// </summary>
        [Description("0x0003")]
        PID = 2,

        [Description("True")]
        Enable = 3,

        [Description("")]
        Channel = 4
    }

    public enum _MicroOpen_Test
    {
        [Description("False")]
        Enable = 0,

        [Description("1")]
        Frame_Count = 1,

        /// <summary>
        /// RX_Delta_En and TX_Avg_Delta_En carry the same RX_Delta/TX_Avg_Delta pair as
        /// MicroOpen_TestItem, but their values (2, 3) differ from that enum's (0, 1).
        /// </summary>
        [Description("True")]
        RX_Delta_En = 2,

        [Description("True")]
        TX_Avg_Delta_En = 3,

        [Description("False")]
        TX_Avg_Delta_Threshold_AvoidCorner = 4,

        [Description("0")]
        RX_Delta_Threshold_Tolerance = 5,

        [Description("200")]
        TX_Avg_Delta_Threshold = 6
    }

    public enum _OP_Mode
    {
        [Description("Button")]
        TriggerOption = 0,

        [Description("Module_Mode")]
        SensorTestStation = 1,

        [Description("False")]
        TestFailStop = 2,

        [Description("False")]
        ToolStart_AutoTest = 3,

        [Description("False")]
        TestAllDone_FailStop = 4,

        [Description("False")]
        TestAllDone_FailClose = 5,

        [Description("False")]
        TestAllDone_PassClose = 6,

        [Description("True")]
        TestFinishPwrDown = 7,

        [Description("False")]
        BarcodeWaitForTest = 8,

        [Description("False")]
        I2CDetect = 9,

        [Description("False")]
        ShowMPResultButton = 10,

        [Description("False")]
        Drawing_Test_FailStop = 11,

        [Description("True")]
        ShowTestDetail = 12,

        [Description("False")]
        ShowTestInfoViewer = 13,

        [Description("False")]
        ShowTestErrorCode = 14,

        [Description("True")]
        ShowBarCodeScanWaterMark = 15,

        [Description("True")]
        ShowLogWithSpace = 16,

        /// <summary>
        /// Each of the three BridgeGpio values is two comma-separated words whose second word is
        /// Level_Low or Level_High. The TS2/TS1/PN0 suffixes correspond to the "TS_2", "TS_1" and
        /// "PN_0" texts in _GPIO_Test, which are spelled with underscores.
        /// </summary>
        [Description("StartTest,Level_Low")]
        BridgeGpioTS2 = 17,

        [Description("Pass,Level_High")]
        BridgeGpioTS1 = 18,

        [Description("Fail,Level_High")]
        BridgeGpioPN0 = 19,

        [Description("5000")]
        BridgeGpioPassDuration = 20,

        [Description("0")]
        BridgeGpioFailDuration = 21,

        [Description("False")]
        ShowProductionInfo = 22,

        [Description("False")]
        ShowWarningBox = 23
    }

    public enum _Open_Test
    {
        [Description("True")]
        Enable = 0,

        [Description("1")]
        Frame_Count = 1,

        [Description("500")]
        Min_Threshold = 2,

        [Description("500")]
        Key_Threshold = 3,

        [Description("100")]
        Frequency = 4,

        [Description("0")]
        Gain = 5,

        /// <summary>
        /// Average is the only negative text here. uint.Parse("-1") throws OverflowException, so it
        /// needs a signed parse.
        /// </summary>
        [Description("-1")]
        Average = 6,

        [Description("0")]
        GainRFB = 7,

        [Description("255")]
        AFE_RES_SEL = 8,

        [Description("0")]
        MC_FSEL = 9,

        [Description("50")]
        Frame = 10
    }

    /// <summary>
    /// The colors are six-hex-digit texts with a "0x" prefix, parsed the same way as the _GPIO_Test
    /// hex values.
    /// </summary>
    public enum _Paint_FingerDetection
    {
        [Description("60")]
        TimeOut = 0,

        [Description("10")]
        FingerNum = 1,

        [Description("0xFFFFFF")]
        Color_Background = 2,

        [Description("0xFF00FF")]
        Color_Rectangle = 3,

        [Description("0")]
        CountDown = 4
    }

    public enum _Paint_FreeDrawing
    {
        [Description("60")]
        TimeOut = 0,

        [Description("0xFA0D00")]
        Color_Background = 1,

        [Description("0xFF00FF")]
        Color_Rectangle = 2,

        [Description("False")]
        ClickResultButton = 3
    }

    public enum _Paint_PaintCross
    {
        [Description("60")]
        TimeOut = 0,

        /// <summary>
        /// Entries are separated by ';' and fields by ','. Each entry has seven fields, the first a
        /// Line_n name and the last a direction tag.
        /// </summary>
        [Description("Line_1,0,0,16384,16384,1159,LT_RB;Line_2,16384,0,0,16384,1159,RT_LB")]
        LineSetting = 1,

        [Description("5")]
        Retry = 2,

        [Description("0xFFFFFF")]
        Color_Background = 3,

        [Description("0x00BFFF")]
        Color_StartEllipse = 4,

        [Description("0x0009B2")]
        Color_EndEllipse = 5,

        [Description("0x8080FF")]
        Color_Direction = 6,

        [Description("0x008000")]
        Color_PassEllipse = 7
    }

    /// <summary>
    /// Shares its first nine member names and values (TimeOut 0 through Color_FailColor 8) with
    /// _Paint_PaintRectangle2 and _Paint_PenCross2. RangeWidth's text is "5" here and in
    /// _Paint_PenCross2, but "2" in _Paint_PaintRectangle2.
    /// </summary>
    public enum _Paint_PaintCross2
    {
        [Description("60")]
        TimeOut = 0,

        [Description("False")]
        DetectOverRange = 1,

        [Description("False")]
        DetectRandomPoint = 2,

        [Description("15")]
        Retry = 3,

        [Description("5")]
        RangeWidth = 4,

        [Description("0xFFFFFF")]
        Color_Background = 5,

        [Description("0x0015AB")]
        Color_Rectangle = 6,

        [Description("0x008000")]
        Color_PassColor = 7,

        [Description("0xFA0D00")]
        Color_FailColor = 8
    }

    /// <summary>
    /// Holds two line lists, LineSetting_Cross3 (1) and LineSetting (10), with different texts.
    /// Picking the wrong member silently loads the other list.
    /// </summary>
    public enum _Paint_PaintCross3
    {
        [Description("60")]
        TimeOut = 0,

        [Description("Line_1,0,0,16384,16384,811,LT_RB;Line_2,16384,0,0,16384,811,RT_LB")]
        LineSetting_Cross3 = 1,

        [Description("15")]
        Retry = 2,

        [Description("10")]
        PatternPercentage = 3,

        [Description("0xFFFFFF")]
        Color_Background = 4,

        [Description("0x00BFFF")]
        Color_StartEllipse = 5,

        [Description("0x0009B2")]
        Color_EndEllipse = 6,

        [Description("0x8080FF")]
        Color_Direction = 7,

        [Description("0xFFFFFF")]
        Color_PassEllipse = 8,

        [Description("7")]
        RangeWidth = 9,

        [Description("Line_1,0,0,16384,16384,200,LT_RB;Line_2,0,16384,16384,0,200,RT_LB")]
        LineSetting = 10
    }

    public enum _Paint_PaintRectangle
    {
        [Description("60")]
        TimeOut = 0,

        [Description("6")]
        Gap_Percent = 1,

        /// <summary>
        /// Four ';'-separated entries of six comma fields each. The first field counts 1 to 4 and
        /// the last is a direction word.
        /// </summary>
        [Description("1,0,0,16384,1638,LeftToRight;2,14746,0,1638,16384,TopToBottom;3,0,14746,16384,1638,RightToLeft;4,0,0,1638,16384,BottomToTop")]
        LineSetting = 2,

        [Description("15")]
        Retry = 3,

        [Description("1")]
        FingerNumber = 4,

        [Description("500")]
        LineGap = 5,

        [Description("0xFFFFFF")]
        Color_NowTestPattern = 6,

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

        [Description("0xFFFFFF")]
        Color_Background = 12
    }

    /// <summary>
    /// Same layout as _Paint_PaintCross2 for values 0 to 8, plus CornerReliability at 9, whose text
    /// is a word rather than a number or flag.
    /// </summary>
    public enum _Paint_PaintRectangle2
    {
        [Description("60")]
        TimeOut = 0,

        [Description("False")]
        DetectOverRange = 1,

        [Description("False")]
        DetectRandomPoint = 2,

        [Description("15")]
        Retry = 3,

        [Description("2")]
        RangeWidth = 4,

        [Description("0xFFFFFF")]
        Color_Background = 5,

        [Description("0x0015AB")]
        Color_Rectangle = 6,

        [Description("0x008000")]
        Color_PassColor = 7,

        [Description("0xFA0D00")]
        Color_FailColor = 8,

        [Description("Exact")]
        CornerReliability = 9
    }

    /// <summary>
    /// The same member names sit at different values than in _Paint_PaintRectangle:
    /// Color_Background is 14 here and 12 there. Settings must be looked up per enum, never by a
    /// shared integer.
    /// </summary>
    public enum _Paint_PaintRectangle3
    {
        [Description("60")]
        TimeOut = 0,

        [Description("6")]
        Gap_Percent = 1,

        [Description("1,0,0,16384,1638,LeftToRight;2,14746,0,1638,16384,TopToBottom;3,0,14746,16384,1638,RightToLeft;4,0,0,1638,16384,BottomToTop")]
        LineSetting = 2,

        /// <summary>
        /// Like LineSetting, but each of the four entries adds a seventh field running 0 to 3.
        /// </summary>
        [Description("1,0,0,16384,1147,LeftToRight,0;2,15237,0,1147,16384,TopToBottom,1;3,0,15237,16384,1147,RightToLeft,2;4,0,0,1147,16384,BottomToTop,3")]
        LineSetting_Rect3 = 3,

        [Description("15")]
        Retry = 4,

        [Description("1")]
        FingerNumber = 5,

        [Description("500")]
        LineGap = 6,

        [Description("10")]
        PatternPercentage = 7,

        [Description("0xFFFFFF")]
        Color_NowTestPattern = 8,

        [Description("0xFF00FF")]
        Color_Rectangle = 9,

        [Description("0x00BFFF")]
        Color_StartEllipse = 10,

        [Description("0x0009B2")]
        Color_EndEllipse = 11,

        [Description("0x8080FF")]
        Color_Direction = 12,

        [Description("0xFFFFFF")]
        Color_PassEllipse = 13,

        [Description("0xFA0D00")]
        Color_Background = 14,

        [Description("3")]
        RangeWidth = 15
    }

    /// <summary>
    /// TimeOut is "100" here, while the other _Paint_ enums use "60". LineSetting sits last at
    /// value 8, not near the top as in _Paint_PaintCross.
    /// </summary>
    public enum _Paint_PenCross
    {
        [Description("100")]
        TimeOut = 0,

        [Description("15")]
        Retry = 1,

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

        [Description("Line_1,0,0,16384,16384,1159,LT_RB;Line_2,16384,0,0,16384,1159,RT_LB")]
        LineSetting = 8
    }

    /// <summary>
    /// Member names and values match _Paint_PaintCross2 one for one, and so do the default texts.
    /// </summary>
    public enum _Paint_PenCross2
    {
        [Description("60")]
        TimeOut = 0,

        [Description("False")]
        DetectOverRange = 1,

        [Description("False")]
        DetectRandomPoint = 2,

        [Description("15")]
        Retry = 3,

        [Description("5")]
        RangeWidth = 4,

        [Description("0xFFFFFF")]
        Color_Background = 5,

        [Description("0x0015AB")]
        Color_Rectangle = 6,

        [Description("0x008000")]
        Color_PassColor = 7,

        [Description("0xFA0D00")]
        Color_FailColor = 8
    }
}
