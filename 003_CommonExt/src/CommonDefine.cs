using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System;
namespace CommonExt
{
    /// <summary>
    /// Several members share one Description (HID and HID_BL are both "HID"; I2C, I2C_BL and
    /// USB_BRIDGE are all "I2C"), so the text cannot be mapped back to a single member. Compare the
    /// members themselves when the exact link matters.
    /// </summary>
    public enum DEV_INTERFACE_TYPE
    {
        [Description("DEF")]         DEF     = 0x00,
        [Description("HID")]         HID     = 0x01,
        [Description("HID")]         HID_BL  = 0x02,
        [Description("I2C")]         I2C     = 0x03,
        [Description("I2C")]         I2C_BL  = 0x04,
        [Description("I2C")]         USB_BRIDGE     = 0x05,
        [Description("WIFI")]        WIFI_I2C = 0x06,
        [Description("WIFI")]        WIFI_HID = 0x07,
    }

    public enum ICTableColumn
    {
        UI_ShowName = 0,
        Protocol = 1,
        Interface = 2,
    }

    /// <summary>
    /// The layout is one Guid followed by one uint. Keep the field order and types if this struct
    /// is passed to native code.
    /// </summary>
    public struct DEV_PROP_KEY
    {
        public Guid fmtid;
        public uint pid;
    }

    public enum DataDirect
    {
        _Set = 0,
        _Get = 1,
    }

    public enum DataDisplayMode
    {
        ListMode = 0,
        FullScreen = 1,
    }

    public delegate void DelFunc_UpdateRichTextBox(string msg, Color color);

    public delegate void ModeSelectFun(enPROTOCOL _protocol);

    public delegate void MyFunc(object _T);
   
    public enum DevOption
    {
        RemoveDevice = 0,
        AddDevice = 1,
        I2CErr = 2,
        ForceStop = 3,
    }

    public struct DeviceAttr
    {
       public string SPDRP_HARDWAREID;
       public string SPDRP_LOCATION_INFORMATION;
    }

    public struct HostControllerInfo
    {
        public string HcdDriverKeyName;
        public string Name;
        public string PNPDeviceID;
    };

    /// <summary>
    /// Master is 0xFF and Slave is 0x00, so the default value of a DevObject field is Slave, not
    /// Master.
    /// </summary>
    public enum DevObject
    {
        Master = 0xFF,
        Slave = 0x00,
    }

    public enum DevEnumResult
    {
        None = 0,
        NewJoin = 1,
        Removed = 2,
        Existed = 3,
    }

    /// <summary>
    /// Members after Normal take implicit values 1, 2 and 3. Inserting a member shifts every value
    /// that follows it.
    /// </summary>
    public enum RotationType
    {
        Normal = 0,
        Left,
        Right,
        UpsideDown,
    }

    public enum DevStatus
    {
        DeviceRemove = 0,
        Disconnect = 1,
        Connected = 2,
        HID_Programming = 3,
        Wifi_Connecting = 4,
    }

    public enum ExcelFontStyle
    {
        Arial = 0,
        Calibri = 1,
    }

    /// <summary>
    /// Each Description holds "I2C:n,HID:m". Split on ',' and then on ':' to read the pair. A 0 on
    /// one side pairs with the other side's value for that report ID.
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

    /// <summary>
    /// The settings-key enums below count up from 0 in declaration order. Any stored or indexed use
    /// of these numbers depends on that order staying fixed.
    /// </summary>
    public enum INI_Name_MicroOpenTest
    {
        Frame_Count = 0,
        TX_Avg_Delta_Threshold = 1,
        TX_Avg_Delta_Threshold_AvoidCorner = 2,
        RX_Delta_Threshold = 3,
        RX_Delta_Threshold_Tolerance = 4,
    }

    public enum INI_Name_SRAMBist
    {
        Return_Value = 0,
    }

    public enum INI_Name_PowerTest
    {
        VDD33_LVD_Level_Sel = 0,
        VDD33_LVD_Flag_BitMask = 1,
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
        INT_DISABLE = 0xFF,
        LOW = 0x00,
        HIGH = 0x01,
        SAVE_NOW_SETTING = 0x02,
        RECOVER_SETTING = 0x03,
    }   

    /// <summary>
    /// In these enums each Description is a complete "Key=Default" entry, for example
    /// "TimeOut(s)=60". The text before '=' is the key, including any unit suffix such as "(s)",
    /// and the text after it is the default value.
    /// </summary>
    public enum INI_Name_FingerDetection
    {
        [Description("TimeOut(s)=60")]                 TimeOut = 0,
        [Description("Color-Background=0xFFFFFF")]     Background = 1,
        [Description("Color-Rectangle=0xFF00FF")]      Rectangle = 2,
        [Description("FingerNum=10")]                  FingerNum = 3,
        [Description("CountDown(s)=0")]                CountDown = 4,
    }   

    public enum INI_Name_PaintRectangle
    {
        [Description("TimeOut(s)=60")]                              TimeOut = 0,
        /// <summary>
        /// The default holds four entries separated by ';'. Each entry has six comma-separated
        /// fields. Changing how many fields an entry has changes what a split-based reader
        /// receives.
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
    }

    public enum INI_Name_FreeDrawing
    {
        [Description("TimeOut(s)=60")]                  TimeOut = 0,
        [Description("Color-Background=0xFFFFFF")]      Background = 1,
        [Description("Color-Rectangle=0xFF00FF")]       Rectangle = 2,
        [Description("ClickResultButton=False")]        ClickResultButton = 3,
    }

    public enum INI_Name_PaintKey
    {
        [Description("TimeOut(s)=60")]                              TimeOut = 0,
        [Description("Key_Scale=4")]                                Key_Scale = 1,
        [Description("Color-Background=0xFFFFFF")]                  Background = 2,
        [Description("Color-TestKey=0xFFFF00")]                   TestKey = 3,
        [Description("Color-TouchKey=0xFFFF00")]                   TouchKey = 4,
        [Description("Color-PassKey=0xFFFF00")]                   PassKey = 5,
    }

    public enum INI_Name_PaintCross
    {
        [Description("TimeOut(s)=60")]                              TimeOut = 0,
        /// <summary>
        /// Each ';'-separated entry here has seven fields. The first is a name such as Line_1 and
        /// the last is a tag such as LT_RB, so this format differs from the six-field LineSetting
        /// of PaintRectangle.
        /// </summary>
        [Description("LineSetting=Line_1,0,0,16384,16384,200,LT_RB;Line_2,0,16384,16384,0,200,RT_LB")]      LineSetting = 1,
        [Description("Retry=0")] Retry = 2,
        [Description("Color-StartEllipse=0x00BFFF")] StartEllipse = 3,
        [Description("Color-EndEllipse=0x0009B2")] EndEllipse = 4,
        [Description("Color-Direction=0x8080FF")] Direction = 5,
        [Description("Color-Background=0xFFFFFF")] Background = 6,
        [Description("Color-PassEllipse=0x008000")] PassEllipse = 7,
        [Description("RangeWidth=5")] RangeWidth = 8,
    }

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
        /// <summary>
        /// FailColor defaults to 0xFF0000 here but to 0xFA0D00 for TrajectoryCross, so the two
        /// items do not share this default.
        /// </summary>
        [Description("Color-FailColor=0xFF0000")]                   FailColor = 8,
        [Description("CornerReliability=Exact")]                   CornerReliability = 9,
    }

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
    }
	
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
    }

    public enum INI_Name_FW_Fixed
    {
        Enable = 0,
        Path = 1,
        FW_Ver = 2,
        Master_CRC = 3,
        Slave_CRC = 4,
    }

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

    public enum INI_Name_CurrentTest
    {
        SamplingTime = 0,
        TestCounts = 1,
        Threshold = 2,
    }

    public enum INI_Name_OpenTest
    {
        Frame_Count = 0,
        FPC_Min_Threshold = 1,
        FPC_TX_Test_Count = 2,
        FPC_RX_Test_Count = 3,
        FPC_Test_Timeout = 4,
        Min_Threshold = 5,
        Key_Threshold = 6,
    }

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
    }

    public enum INI_Name_P2PTest
    {
        Frame_Count = 0,
        P2P_Delta_Threshold = 1,
        P2P_Type = 2,
    }

    /// <summary>
    /// "Show" and "Hide" mark each key's visibility. Every *_Tolerance key is "Show", while most
    /// base thresholds it relates to are "Hide".
    /// </summary>
    public enum INI_Name_UniformityTest
    {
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

    /// <summary>
    /// The Description is a bit string (0001b, 0010b, 0011b) while the value is 0, 1 or 2. Both, at
    /// 0x2, has the bit string 0011b, which combines the two bits of the other members. Code that
    /// tests bits must read the Description, not the value.
    /// </summary>
    public enum HEX
    {
        [Description("0001b")]      APCode = 0x0,
        [Description("0010b")]      DataCode = 0x1,
        [Description("0011b")]      Both = 0x2,
    }

    /// <summary>
    /// As with HEX, the value is an index and the Description holds a single-bit string.
    /// </summary>
    public enum ReportFolderRule
    {
        [Description("0001b")]      DateFolder = 0x0,
        [Description("0010b")]      ResultFolder = 0x1,
    }

    /// <summary>
    /// Each Description sets one bit (000001b to 001000b) while the values run 0 to 3. A combined
    /// file-name rule has to be built from the Description bits.
    /// </summary>
    public enum ReportFileRule
    {
        [Description("000001b")]     enDate = 0x0,
        [Description("000010b")]     enResult = 0x1,
        [Description("000100b")]     enBarcode = 0x2,
        [Description("001000b")]     enUID = 0x3,
    }

    /// <summary>
    /// Values are implicit (MODULE = 0 up to VERIFY_TEST = 5), and each Description is the mode's
    /// display text.
    /// </summary>
    public enum SensorTestStation
    {
        [Description("Module_Mode")]     MODULE = 0,
        [Description("FPC_Mode")]        FPC,
        [Description("AutoGen_Mode")]    AUTOGEN,
        [Description("Report_Mode")]     REPORT,
        [Description("Stress_Test")]     STRESS_TEST,
        [Description("Verify_Test")]     VERIFY_TEST,
    }

    public enum MicroOpen_TestItems
    {
        [Description("RX_Delta")]       RX_Delta = 0,
        [Description("TX_Avg_Delta")]   TX_Avg_Delta,
    }

    public enum Judgemant_Criteria
    {
        Tolerance = 0,
        LSM,
        TLS,
    }

    public enum ScreenList
    {
        Keep_aspect_ratio = 0,
        Fill_Form = 1,
    }

    public enum Head_0XA
    {
        BridgeW_0xA1 = 0xA1,
        BridgeR_0xA2 = 0xA2,
        IC_0xA3 = 0xA3,
        BridgeLong_0xA4 = 0xA4,
    }

    /// <summary>
    /// Members count from 0 in order. Long_Packet matches Packet and adds R_2 after R_1, so
    /// existing positions stay the same in both.
    /// </summary>
    public enum Packet
    {
        Report_ID = 0,
        IC_Header,
        CMD,
        R_1,
    }

    public enum Long_Packet
    {
        Report_ID = 0,
        IC_Header,
        CMD,
        R_1,
        R_2,
    }

    /// <summary>
    /// Each member's value is its own size, so casting it to int gives the size directly; for
    /// example, PacketSz_64_ gives 64.
    /// </summary>
    public enum PacketSz
    {
        PacketSz_32_ = 32,
        PacketSz_60_ = 60,
        PacketSz_64_ = 64,
        PacketSz_256_ = 256,
        PacketSz_1024_ = 1024,
        PacketSz_2048_ = 2048,
        PacketSz_4096_ = 4096,
    }

    public enum MCU_Type
    {
        LEGO = 0,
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
        public PointType pointType;
        public ThirdPartyTools.PointD location;
        public Point Machinelocation;
        public int iMaxX;
        public int iMaxY;
    };

    /// <summary>
    /// Values are 0, 1 and 3, and 2 is unused. A cast from an int read elsewhere may give an
    /// undefined PointType.
    /// </summary>
    public enum PointType
    {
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
    }

    public enum Pattern_Style
    {
        Line,
        Dot,
        ContinuouslyDrawing,
        Circle,
    }

    /// <summary>
    /// This struct holds List references. A default instance has them all null, and a copy shares
    /// the same lists with the original, so adding an item through one copy is visible through the
    /// other.
    /// </summary>
    public struct Pattern_Format
    {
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

    /// <summary>
    /// Members after Machine take implicit values. Inserting a key in the middle renumbers every
    /// later key.
    /// </summary>
    public enum SettingXML
    {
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

    /// <summary>
    /// Unknown is 0xFF rather than 0, so a zero-initialized FW_MODE field matches no declared
    /// member.
    /// </summary>
    public enum FW_MODE
    {
        UNKNOW_MODE = 0xFF,
        AP_MODE = 0x5A,
        BL_MODE = 0x55,
    }

    /// <summary>
    /// The arrays and dictionaries start out null in a default frame. Copying the struct shares
    /// them rather than duplicating their contents.
    /// </summary>
    public struct PLAYBAR_FRAME_STRUCT
    {
        public int FrameNo;
        public double FrameTime;
        public int[,] AA_Mutual;
        public int[] AA_Self_X;
        public int[] AA_Self_Y;
        public int[] Key_Mutual;
        public int[] Key_Self_X;
        public int[] Key_Self_Y;

        public Dictionary<SHORT_NAME, SHORT_STRUCT> Record_ShortData;
        public Dictionary<enPenCDC, List<short>> Record_PenData;
        public byte[] Record_PaintData;
    }

    public enum SHORT_NAME
    {
        X_SLK = 0,
        X_LK,
        Y_SLK,
        Y_LK,
        X_DIFF,
        Y_DIFF,
        TX_SHORT_VALUE,
        TX_SHORT_RATIO,
        RX_SHORT_VALUE,
        RX_SHORT_RATIO,
    }

    /// <summary>
    /// ListArray starts out null, and struct copies share the same list.
    /// </summary>
    public struct SHORT_STRUCT
    {
        public List<int> ListArray;
        public double ResistancePara;
        public double VrefL;
    }

    /// <summary>
    /// Each flag occupies its own hex digit (0x1, 0x10, 0x100, and so on), so the flags do not
    /// overlap and can be combined with '|' and tested with '&amp;'. The values are not consecutive
    /// bits.
    /// </summary>
    public enum Report_RawDataFormat : uint
    {
        [Description("2D")]      Normal_2D = 0x00000001,       
        [Description("2D X軸少一條")]      X_Delta = 0x00000010,         
        [Description("2D X軸Y軸各少一條")]     XY_Delta = 0x00000100,       
        [Description("2D Y軸少一條")]     Y_Delta = 0x00001000,       
        [Description("1D X軸")]      Normal_HorizontalAxis = 0x00010000,
        [Description("1D Y軸少一條")]     Y_Avg_VerticalAxis = 0x00100000,      
        [Description("2D X軸少一條，需要Golden做處理")]    X_Delta_Golden = 0x01000000,      
        [Description("2D Y軸少一條，需要Golden做處理")]    Y_Delta_Golden = 0x10000000,  
    }

    /// <summary>
    /// The flags follow the same one-hex-digit-per-flag layout as Report_RawDataFormat. X_Delta
    /// here is 0x00100000, not the 0x10 it has there, so do not cast between the two enums.
    /// </summary>
    public enum RawDataJudgeCondition : uint
     {
        Upper_Limit_ByFrame = 0x00000001,
        Lower_Limit_ByFrame = 0x00000010,
        Upper_Limit_ByNode = 0x00000100,
        Lower_Limit_ByNode = 0x00001000,
        Uniformity_Benchmark = 0x00010000,
        X_Delta = 0x00100000,
        Y_Avg = 0x01000000,
    }
    #endregion

    #region V6 Item
    public enum OldV3_MCU
    {
        ILI2312 = 0x2312,
        ILI2315 = 0x2315,
    }

    public enum MPResult_SRAMBist
    {
        [Description("Return_Value")]       Return_Value = 0,
    }

    public enum MPResult_PowerTest
    {
        [Description("VDD33_LVD_Level_Sel")]       VDD33_Low_Voltage_Detect_Sel = 0,
        [Description("VDD33_LVD_Flag")]            VDD33_Low_Voltage_Detect_Flag = 1,
    }

    public enum FileIdx
    {
        CDC_File,
        Painting_1,
        Painting_2,
    }

    public enum FunType
    {
        NULL = 0,
        Init,
        Test,
        ReplayLog,
        VerifyTest,
    }

    public enum Machine
    {
        NewSunUp = 0,
        ConneXion,
    }
    #endregion

    #region MP_Result
    /// <summary>
    /// The List&lt;Byte&gt; fields are null in a default instance, and a copy of the struct shares
    /// them with the original.
    /// </summary>
    public struct MPResultData
    {
        public int WeekofYear;
        public int Year;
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

    /// <summary>
    /// According to the comments, Sine values are in units of 0.1 MHz: Sine_Start 30 means 3.0 MHz
    /// and Sine_End 90 means 9.0 MHz. Sine_Fr_Num is a count of scans, not a frequency.
    /// </summary>
    public enum FrqDefault
    {
        Sine_Start = 30,    //3.0MHz
        Sine_End = 90,      //9.0MHz
        Sine_Fr_Num = 100,   //scan 100 time

        /// <summary>
        /// Per its comment, SWCAP_Start 4 means 0.4 MHz, which uses the same 0.1 MHz unit.
        /// </summary>
        SWCAP_Start = 4,    //0.4MHz
        SWCAP_End = 300,    //3.0MHz

        /// <summary>
        /// Self_Start has the same value as SWCAP_Start. Because both are enum members with value
        /// 4, converting 4 back to a FrqDefault name may return either one.
        /// </summary>
        Self_Start = 4,     //0.4MHz
        Self_End = 300,     //3.0MHz
    }

    public enum NoiseFrq_V6
    {
        Sine_Start = 0,
    }
}
