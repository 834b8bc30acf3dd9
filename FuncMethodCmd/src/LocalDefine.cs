using System;

namespace FuncMethodCmd
{
    /// <summary>
    /// Return codes of the native-style I/O callbacks; errors are negative.
    /// </summary>
    public enum retval
    {
        E_OK = 0,
        E_TIMEOUT = -1,
        E_READ_FAILED = -2,
        E_ACK_FAILED = -3,
        E_FILE_SIZE = -4,
        E_READ_FLASH_FAIL = -5,
        E_CHANGE_TO_ITS_FAILED = -6,
    }

    /// <summary>
    /// Error codes of the Wi-Fi transfer helpers. Wifi_Var returns -1 on a failed transfer;
    /// ERR_PLL is a tolerated receive state and must differ from it.
    /// </summary>
    public enum CmdErrDef
    {
        ERR_NONE = 0,
        ERR_RCV_TIMEOUT = -2,
        ERR_ARGUMENT = -3,
        ERR_PLL = -100,
    }

    /// <summary>
    /// Report IDs on the Wi-Fi I2C path: bridge replies come on report 0x03.
    /// </summary>
    public enum REPORT_ID2
    {
        BRIDGE = 0x03,
        I2C_DATA = 0x04,
    }

    /// <summary>
    /// Byte 4 of an interrupt-in ACK packet.
    /// </summary>
    public enum AA
    {
        INTERRUPT = 0xAC,
    }

    /// <summary>
    /// Bytes 2 and 3 of a 0xA4 long-packet read request ([0x03, 0xA4, 0, 0, length L, length H, cmd]).
    /// </summary>
    public enum PACKET_CMD_Sub
    {
        ModeB_Byte0 = 0x00,
        ModeB_Byte1 = 0x00,
    }

    /// <summary>
    /// Section names of CDCTool.ini read by the native CDC settings.
    /// </summary>
    public enum INI_SECTION
    {
        ShortTest,
        OpenDelta_Info,
    }

    /// <summary>
    /// Positions in the V3 all-node initial parameters: the command byte, then the config byte
    /// (high byte when a fourth byte follows).
    /// </summary>
    public enum enRecordInitParameters
    {
        enCMD = 1,
        enConfig = 2,
    }

    /// <summary>
    /// Error codes of the native firmware update (returned negated).
    /// </summary>
    public enum ErrCode
    {
        eUpgradeErr_Hex_File_NotFound = 1,
        eUpgradeErr_Hex_File_Invalid_MCU = 2,
        eUpgradeErr_Hex_Get_Block_Log_Fail = 3,
        eUpgradeErr_Handle_Invalid = 4,
    }

    #region Message parameters of the tool forms
    public enum UpgradeProgressBarStatus
    {
        Start,
        Running,
        Finish,
    }

    public enum eProgStep
    {
        Erase,
        Program,
        Verify,
    }

    public enum eProgress
    {
        Begin = 0,
        End = 100,
    }

    public enum ProgressBar_Index
    {
        Idle,
        Start,
        End,
    }

    public enum enFW_UpgradeStatus
    {
        Programing,
        FW_Error,
    }

    public enum FWStaus
    {
        Done,
        Finish,
    }

    public enum enFWEvtName
    {
        FW_UpgradeStatus,
    }

    public enum UpdateErrorTypeEx
    {
        eUpdateErrorTypeEx_WaitChipReady_Busy = 5,
        eUpdateErrorTypeEx_InvokeUpgradePrepare_Fail,
        eUpdateErrorTypeEx_Upgrade_Fail,
        eUpdateErrorTypeEx_CDC_Init_Fail,
    }

    public enum EN_UpdateProocessStates
    {
        UPDATING,
    }

    public enum EN_ParseResponse
    {
        I2C_INTERFACE_ERROR = 0xF0,
    }

    public enum Host_Direct_API
    {
        EntryBL,
    }

    public enum Form_Update_Process
    {
        Switch_Mode,
    }

    public class FirmwareUpgradeForm
    {
        public enum RestScreenValue
        {
            Range_Pass,
            EnabledButton,
        }
    }

    public enum BtnPanelName
    {
        Upgrade,
    }

    public enum enPanelNameStatus
    {
        MasterPanel,
        SlavePanel,
    }

    public enum enMacUiCtrlType
    {
        Short_Pattern,
        PanelTest_White_Red_Green_Blue,
        WHITE_IMG,
        ST_Close,
    }

    public enum MULTI_TOOL_FUN
    {
        SWITCH_EVENT,
        DEVICE_ADDR_MODULESTATUS_EVENT,
    }

    public enum EventParam
    {
        Start_Test,
        End_Test,
    }

    /// <summary>
    /// Steps of the open test shown on the test progress bar.
    /// </summary>
    public enum TestItem
    {
        Open_Test,
        Alloc_Buffer,
        Calc_OpenTest,
        Judge_OpenTest,
    }

    public enum enWM_MultiDev
    {
        DevTestStart,
    }
    #endregion

    /// <summary>
    /// Test item numbers reported by the native sensor test; the items it shares with
    /// GenLog.SensorTest.SENSORTEST_ITEM keep those numbers.
    /// </summary>
    public enum TestItemNameFromDLL
    {
        ST_GPIO_TEST = 3,
        ST_SHORT_TEST = 6,
        ST_ADC_TEST = 9,
        ST_P2P_TEST = 12,
        ST_POWER_TEST = 14,
        ST_SRAM_TEST = 17,
        ST_FW_FIXED = 18,
        ST_GRID_TEST = 20,
        ST_SIGNATURE_TEST,
        ST_SENSOR_SPEED_TEST,
        ST_PEAK_TEST,
        ST_MAPPING_TEST,
        ST_FPC_TEST,
    }

    /// <summary>
    /// Section and key names of the profile's main settings.
    /// </summary>
    public enum SectionName
    {
        Report,
    }

    public enum KeyName
    {
        Path,
        PathRule,
        ReportFolderRule,
        ReportFileRule,
        ReportFileFormat,
        GenResult_TXT,
        UID_Display_Count,
    }

    /// <summary>
    /// Custom API requests to the main form (WmCustAPI).
    /// </summary>
    public enum APINameAndParamType
    {
        Api_SetPattern,
    }

    /// <summary>
    /// Return code of the native sensor-test callbacks.
    /// </summary>
    public enum errorCode
    {
        SUCCESS = 0,
    }

    /// <summary>
    /// Byte index of the pen kind in a pen report, and its values.
    /// </summary>
    public enum PktIndex
    {
        eKind = 3,
    }

    public enum EPenKind
    {
        PEN_KIND_HOVER = 0x01,
        PEN_KIND_Touch = 0x03,
    }

    /// <summary>
    /// First byte of the V6 touch (0x48), touch with extended data (0x49) and pen (0x0C) reports.
    /// </summary>
    public enum enReportId
    {
        REPORT_TOUCH = 0x48,
        REPORT_TOUCH_DECH = 0x49,
        REPORT_PEN = 0x0C,
    }

    public enum StatusType
    {
        Down,
        Up,
        Continue,
    }

    public enum enLogType
    {
        Pass,
        Fail,
    }

    /// <summary>
    /// Column width of the padded console log labels.
    /// </summary>
    public static class LogSize
    {
        public const int Short = 30;
    }

    /// <summary>
    /// Feature report buffer of the USB GetFeature replacement.
    /// </summary>
    public static class EventType_Base
    {
        public const int wFeatureBuffer_Size = 64;
    }
}
