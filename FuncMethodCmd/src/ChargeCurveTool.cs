/*
 * Sends charge-curve sweep settings to a device, reads the results back in batches, regroups them
 * into per-step rows of nine node values, and writes or re-reads them as a text report. Online,
 * LoadXML_Params fills per-mode defaults, Set_ChargeCurve_Info sends them and returns the batch
 * size, and Get_CurveData_API pulls raw data per shot, regroups it and, after a later shot,
 * derives difference and percent curves. Gen_ChargeCurve_Report renders the curves into
 * m_StrBuffer and, outside sensor tests, into a file, which Get_CurveData_API_Offline and
 * FillDataList can parse back. All curves live in LocalVariable.ChargeCurveVar, whose lists are
 * only appended to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CommonExt;
using ThirdPartyTools;
using static CommonExt.ChargeCurveTool_VAR;
using static ThirdPartyTools.EnumExtensions;
using static ThirdPartyTools.EnumTool;
using static ThirdPartyTools.StringTool;
using static ThirdPartyTools.XML_Tool;

#pragma warning disable

namespace FuncMethodCmd
{
    /// <summary>
    /// Holds no curve data of its own apart from the report text in m_StrBuffer; the curves and
    /// parameter tables are kept in LocalVariable.ChargeCurveVar.
    /// </summary>
    public class ChargeCurveTool
    {

        /// <summary>
        /// 2023.02.06 / 未來要檢查的關鍵字如果要改，需要到這裏改
        /// </summary>
        public enum KeyWord
        {
            /// <summary>
            /// Each Description text is the label at the start of a report line, and
            /// Get_CurveData_API_Offline finds Spec. lines by checking whether the first comma
            /// field contains that text, so changing a Description changes both the report and what
            /// the parser matches, and reports written with the old text stop matching.
            /// </summary>
            [Description("IC Type")] IC_Type = 0,
            [Description("Protocol")] Protocol,
            [Description("Pen Type")] Pen_Type,
            [Description("AA_X")] AA_X,
            [Description("AA_Y")] AA_Y,
            [Description("ScanDataType")] ScanDataType,
            [Description("Frame_Count")] Frame_Count,
            [Description("Frequency_Interval")] Frequency_Interval,
            [Description("SweepCharge_Interval")] SweepCharge_Interval,
            [Description("SweepDump_Interval")] SweepDump_Interval,
            [Description("Shot Cnts")] ShotCnts,
            [Description("C-Sub")] C_Sub,
            [Description("Position")] Position,
            [Description("ConfigFilePath")] ConfigFilePath,
            [Description("CMD_Exec_Times")] CMD_Exec_Times,
            [Description("Curve_Config_Sample")] Curve_Config_Sample,
            [Description("Extend_Config_OS")] Extend_Config_OS,
            [Description("Extend_Config_Pin")] Extend_Config_Pin,
        }

        /// <summary>
        /// Taken from the flow class; its ChargeCurveVar holds the curve dictionary, the raw
        /// firmware buffer and the XML parameter tables used by every method here.
        /// </summary>
        protected CommonExt.NotStaticVar LocalVariable;

        /// <summary>
        /// Performs every device call (set info, read result, set CDC, read raw data) and the state
        /// reset in ChargeCurveTool_Init.
        /// </summary>
        protected FuncMethodCmd.CommandFlow.FlowClass m_FlowClass;

        private int m_iDev;

        /// <summary>
        /// Node count per sweep step: each step row holds nine values, the report lists nine Node
        /// blocks per curve, and each batch read asks for nine two-byte values per step.
        /// </summary>
        public readonly int iPointCnts = 9;

        /// <summary>
        /// Reads the lines of a report file between a start tag and an end tag for the offline
        /// parse.
        /// </summary>
        private CommonExt.ParseLog _ParseLog = new CommonExt.ParseLog();

        /// <summary>
        /// Gen_ChargeCurve_Report flushes and clears this only when it writes a file, so in
        /// sensor-test mode the report text stays here for the caller to take.
        /// </summary>
        public StringBuilder m_StrBuffer = new StringBuilder();

        /// <summary>
        /// FlowClass arrives by ref but only its reference is stored; inIndex is kept as the device
        /// index.
        /// </summary>
        public ChargeCurveTool(int inIndex, ref FuncMethodCmd.CommandFlow.FlowClass FlowClass)
        {
            m_iDev = inIndex;
            m_FlowClass = FlowClass;
            LocalVariable = FlowClass.LocalVariable;
        }
        /// <summary>
        /// Lets the flow class reset its own charge-curve state, then replaces the report buffer.
        /// </summary>
        public void ChargeCurveTool_Init()
        {
            m_FlowClass.ChargeCurveTool_Init();
            m_StrBuffer = new StringBuilder();
        }

        #region Gen Report

        /// <summary>
        /// Renders the Spec. section and the curve blocks that suit the selected scan mode. In
        /// sensor-test mode every line is indented by six spaces, no file is created and the text
        /// stays in m_StrBuffer; otherwise a new timestamped file gets the header and this text,
        /// and the buffer is cleared. in_Positions needs at least nine entries because
        /// RecordRawData indexes them per node.
        /// </summary>
        public void Gen_ChargeCurve_Report(bool bIsSensorTest, enFrqDataType _selectedFrqDataType, _Param _params, Point[] in_Positions, int iShotCnts)
        {
            string File_path = "";
            int HeaderShift = bIsSensorTest ? 6 : 0;
            if (!bIsSensorTest)
            {
                // Creates the file and puts the device header into m_StrBuffer ahead of the Spec.
                // section.
                CreatLogName(out File_path);
            }

            Dictionary<ChargeData_Type, RawData> nowArr;
            nowArr = new Dictionary<ChargeData_Type, RawData>(LocalVariable.ChargeCurveVar.ChargeCurveData);

            // The Spec. label opens the range that Get_CurveData_API_Offline reads back.
            Write_ChargeCurve_ReportStream(HeaderShift, "(Spec.)\t\t\t\t\t,\n");

            // Both enum values are formatted by name; the scan mode name is what the offline parse
            // hands to ParseEnum, and the KeyWord name equals its Description here.
            Write_ChargeCurve_ReportStream(HeaderShift, "{1}\t\t\t,{0}\n", _selectedFrqDataType, KeyWord.ScanDataType);
            Write_ChargeCurve_ReportStream(HeaderShift, "{1}\t\t\t\t,{0},\n", _params.Frame_Cnt, KeyWord.Frame_Count);
            // Sine mode has only the dump/frequency sweep and so one Frequency_Interval line;
            // MC_TCS and MC_TCS2 write both sweep lines with their post-idle and fixed values and
            // differ only in the C-Sub line.
            if (_selectedFrqDataType == enFrqDataType._MC_SINE_)
            {
                Write_ChargeCurve_ReportStream(
                    HeaderShift: HeaderShift,
                    str: "{3}\t\t,Start:{0},Step:{1},End:{2},\n",
                    _params.SweepDump_Freq_Start, _params.SweepDump_Freq_Step, _params.SweepDump_Freq_End,
                    KeyWord.Frequency_Interval);
            }
            else if (_selectedFrqDataType == enFrqDataType.MC_TCS)
            {
                Write_ChargeCurve_ReportStream(
                    HeaderShift: HeaderShift,
                    str: "{5}\t,Start:{0},Step:{1},End:{2},PostIdle:{3},FixDump:{4},\n",
                    _params.SweepCharge_Start, _params.SweepCharge_Step, _params.SweepCharge_End, _params.SweepCharge_PostIdle, _params.FixDump,
                    KeyWord.SweepCharge_Interval);
                Write_ChargeCurve_ReportStream(
                    HeaderShift: HeaderShift,
                    str: "{5}\t\t,Start:{0},Step:{1},End:{2},PostIdle:{3},FixCharge:{4},\n",
                    _params.SweepDump_Freq_Start, _params.SweepDump_Freq_Step, _params.SweepDump_Freq_End, _params.SweepDump_PostIdle, _params.FixCharge,
                    KeyWord.SweepDump_Interval);

                // MC_TCS writes a single FixMC value taken from CsubFix_MC_SC_X, and the offline
                // parse reads it back into that same field.
                Write_ChargeCurve_ReportStream(
                    HeaderShift: HeaderShift,
                    str: "{1}\t\t,FixMC:{0},\n",
                    _params.CsubFix_MC_SC_X,
                    KeyWord.C_Sub.Desc());
            }
            else if (_selectedFrqDataType == enFrqDataType.MC_TCS2)
            {
                Write_ChargeCurve_ReportStream(
                    HeaderShift: HeaderShift,
                    str: "{5}\t,Start:{0},Step:{1},End:{2},PostIdle:{3},FixDump:{4},\n",
                    _params.SweepCharge_Start, _params.SweepCharge_Step, _params.SweepCharge_End, _params.SweepCharge_PostIdle, _params.FixDump,
                    KeyWord.SweepCharge_Interval);
                Write_ChargeCurve_ReportStream(
                    HeaderShift: HeaderShift,
                    str: "{5}\t\t,Start:{0},Step:{1},End:{2},PostIdle:{3},FixCharge:{4},\n",
                    _params.SweepDump_Freq_Start, _params.SweepDump_Freq_Step, _params.SweepDump_Freq_End, _params.SweepDump_PostIdle, _params.FixCharge,
                    KeyWord.SweepDump_Interval);

                // MC_TCS2 writes X and Y; the parse matches this FixSC_X/FixSC_Y form, and since
                // the line carries no FixMC the X value is not overwritten afterwards.
                Write_ChargeCurve_ReportStream(
                    HeaderShift: HeaderShift,
                    str: "{2}\t\t,FixSC_X:{0},FixSC_Y:{1},\n",
                    _params.CsubFix_MC_SC_X, _params.CsubFix_SC_Y,
                    KeyWord.C_Sub.Desc());
            }
            // The literal label equals the ShotCnts Description, which the parse uses to set its
            // two-shot flag.
            Write_ChargeCurve_ReportStream(HeaderShift, "Shot Cnts\t\t\t\t,{0}\n", iShotCnts);
            if (!bIsSensorTest)
            {
                // The offline parse ends the Spec. range at a === line, and here only the
                // file-writing path emits one.
                Write_ChargeCurve_ReportStream(HeaderShift, "==============================================================================\n");
            }
            // A null HeaderShift appends the blank line without padding.
            Write_ChargeCurve_ReportStream(null, "\n");

            foreach (KeyValuePair<ChargeData_Type, RawData> Pair in nowArr)
            {
                switch (Pair.Key)
                {
                    case ChargeData_Type.OneShot_OriSC:
                    case ChargeData_Type.OneShot_OriMC:
                    case ChargeData_Type.OneShot_ReconsSC:
                        {
                            // Sine mode keeps only the reconstructed one-shot curve; MC_TCS and
                            // MC_TCS2 keep the two original one-shot curves and drop the
                            // reconstructed one; any other mode writes all three.
                            if (
                                (_selectedFrqDataType == enFrqDataType._MC_SINE_ &&
                                Pair.Key != ChargeData_Type.OneShot_ReconsSC)
                                ||
                                ((_selectedFrqDataType == enFrqDataType.MC_TCS || _selectedFrqDataType == enFrqDataType.MC_TCS2) &&
                                Pair.Key == ChargeData_Type.OneShot_ReconsSC)
                                )
                            {
                                continue;
                            }
                            RecordRawData(bIsSensorTest, in_Positions, Pair.Key, Pair.Value);
                        }
                        break;
                    default:
                        {
                            // Every other key is treated as a two-shot result: sine mode writes
                            // only the three TwoShot_ReconsSC types, other modes write all the
                            // rest, and neither writes anything unless at least two shots were
                            // taken.
                            bool bSineData =
                                Pair.Key == ChargeData_Type.TwoShot_ReconsSC ||
                                Pair.Key == ChargeData_Type.TwoShot_ReconsSC_DeltaCs ||
                                Pair.Key == ChargeData_Type.TwoShot_ReconsSC_DeltaCsPercent;
                            if (
                                (_selectedFrqDataType == enFrqDataType._MC_SINE_ && bSineData)
                                ||
                                (_selectedFrqDataType != enFrqDataType._MC_SINE_ && !bSineData)
                                )
                            {
                                if (iShotCnts >= 2)
                                {
                                    RecordRawData(bIsSensorTest, in_Positions, Pair.Key, Pair.Value);
                                }
                            }
                        }
                        break;
                }
            }
            if (!bIsSensorTest)
            {
                // The whole buffer, header included, goes to the file in one append and is then
                // cleared for the next report.
                WriteDoneLog(File_path, m_StrBuffer.ToString());
                m_StrBuffer.Clear();
            }
        }

        /// <summary>
        /// Writes a MaxData and an AvgData block for one type. The chart lists hold one array per
        /// sweep step with one value per node; here they are turned around so each node gets one
        /// Value line listing that node across all steps, e.g. with three steps node 1 reads
        /// "Value\t,a,b,c" from index 0 of each step array.
        /// </summary>
        private void RecordRawData(bool bIsSensorTest, Point[] in_Positions, ChargeData_Type _Data_Type, RawData _RawData)
        {
            int HeaderShift = bIsSensorTest ? 6 : 0;
            Write_ChargeCurve_ReportStream(HeaderShift, "<{0} {1}>\t\t\t,\n", _Data_Type, "MaxData");

            for (int i = 0; i < iPointCnts; i++)
            {
                // Point prints as {X=..,Y=..}, the exact shape FillDataList's regex expects when
                // reading positions back.
                Write_ChargeCurve_ReportStream(HeaderShift,
                    "Node_{0}, Position: {1},\n", i + 1, in_Positions[i]);
                Write_ChargeCurve_ReportStream(HeaderShift,
                    "Value\t,{0}\n",
                        string.Join(",", _RawData.Chart_MaxData.Select(x => x[i]).Select(x => x.ToString()).ToArray()));
            }
            // The closing tag differs only by its leading /, which FillDataList searches as the
            // end tag; the space before MaxData keeps a tag such as TwoShot_OriSC MaxData from
            // matching inside TwoShot_OriSC_DeltaCs MaxData.
            Write_ChargeCurve_ReportStream(HeaderShift, "</{0} {1}>\t\t\t,\n", _Data_Type, "MaxData");
            Write_ChargeCurve_ReportStream(HeaderShift, "\n");
            Write_ChargeCurve_ReportStream(HeaderShift, "<{0} {1}>\t\t\t,\n", _Data_Type, "AvgData");

            for (int i = 0; i < iPointCnts; i++)
            {
                Write_ChargeCurve_ReportStream(HeaderShift,
                    "Node_{0}, Position: {1},\n", i + 1, in_Positions[i]);
                Write_ChargeCurve_ReportStream(HeaderShift,
                    "Value\t,{0}\n",
                        string.Join(",", _RawData.Chart_AvgData.Select(x => x[i]).Select(x => x.ToString()).ToArray()));
            }

            Write_ChargeCurve_ReportStream(HeaderShift, "</{0} {1}>\t\t\t,\n", _Data_Type, "AvgData");
            Write_ChargeCurve_ReportStream(HeaderShift, "\n");

        }
        #endregion

        #region Parse Log
        /// <summary>
        /// 離線讀取報告檔中的 Charge Curve 資料
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns>是否執行成功</returns>
        public bool Get_CurveData_API_Offline(
            string FileName,
            ref enFrqDataType NowSelectedScanMode,
            ref _Param CmdParams,
            ref bool _TwoShotEn,
            ref System.Drawing.Point[] _Positions)
        {
            // Returns false only when the Spec. range cannot be read; malformed numbers inside it
            // throw from int.Parse instead. Any ref parameter whose line is absent keeps its
            // incoming value.
            List<string> strBuffer = new List<string>();

            long lineNumSpecRangeEnd = 0;
            // lineNumSpecRangeEnd marks where the Spec. range ended; FillDataList starts every
            // data search from there.
            if (!_ParseLog.SeekReadFileRange_EndTag_1(FileName, 0, "Spec.", "===", out lineNumSpecRangeEnd, ref strBuffer))
            {
                return false;
            }

            int iShotCnt = 0;

            bool bSINE = false;
            foreach (string param in strBuffer)
            {
                // strArr[0] is the label and strArr[1] the first value; the untrimmed line is
                // still passed on for the regex matches.
                var strArr = param.Split(',').Select(x => x.Trim()).ToArray();
                // Labels are tested with Contains in this order, so a line goes to the first
                // branch whose text it contains; lines such as (Spec.) or === match none and are
                // ignored.
                if (strArr[0].Contains(KeyWord.ScanDataType.Desc()))
                {
                    // bSINE stays false unless the ScanDataType line names the sine mode, and it
                    // decides which types are filled below.
                    NowSelectedScanMode = EnumTool.ParseEnum<enFrqDataType>(strArr[1]);
                    if (NowSelectedScanMode == enFrqDataType._MC_SINE_)
                    {
                        bSINE = true;
                    }
                }
                else if (strArr[0].Contains(KeyWord.Frame_Count.Desc()))
                {
                    CmdParams.Frame_Cnt = int.Parse(strArr[1]);
                }
                else if (strArr[0].Contains("Interval"))
                {
                    PeekIntervalArr(strArr[0], param, ref CmdParams);
                }
                else if (strArr[0].Contains(KeyWord.ShotCnts.Desc()))
                {
                    iShotCnt = int.Parse(strArr[1]);
                    // Any count other than 1, including 0, enables the two-shot types.
                    _TwoShotEn = iShotCnt == 1 ? false : true;
                }
                else if (strArr[0].Contains(KeyWord.C_Sub.Desc()))
                {
                    string pattern;
                    Match match;

                    // Both C-Sub forms write CsubFix_MC_SC_X: FixSC_X:a,FixSC_Y:b sets X and Y,
                    // and FixMC:a sets X only.
                    pattern = @"FixSC_X:(\d+),FixSC_Y:(\d+)";
                    match = Regex.Match(param, pattern);
                    if (match.Success)
                    {
                        CmdParams.CsubFix_MC_SC_X = int.Parse(match.Groups[1].Value);
                        CmdParams.CsubFix_SC_Y = int.Parse(match.Groups[2].Value);
                    }
                    pattern = @"FixMC:(\d+)";
                    match = Regex.Match(param, pattern);
                    if (match.Success)
                    {
                        CmdParams.CsubFix_MC_SC_X = int.Parse(match.Groups[1].Value);
                    }
                }
            }

            // continue inside the switch moves on to the next enum value, so a skipped type's
            // block is never read; enum values not named in the switch always reach FillDataList.
            foreach (ChargeData_Type enumData in EnumToList<ChargeData_Type>())
            {
                switch (enumData)
                {
                    // The reconstructed one-shot curve is read only from sine reports.
                    case ChargeData_Type.OneShot_ReconsSC:
                        {
                            if (!bSINE)
                            {
                                continue;
                            }
                        }
                        break;
                    // Two-shot reconstructed curves need both sine mode and a shot count other
                    // than 1.
                    case ChargeData_Type.TwoShot_ReconsSC:
                    case ChargeData_Type.TwoShot_ReconsSC_DeltaCs:
                    case ChargeData_Type.TwoShot_ReconsSC_DeltaCsPercent:
                        {
                            if (!bSINE)
                            {
                                continue;
                            }
                            if (!_TwoShotEn)
                            {
                                continue;
                            }
                        }
                        break;
                    // Original one-shot curves are read only from non-sine reports.
                    case ChargeData_Type.OneShot_OriSC:
                    case ChargeData_Type.OneShot_OriMC:
                        {
                            if (bSINE)
                            {
                                continue;
                            }
                        }
                        break;
                    // Original two-shot curves and their delta types need non-sine mode and a shot
                    // count other than 1.
                    case ChargeData_Type.TwoShot_OriSC:
                    case ChargeData_Type.TwoShot_OriMC:
                    case ChargeData_Type.TwoShot_OriSC_DeltaCs:
                    case ChargeData_Type.TwoShot_OriMC_DeltaCs:
                    case ChargeData_Type.TwoShot_OriSC_DeltaCsPercent:
                    case ChargeData_Type.TwoShot_OriMC_DeltaCsPercent:
                        {
                            if (bSINE || !_TwoShotEn)
                            {
                                continue;
                            }
                        }
                        break;
                }
                FillDataList(
                    FileName: FileName,
                    _ChargeData_Type: enumData,
                    EndTagLineNum: lineNumSpecRangeEnd,
                    ref _Positions, bSINE, CmdParams);
            }
            return true;
        }


        /// <summary>
        /// 解析 Spec. 資訊 任何涉及Interval關鍵字的檢查
        /// </summary>
        /// <param name="_Key"></param>
        /// <param name="_Value"></param>
        /// <param name="CmdParams"></param>
        private void PeekIntervalArr(string _Key, string _Value, ref _Param CmdParams)
        {
            // A label containing SweepCharge fills the SweepCharge_* fields; every other Interval
            // label, Frequency_Interval and SweepDump_Interval alike, fills the SweepDump_Freq_*
            // and SweepDump_PostIdle fields. The patterns accept unsigned digits only, so a value
            // written as -1 does not match and the field keeps what CmdParams already held.
            string pattern = @"Start:(\d+)";
            Match match = Regex.Match(_Value, pattern);
            if (match.Success)
            {
                if (_Key.Contains("SweepCharge"))
                {
                    CmdParams.SweepCharge_Start = int.Parse(match.Groups[1].Value);
                }
                else
                {
                    CmdParams.SweepDump_Freq_Start = int.Parse(match.Groups[1].Value);
                }
            }

            pattern = @"Step:(\d+)";
            match = Regex.Match(_Value, pattern);
            if (match.Success)
            {
                if (_Key.Contains("SweepCharge"))
                {
                    CmdParams.SweepCharge_Step = int.Parse(match.Groups[1].Value);
                }
                else
                {
                    CmdParams.SweepDump_Freq_Step = int.Parse(match.Groups[1].Value);
                }
            }

            pattern = @"End:(\d+)";
            match = Regex.Match(_Value, pattern);
            if (match.Success)
            {
                if (_Key.Contains("SweepCharge"))
                {
                    CmdParams.SweepCharge_End = int.Parse(match.Groups[1].Value);
                }
                else
                {
                    CmdParams.SweepDump_Freq_End = int.Parse(match.Groups[1].Value);
                }
            }
            // The sine Frequency_Interval line carries no post-idle or fixed values; on the other
            // lines FixDump appears only on the SweepCharge line and FixCharge only on the
            // SweepDump line.
            if (_Key != "Frequency_Interval")
            {
                pattern = @"PostIdle:(\d+)";
                match = Regex.Match(_Value, pattern);
                if (match.Success)
                {
                    if (_Key.Contains("SweepCharge"))
                    {
                        CmdParams.SweepCharge_PostIdle = int.Parse(match.Groups[1].Value);
                    }
                    else
                    {
                        CmdParams.SweepDump_PostIdle = int.Parse(match.Groups[1].Value);
                    }
                }

                pattern = @"FixDump:(\d+)";
                match = Regex.Match(_Value, pattern);
                if (match.Success)
                {
                    CmdParams.FixDump = int.Parse(match.Groups[1].Value);
                }

                pattern = @"FixCharge:(\d+)";
                match = Regex.Match(_Value, pattern);
                if (match.Success)
                {
                    CmdParams.FixCharge = int.Parse(match.Groups[1].Value);
                }
            }
        }

        #endregion

        #region API

        /// <summary>
        /// 分批向 FW 取得 CDC 資料並解析
        /// </summary>
        /// <param name="iShotCnt"></param>
        /// <param name="Steps_PerSetCDC_Init"></param>
        /// <param name="Params"></param>
        /// <param name="strErrCode"></param>
        /// <returns>是否執行成功</returns>
        public bool Get_CurveData_API(int iShotCnt, int Steps_PerSetCDC_Init, _Param Params, ref string strErrCode)
        {
            // A -1 in FixCharge or FixDump marks sine mode, the value LoadXML_Params stores for
            // the sine mode's unused fields.
            bool bSINE = Params.FixCharge == -1 || Params.FixDump == -1;

            int iStart = Params.SweepDump_Freq_Start;
            int iEnd = Params.SweepDump_Freq_End;
            int iStep = Params.SweepDump_Freq_Step;
            // Inclusive step count: Start 10, End 50, Step 5 gives 40 / 5 + 1 = 9 steps; a Step of
            // 0 throws DivideByZeroException.
            int iRemainSteps = (iEnd - iStart) / iStep + 1;

            ChargeData_Type DataType = ChargeData_Type.OneShot_ReconsSC;
            // A shot count of 0 stores into the one-shot types and any other value into the
            // two-shot types; the dump/frequency sweep goes to ReconsSC in sine mode and to OriMC
            // otherwise.
            if (iShotCnt == 0)
            {
                DataType = bSINE ? ChargeData_Type.OneShot_ReconsSC : ChargeData_Type.OneShot_OriMC;
            }
            else
            {
                DataType = bSINE ? ChargeData_Type.TwoShot_ReconsSC : ChargeData_Type.TwoShot_OriMC;
            }
            // Reading the entry throws if ChargeCurveData does not already hold this type.
            LocalVariable.ChargeCurveVar.ChargeCurveData[DataType].SpecRange =
                new Tuple<string, int, int, int>("Start,Step,End", iStart, iStep, iEnd);

            int iBytesPerValue = 2;
            do
            {
                // Each batch covers at most Steps_PerSetCDC_Init steps of nine two-byte values:
                // with 9 steps and a batch of 4 the reads are 72, 72 and 18 bytes while
                // iRemainSteps goes 9, 5, 1, -3.
                int iReadLength = (iRemainSteps > Steps_PerSetCDC_Init ? Steps_PerSetCDC_Init : iRemainSteps) * iPointCnts * iBytesPerValue;
                // Set_CurveCDC is issued again before every read; any failure returns at once with
                // the message in strErrCode, leaving the batches already stored in place.
                if (!m_FlowClass.Set_CurveCDC(ref strErrCode))
                {
                    return false;
                }
                if (!m_FlowClass.Get_CurvRawData(iReadLength, ref strErrCode))
                {
                    return false;
                }
                // Moves the batch out of the shared firmware buffer into this type's raw lists
                // before the next read.
                ReflashDataList(DataType);
                // The loop body runs at least once, so a step count of zero or less still performs
                // one set-and-read.
                iRemainSteps -= Steps_PerSetCDC_Init;
            } while (iRemainSteps > 0);

            // Non-sine modes run a second sweep over the charge range, stored under OriSC.
            if (!bSINE)
            {
                iStart = Params.SweepCharge_Start;
                iEnd = Params.SweepCharge_End;
                iStep = Params.SweepCharge_Step;
                iRemainSteps = (iEnd - iStart) / iStep + 1;
                // Starts the charge sweep from an empty firmware buffer.
                LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData.Clear();

                DataType = iShotCnt == 0 ? ChargeData_Type.OneShot_OriSC : ChargeData_Type.TwoShot_OriSC;
                LocalVariable.ChargeCurveVar.ChargeCurveData[DataType].SpecRange =
                    new Tuple<string, int, int, int>("Start,Step,End", iStart, iStep, iEnd);

                do
                {
                    int iReadLength = (iRemainSteps > Steps_PerSetCDC_Init ? Steps_PerSetCDC_Init : iRemainSteps) * iPointCnts * iBytesPerValue;
                    if (!m_FlowClass.Set_CurveCDC(ref strErrCode))
                    {
                        return false;
                    }
                    if (!m_FlowClass.Get_CurvRawData(iReadLength, ref strErrCode))
                    {
                        return false;
                    }
                    ReflashDataList(DataType);
                    iRemainSteps -= Steps_PerSetCDC_Init;
                } while (iRemainSteps > 0);
            }

            // Conversion runs after both sweeps are stored; with a nonzero shot count the one-shot
            // types are skipped inside ResortBuffer.
            ResortBuffer(iShotCnt);
            // Delta curves need one-shot and two-shot rows, which only exist once a later shot has
            // been resorted.
            if (iShotCnt > 0)
            {
                ResortDeltaC_Buffer(Params);
            }
            return true;
        }

        /// <summary>
        /// 讀取 XML 中各掃描模式的 Charge Dump 參數
        /// </summary>
        /// <param name="XML_Path"></param>
        /// <param name="bIsOffline"></param>
        public void LoadXML_Params(string XML_Path, bool bIsOffline)
        {
            // Rebuilds the per-mode parameter tables from ChargeDump/<mode> entries; modes with no
            // entry are left out. OfflineParam is cleared and filled only when bIsOffline is set,
            // and it receives the Params built for DefaultParam.
            LocalVariable.ChargeCurveVar.DefaultParam.Clear();
            if (bIsOffline)
            {
                LocalVariable.ChargeCurveVar.OfflineParam.Clear();
            }
            XML_Tool XML_helper = new XML_Tool(XML_Path);

            string GetKey;
            List<KeyValuePair<string, string>> qList;
            foreach (enFrqDataType _SelectScanMode in ThirdPartyTools.EnumTool.EnumToList<enFrqDataType>())
            {
                GetKey = string.Format("ChargeDump/{0}", _SelectScanMode);
                qList = XML_helper.GetAllValue(GetKey);
                if (qList != null)
                {
                    _Param Params = new _Param();

                    int iValue = -1;
                    KeyValuePair<string, string> tmpkvp = qList.Find(x => x.Key == "Frame_Cnt");
                    // A key missing from qList yields a default pair with a null Value;
                    // int.TryParse then fails and, as it does for any unparsable text, sets iValue
                    // to 0.
                    int.TryParse(tmpkvp.Value, out iValue);
                    Params.Frame_Cnt = iValue;

                    iValue = -1;
                    tmpkvp = qList.Find(x => x.Key == "SweepDump_Freq_Start");
                    int.TryParse(tmpkvp.Value, out iValue);
                    Params.SweepDump_Freq_Start = iValue;

                    // Ranges are written low~high and parsed with int.Parse, so the key must exist
                    // and each part must be an integer or this throws; a value without ~ gives a
                    // one-element array.
                    tmpkvp = qList.Find(x => x.Key == "SweepDump_Freq_Start_Range");
                    string[] strArr = tmpkvp.Value.Split('~').ToArray();
                    Params.SweepDump_Freq_Start_Range = Array.ConvertAll<string, int>(strArr, (s) => { return int.Parse(s); });

                    iValue = -1;
                    tmpkvp = qList.Find(x => x.Key == "SweepDump_Freq_End");
                    int.TryParse(tmpkvp.Value, out iValue);
                    Params.SweepDump_Freq_End = iValue;

                    tmpkvp = qList.Find(x => x.Key == "SweepDump_Freq_End_Range");
                    strArr = tmpkvp.Value.Split('~').ToArray();
                    Params.SweepDump_Freq_End_Range = Array.ConvertAll<string, int>(strArr, (s) => { return int.Parse(s); });

                    iValue = -1;
                    tmpkvp = qList.Find(x => x.Key == "SweepDump_Freq_Step");
                    int.TryParse(tmpkvp.Value, out iValue);
                    Params.SweepDump_Freq_Step = iValue;

                    // The sine mode only sweeps the dump frequency: every charge, post-idle, fixed
                    // and C-Sub field becomes -1 with a {-1} range, and that -1 in
                    // FixCharge/FixDump is what Get_CurveData_API later reads as a sine run.
                    if (_SelectScanMode == enFrqDataType._MC_SINE_)
                    {

                        Params.SweepDump_PostIdle = -1;
                        Params.SweepDump_PostIdle_Range = new int[] { -1 };

                        Params.FixCharge = -1;
                        Params.FixCharge_Range = new int[] { -1 };

                        Params.SweepCharge_Start = -1;
                        Params.SweepCharge_Start_Range = new int[] { -1 };
                        Params.SweepCharge_End = -1;
                        Params.SweepCharge_End_Range = new int[] { -1 };
                        Params.SweepCharge_Step = -1;

                        Params.SweepCharge_PostIdle = -1;
                        Params.SweepCharge_PostIdle_Range = new int[] { -1 };

                        Params.FixDump = -1;
                        Params.FixDump_Range = new int[] { -1 };

                        Params.CsubFix_MC_SC_X = -1;
                        Params.CsubFix_MC_SC_X_Range = new int[] { -1 };
                        Params.CsubFix_SC_Y = -1;
                        Params.CsubFix_SC_Y_Range = new int[] { -1 };
                    }
                    else
                    {
                        iValue = -1;
                        tmpkvp = qList.Find(x => x.Key == "SweepDump_PostIdle");
                        int.TryParse(tmpkvp.Value, out iValue);
                        Params.SweepDump_PostIdle = iValue;

                        tmpkvp = qList.Find(x => x.Key == "SweepDump_PostIdle_Range");
                        strArr = tmpkvp.Value.Split('~').ToArray();
                        Params.SweepDump_PostIdle_Range = Array.ConvertAll<string, int>(strArr, (s) => { return int.Parse(s); });

                        iValue = -1;
                        tmpkvp = qList.Find(x => x.Key == "FixCharge");
                        int.TryParse(tmpkvp.Value, out iValue);
                        Params.FixCharge = iValue;

                        tmpkvp = qList.Find(x => x.Key == "FixCharge_Range");
                        strArr = tmpkvp.Value.Split('~').ToArray();
                        Params.FixCharge_Range = Array.ConvertAll<string, int>(strArr, (s) => { return int.Parse(s); });

                        iValue = -1;
                        tmpkvp = qList.Find(x => x.Key == "SweepCharge_Start");
                        int.TryParse(tmpkvp.Value, out iValue);
                        Params.SweepCharge_Start = iValue;

                        tmpkvp = qList.Find(x => x.Key == "SweepCharge_Start_Range");
                        strArr = tmpkvp.Value.Split('~').ToArray();
                        Params.SweepCharge_Start_Range = Array.ConvertAll<string, int>(strArr, (s) => { return int.Parse(s); });

                        iValue = -1;
                        tmpkvp = qList.Find(x => x.Key == "SweepCharge_End");
                        int.TryParse(tmpkvp.Value, out iValue);
                        Params.SweepCharge_End = iValue;

                        tmpkvp = qList.Find(x => x.Key == "SweepCharge_End_Range");
                        strArr = tmpkvp.Value.Split('~').ToArray();
                        Params.SweepCharge_End_Range = Array.ConvertAll<string, int>(strArr, (s) => { return int.Parse(s); });

                        iValue = -1;
                        tmpkvp = qList.Find(x => x.Key == "SweepCharge_Step");
                        int.TryParse(tmpkvp.Value, out iValue);
                        Params.SweepCharge_Step = iValue;

                        iValue = -1;
                        tmpkvp = qList.Find(x => x.Key == "SweepCharge_PostIdle");
                        int.TryParse(tmpkvp.Value, out iValue);
                        Params.SweepCharge_PostIdle = iValue;

                        tmpkvp = qList.Find(x => x.Key == "SweepCharge_PostIdle_Range");
                        strArr = tmpkvp.Value.Split('~').ToArray();
                        Params.SweepCharge_PostIdle_Range = Array.ConvertAll<string, int>(strArr, (s) => { return int.Parse(s); });

                        tmpkvp = qList.Find(x => x.Key == "SweepCharge_End_Range");
                        strArr = tmpkvp.Value.Split('~').ToArray();
                        Params.SweepCharge_End_Range = Array.ConvertAll<string, int>(strArr, (s) => { return int.Parse(s); });

                        iValue = -1;
                        tmpkvp = qList.Find(x => x.Key == "FixDump");
                        int.TryParse(tmpkvp.Value, out iValue);
                        Params.FixDump = iValue;

                        tmpkvp = qList.Find(x => x.Key == "FixDump_Range");
                        strArr = tmpkvp.Value.Split('~').ToArray();
                        Params.FixDump_Range = Array.ConvertAll<string, int>(strArr, (s) => { return int.Parse(s); });

                        // C-Sub ranges take exactly two ~-separated parts; anything else becomes
                        // {-1}, though the key must still be present for Split to run.
                        tmpkvp = qList.Find(x => x.Key == "CsubFix_MC_SC_X_Range");
                        strArr = tmpkvp.Value.Split('~').ToArray();
                        if (strArr.Length == 2)
                        {
                            Params.CsubFix_MC_SC_X_Range = Array.ConvertAll<string, int>(strArr, (s) => { return int.Parse(s); });
                        }
                        else
                        {
                            Params.CsubFix_MC_SC_X_Range = new int[] { -1 };
                        }

                        iValue = -1;
                        tmpkvp = qList.Find(x => x.Key == "CsubFix_MC_SC_X");
                        int.TryParse(tmpkvp.Value, out iValue);
                        Params.CsubFix_MC_SC_X = iValue;

                        tmpkvp = qList.Find(x => x.Key == "CsubFix_SC_Y_Range");
                        strArr = tmpkvp.Value.Split('~').ToArray();
                        if (strArr.Length == 2)
                        {
                            Params.CsubFix_SC_Y_Range = Array.ConvertAll<string, int>(strArr, (s) => { return int.Parse(s); });
                        }
                        else
                        {
                            Params.CsubFix_SC_Y_Range = new int[] { -1 };
                        }

                        iValue = -1;
                        int.TryParse(qList.Find(x => x.Key == "CsubFix_SC_Y").Value, out iValue);
                        Params.CsubFix_SC_Y = iValue;
                    }
                    // Dictionary.Add throws on a repeated key; the Clear calls at the top keep
                    // each mode to one entry per load.
                    LocalVariable.ChargeCurveVar.DefaultParam.Add(_SelectScanMode, Params);
                    if (bIsOffline)
                    {
                        LocalVariable.ChargeCurveVar.OfflineParam.Add(_SelectScanMode, Params);
                    }
                }
            }
        }

        #endregion

        #region Record Data 2 Log

        /// <summary>
        /// Writes the buffer as it stands to the file; CreatLogName calls it before adding its
        /// header, which creates the file.
        /// </summary>
        private void Creat_ChargeCurve_ReportStream(string File_path)
        {
            WriteDoneLog(File_path, m_StrBuffer.ToString());
        }

        /// <summary>
        /// Formats str with the arguments and appends it; with a HeaderShift the formatted text
        /// goes through AppendLeft with a width of its length plus HeaderShift and a space fill,
        /// while null appends it unpadded. Both paths treat braces in str as format items, so
        /// literal braces belong in the arguments.
        /// </summary>
        public void Write_ChargeCurve_ReportStream(int? HeaderShift, string str, params Object[] cs_tmp_log)
        {
            if (HeaderShift.HasValue)
            {
                string tmp = string.Format(str, cs_tmp_log);
                m_StrBuffer.Append(AppendLeft(tmp, HeaderShift.Value + tmp.Length, ' '));
            }
            else
            {
                m_StrBuffer.AppendFormat(str, cs_tmp_log);
            }
        }

        /// <summary>
        /// Opens the file in append mode, creating it if needed, so every call adds to the end, and
        /// WriteLine ends each call with a line break.
        /// </summary>
        private void WriteDoneLog(string File_path, string str, params Object[] cs_tmp_log)
        {
            using (FileStream fsTest = new FileStream(File_path, FileMode.Append, FileAccess.Write, FileShare.Write))
            {
                using (StreamWriter swTest = new StreamWriter(fsTest, Encoding.UTF8))
                {
                    // With no arguments the text is written verbatim, so braces in report content,
                    // such as printed Points, are not parsed as format items.
                    if (cs_tmp_log.Length == 0)
                    {
                        swTest.WriteLine(str);
                    }
                    else
                    {
                        swTest.WriteLine(str, cs_tmp_log);
                    }
                }
            }
        }
        #endregion
       
        /// <summary>
        /// 送指令 調整 Charge Dump 參數
        /// </summary>

        public bool Set_ChargeCurve_Info(enFrqDataType ScanMode, _Param Params, Point[] Positions, out int Steps_PerSetCDC_Init, ref string strResult)
        {
            // Builds the parameter packet: one mode byte, then fields low byte first, 23 bytes in
            // all, followed by four bytes per position. The step fields, CsubFix_MC_SC_X and
            // CsubFix_SC_Y send only their low byte. A -1 field goes out as 0xFF in each byte, so
            // a sine-mode FixCharge of -1 is sent as FF FF.
            List<byte> DataPacket = new List<byte>();
            DataPacket.Add((byte)ScanMode);
            DataPacket.Add((byte)((Params.SweepDump_Freq_Start >> 0) & 0xff));
            DataPacket.Add((byte)((Params.SweepDump_Freq_Start >> 8) & 0xff));
            DataPacket.Add((byte)((Params.SweepDump_Freq_End >> 0) & 0xff));
            DataPacket.Add((byte)((Params.SweepDump_Freq_End >> 8) & 0xff));
            // Only the low byte of the step is sent, so 300 goes out as 44.
            DataPacket.Add((byte)((Params.SweepDump_Freq_Step >> 0) & 0xff));

            DataPacket.Add((byte)((Params.SweepDump_PostIdle >> 0) & 0xff));
            DataPacket.Add((byte)((Params.SweepDump_PostIdle >> 8) & 0xff));
            DataPacket.Add((byte)((Params.FixCharge >> 0) & 0xff));
            DataPacket.Add((byte)((Params.FixCharge >> 8) & 0xff));

            DataPacket.Add((byte)((Params.SweepCharge_Start >> 0) & 0xff));
            DataPacket.Add((byte)((Params.SweepCharge_Start >> 8) & 0xff));
            DataPacket.Add((byte)((Params.SweepCharge_End >> 0) & 0xff));
            DataPacket.Add((byte)((Params.SweepCharge_End >> 8) & 0xff));
            DataPacket.Add((byte)((Params.SweepCharge_Step >> 0) & 0xff));
            DataPacket.Add((byte)((Params.SweepCharge_PostIdle >> 0) & 0xff));
            DataPacket.Add((byte)((Params.SweepCharge_PostIdle >> 8) & 0xff));
            DataPacket.Add((byte)((Params.FixDump >> 0) & 0xff));
            DataPacket.Add((byte)((Params.FixDump >> 8) & 0xff));
            DataPacket.Add((byte)((Params.CsubFix_MC_SC_X >> 0) & 0xff));
            DataPacket.Add((byte)((Params.CsubFix_SC_Y >> 0) & 0xff));
            DataPacket.Add((byte)((Params.Frame_Cnt >> 0) & 0xff));
            DataPacket.Add((byte)((Params.Frame_Cnt >> 8) & 0xff));

            foreach (Point i in Positions)
            {
                // A -1 coordinate is first mapped to 0, and the decrement below then sends it as
                // -1, i.e. FF FF; X = 3 goes out as 02 00.
                int row = i.X == -1 ? 0 : i.X;
                int col = i.Y == -1 ? 0 : i.Y;
                row -= 1;   //FW RX 從0開始
                col -= 1;   //FW TX 從0開始
                DataPacket.Add((byte)((row >> 0) & 0xff));
                DataPacket.Add((byte)((row >> 8) & 0xff));
                DataPacket.Add((byte)((col >> 0) & 0xff));
                DataPacket.Add((byte)((col >> 8) & 0xff));
            }


            m_FlowClass.Set_ChargeCurveInfo_API(DataPacket.ToArray());
            // Preset to ParamError so the status reads as a failure unless the result call sets
            // it.
            ChargeCurveResult Result = ChargeCurveResult.ParamError;

            // The result comes from the info-result call, and Steps_PerSetCDC_Init sets the batch
            // size for Get_CurveData_API; a setting the device refuses fails.
            bool bRet = m_FlowClass.Get_ChargeCurveInfoResult_API(ref Result, out Steps_PerSetCDC_Init);
            // The status text is appended to strResult, so earlier messages are kept.
            if (Result != ChargeCurveResult.OK)
            {
                strResult += ($"(Set_ChargeCurveInfo_API) Error Status : {Result}");
            }
            return bRet && Result == ChargeCurveResult.OK;
        }


        /// <summary>
        /// Returns denominator[k] / molecule[k] * 100 for each element, because Zip hands the
        /// denominator element in first: molecule 200 and denominator 10 give 5. NaN from 0/0 and
        /// infinity from x/0 become 0, and arrays of different length give null.
        /// </summary>
        public double[] TwoArrayPercent(double[] molecule, double[] denominator)
        {
            if (molecule.Length != denominator.Length)
            {
                return null;
            }

            return denominator.Zip(molecule, (a, b) => a / b * 100).Select(x => double.IsNaN(x) ? 0 : x).Select(x => double.IsInfinity(x) ? 0 : x).ToArray();
        }

        #region Function

        /// <summary>
        /// The folder name is appended to RecordPath as plain text and created if missing; the file
        /// name is stamped to the second, so two reports started in the same second go to the same
        /// file, one after the other.
        /// </summary>
        private void CreatLogName(out string File_path)
        {
            string str_tmp = CommonExt.ITS_Directory.RecordPath + "Record_ChargeCurve";
            if (!Directory.Exists(str_tmp))
            {
                Directory.CreateDirectory(str_tmp);
            }

            string filename_tmp;
            filename_tmp = DateTime.Now.ToString("yyyy_MM_dd_HHmmss");
            File_path = string.Format("{0}\\ChargeCurve_{1}.txt", str_tmp, filename_tmp);
            // Creates the file now from the buffer's current contents; the header lines that
            // follow stay in m_StrBuffer until Gen_ChargeCurve_Report writes it out.
            Creat_ChargeCurve_ReportStream(File_path);
            Write_ChargeCurve_ReportStream(null, "==============================================================================\n");
            Write_ChargeCurve_ReportStream(null, "Confidentiality Notice:\n");
            Write_ChargeCurve_ReportStream(null, "Any information of this tool is confidential and privileged.\n");
            Write_ChargeCurve_ReportStream(null, "@2023 Example Devices Corp. All Rights Reserved.\n");
            Write_ChargeCurve_ReportStream(null, "==============================================================================\n");
            Write_ChargeCurve_ReportStream(null, "Start_Testing_Time\t\t,{0:yyyy_MM_dd_HH:mm:ss}\n", System.DateTime.Now);
            // These labels use the KeyWord Descriptions; they sit before the Spec. line and are
            // not read by the offline parse.
            Write_ChargeCurve_ReportStream(null, "{1}\t\t\t\t\t,{0}\n", LocalVariable.Var_Multi.DevPanelInfo.MCU, KeyWord.IC_Type.Desc());
            Write_ChargeCurve_ReportStream(null, "{1}\t\t\t\t,{0}\n", LocalVariable.Var_Multi.Protocol_VerNum.VersionToHexString(), KeyWord.Protocol.Desc());
            Write_ChargeCurve_ReportStream(null, "{1}\t\t\t\t,{0}\n", LocalVariable.Var_Multi.DevPanelInfo.SupportPenType, KeyWord.Pen_Type.Desc());
            Write_ChargeCurve_ReportStream(null, "{1}\t\t\t\t\t,{0}\n", LocalVariable.Var_Multi.DevPanelInfo.iAA_X, KeyWord.AA_X.Desc());
            Write_ChargeCurve_ReportStream(null, "{1}\t\t\t\t\t,{0}\n", LocalVariable.Var_Multi.DevPanelInfo.iAA_Y, KeyWord.AA_Y.Desc());
            Write_ChargeCurve_ReportStream(null, "==============================================================================\n");
        }

        /// <summary>
        /// Rebuilds one type's MaxData and AvgData rows from a report, searching from
        /// EndTagLineNum, and appends them to the chart lists. If a tagged block is missing the
        /// method returns without error, and a missing MaxData block also leaves AvgData unread.
        /// Node lines overwrite _Positions as a side effect.
        /// </summary>
        public void FillDataList(string FileName, ChargeData_Type _ChargeData_Type, long EndTagLineNum, ref Point[] _Positions, bool bSINE, _Param CmdParams)
        {
            // Sine spans use the dump and frequency range, while other modes use the charge range.
            // OriMC types parsed offline also use the dump and frequency range.
            if (bSINE || _ChargeData_Type.ToString().Contains("OriMC"))
            {
                LocalVariable.ChargeCurveVar.ChargeCurveData[_ChargeData_Type].SpecRange =
                    new Tuple<string, int, int, int>("Start,Step,End", CmdParams.SweepDump_Freq_Start,
                    CmdParams.SweepDump_Freq_Step, CmdParams.SweepDump_Freq_End);
            }
            else
            {
                LocalVariable.ChargeCurveVar.ChargeCurveData[_ChargeData_Type].SpecRange =
                    new Tuple<string, int, int, int>("Start,Step,End", CmdParams.SweepCharge_Start,
                    CmdParams.SweepCharge_Step, CmdParams.SweepCharge_End);
            }

            List<string> strBuffer = new List<string>();
            // Tags are matched as text such as OneShot_OriSC MaxData, and the closing tag differs
            // only by its leading /.
            string StartTagKeyWord = string.Format("{0} MaxData", _ChargeData_Type);
            string EndTagKeyWord = string.Format("/{0} MaxData", _ChargeData_Type);

            if (!_ParseLog.SeekReadFileRange_EndTag_1(
                FileName: FileName,
                StartPosition: EndTagLineNum,
                StartTag: StartTagKeyWord,
                EndTag: EndTagKeyWord,
                ref strBuffer))
            {
                return;
            }


            List<int[]> tmpBuffer = new List<int[]>();
            foreach (string str in strBuffer)
            {
                if (str.TrimStart().StartsWith("Node_"))
                {
                    // 使用 Regex 擷取數字
                    string pattern = @"Node_(\d+),\s+Position:\s+{X=(-?\d+),Y=(-?\d+)}";
                    // The pattern is fixed to Point's {X=..,Y=..} text; on a line that does not
                    // match, the groups are empty and int.Parse throws.
                    Match match = Regex.Match(str, pattern);
                    string IdxStr = match.Groups[1].Value;
                    string strX = match.Groups[2].Value;
                    string strY = match.Groups[3].Value;
                    // Node numbers are 1-based in the report, so Node_1 fills _Positions[0];
                    // _Positions must be long enough for the highest node.
                    _Positions[int.Parse(IdxStr) - 1] = new Point(int.Parse(strX), int.Parse(strY));
                }
                else if (str.TrimStart().StartsWith("Value"))
                {
                    // Drops any trailing comma, then Skip(1) removes the Value label so only the
                    // numbers remain.
                    var strArr = str.TrimEnd(',');
                    var arr = strArr.Split(',').Skip(1);
                    tmpBuffer.Add(arr.Select(x => int.Parse(x)).ToArray());
                }
            }

            // tmpBuffer holds one array per node with one value per step; transposing yields one
            // array per step with one value per node, the layout ResortBuffer builds online. With
            // nine nodes and five steps, rows is 5 and cols is 9. An empty block makes
            // tmpBuffer[0] throw, and a node with fewer values than the first throws too.
            int rows = tmpBuffer[0].Length;
            int cols = tmpBuffer.Count;
            int[][] transposedBuffer = Enumerable.Range(0, rows)
                .Select(i => Enumerable.Range(0, cols).Select(j => tmpBuffer[j][i]).ToArray())
                .ToArray();

            foreach (var tmp in transposedBuffer)
            {
                LocalVariable.ChargeCurveVar.ChargeCurveData[_ChargeData_Type].Chart_MaxData.Add(tmp);
            }

            // The AvgData block is searched from the same start line, and Node lines are skipped
            // because the positions were already taken from MaxData.
            strBuffer = new List<string>();
            StartTagKeyWord = string.Format("{0} AvgData", _ChargeData_Type);
            EndTagKeyWord = string.Format("/{0} AvgData", _ChargeData_Type);
            if (!_ParseLog.SeekReadFileRange_EndTag_1(
                FileName: FileName,
                StartPosition: EndTagLineNum,
                StartTag: StartTagKeyWord,
                EndTag: EndTagKeyWord,
                ref strBuffer))
            {
                return;
            }

            tmpBuffer = new List<int[]>();
            foreach (var str in strBuffer)
            {
                if (!str.TrimStart().StartsWith("Node_") && str.TrimStart().StartsWith("Value"))
                {
                    var strArr = str.TrimEnd(',');
                    var arr = strArr.Split(',').Skip(1);
                    tmpBuffer.Add(arr.Select(x => int.Parse(x)).ToArray());
                }
            }

            rows = tmpBuffer[0].Length;
            cols = tmpBuffer.Count;
            transposedBuffer = Enumerable.Range(0, rows)
                .Select(i => Enumerable.Range(0, cols).Select(j => tmpBuffer[j][i]).ToArray())
                .ToArray();
            foreach (var tmp in transposedBuffer)
            {
                LocalVariable.ChargeCurveVar.ChargeCurveData[_ChargeData_Type].Chart_AvgData.Add(tmp);
            }
        }
        #endregion

        #region CDC Info

        /// <summary>
        /// Splits the firmware buffer in halves, appending the first to OriMaxData and the second
        /// to OriAvgData, then clears it for the next batch. With an odd count the last entry falls
        /// outside both halves and is lost in the Clear.
        /// </summary>
        private void ReflashDataList(ChargeData_Type _CDC_Data_Type)
        {
            int tmplenth = LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData.Count / 2;
            var tmpArrMax = LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData.GetRange(0, tmplenth);
            LocalVariable.ChargeCurveVar.ChargeCurveData[_CDC_Data_Type].OriMaxData.AddRange(tmpArrMax.Select(x => (int)x));

            var tmpArrAvg = LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData.GetRange(tmplenth, tmplenth);
            LocalVariable.ChargeCurveVar.ChargeCurveData[_CDC_Data_Type].OriAvgData.AddRange(tmpArrAvg.Select(x => (int)x));

            LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData.Clear();
        }

        /// <summary>
        /// Rebuilds 16-bit values from pairs of raw entries, low entry first: 0x34 then 0x12 give
        /// 0x1234 = 4660. Every nine values close one step row, appended to Chart_MaxData and
        /// Chart_AvgData; a trailing partial row is dropped. OriAvgData is read at the same
        /// indices, so it must be at least as long as OriMaxData.
        /// </summary>
        private void ResortBuffer(int iShotCnt)
        {
            Dictionary<ChargeData_Type, RawData> nowArr;
            nowArr = new Dictionary<ChargeData_Type, RawData>(LocalVariable.ChargeCurveVar.ChargeCurveData);

            foreach (KeyValuePair<ChargeData_Type, RawData> chr in nowArr)
            {
                if (chr.Value.OriMaxData.Count == 0)
                {
                    continue;
                }

                string chrKey = chr.Key.ToString();

                // With a nonzero shot count every OneShot type is skipped, so rows built on the
                // first call are not added again from the same raw lists, which are not cleared
                // here.
                if (iShotCnt != 0 && chrKey.Contains("OneShot"))
                {
                    continue;
                }
                RawData tmpRaw = LocalVariable.ChargeCurveVar.ChargeCurveData[chr.Key];

                int tmpCnt = 0;
                var tmpMax = new int[iPointCnts];
                var tmpAvg = new int[iPointCnts];
                for (int i = 0; i < tmpRaw.OriMaxData.Count; i += 2)
                {
                    tmpMax[tmpCnt] = tmpRaw.OriMaxData[i + 0] | (tmpRaw.OriMaxData[i + 1] << 8);
                    tmpAvg[tmpCnt] = tmpRaw.OriAvgData[i + 0] | (tmpRaw.OriAvgData[i + 1] << 8);

                    if (++tmpCnt == iPointCnts)
                    {
                        tmpRaw.Chart_MaxData.Add(tmpMax);
                        tmpRaw.Chart_AvgData.Add(tmpAvg);
                        tmpCnt = 0;
                        tmpMax = new int[iPointCnts];
                        tmpAvg = new int[iPointCnts];
                    }
                }
            }
        }

        /// <summary>
        /// For every key whose name contains _DeltaCs, pairs the matching one-shot base curve with
        /// its two-shot curve, subtracts them node by node and stores either the difference or the
        /// difference as a percent of the base. SpecRange follows the sweep the sources came from:
        /// dump/frequency for ReconsSC and OriMC, charge for OriSC. Both source entries must exist
        /// in ChargeCurveData, since nowArr[...] throws otherwise.
        /// </summary>
        public void ResortDeltaC_Buffer(_Param Params)
        {
            Dictionary<ChargeData_Type, RawData> nowArr;
            nowArr = new Dictionary<ChargeData_Type, RawData>(LocalVariable.ChargeCurveVar.ChargeCurveData);
            RawData tmp = null;
            RawData tmp1 = null;
            RawData DataDelta = null;
            RawData DataPercent = null;

            foreach (KeyValuePair<ChargeData_Type, RawData> chr in nowArr)
            {
                // The match also catches the _DeltaCsPercent keys; the DeltaCsPercent checks below
                // decide which result they get.
                if (chr.Key.ToString().Contains("_DeltaCs"))
                {
                    tmp = null;
                    tmp1 = null;
                    DataDelta = null;
                    DataPercent = null;
                    switch (chr.Key)
                    {
                        case ChargeData_Type.TwoShot_ReconsSC_DeltaCs:
                            tmp = nowArr[ChargeData_Type.OneShot_ReconsSC];
                            tmp1 = nowArr[ChargeData_Type.TwoShot_ReconsSC];
                            DataDelta = LocalVariable.ChargeCurveVar.ChargeCurveData[chr.Key];
                            DataDelta.SpecRange = new Tuple<string, int, int, int>(
                                "Start,Step,End", Params.SweepDump_Freq_Start, Params.SweepDump_Freq_Step, Params.SweepDump_Freq_End);
                            break;
                        case ChargeData_Type.TwoShot_ReconsSC_DeltaCsPercent:
                            tmp = nowArr[ChargeData_Type.OneShot_ReconsSC];
                            tmp1 = nowArr[ChargeData_Type.TwoShot_ReconsSC];
                            DataPercent = LocalVariable.ChargeCurveVar.ChargeCurveData[chr.Key];
                            DataPercent.SpecRange = new Tuple<string, int, int, int>(
                                "Start,Step,End", Params.SweepDump_Freq_Start, Params.SweepDump_Freq_Step, Params.SweepDump_Freq_End);
                            break;
                        case ChargeData_Type.TwoShot_OriMC_DeltaCs:
                            tmp = nowArr[ChargeData_Type.OneShot_OriMC];
                            tmp1 = nowArr[ChargeData_Type.TwoShot_OriMC];
                            DataDelta = LocalVariable.ChargeCurveVar.ChargeCurveData[chr.Key];
                            DataDelta.SpecRange = new Tuple<string, int, int, int>(
                                "Start,Step,End", Params.SweepDump_Freq_Start, Params.SweepDump_Freq_Step, Params.SweepDump_Freq_End);
                            break;
                        case ChargeData_Type.TwoShot_OriMC_DeltaCsPercent:
                            tmp = nowArr[ChargeData_Type.OneShot_OriMC];
                            tmp1 = nowArr[ChargeData_Type.TwoShot_OriMC];
                            DataPercent = LocalVariable.ChargeCurveVar.ChargeCurveData[chr.Key];
                            DataPercent.SpecRange = new Tuple<string, int, int, int>(
                                "Start,Step,End", Params.SweepDump_Freq_Start, Params.SweepDump_Freq_Step, Params.SweepDump_Freq_End);
                            break;
                        case ChargeData_Type.TwoShot_OriSC_DeltaCs:
                            tmp = nowArr[ChargeData_Type.OneShot_OriSC];
                            tmp1 = nowArr[ChargeData_Type.TwoShot_OriSC];
                            DataDelta = LocalVariable.ChargeCurveVar.ChargeCurveData[chr.Key];
                            DataDelta.SpecRange = new Tuple<string, int, int, int>(
                                "Start,Step,End", Params.SweepCharge_Start, Params.SweepCharge_Step, Params.SweepCharge_End);
                            break;
                        case ChargeData_Type.TwoShot_OriSC_DeltaCsPercent:
                            tmp = nowArr[ChargeData_Type.OneShot_OriSC];
                            tmp1 = nowArr[ChargeData_Type.TwoShot_OriSC];
                            DataPercent = LocalVariable.ChargeCurveVar.ChargeCurveData[chr.Key];
                            DataPercent.SpecRange = new Tuple<string, int, int, int>(
                                "Start,Step,End", Params.SweepCharge_Start, Params.SweepCharge_Step, Params.SweepCharge_End);
                            break;
                    }
                    List<int[]> MaxDeltaList = new List<int[]>();
                    List<int[]> AvgDeltaList = new List<int[]>();
                    List<int[]> MaxPercentList = new List<int[]>();
                    List<int[]> AvgPercentList = new List<int[]>();
                    // Works one node at a time, taking column i of every step row from the base
                    // and the two-shot curve.
                    for (int i = 0; i < iPointCnts; i++)
                    {
                        var MaxBaseArr = tmp.Chart_MaxData.Select(x => x[i]).ToArray();
                        // The difference array is stored as-is for DeltaCs types and becomes the
                        // percent input for DeltaCsPercent types.
                        var MaxDeltaArr = ThirdPartyTools.ArrayTool.SubtractTwoArray(MaxBaseArr, tmp1.Chart_MaxData.Select(x => x[i]).ToArray(), true);
                        if (chr.Key.ToString().Contains("DeltaCsPercent"))
                        {
                            // TwoArrayPercent divides its second argument by its first, so this is
                            // delta / base * 100: base 200 and delta 10 give 5. A zero base gives
                            // 0, and the cast to int truncates toward zero, so 5.9 becomes 5.
                            var tmpPercent = TwoArrayPercent(MaxBaseArr.Select(x => (double)x).ToArray(), MaxDeltaArr.Select(x => (double)x).ToArray());
                            MaxPercentList.Add(tmpPercent.Select(x => double.IsInfinity(x) ? 0 : (int)x).ToArray());
                        }
                        else
                        {
                            MaxDeltaList.Add(MaxDeltaArr);
                        }
                        var AvgBaseArr = tmp.Chart_AvgData.Select(x => x[i]).ToArray();
                        var AvgDeltaArr = ThirdPartyTools.ArrayTool.SubtractTwoArray(AvgBaseArr, tmp1.Chart_AvgData.Select(x => x[i]).ToArray(), true);
                        if (chr.Key.ToString().Contains("DeltaCsPercent"))
                        {
                            var tmpPercent = TwoArrayPercent(AvgBaseArr.Select(x => (double)x).ToArray(), AvgDeltaArr.Select(x => (double)x).ToArray());
                            AvgPercentList.Add(tmpPercent.Select(x => double.IsInfinity(x) ? 0 : (int)x).ToArray());
                        }
                        else
                        {
                            AvgDeltaList.Add(AvgDeltaArr);
                        }
                    }
                    if (chr.Key.ToString().Contains("DeltaCsPercent"))
                    {
                        // Turns the node-major lists back into step rows of nine values, matching
                        // the other chart lists; the step count comes from the first node's array.
                        for (int iRow = 0; iRow < MaxPercentList[0].Length; iRow++)
                        {
                            DataPercent.Chart_MaxData.Add(MaxPercentList.Select(x => x[iRow]).ToArray());
                            DataPercent.Chart_AvgData.Add(AvgPercentList.Select(x => x[iRow]).ToArray());
                        }
                    }
                    else
                    {
                        for (int iRow = 0; iRow < MaxDeltaList[0].Length; iRow++)
                        {
                            DataDelta.Chart_MaxData.Add(MaxDeltaList.Select(x => x[iRow]).ToArray());
                            DataDelta.Chart_AvgData.Add(AvgDeltaList.Select(x => x[iRow]).ToArray());
                        }
                    }
                }
            }
        }
        #endregion
    }
}
