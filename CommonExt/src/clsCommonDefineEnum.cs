/*
 * Declares the shared named constants of the CommonExt tools: status and busy codes, tool
 * identifiers, window message numbers, spec format, visibility and show-type codes, panel and pen
 * fields, and test options. None of it holds logic, so what matters is each member's number.
 * Unless a value is set, that number comes from the member's position, so inserting or reordering
 * members shifts every value after them, while appending keeps earlier ones. Several enums give
 * one number more than one name, and some carry Description attributes whose display text differs
 * from the member name.
 */
namespace CommonExt
{
    /// <summary>
    /// Numbered by position from 0, so SENDING_FILE is 0 and HIDE is 8; a zero-initialized field of
    /// this type reads as SENDING_FILE.
    /// </summary>
    public enum enSTATUS_
    {
        SENDING_FILE, PROGRAM_SLAVE, RECONNECTING, SEARCH_DEV,
        FINISH, SWITCH_MODE, PROGRAM_FAIL, SHOW, HIDE
    }
    /// <summary>
    /// Explicit codes: Free, Busy_System and Busy_TP_Init are consecutive from 0x50 and Empty is
    /// 0xFF, so all four fit in one byte although the enum is int-based; casting any other number
    /// gives an unnamed value.
    /// </summary>
    public enum enSysBusy
    {
        Empty = 0xFF,
        Free = 0x50,
        Busy_System = 0x51,
        Busy_TP_Init = 0x52
    }
    /// <summary>
    /// Numbered by position, Main 0 through ItoSocket 24 (ConsoleTool 1, FW_Upgrade 14, ITS_Tool
    /// 19), so code that stores these numbers keeps working only if new tools are appended.
    /// </summary>
    public enum enToolName
    {
        Main, ConsoleTool, PaintTool, CDCTool, UpgradeTool, TuningTool, FreSpectrumTool, ChargeDumpTool, SensorTestTool,
        MultiSensorTestTool, AnalyzerTool, C_Model,HexToIxbenix,PanelTest,
        FW_Upgrade,
        VendorCmdTool,
        Maximum_Coordinate_Mapping,
        MPAPTool,
        Pen_Status,
        ITS_Tool,
        enPaintTool,
        ITS_SensorTest_MultiDev,
        MultiAutoTest,
        ParametersSetting,
        ItoSocket,
    }
    public enum enSpinDirection
    {
        Normal, Horizontal, Vertical
    }
    /// <summary>
    /// Each member occupies its own hex digit (1, 0x10, 0x100 up to 0x10000000), so members combine
    /// with bitwise OR without overlapping, e.g. textBox_Max | textBox_Delta is 0x101, and HasFlag
    /// or a mask tests each one separately.
    /// </summary>
    [System.Flags]
    public enum enTextBox
    {
        textBox_Max = 1, textBox_Min = 16, textBox_Delta = 256,
        TextBox_Info = 4096,
        textBox_CurrentMax = 65536, textBox_CurrentMin = 1048576, textBox_CurrentDelta = 16777216,
        textBox_Win2Cnt = 268435456
    }
    /// <summary>
    /// Message numbers carried in a Windows message's Msg field; the enum mixes standard Win32
    /// codes with two blocks of custom codes that count up from a set start.
    /// </summary>
    public enum enWM_MSG
    {
        /// <summary>
        /// These first six equal the standard Win32 values for WM_USER, WM_NCLBUTTONDOWN,
        /// WM_DEVICECHANGE, WM_LBUTTONDOWN, WM_PARENTNOTIFY and WM_RBUTTONDOWN, so they can be
        /// compared directly with messages from the system.
        /// </summary>
        WM_USER = 0x0400,
        WM_NCLBUTTONDOWN = 0xA1,
        WM_Devicechange = 0x0219,
        WM_LBUTTONDOWN = 0x0201,
        WM_PARENTNOTIFY = 0x210,
        WM_RBUTTONDOWN = 0x204,
        /// <summary>
        /// The custom block starts at WM_USER + 1, i.e. 0x401, and each following member adds one
        /// (WM_ToolClose 0x402, WM_ShowTips 0x403, and so on through WM_CheckLCMFixtureGPIO).
        /// </summary>
        WM_I2CError = WM_USER + 1,
        WM_ToolClose,
        WM_ShowTips,
        WM_tabControlSwitch,
        WM_AutoSelectIC,
        WM_DBG_MSG_Show, WM_GUI_SET_BTNs,
        WM_PLEASE_WAIT, WM_ShowColorGrid, WM_ResetToolStatus,
        WM_UsbDeviceNotification, WM_Change_UI_Status,
        WM_TableMainEnable,WM_CommonFlow_Msg,
        WM_CDC_TypeInit, WM_CDC_SyncContexMenu, WM_CDC_Start, WM_CDC_FrameShow,
        WM_CDC_CheckedFormat, WM_CDC_Record_Idx,WM_CDC_Replay_FrameInfo,
        WM_CDC_Replay_SwitchTab,WM_CDC_Replay_Frame,
        WM_SetProgressBar, WM_SetProgressBar_Maximum,
        WM_Program_UI_Status, WM_Program_Status, WM_Program_Message,WM_Upgrade_Info,
        WM_PenDrawingLine,
        WM_PaintDrawingLine,WM_PaintCMMonitorData,WM_PaintMenuClose,WM_PaintReplayFrame,
        WM_SenTest_All_Finish, WM_SenTest_UpdateTestInfo,
        WM_SenTest_UIUpdata, WM_SenTest_ModeChange, WM_SenTest_Warning_FormShow,
        WM_SenTest_DrawingReset, WM_SenTest_PaintFinish, WM_SenTest_FPC_OpenTest,
        WM_ReceiverData,
        WM_AppendLog,
        WM_TuningChangeControl,WM_Tuning_UI_Init, WM_Tuning_Message,
        WM_AutoScanCH_Message,
        WM_LineTestInfoUpdate,WM_LineTestChangeRibbonUI,WM_LineTestFuncGenOperator, WM_LineTestSpecialAction,
        WM_PaintFullScreenExit,WM_PaintFullScreenClear,WM_PaintBackToHome,
        WM_PanelTest_UpdateFrequencyValue,
        WM_CModel_UpdateColorGrid,WM_CModel_UpdatePainting,WM_CModel_UpdateRecordTag,WM_CModel_Replay,
        WM_ShowErrorDialog_Mask,
        WM_ShowErrorDialog,
        WM_ShowShortTestPattern,
        WM_EnterCModelPage,WM_CModel_ChangeSetting,WM_CModel_StartStopRecord,
        WM_PanelTest_StartStopRecord,WM_PanelTest_WriteTuningData,
        WM_PanelTest_SetFuncGenFrequency,
        WM_Show_SensorTest_Warning_Box,
        WM_CheckLCMFixtureGPIO,
        /// <summary>
        /// Setting 0xFF restarts numbering: the 114 members after it run from WM_Update_Form_A at
        /// 0x100 to WM_NOTIFY_FUNCTION_SESSION at 0x171, below WM_USER and so apart from the 0x401
        /// block.
        /// </summary>
        WM_Input = 0xFF,
        WM_Update_Form_A,
        WM_ShowErrMessageBox,
        WM_FormInvoke_CDCTool,
        WM_UPDATE_C_MODEL_DATA,
        WM_UPDATE_C_MODEL_REPORT,
        WM_UPDATE_C_MODEL_RECORD_STATUS,
        WM_MsgReadDevInfo,
        WM_MsgChangePage,
        WM_MsgCheckChecksum,
        WMP_Command_Process,
        WMP_SHOWmsg,
        WM_ShowMessage,
        WM_UPDATE_STATIC_TEXT,
        WM_UPDATE_PROGRESS_INT,
        WM_UPDATE_PROGRESS,
        WM_GET_USB_INFO,
        USER_REPORT_PROTOCL_REZ,
        FUNCTIONMETHOD_UP_DATA,
        USER_REPORT_PROTOCL_PEN,
        WM_INIT_TEST_ITEM_PROGRESS,
        WM_UPDATE_TEST_ITEM_RESULT,
        WM_USER_PRINT_MSG_TO_PAINTBOOTH,
        WM_USER_MAIN_SEND_DATA_2_PAINTFORM,
        WM_USER_FW_MODE_STATUS,
        WM_USER_ITS_COMMAND_STATUS,
        WM_USER_UPDATE_FIRMWARE_ARYS,
        WM_USER_DECODE_DATA,
        OP_GRID,
        OP_USB_USE,
        OP_STATUS_MSG,
        OP_DSTATUS,
        WM_FWTOOL,
        WM_Add_String,
        WM_Last_Message,
        MultiDevice_MSG,
        MessageBox_MSG,
        LogWrite,
        Check_Device_IsConnected,
        FormEvt,
        RefreshFWForm_ShowMSG,
        WM_Update_MainForm,
        WM_Update_FirmwareUpgradeForm,
        WM_Update_Process,
        WM_MESSAGE_OUT,
        DL_MESSAGE,
        TextMsg,
        WM_UPDATE_CONSOLE,
        WM_REPORT_RATE,
        WM_REPORT_RATE_1,
        WM_AP_LOG_UPDATE,
        WM_PENETRATION_TEST_MESSAGE,
        WM_UPDATE_STATUS,
        WM_MAC_UI_CONTROL,
        WM_MAIN_TEST_STATUS,
        WM_MAIN_ERROR_CODE_MSG,
        WM_TSET_RESULT_CHANGE,
        WM_MAIN_PROGRESS_BAR,
        WM_USER_MultiModeFunction,
        WM_USER_UPDATE_RESET_STATUS,
        WM_USER_TOOL_MSG,
        WM_MSG_MULTIDEV_MSGBOX,
        WM_MULTI_SHOW_ERR,
        WM_Multi_DeviceControl,
        WM_MultiDev_Progressbar,
        WM_TESTRUN_CTRL,
        WM_UpdateTestProcessBar,
        WM_SHOW_MASSAGE_BOX,
        WM_ChangeTotalProcessBar,
        THREAD_STEP_INFO,
        THREAD_MAX_STEP,
        WM_MY_SHOW_TIMEOUT,
        csWM_UI_GET_MainFormReadFlagColor,
        csWM_UI_LST_TabButton,
        csWM_UI_SET_MainFormReadFlagColor,
        PriFormData,
        RecoverWarningTool,
        UPDATE_PHOTO,
        UPDATE_TEST_RESULT,
        SHOW_WARNINGBOX_MSG,
        RETURN_Connect_ITS,
        CLOSEMESSAGEBOXBYTIMER,
        UPDATE_TEST_ITEM_STATUS,
        MP_TEST_DIALOG_MSG,
        Finish_Test,
        Click_Button,
        Close_Dialog,
        Message_Dialog,
        WM_AutoMsgBox,
        WM_USER_DISPLAY_MSGBOX,
        s_Message_rev_show,
        s_Message_rev_cdc_add_items,
        s_Message_rev_CDC_Select_item,
        AddTextMsg,
        UpdateProgressBar,
        Process_Bar_Exit_Loop,
        Process_Bar_Control,
        WmUpDateProgressBar,
        WmShowProgressBar,
        WmInitialProgressBar,
        WmCustAPI,
        enShow_Window,
        WM_DATA_SEND,
        WM_VCHECK_SEND,
        BaseMsg,
        WM_SET_STEP_COUNT,
        WM_UPDATE_STEP_COUNT,
        WM_SHOW_MESSAGE_BOX_FORM,
        MS_MSG_UPDATERICHTEXTBOX,
        WM_DisconnectHID_REDRAW,
        WM_MULTIDEV_FWUPGRADE,
        WM_UPDATE_BAR,
        WM_LOCK_INFO_PIC,
        WM_USERMODE,
        WM_NOTIFY_FUNCTION_SESSION,
    }
    public enum enReport
    {
        Path,
        PathRule,
        ReportFolderRule,
        ReportFileRule,
        Barcode_Length,
        Barcode_ScanInterval,
        Barcode_SpecifiedFormat,
        ReportFileFormat,
        GenResult_TXT,
        MPResult_Save,
        MPResult_StationName,
        MPResult_Number,
        ChromeInfo_CustomerID,
        ChromeInfo_FWID,
        Barcode_FocusEnter,
        UID_Display_Count,
        BlkInfoEn,
        LogSpecDescription,
        RuleNamePath,
    }
    public enum enSystem
    {
        Save_Date,
        ProfileVersion,
        ITS_Tool_Ver,
        ProtocolVersion,
        Screen_Number
    }
    /// <summary>
    /// Positional values run from _Hex 0, _Double 1, _String 2, _Bool 3 through Remark 22; the
    /// three aliases at the end reuse values and add none.
    /// </summary>
    public enum enSPECFormat
    {
        _Hex, _Double, _String, _Bool,
        Text,
        Number,
        FORMAT_NONE,
        Integer,
        Boolean,
        Value,
        Data,
        Int_DEC,
        Int_HEX,
        TEXT_Tab,
        Int,
        Select,
        Condition,
        ReadFilePath,
        None,
        NonEmpy,
        Combo,
        ENUM,
        Remark,
        // The set-up's own format names for the first four: the settings grid reads those. (Last,
        // so that no member after them takes their values.)
        FORMAT_STRING = _String,
        FORMAT_BOOL = _Bool,
        /// <summary>
        /// FORMAT_INT is 1, the value of _Double, so an integer-format spec compares equal to
        /// _Double; Integer (7) and Int (14) are separate values.
        /// </summary>
        FORMAT_INT = _Double,
    }
    /// <summary>
    /// False is 0 and sits first, so a zero-initialized or unset visibility reads as False, which
    /// is also INVISIBLE and None.
    /// </summary>
    public enum enSPECVisible
    {
        False, True, Setting_Only,
        Visible,
        VISIBLE,
        DEBUG_VISIBLE,
        Sub_Function_Keep_Hide,
        Sub_Function_Show,
        Sub_Function_Show_Edit,
        Hide,
        Disable,
        Normal,
        Visble,
        Both,
        UI,
        visible,
        normal,
        unvisible,
        Default,
        InSideVisible,
        OutSideVisible,
        // Hidden specs: the pages test False, INVISIBLE or None for the same thing. (Last, so
        // that no member after them takes their values.)
        INVISIBLE = False,
        None = False,
    }
    /// <summary>
    /// TextBox is 16 by position, after DataGridViewTextBox 0 through Lab 15.
    /// </summary>
    public enum enSPECShowType
    {
        DataGridViewTextBox, DataGridViewComboBox, DataTable, Checkbox, ComboBox,
        NoShow,
        SHOW_ONLY,
        Show_UerDefine,
        Is_TextEdit,
        HIDE,
        HEX,
        HEX2,
        None,
        Const,
        Boolean,
        Lab,
        TextBox,
        Image,
        ComBox,
        Edit,
        SpecArea,
        Combo,
        Min_Only,
        Auto,
        BrowseButton,
        NUD,
        NewLine,
        TextBox_Side_By_Side,
        // The IC-verify specs (IC type, interface, PID, channels) are text boxes: their value
        // stands in dtValue, which UpdateProtocolInfo overwrites.
        SingleShowAndCheck = TextBox,
        ExtraControl = TextBox,
    }
    public enum enReportPathRule
    {
        //測試結果文件匯出檔案目錄規則
        [System.ComponentModel.Description("Absolute Path")]
        Absolute_Path,
        [System.ComponentModel.Description("Relative Path")]
        Relative_Path
    }
    /// <summary>
    /// Only the first six members carry descriptions; the rest are numbered by position from AAXmax
    /// 6 on.
    /// </summary>
    public enum enPanel_Info
    {
        /// <summary>
        /// XChannel and YChannel share the text "IC Channel", so a lookup from description back to
        /// member cannot tell them apart.
        /// </summary>
        [System.ComponentModel.Description("IC Channel")]
        XChannel,
        [System.ComponentModel.Description("IC Channel")]
        YChannel,
        [System.ComponentModel.Description("TouchKeyChannel")]
        TouchKeyChannel,
        [System.ComponentModel.Description("X_resolution")]
        X_resolution,
        [System.ComponentModel.Description("Y_resolution")]
        Y_resolution,
        [System.ComponentModel.Description("Fingers_counts")]
        Fingers_counts,
        AAXmax,
        AAXmin,
        AAYmax,
        AAYmin,
        PenType,
        AA_X,
        AA_Y,
        Panel_Code,
        Panel_GenerationFilter,
        Panel_MaterialName,
        Panel_ProductsSuppliers,
        AAX,
        AAY,
        KeyAmount,
        Physical_X,
        Report_X,
        Physical_Y,
        Report_Y,
        JP_Mode,
        ReportRate,
        MaxPoint,
        KeyAmounts,
        X_RES,
        PhysicalRes_X,
        Y_RES,
        PhysicalRes_Y,
        PhysicalRes_Press,
        Sensor_Counts,
        MaxTouchPoint,
        PenSupport,
        DisX,
        DisY,
        Panel_End_Y,
        Panel_Height,
        Panel_Start_Y,
        Panel_Width,
        Pen,
        ReportMaxCycle,
        ReportMinCycle,
        ScreenInfo_Xmax,
        ScreenInfo_Ymax,
        SenPitch,
        SenWidth,
    }
    public enum enPenTiltType
    {
        [System.ComponentModel.Description("X Tilt & Y Tilt")]
        XY_Tilt = 0,
        [System.ComponentModel.Description("Tilt & Azimuth")]
        Tilt_Azimuth
    }

    /// <summary>
    /// none is -1 and the axes start at 0, so _X and _Y can index a two-element array directly.
    /// </summary>
    public enum enPenCDC
    {
        none = -1,
        _X = 0, _Y,
        /// <summary>
        /// End is 2, one past _Y; the members after it take 3 through 6.
        /// </summary>
        End,
        PenOrgData,
        PenOrgData_Signal,
        X_pen_CDC,
        Y_pen_CDC,
    }
    public enum enPenSNRX
    {
        Pen_SNR_X_0 = 0, Pen_SNR_X_1, Pen_SNR_X_2, Pen_SNR_X_3, Pen_SNR_X_4, Pen_SNR_X_5
    }
    public enum enPenSNRY
    {
        Pen_SNR_Y_0 = 0, Pen_SNR_Y_1, Pen_SNR_Y_2, Pen_SNR_Y_3, Pen_SNR_Y_4, Pen_SNR_Y_5
    }

    public enum enPenTerm
    {
        Term_1 = 0, Term_2, Term_3, Term_4, Term_5, Term_6
    }

    public enum enPenPressureEffect
    {
        None = 0, x1, x2
    }
    /// <summary>
    /// Numbering starts at 1 so each value matches its "Line n" description (Group3 is 3); zero is
    /// not a named member, so a default value of this type has no name.
    /// </summary>
    public enum enRectangle
    {
        [System.ComponentModel.Description("Line 1")]
        Group1 = 1,
        [System.ComponentModel.Description("Line 2")]
        Group2,
        [System.ComponentModel.Description("Line 3")]
        Group3,
        [System.ComponentModel.Description("Line 4")]
        Group4
    }
    /// <summary>
    /// The four described directions take 0 to 3; Left through TopAndDown continue at 4 to 7
    /// without display text.
    /// </summary>
    public enum enRectangleDirection
    {
        [System.ComponentModel.Description("Left to Right")]
        LeftToRight = 0,
        [System.ComponentModel.Description("Top to Bottom")]
        TopToBottom,
        [System.ComponentModel.Description("Right to Left")]
        RightToLeft,
        [System.ComponentModel.Description("Bottom to Top")]
        BottomToTop,
        Left,
        Right,
        LeftAndRight,
        TopAndDown,
    }
    /// <summary>
    /// Null is -1 so the selectable items start at 0 (SensorID 0, PID 3); SensorID's description is
    /// "SENSOR_ID", not its member name.
    /// </summary>
    public enum enTestSelect
    {
        Null=-1,
        [System.ComponentModel.Description("SENSOR_ID")]
        SensorID,
        [System.ComponentModel.Description("EDID")]
        EDID,
        [System.ComponentModel.Description("FWID")]
        FWID,
        [System.ComponentModel.Description("PID")]
        PID
    }
    /// <summary>
    /// Only two distinct values exist, Painting1 0 and Painting2 1, so every alias resolves to one
    /// of them.
    /// </summary>
    public enum enPaintingCount
    {
        Painting1, Painting2,
        /// <summary>
        /// The painting tools key their two finger/pen sets by these names; Normal is the first set.
        /// </summary>
        FingerMax = Painting1,
        FingerMin = Painting2,
        Normal = FingerMax,
        Main = Painting1,
        MutualFirst = Painting1,
        MutualSecond = Painting2,
    }
    public enum enReadFrom
    {
        INI,Memory,Report,
        File,
        MainSetting_KeyNames,
        MainSetting_MEMORY,
        fReport,
        CSV,
        File_Path,
        base_value,
        active_value,
        Device,
        FromDevice,
    }
    /// <summary>
    /// Enable is 0, so a zero-initialized switch field reads as Enable.
    /// </summary>
    public enum enSwitch
    {
        Enable,Disable
    }
    public enum enSelf
    {
        Sense,Drive,X,Y,
        XSelf,
        YSelf,
        TX_OpenShort,
    }
    /// <summary>
    /// Stop is 0 and UnSet 12, so a zero-initialized field reads as Stop rather than UnSet.
    /// </summary>
    public enum enSensorTest
    {
        Stop,SingleMode,MultiMode,
        SENSOR_START_TEST,
        CloseSensorTest,
        Penetrability_Test,
        MUTUAL_SENSE,
        SELF_SENSE,
        SENSEE_OFF,
        Painting,
        IdleMode,
        AutoMode,
        UnSet,
    }
    /// <summary>
    /// Numbering starts at 1 (Sync 1, _5mm 2, Free 3), so 0 is not a named status.
    /// </summary>
    public enum enPenSyncStatus
    {
        Sync = 1,_5mm,Free
    }
    /// <summary>
    /// Touch is 0 and TouchButNoMove 3.
    /// </summary>
    public enum enTouchStatus
    {
        Touch = 0, Release, Hover,
        TouchButNoMove,
    }
    /// <summary>
    /// Byte-based and equal to CPHA * 2 + CPOL per the descriptions: Mode10 is 2 for CPHA 1 and
    /// CPOL 0, and Mode11 is 3.
    /// </summary>
    public enum enSPIPhaPol : byte
    {
        [System.ComponentModel.Description("CPHA = 0,CPOL = 0")]
        Mode00 = 0,
        [System.ComponentModel.Description("CPHA = 0,CPOL = 1")]
        Mode01 = 1,
        [System.ComponentModel.Description("CPHA = 1,CPOL = 0")]
        Mode10 = 2,
        [System.ComponentModel.Description("CPHA = 1,CPOL = 1")]
        Mode11 = 3
    }
    /// <summary>
    /// Close_Monitor and NewForm are set to 0 and 1; Solid_GreenBlock follows as 2.
    /// </summary>
    public enum enPatternType
    {
        [System.ComponentModel.Description("Close_Monitor")]
        Close_Monitor = 0,
        [System.ComponentModel.Description("NewForm")]
        NewForm = 1,
        [System.ComponentModel.Description("Solid_GreenBlock")]
        Solid_GreenBlock,
    }
    public enum enSenTest_FPC_OpenTest
    {
        _Show, _Stop,
        _Set_AllInitValue, _Set_TimerText, _Set_BarValue
    }
    /// <summary>
    /// Err is -1 so the play states start at 0 (Play 0, Backward 3).
    /// </summary>
    public enum enPlaybackStatus
    {
        Err = -1,
        Play,
        Stop,
        Forward,
        Backward
    }
    /// <summary>
    /// The descriptions cross the prefixes: _TX reads "Y channel" and _RX reads "X channel", with
    /// _Dual 3 covering both; later members continue from 4 without descriptions.
    /// </summary>
    public enum enShortChannel
    {
        [System.ComponentModel.Description("")]
        _None,
        [System.ComponentModel.Description("Y channel")]
        _TX,
        [System.ComponentModel.Description("X channel")]
        _RX,
        [System.ComponentModel.Description("X channel & Y channel")]
        _Dual,
        ShortChannelX,
        ShortChannelY,
        Short,
        YtoGND,
        XtoGND,
        Note,
        C_TX_Y,
        C_RX_X,
        TX_MODE,
        RX_MODE,
    }
    /// <summary>
    /// Explicitly starts at 0 (inOriginal); IIR_Readable is 3.
    /// </summary>
    public enum enShortDataFormat
    {
        [System.ComponentModel.Description("Original")]
        inOriginal = 0,
        [System.ComponentModel.Description("Resistance")]
        iResistance,
        [System.ComponentModel.Description("PHY_ADDR")]
        PHY_ADDR,
        [System.ComponentModel.Description("IIR_Readable")]
        IIR_Readable,
    }
}
