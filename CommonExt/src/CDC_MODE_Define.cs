using System;
using System.ComponentModel;

namespace CommonExt
{
    /// <summary>
    /// Pen CDC modes. The value of each mode is the sub-command sent with the pen CDC request;
    /// the _X / _Y enums name the modes that carry X and Y pen data.
    /// </summary>
    public class Pen_CDC_Format
    {
        public enum enPenType
        {
            [Description("None")]
            None = 0,
            [Description("WGP")]
            WGP = 1,
            [Description("USI")]
            USI = 2,
            [Description("MPP")]
            MPP = 3,
            [System.ComponentModel.Description("USI_WGP_ONLY")]
            USI_WGP_ONLY,
            [System.ComponentModel.Description("USI_ONLY")]
            USI_ONLY,
            [System.ComponentModel.Description("MPP_ONLY")]
            MPP_ONLY,
        }

        public enum TEST_MODE_PEN_WGP
        {
            [Description("WGP Pen")]
            WGP_Pen = 0x30,
            [Description("WGP Pen 2")]
            WGP_Pen_2 = 0x31,
        }
        public enum TEST_MODE_PEN_WGP_X
        {
            [Description("WGP Pen")]
            WGP_Pen = 0x30,
            [Description("WGP Pen 2")]
            WGP_Pen_2 = 0x31,
        }
        public enum TEST_MODE_PEN_WGP_Y
        {
            [Description("WGP Pen")]
            WGP_Pen = 0x30,
            [Description("WGP Pen 2")]
            WGP_Pen_2 = 0x31,
        }

        public enum TEST_MODE_PEN_USI
        {
            [Description("USI Pen")]
            USI_Pen = 0x32,
        }
        public enum TEST_MODE_PEN_USI_X
        {
            [Description("USI Pen")]
            USI_Pen = 0x32,
        }
        public enum TEST_MODE_PEN_USI_Y
        {
            [Description("USI Pen")]
            USI_Pen = 0x32,
        }

        public enum TEST_MODE_PEN_MPP
        {
            [Description("MPP Pen")]
            MPP_Pen = 0x33,
        }
        public enum TEST_MODE_PEN_MPP_X
        {
            [Description("MPP Pen")]
            MPP_Pen = 0x33,
        }
        public enum TEST_MODE_PEN_MPP_Y
        {
            [Description("MPP Pen")]
            MPP_Pen = 0x33,
        }

        public enum TEST_MODE_PEN_X
        {
            [Description("Pen X")]
            Pen_X = 0,
        }
        public enum TEST_MODE_PEN_Y
        {
            [Description("Pen Y")]
            Pen_Y = 0,
        }
    }

    /// <summary>
    /// CDC modes of the V3 protocol. A mode named N has a self part when CDC_Type_Self holds
    /// "N_SELF" and a key part when CDC_Type_Key holds "N_KEY". The resolution and sign enums are
    /// written into the decode formats by name: the decoders look for "_16_BITS" and "_SIGNED".
    /// </summary>
    public class V3_CDC_MODE_Define
    {
        public enum CDC_Type_Mutual
        {
            [Description("Mutual Auto")]
            Cap_MUTUAL_AUTO = 0x01,
            [Description("Mutual Raw")]
            Cap_MUTUAL_RAW = 0x02,
            [Description("Mutual Open")]
            Cap_MUTUAL_OPEN = 0x03,
            [Description("Short")]
            M_Short = 0x04,
            [System.ComponentModel.Description("NC_Short")]
            NC_Short,
            [System.ComponentModel.Description("AutoPeakDelAA_2")]
            AutoPeakDelAA_2,
            [System.ComponentModel.Description("MICRO_OPEN")]
            MICRO_OPEN,
            [System.ComponentModel.Description("UNIFORMITY_BK")]
            UNIFORMITY_BK,
            [System.ComponentModel.Description("UNIFORMITY_WAKEUP")]
            UNIFORMITY_WAKEUP,
            [System.ComponentModel.Description("HW Key AA")]
            TF_HW_AA,
        }

        public enum CDC_Type_Self
        {
            [Description("None")]
            Cap_MUTUAL_AUTO = 0x01,
            [Description("Self Raw")]
            Cap_MUTUAL_RAW_SELF = 0x02,
        }

        public enum CDC_Type_Key
        {
            [Description("None")]
            Cap_NO_KEY = 0x00,
            [Description("Key Raw")]
            Cap_MUTUAL_RAW_KEY = 0x02,
        }

        public enum _DATA_Resolution
        {
            _8_BITS = 0,
            _16_BITS = 1,
        }

        public enum _CDC_Signed
        {
            _UNSIGNED = 0,
            _SIGNED = 1,
        }

        [Flags]
        public enum _CDC_Data_Style_Mask
        {
            _Mutual = 0x01,
            _Self_X = 0x02,
            _Self_Y = 0x04,
            _Key = 0x08,
            _Pen = 0x10,
        }

        /// <summary>
        /// Short-test modes: the value packs the three bytes sent for the mode (command, then two
        /// configuration bytes); the Description holds "mode,name", the name keying the result.
        /// </summary>
        public enum TEST_MODE_SHORT
        {
            [Description("Short,X_SLK")]
            X_SLK = 0x0C0100,
            [Description("Short,Y_SLK")]
            Y_SLK = 0x0C0200,
            [Description("Short,X_LK")]
            X_LK = 0x0C0101,
            [Description("Short,Y_LK")]
            Y_LK = 0x0C0201,
        }

        /// <summary>
        /// Short-test thresholds used when the default-spec file names none.
        /// </summary>
        public enum ShortTestDefaultSpec
        {
            [Description("20")]
            Threshold,
            [Description("20")]
            KeyTXThreshold,
            [Description("20")]
            KeyRXThreshold,
        }

        /// <summary>
        /// Bit of each mode in the resolution word the device reports (set = 2-byte data);
        /// "N_SELF" is the bit of the self part of mode N.
        /// </summary>
        [Flags]
        public enum DataLengthIndex
        {
            Cap_MUTUAL_AUTO = 0x01,
            Cap_MUTUAL_AUTO_SELF = 0x02,
            Cap_MUTUAL_RAW = 0x04,
            Cap_MUTUAL_RAW_SELF = 0x08,
        }

        /// <summary>
        /// As DataLengthIndex, for the DAC modes.
        /// </summary>
        [Flags]
        public enum DAC_DataLengthIndex
        {
            Cap_MUTUAL_OPEN = 0x01,
            Cap_MUTUAL_OPEN_SELF = 0x02,
        }

        /// <summary>
        /// Bit of each mode in the sign word the device reports (set = signed data).
        /// </summary>
        [Flags]
        public enum Data_SIGN
        {
            Cap_MUTUAL_AUTO = 0x01,
            Cap_MUTUAL_AUTO_SELF = 0x02,
            Cap_MUTUAL_RAW = 0x04,
            Cap_MUTUAL_RAW_SELF = 0x08,
        }

        /// <summary>
        /// As Data_SIGN, for the DAC modes.
        /// </summary>
        [Flags]
        public enum DAC_Data_SIGN
        {
            Cap_MUTUAL_OPEN = 0x10,
            Cap_MUTUAL_OPEN_SELF = 0x20,
        }

        /// <summary>
        /// One selectable CDC mode. Built from the object[] the CDC tool fills: index, shown text,
        /// mode, mutual, self and key names, style, then resolution and sign of mutual and self.
        /// </summary>
        public struct CDC_Contain
        {
            public int index;
            public string strCDCFormatText;
            public CDC_Type_Mutual CDC_Type;
            public CDC_Type_Mutual Mutual_CDC_Name;
            public CDC_Type_Self Self_CDC_Name;
            public CDC_Type_Key Key_CDC_Name;
            public enCDCSMStyle CDC_Data_Style;
            public _DATA_Resolution DATA_Resolution_Mutual;
            public _CDC_Signed CDC_Signed_Mutual;
            public _DATA_Resolution DATA_Resolution_Self;
            public _CDC_Signed CDC_Signed_Self;
            public int Mutual_CDC_Command;
            public int Self_CDC_Command;
            public int MutualKey_CDC_Command;

            public CDC_Contain(object[] Items)
            {
                index = (int)Items[0];
                strCDCFormatText = (string)Items[1];
                CDC_Type = (CDC_Type_Mutual)Items[2];
                Mutual_CDC_Name = (CDC_Type_Mutual)Items[3];
                Self_CDC_Name = (CDC_Type_Self)Items[4];
                Key_CDC_Name = (CDC_Type_Key)Items[5];
                CDC_Data_Style = (enCDCSMStyle)Items[6];
                DATA_Resolution_Mutual = (_DATA_Resolution)Items[7];
                CDC_Signed_Mutual = (_CDC_Signed)Items[8];
                DATA_Resolution_Self = (_DATA_Resolution)Items[9];
                CDC_Signed_Self = (_CDC_Signed)Items[10];
                Mutual_CDC_Command = (int)Mutual_CDC_Name;
                Self_CDC_Command = (int)Self_CDC_Name;
                MutualKey_CDC_Command = (int)Key_CDC_Name;
            }
        }
    }

    /// <summary>
    /// CDC modes of the V6 protocol. The value of a mutual mode is the CDC type the device is
    /// asked for (MutualCDC_CMD; Short packs two, the X read's type in the high byte and the Y
    /// read's in the low byte); a mode has a self, key or pen part when the same name stands in
    /// CDC_Type_Self, CDC_Type_MutualKey or CDC_Type_Pen (None = 0 marks no such part).
    /// </summary>
    public class V6_CDC_MODE_Define
    {
        public enum CDC_Type_Mutual
        {
            [Description("Mutual Raw")]
            Mutual_Raw = 0x01,
            [Description("Mutual Delta")]
            Mutual_Delta = 0x02,
            [Description("Mutual Key")]
            Mutual_Key = 0x03,
            [Description("Open")]
            Open = 0x04,
            [Description("Short")]
            Short = 0x0506,
            [Description("WGP Pen")]
            WGP_Pen_0x30 = 0x30,
            [Description("WGP Pen 2")]
            WGP_Pen_0x31 = 0x31,
            [Description("USI Pen")]
            USI_Pen_0x32 = 0x32,
            [Description("MPP Pen")]
            MPP_Pen_0x33 = 0x33,
            [System.ComponentModel.Description("_Increase")]
            _Increase,
            [System.ComponentModel.Description("Reduce_Min")]
            Reduce_Min,
            [System.ComponentModel.Description("Reduce_Max")]
            Reduce_Max,
            [System.ComponentModel.Description("Reduce_MaxMin")]
            Reduce_MaxMin,
            [System.ComponentModel.Description("BG")]
            BG,
            [System.ComponentModel.Description("Open_Delta")]
            Open_Delta,
            [System.ComponentModel.Description("Mutual_JustKeyDiff")]
            Mutual_JustKeyDiff,
            [System.ComponentModel.Description("KeyCDC_extend")]
            KeyCDC_extend,
            [System.ComponentModel.Description("MICRO_OPEN")]
            MICRO_OPEN,
            [System.ComponentModel.Description("UNIFORMITY")]
            UNIFORMITY,
            [System.ComponentModel.Description("Open_OverlayStruct")]
            Open_OverlayStruct,
            [System.ComponentModel.Description("FastP2P")]
            FastP2P,
            [System.ComponentModel.Description("OpenMicroDelta")]
            OpenMicroDelta,
            [System.ComponentModel.Description("OpenDelta")]
            OpenDelta,
            [System.ComponentModel.Description("Mutual_Raw_VerifyMode_16")]
            Mutual_Raw_VerifyMode_16 = 0x16,
            [System.ComponentModel.Description("Mutual_Uniformity_Test")]
            Mutual_Uniformity_Test,
        }

        public enum CDC_Type_Self
        {
            None = 0,
            Mutual_Raw = 0x01,
            Mutual_Delta = 0x02,
        }

        public enum CDC_Type_MutualKey
        {
            None = 0,
            Mutual_Key = 0x03,
        }

        public enum CDC_Type_SelfKey
        {
            None = 0,
        }

        public enum CDC_Type_Pen
        {
            None = 0,
            WGP_Pen_0x30 = 0x30,
            WGP_Pen_0x31 = 0x31,
            USI_Pen_0x32 = 0x32,
            MPP_Pen_0x33 = 0x33,
        }

        /// <summary>
        /// Short-test parameters: the INI key ([ShortTest]) is the member name and the Description
        /// the default text (hex bytes; v_ref_L in volts).
        /// </summary>
        public enum ShortTestPara
        {
            [Description("0x0A")]
            vtt,
            [Description("0x0A")]
            vrst,
            [Description("1.0")]
            v_ref_L,
            [Description("0x00")]
            post_idle_delay_ms,
            [Description("0x00")]
            post_idle_delay_us,
            [Description("0x14")]
            Max_Threshold,
            [Description("0x00")]
            FailLimit,
            [Description("0x64")]
            Timeout,
        }

        /// <summary>
        /// Short-test parameters of the 29xx series, read like ShortTestPara.
        /// </summary>
        public enum ShortTestPara_29XX
        {
            [Description("0x0A")]
            vtt,
            [Description("0x0A")]
            vrst,
            [Description("1.0")]
            v_ref_L,
            [Description("0x00")]
            post_idle_delay_ms,
            [Description("0x00")]
            post_idle_delay_us,
        }

        /// <summary>
        /// Open-delta parameters: INI key = member name ([OpenDelta_Info]); the Description holds
        /// the allowed range and the default ("Range,lo~hi;Default,n").
        /// </summary>
        public enum OpenDeltaInfoPara
        {
            [Description("Range,0~65535;Default,100")]
            Freq,
            [Description("Range,0~7;Default,3")]
            Gain,
            [Description("Range,0~7;Default,3")]
            Gain_RFB,
            [Description("Range,0~3;Default,1")]
            AFE_Res,
            [Description("Range,0~3;Default,0")]
            MC_FSEL,
            [Description("Range,1~100;Default,10")]
            Frame,
            [Description("Range,0~65535;Default,0")]
            pOST_I,
            [Description("Range,0~255;Default,0")]
            Y_Amount_L,
            [Description("Range,0~255;Default,0")]
            Y_Amount_H,
            [Description("Range,0~255;Default,0")]
            Y_GAP,
            [Description("Range,0~255;Default,0")]
            Y_Pixel,
            [Description("Range,0~65535;Default,0")]
            WInFo_Checksum,
        }

        /// <summary>
        /// Short-test thresholds used when the default-spec file names none.
        /// </summary>
        public enum ShortTestDefaultSpec
        {
            [Description("20")]
            Threshold,
            [Description("20")]
            KeyTX_threshold,
            [Description("20")]
            KeyRX_threshold,
            [Description("0")]
            FailLimit,
            [Description("20")]
            Series2901_Threshold,
            [Description("20")]
            Series2901_KeyTX_threshold,
            [Description("20")]
            Series2901_KeyRX_threshold,
            [Description("0")]
            Series2901_FailLimit,
        }

        public enum TEST_MODE_BG_BK_Params
        {
            BG = 0,
            BK = 1,
        }

        /// <summary>
        /// One selectable CDC mode. Built from the object[] the CDC tool fills: index, shown text,
        /// mode, mutual, self, mutual-key, self-key and pen names, then the style.
        /// </summary>
        public struct CDC_Contain
        {
            public int index;
            public string strCDCFormatText;
            public CDC_Type_Mutual CDC_Type;
            public CDC_Type_Mutual Mutual_CDC_Name;
            public CDC_Type_Self Self_CDC_Name;
            public CDC_Type_MutualKey MutualKey_CDC_Name;
            public CDC_Type_SelfKey SelfKey_CDC_Name;
            public CDC_Type_Pen Pen_CDC_Name;
            public enCDCSMStyle CDC_Data_Style;
            public int MutualCDC_CMD;
            public int SelfCDC_CMD;
            public int MutualKey_CDC_CMD;
            public int SelfKey_CDC_CMD;
            public int Pen_CDC_CMD;

            public CDC_Contain(object[] Items)
            {
                index = (int)Items[0];
                strCDCFormatText = (string)Items[1];
                CDC_Type = (CDC_Type_Mutual)Items[2];
                Mutual_CDC_Name = (CDC_Type_Mutual)Items[3];
                Self_CDC_Name = (CDC_Type_Self)Items[4];
                MutualKey_CDC_Name = (CDC_Type_MutualKey)Items[5];
                SelfKey_CDC_Name = (CDC_Type_SelfKey)Items[6];
                Pen_CDC_Name = (CDC_Type_Pen)Items[7];
                CDC_Data_Style = (enCDCSMStyle)Items[8];
                MutualCDC_CMD = (int)Mutual_CDC_Name;
                SelfCDC_CMD = (int)Self_CDC_Name;
                MutualKey_CDC_CMD = (int)MutualKey_CDC_Name;
                SelfKey_CDC_CMD = (int)SelfKey_CDC_Name;
                Pen_CDC_CMD = (int)Pen_CDC_Name;
            }
        }
    }
}
