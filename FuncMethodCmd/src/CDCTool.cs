/*
 * Records, replays and serves touch-panel CDC frame data for one device index. RecordFile_Header
 * creates a CDC handle and writes the file header; RecordCDC_RAW, RecordPen_RAW and
 * RecordCDC_Short then append frames through that handle. Each frame gets a number from
 * m_iRecordFrameCounts and a time stamp in milliseconds since the previous frame. CDC_Main and
 * CDC_MainEntry_Local run the FlowClass acquisition steps, capture a first-frame baseline once,
 * and fold each frame into running max/min arrays. The GetNow* and AddcolorGrid methods read the
 * shared LocalVariable arrays for charts, and ReadResDumpTime and ConvertRes turn INI dump timings
 * into a resistance figure.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Drawing;
using CommonExt;
using ThirdPartyTools;
using FuncMethodCmd.CommandFlow;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using static CommonExt.StaticVar;
using static CommonExt.ITS_Directory;
using System.Diagnostics;
using static FuncMethodCmd.GenLog;

namespace FuncMethodCmd
{
    /// <summary>
    /// Base class whose virtual members (CDCTool_Init, KeyCDC_Main, PenDataClassification_API,
    /// ReturnFW_PrePacketSize and the other empty virtuals) return fixed defaults or do nothing
    /// here. The recording, statistics and chart helpers are concrete. All of them work on the
    /// state in LocalVariable, which belongs to the FlowClass passed at construction.
    /// </summary>
    public class CDCTool : IDisposable
    {
        #region Variable
        #region Public Variable
        /// <summary>
        /// Index of the current output file. A value of 0 selects the .cdc name in
        /// RecordFile_Header and higher values select a numbered .csv. The progress message adds
        /// 1000 per file to the frame number.
        /// </summary>
        public int m_iFileCount;
        #endregion

        #region Protected Variable
        /// <summary>
        /// Index into StaticVar.lsMain_USBDevInfo for the device this tool serves. The constructor
        /// replaces the -1 default, and RecordFile_Header and CDC_Stop index with it.
        /// </summary>
        protected int m_iDev = -1;//USB Index

        /// <summary>
        /// Settings file read by the parameterless CDCTool_Init and by the dump-time methods.
        /// ConvertRes compares a passed INI_Tool with this instance by reference to choose which
        /// keys to read.
        /// </summary>
        protected ThirdPartyTools.INI_Tool CDC_Tool_INI = new ThirdPartyTools.INI_Tool(ITS_Directory.CDCTool_INI);
        /// <summary>
        /// Helper used here for hex parsing in the dump-time methods and for debug logging when a
        /// pen read fails.
        /// </summary>
        protected ThirdPartyTools.DynamicTool MyTool = new ThirdPartyTools.DynamicTool();
        #endregion

        #region Private Variable
        /// <summary>
        /// Flow object that performs the acquisition steps, the stop and interrupt calls, and the
        /// 29-series check used by the dump-time methods.
        /// </summary>
        protected FlowClass m_FlowClass;
        /// <summary>
        /// Shared variable set taken from m_FlowClass. Every data array read or written in this
        /// class lives here, so other code holding the same FlowClass sees the same values.
        /// </summary>
        protected NotStaticVar LocalVariable;
        /// <summary>
        /// Version text stored by RecordFile_Header and written into the header's first line.
        /// </summary>
        private string m_ProductVersion = "";
        #endregion
        #region Public Variable
        /// <summary>
        /// Frame number stamped on each recorded frame. It starts at 1, each Record* call advances
        /// it after its writes, and nothing here resets it.
        /// </summary>
        public int m_iRecordFrameCounts = 1;
        #region Pen
        /// <summary>
        /// Parallel lists filled by the two AddcolorGrid methods. Entry n of m_pen_X, m_pen_Y and
        /// m_pen_val holds the 1-based column, the 1-based row and the value of one grid cell.
        /// </summary>
        public List<int> m_pen_X = new List<int>();
        public List<int> m_pen_Y = new List<int>();
        public List<int> m_pen_val = new List<int>();
        /// <summary>
        /// Times the gap between recorded frames. Each Record* call starts it when its elapsed time
        /// is zero and restarts it after writing, so a frame's stamp is the milliseconds since the
        /// previous frame's writes.
        /// </summary>
        public System.Diagnostics.Stopwatch m_checktime = new System.Diagnostics.Stopwatch();
        #endregion
        #endregion


        #endregion
        #region Function
        /// <summary>
        /// _FlowClass must not be null, because its LocalVariable is read here straight away.
        /// </summary>
        public CDCTool(int inIndex, FlowClass _FlowClass)
        {
            m_iDev = inIndex;
            m_FlowClass = _FlowClass;
            LocalVariable = m_FlowClass.LocalVariable;
        }

        /// <summary>
        /// 寫入Header檔頭
        /// </summary>
        /// <param name="ProductVersion">版號</param>
        public void RecordFile_Header(string ProductVersion)
        {
            // Must run before any Record* method. It builds the tagged header text, creates the
            // CDC handle that every later frame write uses, stores that handle in
            // VarCDCTool_Multi.handle, and writes the header.
            DateTime now = DateTime.Now;
            StringBuilder LogInfo = new StringBuilder();
            // A file count of 0 gives RecordPath\Record_CDC\TIMESTAMP.cdc. A count of 2 gives
            // RecordPath\Record_CDC\TIMESTAMP.2.csv, where TIMESTAMP is the local time formatted
            // down to seconds.
            string path = this.m_iFileCount == 0 ? string.Format("{0}\\Record_CDC\\{1}.cdc", (object)ITS_Directory.RecordPath, (object)now.ToString("yyyy_MM_dd_HH_mm_ss")) : string.Format("{0}\\Record_CDC\\{1}.{2}.csv", (object)ITS_Directory.RecordPath, (object)now.ToString("yyyy_MM_dd_HH_mm_ss"), (object)this.m_iFileCount);
            this.m_ProductVersion = ProductVersion;
            // Device type description for this device index, appended after the protocol type:
            // protocol V6 with description D gives V6_D.
            string str = StaticVar.lsMain_USBDevInfo[this.m_iDev].stuDeviceType.Desc();
            LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_LOG_HEADER, "Contoso Test Studio Utility : CDC V.{0}", (object)this.m_ProductVersion));
            LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_IC_TYPE, "{0}", (object)this.LocalVariable.Var_Multi.DevPanelInfo.MCU));
            LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_PTL_TYPE, "{0}_{1}", (object)this.LocalVariable.Var_Multi.ProtocolType, (object)str));
            // V6 panels take the sensing method and CDC type from V6_NowSelect_CDC and always
            // report 16-bit data. Every other protocol uses V3_NowSelect_CDC and reports its
            // resolution.
            if (this.LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V6)
            {
                LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_SENSING_METHOD, (object)this.LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name));
                // Without a pen sub-mode, the CDC type line repeats the mutual CDC name. Otherwise
                // strCDCFormatText is parsed into a pen type, and that type decides which enum
                // names PenMode_SubName.
                if (this.LocalVariable.VarCDCTool_Multi.PenMode_SubName == null)
                {
                    LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_CDC_TYPE, (object)this.LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name));
                }
                else
                {
                    Pen_CDC_Format.enPenType penType = ThirdPartyTools.EnumTool.ParseEnum<Pen_CDC_Format.enPenType>(this.LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.strCDCFormatText);
                    Pen_CDC_Format.enPenType selectType = penType;
                    // Only MPP, USI and WGP write a CDC type line. Any other parsed pen type
                    // leaves the header without one.
                    switch (selectType)
                    {
                        case Pen_CDC_Format.enPenType.MPP:
                            LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_CDC_TYPE, "{0}", (object)(Pen_CDC_Format.TEST_MODE_PEN_MPP)this.LocalVariable.VarCDCTool_Multi.PenMode_SubName));
                            break;
                        case Pen_CDC_Format.enPenType.USI:
                            LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_CDC_TYPE, "{0}", (object)(Pen_CDC_Format.TEST_MODE_PEN_USI)this.LocalVariable.VarCDCTool_Multi.PenMode_SubName));
                            break;
                        case Pen_CDC_Format.enPenType.WGP:
                            LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_CDC_TYPE, "{0}", (object)(Pen_CDC_Format.TEST_MODE_PEN_WGP)this.LocalVariable.VarCDCTool_Multi.PenMode_SubName));
                            break;
                    }
                }
                // On V6 both the data format and the over-8-bits entries are fixed text, whatever
                // CDC is selected.
                LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_DATA_FORMAT, "_16_Bits"));
                LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_OVER_8BITS, bool.TrueString));
            }
            else
            {
                LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_SENSING_METHOD, "{0}", (object)this.LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.Mutual_CDC_Name));
                LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_CDC_TYPE, "{0}", (object)this.LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.Mutual_CDC_Name));
                LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_DATA_FORMAT, "{0}", (object)this.LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual));
                // Writes True only when the V3 resolution equals _16_BITS, and False for every
                // other resolution.
                LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_OVER_8BITS, "{0}", (object)(this.LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.DATA_Resolution_Mutual == V3_CDC_MODE_Define._DATA_Resolution._16_BITS)));
            }
            // These panel entries (MCU, key count, hardware-key flag, key mode) are written the
            // same way for every protocol.
            LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_MCU_TYPE, "{0}", (object)this.LocalVariable.Var_Multi.DevPanelInfo.MCU));
            LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_KEY_CNTS, (object)this.LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts));
            LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_SUPPORT_KEY, (object)this.LocalVariable.VarCDCTool_Multi.IsHW_Key(this.LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode)));
            LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_KEY_MODE, (object)this.LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode));
            // The pen type line is added only when the pen bit is set in CDC_Data_Style and the
            // panel reports a pen type other than None.
            if (((int)this.LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Pen) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Pen && this.LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != Pen_CDC_Format.enPenType.None)
                LogInfo.Append(format_str_helper(CDC.CDC_INFO_TAG.CDC_INFO_PEN_TYPE, (object)this.LocalVariable.Var_Multi.DevPanelInfo.SupportPenType));
            // The handle is sized from the active-area X and Y counts and the key count. The log
            // text is attached before the header is written, and that order is kept here.
            this.LocalVariable.VarCDCTool_Multi.handle = CDC.CreateCdcHandle(this.LocalVariable.Var_Multi.DevPanelInfo.iAA_X, this.LocalVariable.Var_Multi.DevPanelInfo.iAA_Y, this.LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts, path);
            CDC.UpdateCdcLogInfo(this.LocalVariable.VarCDCTool_Multi.handle, LogInfo.ToString(), LogInfo.Length);
            CDC.WriteFileHeader(this.LocalVariable.VarCDCTool_Multi.handle);
        }
        /// <summary>
        /// Record Pen
        /// </summary>
        /// <param name="Pen_CDC_Data"></param>
        public void RecordPen_RAW(object Pen_CDC_Data)
        {
            // Outside V6_CDC mode the CDC tool form is told the running frame count. Frame 5 of
            // file 2 shows as 2005.
            if (StaticVar._ITSTool_Var != enMode.V6_CDC)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.CDCToolformHandle, enWM_MSG.WM_Update_Form_A, IntPtr.Zero, $"Record : {m_iRecordFrameCounts + (1000 * m_iFileCount)} Frames");

            int[] i_X = null;

            int[] i_Y = null;

            int iSize_X_Data = 0, iSize_Y_Data = 0;
            var CDC_Data = (V6_CDC_MODE_Define.CDC_Type_Mutual)Pen_CDC_Data;

            var ts = m_checktime.Elapsed;

            // Zero elapsed means the stopwatch has never run or was reset. It is started here, so
            // the first frame is stamped near 0 ms.
            if (ts.TotalMilliseconds == 0)
            {
                m_checktime.Reset();
                m_checktime.Start();
            }

            // Walks every enPenCDC value and skips the one whose integer value is -1. Only _X and
            // _Y are handled; any other value is ignored.
            foreach (enPenCDC i in ThirdPartyTools.EnumTool.EnumToList<enPenCDC>())
            {
                if ((int)i == -1)
                    continue;
                var ls = LocalVariable.VarCDCTool_Multi.Orig_PenData[i];
                if (i == enPenCDC._X)
                {
                    // X pen data is copied row by row in stored order. The row count is Count /
                    // iAA_X with integer division, so a remainder is dropped: 10 values with iAA_X
                    // 4 give 2 rows and 8 copied values.
                    var Row = ls.Count / LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
                    iSize_X_Data = ls.Count / LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
                    i_X = new int[iSize_X_Data * LocalVariable.Var_Multi.DevPanelInfo.iAA_X];
                    int idx = 0;
                    for (int r = 0; r < Row; r++)
                    {
                        var Range = ls.GetRange(r * LocalVariable.Var_Multi.DevPanelInfo.iAA_X, LocalVariable.Var_Multi.DevPanelInfo.iAA_X);
                        foreach (var vARITEM in Range)
                            i_X[idx++] = vARITEM;
                    }
                }
                else if (i == enPenCDC._Y)
                {
                    var iASX = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
                    // Y pen data is transposed. With iAA_Y 3 and 6 values (2 columns), the output
                    // order is ls[0], ls[3], ls[1], ls[4], ls[2], ls[5].
                    var Column = ls.Count / iASX;
                    iSize_Y_Data = ls.Count / iASX;
                    i_Y = new int[iSize_Y_Data * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y];
                    int idx = 0;
                    for (int y = 0; y < iASX; y++)
                    {
                        for (int c = 0; c < Column; c++)
                        {
                            i_Y[idx++] = ls[c * iASX + y];
                        }
                    }
                }
            }

            //we don't do any calculation here.
            CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 3, i_X, null, LocalVariable.Var_Multi.DevPanelInfo.iAA_X, iSize_X_Data);
            // Both pen writes carry the same frame number and time stamp, use tags 3 and 4, and
            // take the row count computed above as their second size. Only the Y write passes the
            // trailing true.
            CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 4, i_Y, null, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y, iSize_Y_Data, true);
            // The counter and stopwatch advance only after both writes, so the two pen arrays
            // share one frame number and one time stamp.
            m_iRecordFrameCounts++;
            m_checktime.Restart();

        }
        /// <summary>
        /// 記錄資料, Format CSV 與 CDC檔都要使用
        /// </summary>
        /// <param name="inAllNodeBuf"></param>
        /// <param name="iMutual_Min"></param>
        /// <param name="iMutual_Max"></param>
        public void RecordCDC_RAW(int[,] inAllNodeBuf, int iMutual_Min, int iMutual_Max)
        {
            // iKeyCounts holds the active-area X count, not the key count. MutualData, the X self
            // array and the pen X buffer are all sized from it.
            int iKeyCounts = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int iY_Size = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

            // Key data is recorded only when key info exists, IsHW_Key accepts its mode, and
            // CDC_Data_Style has the _Key bit.
            bool EN_KEY_MODE = false;
            if (LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo != null)
            {
                EN_KEY_MODE = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            }
            if (EN_KEY_MODE)
            {
                EN_KEY_MODE &= (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Key) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Key);
            }

            // Pen mode depends only on the style bit here; panel pen support is checked again
            // where the pen buffers are built.
            bool EN_Pen_MODE = ((((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Pen) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Pen));

            int[] MutualData = new int[iKeyCounts * iY_Size];
            int[] SelfXData = null;
            int[] SelfYData = null;
            // The _Self_X bit allocates the array of iAA_Y values filled from SelfData[enSelf.Y].
            // The _Self_Y bit allocates the array of iAA_X values filled from SelfData[enSelf.X].
            // An array left null is not written.
            if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_X) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_X)
            {
                SelfYData = new int[iY_Size];
            }
            if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_Y) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_Y)
            {
                SelfXData = new int[iKeyCounts];
            }

            int[] MutualKey = null;
            int[] SelfKey_X = null;
            int[] SelfKey_Y = null;

            int iPenDataSz_X = 0, iPenDataSz_Y = 0;
            int[] i_PenX = null;
            int[] i_PenY = null;
            // Same progress message as RecordPen_RAW, sent before any data is gathered.
            if (StaticVar._ITSTool_Var != enMode.V6_CDC)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.CDCToolformHandle, enWM_MSG.WM_Update_Form_A, IntPtr.Zero, $"Record : {m_iRecordFrameCounts + (1000 * m_iFileCount)} Frames");

            var ts = m_checktime.Elapsed;

            // Starts the stopwatch on the first recorded frame, so that frame's stamp is close to
            // 0 ms.
            if (ts.TotalMilliseconds == 0)
            {
                m_checktime.Reset();
                m_checktime.Start();
            }

            if (EN_KEY_MODE)
            {
                MutualKey = new int[LocalVariable.VarCDCTool_Multi.MutualKey.Length];
                int tempIdx = 0;
                foreach (var VARITEM in LocalVariable.VarCDCTool_Multi.MutualKey)
                {
                    // Each key value is cast to short and then widened back to int, so only the
                    // low 16 bits survive as a signed value: 40000 becomes -25536.
                    MutualKey[tempIdx++] = (short)VARITEM;
                }
                // Self key arrays are filled only for V6 with a mutual CDC other than _Increase.
                // Otherwise they stay null and their writes below are skipped.
                if ((LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V6) && (LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name != V6_CDC_MODE_Define.CDC_Type_Mutual._Increase))
                {
                    SelfKey_X = new int[LocalVariable.VarCDCTool_Multi.SelfKey[enSelf.X].Length];

                    tempIdx = 0;
                    foreach (var VARITEM in LocalVariable.VarCDCTool_Multi.SelfKey[enSelf.X])
                    {
                        SelfKey_X[tempIdx++] = (short)VARITEM;
                    }
                    SelfKey_Y = new int[LocalVariable.VarCDCTool_Multi.SelfKey[enSelf.Y].Length];
                    tempIdx = 0;
                    foreach (var VARITEM in LocalVariable.VarCDCTool_Multi.SelfKey[enSelf.Y])
                    {
                        SelfKey_Y[tempIdx++] = (short)VARITEM;
                    }
                }
            }

            for (int Y = 0; Y < iY_Size; Y++)
            {
                for (int X = 0; X < iKeyCounts; X++)
                {
                    // Flattens the node buffer row by row along Y: with iAA_X 4, node X=1, Y=2
                    // lands at index 9. inAllNodeBuf must be at least iAA_X by iAA_Y.
                    int index = X + Y * iKeyCounts;
                    MutualData[index] = inAllNodeBuf[X, Y];
                }
                if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_X) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_X)
                {
                    SelfYData[Y] = LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][Y];
                }
            }
            if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_Y) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_Y)
            {
                for (int X = 0; X < iKeyCounts; X++)
                {
                    SelfXData[X] = LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X][X];
                }
            }
            // Pen buffers use a fixed 8 rows. They are allocated and written whenever pen mode and
            // pen support both hold, and stay all zero if the matching Orig_PenData list is empty.
            if (EN_Pen_MODE && LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != Pen_CDC_Format.enPenType.None)
            {
                iPenDataSz_X = 8;
                i_PenX = new int[iPenDataSz_X * iKeyCounts];
                var iIdx = 0;
                // A non-empty X list must hold at least 8 * iAA_X values, or GetRange throws
                // ArgumentException.
                if (LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].Count != 0)
                    for (int r = 0; r < iPenDataSz_X; r++)
                    {
                        var lqsRange = LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].GetRange(r * iKeyCounts, iKeyCounts);
                        foreach (var VARITEM in lqsRange)
                            i_PenX[iIdx++] = VARITEM;
                    }

                iPenDataSz_Y = 8;
                i_PenY = new int[iPenDataSz_Y * iY_Size];
                iIdx = 0;
                if (LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y].Count != 0)
                    for (int y = 0; y < iY_Size; y++)
                        for (int c = 0; c < iPenDataSz_Y; c++)
                        {
                            // Y pen data is read column by column at index y + c * iAA_Y. With
                            // iAA_Y 3 the first output values come from indexes 0, 3, 6 up to 21,
                            // so the list needs at least 8 * iAA_Y entries.
                            var iRange = y + (c * iY_Size);
                            i_PenY[iIdx++] = LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y][iRange];
                        }
            }


            // Mutual data is always written, with tag 0 and size iAA_X by iAA_Y. Self, pen and key
            // arrays follow only when they were built above, each with its own tag and sizes.
            CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 0, MutualData, null, LocalVariable.Var_Multi.DevPanelInfo.iAA_X, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);

            if (SelfXData != null)
                CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 1, SelfXData, null, LocalVariable.Var_Multi.DevPanelInfo.iAA_X, 1);

            if (SelfYData != null)
                CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 2, SelfYData, null, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y, 1, true);

            // Pen arrays are written with their fixed row count of 8 as the second size, whatever
            // the length of Orig_PenData.
            if (i_PenX != null)
                CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 3, i_PenX, null, LocalVariable.Var_Multi.DevPanelInfo.iAA_X, iPenDataSz_X);

            if (i_PenY != null)
                CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 4, i_PenY, null, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y, iPenDataSz_Y, true);

            if (EN_KEY_MODE)
            {
                // Both self-key writes below are sized from the shared key arrays: SelfKey_X uses
                // MutualKey.Length by 1, and SelfKey_Y uses 1 by 1. The last write of the group
                // passes the trailing true.
                CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 5, MutualKey, null, LocalVariable.VarCDCTool_Multi.MutualKey.Length, 1);

                if (SelfKey_X != null)
                    CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 6, SelfKey_X, null, LocalVariable.VarCDCTool_Multi.MutualKey.Length, 1);

                if (SelfKey_Y != null)
                    CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 7, SelfKey_Y, null, 1, 1, true);
            }
            // Advanced once per call, so every array written above shares one frame number and one
            // time stamp.
            m_iRecordFrameCounts++;
            m_checktime.Restart();

        }
        /// <summary>
        /// 記錄量測, 這邊是Keyless的Short
        /// </summary>
        /// <param name="InBuff"></param>
        public void RecordCDC_Short(List<SHORT_STRUCT> InBuff)
        {
            // Records one short-test frame. The RecvX, TransX, RecvY and TransY lists in InBuff
            // become arrays written with tags 1, 2, 8 and 9.
            int[] short_X = null;

            int[] short_Y = null;

            int[] short_KeyX = null;

            int[] short_KeyY = null;

            if (StaticVar._ITSTool_Var != enMode.V6_CDC)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.CDCToolformHandle, enWM_MSG.WM_Update_Form_A, IntPtr.Zero, $"Record : {m_iRecordFrameCounts + (1000 * m_iFileCount)} Frames");

            var ts = m_checktime.Elapsed;

            if (ts.TotalMilliseconds == 0)
            {
                m_checktime.Reset();
                m_checktime.Start();
            }

            // InBuff is indexed by each SHORT_NAME value's integer, so it needs an entry at every
            // such index. V6 skips RecvY and TransY, which leaves both key arrays null.
            foreach (SHORT_NAME i in ThirdPartyTools.EnumTool.EnumToList<SHORT_NAME>())
            {
                if (LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V6)
                {
                    switch (i)
                    {
                        case SHORT_NAME.RecvY:
                        case SHORT_NAME.TransY:
                            continue;
                    }
                }
                // An empty list leaves its array null. Each non-empty list is copied whole into a
                // new array.
                if (InBuff[(int)i].ListArray.Count > 0)
                {
                    if (i == SHORT_NAME.RecvY)
                        short_KeyX = InBuff[(int)i].ListArray.GetRange(0, InBuff[(int)i].ListArray.Count).ToArray(); // RecvY, 在rc.cpp是i_KeyX
                    else if (i == SHORT_NAME.RecvX)
                        short_X = InBuff[(int)i].ListArray.GetRange(0, InBuff[(int)i].ListArray.Count).ToArray();// RecvX , 在rc.cpp是i_X
                    else if (i == SHORT_NAME.TransY)
                        short_KeyY = InBuff[(int)i].ListArray.GetRange(0, InBuff[(int)i].ListArray.Count).ToArray();// TransY , 在rc.cpp是i_KeyY
                    else if (i == SHORT_NAME.TransX)
                        short_Y = InBuff[(int)i].ListArray.GetRange(0, InBuff[(int)i].ListArray.Count).ToArray();// TransX , 在rc.cpp是i_Y
                }
            }

            // RecvX and TransX must have produced arrays, because their Length is read without a
            // null check. A missing one throws NullReferenceException.
            CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 1, short_X, null, short_X.Length, 1);// RecvX , 在rc.cpp是i_X

            if (short_KeyX != null)
                CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 8, short_KeyX, null, short_KeyX.Length, 1);// RecvY, 在rc.cpp是i_KeyX

            // TransX goes out with tag 2 and the trailing true, after the optional RecvY write.
            CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 2, short_Y, null, short_Y.Length, 1, true);// TransX , 在rc.cpp是i_Y

            if (short_KeyY != null)
                CDC.WriteRawData(LocalVariable.VarCDCTool_Multi.handle, (uint)m_iRecordFrameCounts, string.Format("{0:0}", m_checktime.Elapsed.TotalMilliseconds), 9, short_KeyY, null, short_KeyY.Length, 1, true);// TransY , 在rc.cpp是i_KeyY

            m_iRecordFrameCounts++;
            m_checktime.Restart();
        }

        #region Print Operation Method
        /// <summary>
        /// Use in chart 
        /// </summary>
        /// <param name="X">AA-X</param>
        /// <param name="Y">AA-Y</param>
        /// <param name="douValue">Return value (Raw / Max / Min / Delta / Signal / Win2)</param>
        public void GetNowCDCValue(int X, int Y, out double douValue)
        {
            // Returns the value for node (X, Y) from the shared mutual array that matches the
            // display format chosen in _CDCTool_VAR. Any format not listed yields 0.
            var CDC_DATA_TYPE = (enCDCDataFormat)LocalVariable._CDCTool_VAR.CDCDataType;
            switch (CDC_DATA_TYPE)
            {
                case enCDCDataFormat.inOriginal:
                    douValue = LocalVariable.VarCDCTool_Multi.MutualData[X, Y];
                    break;
                case enCDCDataFormat.inMax:
                    douValue = LocalVariable.VarCDCTool_Multi.MutualData_Max[X, Y];
                    break;
                case enCDCDataFormat.inMin:
                    douValue = LocalVariable.VarCDCTool_Multi.MutualData_Min[X, Y];
                    break;
                case enCDCDataFormat.iDelta:
                    douValue = LocalVariable.VarCDCTool_Multi.MutualData_Delta[X, Y];
                    break;
                case enCDCDataFormat.iSignal:
                    douValue = LocalVariable.VarCDCTool_Multi.MutualData_Signal[X, Y];
                    break;
                case enCDCDataFormat.iWindows2:
                    douValue = LocalVariable.VarCDCTool_Multi.MutualData_Win2[X, Y];
                    break;
                default:
                    douValue = 0;
                    break;
            }
        }
        /// <summary>
        /// Use in chart 
        /// </summary>
        /// <param name="_Self">enCDCSMStyle (_Self_X = X Data / otherwise Y Data)</param>
        /// <param name="ls">Return values</param>
        public void GetNowSelfValue(enCDCSMStyle _Self, ref List<double> ls)
        {
            // Only Self_X selects the X arrays; every other style reads the Y ones.
            var _CDC_Type = _Self == enCDCSMStyle.Self_X ? enSelf.X : enSelf.Y;
            var CDC_DATA_TYPE = (enCDCDataFormat)LocalVariable._CDCTool_VAR.CDCDataType;
            // The list passed by ref is replaced by a new list, not filled. A format with no case
            // here, such as iWindows2, leaves it as the caller passed it.
            switch (CDC_DATA_TYPE)
            {
                case enCDCDataFormat.inOriginal:
                    ls = new List<double>(LocalVariable.VarCDCTool_Multi.SelfData[_CDC_Type].Select(x => (double)x));
                    break;
                case enCDCDataFormat.inMax:
                    ls = new List<double>(LocalVariable.VarCDCTool_Multi.SelfData_Max[_CDC_Type].Select(x => (double)x));
                    break;
                case enCDCDataFormat.inMin:
                    ls = new List<double>(LocalVariable.VarCDCTool_Multi.SelfData_Min[_CDC_Type].Select(x => (double)x));
                    break;
                case enCDCDataFormat.iDelta:
                    // Delta is recomputed into SelfData_Delta as Max minus Min for every element
                    // before it is returned, so the shared delta array is updated as a side
                    // effect.
                    for (int Self = LocalVariable.VarCDCTool_Multi.SelfData_Max[_CDC_Type].Length, i = 0; i < Self; i++)
                        LocalVariable.VarCDCTool_Multi.SelfData_Delta[_CDC_Type][i] = LocalVariable.VarCDCTool_Multi.SelfData_Max[_CDC_Type][i] - LocalVariable.VarCDCTool_Multi.SelfData_Min[_CDC_Type][i];
                    ls = new List<double>(LocalVariable.VarCDCTool_Multi.SelfData_Delta[_CDC_Type].Select(x => (double)x));
                    break;
                case enCDCDataFormat.iSignal:
                    // Signal is first frame minus current frame: a baseline of 500 and a current
                    // value of 470 give 30, which is also stored in SelfData_Signal.
                    for (int i = LocalVariable.VarCDCTool_Multi.SelfData_1stFrame[_CDC_Type].Length, j = 0; j < i; j++)
                        LocalVariable.VarCDCTool_Multi.SelfData_Signal[_CDC_Type][j] = LocalVariable.VarCDCTool_Multi.SelfData_1stFrame[_CDC_Type][j] - LocalVariable.VarCDCTool_Multi.SelfData[_CDC_Type][j];
                    ls = new List<double>(LocalVariable.VarCDCTool_Multi.SelfData_Signal[_CDC_Type].Select(x => (double)x));
                    break;
            }
        }
        /// <summary>
        /// Use in chart 
        /// </summary>
        /// <param name="_CDC_Type">Mutual KEY or Self KEY (enCDCSMStyle._Key_XX)</param>
        /// <param name="iKey">Key Index</param>
        /// <param name="douValue">Return value</param>
        public void GetNowKeyValue(enCDCSMStyle _CDC_Type, int iKey, ref double douValue)
        {
            var CDC_DATA_TYPE = (enCDCDataFormat)LocalVariable._CDCTool_VAR.CDCDataType;
            // _Key_X picks the X self-key arrays and any other style picks the Y ones. _Key_Mutual
            // ignores this choice and reads the MutualKey arrays.
            var _Self = _CDC_Type == enCDCSMStyle._Key_X ? enSelf.X : enSelf.Y;
            switch (CDC_DATA_TYPE)
            {
                case enCDCDataFormat.inOriginal:
                    if (_CDC_Type == enCDCSMStyle._Key_Mutual)
                        douValue = LocalVariable.VarCDCTool_Multi.MutualKey[iKey];
                    else
                        douValue = LocalVariable.VarCDCTool_Multi.SelfKey[_Self][iKey];
                    break;
                case enCDCDataFormat.inMax:
                    if (_CDC_Type == enCDCSMStyle._Key_Mutual)
                        douValue = LocalVariable.VarCDCTool_Multi.MutualKey_Max[iKey];
                    else
                        douValue = LocalVariable.VarCDCTool_Multi.SelfKey_Max[_Self][iKey];
                    break;
                case enCDCDataFormat.inMin:
                    if (_CDC_Type == enCDCSMStyle._Key_Mutual)
                        douValue = LocalVariable.VarCDCTool_Multi.MutualKey_Min[iKey];
                    else
                        douValue = LocalVariable.VarCDCTool_Multi.SelfKey_Min[_Self][iKey];
                    break;
                // Delta is computed on the fly as Max minus Min and is not stored anywhere.
                case enCDCDataFormat.iDelta:
                    if (_CDC_Type == enCDCSMStyle._Key_Mutual)
                        douValue = LocalVariable.VarCDCTool_Multi.MutualKey_Max[iKey] - LocalVariable.VarCDCTool_Multi.MutualKey_Min[iKey];
                    else
                        douValue = LocalVariable.VarCDCTool_Multi.SelfKey_Max[_Self][iKey] - LocalVariable.VarCDCTool_Multi.SelfKey_Min[_Self][iKey];
                    break;
                case enCDCDataFormat.iSignal:
                    // Signal also stores the result, cast to int, in the matching Signal array.
                    // Formats without a case leave douValue unchanged.
                    if (_CDC_Type == enCDCSMStyle._Key_Mutual)
                    {
                        douValue = LocalVariable.VarCDCTool_Multi.MutualKey_1stFrame[iKey] - LocalVariable.VarCDCTool_Multi.MutualKey[iKey];
                        LocalVariable.VarCDCTool_Multi.MutualKey_Signal[iKey] = (int)douValue;
                    }
                    else
                    {
                        douValue = LocalVariable.VarCDCTool_Multi.SelfKey_1stFrame[_Self][iKey] - LocalVariable.VarCDCTool_Multi.SelfKey[_Self][iKey];
                        LocalVariable.VarCDCTool_Multi.SelfKey_Signal[_Self][iKey] = (int)douValue;
                    }
                    break;
            }
        }
        /// <summary>
        /// Use in chart 
        /// </summary>
        /// <param name="_CDC_Type">enPenCDC.X =x (enPenCDC.Y = Y)</param>
        /// <param name="idx">AA-Index</param>
        /// <param name="uValue">Return value</param>
        public void GetNowPenValue(enPenCDC _CDC_Type, int idx, ref short uValue)
        {
            // Reads one element of the flat pen list for the selected format. Delta and Signal are
            // cast to short, so a difference outside that range wraps: 30000 - (-10000) becomes
            // -25536.
            var CDC_DATA_TYPE = (enCDCDataFormat)LocalVariable._CDCTool_VAR.CDCDataType;
            try
            {
                // A format without a case leaves uValue as the caller passed it.
                switch (CDC_DATA_TYPE)
                {
                    case enCDCDataFormat.inOriginal:
                        uValue = LocalVariable.VarCDCTool_Multi.Orig_PenData[_CDC_Type][idx];
                        break;
                    case enCDCDataFormat.inMax:
                        uValue = LocalVariable.VarCDCTool_Multi.PenData_Max[_CDC_Type][idx];
                        break;
                    case enCDCDataFormat.inMin:
                        uValue = LocalVariable.VarCDCTool_Multi.PenData_Min[_CDC_Type][idx];
                        break;
                    case enCDCDataFormat.iDelta:
                        uValue = (short)(LocalVariable.VarCDCTool_Multi.PenData_Max[_CDC_Type][idx] - LocalVariable.VarCDCTool_Multi.PenData_Min[_CDC_Type][idx]);
                        break;
                    case enCDCDataFormat.iSignal:
                        uValue = (short)(LocalVariable.VarCDCTool_Multi.PenData_1stFrame[_CDC_Type][idx] - LocalVariable.VarCDCTool_Multi.Orig_PenData[_CDC_Type][idx]);
                        break;
                }
            }
            catch (Exception e)
            {
                // Any failure, such as idx past the end of a shorter list, is logged and reported
                // to the main form as an error box. The result becomes 0 instead of an exception.
                MyTool.Save_DBG_Log($"GetNowPenValue Fail");
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_ShowErrMessageBox, (IntPtr)0x1000, $"Y Data Lose!");
                uValue = 0;
            }
        }
        #endregion

        #region Show Option Method
        /// <summary>
        /// Copies iSize elements starting at flat index iRow from the list for the selected format.
        /// An unlisted format returns false with an empty array.
        /// </summary>
        public bool GetNowPenValue(enPenCDC _CDC_Type, int iRow, int iSize, ref short[] uValue)
        {
            var CDC_DATA_TYPE = (enCDCDataFormat)LocalVariable._CDCTool_VAR.CDCDataType;
            uValue = new short[0];
            bool Result = false;
            try
            {
                switch (CDC_DATA_TYPE)
                {
                    case enCDCDataFormat.inOriginal:
                        uValue = LocalVariable.VarCDCTool_Multi.Orig_PenData[_CDC_Type].GetRange(iRow, iSize).ToArray();
                        Result = true;
                        break;
                    case enCDCDataFormat.inMax:
                        uValue = LocalVariable.VarCDCTool_Multi.PenData_Max[_CDC_Type].GetRange(iRow, iSize).ToArray();
                        Result = true;
                        break;
                    case enCDCDataFormat.inMin:
                        uValue = LocalVariable.VarCDCTool_Multi.PenData_Min[_CDC_Type].GetRange(iRow, iSize).ToArray();
                        Result = true;
                        break;
                    case enCDCDataFormat.iDelta:
                        var baMax = LocalVariable.VarCDCTool_Multi.PenData_Max[_CDC_Type].GetRange(iRow, iSize).ToArray();
                        var baMin = LocalVariable.VarCDCTool_Multi.PenData_Min[_CDC_Type].GetRange(iRow, iSize).ToArray();
                        // Delta slices Max and Min over the same range and passes them to
                        // ArrayTool.SubtractTwoArray in that order. Signal does the same with the
                        // first-frame slice and the current slice.
                        uValue = ThirdPartyTools.ArrayTool.SubtractTwoArray(baMax, baMin);
                        Result = true;
                        break;
                    case enCDCDataFormat.iSignal:
                        var b1stFrame = LocalVariable.VarCDCTool_Multi.PenData_1stFrame[_CDC_Type].GetRange(iRow, iSize).ToArray();
                        var borRaw = LocalVariable.VarCDCTool_Multi.Orig_PenData[_CDC_Type].GetRange(iRow, iSize).ToArray();
                        uValue = ThirdPartyTools.ArrayTool.SubtractTwoArray(b1stFrame, borRaw);
                        Result = true;
                        break;
                }
                return Result;
            }
            catch (Exception e)
            {
                // On failure, such as iRow + iSize running past the end of a list, the error is
                // logged and shown. The method still returns true with iSize zeros, so callers see
                // a blank range rather than a failure.
                MyTool.Save_DBG_Log($"GetNowPenValue Fail");
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_ShowErrMessageBox, (IntPtr)0x1000, $"Y Data Lose!");
                uValue = new short[iSize];
                for (int Idx = 0; Idx < uValue.Length; Idx++)
                {
                    uValue[Idx] = 0;
                }
                return true;
            }
        }
        #endregion
        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Releases nothing itself; it only stops the finalizer from running.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 由inherit來實現
        /// </summary>
        public virtual void SetDefault_CDC_Type_Base()
        {

        }

        /// <summary>
        /// The base version accepts everything and returns true. The shorter overloads below funnel
        /// into it with false, null and false for the remaining parameters.
        /// </summary>
        public virtual bool CDCTool_Init(ThirdPartyTools.INI_Tool INI, bool bStripMenuItemCheck, int? iFrameCount, bool FromSenTest_V6, bool isEnableHopping = false, bool is_commonflow = false)
        {
            return true;
        }

        public bool CDCTool_Init(ThirdPartyTools.INI_Tool INI)
        {
            return CDCTool_Init(INI, false, null, false);
        }

        public bool CDCTool_Init()
        {
            // Uses the INI file opened from ITS_Directory.CDCTool_INI when the instance was
            // created.
            return CDCTool_Init(CDC_Tool_INI);
        }

        /// <summary>
        /// 這邊包含RPT 跟 LOCAL的Frame 0 才需要判斷有沒有重複, 重複寫兩次並無大礙
        /// </summary>
        #region Protected Operation Method
        public void GetFirstFrameData(bool isNewFormat = false)
        {
            // Runs once. After bGet1stFrame is set, every later call returns here at once, so the
            // baseline used for Signal values stays fixed until other code clears the flag.
            if (LocalVariable.VarCDCTool_Multi.bGet1stFrame) return;
            if (IsPlayback_Mode)
            {
                // In playback the baseline comes from PlayBar_Frame[0]. With isNewFormat true
                // neither branch copies anything, yet the flag below is still set.
                if (!isNewFormat)
                {
                    // Clone gives the baseline its own array, so later frames written into the
                    // playback frame or into MutualData do not change it.
                    LocalVariable.VarCDCTool_Multi.MutualData_1stFrame = (int[,])LocalVariable._PlayBar_VAR.PlayBar_Frame[0].AA_Mutual.Clone();

                    if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_X) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_X)
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData_1stFrame[enSelf.X] = (int[])LocalVariable._PlayBar_VAR.PlayBar_Frame[0].AA_Self_X.Clone();
                    }
                    if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_Y) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_Y)
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData_1stFrame[enSelf.Y] = (int[])LocalVariable._PlayBar_VAR.PlayBar_Frame[0].AA_Self_Y.Clone();
                    }
                    // Self-key baselines are copied whenever IsHW_Key accepts the key mode. The
                    // mutual key baseline also needs the _Key bit in CDC_Data_Style.
                    if (LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo != null && LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
                    {
                        var EN_KEY_MODE = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
                        if (EN_KEY_MODE)
                        {
                            EN_KEY_MODE &= (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Key) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Key);
                        }
                        if (EN_KEY_MODE)
                        {
                            LocalVariable.VarCDCTool_Multi.MutualKey_1stFrame = (int[])LocalVariable._PlayBar_VAR.PlayBar_Frame[0].Key_Mutual.Clone();
                        }
                        LocalVariable.VarCDCTool_Multi.SelfKey_1stFrame[enSelf.X] = (int[])LocalVariable._PlayBar_VAR.PlayBar_Frame[0].Key_Self_X.Clone();
                        LocalVariable.VarCDCTool_Multi.SelfKey_1stFrame[enSelf.Y] = (int[])LocalVariable._PlayBar_VAR.PlayBar_Frame[0].Key_Self_Y.Clone();
                    }
                    if (LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != Pen_CDC_Format.enPenType.None)
                    {
                        // Clear and AddRange refill the existing baseline lists in place instead
                        // of replacing them, so anyone holding those list objects sees the new
                        // values.
                        LocalVariable.VarCDCTool_Multi.PenData_1stFrame[enPenCDC._X].Clear();
                        LocalVariable.VarCDCTool_Multi.PenData_1stFrame[enPenCDC._X].AddRange(LocalVariable._PlayBar_VAR.PlayBar_Frame[0].Record_PenData[enPenCDC._X]);
                        LocalVariable.VarCDCTool_Multi.PenData_1stFrame[enPenCDC._Y].Clear();
                        LocalVariable.VarCDCTool_Multi.PenData_1stFrame[enPenCDC._Y].AddRange(LocalVariable._PlayBar_VAR.PlayBar_Frame[0].Record_PenData[enPenCDC._Y]);
                    }
                }
            }
            else
            {
                // Live data: the mutual baseline is a fresh clone of the current frame.
                LocalVariable.VarCDCTool_Multi.MutualData_1stFrame = (int[,])LocalVariable.VarCDCTool_Multi.MutualData.Clone();
                // The _Self_Y bit copies SelfData X into the X baseline and the _Self_X bit copies
                // Y into the Y baseline, the same pairing RecordCDC_RAW uses. Array.Copy needs
                // both baseline arrays already allocated to at least iAA_X and iAA_Y.
                if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_Y) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_Y)
                {
                    Array.Copy(LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X], 0, LocalVariable.VarCDCTool_Multi.SelfData_1stFrame[enSelf.X], 0, LocalVariable.Var_Multi.DevPanelInfo.iAA_X);
                }
                if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_X) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_X)
                {
                    Array.Copy(LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y], 0, LocalVariable.VarCDCTool_Multi.SelfData_1stFrame[enSelf.Y], 0, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y);

                }
                if (LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo != null && LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
                {
                    var EN_KEY_MODE = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
                    if (EN_KEY_MODE)
                    {
                        EN_KEY_MODE &= (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Key) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Key);
                    }
                    if (EN_KEY_MODE)
                    {
                        LocalVariable.VarCDCTool_Multi.MutualKey_1stFrame = (int[])LocalVariable.VarCDCTool_Multi.MutualKey.Clone();
                    }
                    LocalVariable.VarCDCTool_Multi.SelfKey_1stFrame[enSelf.X] = (int[])LocalVariable.VarCDCTool_Multi.SelfKey[enSelf.X].Clone();
                    LocalVariable.VarCDCTool_Multi.SelfKey_1stFrame[enSelf.Y] = (int[])LocalVariable.VarCDCTool_Multi.SelfKey[enSelf.Y].Clone();
                }
                if (LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != Pen_CDC_Format.enPenType.None)
                {
                    LocalVariable.VarCDCTool_Multi.PenData_1stFrame[enPenCDC._X].Clear();
                    LocalVariable.VarCDCTool_Multi.PenData_1stFrame[enPenCDC._X].AddRange(LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X]);
                    LocalVariable.VarCDCTool_Multi.PenData_1stFrame[enPenCDC._Y].Clear();
                    LocalVariable.VarCDCTool_Multi.PenData_1stFrame[enPenCDC._Y].AddRange(LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y]);
                }
            }
            // Set on every path past the guard, whether or not any data was copied.
            LocalVariable.VarCDCTool_Multi.bGet1stFrame = true;
        }
        #endregion

        /// <summary>
        /// 由inherit來實現
        /// </summary>
        protected virtual PacketSz ReturnFW_PrePacketSize
        {
            // Default packet size of 64. CDC_MainEntry_Local stores this value in
            // LocalVariable.iFW_PrePacketSize before acquiring.
            get { return PacketSz.PacketSz_64_; }
        }
        /// <summary>
        /// Key_CDC命令
        /// </summary>
        /// <param name="strErrCode">Error Code</param>
        /// <returns>Bool</returns>
        protected virtual bool KeyCDC_Main(ref string strErrCode)
        {
            // The base version always fails with this message. CDC_MainEntry_Local therefore
            // returns false whenever it reaches the key step on an instance that does not override
            // this method.
            strErrCode = "Function not available."; return false;
        }

        public virtual void CDC_Contain_Init(ref object inArr, bool bRegMenuEn)
        {

        }

        public void CDC_Contain_Init(ref object inArr)
        {
            // Forwards with bRegMenuEn false.
            CDC_Contain_Init(ref inArr, false);
        }
        public virtual void vfSetAllParameter(ThirdPartyTools.INI_Tool INI, bool bStripMenuItemCheck, int? iFrameCnt, bool FromSenTest_V6, bool isHopping = false, bool is_commonflow = false)
        {

        }
        public virtual void NowSelect_CDC(string MenuItemText)
        {

        }
        /// <summary>
        /// Move to upper level
        /// </summary>
        /// <param name="X_DIFF_Array"></param>
        /// <param name="Y_DIFF_Array"></param>
        /// <returns></returns>
        public virtual bool AssignDiffArray(ref List<double> X_DIFF_Array, ref List<double> Y_DIFF_Array)
        {
            return false;
        }

        /// <summary>
        /// Move to upper level
        /// </summary>
        /// <param name="INI"></param>
        /// <param name="SectorName"></param>
        /// <param name="_SHORT_NAME"></param>
        /// <param name="_ShortDataFormat"></param>
        /// <returns></returns>
        public virtual List<double> AssignShortArray(ThirdPartyTools.INI_Tool INI, string SectorName, SHORT_NAME _SHORT_NAME, enShortDataFormat _ShortDataFormat)
        {
            return null;
        }
        #region CDC_MainEntry
        public void PenDataClassification_Main()
        {
            // Public entry to the overridable classification step; the base version does nothing.
            PenDataClassification_API();
        }

        protected virtual void PenDataClassification_API()
        {
        }

        public bool CDC_Stop()
        {
            // Ack mode is switched off only when device info exists and the entry at m_iDev is a
            // USB interface. Listening is stopped and bRunningStatus cleared in every case, and
            // true is always returned.
            if (StaticVar.lsMain_USBDevInfo.Length != 0)
            {
                var USBType = StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType == DEV_INTERFACE_TYPE.USB;
                if (USBType)
                    m_FlowClass.Switch_AckMode_API(false);
            }

            m_FlowClass.Stop_ListenInterrupt_API();
            LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
            return true;
        }
        public void OpenBridge_INT_Status()
        {
            m_FlowClass.SetBridge_INT_Status_API((GPIO_PIN_TYPE)0);
        }

        public void CDC_Main(ref string err_msg, bool bIsNeedLimit, bool IsNeedShowUI)
        {
            // Without UI every data kind is attempted; with UI, only the kinds whose bit is set in
            // StaticVar.CDC_DataType. The first acquisition step that fails returns at once,
            // leaving its message in err_msg and skipping the post-processing below.
            if (!IsNeedShowUI || ((enCDC_Data.MutualData & StaticVar.CDC_DataType) == enCDC_Data.MutualData))
            {
                if (!m_FlowClass.mc_main(ref err_msg)) return;
            }
            if (!IsNeedShowUI || ((enCDC_Data.SelfData & StaticVar.CDC_DataType) == enCDC_Data.SelfData))
            {
                // Self acquisition runs when either self bit is set in CDC_Data_Style.
                if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & ((int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_X | (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_Y)) != 0)
                    if (!m_FlowClass.sc_main(ref err_msg)) return;
            }
            if (!IsNeedShowUI || ((enCDC_Data.KeyData & StaticVar.CDC_DataType) == enCDC_Data.KeyData))
            {
                // The key step checks DevPanelInfo for null but then reads g_KeyInfo.Key_Mode, so
                // g_KeyInfo must be set on any panel that reaches it.
                if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Key) != 0)
                    if (LocalVariable.Var_Multi.DevPanelInfo != null)
                        if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
                            if (!m_FlowClass.key_main(ref err_msg)) return;
            }
            //Pen_CDC
            if (!IsNeedShowUI || ((enCDC_Data.PenData & StaticVar.CDC_DataType) == enCDC_Data.PenData))
            {
                // Pen acquisition needs both panel pen support and the pen style bit.
                if ((LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != Pen_CDC_Format.enPenType.None) && (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Pen) != 0))
                    if (!m_FlowClass.pen_main(ref err_msg)) return;
            }


            // Post-processing runs only while CDCTool is the active tool. It captures the baseline
            // (once), updates running max/min when bIsNeedLimit is set, classifies pen data when
            // pen data is selected and supported, and finally refreshes the form in V6_CDC mode
            // with UI.
            if ((int)StaticVar.NowExecuteTool == (int)enToolName.CDCTool)
            {
                GetFirstFrameData();
                // Frame index 0 is read only during playback without the new format; live data
                // ignores it.
                if (bIsNeedLimit) MaxMinAnalysis(0);
                if (((enCDC_Data.PenData & StaticVar.CDC_DataType) == enCDC_Data.PenData) && (LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != Pen_CDC_Format.enPenType.None) && (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Pen) != 0))
                {
                    PenDataClassification_Main();
                }

                if (StaticVar._ITSTool_Var == enMode.V6_CDC)
                {
                    if (IsNeedShowUI)
                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.CDCToolformHandle, enWM_MSG.WM_FormInvoke_CDCTool, IntPtr.Zero, IntPtr.Zero);
                }
            }
        }

        public bool CDC_MainEntry_Local(ref string strMsg, bool bIsNeedLimit, bool IsNeedShowUI)
        {
            // Mirrors CDC_Main, but calls the FlowClass *_Main steps, uses this class's
            // KeyCDC_Main for keys, and returns a success flag.
            LocalVariable.iFW_PrePacketSize = ReturnFW_PrePacketSize;
            object CDC_TYPE = null;
            // Only V3 and V6 are handled. Any other protocol returns false before any acquisition.
            switch (LocalVariable.Var_Multi.ProtocolType)
            {
                case enPROTOCOL.V3:
                    CDC_TYPE = LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC.Mutual_CDC_Name;
                    break;
                case enPROTOCOL.V6:
                    CDC_TYPE = LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name;
                    break;
                default:
                    return false;
            }

            if (!IsNeedShowUI || ((enCDC_Data.MutualData & StaticVar.CDC_DataType) == enCDC_Data.MutualData))
            {
                if (!m_FlowClass.MutualCDC_Main(CDC_TYPE, ref strMsg, IsNeedShowUI)) return false;
            }

            // CDC_TPYE is reused as the style mask for each step. After the pen step it holds Pen,
            // and the post-processing check below relies on that.
            var CDC_TPYE = enCDCSMStyle.Self_X | enCDCSMStyle.Self_Y;
            if (!IsNeedShowUI || ((enCDC_Data.SelfData & StaticVar.CDC_DataType) == enCDC_Data.SelfData))
            {
                if ((LocalVariable.VarCDCTool_Multi.CDC_Data_Style & CDC_TPYE) != 0)
                    if (!m_FlowClass.SelfCDC_Main(ref strMsg)) return false;
            }

            CDC_TPYE = enCDCSMStyle.Key;
            if (!IsNeedShowUI || ((enCDC_Data.KeyData & StaticVar.CDC_DataType) == enCDC_Data.KeyData))
            {
                // Same key chain as CDC_Main: g_KeyInfo is read once DevPanelInfo is known to be
                // non-null.
                if ((LocalVariable.VarCDCTool_Multi.CDC_Data_Style & CDC_TPYE) != 0)
                    if (LocalVariable.Var_Multi.DevPanelInfo != null)
                        if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
                            if (!KeyCDC_Main(ref strMsg)) return false;
            }

            CDC_TPYE = enCDCSMStyle.Pen;
            if (!IsNeedShowUI || ((enCDC_Data.PenData & StaticVar.CDC_DataType) == enCDC_Data.PenData))
            {
                if ((LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != Pen_CDC_Format.enPenType.None) && ((LocalVariable.VarCDCTool_Multi.CDC_Data_Style & CDC_TPYE) != 0))
                    if (!m_FlowClass.PenCDC_Main(ref strMsg)) return false;
            }

            if ((int)StaticVar.NowExecuteTool == (int)enToolName.CDCTool)
            {
                GetFirstFrameData();
                if (bIsNeedLimit) MaxMinAnalysis(0);
                if (((enCDC_Data.PenData & StaticVar.CDC_DataType) == enCDC_Data.PenData) && (LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != Pen_CDC_Format.enPenType.None) && ((LocalVariable.VarCDCTool_Multi.CDC_Data_Style & CDC_TPYE) != 0))
                {
                    PenDataClassification_Main();
                }

                if (StaticVar._ITSTool_Var == enMode.V6_CDC)
                {
                    if (IsNeedShowUI)
                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.CDCToolformHandle, enWM_MSG.WM_FormInvoke_CDCTool, IntPtr.Zero, IntPtr.Zero);
                }
            }

            return true;
        }

        //$$$$$$$  以下為是否為新格式
        public void MaxMinAnalysis(int Frame_Idx, bool isNewFormat = false)
        {
            // Folds the current frame into the running max and min for each node. Live mode reads
            // MutualData. Playback reads PlayBar_Frame[Frame_Idx], except with isNewFormat, where
            // it reads MutualData like live mode.
            for (int X = 0; X < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; X++)
                for (int Y = 0; Y < LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; Y++)
                {
                    if (!StaticVar.IsPlayback_Mode)
                    {
                        LocalVariable.VarCDCTool_Multi.MutualData_Max[X, Y] = Math.Max(LocalVariable.VarCDCTool_Multi.MutualData_Max[X, Y], LocalVariable.VarCDCTool_Multi.MutualData[X, Y]);
                        LocalVariable.VarCDCTool_Multi.MutualData_Min[X, Y] = Math.Min(LocalVariable.VarCDCTool_Multi.MutualData_Min[X, Y], LocalVariable.VarCDCTool_Multi.MutualData[X, Y]);
                    }
                    else
                    {
                        if (!isNewFormat)
                        {
                            LocalVariable.VarCDCTool_Multi.MutualData_Max[X, Y] = Math.Max(LocalVariable.VarCDCTool_Multi.MutualData_Max[X, Y], LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].AA_Mutual[X, Y]);
                            LocalVariable.VarCDCTool_Multi.MutualData_Min[X, Y] = Math.Min(LocalVariable.VarCDCTool_Multi.MutualData_Min[X, Y], LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].AA_Mutual[X, Y]);
                        }
                        else
                        {
                            LocalVariable.VarCDCTool_Multi.MutualData_Max[X, Y] = Math.Max(LocalVariable.VarCDCTool_Multi.MutualData_Max[X, Y], LocalVariable.VarCDCTool_Multi.MutualData[X, Y]);
                            LocalVariable.VarCDCTool_Multi.MutualData_Min[X, Y] = Math.Min(LocalVariable.VarCDCTool_Multi.MutualData_Min[X, Y], LocalVariable.VarCDCTool_Multi.MutualData[X, Y]);
                        }

                    }
                }
            if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_X) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_X)
                for (int X = 0; X < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; X++)
                {
                    // An empty SelfData X array is replaced with iAA_X zeros first, so zeros take
                    // part in that frame's comparison.
                    if (LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X].Length == 0)
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X] = new int[LocalVariable.Var_Multi.DevPanelInfo.iAA_X];
                    }
                    {
                        if (!StaticVar.IsPlayback_Mode)
                        {
                            LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.X][X] = Math.Max(LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.X][X], LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X][X]);
                            LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.X][X] = Math.Min(LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.X][X], LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X][X]);
                        }
                        else
                        {
                            if (!isNewFormat)
                            {
                                LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.X][X] = Math.Max(LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.X][X], LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].AA_Self_X[X]);
                                LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.X][X] = Math.Min(LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.X][X], LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].AA_Self_X[X]);
                            }
                            else
                            {
                                LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.X][X] = Math.Max(LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.X][X], LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X][X]);
                                LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.X][X] = Math.Min(LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.X][X], LocalVariable.VarCDCTool_Multi.SelfData[enSelf.X][X]);
                            }

                        }
                    }
                }
            if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_Y) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Self_Y)
                for (int Y = 0; Y < LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; Y++)
                {
                    // Same zero-fill for an empty SelfData Y array, sized to iAA_Y.
                    if (LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y].Length == 0)
                    {
                        LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y] = new int[LocalVariable.Var_Multi.DevPanelInfo.iAA_Y];
                    }
                    {
                        if (!StaticVar.IsPlayback_Mode)
                        {
                            LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.Y][Y] = Math.Max(LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.Y][Y], LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][Y]);
                            LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.Y][Y] = Math.Min(LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.Y][Y], LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][Y]);
                        }
                        else
                        {
                            if (!isNewFormat)
                            {
                                LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.Y][Y] = Math.Max(LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.Y][Y], LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].AA_Self_Y[Y]);
                                LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.Y][Y] = Math.Min(LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.Y][Y], LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].AA_Self_Y[Y]);
                            }
                            else
                            {
                                LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.Y][Y] = Math.Max(LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.Y][Y], LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][Y]);
                                LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.Y][Y] = Math.Min(LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.Y][Y], LocalVariable.VarCDCTool_Multi.SelfData[enSelf.Y][Y]);
                            }

                        }
                    }
                }
            // Key statistics cover iKeyAmounts entries of the mutual and X self-key arrays, but
            // only index 0 of the Y self-key array. Each array needs at least that many elements.
            if (((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Key) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Key)
                if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
                {
                    for (int I = 0; I < LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts; I++)
                    {
                        LocalVariable.VarCDCTool_Multi.MutualKey_Max[I] = Math.Max(LocalVariable.VarCDCTool_Multi.MutualKey_Max[I], LocalVariable.VarCDCTool_Multi.MutualKey[I]);
                        LocalVariable.VarCDCTool_Multi.MutualKey_Min[I] = Math.Min(LocalVariable.VarCDCTool_Multi.MutualKey_Min[I], LocalVariable.VarCDCTool_Multi.MutualKey[I]);
                        LocalVariable.VarCDCTool_Multi.SelfKey_Max[enSelf.X][I] = Math.Max(LocalVariable.VarCDCTool_Multi.SelfKey_Max[enSelf.X][I], LocalVariable.VarCDCTool_Multi.SelfKey[enSelf.X][I]);
                        LocalVariable.VarCDCTool_Multi.SelfKey_Min[enSelf.X][I] = Math.Min(LocalVariable.VarCDCTool_Multi.SelfKey_Min[enSelf.X][I], LocalVariable.VarCDCTool_Multi.SelfKey[enSelf.X][I]);
                    }
                    LocalVariable.VarCDCTool_Multi.SelfKey_Max[enSelf.Y][0] = Math.Max(LocalVariable.VarCDCTool_Multi.SelfKey_Max[enSelf.Y][0], LocalVariable.VarCDCTool_Multi.SelfKey[enSelf.Y][0]);
                    LocalVariable.VarCDCTool_Multi.SelfKey_Min[enSelf.Y][0] = Math.Min(LocalVariable.VarCDCTool_Multi.SelfKey_Min[enSelf.Y][0], LocalVariable.VarCDCTool_Multi.SelfKey[enSelf.Y][0]);
                }
            if ((((int)LocalVariable.VarCDCTool_Multi.CDC_Data_Style & (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Pen) == (int)V3_CDC_MODE_Define._CDC_Data_Style_Mask._Pen) && (LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != Pen_CDC_Format.enPenType.None))
            {
                // A pen Max or Min list whose length differs from the current Orig_PenData is
                // rebuilt. It is seeded with short.MinValue or short.MaxValue so the first value
                // always wins: a Max seed of -32768 against 120 becomes 120.
                if (LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._X].Count != LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].Count)
                    LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._X] = Enumerable.Repeat(short.MinValue, LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].Count).ToList();
                if (LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._X].Count != LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].Count)
                    LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._X] = Enumerable.Repeat(short.MaxValue, LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].Count).ToList();
                if (LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._Y].Count != LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y].Count)
                    LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._Y] = Enumerable.Repeat(short.MinValue, LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y].Count).ToList();
                if (LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._Y].Count != LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y].Count)
                    LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._Y] = Enumerable.Repeat(short.MaxValue, LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y].Count).ToList();
                // The loop length comes from Orig_PenData even in old-format playback, where
                // values come from the recorded frame. Record_PenData must therefore be at least
                // that long.
                for (int I = 0; I < LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X].Count; I++)
                {
                    if (StaticVar.IsPlayback_Mode)
                    {
                        if (!isNewFormat)
                        {
                            if (LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].Record_PenData[enPenCDC._X][I] > LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._X][I])
                            {
                                LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._X][I] = LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].Record_PenData[enPenCDC._X][I];
                            }
                            if (LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].Record_PenData[enPenCDC._X][I] < LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._X][I])
                            {
                                LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._X][I] = LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].Record_PenData[enPenCDC._X][I];
                            }
                        }
                        else
                        {
                            LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._X][I] = Math.Max(LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._X][I], LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X][I]);
                            LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._X][I] = Math.Min(LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._X][I], LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X][I]);
                        }

                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._X][I] = Math.Max(LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._X][I], LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X][I]);
                        LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._X][I] = Math.Min(LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._X][I], LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._X][I]);
                    }

                }
                // The Y pen list follows the same rules as X, with its own length and its own
                // recorded list.
                for (int I = 0; I < LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y].Count; I++)
                {
                    if (StaticVar.IsPlayback_Mode)
                    {
                        if (!isNewFormat)
                        {
                            if (LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].Record_PenData[enPenCDC._Y][I] > LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._Y][I])
                            {
                                LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._Y][I] = LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].Record_PenData[enPenCDC._Y][I];
                            }
                            LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._Y][I] = Math.Max(LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._Y][I], LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].Record_PenData[enPenCDC._Y][I]);
                            LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._Y][I] = Math.Min(LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._Y][I], LocalVariable._PlayBar_VAR.PlayBar_Frame[Frame_Idx].Record_PenData[enPenCDC._Y][I]);
                        }
                        else
                        {
                            LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._Y][I] = Math.Max(LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._Y][I], LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y][I]);
                            LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._Y][I] = Math.Min(LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._Y][I], LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y][I]);
                        }
                    }
                    else
                    {
                        LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._Y][I] = Math.Max(LocalVariable.VarCDCTool_Multi.PenData_Max[enPenCDC._Y][I], LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y][I]);
                        LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._Y][I] = Math.Min(LocalVariable.VarCDCTool_Multi.PenData_Min[enPenCDC._Y][I], LocalVariable.VarCDCTool_Multi.Orig_PenData[enPenCDC._Y][I]);
                    }
                }
            }
        }
        #endregion

        /* 
     *    Module: Auto Short
     *    常數: Dump1, Dump2, Dump3, Dump4, VrefL
     *    29系列使用Dump3, Dump4, 其他使用Dump1, Dump2
     */
        public double ReadResDumpTime()
        {
            // dump1 = 每個周期開始產生的時間
            // dump2 = 管腳成為 Hi-Z 的時間 
            // dump3 = 每個周期開始產生的時間
            // dump4 = 管腳最低電位加上電壓誤差 Vrefl 的時間
            var strDumpTime = "";
            // Dump values come from the ShortTest section of CDC_Tool_INI, with a default for each
            // key.
            var dump1 = MyTool.HexStringToInt(this.CDC_Tool_INI.IniReadValue("ShortTest", "Dump1", "0x25"), ThirdPartyTools.HEX_TYPE.without_0x, out strDumpTime);
            var dump2 = MyTool.HexStringToInt(this.CDC_Tool_INI.IniReadValue("ShortTest", "Dump2", "0x15"), ThirdPartyTools.HEX_TYPE.without_0x, out strDumpTime);
            var dump3 = MyTool.HexStringToInt(this.CDC_Tool_INI.IniReadValue("ShortTest", "Dump3", "0x15"), ThirdPartyTools.HEX_TYPE.without_0x, out strDumpTime);
            var dump4 = MyTool.HexStringToInt(this.CDC_Tool_INI.IniReadValue("ShortTest", "Dump4", "0x10"), ThirdPartyTools.HEX_TYPE.without_0x, out strDumpTime);

            double douDumpTime = 0;
            // Non-29-series chips use Dump1 and Dump2, and 29-series chips use Dump3 and Dump4.
            // The absolute difference is scaled by 4/30: values 37 and 21 give 16 * 4 / 30 ≈ 2.13.
            if (!m_FlowClass.JudgeIs29Series())
                douDumpTime = Math.Abs(dump2 - dump1) * 4.0 / 30;
            else
                douDumpTime = Math.Abs(dump4 - dump3) * 4.0 / 30;
            return douDumpTime;
        }
        /// <summary>
        /// 計算誤差
        /// </summary>
        /// <param name="_INI_Tool"></param>
        /// <param name="SectorName"></param>
        /// <param name="MinValue"></param>
        /// <returns></returns>
        public double ConvertRes(ThirdPartyTools.INI_Tool _INI_Tool, string SectorName, double MinValue)
        {
            // dump1 = 每個周期開始產生的時間
            // dump2 = 管腳成為 Hi-Z 的時間 
            // dump3 = 每個周期開始產生的時間
            // dump4 = 管腳最低電位加上電壓誤差 Vrefl 的時間
            var strDumpTime = "";
            int dump1, dump2, dump3 = 0, dump4 = 0;
            // Dump3 and Dump4 are read only from this instance's own INI_Tool, matched by
            // reference. Any other file reuses Dump1 and Dump2 for them, so both chip branches
            // give the same time.
            if (_INI_Tool == CDC_Tool_INI)
            {
                dump1 = MyTool.HexStringToInt(_INI_Tool.IniReadValue(SectorName, "Dump1", "0x25"), ThirdPartyTools.HEX_TYPE.without_0x, out strDumpTime);
                dump2 = MyTool.HexStringToInt(_INI_Tool.IniReadValue(SectorName, "Dump2", "0x15"), ThirdPartyTools.HEX_TYPE.without_0x, out strDumpTime);
                dump3 = MyTool.HexStringToInt(_INI_Tool.IniReadValue(SectorName, "Dump3", "0x15"), ThirdPartyTools.HEX_TYPE.without_0x, out strDumpTime);
                dump4 = MyTool.HexStringToInt(_INI_Tool.IniReadValue(SectorName, "Dump4", "0x10"), ThirdPartyTools.HEX_TYPE.without_0x, out strDumpTime);
            }
            else
            {
                dump1 = MyTool.HexStringToInt(_INI_Tool.IniReadValue(SectorName, "Dump1", "0x25"), ThirdPartyTools.HEX_TYPE.without_0x, out strDumpTime);
                dump2 = MyTool.HexStringToInt(_INI_Tool.IniReadValue(SectorName, "Dump2", "0x15"), ThirdPartyTools.HEX_TYPE.without_0x, out strDumpTime);
                dump3 = dump1;
                dump4 = dump2;
            }

            double douDumpTime = 0;
            // Same dump-time scaling as ReadResDumpTime, applied to the values chosen above.
            if (!m_FlowClass.JudgeIs29Series())
                douDumpTime = Math.Abs(dump2 - dump1) * 4.0 / 30;
            else
                douDumpTime = Math.Abs(dump4 - dump3) * 4.0 / 30;
            double vrefl = 0;
            string sVrefl = "0.3";

            // Non-29-series chips read VrefL with a default of 0.3. 29-series chips read VrefL2
            // (default 1.3) from the own INI and VrefL from any other file.
            if (!m_FlowClass.JudgeIs29Series())
                sVrefl = _INI_Tool.IniReadValue(SectorName, "VrefL", "0.3").Replace(",", ".");
            else
            {
                if (_INI_Tool == CDC_Tool_INI)
                    sVrefl = _INI_Tool.IniReadValue(SectorName, "VrefL2", "1.3").Replace(",", ".");
                else
                    sVrefl = _INI_Tool.IniReadValue(SectorName, "VrefL", "0.3").Replace(",", ".");
            }

            // Commas were turned into dots above, so a decimal written as 0,3 parses like 0.3.
            vrefl = ThirdPartyTools.StringTool.StringToDouble(sVrefl);

            //<  公式 >
            //(3v / 60ns) * (x * 4us / 30) / 3.6 ohm * 65535 / min value of all rout < 10 ohm
            double errorRes = (vrefl / 60) * (douDumpTime / 3.6) * 65535 / MinValue;

            // Worked example: VrefL 0.3, dump time 2.1333 and MinValue 1000 give 0.005 * 0.5926 *
            // 65535 / 1000 ≈ 0.194, returned as 0.19. Results above 10 are capped at 10, including
            // the infinity from a positive numerator divided by a MinValue of 0.
            errorRes = errorRes > 10 ? 10 : errorRes;
            // Rounds to two decimals with midpoints going away from zero, so 1.125 becomes 1.13.
            return Math.Round(errorRes, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 產生Pen X的Color Grid資料
        /// </summary>
        /// <param name="_InSelect">TEST_MODE_PEN_XXX_X</param>
        /// <param name="Data"></param>
        /// <param name="Max_PenX_Left"></param>
        /// <param name="Max_PenX_Bottom"></param>
        /// <param name="Chart_PenX_Text"></param>
        /// <returns></returns>
        public bool AddcolorGrid_PenX_Core(object _InSelect, short[] Data, int Max_PenX_Left, int Max_PenX_Bottom, out string Chart_PenX_Text)
        {
            // Accepts only the USI, MPP and WGP pen X enums. Any other type sets the chart text to
            // Null and returns false without touching the grid lists.
            Type SelectType = _InSelect.GetType();
            Enum SelectItem;
            if (SelectType.Equals(typeof(Pen_CDC_Format.TEST_MODE_PEN_USI_X)))
                SelectItem = (Pen_CDC_Format.TEST_MODE_PEN_USI_X)_InSelect;
            else if (SelectType.Equals(typeof(Pen_CDC_Format.TEST_MODE_PEN_MPP_X)))
                SelectItem = (Pen_CDC_Format.TEST_MODE_PEN_MPP_X)_InSelect;
            else if (SelectType.Equals(typeof(Pen_CDC_Format.TEST_MODE_PEN_WGP_X)))
                SelectItem = (Pen_CDC_Format.TEST_MODE_PEN_WGP_X)_InSelect;
            else
            {
                Chart_PenX_Text = "Null";
                return false;
            }

            // The pen row count is the number after Size: in the enum's description. A description
            // without it leaves the group empty, and int.Parse then throws FormatException.
            var SizeMatch = Regex.Match(SelectItem.Desc(), "Size:(.*)");
            Chart_PenX_Text = SelectItem.ToString();
            int iPenSize = int.Parse(SizeMatch.Groups[1].ToString());
            int iAA_X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;

            // The three shared lists are cleared and refilled, so each call replaces the previous
            // grid.
            m_pen_X.Clear();
            m_pen_Y.Clear();
            m_pen_val.Clear();
            for (int Row = 0; Row < Max_PenX_Left; Row++)
            {
                for (int Col = 0; Col < Max_PenX_Bottom; Col++)
                {
                    // Cells past the pen size in rows or past iAA_X in columns are 0. Other cells
                    // read Data with a row stride of Max_PenX_Bottom, so Data must cover every row
                    // below iPenSize at that stride.
                    int iValue = (Row >= iPenSize || Col >= iAA_X) ? 0 : Data[Row * Max_PenX_Bottom + Col];
                    m_pen_val.Add(iValue);
                }
                // Example: Max_PenX_Left 2 and Max_PenX_Bottom 3 give X 1,2,3,1,2,3 and Y
                // 1,1,1,2,2,2.
                m_pen_X.AddRange(Enumerable.Range(1, Max_PenX_Bottom));
                m_pen_Y.AddRange(Enumerable.Repeat(Row + 1, Max_PenX_Bottom));
            }
            return true;
        }

        /// <summary>
        /// 產生Pen Y的Color Grid資料
        /// </summary>
        /// <param name="_InSelect">TEST_MODE_PEN_XXX_Y</param>
        /// <param name="Data"></param>
        /// <param name="Max_PenY_Left"></param>
        /// <param name="Max_PenY_Bottom"></param>
        /// <param name="Chart_PenY_Text"></param>
        /// <returns></returns>
        public bool AddcolorGrid_PenY_Core(object _InSelect, short[] Data, int Max_PenY_Left, int Max_PenY_Bottom, out string Chart_PenY_Text)
        {
            // Same type check as the X version, for the USI, MPP and WGP pen Y enums.
            Type SelectType = _InSelect.GetType();
            Enum SelectItem;
            if (SelectType.Equals(typeof(Pen_CDC_Format.TEST_MODE_PEN_USI_Y)))
                SelectItem = (Pen_CDC_Format.TEST_MODE_PEN_USI_Y)_InSelect;
            else if (SelectType.Equals(typeof(Pen_CDC_Format.TEST_MODE_PEN_MPP_Y)))
                SelectItem = (Pen_CDC_Format.TEST_MODE_PEN_MPP_Y)_InSelect;
            else if (SelectType.Equals(typeof(Pen_CDC_Format.TEST_MODE_PEN_WGP_Y)))
                SelectItem = (Pen_CDC_Format.TEST_MODE_PEN_WGP_Y)_InSelect;
            else
            {
                Chart_PenY_Text = "Null";
                return false;
            }

            var SizeMatch = Regex.Match(SelectItem.Desc(), "Size:(.*)");
            Chart_PenY_Text = SelectItem.ToString();
            // The number after Size: here limits the columns, where the X version limits the rows.
            int iPenSize = int.Parse(SizeMatch.Groups[1].ToString());
            int iAA_Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

            m_pen_X.Clear();
            m_pen_Y.Clear();
            m_pen_val.Clear();
            // Walks column by column and reads Data at Col * Max_PenY_Left + Row. Cells past iAA_Y
            // rows or past the pen size in columns are 0.
            for (int Col = 0; Col < Max_PenY_Bottom; Col++)
            {
                for (int Row = 0; Row < Max_PenY_Left; Row++)
                {
                    int iValue = (Row >= iAA_Y || Col >= iPenSize) ? 0 : Data[Col * Max_PenY_Left + Row];
                    m_pen_val.Add(iValue);
                }
                m_pen_Y.AddRange(Enumerable.Range(1, Max_PenY_Left));
                // Example: Max_PenY_Left 2 and Max_PenY_Bottom 3 give Y 1,2,1,2,1,2 and X
                // 1,1,2,2,3,3.
                m_pen_X.AddRange(Enumerable.Repeat(Col + 1, Max_PenY_Left));
            }
            return true;
        }
        #endregion
    }
}
