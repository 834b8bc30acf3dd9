/*
 * Constant tables for a USB HID device: REPORT_ID and ENGINE_ID hold byte codes as static readonly
 * fields, and USBHID_INFO holds device ids, size limits and several enums of command codes, plus
 * one helper that classifies a chip id. Nothing here sends data or keeps state. Many REPORT_ID
 * fields share a byte value, so a byte compared with one field also equals its namesakes, and the
 * meaning has to come from the exchange in progress. Several command names appear in both
 * IC_Command and HID_Command with different numbers, so values cannot be moved between those two
 * enums by casting.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CommonExt;


/// <summary>
/// The struct has no instance fields; every code is a static readonly byte reached through the type
/// name, e.g. REPORT_ID.Report. Because the fields are readonly rather than const, they cannot be
/// used as case labels in a switch and have to be compared with == instead.
/// </summary>
public struct REPORT_ID
{
    /// <summary>
    /// ControlCMD, SLEEP_OUT, WIRED_QUERY, MEM_WR_RESP and WIRED_QUERY_2 all hold 0x04, so a byte
    /// equal to 0x04 matches each of them.
    /// </summary>
    internal static readonly byte ControlCMD = 0x04;
    /// <summary>
    /// PID is 0x00, the same value as FLASH_CONST_ADDR, FW_INFO, KEY_X_INFO and Report_Rate.
    /// </summary>
    internal static readonly byte PID = 0x00;
    internal static readonly byte SetMask = 0x08;
    internal static readonly byte SLEEP_OUT = 0x04;
    internal static readonly byte DEEP_SLEEP = 0x06;
    internal static readonly byte Report = 0x11;
    internal static readonly byte TestFreqStart2_V2 = 0xC0;
    internal static readonly byte TestFreqDoneStart2 = 0xD0;
    internal static readonly byte TestFreqStart_ = 0x18;
    /// <summary>
    /// TestFreqDoneStart shares 0x16 with the whole block of Mode_ and FLAG_ fields below and with
    /// Gain_DribbleReport.
    /// </summary>
    internal static readonly byte TestFreqDoneStart = 0x16;
    internal static readonly byte TestFreqDoneStart1_V2 = 0xFC;
    internal static readonly byte WIRED_QUERY = 0x04;
    internal static readonly byte WIRED_I2C_TX_INFO = 0xC2;
    internal static readonly byte WIRED_I2C_RX_INFO = 0xC4;
    internal static readonly byte TestFreq_RES_HIGH = 0x1C;
    internal static readonly byte TestFreq_RES_LOW = 0x1E;
    internal static readonly byte TestTime_HIGH = 0x20;
    internal static readonly byte TestTime_LOW = 0x22; 
    internal static readonly byte SwitchMode_V2 = 0xDC;
    /// <summary>
    /// Mode_Control is 0x0E, as are MEM_ACCESS_MODE and Flash_Update_Flag.
    /// </summary>
    internal static readonly byte Mode_Control = 0x0E;

    /// <summary>
    /// Each response code is two above its request: write request 0x02 is answered by 0x04, and
    /// read request 0x10 by 0x12.
    /// </summary>
    internal static readonly byte MEM_WR_REQ = 0x02;
    internal static readonly byte MEM_WR_RESP = 0x04;
    internal static readonly byte SECTOR_ADDR_WR = 0x08;
    internal static readonly byte DATA_LEN_WR = 0x0A;
    internal static readonly byte FW_SPEED_UP = 0x0C;
    internal static readonly byte MEM_ACCESS_MODE = 0x0E;
    internal static readonly byte MEM_RD_REQ = 0x10;
    internal static readonly byte MEM_RD_RESP = 0x12;

    /// <summary>
    /// These reuse 0x5C and 0x5E, the values of DSpec_Device_STS and DSpec_TestMode_STS.
    /// </summary>
    internal static readonly byte Set_Nois_Rpt_Data = 0x5C;
    internal static readonly byte Get_Nois_Rpt_Data = 0x5E;

    /// <summary>
    /// Tuning codes follow the same request/response spacing: write 0x42 with 0x44, and read 0x46
    /// with 0x48.
    /// </summary>
    internal static readonly byte TUNING_WR_REQ = 0x42;
    internal static readonly byte TUNING_WR_RESP = 0x44;
    internal static readonly byte TUNING_RD_REQ = 0x46;
    internal static readonly byte TUNING_RD_RESP = 0x48;
    internal static readonly byte IC_SYS = 0x40;
    internal static readonly byte Report_v4 = 0x20;
    internal static readonly byte Report_FC = 0xFC;

    // Flash content override
    internal static readonly byte FLASH_USER_IC_REG_CONFIG = 0x10;

    /// <summary>
    /// From here to INT_BLK_CNT the fields collapse onto four values: table addresses are 0x13,
    /// first buffers 0x14, second buffers 0x15, and flags, modes and status are 0x16, so names in
    /// one group cannot be told apart by value.
    /// </summary>
    internal static readonly byte MainEvent_Table_ADDR = 0x13;
    internal static readonly byte ContactEvent_Table_ADDR = 0x13;
    internal static readonly byte Wheel_Gesture_Table_ADDR = 0x13;
    internal static readonly byte one_Finger_Gesture_Table_ADDR = 0x13;
    internal static readonly byte two_Finger_Gesture_Table_ADDR = 0x13;
    internal static readonly byte Pen_Packet_Table_ADDR = 0x13;
    internal static readonly byte Key_Packet_Table_ADDR = 0x13;
    internal static readonly byte Raw_Data_Table_ADDR = 0x13;
    internal static readonly byte Report_Version_Table_ADDR = 0x13;
    internal static readonly byte FW_VER_MSB_ADDR = 0x13;
    internal static readonly byte FW_VER_LSB_ADDR = 0x13;
    internal static readonly byte MAIN_EVENT_BUF_1_ADDR = 0x14;
    internal static readonly byte TOUCH_INFO_BUF_1_ADDR = 0x14;
    internal static readonly byte GESTURE_BUF_1_ADDR = 0x14;
    internal static readonly byte FINGER_TOUCH_BUF_1_ADDR = 0x14;
    internal static readonly byte PEN_BUF_ADDR = 0x14;
    internal static readonly byte KEY_BUF_ADDR = 0x14;
    internal static readonly byte RAW_DATA_BUF_1_ADDR = 0x14;
    internal static readonly byte REPORT_VERSION_BUF_ADDR = 0x14;
    internal static readonly byte MAIN_EVENT_BUF_2_ADDR = 0x15;
    internal static readonly byte TOUCH_INFO_BUF_2_ADDR = 0x15;
    internal static readonly byte GESTURE_BUF_2_ADDR = 0x15;
    internal static readonly byte FINGER_TOUCH_BUF_2_ADDR = 0x15;
    internal static readonly byte RAW_DATA_BUF_2_ADDR = 0x15;
    internal static readonly byte FLAG_BATCH_PKT_CNT = 0x16;
    internal static readonly byte FLAG_FW_CHECK_MANUAL_QUERY = 0x16;
    internal static readonly byte FLAG_FW_CHECK_AUTO_QUERY = 0x16;
    internal static readonly byte FLAG_FW_CHECK_FWUPDATE = 0x16;
    internal static readonly byte Mode_AA = 0x16;
    internal static readonly byte Mode_KEY = 0x16;
    internal static readonly byte Mode_PEN = 0x16;
    internal static readonly byte Mode_Rawdata = 0x16;
    internal static readonly byte Mode_Shortcut = 0x16;
    internal static readonly byte Mode_Device = 0x16;
    internal static readonly byte Mode_Tuning = 0x16;
    internal static readonly byte Mode_Config = 0x16;
    internal static readonly byte Mode_Boot = 0x16;
    internal static readonly byte Mode_Repaint = 0x16;
    internal static readonly byte Mode_Sanity_Shortcut = 0x16;
    internal static readonly byte Mode_NormalNoise = 0x16;
    internal static readonly byte Mode_CDC_INIT = 0x16;
    internal static readonly byte Mode_CDC_BUSY = 0x16;
    internal static readonly byte Mode_RAWDATA = 0x16;
    internal static readonly byte Mode_CDC = 0x16;
    internal static readonly byte Mode_SELF_OPEN = 0x16;
    internal static readonly byte Mode_Pressure = 0x16;
    internal static readonly byte Mode_NCD_TEST_MODE = 0x16;
    internal static readonly byte Config_Ver = 0x16;
    internal static readonly byte LIGHT_SLEEP_STATUS = 0x16;
    internal static readonly byte DEVICE_STATUS = 0x16;
    internal static readonly byte INT_BLK_CNT = 0x16;
    // Memory Mapping
    internal static readonly byte IROM_CODE_ADDR = 0x40;
    /// <summary>
    /// FLASH_CONST_IC_REG_ADDR and FLASH_CONST_HF_ADDR both hold 0x18, and DLM_HF_ADDR equals
    /// DLM_ADDR at 0x20.
    /// </summary>
    internal static readonly byte FLASH_CONST_ADDR = 0;
    internal static readonly byte FLASH_CONST_IC_REG_ADDR = 0x18;
    internal static readonly byte FLASH_CONST_INFO_ADDR = 0x10;
    internal static readonly byte FLASH_CONST_HF_ADDR = 0x18;
    internal static readonly byte FLASH_CONST_TUNING_ADDR = 0x1B;
    internal static readonly byte DLM_ADDR = 0x20;
    internal static readonly byte DLM_IC_REG_ADDR = 0x08;
    internal static readonly byte DLM_INFO_ADDR = 0x14;
    internal static readonly byte DLM_HF_ADDR = 0x20;
    internal static readonly byte DLM_TUNING_ADDR = 0x28;
    // End of Memory Mapping

    internal static readonly byte LIGHT_SLEEP_RESPONSE = 0x0B;
    internal static readonly byte DEEP_SLEEP_STATUS = 0x03;
    internal static readonly byte WIRED_QUERY_2 = 0x04;
    /// <summary>
    /// BAUD_IDX_REQ shares 0x06 with DEEP_SLEEP.
    /// </summary>
    internal static readonly byte BAUD_IDX_REQ = 0x06;
    internal static readonly byte DD_STS = 0x05;
    internal static readonly byte DSpec_LIST = 0x07;
    internal static readonly byte Flash_Release_Key = 0x0C;
    internal static readonly byte MPM6_Flash_Release_Key = 0x0D;
    internal static readonly byte Flash_Update_Flag = 0x0E;
    internal static readonly byte MPM6_Flash_Check_ACK = 0x12;

    /// <summary>
    /// DSpec_GPIO is 0x40, the same as IC_SYS, IROM_CODE_ADDR and ENGINE_ID.System.
    /// </summary>
    internal static readonly byte DSpec_GPIO = 0x40;
    internal static readonly byte DSpec_INT_Setting = 0x41;
    internal static readonly byte DSpec_RESET_Setting = 0x42;
    internal static readonly byte DSpec_IN_Setting = 0x43;
    internal static readonly byte DSpec_OUT_Setting = 0x44;
    internal static readonly byte DSpec_LED_Setting = 0x45;
    internal static readonly byte DSpec_Pin_Setting = 0x46;
    internal static readonly byte DSpec_GPIO_QUERY = 0x49;

    /// <summary>
    /// In this block each CMD code is paired with an STS code one above it: AA 0x51/0x52, KEY
    /// 0x53/0x54, PEN 0x55/0x56, Rawdata 0x57/0x58, Shortcut 0x59/0x5A, Device 0x5B/0x5C;
    /// Config_STS and TestMode_STS have no CMD partner.
    /// </summary>
    internal static readonly byte DSpec_AA_CMD = 0x51;
    internal static readonly byte DSpec_AA_STS = 0x52;
    internal static readonly byte DSpec_KEY_CMD = 0x53;
    internal static readonly byte DSpec_KEY_STS = 0x54;
    internal static readonly byte DSpec_PEN_CMD = 0x55;
    internal static readonly byte DSpec_PEN_STS = 0x56;
    internal static readonly byte DSpec_Rawdata_CMD = 0x57;		//0x0857
    internal static readonly byte DSpec_Rawdata_STS = 0x58;		//0x0858
    internal static readonly byte DSpec_Shortcut_CMD = 0x59;
    internal static readonly byte DSpec_Shortcut_STS = 0x5A;
    internal static readonly byte DSpec_Device_CMD = 0x5B;
    internal static readonly byte DSpec_Device_STS = 0x5C;
    internal static readonly byte DSpec_Config_STS = 0x5D;
    internal static readonly byte DSpec_TestMode_STS = 0x5E;
    internal static readonly byte DSpec_DEV_BOOT_CMD = 0x5F;
    /// <summary>
    /// Parameter_RT_CMD is 0x45, the same value as DSpec_LED_Setting.
    /// </summary>
    internal static readonly byte Parameter_RT_CMD = 0x45;
    internal static readonly byte DSpec_Tuning_Memory_Position = 0x60;
    internal static readonly byte DSpec_Tuning_Memory_Page = 0x61;		//0x0861
    internal static readonly byte DSpec_Tuning_CMD = 0x62;
    internal static readonly byte DSpec_Tuning_STS = 0x63;	//0x0863,
    internal static readonly byte DSpec_PLL = 0x64;
    internal static readonly byte DSpec_DataFormat = 0x65;
    internal static readonly byte DSpec_REPAINT_ENABLE = 0x70;
    internal static readonly byte DSpec_Sanity_Shortcut_STS = 0x71;
    internal static readonly byte DSpec_Pressure_CMD = 0x78;
    internal static readonly byte DSpec_THD_TEST = 0x7C;
    /// <summary>
    /// TestCount_Simple shares 0x22 with TestTime_LOW.
    /// </summary>
    internal static readonly byte TestCount_Simple = 0x22;
    internal static readonly byte Checksum = 0x24;

    // touch and pen
    internal static readonly byte FW_INFO = 0x0;
    internal static readonly byte KEY_X_INFO = 0x00;
    internal static readonly byte Key_Data_Block = 0x08;
    internal static readonly byte Debug_Mode_Flag = 0x12;
    internal static readonly byte Report_Rate = 0x00;
    internal static readonly byte Ground_Compensate = 0x01;
    internal static readonly byte Threshold_Compensate = 0x02;
    internal static readonly byte Charge_dump_Setting = 0x08;
    internal static readonly byte XY_Swap = 0x10;
    internal static readonly byte X_DVIDE = 0x11;
    internal static readonly byte Y_DVIDE = 0x12;
    internal static readonly byte Wifi_Tx_Level = 0x13;
    internal static readonly byte Physical_MAX_Y = 0x14;
    internal static readonly byte Physical_MAX_X = 0x15;
    internal static readonly byte Gain_DribbleReport = 0x16;
    internal static readonly byte IROM_COM_CFG = 0x21;
    internal static readonly byte Plugin_free_TP = 0x2C;
    internal static readonly byte AC_Type = 0x30;

    internal static readonly byte Parameter_LowPower_Timer = 0x47;
    internal static readonly byte Parameter_LowPower_Level = 0x48;
    /// <summary>
    /// Stability_Threshold 0x53 equals DSpec_KEY_CMD, and Neg_Threshold_Compensate 0x64 equals
    /// DSpec_PLL.
    /// </summary>
    internal static readonly byte Stability_Threshold = 0x53;
    internal static readonly byte Stability_Sampling_Cnt = 0x55;
    internal static readonly byte Neg_Threshold_Compensate = 0x64;
}

/// <summary>
/// Follows REPORT_ID's pattern of static readonly bytes with no instance fields; System is 0x40, a
/// value REPORT_ID also uses.
/// </summary>
public struct ENGINE_ID
{
    internal static readonly byte System = 0x40;
    internal static readonly byte CPU0_SRAM = 0x20;
    internal static readonly byte CPU0_PMEM = 0x30;
}

/// <summary>
/// The members in the Field region are const, so their values are compiled into every caller, and a
/// changed value only takes effect in assemblies that are rebuilt.
/// </summary>
static class USBHID_INFO
{
    #region Field

        /// <summary>
        /// These are ushort to match the width of usPID and usVID in USBHID_DATA.
        /// </summary>
        public const ushort MasterDev_PID = 0x14AA;
        public const ushort SlaveDev_PID = 0x1022;
        public const ushort MaxPacketLength = 488;
        public const ushort FPCSUBtype = 0x02;
    #endregion

    /// <summary>
    /// A nested type with no access modifier is private, so only code inside USBHID_INFO can name
    /// IC_Command_ID. Values do not follow declaration order: WriteBinCode_Init 0x0405 comes before
    /// Erase_BinCode 0x0100.
    /// </summary>
    enum IC_Command_ID
    {
        [Description("Get_IC_ID")]
        ID = 0x0000,

        [Description("Get_LogicBlock")]
        LogBlock = 0x0001,

        [Description("Get_BootLoader")]
        BootLoader = 0x0002,

        [Description("Get_SystemInformation")]
        SysInfo = 0x0003,

        [Description("Set_SoftwareReset")]
        SW_Reset = 0x0004,

        [Description("Get_FirmwareResetActionRequest")]
        HotKey = 0x0006,

        [Description("Set_VendorMode_On")]
        VendorModeOn = 0x0010,

        [Description("Set_VendorMode_Off")]
        VendorModeOff = 0x0011,

        [Description("check_model123_fw_version")]
        FW_V123 = 0x0034,

        [Description("Get_Erase_StatusSector")]
        ErsStatus_12 = 0x0102,

        [Description("Get_Erase_Progress")]
        ErsStatus_34 = 0x0112,

        [Description("Set_writeData_toBinCode")]
        WriteBinCode_Init = 0x0405,

        [Description("Set_Erase_BinCode")]
        Erase_BinCode = 0x0100,

        [Description("Set_Erase_FuncBlock")]
        Erase_FuncBlock = 0x0101,

        [Description("Get_Protect_Info")]
        ProtectInfo = 0x020D,

        [Description("Set_Restart_BootLoader")]
        ReBoot = 0x020E,

        [Description("Get_AutoCalibration_QueryBuffer")]
        Return_AutoCalibration_QueryBuffer = 0x020F,

        [Description("Set_AutoCalibration_AutoRetry_Flag")]
        AutoCalibration_AutoRetryFlag = 0x0210,

        [Description("Set_AutoCalibration_Confirm")]
        AutoCalibration_Confirm = 0x0211,

        [Description("Set_SwitchFlashMode")]
        Flash_ModeChange = 0x0234,

        [Description("Set_SelfCdcCalibraion")]
        SelfCDCCalibraion = 0x0235,

        [Description("Get_Flash_Capacity")]
        Flash_Capacity = 0x0236,
    }

    /// <summary>
    /// Unlike IC_Command_ID, this enum is public and can be used from outside USBHID_INFO.
    /// </summary>
    public enum GetCalibrationChkSum
    {
        GetLK_Chksum = 0x0306,
        GetTestPara_Chksum = 0x0307,
        TestResult = 0x0309,
        Calibration_Chksum = 0x0C06,
    }

    /// <summary>
    /// Returns true only when MCU equals (ushort)V6_MCU.IC_2133, which is 0x2133 (8499); every
    /// other id, such as 0x2326 or 0x2312, falls to the default and gives false. Another chip that
    /// should return true needs its own case here.
    /// </summary>
    public static bool Check_ARMorDSP(ushort MCU)
    {
        bool vRes = false;

        /* This IC is IRAM on ARM. */
        switch (MCU)
        {
            case (ushort)V6_MCU.IC_2133:
                vRes = true;
                break;
            default:
                vRes = false;
                break;
        }

        return vRes;

    }

    /// <summary>
    /// DisableArm is 0x1FF0 and VendorModeOn has no explicit value, so it becomes 0x1FF1;
    /// Get_TX_Num then sets 32, with decimal values up to 58 before the 0x10xx codes. Members from
    /// Dev_Tuning_Write on carry no Description attribute, so a Description lookup finds nothing
    /// for them.
    /// </summary>
    public enum IC_Command
    {
        [Description("Set_ArmMode_Disable")]
        DisableArm = 0x1FF0,

        [Description("Set_VendorMode_On")]
        VendorModeOn,

        [Description("Get_TX_Num")]
        Get_TX_Num = 32,

        [Description("Get_RX_Num")]
        Get_RX_Num = 33,

        [Description("Set_Vendor_Report_Enable")]
        EnableVendorTouch = 34,

        [Description("Set_Noise_Report_Enable")]
        Shared_Enable = 35,

        [Description("Get_KeyData_Block")]
        Get_KeyData_Block = 48,

        [Description("Get_Tuning_Chksum")]
        GetTuneChkSum = 49,

        [Description("Get_Setting_Chksum")]
        GetSettingChkSum = 50,

        [Description("Set_Mode_KeyCtrl")]
        Set_Mode_KeyCtrl = 54,

        [Description("Get_Key_Region")]
        Get_Key_Region = 55,

        [Description("SetPhase_Enable|Disable")]
        SitronPhaseEnable = 57,

        [Description("Get_Vendor_Strap")]
        Get_Vendor_Strap = 58,

        [Description("Set_Mode_PEN")]
        PenCDC = 0x1010,

        [Description("Get_Data_X")]
        GetDataX = 0x1011,

        [Description("Get_Data_X_LK")]
        GetDataXLK = 0x1012,

        [Description("Get_PEN_CMD")]
        GETPENCMD = 0x1013,

        [Description("Set_Mode_AA")]
        TouchCDC = 0x1014,

        [Description("Get_Data_Y")]
        GetDataY = 0x1015,

        [Description("Get_Data_Y_LK")]
        GetDataYLK = 0x1016,

        [Description("Set_Mode_RawData")]
        Raw_Data = 0x1017,

        [Description("Set_Mode_ShortTest")]
        Short_Test = 0x1018,

        [Description("SetPF_Sweep_Get_Results")]
        PressureSweepResult = 0x1019,

        [Description("Set_Mode_Device")]
        Dev_Device = 0x101A,

        [Description("Set_Mode_Tuning")]
        Dev_Tuning = 0x101B,

        [Description("Set_Mode_Config")]
        Dev_Config = 0x101C,

        [Description("Set_Mode_Boot")]
        Dev_Boot = 0x101D,
        /// <summary>
        /// Tuning codes come in pairs, with the write on an even value and the matching read on the
        /// next odd one, e.g. Dev_Tuning_Write_1A3B 0x1020 and Dev_Tuning_Read_1A3B 0x1021.
        /// </summary>
        Dev_Tuning_Write = 0x101E,
        Dev_Tuning_Read = 0x101F,
        Dev_Tuning_Write_1A3B = 0x1020,
        Dev_Tuning_Read_1A3B = 0x1021,
        Dev_Tuning_Write_1A7B = 0x1022,
        Dev_Tuning_Read_1A7B = 0x1023,
        Dev_Tuning_Write_1B3B = 0x1024,
        Dev_Tuning_Read_1B3B = 0x1025,
        Dev_Tuning_Write_1B7B = 0x1026,
        Dev_Tuning_Read_1B7B = 0x1027,
        Dev_Tuning_Write_1E8B = 0x1028,
        Dev_Tuning_Read_1E8B = 0x1029,

        HF = 0x102A,
        Test_9xx7_Newly = 0x102B,
        Set_Mode_Repaint = 0x102D,
        Set_Reapint_EN = 0x102E,
        SanityTestBuffer = 0x102F,

        /// <summary>
        /// This block uses 0x0E4C to 0x0E55, below the 0x10xx members declared before it, and keeps
        /// the even-write, odd-read pairing.
        /// </summary>
        Dev_Tuning_Write_1A_Self7ATX = 0x0E4C,
        Dev_Tuning_Read_1A_Self7ATX = 0x0E4D,
        Dev_Tuning_Write_1A_Self7ARX = 0x0E4E,
        Dev_Tuning_Read_1A_Self7ARX = 0x0E4F,
        Dev_Tuning_Write_1A_XY5F = 0x0E50,
        Dev_Tuning_Read_1A_XY5F = 0x0E51,
        Dev_Tuning_Write_1A_Self7FTX = 0x0E52,
        Dev_Tuning_Read_1A_Self7FTX = 0x0E53,
        Dev_Tuning_Write_1A_Self7FRX = 0x0E54,
        Dev_Tuning_Read_1A_Self7FRX = 0x0E55,

    }

    /// <summary>
    /// Values repeat here: GetDataY and TOUCH_14 are both 0x1014, and GetDataYLK and PressureTest
    /// are both 0x1015, so ToString or Enum.GetName on such a value can return either name. Names
    /// shared with IC_Command differ in number: GetDataY is 0x1015 there but 0x1014 here.
    /// </summary>
    public enum HID_Command
    {
        [Description("Get_TestResult")]
        TestResult = 0x010A,

        [Description("Get_CDCBusy_Flag")]
        CDC_Busy = 0x100B,

        [Description("Set_Pressure_TEST")]
        PressureTest = 0x1015,

        [Description("Get_Data_X")]
        GetDataX = 0x1011,

        [Description("Get_Data_X_LK")]
        GetDataXLK = 0x1012,

        [Description("Get_Data_Y")]
        GetDataY = 0x1014,

        [Description("Get_Data_Y_LK")]
        GetDataYLK = 0x1015,

        [Description("Get_Mode_PEN")]
        PEN = 0x1010,

        [Description("Set_Mode_Touch_1014")]
        TOUCH_14 = 0x1014,

        [Description("Set_Mode_Touch_1016")]
        TOUCH_16 = 0x1016,

        [Description("Get_Data_Count")]
        CDC_DataCnt = 0x1013,

        /// <summary>
        /// The four FW_Event codes are consecutive, 0x21 to 0x24, and lie far below the 0x10xx mode
        /// codes.
        /// </summary>
        [Description("Set_FW_Event(Touch)")]
        FW_Event_Touch = 0x0021,

        [Description("Set_FW_Event(Pen)")]
        FW_Event_Pen = 0x0022,

        [Description("Set_FW_Event(IDLE)")]
        FW_Event_IDLE = 0x0023,

        [Description("Set_FW_Event(D_Drawing)")]
        FW_Event_D_Drawing = 0x0024,

        [Description("Get_Mode_RawData")]
        Get_RawData = 0x1017,

        [Description("Get_Mode_ShortTest")]
        Short_Test = 0x1018,

        [Description("GetPF_Sweep_Get_Results")]
        PressureSweepResult = 0x1019,

        [Description("Get_Mode_Tuning")]
        Dev_Tuning = 0x101B,

        [Description("Set_Tuning_Write")]
        Dev_Tuning_Write = 0x101E,

        [Description("Get_Tuning_Read")]
        Dev_Tuning_Read = 0x101F,

        [Description("Set_Tuning_Write_1A3B")]
        Dev_Tuning_Write_1A3B = 0x1020,

        [Description("Get_Tuning_Read_1A3B")]
        Dev_Tuning_Read_1A3B = 0x1021,

        [Description("Set_Tuning_Write_1A7B")]
        Dev_Tuning_Write_1A7B = 0x1022,

        [Description("Get_Tuning_Read_1A7B")]
        Dev_Tuning_Read_1A7B = 0x1023,

        [Description("Set_Tuning_Write_1B3B")]
        Dev_Tuning_Write_1B3B = 0x1024,

        [Description("Get_Tuning_Read_1B3B")]
        Dev_Tuning_Read_1B3B = 0x1025,

        [Description("Set_Tuning_Write_1B7B")]
        Dev_Tuning_Write_1B7B = 0x1026,

        [Description("Get_Tuning_Read_1B7B")]
        Dev_Tuning_Read_1B7B = 0x1027,

        [Description("Set_Tuning_Write_1E8B")]
        Dev_Tuning_Write_1E8B = 0x1028,

        [Description("Get_Tuning_Read_1E8B")]
        Dev_Tuning_Read_1E8B = 0x1029,

        [Description("Get_HFIC_VERSION")]
        GetHF = 0x102A,

        [Description("Set_Mode_Repaint")]
        Set_Mode_Repaint = 0x102D,

        [Description("Set_Reapint_EN")]
        Set_Reapint_EN = 0x102E,

        [Description("Get_Buffer")]
        GetBuffer = 0x102F,

        /// <summary>
        /// The same even-write, odd-read pairs as in IC_Command, here with Description text that
        /// marks writes Set_ and reads Get_.
        /// </summary>
        [Description("Set_Tuning_Write_1A_Self7ATX")]
        Dev_Tuning_Write_1A_Self7ATX = 0x0E4C,
        [Description("Get_Tuning_Read_1A_Self7ATX")]
        Dev_Tuning_Read_1A_Self7ATX = 0x0E4D,
        [Description("Set_Tuning_Write_1A_Self7ARX")]
        Dev_Tuning_Write_1A_Self7ARX = 0x0E4E,
        [Description("Get_Tuning_Read_1A_Self7ARX")]
        Dev_Tuning_Read_1A_Self7ARX = 0x0E4F,
        [Description("Set_Tuning_Write_1A_XY5F")]
        Dev_Tuning_Write_1A_XY5F = 0x0E50,
        [Description("Get_Tuning_Read_1A_XY5F")]
        Dev_Tuning_Read_1A_XY5F = 0x0E51,
        [Description("Set_Tuning_Write_1A_Self7FTX")]
        Dev_Tuning_Write_1A_Self7FTX = 0x0E52,
        [Description("Get_Tuning_Read_1A_Self7FTX")]
        Dev_Tuning_Read_1A_Self7FTX = 0x0E53,
        [Description("Set_Tuning_Write_1A_Self7FRX")]
        Dev_Tuning_Write_1A_Self7FRX = 0x0E54,
        [Description("Get_Tuning_Read_1A_Self7FRX")]
        Dev_Tuning_Read_1A_Self7FRX = 0x0E55,
}

}
