/*
 * Defines shared enumerations and plain data structs: bridge clock, SPI clock and voltage options,
 * power actions, command kinds, result codes, logging categories, bit masks and record headings.
 * Many members carry a System.ComponentModel Description attribute whose display text can be read
 * through reflection in place of the member name. Nothing here holds state or needs a call order.
 * Where members lack explicit numbers, their position fixes their value, so reordering or
 * inserting members changes every value stored or compared elsewhere.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace CommonExt
{
    public enum AnalysisType
    {
        [Description("Return data to somewhere buffer, like CDC...")]
        Get_ToBuffer = 0,

        [Description("Return Feature data to buffer")]
        Get_FeaturePack = 1,

        [Description("Return data total buffer, => GBV.Globe_M[iDev].ICMemory")]
        Get_ToICMemory = 2,

        [Description("Store the bytes at the given indexes into the named variables")]
        ForSpecific = 3,
        /// <summary>
        /// Takes the implicit value 4, one past ForSpecific = 3, and its Description repeats the
        /// member name.
        /// </summary>
        [System.ComponentModel.Description("WithoutCheckData_WithSinglePacketSize")]
        WithoutCheckData_WithSinglePacketSize,
    }

    /// <summary>
    /// MrvlUsb 儀器時鐘頻率
    /// </summary>
    public enum Bridge_CLK : byte
    {
        /// <summary>
        /// Value times 100 kHz gives the clock: 0x01 is 100 kHz, 0x04 is 400 kHz, 0x0A (10) is 1
        /// MHz and 0x0F (15) is 1.5 MHz.
        /// </summary>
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
        C1_5MHz = 0x0F,
    }
    /// <summary>
    /// The byte value equals the SPI clock in MHz.
    /// </summary>
    public enum Bridge_SPI_CLK : byte
    {
        [Description("1MHz")]
        C1MHz = 1,

        [Description("2MHz")]
        C2MHz = 2,

        [Description("3MHz")]
        C3MHz = 3,

        [Description("4MHz")]
        C4MHz = 4,

        /// <summary>
        /// Values skip 5, 7, 9 and others, so casting an unlisted byte such as 5 yields a valid but
        /// unnamed enum value.
        /// </summary>
        [Description("6MHz")]
        C6MHz = 6,

        [Description("8MHz")]
        C8MHz = 8,

        [Description("10MHz")]
        C10MHz = 10,

        [Description("12MHz")]
        C12MHz = 12,

        [Description("15MHz")]
        C15MHz = 15,

        [Description("20MHz")]
        C20MHz = 20,

        [Description("24MHz")]
        C24MHz = 24,

        [Description("30MHz")]
        C30MHz = 30
    }
    /// <summary>
    /// As a struct its default has a null strReport_ID and both buffer sizes at zero until filled.
    /// </summary>
    public struct DEV_FEATURE_DESCRIPT
    {
        public string strReport_ID;
        public int I2C_Buff_Size;
        public int HID_Buff_Size;
    }
    /// <summary>
    /// MrvlUsb 儀器電壓選項
    /// </summary>
    public enum Bridge_Volt
    {
        /// <summary>
        /// The numbers are option indexes 0 to 2, not voltages, so the Description is the only
        /// place the voltage appears.
        /// </summary>
        [Description("3.3V")]
        V330 = 0,

        [Description("2.8V")]
        V280 = 1,

        [Description("1.8V")]
        V182 = 2,
    }
    /// <summary>
    /// _On, _Off and _Reset are fixed at 0 to 2, and Power_Cycle and ON_OFF continue implicitly as
    /// 3 and 4.
    /// </summary>
    public enum Bridge
    {
        _On = 0,
        _Off = 1,
        _Reset = 2,
        Power_Cycle,
        ON_OFF,
    }

    /// <summary>
    /// C model DMSG TYPE
    /// </summary>
    public enum C_MODEL_DMSG_TYPE : uint
    {
        /// <summary>
        /// Each member is a distinct single bit: touch uses bits 0 to 10 and pen uses bits 11 to
        /// 21, so members can be OR-ed into one uint mask, for example TOUCH_ALGO | PEN_ALGO =
        /// 0x00000801. The enum has no [Flags], so ToString on such a combination prints the number
        /// rather than member names.
        /// </summary>
        [Description("TOUCH:Touch Algo")]
        TOUCH_ALGO = 0x00000001,
        [Description("TOUCH:B'51")]
        TOUCH_BYTE_51 = 0x00000002,
        [Description("TOUCH:B'52")]
        TOUCH_BYTE_52 = 0x00000004,
        [Description("TOUCH:B'53")]
        TOUCH_BYTE_53 = 0x00000008,
        [Description("TOUCH:B'54")]
        TOUCH_BYTE_54 = 0x00000010,
        [Description("TOUCH:B'55")]
        TOUCH_BYTE_55 = 0x00000020,
        [Description("TOUCH:B'56")]
        TOUCH_BYTE_56 = 0x00000040,
        [Description("TOUCH:B'57")]
        TOUCH_BYTE_57 = 0x00000080,
        [Description("TOUCH:B'58")]
        TOUCH_BYTE_58 = 0x00000100,
        [Description("TOUCH:B'59")]
        TOUCH_BYTE_59 = 0x00000200,
        [Description("TOUCH:B'60")]
        TOUCH_BYTE_60 = 0x00000400,

        [Description("PEN:Pen Algo")]
        PEN_ALGO = 0x00000800,
        [Description("PEN:B'51")]
        PEN_BYTE_51 = 0x00001000,
        [Description("PEN:B'52")]
        PEN_BYTE_52 = 0x00002000,
        [Description("PEN:B'53")]
        PEN_BYTE_53 = 0x00004000,
        [Description("PEN:B'54")]
        PEN_BYTE_54 = 0x00008000,
        [Description("PEN:B'55")]
        PEN_BYTE_55 = 0x00010000,
        [Description("PEN:B'56")]
        PEN_BYTE_56 = 0x00020000,
        [Description("PEN:B'57")]
        PEN_BYTE_57 = 0x00040000,
        [Description("PEN:B'58")]
        PEN_BYTE_58 = 0x00080000,
        [Description("PEN:B'59")]
        PEN_BYTE_59 = 0x00100000,
        [Description("PEN:B'60")]
        PEN_BYTE_60 = 0x00200000,
    }

    /// <summary>
    /// Report_Rate is the only member and equals 0, which is also this enum's default value.
    /// </summary>
    public enum C_MODEL_DATA_INFO
    {
        [Description("Report Rate:0")]
        Report_Rate = 0,
    }

    /// <summary>
    /// Send is fixed at 0 and every later member counts up from it: Read is 1, SendAC is 5,
    /// ReadFeature is 6, and GetBuffer ends at 20.
    /// </summary>
    public enum CMD_Type
    {
        /// <summary>
        /// 只寫命令不回報
        /// </summary>
        Send = 0,

        /// <summary>
        /// 查詢結果，旗標先做同步讀寫 _Flag[Idx]，Width:[Idx+1]
        /// </summary>
        Read,

        /// <summary>
        /// 查詢結果來自別的旗標，_Flag[Idx], _Flag[res_Idx]
        /// </summary>
        InterruptIn,

        /// <summary>
        /// 透過Id_Length與Fea.Idx(此數值會改變)，作為Get_Feature參數來取得結果
        /// </summary>
        LongPkt,

        /// <summary>
        /// 工安措施，不同Protocol做延遲
        /// </summary>
        Sleep,

        /// <summary>
        /// 客戶特殊處理，I2C的斜線要改，但命令要保持與原本的檔案一致
        /// </summary>
        SendAC,

        /// <summary>
        /// These take implicit values after SendAC, so inserting a member earlier shifts all
        /// of them.
        /// </summary>
        ReadFeature,
        SendMulti,
        MultiInterruptIn,
        MultiCommand,
        Check,
        PacketInfo,
        Read_Back,
        WAIT_INT,
        WAIT_ACK,
        script_WaitQuery,
        script_HID_waitAPK_GetData,
        RecordData,
        WT_ListenDataIn_STR,
        WaitINT_Even_STR,
        GetBuffer,
    }
    /// <summary>
    /// default(ChargeCurveResult) is OK (0), not None (-1), so a field that is never assigned reads
    /// as a pass.
    /// </summary>
    public enum ChargeCurveResult
    {
        None = -1,
        OK = 0,

        /// <summary>
        /// These follow OK, so FREQ_Range_Error = 1 up to Position_Error = 5.
        /// </summary>
        FREQ_Range_Error,
        Charge_Range_Error,
        Dump_Range_Error,
        PostIdle_Error,
        Position_Error,
        /// <summary>
        /// ParamError follows Position_Error and takes 6.
        /// </summary>
        ParamError,
    }
    /// <summary>
    /// Welrovik is fixed at 0 and the others count up, so the sixteen described members take 0 to
    /// 15.
    /// </summary>
    public enum CustomID
    {
        [Description("00.00")]
        Welrovik = 0x00,
        /// <summary>
        /// Implicit values continue from 0, so order defines the numbers; the Description holds the
        /// code text. ALVONO and DranoVan share "4C.57", so a lookup by description is ambiguous.
        /// </summary>
        [Description("30.30")]
        WELVINO,
        [Description("29.37")]
        BRIVERIA,
        [Description("32.38")]
        Mivolix,
        [Description("30.31")]
        WelmeVio,
        [Description("4C.57")]
        ALVONO,
        [Description("53.53")]
        Quavilor,
        [Description("FF.FF")]
        TELROTO,
        [Description("FF.FE")]
        VelvaVio,
        [Description("FF.FD")]
        TES,
        [Description("FF.FC")]
        SelmeNia,
        [Description("FF.FB")]
        Lorvolin,
        [Description("4F.33")]
        JALLANOR_Display,
        [Description("35.35")]
        Bralebex,
        [Description("44.45")]
        DE,
        [Description("4C.57")]
        DranoVan,
        /// <summary>
        /// Unknown has no Description and takes 16, one past the last described member.
        /// </summary>
        Unknown
    }
    /// <summary>
    /// Values run 0 to 11 in declaration order. For several members the Description text differs
    /// from the name, for example Time shows as "Time(Frame)" and Key_Data as "Key Data".
    /// </summary>
    public enum CDC_RecordFrameTitle
    {
        [Description("No")]
        No,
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
    /// Several names share a value, e.g. _6Bytes and I2C_6Bytes_NotIncludeReportID are both 6, so
    /// converting the value back gives only one of the names.
    /// </summary>
    public enum CDC_Magic_Num
    {
        ReportIDSz = 1,
        HeaderSz = 5,
        /// <summary>
        /// CheckSumSz shares 1 with ReportIDSz, so looking up the name for 1 cannot tell those two
        /// apart either.
        /// </summary>
        CheckSumSz = 1,
        _6Bytes = 6,
        I2C_6Bytes_NotIncludeReportID = 6
    }
    /// <summary>
    /// Each member is one bit of a byte. Combining members such as _0 | _3 gives 0x09, and with
    /// [Flags] ToString prints "_0, _3".
    /// </summary>
    [Flags]
    public enum BIT
    {
        _0 = 0x01,
        _1 = 0x02,
        _2 = 0x04,
        _3 = 0x08,
        _4 = 0x10,
        _5 = 0x20,
        _6 = 0x40,
        _7 = 0x80,
    };

    /// <summary>
    /// None sits between Error and Dbg, so its value is 3 and ordering by value does not follow
    /// severity.
    /// </summary>
    public enum ConsoleLogType
    {
        /// <summary>
        /// Msg is 0 and the rest count up. Names differing only in case are separate values:
        /// LOGFILE is 10 and LogFile 13, Log is 15 and LOG 20.
        /// </summary>
        Msg,
        Warning,
        Error,
        None,
        Dbg,
        LogHex,
        ERR_MSG,
        SystemInfo,
        MUST_SHOW,
        Normal,
        LOGFILE,
        Title,
        ErrorMsg,
        LogFile,
        Both,
        Log,
        Test,
        Mark,
        Run,
        SPEC,
        LOG,
        General,
        PASS,
        FAIL,
        ConsoleLogType2,
        ConsoleMsg,
        Result,
    };

    /// <summary>
    /// C Csv 每個Items Format，轉置第一行必須是Header Name，第二行false/true,
    /// 第三行開始是內容，該View Format也是第一個Columns。
    /// </summary>
    public struct CheckList_Format
    {
        /// <summary>
        /// Every field is a string that defaults to null, not empty, in a new or default instance.
        /// </summary>
        public string sItemName;
        public string sSubItemName;
        public string sSubItemName_2;
        public string sValue;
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
        public string sBorderPassRate;
        public string sNonBorderPassRate;
    }
}
