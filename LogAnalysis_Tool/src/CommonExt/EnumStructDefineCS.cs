/*
 * Declares shared value types for the tool's device, test and report code. The structs are plain
 * data carriers. Most of the meaning sits in the enums, in the numbers they choose and in their
 * DescriptionAttribute texts. Some enums give each member its own hex digit. Some make each value
 * equal the hex number in the member's name. Some hold INI key=default lines or display labels. In
 * a default-initialised struct, every string and List field is null. Every enum field defaults to
 * 0, which is a named member for some enums here and for others matches no member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace CommonExt
{
    /// <summary>
    /// Field names reuse the SetupAPI property identifiers SPDRP_HARDWAREID and
    /// SPDRP_LOCATION_INFORMATION. Both are strings, so an unset instance holds null in each.
    /// </summary>
    public struct DeviceAttr
    {
        public string SPDRP_HARDWAREID;
        public string SPDRP_LOCATION_INFORMATION;
    }

    /// <summary>
    /// The three strings are independent and nothing here links them. A default instance holds null
    /// in all three.
    /// </summary>
    public struct HostControllerInfo
    {
        public string HcdDriverKeyName;

        public string Name;

        public string PNPDeviceID;
    }

    /// <summary>
    /// The field order, a Guid followed by a uint, matches the Windows DEVPROPKEY structure. C#
    /// structs are laid out sequentially by default, so the in-memory layout follows that order.
    /// </summary>
    public struct DEV_PROP_KEY
    {
        public Guid fmtid;
        public uint pid;
    }

    /// <summary>
    /// Master is 255 and Slave is 0, so a zero-initialised DevObject field reads as Slave.
    /// </summary>
    public enum DevObject
    {
        Master = 255,
        Slave = 0
    }

    /// <summary>
    /// The values start at 161 (0xA1) and count up by one, so BridgeR_0xA2 is 162 and
    /// BridgeLong_0xA4 is 164. Each name's suffix is its own value in hex.
    /// </summary>
    public enum Head_0XA
    {
        BridgeW_0xA1 = 161,
        BridgeR_0xA2,
        IC_0xA3,
        BridgeLong_0xA4
    }

    public enum Bridge
    {
        _On = 0,
        _Off,
        _Reset
    }

   
    public enum DataDirect
    {
        _Set = 0,
        _Get
    }

    public enum DataDisplayMode
    {
        ListMode = 0,
        FullScreen
    }

    /// <summary>
    /// The members are numbered 0 to 8 in declaration order. Inserting a member shifts every later
    /// value, which matters anywhere the number is stored or compared.
    /// </summary>
    public enum CMD_Type
    {
        WriteOnly = 0,
        Query,
        QueryRes,
        QueryRes_Feature,
        Delay,
        I2C_Write_AC,
        Read_Feature,
        ContinueData,
        ContinueInData_In
    }

    /// <summary>
    /// Each explicit value is the hex number in its name, for example v30C is 780 (0x30C) and v340
    /// is 832 (0x340). v182 gets 386 (0x182) by counting on from v181. v601 to v607 count on from
    /// 1536 to 1543, so vUnknow's explicit 1544 (0x608) is the next number after v607.
    /// </summary>
    public enum Protocol_Ver
    {
        v180 = 384,
        v181 = 385,
        v182,
        v30C = 780,
        v310 = 784,
        v340 = 832,
        v600 = 1536,
        v601,
        v602,
        v603,
        v604,
        v605,
        v606,
        v607,
        vUnknow = 1544
    }

    /// <summary>
    /// Long_Packet and Packet give Report_ID, IC_Header, CMD and R_1 the same values, 0 to 3.
    /// Long_Packet adds R_2 at 4.
    /// </summary>
    public enum Long_Packet
    {
        Report_ID = 0,
        IC_Header = 1,
        CMD,
        R_1,
        R_2
    }

    #region New Report ID/HID define

    /// <summary>
    /// _0X03 has no explicit value and takes 3 by following _0X02, so every member equals the hex
    /// number in its name. Each Description pairs an I2C number with a HID number. These are the
    /// same two quantities DEV_FEATURE_DESCRIPT keeps as I2C_Buff_Size and HID_Buff_Size, and
    /// several members carry 0 on one side.
    /// </summary>
    public enum REPORT_ID
    {
        [Description("I2C:33,HID:0")] _0X02 = 0x02,
        [Description("I2C:139,HID:0")] _0X03,
        [Description("I2C:1089,HID:0")] _0X04 = 0x04,
        [Description("I2C:2177,HID:0")] _0X05 = 0x05,
        [Description("I2C:273,HID:0")] _0X06 = 0x06,
        [Description("I2C:0,HID:263")] _0X07 = 0x07,
        [Description("I2C:4096,HID:1031")] _0X08 = 0x08,
        [Description("I2C:0,HID:2055")] _0X09 = 0x09,
        [Description("I2C:0,HID:4103")] _0X0A = 0x0A
    }

    public enum Packet
    {
        Report_ID,
        IC_Header,
        CMD,
        R_1
    }

    /// <summary>
    /// Members share Description texts: HID and HID_BL both read "HID", USB_BRIDGE and I2C_BL both
    /// read "I2C", and WIFI_I2C and WIFI_HID both read "WIFI". The text therefore names a group and
    /// cannot single out one member.
    /// </summary>
    public enum DEV_INTERFACE_TYPE
    {
        [Description("DEF")]
        DEF,
        [Description("HID")]
        HID,
        [Description("HID")]
        HID_BL,
        [Description("I2C")]
        USB_BRIDGE,
        [Description("I2C")]
        I2C_BL,
        [Description("WIFI")]
        WIFI_I2C,
        [Description("WIFI")]
        WIFI_HID
    }
    #endregion
    /// <summary>
    /// PacketSz_64_ holds 60, as its trailing comment records, so casting that member to int gives
    /// 60, not 64.
    /// </summary>
    public enum PacketSz
    {
        PacketSz_32_ = 32,          //For I2C mode only
        PacketSz_64_ = 60,          //For Bridge limitation, (I2C_new_command_id_T)
        PacketSz_256_ = 256,
        PacketSz_1024_ = 1024,      //For HID mode use, (HID_new_command_id_T)
        PacketSz_2048_ = 2048,      //For I2C mode use, (I2C_new_command_id_T)
        PacketSz_4096_ = 4096       //For Bridge limitation,Brx_P1_p_read_packets
    }

    public struct DEV_FEATURE_DESCRIPT
    {
        public string strReport_ID;
        /// <summary>
        /// Both buffer sizes are plain ints, so an unset instance holds 0 for each. strReport_ID is
        /// kept as text rather than as a REPORT_ID value.
        /// </summary>
        public int I2C_Buff_Size;
        public int HID_Buff_Size;
    }


    /// <summary>
    /// Because of [Flags], members can be OR-ed together. Member _n is 1 shifted left by n, so _0 |
    /// _3 is 0x09 and its ToString lists both names.
    /// </summary>
    [Flags]
    public enum BIT
    {
        _0  = 0x01,
        _1  = 0x02,
        _2  = 0x04,
        _3  = 0x08,
        _4  = 0x10,
        _5  = 0x20,
        _6  = 0x40,
        _7  = 0x80
    }

    /// <summary>
    /// ReportIDSz plus HeaderSz is 6, the value of _6Bytes. _6Bytes and
    /// I2C_6Bytes_NotIncludeReportID both equal 6, and ReportIDSz and CheckSumSz both equal 1, so
    /// turning 6 or 1 back into a name may give either member.
    /// </summary>
    public enum CDC_Magic_Num
    {
        ReportIDSz = 0x01,
        HeaderSz = 0x05,
        CheckSumSz = 0x01,
        _6Bytes = 0x06,
        I2C_6Bytes_NotIncludeReportID = 0x06
    }

    /// <summary>
    /// The values run 0 to 2, but each Description is binary text. APCode's text sets bit 0,
    /// DataCode's sets bit 1, and Both's 0011b is those two bits together.
    /// </summary>
    public enum HEX
    {
        [Description("0001b")]
        APCode = 0x00,
        [Description("0010b")]
        DataCode,
        [Description("0011b")]
        Both
    }

    /// <summary>
    /// The Descriptions hold the label text. It differs from the member name for Time, labelled
    /// "Time(Frame)", and for the data and pen members, whose labels use spaces instead of
    /// underscores.
    /// </summary>
    public enum CDC_RecordFrameTitle
    {
        [Description("No")]
        No = 0,
        [Description("Max")]
        Max,
        [Description("Min")]
        Min,
        [Description("Average")]
        Average,
        [Description("Time(Frame)")]
        Time,
        [Description("AN_Progression_Max")]
        AN_Progression_Max,
        [Description("AN_Progression_Min")]
        AN_Progression_Min,
        [Description("Key Data")]
        Key_Data,
        [Description("Driven Data")]
        Driven_Data,
        [Description("Short Data")]
        Short_Data,
        [Description("Pen RawData X")]
        Pen_RawData_X,
        [Description("Pen RawData Y")]
        Pen_RawData_Y
    }

    /// <summary>
    /// No and the "Time(Frame)" label also appear in CDC_RecordFrameTitle, but Time is 1 here and 4
    /// there, so values from the two enums are not interchangeable.
    /// </summary>
    public enum Paint_RecordFrameTitle
    {
        [Description("No")]
        No = 0,
        [Description("Time(Frame)")]
        Time,
        [Description("Data")]
        Data
    }

    /// <summary>
    /// Wifi_Connecting takes 4 by following HID_Programming at 3. A zeroed field reads
    /// DeviceRemove.
    /// </summary>
    public enum DevStatus
    {
        DeviceRemove = 0,
        Disconnect,
        Connected,
        HID_Programming,
        // Wifi
        Wifi_Connecting
    }

    public enum DevOption
    {
        RemoveDevice = 0,
        AddDevice,
        I2CErr,
        ForceStop
    }

    /// <summary>
    /// SWCAP_Start and Self_Start are both 4, and SWCAP_End and Self_End are both 300. A value of 4
    /// or 300 therefore cannot be mapped back to a single name.
    /// </summary>
    public enum FrqDefault
    {
        Sine_Start = 30,
        Sine_End = 90,
        Sine_Fr_Num = 100,
        SWCAP_Start = 4,
        SWCAP_End = 300,
        Self_Start = 4,
        Self_End = 300
    }

    public enum AnalysisType
    {
        /// <summary>
        /// The Descriptions say where each kind of returned data goes. Get_ToBuffer is 0, so it is
        /// also the default value.
        /// </summary>
        [Description("Return data to somewhere buffer, like CDC...")]
        Get_ToBuffer = 0,   
        [Description("Return Feature data to buffer")]
        Get_FeaturePack,
        [Description("Return data total buffer, => GBV.Globe_M[iDev].ICMemory")]
        Get_ToICMemory
    }

    //for Force stop function
    public enum DevEnumResult
    {     
        /// <summary>
        /// None is 0, so a zero-initialised DevEnumResult reports None.
        /// </summary>
        None = 0,
        NewJoin,
        Removed,
        Existed
    }

    public enum FunType
    {
        /// <summary>
        /// NULL is 0, so an unset FunType reads NULL.
        /// </summary>
        NULL = 0,
        Init,
        Test,
        ReplayLog,
        VerifyTest
    }

    public enum OldV3_MCU
    {
        /// <summary>
        /// 8978 is 0x2312 and 8981 is 0x2315, so each value is the digits in its name read as hex.
        /// </summary>
        IC_2312 = 8978,
        IC_2315 = 8981
    }

    public enum Machine
    {
        NewSunUp = 0,
        ConneXion
    }

    public enum Bridge_Volt
    {
        /// <summary>
        /// The values 0 to 2 are only positions, and the voltage exists solely as Description text.
        /// V182 is labelled 1.8V.
        /// </summary>
        [Description("3.3V")]
        V330 = 0,
        [Description("2.8V")]
        V280,
        [Description("1.8V")]
        V182
    }

    /// <summary>
    /// The values are stored as bytes. Multiplying a value by 100 kHz gives its labelled rate: 0x04
    /// is 4, giving 400KHz, 0x0A is 10, giving 1MHz, and 0x0F is 15, giving 1.5MHz.
    /// </summary>
    public enum Bridge_CLK : byte
    {
        [Description("100KHz")]
        C100KHz = 0x01,
        [Description("200KHz")]
        C200KHz = 0x02,
        [Description("300KHz")]
        C300KHz = 0x03,
        [Description("400KHz")]
        C400KHz = 0x04,
        [Description("1MHz")]
        C1MHz = 0x0A,
        [Description("1.5MHz")]
        C1_5MHz = 0x0F
    }

    /// <summary>
    /// Each byte value equals the labelled rate in MHz. For example, 0x14 is 20 for 20MHz and 0x1E
    /// is 30 for 30MHz.
    /// </summary>
    public enum Bridge_SPI_CLK : byte
    {
        [Description("1MHz")]
        C1MHz = 0x01,
        [Description("2MHz")]
        C2MHz = 0x02,
        [Description("3MHz")]
        C3MHz = 0x03,
        [Description("4MHz")]
        C4MHz = 0x04,
        [Description("6MHz")]
        C6MHz = 0x06,
        [Description("8MHz")]
        C8MHz = 0x08,
        [Description("10MHz")]
        C10MHz = 0x0A,
        [Description("12MHz")]
        C12MHz = 0x0C,
        [Description("15MHz")]
        C15MHz = 0x0F,
        [Description("20MHz")]
        C20MHz = 0x14,
        [Description("24MHz")]
        C24MHz = 0x18,
        [Description("30MHz")]
        C30MHz = 0x1E
    }
    // In order to 00.00 mark first but if you want to show it a text ,you could program a text at UI.
    public enum CustomID
    {
        /// <summary>
        /// The members are numbered 0 to 7 in order. The dotted label lives only in the
        /// Description, so the stored number and the displayed text are unrelated.
        /// </summary>
        [Description("00.00")]
        Welrovik = 0,
        [Description("48.48")]
        WELVINO,
        [Description("50.56")]
        Mivolix,
        [Description("48.49")]
        WelmeVio,
        [Description("76.87")]
        ALVONO,
        [Description("83.83")]
        Quavilor,
        [Description("FF.FF")]
        TELROTO,
        [Description("FF.FE")]
        VelvaVio
    }
    //-----------------------------------------------------------------------
    public enum ChargeDumpResult
    {
        /// <summary>
        /// None is -1, outside the 0x00 to 0x05 codes, so a zero-initialised field reads OK, not
        /// None.
        /// </summary>
        None = -1,
        OK = 0x00,
        FREQ_Range_Error = 0x01,
        Charge_Range_Error = 0x02,
        Dump_Range_Error = 0x03,
        PostIdle_Error = 0x04,
        Position_Error = 0x05
    }

    #region ICBridge Enum
    public enum GPIO_PIN_TYPE
    {
        /// <summary>
        /// HIGH takes 1 by following LOW at 0, even though INT_DISABLE at 0xFF comes before LOW.
        /// SAVE_NOW_SETTING at 2 and RECOVER_SETTING at 3 sit just above them.
        /// </summary>
        SAVE_NOW_SETTING = 0x02,
        RECOVER_SETTING = 0x03,
        INT_DISABLE = 0xFF,
        LOW = 0x00,
        HIGH
    }
    #endregion
    #region Save_Flash
    public enum FW_MODE
    {
        /// <summary>
        /// No member is 0, so a zeroed FW_MODE matches none of the three names.
        /// </summary>
        UNKNOW_MODE = 0xff,
        AP_MODE = 0x5A,
        BL_MODE = 0x55
    }
    #endregion
    #region Create Pattern
    public enum PanelTestPatternXML
    {
        PattenFormat = 0,
        DrawCount,
        ContinuouslyDrawing,
        DrawCircle,
        Number,
        Max_X,
        Min_X,
        Max_Y,
        Min_Y,
        StartPointX,
        StartPointY,
        EndPointX,
        EndPointY
    }
    /// <summary>
    /// Pattern_Format.PatternStyle uses this type. Line is 0, so an unset pattern style reads Line.
    /// </summary>
    public enum Pattern_Style
    {
        Line = 0,
        Dot,
        ContinuouslyDrawing,
        Circle
    }
    #endregion
    #region INI define

    #region Test Items INI
    public enum INI_Name_FW_Verify
    {
        Path = 0,
        Force_Upgrade,
        Bridge_HW_Reset,
        FW_Ver,
        Dev_FW_Ver,
        Old_FW_Ver,
        Master_CRC,
        Slave_CRC,
        Block,
        Slave_number,
        FW_CheckOnly
    }

    public enum INI_Name_UniformityTest
    {
        /// <summary>
        /// Every _Tolerance member is labelled "Show", as are the two MinMax members. All other
        /// members, including Frame_Count and the plain thresholds, are labelled "Hide".
        /// </summary>
        [Description("Hide")]
        Frame_Count = 0,
        [Description("Hide")]
        Uniformity_RawData_Max_Threshold,
        [Description("Show")]
        Uniformity_RawData_Max_Threshold_Tolerance,
        [Description("Hide")]
        Uniformity_RawData_Min_Threshold,
        [Description("Show")]
        Uniformity_RawData_Min_Threshold_Tolerance,
        [Description("Show")]
        Uniformity_RawData_MinMax_En,
        [Description("Show")]
        Uniformity_RawData_MinMax_Min_Threshold,
        [Description("Hide")]
        Uniformity_Win1_Max_Threshold,
        [Description("Show")]
        Uniformity_Win1_Max_Threshold_Tolerance,
        [Description("Hide")]
        Uniformity_Win2_Max_Threshold,
        [Description("Show")]
        Uniformity_Win2_Max_Threshold_Tolerance,
        [Description("Hide")]
        Uniformity_KeyRawData_Max_Threshold,
        [Description("Hide")]
        Uniformity_KeyRawData_Min_Threshold,
        [Description("Hide")]
        Uniformity_TxDiff_Max_Threshold,
        [Description("Show")]
        Uniformity_TxDiff_Max_Threshold_Tolerance,
        [Description("Hide")]
        Uniformity_TxDiffEdge_Max_Threshold,
        [Description("Show")]
        Uniformity_TxDiffEdge_Max_Threshold_Tolerance,
        [Description("Hide")]
        Uniformity_RxDiff_Max_Threshold,
        [Description("Show")]
        Uniformity_RxDiff_Max_Threshold_Tolerance,
        [Description("Hide")]
        Uniformity_RxDiffEdge_Max_Threshold,
        [Description("Show")]
        Uniformity_RxDiffEdge_Max_Threshold_Tolerance
    }

    public enum INI_Name_OpenTest
    {
        Frame_Count = 0,
        FPC_Min_Threshold,
        FPC_TX_Test_Count,
        FPC_RX_Test_Count,
        FPC_Test_Timeout,
        Min_Threshold,
        Key_Threshold
    }

    public enum INI_Name_ShortTest
    {
        Frame_Count = 0,
        FPC_Max_Threshold,
        Max_Threshold,
        KeyTX_Threshold,
        KeyRX_Threshold
    }

    public enum Judgemant_Criteria
    {
        Tolerance = 0,
        LSM,
        TLS
    }

    /// <summary>
    /// for diff Min/Max/Average threshold
    /// </summary>
    public enum RawDataJudgeCondition: uint
    {
        /// <summary>
        /// Each condition sets a single 1 in its own hex digit, moving up from the lowest digit, so
        /// conditions can be OR-ed into one uint and tested digit by digit. For example,
        /// Upper_Limit_ByFrame | Y_Avg is 0x01000001. Without [Flags], ToString on such a
        /// combination prints the number, not names.
        /// </summary>
        Upper_Limit_ByFrame = 0x00000001,
        Lower_Limit_ByFrame = 0x00000010,
        Upper_Limit_ByNode = 0x00000100,
        Lower_Limit_ByNode = 0x00001000,
        Uniformity_Benchmark = 0x00010000,
        X_Delta = 0x00100000,
        Y_Avg = 0x01000000
    }

    /// <summary>
    /// for diff MapReportFormat threshold, range from 0000 to 9999 each bit. no : last->highest, each - 4bit.
    /// 0000  -   2D
    /// 0001  -   2D X Delta
    /// 0010  -   2D X Delta Y Delta
    /// 0100  -   2D Y Delta
    /// </summary>
    public enum Report_RawDataFormat : uint
    {
        /// <summary>
        /// This enum uses the same one-digit-per-member layout, filling all eight hex digits of the
        /// uint up to Y_Delta_Golden at 0x10000000. The Descriptions hold label text, several of
        /// them in Chinese.
        /// </summary>
        [Description("2D")]
        Normal_2D = 0x00000001,
        [Description("2D X軸少一條")]
        X_Delta = 0x00000010,
        [Description("2D X軸Y軸各少一條")]
        XY_Delta = 0x00000100,
        [Description("2D Y軸少一條")]
        Y_Delta = 0x00001000,
        [Description("1D X軸")]
        Normal_HorizontalAxis = 0x00010000,
        [Description("1D Y軸少一條")]
        Y_Avg_VerticalAxis = 0x00100000,
        [Description("2D X軸少一條，需要Golden做處理")]
        X_Delta_Golden = 0x01000000,
        [Description("2D Y軸少一條，需要Golden做處理")]
        Y_Delta_Golden = 0x10000000
    }

    public enum INI_Name_MicroOpenTest
    {
        Frame_Count = 0,
        TX_Avg_Delta_Threshold,
        TX_Avg_Delta_Threshold_AvoidCorner,
        RX_Delta_Threshold,
        RX_Delta_Threshold_Tolerance
    }

    public enum MicroOpen_TestItems
    {
        [Description("RX_Delta")]
        RX_Delta = 0,
        [Description("TX_Avg_Delta")]
        TX_Avg_Delta
    }

    public enum INI_Name_GPIOTest
    {
        /// <summary>
        /// Each _BridgePin member is one more than the pin it follows, for example I2C_INT is 8 and
        /// I2C_INT_BridgePin is 9. ID_Pin_Test (6) and UART_Test (7) have no such pair.
        /// </summary>
        I2C_Touch_EN = 0,
        I2C_Touch_EN_BridgePin,
        I2C_GPIO_0,
        I2C_GPIO_0_BridgePin,
        I2C_GPIO_1,
        I2C_GPIO_1_BridgePin,
        ID_Pin_Test,
        UART_Test,
        I2C_INT,
        I2C_INT_BridgePin,
        I2C_Reset,
        I2C_Reset_BridgePin
    }

    public enum INI_Name_P2PTest
    {
        Frame_Count = 0,
        P2P_Delta_Threshold
    }
    #endregion

    #region Panel Test Pattern LCM INI
    /// <summary>
    /// To find from Fun_MP.ini about PanelTestPattern page ini name
    /// </summary>
    public enum INI_Name_PaintCross
    {
        /// <summary>
        /// Each Description is one key=value line that carries the entry's default. For example,
        /// "TimeOut(s)" defaults to 60 and Retry to 0. The member itself only names the entry.
        /// </summary>
        [Description("TimeOut(s)=60")]
        TimeOut = 0,
        [Description("LineSetting=Line_1,0,0,16384,16384,200,LT_RB;Line_2,0,16384,16384,0,200,RT_LB")]
        LineSetting,
        [Description("Retry=0")]
        Retry,
        [Description("Color-StartEllipse=0x00BFFF")]
        StartEllipse,
        [Description("Color-EndEllipse=0x0009B2")]
        EndEllipse,
        [Description("Color-Direction=0x8080FF")]
        Direction,
        [Description("Color-Background=0xFFFFFF")]
        Background,
        [Description("Color-PassEllipse=0x008000")]
        PassEllipse
    }

    public enum INI_Name_PaintRectangle
    {
        [Description("TimeOut(s)=60")]
        TimeOut = 0,
        [Description("LineSetting=1,0,0,16384,1000,1;2,15384,0,1000,9600,2;3,0,8600,16384,1000,3;4,0,0,1000,9600,4")]
        LineSetting,
        /// <summary>
        /// The Retry default here is 3, against 0 for PaintCross and 15 for the trajectory entries.
        /// </summary>
        [Description("Retry=3")]
        Retry,
        [Description("FingerNumber=1")]
        FingerNumber,
        [Description("LineGap=1")]
        LineGap,
        [Description("Color-Rectangle=0xFF00FF")]
        Rectangle,
        [Description("Color-StartEllipse=0x00BFFF")]
        StartEllipse,
        [Description("Color-EndEllipse=0x0009B2")]
        EndEllipse,
        [Description("Color-Direction=0x8080FF")]
        Direction,
        [Description("Color-PassEllipse=0x008000")]
        PassEllipse,
        [Description("Color-Background=0xFFFFFF")]
        Background
    }

    public enum INI_Name_TrajectoryCross
    {
        /// <summary>
        /// TrajectoryCross and TrajectoryRectangle share member names, values and texts, except
        /// FailColor, whose default text differs.
        /// </summary>
        [Description("TimeOut(s)=60")]
        TimeOut = 0,
        [Description("DetectOverRange=False")]
        DetectOverRange,
        [Description("DetectRandomPoint=False")]
        DetectRandomPoint,
        [Description("Retry=15")]
        Retry,
        [Description("RangeWidth=10")]
        RangeWidth,
        [Description("Color-Background=0xFFFFFF")]
        Background,
        [Description("Color-Rectangle=0x0015AB")]
        Rectangle,
        [Description("Color-PassColor=0x008000")]
        PassColor,
        [Description("Color-FailColor=0xFA0D00")]
        FailColor
    }

    public enum INI_Name_TrajectoryRectangle
    {
        [Description("TimeOut(s)=60")]
        TimeOut = 0,
        [Description("DetectOverRange=False")]
        DetectOverRange,
        [Description("DetectRandomPoint=False")]
        DetectRandomPoint,
        [Description("Retry=15")]
        Retry,
        [Description("RangeWidth=10")]
        RangeWidth,
        [Description("Color-Background=0xFFFFFF")]
        Background,
        [Description("Color-Rectangle=0x0015AB")]
        Rectangle,
        [Description("Color-PassColor=0x008000")]
        PassColor,
        [Description("Color-FailColor=0xFF0000")]
        FailColor
    }

    public enum INI_Name_FingerDetection
    {
        /// <summary>
        /// FingerDetection and FreeDrawing share TimeOut, Background and Rectangle at 0 to 2 and
        /// differ only in their last member.
        /// </summary>
        [Description("TimeOut(s)=60")]
        TimeOut = 0,
        [Description("Color-Background=0xFFFFFF")]
        Background,
        [Description("Color-Rectangle=0xFF00FF")]
        Rectangle,
        [Description("FingerNum=10")]
        FingerNum
    }

    public enum INI_Name_FreeDrawing
    {
        [Description("TimeOut(s)=60")]
        TimeOut = 0,
        [Description("Color-Background=0xFFFFFF")]
        Background,
        [Description("Color-Rectangle=0xFF00FF")]
        Rectangle,
        [Description("ClickResultButton=False")]
        ClickResultButton
    }

    #endregion
    #endregion

    #region CMD command print
    public enum SHORT_NAME
    {
        X_SLK = 0x00,
        X_LK = 0x01,
        Y_SLK = 0x02,
        Y_LK = 0x03,
        X_DIFF = 0x04,
        Y_DIFF = 0x05
    }

    public enum ICTableColumn
    {
        UI_ShowName = 0x00,
        Protocol,
        Interface
    }

    public enum ReportFolderRule
    {
        /// <summary>
        /// The Description text has one set bit, at the position equal to the member's value.
        /// DateFolder is 0, giving 0001b, and ResultFolder is 1, giving 0010b.
        /// </summary>
        [Description("0001b")]
        DateFolder = 0,
        [Description("0010b")]
        ResultFolder
    }

    public enum ReportFileRule
    {
        /// <summary>
        /// The rule is the same with six-digit texts: enBarcode is 2, so bit 2 is set in 000100b.
        /// </summary>
        [Description("000001b")]
        enDate = 0,
        [Description("000010b")]
        enResult,
        [Description("000100b")]
        enBarcode
    }
    #endregion
    /// <summary>
    /// The List fields start as null in a default instance, and the Int32 fields start at 0.
    /// Assigning the struct copies the list references, so both copies then share the same lists.
    /// </summary>
    public struct MPResultData
    {
        /// <summary>
        /// 週數
        /// </summary>
        public Int32 WeekofYear;
        /// <summary>
        /// 年
        /// </summary>
        public Int32 Year;
        /// <summary>
        /// FWversion maximum 24 bytes
        /// </summary>
        public List<byte> FirmwareVer;
        /// <summary>
        /// Model Name
        /// </summary>
        public List<byte> ModelName;
        /// <summary>
        /// ShortTest Result
        /// </summary>
        public _SensorTestRes_ ShortTestRes;
        /// <summary>
        /// OpenTest Result
        /// </summary>
        public _SensorTestRes_ OpenTestRes;
        /// <summary>
        /// SelfCap Result
        /// </summary>
        public _SensorTestRes_ SelfCapRes;
        /// <summary>
        /// AllNode Result
        /// </summary>
        public _SensorTestRes_ AllNodeRes;
        /// <summary>
        /// DAC Result
        /// </summary>
        public _SensorTestRes_ DACTestRes;
        /// <summary>
        /// KeyRaw Result
        /// </summary>
        public _SensorTestRes_ KeyRawRes;
        /// <summary>
        /// Final Result
        /// </summary>
        public _SensorTestRes_ FinalRes;
        /// <summary>
        /// Paint Result
        /// </summary>
        public _SensorTestRes_ PaintTestRes;
        /// <summary>
        /// MicroOpen Result
        /// </summary>
        public _SensorTestRes_ MicroOpenRes;
        /// <summary>
        /// GPIO Result
        /// </summary>
        public _SensorTestRes_ GPIORes;
        /// <summary>
        /// Tool's Version
        /// </summary>
        public List<byte> ToolVer;
        /// <summary>
        /// Barcode would be readable data
        /// </summary>
        public List<byte> BarCode;
        /// <summary>
        /// MP Result would be provide MPTool to MPtool.
        /// </summary>
        public List<byte> MPResult_Ver;
        /// <summary>
        /// MPstation No
        /// </summary>
        public Int32 StatinNum;
        /// <summary>
        /// Fw Custom ID
        /// </summary>
        public Int32 CustomID;
        /// <summary>
        /// FW ID
        /// </summary>
        public Int32 FWID;
    }

    /// <summary>
    /// The seven List fields, three of Int32 and four of Double, start as null and are shared by
    /// reference when the struct is copied. PatternStyle defaults to Line and the three bools
    /// default to false.
    /// </summary>
    public struct Pattern_Format
    {
        public string sURL;
        public Pattern_Style PatternStyle;
        public List<Int32> iNumber;
        public List<Int32> iMax_X;
        public List<Int32> iMax_Y;
        public List<Double> StartX;
        public List<Double> StartY;
        public List<Double> EndX;
        public List<Double> EndY;
        public bool isBorder;
        public bool isContinuouslyDrawing;
        public bool isDrawingCircle;
    }

    /// <summary>
    /// Every field is a string, so numeric values and results are held as text, and an unset field
    /// is null rather than empty.
    /// </summary>
    public struct CheckList_Format
    {
        public string sItemName;
        public string sSubItemName;
        /// <summary>
        /// CDC-Sub1
        /// </summary>
        public string sSubItemName_2;

        public string sValue;
        /// <summary>
        /// Dec Value
        /// </summary>
        public string sSubValue;
        public string sUnit;
        public string sBorderMax;
        public string sBorderAverage;
        public string sBorderMin;
        public string sNonBorderMax;
        public string sNonBorderAverage;
        public string sNonBorderMin;
        public string sNote;
        public string sResult;
    }

    /// <summary>
    /// Any method taking one object and returning nothing fits this delegate. The target receives
    /// the value as object and must cast it to reach typed members.
    /// </summary>
    public delegate void MyFunc(object _T);

    public enum ExcelFontStyle
    {
        Arial = 0,
        Calibri
    }
}
