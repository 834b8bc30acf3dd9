/*
 * Shared enumerations for channels, data formats, tool names, status codes, text-box masks and
 * window message IDs, plus a delegate type for message handlers. Most members have explicit
 * numeric values because those numbers are compared or combined elsewhere.
 */
namespace CommonExt
{
    /// <summary>
    /// The two single-bit members combine: _TX | _RX gives 0x03, which equals _Dual, so a channel
    /// can be tested bit by bit. The Description attributes hold display text, and _None's is
    /// empty.
    /// </summary>
    public enum enShortChannel
    {
        [System.ComponentModel.Description("")]
        _None = 0,
        [System.ComponentModel.Description("Y channel")]
        _TX = 0x01,
        [System.ComponentModel.Description("X channel")]
        _RX = 0x02,
        [System.ComponentModel.Description("X channel & Y channel")]
        _Dual = 0x03
    }

    public enum enShortDataFormat
    {
        [System.ComponentModel.Description("Original")]
        inOriginal = 0,
        [System.ComponentModel.Description("Resistance")]
        iResistance = 1,
    }

    public enum enSpinDirection
    {
        Normal = 0,
        Horizontal,
        Vertical
    }

    public enum enSwitch
    {
        /// <summary>
        /// Enable is zero, so an unassigned enSwitch field defaults to Enable.
        /// </summary>
        Enable = 0,
        Disable = 1
    }

    public enum enSysBusy
    {
        /// <summary>
        /// The codes are explicit and not contiguous, and Empty is 0xff, so default(enSysBusy) is
        /// 0, which matches no member.
        /// </summary>
        Empty = 0xff,
        Free = 0x50,
        Busy_System = 0x51,
        Busy_TP_Init = 0x52
    }

    /// <summary>
    /// Members run from 0 to 4 in order, so Screen_Number is 4, and reordering changes every later
    /// value.
    /// </summary>
    public enum enSystem { Save_Date = 0, ProfileVersion, ITS_Tool_Ver, ProtocolVersion, Screen_Number };

    public enum enTextBox
    {
        /// <summary>
        /// Each value occupies its own hex digit, so members share no bits and can be ORed:
        /// textBox_Max | textBox_Delta gives 0x101.
        /// </summary>
        textBox_Max = 0x01,
        textBox_Min = 0x10,
        textBox_Delta = 0x100,
        TextBox_Info = 0x1000,
        textBox_CurrentMax = 0x10000,
        textBox_CurrentMin = 0x100000,
        textBox_CurrentDelta = 0x1000000,
    }

    public enum enToolName
    {
        Main,
        ConsoleTool,
        PaintTool,
        CDCTool,
        UpgradeTool,
        TuningTool,
        SensorTestTool,
        MultiSensorTestTool,
        AnalyzerTool,
        C_Model,
        HexToIxbenix,
        PanelTest,
    }

    /// <summary>
    /// Touch status
    /// </summary>
    public enum enTouchStatus
    {
        Touch = 0,
        Release,
        Hover
    }

    public enum enWM_MSG
    {
        /// <summary>
        /// WM_USER is the Win32 base for application-defined messages, and the five below it are
        /// standard Win32 codes.
        /// </summary>
        WM_USER = 0x400,

        WM_NCLBUTTONDOWN = 0xA1,
        WM_Devicechange = 0x0219,
        WM_LBUTTONDOWN = 0x0201,
        WM_PARENTNOTIFY = 0x210,
        WM_RBUTTONDOWN = 0x0204,

        /// <summary>
        /// WM_I2CError is 0x401, which is WM_USER + 1. Every later member counts up by one, so
        /// WM_ToolClose is 0x402, and inserting a member shifts all values after it.
        /// </summary>
        WM_I2CError = 0x0401,
        WM_ToolClose,
        WM_ShowTips,
        WM_tabControlSwitch,
        WM_AutoSelectIC,

        WM_DBG_MSG_Show,
        WM_GUI_SET_BTNs,
        WM_PLEASE_WAIT,
        WM_ShowColorGrid,
        WM_ResetToolStatus,
        WM_UsbDeviceNotification,
        WM_Change_UI_Status,
        WM_TableMainEnable,
        WM_CommonFlow_Msg,
        WM_CDC_TypeInit,
        WM_CDC_SyncContexMenu,
        WM_CDC_Start,
        WM_CDC_FrameShow,
        WM_CDC_CheckedFormat,
        WM_CDC_Record_Idx,
        WM_CDC_Replay_FrameInfo,
        WM_CDC_Replay_SwitchTab,
        WM_CDC_Replay_Frame,

        //Upgrade tool
        WM_SetProgressBar,
        WM_SetProgressBar_Maximum,
        WM_Program_UI_Status,
        WM_Program_Status,
        WM_Program_Button,
        WM_Program_Message,
        WM_Upgrade_Info,

        //Paint tool
        WM_PenDrawingLine,
        WM_PaintDrawingLine,
        WM_PaintCMMonitorData,
        WM_PaintMenuClose,
        WM_PaintReplayFrame,

        //SenTest tool
        WM_SenTest_All_Finish,
        WM_SenTest_UpdateTestInfo,
        WM_SenTest_UIUpdata,
        WM_SenTest_ModeChange,
        WM_SenTest_Warning_FormShow,
        WM_SenTest_DrawingReset,
        WM_SenTest_PaintFinish,
        WM_SenTest_FPC_OpenTest,

        WM_ReceiverData,
        WM_AppendLog,

        //Tuning tool
        WM_TuningChangeControl,
        WM_Tuning_UI_Init,
        WM_Tuning_Message,

        WM_AutoScanCH_Message,

        //SenorTest
        WM_LineTestInfoUpdate,
        WM_LineTestChangeRibbonUI,

        WM_LineTestFuncGenOperator,
        WM_LineTestSpecialAction,

        WM_PaintFullScreenExit,
        WM_PaintFullScreenClear,
        WM_PaintBackToHome,

        WM_CModel_UpdateColorGrid,
        WM_CModel_UpdatePainting,
        WM_CModel_UpdateRecordTag,
        WM_CModel_UpdateDebugMsg,
    }

    /// <summary>
    /// The Message is passed by ref so that a handler can change it in place.
    /// </summary>
    public delegate void function(ref System.Windows.Forms.Message msg);
}
