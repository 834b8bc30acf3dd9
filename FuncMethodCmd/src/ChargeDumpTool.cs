/*
 * Reads charge/dump sweep settings per scan type from an XML file, sends them with a list of
 * points to the device as one packed byte command, then collects curve data in chunks and regroups
 * it into chart rows. LoadXML_Params fills DefaultParam. Set_ChargeCurve_Info sends the settings
 * and returns how many steps the firmware handles per CDC set. Get_CurveData_API uses that count
 * to loop over Set_CurveCDC and Get_CurvRawData, split each buffer into max and avg halves, and
 * build rows of 9 values. All results live in LocalVariable.ChargeDumpVar, shared with the flow
 * class. A call with shot count 0 fills OneShot data, and a later nonzero call fills PostIdle data
 * and derives difference tables from both, so the 0 call must come first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ThirdPartyTools;

namespace FuncMethodCmd
{
    /// <summary>
    /// Keeps no data of its own beyond references: every parameter and chart result is written into
    /// the ChargeDumpVar of the flow class passed in, so code reading that flow class sees the same
    /// state.
    /// </summary>
    public class ChargeDumpTool
    {
        /// <summary>
        /// Taken from the flow class in the constructor; DefaultParam, FW_MaxSteps_OriData and
        /// ChargeDumpData all live under its ChargeDumpVar.
        /// </summary>
        protected CommonExt.NotStaticVar LocalVariable;
        /// <summary>
        /// Every device exchange in this class goes through this object: sending settings,
        /// triggering a CDC set and reading raw bytes.
        /// </summary>
        protected CommandFlow.FlowClass m_FlowClass;
        int m_iDev = 0;

        public ChargeDumpTool(int inIndex, ref CommandFlow.FlowClass FlowClass)
        {
            m_iDev = inIndex;
            m_FlowClass = FlowClass;
            LocalVariable = FlowClass.LocalVariable;
        }

        /// <summary>
        /// Rebuilds DefaultParam from scratch: it is cleared, then one _Param is added per scan
        /// type that has a ChargeDump/&lt;type&gt; section. Single values use int.TryParse, which
        /// leaves 0, not the preset -1, when a key is missing or not a number. Ranges are
        /// "low~high" strings split on '~' and parsed with int.Parse, so "10~200" gives {10, 200}.
        /// A missing range key throws on its null Value and a non-numeric part throws
        /// FormatException; either one ends the load with DefaultParam only partly filled.
        /// </summary>
        public void LoadXML_Params(string XML_Path)
        {
            LocalVariable.ChargeDumpVar.DefaultParam.Clear();
            XML_Tool XmlTool = new XML_Tool(XML_Path);

            foreach (CommonExt.enFrqDataType enType in EnumTool.EnumToList<CommonExt.enFrqDataType>())
            {
                string strItem = string.Format("ChargeDump/{0}", enType);
                List<KeyValuePair<string, string>> ListKey = XmlTool.GetAllValue(strItem);
                // A null list skips this type, so DefaultParam gets no key for it.
                if (ListKey == null) continue;
                CommonExt.ChargeDumpTool_VAR._Param tmpParam = new CommonExt.ChargeDumpTool_VAR._Param();
                //Common Setting
                int iValue = -1;
                int.TryParse(ListKey.Find(x => x.Key == "Frame_Cnt").Value, out iValue);
                tmpParam.Frame_Cnt = iValue;
                //Sweep Dump
                iValue = -1;
                int.TryParse(ListKey.Find(x => x.Key == "SweepDump_Freq_Start").Value, out iValue);
                tmpParam.SweepDump_Freq_Start = iValue;
                string[] strSplit = ListKey.Find(x => x.Key == "SweepDump_Freq_Start_Range").Value.Split('~').ToArray();
                tmpParam.SweepDump_Freq_Start_Range = Array.ConvertAll(strSplit, s => int.Parse(s));
                iValue = -1;
                int.TryParse(ListKey.Find(x => x.Key == "SweepDump_Freq_End").Value, out iValue);
                tmpParam.SweepDump_Freq_End = iValue;
                strSplit = ListKey.Find(x => x.Key == "SweepDump_Freq_End_Range").Value.Split('~').ToArray();
                tmpParam.SweepDump_Freq_End_Range = Array.ConvertAll(strSplit, s => int.Parse(s));
                iValue = -1;
                int.TryParse(ListKey.Find(x => x.Key == "SweepDump_Freq_Step").Value, out iValue);
                tmpParam.SweepDump_Freq_Step = iValue;
                //TP Dump
                if (enType == CommonExt.enFrqDataType.FrqType_TP)
                {
                    // The TP type reads only the frame count and the sweep-dump frequency fields;
                    // every dump, charge and Csub setting is forced to -1 and each range to {-1}.
                    // With FixCharge and FixDump at -1, Get_CurveData_API sets bFixChargeTest for
                    // these parameters and never runs the charge sweep.
                    tmpParam.SweepDump_PostIdle = -1;
                    tmpParam.SweepDump_PostIdle_Range = new int[] { -1 };
                    tmpParam.FixCharge = -1;
                    tmpParam.FixCharge_Range = new int[] { -1 };

                    tmpParam.SweepCharge_Start = -1;
                    tmpParam.SweepCharge_Start_Range = new int[] { -1 };
                    tmpParam.SweepCharge_End = -1;
                    tmpParam.SweepCharge_End_Range = new int[] { -1 };
                    tmpParam.SweepCharge_Step = -1;
                    tmpParam.SweepCharge_PostIdle = -1;
                    tmpParam.SweepCharge_PostIdle_Range = new int[] { -1 };

                    tmpParam.FixDump = -1;
                    tmpParam.FixDump_Range = new int[] { -1 };

                    tmpParam.CsubFix_MC_SC_X = -1;
                    tmpParam.CsubFix_MC_SC_X_Range = new int[] { -1 };
                    tmpParam.CsubFix_SC_Y = -1;
                    tmpParam.CsubFix_SC_Y_Range = new int[] { -1 };
                }
                else
                {
                    //Fix Dump
                    iValue = -1;
                    int.TryParse(ListKey.Find(x => x.Key == "SweepDump_PostIdle").Value, out iValue);
                    tmpParam.SweepDump_PostIdle = iValue;
                    strSplit = ListKey.Find(x => x.Key == "SweepDump_PostIdle_Range").Value.Split('~').ToArray();
                    tmpParam.SweepDump_PostIdle_Range = Array.ConvertAll(strSplit, s => int.Parse(s));
                    iValue = -1;
                    int.TryParse(ListKey.Find(x => x.Key == "FixCharge").Value, out iValue);
                    tmpParam.FixCharge = iValue;
                    strSplit = ListKey.Find(x => x.Key == "FixCharge_Range").Value.Split('~').ToArray();
                    tmpParam.FixCharge_Range = Array.ConvertAll(strSplit, s => int.Parse(s));
                    //Sweep Charge
                    iValue = -1;
                    int.TryParse(ListKey.Find(x => x.Key == "SweepCharge_Start").Value, out iValue);
                    tmpParam.SweepCharge_Start = iValue;
                    strSplit = ListKey.Find(x => x.Key == "SweepCharge_Start_Range").Value.Split('~').ToArray();
                    tmpParam.SweepCharge_Start_Range = Array.ConvertAll(strSplit, s => int.Parse(s));
                    iValue = -1;
                    int.TryParse(ListKey.Find(x => x.Key == "SweepCharge_End").Value, out iValue);
                    tmpParam.SweepCharge_End = iValue;
                    strSplit = ListKey.Find(x => x.Key == "SweepCharge_End_Range").Value.Split('~').ToArray();
                    tmpParam.SweepCharge_End_Range = Array.ConvertAll(strSplit, s => int.Parse(s));
                    iValue = -1;
                    int.TryParse(ListKey.Find(x => x.Key == "SweepCharge_Step").Value, out iValue);
                    tmpParam.SweepCharge_Step = iValue;
                    iValue = -1;
                    int.TryParse(ListKey.Find(x => x.Key == "SweepCharge_PostIdle").Value, out iValue);
                    tmpParam.SweepCharge_PostIdle = iValue;
                    strSplit = ListKey.Find(x => x.Key == "SweepCharge_PostIdle_Range").Value.Split('~').ToArray();
                    tmpParam.SweepCharge_PostIdle_Range = Array.ConvertAll(strSplit, s => int.Parse(s));
                    strSplit = ListKey.Find(x => x.Key == "SweepCharge_End_Range").Value.Split('~').ToArray();
                    tmpParam.SweepCharge_End_Range = Array.ConvertAll(strSplit, s => int.Parse(s));
                    //Fix Dump
                    iValue = -1;
                    int.TryParse(ListKey.Find(x => x.Key == "FixDump").Value, out iValue);
                    tmpParam.FixDump = iValue;
                    strSplit = ListKey.Find(x => x.Key == "FixDump_Range").Value.Split('~').ToArray();
                    tmpParam.FixDump_Range = Array.ConvertAll(strSplit, s => int.Parse(s));

                    //Csub Fix Code
                    strSplit = ListKey.Find(x => x.Key == "CsubFix_MC_SC_X_Range").Value.Split('~').ToArray();
                    // The Csub ranges are the only ones checked for shape: anything but exactly
                    // two '~'-separated parts, such as a single number like "5", becomes {-1}
                    // instead of being parsed.
                    if (strSplit.Length == 2)
                        tmpParam.CsubFix_MC_SC_X_Range = Array.ConvertAll(strSplit, s => int.Parse(s));
                    else
                        tmpParam.CsubFix_MC_SC_X_Range = new int[] { -1 };
                    iValue = -1;
                    int.TryParse(ListKey.Find(x => x.Key == "CsubFix_MC_SC_X").Value, out iValue);
                    tmpParam.CsubFix_MC_SC_X = iValue;
                    strSplit = ListKey.Find(x => x.Key == "CsubFix_SC_Y_Range").Value.Split('~').ToArray();
                    if (strSplit.Length == 2)
                        tmpParam.CsubFix_SC_Y_Range = Array.ConvertAll(strSplit, s => int.Parse(s));
                    else
                        tmpParam.CsubFix_SC_Y_Range = new int[] { -1 };
                    iValue = -1;
                    int.TryParse(ListKey.Find(x => x.Key == "CsubFix_SC_Y").Value, out iValue);
                    tmpParam.CsubFix_SC_Y = iValue;
                }
                // Dictionary.Add throws on a repeated key; the Clear at the top keeps a second
                // load from colliding with entries from the first.
                LocalVariable.ChargeDumpVar.DefaultParam.Add(enType, tmpParam);
            }
        }

        /// <summary>
        /// Delegates to the flow class; nothing held in this class is reset here.
        /// </summary>
        public void ChargeDumpTool_Init()
        {
            m_FlowClass.ChargeCurveTool_Init();
        }

        /// <summary>
        /// Packs the scan mode, the _Param settings and the points into one byte array, sends it,
        /// then reads back a status and the steps-per-set count. Most values go as 16-bit
        /// little-endian pairs, low byte first. SweepDump_Freq_Step, SweepCharge_Step and the two
        /// Csub codes go as a single low byte, so any value above 255 loses its high bits. The
        /// header is 23 bytes, followed by 4 bytes per point. Returns the result of the status
        /// read; a non-OK status also appends a message to strResult without changing the return
        /// value.
        /// </summary>
        public bool Set_ChargeCurve_Info(
            CommonExt.enFrqDataType ScanMode,
            CommonExt.ChargeDumpTool_VAR._Param Params,
            Point[] Positions,
            out int Steps_PerSetCDC_Init,
            ref string strResult)
        {
            List<byte> byData = new List<byte>();
            byData.Add((byte)ScanMode);
            // Settings of -1, such as the TP defaults, go out as FF FF, because -1 & 0xFF is 0xFF
            // and (-1 & 0xFF00) >> 8 is also 0xFF.
            byData.Add((byte)(Params.SweepDump_Freq_Start & 0xFF));
            byData.Add((byte)((Params.SweepDump_Freq_Start & 0xFF00) >> 8));
            byData.Add((byte)(Params.SweepDump_Freq_End & 0xFF));
            byData.Add((byte)((Params.SweepDump_Freq_End & 0xFF00) >> 8));
            byData.Add((byte)(Params.SweepDump_Freq_Step & 0xFF));
            byData.Add((byte)(Params.SweepDump_PostIdle & 0xFF));
            byData.Add((byte)((Params.SweepDump_PostIdle & 0xFF00) >> 8));
            byData.Add((byte)(Params.FixCharge & 0xFF));
            byData.Add((byte)((Params.FixCharge & 0xFF00) >> 8));
            byData.Add((byte)(Params.SweepCharge_Start & 0xFF));
            byData.Add((byte)((Params.SweepCharge_Start & 0xFF00) >> 8));
            byData.Add((byte)(Params.SweepCharge_End & 0xFF));
            byData.Add((byte)((Params.SweepCharge_End & 0xFF00) >> 8));
            byData.Add((byte)(Params.SweepCharge_Step & 0xFF));
            byData.Add((byte)(Params.SweepCharge_PostIdle & 0xFF));
            byData.Add((byte)((Params.SweepCharge_PostIdle & 0xFF00) >> 8));
            byData.Add((byte)(Params.FixDump & 0xFF));
            byData.Add((byte)((Params.FixDump & 0xFF00) >> 8));
            byData.Add((byte)(Params.CsubFix_MC_SC_X & 0xFF));
            byData.Add((byte)(Params.CsubFix_SC_Y & 0xFF));
            byData.Add((byte)(Params.Frame_Cnt & 0xFF));
            byData.Add((byte)((Params.Frame_Cnt & 0xFF00) >> 8));

            foreach (Point CDC_Point in Positions)
            {
                // Each coordinate is sent one lower than given, so X = 5 goes as 04 00. -1 is
                // first mapped to 0 and then decremented, so both -1 and 0 go out as FF FF.
                int iX = (CDC_Point.X == -1) ? 0 : CDC_Point.X;
                int iY = (CDC_Point.Y == -1) ? 0 : CDC_Point.Y;
                iX--;
                iY--;
                byData.Add((byte)(iX & 0xFF));
                byData.Add((byte)((iX & 0xFF00) >> 8));

                byData.Add((byte)(iY & 0xFF));
                byData.Add((byte)((iY & 0xFF00) >> 8));
            }

            // Success is judged from the status read that follows, not from this call.
            m_FlowClass.Set_ChargeCurveInfo_API(byData.ToArray());


            // Starts as -1 cast to the enum, so if the read leaves it untouched, it compares
            // unequal to OK and an error line is added.
            CommonExt.ChargeCurveResult enResult = (CommonExt.ChargeCurveResult)(-1);
            // Steps_PerSetCDC_Init is the chunk size that Get_CurveData_API takes as its second
            // argument.
            bool bRet = m_FlowClass.Get_ChargeCurveInfoResult_API(ref enResult, out Steps_PerSetCDC_Init);

            if (enResult != CommonExt.ChargeCurveResult.OK)
                strResult += string.Format("(Set_ChargeCurveInfo_API) Error Status : {0}", enResult);
            return bRet;
        }

        /// <summary>
        /// Splits the raw buffer in half: the first Count/2 bytes are appended to the type's
        /// OriMaxData and the next Count/2 to OriAvgData, each byte widened to an int. With 36
        /// bytes, bytes 0-17 go to max and 18-35 to avg; with an odd count the last byte is
        /// dropped. Both lists always grow by the same count, which ResortBuffer relies on when it
        /// reads them at matching indexes. The buffer is emptied afterwards.
        /// </summary>
        void ReflashDataList(CommonExt.ChargeDumpTool_VAR.CDC_Data_Type _CDC_Data_Type)
        {
            int iAvgIndex = LocalVariable.ChargeDumpVar.FW_MaxSteps_OriData.Count / 2;

            List<byte> byData_max = LocalVariable.ChargeDumpVar.FW_MaxSteps_OriData.GetRange(0, iAvgIndex);
            LocalVariable.ChargeDumpVar.ChargeDumpData[_CDC_Data_Type].OriMaxData.AddRange(byData_max.Select(x => (int)x));

            List<byte> byData_avg = LocalVariable.ChargeDumpVar.FW_MaxSteps_OriData.GetRange(iAvgIndex, iAvgIndex);
            LocalVariable.ChargeDumpVar.ChargeDumpData[_CDC_Data_Type].OriAvgData.AddRange(byData_avg.Select(x => (int)x));
            LocalVariable.ChargeDumpVar.FW_MaxSteps_OriData.Clear();
        }

        /// <summary>
        /// Runs the dump sweep, and the charge sweep too when bFixChargeTest is false, reading each
        /// in chunks of at most Steps_PerSetCDC_Init steps, then builds chart rows. iShotCnt 0
        /// stores into the OneShot types. Any other value stores into the PostIdle types and then
        /// computes the delta tables, which read the OneShot rows. Returns false as soon as a CDC
        /// set or raw read fails, with strErrCode passed through to the flow class and all later
        /// steps skipped.
        /// </summary>
        public bool Get_CurveData_API(
            int iShotCnt,
            int Steps_PerSetCDC_Init,
            CommonExt.ChargeDumpTool_VAR._Param Params,
            ref string strErrCode)
        {
            //Branch Sweep or fix test by Fix Dump and Fix Charge Setting.
            bool bFixChargeTest = (Params.FixCharge != -1 && Params.FixDump != -1) ? false : true;

            // bFixChargeTest is true when either FixCharge or FixDump is -1; only when both are
            // set does the charge sweep run as well.
            int iDump_Start = Params.SweepDump_Freq_Start;
            int iDump_End = Params.SweepDump_Freq_End;
            int iDump_Step = Params.SweepDump_Freq_Step;
            // The count includes both ends: start 100, end 300 and step 50 give (200 / 50) + 1 = 5
            // steps. A step of 0 throws DivideByZeroException.
            int iDump_Steps = ((iDump_End - iDump_Start) / iDump_Step) + 1;
            CommonExt.ChargeDumpTool_VAR.CDC_Data_Type _CDC_Data_Type = CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.FixChargePress_OneShot;

            // The shot count picks the target bucket: 0 selects a OneShot type and anything else a
            // PostIdle type, with FixChargePress_* when bFixChargeTest is set and Dump_*
            // otherwise.
            if (iShotCnt == 0)
                _CDC_Data_Type = bFixChargeTest ? CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.FixChargePress_OneShot : CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Dump_OneShot;
            else
                _CDC_Data_Type = bFixChargeTest ? CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.FixChargePress_PostIdle : CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Dump_PostIdle;

            // Step and range are recorded on the target type alongside its data;
            // ResortDeltaC_Buffer sets the delta types from Params the same way.
            LocalVariable.ChargeDumpVar.ChargeDumpData[_CDC_Data_Type].Step = iDump_Step;
            LocalVariable.ChargeDumpVar.ChargeDumpData[_CDC_Data_Type].RangeData = new int[] { iDump_Start, iDump_End };
            do
            {
                // Each pass asks for at most Steps_PerSetCDC_Init steps at 18 bytes per step. With
                // 5 steps and 3 per set, the first pass expects 3 * 9 * 2 = 54 bytes and
                // iDump_Steps drops to 2. The second pass expects 36 bytes, the count drops to -1
                // and the loop ends. The do-while always runs at least once.
                int iExpectDataLength = ((iDump_Steps > Steps_PerSetCDC_Init ? Steps_PerSetCDC_Init : iDump_Steps) * 9) * 2;

                if (!m_FlowClass.Set_CurveCDC(ref strErrCode))
                    return false;
                if (!m_FlowClass.Get_CurvRawData(iExpectDataLength, ref strErrCode))//Get Dump Data
                    return false;
                // Moves FW_MaxSteps_OriData into the type's lists and empties it after every raw
                // read, so each pass's bytes are appended once.
                ReflashDataList(_CDC_Data_Type);
                iDump_Steps -= Steps_PerSetCDC_Init;
            } while (iDump_Steps > 0);


            if (!bFixChargeTest)
            {
                int iCharge_Start = Params.SweepCharge_Start;
                int iCharge_End = Params.SweepCharge_End;
                int iCharge_Step = Params.SweepCharge_Step;
                int iCharge_Steps = ((iCharge_End - iCharge_Start) / iCharge_Step) + 1;
                // Emptied before the charge sweep so that no bytes left from the dump sweep are
                // split into the charge data.
                LocalVariable.ChargeDumpVar.FW_MaxSteps_OriData.Clear();
                // The charge sweep has no FixChargePress variant: shot 0 goes to Charge_OneShot
                // and any other shot to Charge_PostIdle.
                _CDC_Data_Type = (iShotCnt == 0) ? CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Charge_OneShot : CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Charge_PostIdle;

                LocalVariable.ChargeDumpVar.ChargeDumpData[_CDC_Data_Type].Step = iCharge_Step;
                LocalVariable.ChargeDumpVar.ChargeDumpData[_CDC_Data_Type].RangeData = new int[] { iCharge_Start, iCharge_End };
                do
                {
                    // Same chunking as the dump loop, counted in charge steps.
                    int iExpectDataLength = ((iCharge_Steps > Steps_PerSetCDC_Init ? Steps_PerSetCDC_Init : iCharge_Steps) * 9) * 2;

                    if (!m_FlowClass.Set_CurveCDC(ref strErrCode))
                        return false;
                    if (!m_FlowClass.Get_CurvRawData(iExpectDataLength, ref strErrCode))//Get Charge Data
                        return false;
                    ReflashDataList(_CDC_Data_Type);
                    iCharge_Steps -= Steps_PerSetCDC_Init;
                } while (iCharge_Steps > 0);
            }

            //Transform to CDC buffer
            ResortBuffer(iShotCnt);

            //Calculate the gap of OneShot and PostIdle data
            if (iShotCnt > 0)
                ResortDeltaC_Buffer(Params);
            return true;
        }

        /// <summary>
        /// Returns null when the lengths differ. Otherwise element i is denominator[i] /
        /// molecule[i] * 100, because Zip passes denominator as a and molecule as b; denominator 30
        /// and molecule 120 give 25. A 0/0 result (NaN) and a division by zero (infinity) both
        /// become 0, so every element is finite.
        /// </summary>
        public double[] TwoArrayPercent(double[] molecule, double[] denominator)
        {
            if (molecule.Length != denominator.Length)
                return null;

            double[] DataArray = denominator.Zip(molecule, (a, b) => (a / b) * 100)
                .Select(x => double.IsNaN(x) ? 0 : x)
                .Select(x => double.IsInfinity(x) ? 0 : x)
                .ToArray();
            return DataArray;
        }

        /// <summary>
        /// Fills each *_DeltaCs and *_DeltaCsPercent type from two chart tables that are already
        /// built. Plain types get ArrayTool.SubtractTwoArray of the first and second table. Percent
        /// types get that result as a percentage of the first table. Step and range come from
        /// Params: sweep-dump values for the FixChargePress and Dump pairs, sweep-charge values for
        /// the Charge pair. Rows are appended to the existing rows, not replaced.
        /// </summary>
        void ResortDeltaC_Buffer(CommonExt.ChargeDumpTool_VAR._Param Params)
        {
            // Iterates a copy of the dictionary; the RawData values are shared references, so
            // writes through DeltaCs and DeltaPercent land in LocalVariable's data.
            Dictionary<CommonExt.ChargeDumpTool_VAR.CDC_Data_Type, CommonExt.ChargeDumpTool_VAR.RawData> ChargeDumpData = new Dictionary<CommonExt.ChargeDumpTool_VAR.CDC_Data_Type, CommonExt.ChargeDumpTool_VAR.RawData>(LocalVariable.ChargeDumpVar.ChargeDumpData);
            foreach (KeyValuePair<CommonExt.ChargeDumpTool_VAR.CDC_Data_Type, CommonExt.ChargeDumpTool_VAR.RawData> kvItem in ChargeDumpData)
            {
                // The match is on the enum name, so both _DeltaCs and _DeltaCsPercent types pass
                // and every other type is skipped.
                if (!kvItem.Key.ToString().Contains("_DeltaCs"))
                    continue;
                CommonExt.ChargeDumpTool_VAR.RawData ChargeData = null;
                CommonExt.ChargeDumpTool_VAR.RawData DumpData = null;
                CommonExt.ChargeDumpTool_VAR.RawData DeltaCs = null;
                CommonExt.ChargeDumpTool_VAR.RawData DeltaPercent = null;
                switch (kvItem.Key)
                {
                    // Dump_OneShot_* compares FixChargePress_OneShot with FixChargePress_PostIdle,
                    // while Dump_PostIdle_* compares Dump_OneShot with Dump_PostIdle.
                    case CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Dump_OneShot_DeltaCs:
                        ChargeData = ChargeDumpData[CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.FixChargePress_OneShot];
                        DumpData = ChargeDumpData[CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.FixChargePress_PostIdle];
                        DeltaCs = LocalVariable.ChargeDumpVar.ChargeDumpData[kvItem.Key];
                        DeltaCs.Step = Params.SweepDump_Freq_Step;
                        DeltaCs.RangeData = new int[] { Params.SweepDump_Freq_Start, Params.SweepDump_Freq_End };
                        break;
                    case CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Dump_OneShot_DeltaCsPercent:
                        ChargeData = ChargeDumpData[CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.FixChargePress_OneShot];
                        DumpData = ChargeDumpData[CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.FixChargePress_PostIdle];
                        DeltaPercent = LocalVariable.ChargeDumpVar.ChargeDumpData[kvItem.Key];
                        DeltaPercent.Step = Params.SweepDump_Freq_Step;
                        DeltaPercent.RangeData = new int[] { Params.SweepDump_Freq_Start, Params.SweepDump_Freq_End };
                        break;
                    case CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Dump_PostIdle_DeltaCs:
                        ChargeData = ChargeDumpData[CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Dump_OneShot];
                        DumpData = ChargeDumpData[CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Dump_PostIdle];
                        DeltaCs = LocalVariable.ChargeDumpVar.ChargeDumpData[kvItem.Key];
                        DeltaCs.Step = Params.SweepDump_Freq_Step;
                        DeltaCs.RangeData = new int[] { Params.SweepDump_Freq_Start, Params.SweepDump_Freq_End };
                        break;
                    case CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Dump_PostIdle_DeltaCsPercent:
                        ChargeData = ChargeDumpData[CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Dump_OneShot];
                        DumpData = ChargeDumpData[CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Dump_PostIdle];
                        DeltaPercent = LocalVariable.ChargeDumpVar.ChargeDumpData[kvItem.Key];
                        DeltaPercent.Step = Params.SweepDump_Freq_Step;
                        DeltaPercent.RangeData = new int[] { Params.SweepDump_Freq_Start, Params.SweepDump_Freq_End };
                        break;
                    case CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Charge_OneShot_DeltaCs:
                        ChargeData = ChargeDumpData[CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Charge_OneShot];
                        DumpData = ChargeDumpData[CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Charge_PostIdle];
                        DeltaCs = LocalVariable.ChargeDumpVar.ChargeDumpData[kvItem.Key];
                        DeltaCs.Step = Params.SweepCharge_Step;
                        DeltaCs.RangeData = new int[] { Params.SweepCharge_Start, Params.SweepCharge_End };
                        break;
                    case CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Charge_OneShot_DeltaCsPercent:
                        ChargeData = ChargeDumpData[CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Charge_OneShot];
                        DumpData = ChargeDumpData[CommonExt.ChargeDumpTool_VAR.CDC_Data_Type.Charge_PostIdle];
                        DeltaPercent = LocalVariable.ChargeDumpVar.ChargeDumpData[kvItem.Key];
                        DeltaPercent.Step = Params.SweepCharge_Step;
                        DeltaPercent.RangeData = new int[] { Params.SweepCharge_Start, Params.SweepCharge_End };
                        break;
                }

                List<int[]> Chart_MaxData = new List<int[]>();
                List<int[]> Percent_MaxData = new List<int[]>();
                List<int[]> Chart_AvgData = new List<int[]>();
                List<int[]> Percent_AvgData = new List<int[]>();
                // Works column by column: i picks one of the 9 values in each chart row, so iMax1
                // holds that value across all rows of the first table. Only the Chart_* pair or
                // only the Percent_* pair of lists is filled, depending on the key.
                for (int i = 0; i < 9; i++)
                {
                    int[] iMax1 = ChargeData.Chart_MaxData.Select(x => x[i]).ToArray();
                    int[] iMax2 = DumpData.Chart_MaxData.Select(x => x[i]).ToArray();
                    int[] iResult = ThirdPartyTools.ArrayTool.SubtractTwoArray(iMax1, iMax2, true);
                    if (kvItem.Key.ToString().Contains("DeltaCsPercent"))
                    {
                        // The percentage is the difference divided by the first value, times 100,
                        // truncated by the int cast: first 200 and difference 50 give 25. A first
                        // value of 0 gives 0.
                        double[] dPercentArray = TwoArrayPercent(iMax1.Select(x => (double)x).ToArray(), iResult.Select(x => (double)x).ToArray());
                        Percent_MaxData.Add(dPercentArray.Select(x => double.IsInfinity(x) ? 0 : (int)x).ToArray());

                    }
                    else
                    {
                        Chart_MaxData.Add(iResult);
                    }
                    int[] iAvg1 = ChargeData.Chart_AvgData.Select(x => x[i]).ToArray();
                    int[] iAvg2 = DumpData.Chart_AvgData.Select(x => x[i]).ToArray();
                    iResult = ThirdPartyTools.ArrayTool.SubtractTwoArray(iAvg1, iAvg2, true);
                    if (kvItem.Key.ToString().Contains("DeltaCsPercent"))
                    {
                        double[] dPercentArray = TwoArrayPercent(iAvg1.Select(x => (double)x).ToArray(), iResult.Select(x => (double)x).ToArray());
                        Percent_AvgData.Add(dPercentArray.Select(x => double.IsInfinity(x) ? 0 : (int)x).ToArray());

                    }
                    else
                    {
                        Chart_AvgData.Add(iResult);
                    }
                }
                if (kvItem.Key.ToString().Contains("DeltaCsPercent"))
                {
                    // Transposes the 9 column arrays back into rows: row iRow takes element iRow
                    // from each column, giving one 9-value row per source row. Index 0 exists
                    // because the column loop always runs 9 times.
                    for (int iRow = 0; iRow < Percent_MaxData[0].Length; iRow++)
                    {
                        DeltaPercent.Chart_MaxData.Add(Percent_MaxData.Select(x => x[iRow]).ToArray());
                        DeltaPercent.Chart_AvgData.Add(Percent_AvgData.Select(x => x[iRow]).ToArray());
                    }
                }
                else
                {
                    for (int iRow = 0; iRow < Chart_MaxData[0].Length; iRow++)
                    {
                        DeltaCs.Chart_MaxData.Add(Chart_MaxData.Select(x => x[iRow]).ToArray());
                        DeltaCs.Chart_AvgData.Add(Chart_AvgData.Select(x => x[iRow]).ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Turns each type's raw byte lists into chart rows: byte pairs are joined into one value,
        /// and every 9 values become one row of Chart_MaxData and, from the same indexes, one row
        /// of Chart_AvgData. Types with no raw data are skipped. When iShotCnt is nonzero, OneShot
        /// types are skipped too, so later shots regroup only PostIdle data.
        /// </summary>
        void ResortBuffer(int iShotCnt)
        {
            Dictionary<CommonExt.ChargeDumpTool_VAR.CDC_Data_Type, CommonExt.ChargeDumpTool_VAR.RawData> ChargeDumpData = new Dictionary<CommonExt.ChargeDumpTool_VAR.CDC_Data_Type, CommonExt.ChargeDumpTool_VAR.RawData>(LocalVariable.ChargeDumpVar.ChargeDumpData);
            foreach (KeyValuePair<CommonExt.ChargeDumpTool_VAR.CDC_Data_Type, CommonExt.ChargeDumpTool_VAR.RawData> kvItem in ChargeDumpData)
            {
                if (kvItem.Value.OriMaxData.Count == 0)
                    continue;
                string strType = kvItem.Key.ToString();
                if (iShotCnt != 0 && strType.Contains("OneShot"))
                    continue;
                // The same RawData object held in LocalVariable, so rows added through it are kept
                // after the loop.
                CommonExt.ChargeDumpTool_VAR.RawData tmpCurveData = LocalVariable.ChargeDumpVar.ChargeDumpData[kvItem.Key];
                int iStep = 0;
                int[] iMaxData = new int[9];
                int[] iAvgData = new int[9];
                for (int i = 0; i < tmpCurveData.OriMaxData.Count; i += 2)
                {
                    // Low byte first: 0x34 then 0x12 gives 0x1234 = 4660, since << binds tighter
                    // than |. OriAvgData is read at the same index, relying on ReflashDataList
                    // keeping both lists the same length.
                    iMaxData[iStep] = (tmpCurveData.OriMaxData[i] | tmpCurveData.OriMaxData[i + 1] << 8);
                    iAvgData[iStep] = (tmpCurveData.OriAvgData[i] | tmpCurveData.OriAvgData[i + 1] << 8);
                    // A row is stored only once all 9 values are filled, so a trailing group of
                    // fewer than 9 values is dropped. New arrays are made after each row because
                    // the stored arrays are kept by reference.
                    if (++iStep == 9)
                    {
                        tmpCurveData.Chart_MaxData.Add(iMaxData);
                        tmpCurveData.Chart_AvgData.Add(iAvgData);
                        iStep = 0;
                        iMaxData = new int[9];
                        iAvgData = new int[9];
                    }
                }
            }
        }
    }
}
