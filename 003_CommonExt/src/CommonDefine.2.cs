using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CSharp_PlayBar;


namespace CommonExt
{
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
        /// Each Description holds three colon-separated fields after the "ITEM_NAME" prefix, for
        /// example "FW_Verify" and "tpUpgrade". The last field is NULL when the item has no page,
        /// as for ChargeCurve_Test and FrequencyScan. Keep the order and values stable, because the
        /// numeric value of each member follows its position.
        /// </summary>
        [Description("ITEM_NAME:FW_Verify:tpUpgrade")] enUpgrade = 0,
        [Description("ITEM_NAME:IC_Verify:tpPanel_Info")] enPanel_Info,
        [Description("ITEM_NAME:GPIO_Test:tpGpio_Test")] enGpio_Test,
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
    }

    public struct Save_Info
    {
        public int iColumns;
        public int iRows;
        public int iXRes;
        public int iYRes;

        public double dScaleX_Poly;
        public double dScaleY_Poly;

        public double dEdgeLimit;
        public double dCenterLimit;
        public double dHoldingTime;

    }

    public struct _FileEmployee
    {
        public int iTotal_Frame_Count;
        public string FileName;
        public List<string> InfoBuff;
        public Dictionary<long, List<ID_Position>> ID_Table;//從FramePascketIDParse改成Log path
    }

    /// <summary>
    /// Lcm fixture 模式
    /// </summary>
    public enum LCMDetectType
    {
        /// <summary>
        /// Picks how the LCM fixture is detected, either I2C or GPIO.
        /// </summary>
        I2C,
        GPIO
    }

    public enum enPaintTestObj
    {
        none = 0,
        /// <summary>
        /// Finger and Pen are 1 and 2, leaving 0 for no test object.
        /// </summary>
        Finger =1,
        Pen =2,
    }

    /// <summary>
    /// TP Reset大Power
    /// </summary>
    public enum enGPIO_RST_Dealy
    {
    }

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
        /// The order matches FrmPTag_Auto_Gen value for value, 0 to 6. Both enums need the same
        /// change so the casts keep working.
        /// </summary>
        Enable = 0,
        PathRule,
        CollectionPath,
        NewProfileName,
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
        /// CBB and Date name the parts of a generated path in the order they are joined.
        /// </summary>
        CBB_Text = 0,
        Date_CBB_Text,
        CBB_Date_CBB_Text,
        CBB_Date_Text,
        Date_CBB_Text_CBB,
    }

}
