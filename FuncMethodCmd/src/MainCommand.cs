/*
 * Defines the numeric vocabulary of a touch-panel command protocol as nested enums and constants:
 * command codes grouped by their high nibble, bridge commands, report IDs, and byte offsets into
 * version, status, panel, key and scan-channel replies. Everything sits in Command, and CMD_V3 and
 * CMD_V6 inherit from it, so CMD_V6.TP_CMD_0X4.Get_PID names the same member as
 * Command.TP_CMD_0X4.Get_PID, while each subclass adds its own panel-info layout. No state or
 * methods are held, and callers cast members to byte or int when building or parsing packets. Many
 * enums use implicit numbering, so a member's position is its value and inserting one shifts every
 * later member.
 */
using System;

namespace FuncMethodCmd
{
    public class Command
    {
        /// <summary>
        /// Each member's value is its command byte. The Description text is attribute metadata read
        /// through reflection, not part of the value, so changing it never changes what is sent.
        /// </summary>
        public enum TP_CMD_0X2
        {
            [System.ComponentModel.Description("V6.0.3")]
            Get_PanelInfo_20 = 0x20,
            [System.ComponentModel.Description("V6.0.0")]
            Get_ScreenInfo_21 = 0x21,
            [System.ComponentModel.Description("V6.0.3")]
            Get_KeyInfo_22 = 0x22,    //0x22

            [System.ComponentModel.Description("V6.0.0")]
            Get_CDC_DataBytes_25 = 0x25,
            [System.ComponentModel.Description("V6.0.4")]
            Get_TPSensor_ID_27 = 0x27,
            [System.ComponentModel.Description("V6.0.4")]
            Sensor_ID_test_28 = 0x28,//0x28
            [System.ComponentModel.Description("V6.0.4")]
            Set_INT_Pin_Test_29 = 0x29,
            [System.ComponentModel.Description("V6.0.4")]
            UART_Pin_Test_2A = 0x2A,
            [System.ComponentModel.Description("V6.0.7")]
            IO_Pin_Test_2B = 0x2B,
        }

        /// <summary>
        /// LockPoint_38 and TP_CMD_0XB.Set_CDC_init_38 are both 0x38. They differ only by enum
        /// type, so comparisons against a raw reply byte must be made on the cast number.
        /// </summary>
        public enum TP_CMD_0X3
        {
            LockPoint_38 = 0x38,
        }
        public enum TP_CMD_0X4
        {
            Get_FirmwareVersion_40 = 0x40,
            Get_ProtocolVersion_42 = 0x42,
            Get_CorelVersion_43 = 0x43,
            Get_TuningVersion_44 = 0x44,
            Get_FirmwareVersion_DualUSB = 0x45,
            Get_ChromeInfo = 0x46,
            /// <summary>
            /// This member shares 0x45 with Get_FirmwareVersion_DualUSB, so a byte cast back to
            /// TP_CMD_0X4 cannot tell the two apart, and ToString may print either name. Compare by
            /// value, not by name.
            /// </summary>
            Get_ICProductionInfo = 0x45,//4.5.5 Get IC Test ID
            Get_PID = 0x48,
        }
        public enum TP_CMD_0X6
        {
            Set_SWReset_60 = 0x60,
            Get_MCU_KernelVersion_61 = 0x61,
            Get_MCU_KernelInfo_62 = 0x62,
            Set_TurningParameter_63 = 0x63,
            Set_MPResult_64 = 0x64,
            R_W_Parameter_65 = 0x65,
            Set_ScanChannelInfo_67 = 0x67,
            R_W_FWSupportMode_68 = 0x68,
            Set_FreqScanInfo_69 = 0x69,
            Set_ShortTest_Para_6A = 0x6A,
            Set_DebugMode_Info_6B = 0x6B,
            Set_P2PTest_Info_6C = 0x6C,
            Set_Open_Delta_Info_6D = 0x6D,
            Set_Charge_Curve_Info_6E = 0x6E,
            Set_Pen_FSInfo_6F = 0x6F,
        }
        public enum TP_CMD_0XC
        {
            Get_CheckMode_C0 = 0xC0,
            Set_AP_Mode_C1 = 0xC1,
            Set_BL_Mode_C2 = 0xC2,
            Write_ROM_Data_C3 = 0xC3,
            Set_Write_En_C4 = 0xC4,
            Set_ROM_En_C5 = 0xC5,
            Get_Verify_Code_C7 = 0xC7,//0x05~0x08溯dataflash vefity code
            Set_ROM_Read_StartAddr_C8 = 0xC8,
            Set_Single_Write_Len_C9 = 0xC9,
            Get_Data_ChkSum_CA = 0xCA,
            Set_Slave_Func_CB = 0xCB,
            Set_Write_En_CC = 0xCC,
            Get_RangeCRC16_CD = 0xCD,
            Set_FlashErase_CE = 0xCE,
            BlockCRC_CF = 0xCF,
            Write_ROM_Data_B0 = 0xB0,
            /// <summary>
            /// Although it sits in the 0xC group, this member is 0x28, the same byte as
            /// TP_CMD_0X2.Sensor_ID_test_28. Which command it means depends on the enum it is taken
            /// from.
            /// </summary>
            SetPanelType_0X28 = 0x28,
        }
        /// <summary>
        /// Key information and flash/tuning reads of the V6 Wi-Fi and HID flows.
        /// </summary>
        public enum TP_CMD_0XA
        {
            Host_Read_DataAddress_FLASH = 0x00,
            /// <summary>
            /// Get_Key_Info_22 and KeyInfo_Read are two names for 0x22, also the value of
            /// TP_CMD_0X2.Get_KeyInfo_22. Either name sends the same byte.
            /// </summary>
            Get_Key_Info_22 = 0x22,
            KeyInfo_Read = 0x22,
            mp_flash_get_tuning_data = 0x65,
        }
        public enum TP_CMD_0XB
        {
            Set_CDC_init_38 = 0x38,
        }
        public enum TP_REG_0X2
        {
            ReadReadRegister = 0x2A,
        }
        /// <summary>
        /// Packet heads of the TP commands: extended (0xA3), immediate packet read (0xA4) and
        /// tuning-page write (0x65 = 101).
        /// </summary>
        public enum enum_TP_CMD
        {
            TP_CMD_EXTEND = 0xA3,
            TP_CMD_READ_TP_PACKET_IMMEDIATELY = 0xA4,
            TP_CMD_WRITE_TO_TUNING_PAGE = 0x65,
        }
        /// <summary>
        /// Normal is 0 and Advance is 1, so a 0/1 mode byte casts directly to this enum.
        /// </summary>
        public enum enum_KEY_MODE
        {
            Normal = 0,
            Advance = 1,
        }
        /// <summary>
        /// SystemBusy byte of the status reply; BUSY_I2C_NACK is set by the tool when the bridge
        /// reports an I2C NACK.
        /// </summary>
        public enum enum_BUSY_STATE
        {
            BUSY_Free = 0x50,
            BUSY_CDC = 0x51,
            /// <summary>
            /// At -1 this value lies outside the 0–255 range of any reply byte, so it can never be
            /// confused with a SystemBusy byte that actually arrived.
            /// </summary>
            BUSY_I2C_NACK = -1,
        }
        /// <summary>
        /// Report IDs of commands (output report 3), key CDC (263-byte) and CDC (1031-byte) feature reads.
        /// </summary>
        public const CommonExt.REPORT_ID CMD_ReportID = CommonExt.REPORT_ID._0X03;
        public const CommonExt.REPORT_ID CMD_ReportID_Key = CommonExt.REPORT_ID._0X07;
        public const CommonExt.REPORT_ID CMD_ReportID_CDC = CommonExt.REPORT_ID._0X08;

        public enum TP_CMD_0XE
        {
            Get_AllDriven_X_Data_E0 = 0xE0,
            Get_AllDriven_Y_Data_E1 = 0xE1,
            Get_Key_CDC_E8 = 0xE8,
            Set_NoiseFreq_E4 = 0xE4,
            Get_FrameDataX_E6 = 0xE6,
            Set_Initial_EF = 0xEF
        }

        public enum TP_CMD_0XF
        {
            Set_Mode_Control_F0 = 0xF0,
            Set_CDC_Initial_F1 = 0xF1,
            Get_CDC_Raw_Data_F2 = 0xF2,
            /// <summary>
            /// Set_AllPoint_F3 and Get_CurMode_V6_F3 share 0xF3. A switch over TP_CMD_0XF cannot
            /// have separate cases for both.
            /// </summary>
            Set_AllPoint_F3 = 0xF3,//4.14 GET CurMode (Indicate Current Mode(SlaveAfter)) 2018/04/23
            Get_CurMode_V6_F3 = 0xF3,//6.0.7V
            Set_ProtocolMode = 0xF4,
            Set_TPEnhanceTestMode = 0xF5,//v6.0.2
            Set_ScanChannelInfo_V3_FA = 0xFA,
            Set_Key_SMB_Freq_FE = 0xFE,//v3.0.12
        }
        /// <summary>
        /// Several values repeat TP command bytes (0xF1–0xF3, 0x68, 0x69, 0x20), so only the enum
        /// type shows whether a code goes to the bridge or the panel. Key_I2C_Config_01 and
        /// Key_I2C_Config_B4_V2X_01 are both 1.
        /// </summary>
        public enum Bridge_CMD
        {
            _0XAD = 0xAD,
            _0XAC = 0xAC,
            Get_Bridge_Version_02 = 0x02,
            Set_EngineerMode_F1 = 0xF1,
            Set_TestMode_F2 = 0xF2,
            Set_IntMonitor_F3 = 0xF3,
            Set_BridgeAckMode_F4 = 0xF4,
            Set_BridgeDebugMode_F5 = 0xF5,
            Get_Bridge_GPIO_Status_17 = 0x17,
            Get_Bridge_INT_Status_08 = 0x08,
            Set_BridgeLatencyStart_F6 = 0xF6,
            Set_BridgeLatencyTest_F7 = 0xF7,
            Set_SPI_Header_30 = 0x30,
            Set_I2C_Read_Length_68 = 0x68,
            Set_I2C_Finger_Count_Per_Packet_69 = 0x69,
            Set_SPI_Test_Mode_70 = 0x70,
            Set_SPI_Set_CS_Delay_71 = 0x71,
            Key_I2C_Config_B7_V2X_81 = 0x81,//☆
            Key_I2C_Config_B7_V3X_82 = 0x82,//☆
            Key_I2C_Config_B7_V3012X_87 = 0x87,
            Key_I2C_Config_B7_V6 = 0x5A,
            Key_I2C_Pwr_Dis_05 = 0x05,//v3.0.1
            Key_I2C_Pwr_En_0B = 0x0B,//v3.0.1
            Key_I2C_Current_0C = 0x0C,//v3.0.1
            Key_I2C_WStopControl_12 = 0x12,//v3.0.13
            Key_IO_Power_0E = 0x0E,//v5.为B4D
            Key_HostDelay_06 = 0x06,

            Key_I2C_Config_01 = 1,
            Key_I2C_Config_00 = 0,
            Key_I2C_Config_B4_V1X_09 = 0x09,
            Key_I2C_Config_B4_V2X_01 = 0x01,
            Key_I2C_Config_B4_V3X_1F = 0x1F,//☆ Just Exception for HIDTool V5.10.0
            Key_I2C_Config_B4_V3012_20 = 0x20,//☆
            Key_I2C_Config_B5_10 = 0x10,

        }

        /// <summary>
        /// Implicit numbering from 0 gives fixed positions: BrgVer0–3 are 0–3, MCU_Kernel 4–9,
        /// Product_Identification 10–16, MemoryMappingAddr 17–19, ModuleName 20–45, Protocol 46–48,
        /// Firmware 49–56, Core 57–64, Tuning_Ver 65–68, Tuning_Mode 69–71, Chrome_Info 72–75,
        /// TP_SensorID 76–78, IC_ProductionInfo 79–86 and HID_INFO 87–92. There are 93 members in
        /// all, so an array sized by the member count needs 93 slots.
        /// </summary>
        public enum enum_VERSION
        {
            BrgVer0,
            BrgVer1,
            BrgVer2,
            BrgVer3,
            MCU_Kernel_Ver0,
            MCU_Kernel_Ver1,
            MCU_Kernel_Ver2,     //MCU_Kernel_Ver2
            MCU_Kernel_Ver3,
            MCU_Kernel_Ver4,
            MCU_Kernel_Ver5,
            Product_Identification0,
            Product_Identification1,
            Product_Identification2,
            Product_Identification3,
            Product_Identification4,
            Product_Identification5,
            Product_Identification6,
            MemoryMappingAddr0,
            MemoryMappingAddr1,
            MemoryMappingAddr2,
            ModuleName_0,
            ModuleName_1,
            ModuleName_2,
            ModuleName_3,
            ModuleName_4,
            ModuleName_5,
            ModuleName_6,
            ModuleName_7,
            ModuleName_8,
            ModuleName_9,
            ModuleName_10,
            ModuleName_11,
            ModuleName_12,
            ModuleName_13,
            ModuleName_14,
            ModuleName_15,
            ModuleName_16,
            ModuleName_17,
            ModuleName_18,
            ModuleName_19,
            ModuleName_20,
            ModuleName_21,
            ModuleName_22,
            ModuleName_23,
            ModuleName_24,
            ModuleName_25,
            Protocol_Ver0,
            Protocol_Ver1,
            Protocol_Ver2,
            Firmware_Ver0,
            Firmware_Ver1,
            Firmware_Ver2,
            Firmware_Ver3,
            Firmware_Ver4,
            Firmware_Ver5,
            Firmware_Ver6,
            Firmware_Ver7,
            Core_Ver0,
            Core_Ver1,
            Core_Ver2,
            Core_Ver3,
            Core_Ver4,
            Core_Ver5,
            Core_Ver6,
            Core_Ver7,
            Tuning_Ver0,
            Tuning_Ver1,
            Tuning_Ver2,
            Tuning_Ver3,
            Tuning_Mode0,
            Tuning_Mode1,
            Tuning_Mode2,
            Chrome_Info0,
            Chrome_Info1,
            Chrome_Info2,
            Chrome_Info3,
            TP_SensorID0,
            TP_SensorID1,
            TP_SensorID2,
            IC_ProductionInfo0,
            IC_ProductionInfo1,
            IC_ProductionInfo2,
            IC_ProductionInfo3,
            IC_ProductionInfo4,
            IC_ProductionInfo5,
            IC_ProductionInfo6,
            IC_ProductionInfo7,

            HID_INFO0,
            HID_INFO1,
            HID_INFO2,
            HID_INFO3,
            HID_INFO4,
            HID_INFO5,
        }
        /// <summary>
        /// Up to SystemBusy the members count up from 0, giving TouchMode 0, the five
        /// ModeCheck/MODE_MSG pairs 1–10, and SystemBusy 11. The explicit HID_ACK then restarts the
        /// numbering at 0xAC.
        /// </summary>
        public enum enum_STATUS
        {
            //Trans ID
            TouchMode,
            ModeCheck_0,
            MODE_MSG_0,

            ModeCheck_1,
            MODE_MSG_1,

            ModeCheck_2,
            MODE_MSG_2,

            ModeCheck_3,
            MODE_MSG_3,

            ModeCheck_4,
            MODE_MSG_4,

            SystemBusy,
            /// <summary>
            /// The acknowledge byte: a command that takes time is answered by [03, A3, cmd, 00, AC],
            /// and WaitAck compares reply byte 4 with this value (as the Wi-Fi WaitAck compares it
            /// with 0xAC). The members after it keep their order.
            /// </summary>
            HID_ACK = 0xAC, // This bit indicates the free condition of HID Buffer
            /// <summary>
            /// Numbering continues from HID_ACK, so FWSupportModes is 0xAD, INT_Status 0xAE and
            /// GPIO_Status 0xAF. As array indices these are above 170, not next to SystemBusy.
            /// </summary>
            FWSupportModes,
            INT_Status,//Low Level
            GPIO_Status,//Low Level

            /// <summary>
            /// The CRC bytes run low then high for each of eight ranges. GetCRC16_L0 is 0xB0 and
            /// GetCRC16_H7 is 0xBF, so range n has its low byte at 0xB0 + 2n; range 3, for example,
            /// has its low byte at 0xB6.
            /// </summary>
            GetCRC16_L0,
            GetCRC16_H0,
            GetCRC16_L1,
            GetCRC16_H1,

            GetCRC16_L2,
            GetCRC16_H2,
            GetCRC16_L3,
            GetCRC16_H3,

            GetCRC16_L4,
            GetCRC16_H4,
            GetCRC16_L5,
            GetCRC16_H5,

            GetCRC16_L6,
            GetCRC16_H6,
            GetCRC16_L7,
            GetCRC16_H7,

            /// <summary>
            /// The four checksum bytes follow at 0xC0–0xC3.
            /// </summary>
            GetCheckSum_B0,
            GetCheckSum_B1,
            GetCheckSum_B2,
            GetCheckSum_B3,

            /// <summary>
            /// The current bytes end the enum at 0xC4–0xC7. GetCurrent3 is 0xC7, the largest value
            /// here.
            /// </summary>
            GetCurrent0,
            GetCurrent1,
            GetCurrent2,
            GetCurrent3
        }
        /// <summary>
        /// The declared order does not match numeric order, so enumerating members yields 0x0C,
        /// 0x03, 0x48 rather than sorted values.
        /// </summary>
        public enum R_ID
        {
            _0X0C = 0x0C,
            _0X03 = 0x03,
            _0X48 = 0x48,
        }
        /// <summary>
        /// Dis is 0 and En is 1, so (int)_SWITCH.En equals 1 and a boolean flag maps to it by
        /// casting.
        /// </summary>
        public enum _SWITCH
        {
            Dis,
            En
        }
        /// <summary>
        /// The values are explicit and not consecutive (0x0, 0x81, 0x83, 0x84), so incrementing a
        /// member or casting any other int gives a value with no defined name.
        /// </summary>
        public enum I2C_TRIGER_CONFIG : int
        {
            LowLevel_Trigger = 0x0,
            FallingEdge_Trigger = 0x81,
            RisingEdge_Trigger = 0x83,
            HighLevel_Trigger = 0x84,
        }
    }

    /// <summary>
    /// Holds the byte layouts specific to V3 and inherits every command enum from Command.
    /// </summary>
    public class CMD_V3 : Command
    {
        /// <summary>
        /// Offsets into the panel-info reply. X/Y resolution take two bytes each, while the channel
        /// counts take one byte each at 4 and 5. An _L/_H pair read as low plus high×256 gives, for
        /// example, 0x80 and 0x07 as 1920.
        /// </summary>
        public enum enum_PANEL_INFO
        {
            PANEL_INF_X_Res_L = 0,
            PANEL_INF_X_Res_H = 1,
            PANEL_INF_Y_Res_L = 2,
            PANEL_INF_Y_Res_H = 3,
            PANEL_INF_AA_XchNum = 4,
            PANEL_INF_AA_YchNum = 5,
            MaxFingerPoint = 6,
            TouchKey_Num = 7,
            TouchKey_Scroll_Max_L = 8,
            TouchKey_Scroll_Max_H = 9,
            Touch_Channel_Y_Start = 10,
            Touch_Channel_Y_End = 11,
            Touch_Channel_X_Start = 12,
            Touch_Channel_X_End = 13,

            MODESWITCH_SUPPORT_MODE = 14,
        }
        /// <summary>
        /// D0–D25 are offsets 0–25 in a 26-byte scan-channel block. The _NC names fill D2 and
        /// D4–D17, so the remaining D members keep their offsets.
        /// </summary>
        public enum enum_ScanChInfo_v3
        {
            D0,
            D1,
            D2_NC,
            D3,
            D4_NC,
            D5_NC,
            D6_NC,
            D7_NC,
            D8_NC,
            D9_NC,
            D10_NC,
            D11_NC,
            D12_NC,
            D13_NC,
            D14_NC,
            D15_NC,
            D16_NC,
            D17_NC,

            D18,
            D19,
            D20,
            D21,
            D22,
            D23,
            D24,
            D25,
        }
        /// <summary>
        /// Width and height come high byte first at offsets 0–3. Then up to 10 keys follow in
        /// 5-byte records of ID, X high, X low, Y high, Y low, so key n starts at 4 + 5(n−1). Key
        /// 10 starts at 49 and ends at 53, which makes a full table 54 bytes.
        /// </summary>
        public enum enum_KeyInfo_v3
        {
            Key_Width_H = 0,
            Key_Width_L = 1,
            Key_Height_H = 2,
            Key_Height_L = 3,
            Key_ID_1 = 4,
            Key_X1_H = 5,
            Key_X1_L = 6,
            Key_Y1_H = 7,
            Key_Y1_L = 8,
            Key_ID_2 = 9,
            Key_X2_H = 10,
            Key_X2_L = 11,
            Key_Y2_H = 12,
            Key_Y2_L = 13,
            Key_ID_3 = 14,
            Key_X3_H = 15,
            Key_X3_L = 16,
            Key_Y3_H = 17,
            Key_Y3_L = 18,
            Key_ID_4 = 19,
            Key_X4_H = 20,
            Key_X4_L = 21,
            Key_Y4_H = 22,
            Key_Y4_L = 23,
            Key_ID_5 = 24,
            Key_X5_H = 25,
            Key_X5_L = 26,
            Key_Y5_H = 27,
            Key_Y5_L = 28,
            Key_ID_6 = 29,
            Key_X6_H = 30,
            Key_X6_L = 31,
            Key_Y6_H = 32,
            Key_Y6_L = 33,
            Key_ID_7 = 34,
            Key_X7_H = 35,
            Key_X7_L = 36,
            Key_Y7_H = 37,
            Key_Y7_L = 38,
            Key_ID_8 = 39,
            Key_X8_H = 40,
            Key_X8_L = 41,
            Key_Y8_H = 42,
            Key_Y8_L = 43,
            Key_ID_9 = 44,
            Key_X9_H = 45,
            Key_X9_L = 46,
            Key_Y9_H = 47,
            Key_Y9_L = 48,
            Key_ID_10 = 49,
            Key_X10_H = 50,
            Key_X10_L = 51,
            Key_Y10_H = 52,
            Key_Y10_L = 53
        }
    }
    /// <summary>
    /// Holds the byte layouts specific to V6. Its enum_PANEL_INFO hides the V3 one only by name, so
    /// the qualifying class chooses the layout.
    /// </summary>
    public class CMD_V6 : Command
    {
        /// <summary>
        /// The Description text lists which of width, height and pressure a report carries. Default
        /// and Format_11 share one text, and Format_2, Format_4 and Format_10 share another, so the
        /// text cannot be mapped back to a single format.
        /// </summary>
        public enum ReportFormat
        {
            [System.ComponentModel.Description("Width=False;Height=False;Pressure=False")]
            Default,
            [System.ComponentModel.Description("Width=False;Height=False;Pressure=True")]
            Format_1 = 1,
            [System.ComponentModel.Description("Width=True;Height=True;Pressure=False")]
            Format_2 = 2,
            [System.ComponentModel.Description("Width=True;Height=True;Pressure=True")]
            Format_3 = 3,
            [System.ComponentModel.Description("Width=True;Height=True;Pressure=False")]
            Format_4 = 4,
            [System.ComponentModel.Description("Width=True;Height=True;Pressure=False")]
            Format_10 = 0x10,
            [System.ComponentModel.Description("Width=False;Height=False;Pressure=False")]
            Format_11 = 0x11
        }
        /// <summary>
        /// Implicit offsets 0–15. Because the channel counts take two bytes here (4–7),
        /// MaxFingerPoint sits at 8 rather than V3's 6, so reading a V6 reply with V3 offsets
        /// shifts every field from the channel counts onward.
        /// </summary>
        public enum enum_PANEL_INFO
        {
            PANEL_INF_X_Res_L,
            PANEL_INF_X_Res_H,
            PANEL_INF_Y_Res_L,
            PANEL_INF_Y_Res_H,
            PANEL_INF_AA_XchNum_L,
            PANEL_INF_AA_XchNum_H,
            PANEL_INF_AA_YchNum_L,
            PANEL_INF_AA_YchNum_H,
            MaxFingerPoint,
            TouchKey_Num,
            Chip_Counts,
            MODESWITCH_SUPPORT_MODE,
            Report_Format,
            DieNum,
            BlockNumber,
            PenModeSelect,
        }
        /// <summary>
        /// D0–D7 are offsets 0–7, an 8-byte block with no unused positions, unlike the 26-byte V3
        /// layout.
        /// </summary>
        public enum enum_ScanChInfo_v6
        {
            D0,
            D1,
            D2,
            D3,
            D4,
            D5,
            D6,
            D7
        }
    }
}
