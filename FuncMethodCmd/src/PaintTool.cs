/*
 * Connects a painting view to one FlowClass instance and one device index. It forwards init,
 * start, stop and repaint requests to the flow, and it computes display values such as a
 * signal-to-noise ratio, pen tilt and azimuth, and panel scale factors. It also writes paint
 * recording files. The scale factors and the recording handle, frame counter and timer are stored
 * in the flow's LocalVariable, so any code reading that state sees what these methods set. A
 * recording is opened by either RecordFile_Header overload, which builds a tagged header string,
 * creates the handle and writes the header. It is closed by StopRecord, which releases that handle
 * and stops the timer the header call created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ThirdPartyTools;
using FuncMethodCmd.CommandFlow;
using System.ComponentModel;
using System.Diagnostics;
using CyveNex;
using System.Runtime.InteropServices;
using CommonExt;
namespace FuncMethodCmd
{      
    public class PaintTool
    {
        #region[Enum]
        /// <summary>
        /// Maps display names (the Description attributes) to row positions 0 through 6. The
        /// numeric value, not the digit in the member name, gives the position: _Bit6 sits at row 5
        /// and _Bit7 at row 6.
        /// </summary>
        public enum enAlgoNamePeldanoIndex
        {
            [Description("FingerID")] _Finger_ID = 0,
            [Description("Normal")] _Bit0 = 1,
            [Description("Mist")] _Bit1 = 2,
            [Description("Water")] _Bit2 = 3,
            [Description("Hopping")] _Bit3 = 4,
            [Description("Thumb")] _Bit6 = 5,
            [Description("Palm")] _Bit7 = 6,
        };
        /// <summary>
        /// Row positions 0 through 8, each with its display name in the Description attribute. Here
        /// each _Bit_N member has the value N + 1, because row 0 is taken by _Report_Rate.
        /// </summary>
        public enum enAlgoNameRowIndex
        {
            [Description("Report_Rate")] _Report_Rate = 0,
            [Description("Normal")] _Bit_0 = 1,
            [Description("Mist")] _Bit_1 = 2,
            [Description("Water")] _Bit_2 = 3,
            [Description("Hopping")] _Bit_3 = 4,
            [Description("Thumb(Grouping)")] _Bit_4 = 5,
            [Description("De_Large")] _Bit_5 = 6,
            [Description("Gesture")] _Bit_6 = 7,
            [Description("Tx_FREQ")] _Bit_7 = 8,
        };
        #endregion
        #region -- Protected/Private Variable --
        /// <summary>
        /// Device index used by both RecordFile_Header overloads to look up this device's entry in
        /// CommonExt.StaticVar.lsMain_USBDevInfo.
        /// </summary>
        private int m_iDev;
        protected FlowClass m_FlowClass;
        /// <summary>
        /// Taken from _FlowClass.LocalVariable in the constructor. The header methods read finger
        /// and key information through this field and all other panel fields through
        /// m_FlowClass.LocalVariable.
        /// </summary>
        protected NotStaticVar m_Paint_LocalVar;
        #endregion
        #region --Public variable --
        public int m_iFileCount;
        public int m_iRecordFrameCounts = 1;
        /// <summary>
        /// Set by each RecordFile_Header call to the version it writes into the file's tool-name
        /// field.
        /// </summary>
        public string m_ProductVersion;
        #endregion
        public PaintTool(int inIndex, FlowClass _FlowClass)
        {
            m_iDev = inIndex;
            m_FlowClass = _FlowClass;
            m_Paint_LocalVar = _FlowClass.LocalVariable;
        }
        /// <summary>
        /// Paint tool initial API: initializes the painting interface of the flow.
        /// </summary>
        /// <returns></returns>
        public bool Interface_Init_API()
        {
            // Returns whatever the flow reports, so success or failure is decided entirely by
            // FlowClass.
            return m_FlowClass.PaintTool_InitInterface();
        }

        /// <summary>
        /// Initializes the painting parameters for the given panel size.
        /// </summary>
        /// <returns>return true if passed</returns>
        public virtual bool Parameter_Init_API(Size PanelSize)
        {
            // The base class reports failure; subclasses override this to set up painting for a
            // given panel size.
            return false;
        }

        /// <summary>
        /// Calculate SNR value
        /// </summary>
        /// <param name="MCSenData">Input MC SEN data value</param>
        /// <returns>Return MC_Sen SNR value</returns>
        public double CalculateSNR(List<float> MCSenData)
        {
            // Works on a copy so the caller's list is not touched. An empty list makes Average
            // throw InvalidOperationException.
            List<float> _MCSenData = new List<float>(MCSenData);
            float NodeMean = _MCSenData.Average();
            // Squared deviation of each sample from the mean. Averaging these at 87 divides by N,
            // which gives the population variance rather than the sample variance.
            List<float> _MC_SvSum_Pow2 = _MCSenData.Select(x => (x - NodeMean) * (x - NodeMean)).ToList();
            float AveSigmaPow2 = _MC_SvSum_Pow2.Average();
            double Sigma = Math.Sqrt(AveSigmaPow2);
            // Example: samples {9, 11} give mean 10, variance 1 and sigma 1, so SNR = 20·log10(10)
            // = 20 dB. If all samples are equal, sigma is 0 and the double division gives
            // infinity. A negative mean gives NaN.
            double SNR_Mc_Sen = 20 * Math.Log10(NodeMean / Sigma);

            return SNR_Mc_Sen;
        }

        /// <summary>
        /// Call Re-paint interface
        /// </summary>
        public void RePainting_API(PLAYBAR_FRAME_STRUCT item, enPaintingCount PaintCount = 0, bool bUpdateInfo = true)
        {
            // Repaints from the stored paint bytes of a recorded playback frame. The overload at
            // 102 takes raw bytes instead.
            m_FlowClass.RePaint_API(item.Record_PaintData, PaintCount, bUpdateInfo);
        }

        public void RePainting_API(byte[] InData, enPaintingCount PaintCount = 0, bool bUpdateInfo = true)
        {
            m_FlowClass.RePaint_API(InData, PaintCount, bUpdateInfo);
        }

        public bool StartPainting_API()
        {
            // Tags the request with CallPaintTool as its input source. StopPainting_API passes the
            // same tag, so both calls identify as coming from this tool.
            return m_FlowClass.PaintTool_StartPainting(CommonExt.enInt_InDataType.CallPaintTool);
        }

        public bool StopPainting_API()
        {
            return m_FlowClass.PaintTool_StopPainting(CommonExt.enInt_InDataType.CallPaintTool);
        }

        /// <summary>
        /// The inputs are tilt angles in tenths of a degree along X and Y. The tangents of the two
        /// angles are combined as perpendicular vector components. Tilt is the angle of the
        /// combined vector, from 0 to under 90 degrees. Azimuth is its direction, from -180 to 180
        /// degrees.
        /// </summary>
        public void GetTiltAndAzimuth(int iX_Tilt, int iY_Tilt, ref double dTilt, ref double dAzimuth)
        {
            double X_Tilt = Math.Tan((Math.PI / 180d) * (iX_Tilt / 10d));
            double Y_Tilt = Math.Tan((Math.PI / 180d) * (iY_Tilt / 10d));
            // Example: iX_Tilt = 450 and iY_Tilt = 450 give tangents of 1 and 1. PowTilt is then
            // √2 ≈ 1.414, so dTilt = atan(1.414) ≈ 54.74° and dAzimuth = atan2(1, 1) = 45°. With
            // iY_Tilt = 0 instead, dTilt is 45° and dAzimuth is 0°.
            double PowTilt = Math.Sqrt(Math.Pow(X_Tilt, 2) + Math.Pow(Y_Tilt, 2));
            dTilt = Math.Atan(PowTilt) * 180d / Math.PI;
            dAzimuth = Math.Atan2(Y_Tilt, X_Tilt) * 180d / Math.PI;
        }

        /// <summary>
        /// Sets pixels per logical unit so that logical 0..Res-1 spans pixels 0..Size-1. Example:
        /// width 1001 and Res_X 2001 give (1000)/(2000) = 0.5.
        /// </summary>
        public void MappingResolution(Size PanelSize, double Res_X, double Res_Y)
        {
            if (Res_X != 0 && Res_Y != 0)
            {
                // When X and Y are swapped, the panel width is matched to the Y resolution and the
                // height to the X resolution.
                if (m_FlowClass.LocalVariable.PaintTool_Var.Settings.bSWAPXY == true)
                {
                    m_FlowClass.LocalVariable.PaintTool_Var.douScale_Width = (double)(PanelSize.Width - 1) / (double)(Res_Y - 1);
                    m_FlowClass.LocalVariable.PaintTool_Var.douScale_Height = (double)(PanelSize.Height - 1) / (double)(Res_X - 1);
                }
                else
                {
                    m_FlowClass.LocalVariable.PaintTool_Var.douScale_Width = (double)(PanelSize.Width - 1) / (double)(Res_X - 1);
                    m_FlowClass.LocalVariable.PaintTool_Var.douScale_Height = (double)(PanelSize.Height - 1) / (double)(Res_Y - 1);
                }
            }
            else
            {
                // A zero resolution, such as the one the base GetPanelInfo_Resolution returns,
                // resets both scales to 0.
                m_FlowClass.LocalVariable.PaintTool_Var.douScale_Width = 0;
                m_FlowClass.LocalVariable.PaintTool_Var.douScale_Height = 0;
            }

        }

        /// <summary>
        /// Builds "Name,Index:" pairs, where each index is iStartIndex plus the entry's position,
        /// and ends the string with ";". Example: an enum with names A and B, keyWord "all" and
        /// start 10 gives "A,10:B,11;".
        /// </summary>
        public string BackData_Format(Type inEnumType, string keyWord
                                           , int iStartIndex, int iLength)
        {
            string Format_Str = "";
            // The "ALL" match ignores case, and that branch lists every enum name, ignoring
            // iLength.
            if (keyWord.ToUpper() == "ALL")
            {
                int iOffset = 0;
                foreach (string dt in Enum.GetNames(inEnumType))
                {
                    Format_Str += string.Format("{0},{1}:", dt, iStartIndex + (iOffset++));
                }
            }
            else if (inEnumType == typeof(CommonExt.PacketSz))
            {
                CommonExt.PacketSz _getEnum;
                // If keyWord does not parse, TryParse leaves the default PacketSz value. Each
                // entry is that value followed by its position: keyWord X with length 2 and start
                // 5 gives "X0,5:X1,6;".
                Enum.TryParse(keyWord, out _getEnum);
                for (int i = 0; i < iLength; i++)
                {
                    Format_Str += string.Format("{0}{1},{2}:", _getEnum, i, iStartIndex + i);
                }
            }
            else
            {
                // Picks names that contain keyWord, with case-sensitive matching. An iLength of 0
                // means every match, and a larger iLength must not exceed the number of matches.
                var x1 = Enum.GetNames(inEnumType).Where(x => x.ToString().Contains(keyWord)).Select(x => x.ToString()).ToArray();
                iLength = iLength == 0 ? x1.Length : iLength;
                for (int i = 0; i < iLength; i++)
                {
                    Format_Str += string.Format("{0},{1}:", x1[i], iStartIndex + i);
                }
            }
            // Replaces the trailing colon with ";". At least one entry is required, because on an
            // empty string Remove(-1, 1) throws ArgumentOutOfRangeException.
            Format_Str = Format_Str.Remove(Format_Str.Length - 1, 1);
            Format_Str += ";";

            return Format_Str;
        }

        /// <summary>
        /// The base class returns zero resolutions and false, which MappingResolution turns into
        /// zero scales. Subclasses override it to read real panel values.
        /// </summary>
        public virtual bool GetPanelInfo_Resolution(out double Res_X, out double Res_Y)
        {
            Res_X = 0;
            Res_Y = 0;

            return false;
        }

        public void RecordFile_Header(string ProductVersion)
        {
            DateTime CurTime = DateTime.Now;
            string formatted = "";
            // Files go in a Record_Paint folder under the record path, and the folder is created
            // if it is missing.
            string Path = string.Format(@"{0}\Record_Paint\", CommonExt.ITS_Directory.RecordPath);

            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }

            // The file name is the current local time, down to the second, with a .paint
            // extension. Two recordings started within the same second get the same name.
            string sFile = string.Format(@"{0}\{1}.paint", Path, CurTime.ToString("yyyy_MM_dd_HH_mm_ss"));
            m_ProductVersion = ProductVersion;
            // The description of the device type at m_iDev fills the second half of the
            // protocol-type field.
            string strDesp = CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType.Desc();

            // Each format_str_helper call appends one tagged field, so the header text lists the
            // fields in this order.
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_TOOL_NAME, "WelroVik Test Studio Utility : Paint V.{0}", ProductVersion);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_IC_TYPE, "{0}", m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.MCU);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_PTL_TYPE, "{0}_{1}", m_FlowClass.LocalVariable.Var_Multi.ProtocolType, strDesp);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_PTL_VER, "0x{0:X}.0x{1:X}.0x{2:X}", m_FlowClass.LocalVariable.Var_Multi.Protocol_VerNum.Major,
                                                                                                                                                       m_FlowClass.LocalVariable.Var_Multi.Protocol_VerNum.Minor,
                                                                                                                                                       m_FlowClass.LocalVariable.Var_Multi.Protocol_VerNum.Build);

            string sFWVer = "";
            // Each firmware entry gets a 0x prefix and a trailing comma. TrimEnd at 220 drops the
            // last comma, and an empty list gives an empty field.
            for (int i = 0; i < m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer.Count; i++)
            {
                sFWVer += string.Format("0x{0:00}," ,m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer[i]);
            }
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_FW_VER, "{0}", sFWVer.TrimEnd(','));

            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_X_RES, m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.X_RES);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_Y_RES, m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.Y_RES);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_X_CH, m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.iAA_X);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_Y_CH, m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_FINGERS, m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_SUPPORT_KEY, m_Paint_LocalVar.Var_Multi.DevPanelInfo.iKeyAmounts);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_KEY_MODE, m_Paint_LocalVar.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            if (m_Paint_LocalVar.Var_Multi.DevPanelInfo.iKeyAmounts > 0)
            {
                // Keys are written only when the panel has any. Each one appears as "(Start:(x y)
                // W:w H:h)", and the keys are joined by commas.
                string sKey = string.Join(",", m_Paint_LocalVar.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Template.Select(x => string.Format("(Start:({0} {1}) W:{2} H:{3})", x.Start_Point.X, x.Start_Point.Y, x.iWidth, x.iHeight)));
                formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_KEY_SIZE, "{0}", sKey);
            }
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_PEN_TYPE, m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.SupportPenType);
            // Converts the stored report-format name into its CMD_V6.ReportFormat integer value.
            // Enum.Parse throws if the string is not a name or number of that enum.
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_TOUCH_FORMAT, (int)((CMD_V6.ReportFormat)Enum.Parse(typeof(CMD_V6.ReportFormat), m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.ReportFormatV6)));
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_RECORDED_BY, "Paint");

            // The handle must exist before the info text can be attached to it at 242 and the
            // header written at 243.
            m_FlowClass.LocalVariable.VarPaint_Multi.handle = GenLog.Painting.CreatePaintHandle(sFile);

            // Frame counting restarts at 0 for every new file.
            m_FlowClass.LocalVariable.VarPaint_Multi.frame_cnt = 0;

            GenLog.Painting.UpdatePaintLogInfo(m_FlowClass.LocalVariable.VarPaint_Multi.handle, formatted, formatted.Length);
            GenLog.Painting.WritePaintHeader(m_FlowClass.LocalVariable.VarPaint_Multi.handle);
            // A fresh Stopwatch, created but not started here. StopRecord stops this instance.
            m_FlowClass.LocalVariable.VarPaint_Multi._DeltaTimer = new Stopwatch();
        }

        /// <summary>
        /// Works the same as the overload above, except the caller chooses the folder and the file
        /// name. ".paint" is appended to the name, and no timestamp is used.
        /// </summary>
        public void RecordFile_Header(string ProductVersion, string sFolderName,string sFileName)
        {
            DateTime CurTime = DateTime.Now;
            string formatted = "";
            string Path = sFolderName;

            // The caller's folder is created if it is missing.
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }

            string sFile = string.Format(@"{0}\{1}.paint", Path, sFileName);
            m_ProductVersion = ProductVersion;
            string strDesp = CommonExt.StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType.Desc();

            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_TOOL_NAME, "WelroVik Test Studio Utility : Paint V.{0}", ProductVersion);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_IC_TYPE, "{0}", m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.MCU);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_PTL_TYPE, "{0}_{1}", m_FlowClass.LocalVariable.Var_Multi.ProtocolType, strDesp);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_PTL_VER, "0x{0:X}.0x{1:X}.0x{2:X}", m_FlowClass.LocalVariable.Var_Multi.Protocol_VerNum.Major,
                                                                                                                                                       m_FlowClass.LocalVariable.Var_Multi.Protocol_VerNum.Minor,
                                                                                                                                                       m_FlowClass.LocalVariable.Var_Multi.Protocol_VerNum.Build);

            string sFWVer = "";
            for (int i = 0; i < m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer.Count; i++)
            {
                sFWVer += string.Format("0x{0:00},", m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer[i]);
            }
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_FW_VER, "{0}", sFWVer.TrimEnd(','));

            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_X_RES, m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.X_RES);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_Y_RES, m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.Y_RES);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_X_CH, m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.iAA_X);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_Y_CH, m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_FINGERS, m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_SUPPORT_KEY, m_Paint_LocalVar.Var_Multi.DevPanelInfo.iKeyAmounts);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_KEY_MODE, m_Paint_LocalVar.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            if (m_Paint_LocalVar.Var_Multi.DevPanelInfo.iKeyAmounts > 0)
            {
                string sKey = string.Join(",", m_Paint_LocalVar.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Template.Select(x => string.Format("(Start:({0} {1}) W:{2} H:{3})", x.Start_Point.X, x.Start_Point.Y, x.iWidth, x.iHeight)));
                formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_KEY_SIZE, "{0}", sKey);
            }
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_PEN_TYPE, m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.SupportPenType);
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_TOUCH_FORMAT, (int)((CMD_V6.ReportFormat)Enum.Parse(typeof(CMD_V6.ReportFormat), m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.ReportFormatV6)));
            formatted += GenLog.format_str_helper(GenLog.Painting.PAINT_INFO_TAG.PAINT_INFO_RECORDED_BY, "Paint");

            // Creates the handle, resets the frame count, attaches the info text and writes the
            // header, in the same order as the overload above.
            m_FlowClass.LocalVariable.VarPaint_Multi.handle = GenLog.Painting.CreatePaintHandle(sFile);

            m_FlowClass.LocalVariable.VarPaint_Multi.frame_cnt = 0;

            GenLog.Painting.UpdatePaintLogInfo(m_FlowClass.LocalVariable.VarPaint_Multi.handle, formatted, formatted.Length);
            GenLog.Painting.WritePaintHeader(m_FlowClass.LocalVariable.VarPaint_Multi.handle);
            // Replaces any previous timer with a new, unstarted one.
            m_FlowClass.LocalVariable.VarPaint_Multi._DeltaTimer = new Stopwatch();
        }
        /// <summary>
        /// 停止錄製
        /// </summary>
        public void StopRecord()
        {
            IntPtr Handle = m_FlowClass.LocalVariable.VarPaint_Multi.handle;
            // Releases the native handle. Setting the field to IntPtr.Zero afterwards marks that
            // no recording file is open.
            GenLog.Painting.RemovePaintHandle(m_FlowClass.LocalVariable.VarPaint_Multi.handle);
            m_FlowClass.LocalVariable.VarPaint_Multi.handle = IntPtr.Zero;

            // Relies on _DeltaTimer being set, as either RecordFile_Header call does. If it is
            // null, a NullReferenceException is thrown.
            m_FlowClass.LocalVariable.VarPaint_Multi._DeltaTimer.Stop();
        }
    }
}
