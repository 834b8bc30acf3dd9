/*
 * Declares shared enumerations and two plain data structs that hold no logic of their own. The
 * largest enumeration, TestItemNameDefine, tags each member with a Description string made of
 * three colon-separated fields, so code elsewhere can read either the member, its number or its
 * text. The other enums and structs only fix names, numeric values and field layouts. Because most
 * enum values are implicit, their numbers depend on declaration order, so inserting or reordering
 * members changes the value of every member that follows.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CSharp_PlayBar;


namespace CommonExt
{
    /// <summary>
    /// Backed by int, with Exact fixed at 0 and Generally following at 1.
    /// </summary>
    public enum TestReliability
    {
        Exact = 0, //Testitem ->
        Generally,
    }

    /// <summary>
    /// 工具測試項目定義，只有在途中有標記的項目會被使用，連動EXCEL中Testitem
    /// </summary>
    public enum TestItemNameDefine
    {
        /// <summary>
        /// Numbering starts at 0 here and each later member adds one, so enPanel_Info is 1,
        /// enShortTest is 5, enFWFixed is 14 and UPDATE_PROGRESS is 15. Adding a member above any
        /// point shifts every value below it, which matters wherever these values are stored or
        /// compared as integers.
        /// </summary>
        [Description("ITEM_NAME:FW_Verify:tpUpgrade")] enUpgrade = 0,
        /// <summary>
        /// Every Description has the form ITEM_NAME:middle:last. The middle field need not equal
        /// the member name: here it is IC_Verify for enPanel_Info, and for enUpgrade it is
        /// FW_Verify. A lookup by name and a lookup by description text can therefore give
        /// different results.
        /// </summary>
        [Description("ITEM_NAME:IC_Verify:tpPanel_Info")] enPanel_Info,
        [Description("ITEM_NAME:GPIO_Test:tpGpio_Test")] enGpio_Test,
        /// <summary>
        /// For this member the third field is the text NULL instead of a tp-prefixed value, as it
        /// also is for enFrequencyScan and for every member from UPDATE_PROGRESS onward.
        /// </summary>
        [Description("ITEM_NAME:ChargeCurve_Test:NULL")] enChargeCurveTest,
        [Description("ITEM_NAME:FrequencyScan:NULL")] enFrequencyScan,
        [Description("ITEM_NAME:Short_Test:tpShortTest")] enShortTest,
        [Description("ITEM_NAME:Open_Test:tpOpenTest")] enOpenTest,
        [Description("ITEM_NAME:Uniformity_Test:tpUniformityTest")] enUniformityTest,
        [Description("ITEM_NAME:P2P_Test:tpP2PTest")] enP2PTest,
        [Description("ITEM_NAME:MicroOpen_Test:tpMicroOpen")] enMicroOpenTest,
        [Description("ITEM_NAME:Power_Test:tpPower_Test")] enPowerTest,
        [Description("ITEM_NAME:Current_Test:tpCurrent_Test")] enCurrentTest,
        [Description("ITEM_NAME:Drawing_Test:tpPaintingTest")] enPaintingTest,
        [Description("ITEM_NAME:SRAM_Test:tpSRAM_Test")] enSRAMTest,
        [Description("ITEM_NAME:FW_Fixed:tpFW_Fixed")] enFWFixed,
        /// <summary>
        /// From here on the attribute is written with its full namespace. It is the same
        /// DescriptionAttribute as the short form above, because System.ComponentModel is already
        /// imported.
        /// </summary>
        [System.ComponentModel.Description("ITEM_NAME:UPDATE_PROGRESS:NULL")]
        UPDATE_PROGRESS,
        [System.ComponentModel.Description("ITEM_NAME:enum_InfoData_Version1:NULL")]
        enum_InfoData_Version1,
        [System.ComponentModel.Description("ITEM_NAME:enum_Null:NULL")]
        enum_Null,
        [System.ComponentModel.Description("ITEM_NAME:FirmwareUpgrade:NULL")]
        FirmwareUpgrade,
        [System.ComponentModel.Description("ITEM_NAME:Fw_Upgrade:NULL")]
        Fw_Upgrade,
        [System.ComponentModel.Description("ITEM_NAME:Remote_Upgrade:NULL")]
        Remote_Upgrade,
        [System.ComponentModel.Description("ITEM_NAME:ST_POWER_TEST:NULL")]
        ST_POWER_TEST,
        [System.ComponentModel.Description("ITEM_NAME:ST_SRAM_TEST:NULL")]
        ST_SRAM_TEST,
        [System.ComponentModel.Description("ITEM_NAME:ST_FW_FIXED:NULL")]
        ST_FW_FIXED,
        [System.ComponentModel.Description("ITEM_NAME:ST_SHORT_TEST:NULL")]
        ST_SHORT_TEST,
        [System.ComponentModel.Description("ITEM_NAME:ST_GRID_TEST:NULL")]
        ST_GRID_TEST,
        [System.ComponentModel.Description("ITEM_NAME:ST_P2P_TEST:NULL")]
        ST_P2P_TEST,
        [System.ComponentModel.Description("ITEM_NAME:ST_ADC_TEST:NULL")]
        ST_ADC_TEST,
        [System.ComponentModel.Description("ITEM_NAME:ST_GPIO_TEST:NULL")]
        ST_GPIO_TEST,
        [System.ComponentModel.Description("ITEM_NAME:ST_SIGNATURE_TEST:NULL")]
        ST_SIGNATURE_TEST,
        [System.ComponentModel.Description("ITEM_NAME:ST_SENSOR_SPEED_TEST:NULL")]
        ST_SENSOR_SPEED_TEST,
        [System.ComponentModel.Description("ITEM_NAME:ST_PEAK_TEST:NULL")]
        ST_PEAK_TEST,
        [System.ComponentModel.Description("ITEM_NAME:ST_MAPPING_TEST:NULL")]
        ST_MAPPING_TEST,
        [System.ComponentModel.Description("ITEM_NAME:ST_FPC_TEST:NULL")]
        ST_FPC_TEST,
        [System.ComponentModel.Description("ITEM_NAME:ST_GPIO:NULL")]
        ST_GPIO,
        [System.ComponentModel.Description("ITEM_NAME:ST_Current:NULL")]
        ST_Current,
        [System.ComponentModel.Description("ITEM_NAME:ST_Draw:NULL")]
        ST_Draw,
        [System.ComponentModel.Description("ITEM_NAME:Item_GPIO_Test:NULL")]
        Item_GPIO_Test,
        [System.ComponentModel.Description("ITEM_NAME:Item_DownloadFW:NULL")]
        Item_DownloadFW,
        [System.ComponentModel.Description("ITEM_NAME:Item_Short_Test:NULL")]
        Item_Short_Test,
        [System.ComponentModel.Description("ITEM_NAME:TestItem_RAWDATA_TEST:NULL")]
        TestItem_RAWDATA_TEST,
        [System.ComponentModel.Description("ITEM_NAME:TestItem_MICRO_OPEN:NULL")]
        TestItem_MICRO_OPEN,
        [System.ComponentModel.Description("ITEM_NAME:TestItem_UNIFORMITY_TEST:NULL")]
        TestItem_UNIFORMITY_TEST,
        [System.ComponentModel.Description("ITEM_NAME:SensorTest_LineTest:NULL")]
        SensorTest_LineTest,
        [System.ComponentModel.Description("ITEM_NAME:Short:NULL")]
        Short,
        /// <summary>
        /// Several members have similar names but remain distinct values, such as Open, Open_ and
        /// enOpenTest, or Micro_Open, MICRO_OPEN and enMicroOpenTest. Code that matches on text
        /// must use the exact spelling.
        /// </summary>
        [System.ComponentModel.Description("ITEM_NAME:IC:NULL")]
        IC,
        [System.ComponentModel.Description("ITEM_NAME:Open:NULL")]
        Open,
        [System.ComponentModel.Description("ITEM_NAME:Micro_Open:NULL")]
        Micro_Open,
        [System.ComponentModel.Description("ITEM_NAME:Uniformity:NULL")]
        Uniformity,
        [System.ComponentModel.Description("ITEM_NAME:Key:NULL")]
        Key,
        [System.ComponentModel.Description("ITEM_NAME:SNR_CRC:NULL")]
        SNR_CRC,
        [System.ComponentModel.Description("ITEM_NAME:MICRO_OPEN:NULL")]
        MICRO_OPEN,
        [System.ComponentModel.Description("ITEM_NAME:Noise_Idle:NULL")]
        Noise_Idle,
        [System.ComponentModel.Description("ITEM_NAME:ICIDHex:NULL")]
        ICIDHex,
        [System.ComponentModel.Description("ITEM_NAME:WeekShort:NULL")]
        WeekShort,
        [System.ComponentModel.Description("ITEM_NAME:Check_WeekShort:NULL")]
        Check_WeekShort,
        [System.ComponentModel.Description("ITEM_NAME:Check_Rawdata:NULL")]
        Check_Rawdata,
        [System.ComponentModel.Description("ITEM_NAME:Check_Open:NULL")]
        Check_Open,
        [System.ComponentModel.Description("ITEM_NAME:Check_Short:NULL")]
        Check_Short,
        [System.ComponentModel.Description("ITEM_NAME:DetectDAC:NULL")]
        DetectDAC,
        [System.ComponentModel.Description("ITEM_NAME:BackUpSetting:NULL")]
        BackUpSetting,
        [System.ComponentModel.Description("ITEM_NAME:RestoreSetting:NULL")]
        RestoreSetting,
        [System.ComponentModel.Description("ITEM_NAME:Pressure:NULL")]
        Pressure,
        [System.ComponentModel.Description("ITEM_NAME:Normalize:NULL")]
        Normalize,
        [System.ComponentModel.Description("ITEM_NAME:Initialize:NULL")]
        Initialize,
        [System.ComponentModel.Description("ITEM_NAME:Protocol:NULL")]
        Protocol,
        [System.ComponentModel.Description("ITEM_NAME:Basic_DeltaC:NULL")]
        Basic_DeltaC,
        [System.ComponentModel.Description("ITEM_NAME:Dynamic_Frame:NULL")]
        Dynamic_Frame,
        [System.ComponentModel.Description("ITEM_NAME:UniformityT:NULL")]
        UniformityT,
        [System.ComponentModel.Description("ITEM_NAME:SelfCapTest:NULL")]
        SelfCapTest,
        [System.ComponentModel.Description("ITEM_NAME:DACTest:NULL")]
        DACTest,
        [System.ComponentModel.Description("ITEM_NAME:Retrieve_IC_Information:NULL")]
        Retrieve_IC_Information,
        [System.ComponentModel.Description("ITEM_NAME:Short_value_:NULL")]
        Short_value_,
        [System.ComponentModel.Description("ITEM_NAME:Open_:NULL")]
        Open_,
        [System.ComponentModel.Description("ITEM_NAME:Uniformity_RawData:NULL")]
        Uniformity_RawData,
        [System.ComponentModel.Description("ITEM_NAME:Firmware_Infomation:NULL")]
        Firmware_Infomation,
        [System.ComponentModel.Description("ITEM_NAME:vbFPC_OpenTest:NULL")]
        vbFPC_OpenTest,
        [System.ComponentModel.Description("ITEM_NAME:vbShortTest:NULL")]
        vbShortTest,
        [System.ComponentModel.Description("ITEM_NAME:FW_Fixed_FWBinPath:NULL")]
        FW_Fixed_FWBinPath,
        [System.ComponentModel.Description("ITEM_NAME:vbGPIOTest:NULL")]
        vbGPIOTest,
        [System.ComponentModel.Description("ITEM_NAME:Outside_Cmd:NULL")]
        Outside_Cmd,
        [System.ComponentModel.Description("ITEM_NAME:PaintTest:NULL")]
        PaintTest,
        [System.ComponentModel.Description("ITEM_NAME:RTX_Curve_Vertify:NULL")]
        RTX_Curve_Vertify,
        [System.ComponentModel.Description("ITEM_NAME:Coordinate_Roughness:NULL")]
        Coordinate_Roughness,
        [System.ComponentModel.Description("ITEM_NAME:FrequencyScan_SetDump1:NULL")]
        FrequencyScan_SetDump1,
        [System.ComponentModel.Description("ITEM_NAME:Raw_Data_Check:NULL")]
        Raw_Data_Check,
        [System.ComponentModel.Description("ITEM_NAME:Factory_Test:NULL")]
        Factory_Test,
        [System.ComponentModel.Description("ITEM_NAME:NonTouch_Rawdata:NULL")]
        NonTouch_Rawdata,
        [System.ComponentModel.Description("ITEM_NAME:Self_Baseline:NULL")]
        Self_Baseline,
        [System.ComponentModel.Description("ITEM_NAME:Touch_Rawdata:NULL")]
        Touch_Rawdata,
        /// <summary>
        /// The member name has leading and trailing underscores, while the middle field of its
        /// Description is MULTI_ID_TEST without them.
        /// </summary>
        [System.ComponentModel.Description("ITEM_NAME:MULTI_ID_TEST:NULL")]
        _MULTI_ID_TEST_,
    }

    /// <summary>
    /// Save_Info is a value type, so assigning or passing it copies all nine fields. A
    /// default(Save_Info) has every int and double set to 0.
    /// </summary>
    public struct Save_Info
    {
        /// <summary>
        /// The fields are plain public fields with no validation. Nothing here stops a negative or
        /// zero count or resolution from being stored.
        /// </summary>
        public int iColumns;
        public int iRows;
        public int iXRes;
        public int iYRes;

        /// <summary>
        /// These two doubles sit between the integer sizes and the three limit or time values.
        /// Positional or sequential serialization of the struct would depend on this order.
        /// </summary>
        public double dScaleX_Poly;
        public double dScaleY_Poly;

        public double dEdgeLimit;
        public double dCenterLimit;
        public double dHoldingTime;

    }

    /// <summary>
    /// Copying this struct copies FileName and the count, but InfoBuff and ID_Table are references.
    /// Copies therefore share the same list and dictionary, and a change made through one copy is
    /// visible through all of them.
    /// </summary>
    public struct _FileEmployee
    {
        /// <summary>
        /// Defaults to 0 in a new or default instance.
        /// </summary>
        public int iTotal_Frame_Count;
        public string FileName;
        /// <summary>
        /// Left null by default(_FileEmployee) or new _FileEmployee(), so it must be assigned
        /// before Add or iteration.
        /// </summary>
        public List<string> InfoBuff;
        /// <summary>
        /// The dictionary is keyed by long, and each key maps to its own list of ID_Position. It is
        /// also null until assigned, and adding an existing key with Add throws.
        /// </summary>
        public Dictionary<long, List<ID_Position>> ID_Table;//從FramePascketIDParse改成Log path
    }

    /// <summary>
    /// Lcm fixture 模式
    /// </summary>
    public enum LCMDetectType
    {
        /// <summary>
        /// I2C is 0 and GPIO is 1, because no values are written out.
        /// </summary>
        I2C,
        GPIO
    }

    /// <summary>
    /// Values are explicit, so reordering these lines does not change none = 0, Finger = 1 or Pen =
    /// 2.
    /// </summary>
    public enum enPaintTestObj
    {
        none = 0,
        Finger =1,
        Pen =2,
    }

    /// <summary>
    /// TP Reset大Power
    /// </summary>
    public enum enGPIO_RST_Dealy
    {
    }

    /// <summary>
    /// The underlying type is byte, so a cast gives a single byte: I2C becomes 0x00 and SPI becomes
    /// 0x01. Casting any other byte, such as 2, still produces an enumeration value but matches no
    /// named member.
    /// </summary>
    public enum enBridgeInterface: byte
    {
        I2C = 0,
        SPI = 1,
    }

    /// <summary>
    /// 自動化比對判斷工具執行結果是否合乎期望
    /// </summary>
    public enum enAuto_Gen
    {
        /// <summary>
        /// Only Enable is given a value, so the members run from 0 to 6: PathRule is 1,
        /// CollectionPath 2, NewProfileName 3, Count 4, Uniformity_Judgement 5 and
        /// AddDate_toNewProfileName 6.
        /// </summary>
        Enable = 0,
        PathRule,
        CollectionPath,
        NewProfileName,
        /// <summary>
        /// Count is an ordinary member with value 4, and two members follow it. It does not equal
        /// the number of members, which is seven.
        /// </summary>
        Count,
        Uniformity_Judgement,
        AddDate_toNewProfileName,
    }
    /// <summary>
    /// 自動化比對判斷工具執行結果是否合乎期望
    /// </summary>
    public enum enAuto_Gen_Path_CBB
    {
        /// <summary>
        /// Values run from 0 for CBB_Text to 4 for Date_CBB_Text_CBB in declaration order. Each
        /// name strings together the tokens CBB, Date and Text in a different order.
        /// </summary>
        CBB_Text = 0,
        Date_CBB_Text,
        CBB_Date_CBB_Text,
        CBB_Date_Text,
        /// <summary>
        /// This is the last member, with value 4. A member appended after it would take 5 and leave
        /// the existing values unchanged.
        /// </summary>
        Date_CBB_Text_CBB,
    }

}
