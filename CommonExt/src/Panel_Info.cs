/*
 * Describes the connected panel: firmware and version bytes, module name, key layout, active-area
 * and channel counts, resolution and pen type. Key_Prototype turns loosely typed key settings into
 * a key mode and a template array. Panel_Info's constructor creates five byte lists and sets MCU
 * to empty text, while VerifyCode, M2V_CheckSum and g_KeyInfo stay null.
 */
using CommonExt;
using System.Collections.Generic;
using System.Linq;

namespace CommonExt
{
    public class Panel_Info
    {
        public Panel_Info()
        {
            FirmwareVer = new List<byte>();
            CoreVersion = new List<byte>();
            TuningVersion = new List<byte>();
            M2V_FirmwareVer = new List<byte>();
            MCU = "";
            ModuleName = new List<byte>();
        }
        public List<byte> FirmwareVer;
        public List<byte> CoreVersion;
        public List<byte> TuningVersion;
        public List<string> VerifyCode;
        public List<byte> M2V_FirmwareVer;
        public List<string> M2V_CheckSum;
        public string MCU;
        public string ReportFormatV6 = "Default";
        public int iReportFormatV6;

        public List<byte> ModuleName;
        public Key_Prototype g_KeyInfo;
        public int iAA_X, iAA_Y, iAA_Mutual_Points;
        public int iSelf_Channel_X, iSelf_Channel_Y;
        public int iKeyAmounts;
        /// <summary>
        /// Die and IC counts start at 1 and the touch-point limit at 10; the other counts start at
        /// 0.
        /// </summary>
        public int iDieNum = 1, iIC_Counts = 1, iMaxTouchPoint = 10;

        /// <summary>
        /// 1:TDDI/IIC, 2:TED/SPI, 3:OD/IIC, 4:OD(SPI)
        /// </summary>
        public int iCModelDmsgType;

        public double X_RES;
        public double Y_RES;
        public Pen_CDC_Format.enPenType SupportPenType;
    }

    public class Key_Prototype
    {
        /// <summary>
        /// inKey_Mode is unboxed, so it must hold an enKey_Mode or its underlying integer type, or
        /// the cast throws. KeyArry must be a List&lt;KEY_TEMPLATE&gt; or null, and null leaves
        /// Key_Template null. Key_ScreenPosition is not set here.
        /// </summary>
        public Key_Prototype(object inKey_Mode, object KeyArry)
        {
            Key_Mode = (enKey_Mode)inKey_Mode;
            if (KeyArry != null)
            {
                Key_Template = ((List<KEY_TEMPLATE>)KeyArry).ToArray();
            }
        }

        /// <summary>
        /// 紀錄Key長相
        /// </summary>
        public enKey_Mode Key_Mode;

        public KEY_TEMPLATE[] Key_Template;
        public KEY_TEMPLATE[] Key_ScreenPosition;
    }
}
