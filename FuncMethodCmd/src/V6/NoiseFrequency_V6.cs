/*
 * Runs the noise-frequency scan steps for one device. It sizes and clears per-frequency result
 * lists for six sources (Sine, SWCap, Self, Dump1, Dump2 and Pen), picks the quietest frequencies
 * from the filled lists, and writes range and threshold strings to GenLog.NoiseFrequence before
 * asking it for a pass or fail. All methods share state through LocalVariable.NoiseFrqVar and
 * Var_Multi, taken from the FlowClass. Order matters: InitNoiseFreqBuffer must run before the
 * lists are filled and searched, the minimum search writes the Sine suggestion that
 * vfNoiseFreSetTXPWValue divides by, and UpdateFrqRangeVar fills the pen limits that Set_FreqData
 * reads. PickSpecData works the other way, reading a logged spec block back into replay values and
 * the selected data types.
 */
using CommonExt;
using FuncMethodCmd.CommandFlow;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FuncMethodCmd.V6
{
    /// <summary>
    /// Overrides the protocol-dependent steps of NoiseFrequency. The checks inside compare against
    /// Ver.AP_601 and the new-scan flag, so one instance serves both older and newer protocol
    /// versions.
    /// </summary>
    public class NoiseFrequency_V6 : NoiseFrequency
    {
        /// <summary>
        /// Keeps the device index and flow object and takes LocalVariable from the flow after the
        /// base constructor has run, so every override below works on the NoiseFrqVar and Var_Multi
        /// settings reached through that flow.
        /// </summary>
        public NoiseFrequency_V6(int inIndex, ref FlowClass _FlowClass)
            : base(inIndex, ref _FlowClass)
        {
            this.m_iDev = inIndex;
            this.m_FlowClass = _FlowClass;
            this.LocalVariable = m_FlowClass.LocalVariable;
        }

        #region virtual
        /// <summary>
        /// Sets iTotalCount for each source from its Start, End and Step, then empties and rebuilds
        /// the Max, Avg and FrCnt lists with one zero-valued entry per frequency.
        /// bUseNewFrequencyScan is checked first and sizes all six sources. Otherwise the ver
        /// argument decides: AP_601 and later size everything but the dumps, and older versions
        /// size only Sine, SWCap and Self. FindTheMinValue and UpdateJudgement read these lists, so
        /// call this before any results are stored into them.
        /// </summary>
        public override void InitNoiseFreqBuffer(Version ver)
        {
            NoiseFrqVariable._DataType_ _SineData = LocalVariable.NoiseFrqVar.Sine;
            NoiseFrqVariable._DataType_ _SwcapData = LocalVariable.NoiseFrqVar.SWCap;
            NoiseFrqVariable._DataType_ _SelfData = LocalVariable.NoiseFrqVar.Self;
            NoiseFrqVariable._DataType_ _Dump1 = LocalVariable.NoiseFrqVar.Dump1;
            NoiseFrqVariable._DataType_ _Dump2 = LocalVariable.NoiseFrqVar.Dump2;
            NoiseFrqVariable._DataType_ _Pen = LocalVariable.NoiseFrqVar.Pen;

            /*Modify for new protocol*/
            if (LocalVariable.Var_Multi.bUseNewFrequencyScan)
            {
                // Points per range are ((End - Start) / Step) + 1, using integer division, times
                // the number of data types. Example: Start 50, End 250, Step 1 gives 201 points,
                // and with iDataTypeCnt 3 that is 603. A Step of 0 throws DivideByZeroException.
                _SineData._params.iTotalCount = (((_SineData._params.iEnd - _SineData._params.iStart) / _SineData._params.iStep) + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;
                _SwcapData._params.iTotalCount = (((_SwcapData._params.iEnd - _SwcapData._params.iStart) / _SwcapData._params.iStep) + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;
                _SelfData._params.iTotalCount = (((_SelfData._params.iEnd - _SelfData._params.iStart) / _SelfData._params.iStep) + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;
                _Dump1._params.iTotalCount = (((_Dump1._params.iEnd - _Dump1._params.iStart) / _Dump1._params.iStep) + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;
                _Dump2._params.iTotalCount = (((_Dump2._params.iEnd - _Dump2._params.iStart) / _Dump2._params.iStep) + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;
                // The pen range has no step in its count. Every frequency from Start to End is one
                // point, matching the fixed step of 1 set in Set_FreqData.
                _Pen._params.iTotalCount = ((_Pen._params.iEnd - _Pen._params.iStart) + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;
            }
            else if ((ver >= Ver.AP_601) && (!LocalVariable.Var_Multi.bUseNewFrequencyScan))//20180419-add for self&Dump
            {
                // Without the new-scan flag, AP_601 and later still multiply by iDataTypeCnt for
                // Sine, SWCap, Self and Pen, so those lists come out the same length as in the
                // branch above.
                _SineData._params.iTotalCount = (((_SineData._params.iEnd - _SineData._params.iStart) / _SineData._params.iStep) + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;
                _SwcapData._params.iTotalCount = (((_SwcapData._params.iEnd - _SwcapData._params.iStart) / _SwcapData._params.iStep) + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;
                _SelfData._params.iTotalCount = (((_SelfData._params.iEnd - _SelfData._params.iStart) / _SelfData._params.iStep) + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;
                // A total of 0 makes the per-type count 0 further down, so the dump lists end up
                // empty and add nothing to the dump arrays in UpdateJudgement.
                _Dump1._params.iTotalCount = 0;
                _Dump2._params.iTotalCount = 0;
                // Example: a Pen range of Start 30 and End 30 with iDataTypeCnt 2 gives a total of
                // 2, which is one frequency per type, so no pen entries are built.
                _Pen._params.iTotalCount = ((_Pen._params.iEnd - _Pen._params.iStart) + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;
            }
            else
            {
                // Before AP_601, counts are not multiplied by iDataTypeCnt. The later division by
                // iDataTypeCnt then gives fewer entries than points unless iDataTypeCnt is 1.
                _SineData._params.iTotalCount = ((_SineData._params.iEnd - _SineData._params.iStart) / _SineData._params.iStep) + 1;
                _SwcapData._params.iTotalCount = ((_SwcapData._params.iEnd - _SwcapData._params.iStart) / _SwcapData._params.iStep) + 1;
                _SelfData._params.iTotalCount = ((_SelfData._params.iEnd - _SelfData._params.iStart) / _SelfData._params.iStep) + 1;
                _Dump1._params.iTotalCount = 0;
                _Dump2._params.iTotalCount = 0;
                // With all three totals at 0, the dump and pen lists stay empty on these versions.
                _Pen._params.iTotalCount = 0;

            }

            // Lists are cleared before refilling so that repeated runs do not append to stale
            // results.
            _SineData.m_listMax.Clear();
            _SwcapData.m_listMax.Clear();
            _SelfData.m_listMax.Clear();
            _Pen.m_listMax.Clear();
            _Dump1.m_listMax.Clear();
            _Dump2.m_listMax.Clear();

            _SineData.m_listAvg.Clear();
            _SwcapData.m_listAvg.Clear();
            _SelfData.m_listAvg.Clear();
            _Pen.m_listAvg.Clear();
            _Dump1.m_listAvg.Clear();
            _Dump2.m_listAvg.Clear();

            _SineData.m_listFrCnt.Clear();
            _SwcapData.m_listFrCnt.Clear();
            _SelfData.m_listFrCnt.Clear();
            _Pen.m_listFrCnt.Clear();
            _Dump1.m_listFrCnt.Clear();
            _Dump2.m_listFrCnt.Clear();

            // A count of 1 (Start equal to End) builds no entries at all, so a single-frequency
            // range leaves all three lists empty. The same applies to the blocks below.
            int iFreqCount = _SineData._params.iTotalCount / LocalVariable.NoiseFrqVar.iDataTypeCnt;
            // Dividing the total by iDataTypeCnt undoes the multiply above and gives the number of
            // frequencies. Example: a total of 603 with iDataTypeCnt 3 gives 201 entries at 50,
            // 51, ..., 250. An iDataTypeCnt of 0 throws DivideByZeroException at the division just
            // before this check.
            if (iFreqCount != 1)
            {
                for (int i = 0; i < iFreqCount; i++)
                {
                    // Max, Avg and FrCnt each get one entry per frequency at Start + i*Step, with
                    // the value set to 0. They are filled in later by index.
                    _SineData.m_listMax.Add(new NoiseFrqVariable._NoiseData_((_SineData._params.iStart + (i * _SineData._params.iStep)), 0, "kHz"));
                    _SineData.m_listAvg.Add(new NoiseFrqVariable._NoiseData_((_SineData._params.iStart + (i * _SineData._params.iStep)), 0, "kHz"));
                    _SineData.m_listFrCnt.Add(new NoiseFrqVariable._NoiseData_((_SineData._params.iStart + (i * _SineData._params.iStep)), 0, "kHz"));
                }

            }

            // SWCap, Self, dump and pen entries are built the same way as Sine, but with an empty
            // unit string instead of "kHz".
            iFreqCount = _SwcapData._params.iTotalCount / LocalVariable.NoiseFrqVar.iDataTypeCnt;
            if (iFreqCount != 1)
            {
                for (int i = 0; i < iFreqCount; i++)
                {
                    _SwcapData.m_listMax.Add(new NoiseFrqVariable._NoiseData_((_SwcapData._params.iStart + (i * _SwcapData._params.iStep)), 0, ""));
                    _SwcapData.m_listAvg.Add(new NoiseFrqVariable._NoiseData_((_SwcapData._params.iStart + (i * _SwcapData._params.iStep)), 0, ""));
                    _SwcapData.m_listFrCnt.Add(new NoiseFrqVariable._NoiseData_((_SwcapData._params.iStart + (i * _SwcapData._params.iStep)), 0, ""));
                }

            }

            // For a Self range with Start 4, End 300 and Step 4, the count is (296 / 4) + 1 = 75,
            // giving entries at 4, 8, ..., 300.
            iFreqCount = _SelfData._params.iTotalCount / LocalVariable.NoiseFrqVar.iDataTypeCnt;
            if (iFreqCount != 1)
            {
                for (int i = 0; i < iFreqCount; i++)
                {
                    _SelfData.m_listMax.Add(new NoiseFrqVariable._NoiseData_((_SelfData._params.iStart + (i * _SelfData._params.iStep)), 0, ""));
                    _SelfData.m_listAvg.Add(new NoiseFrqVariable._NoiseData_((_SelfData._params.iStart + (i * _SelfData._params.iStep)), 0, ""));
                    _SelfData.m_listFrCnt.Add(new NoiseFrqVariable._NoiseData_((_SelfData._params.iStart + (i * _SelfData._params.iStep)), 0, ""));
                }

            }

            // Dump entries exist only when the new-scan flag is set. Otherwise their totals are 0
            // and this loop does not run.
            iFreqCount = _Dump1._params.iTotalCount / LocalVariable.NoiseFrqVar.iDataTypeCnt;
            if (iFreqCount != 1)
            {
                for (int i = 0; i < iFreqCount; i++)
                {
                    _Dump1.m_listMax.Add(new NoiseFrqVariable._NoiseData_((_Dump1._params.iStart + (i * _Dump1._params.iStep)), 0, ""));
                    _Dump1.m_listAvg.Add(new NoiseFrqVariable._NoiseData_((_Dump1._params.iStart + (i * _Dump1._params.iStep)), 0, ""));
                    _Dump1.m_listFrCnt.Add(new NoiseFrqVariable._NoiseData_((_Dump1._params.iStart + (i * _Dump1._params.iStep)), 0, ""));
                }

            }

            iFreqCount = _Dump2._params.iTotalCount / LocalVariable.NoiseFrqVar.iDataTypeCnt;
            if (iFreqCount != 1)
            {
                for (int i = 0; i < iFreqCount; i++)
                {
                    _Dump2.m_listMax.Add(new NoiseFrqVariable._NoiseData_((_Dump2._params.iStart + (i * _Dump2._params.iStep)), 0, ""));
                    _Dump2.m_listAvg.Add(new NoiseFrqVariable._NoiseData_((_Dump2._params.iStart + (i * _Dump2._params.iStep)), 0, ""));
                    _Dump2.m_listFrCnt.Add(new NoiseFrqVariable._NoiseData_((_Dump2._params.iStart + (i * _Dump2._params.iStep)), 0, ""));
                }

            }

            // Pen frequencies are placed at Start + i*Step, while the pen count uses no step. With
            // the Step of 1 from Set_FreqData, a range of 10 to 12 yields entries at 10, 11 and
            // 12.
            iFreqCount = _Pen._params.iTotalCount / LocalVariable.NoiseFrqVar.iDataTypeCnt;
            if (iFreqCount != 1)
            {
                for (int i = 0; i < iFreqCount; i++)
                {
                    _Pen.m_listMax.Add(new NoiseFrqVariable._NoiseData_((_Pen._params.iStart + (i * _Pen._params.iStep)), 0, ""));
                    _Pen.m_listAvg.Add(new NoiseFrqVariable._NoiseData_((_Pen._params.iStart + (i * _Pen._params.iStep)), 0, ""));
                    _Pen.m_listFrCnt.Add(new NoiseFrqVariable._NoiseData_((_Pen._params.iStart + (i * _Pen._params.iStep)), 0, ""));
                }
            }
        }

        /// <summary>
        /// Reads Sine.iSuggestFre, which FindTheMinValue writes from the Max list, so this belongs
        /// after vfNoiseFreFindTheMinValue. On AP_601 and later, if Maximum is not selected, that
        /// suggestion is not refreshed and whatever value it already held is used.
        /// </summary>
        public override void vfNoiseFreSetTXPWValue()
        {
            // The TX pulse width is 180000 divided by the suggested Sine frequency, using integer
            // division. Example: a suggestion of 150 gives 1200. A suggestion of 0 throws
            // DivideByZeroException.
            m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iTXPW = 180000 / m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iSuggestFre;
        }

        /// <summary>
        /// Searches Sine, SWCap and Self only; the dump and pen lists are not searched here. Each
        /// source passes its own enFrqDataType, which only changes how FindTheMinValue breaks ties,
        /// and its own iMinSignal floor. The chosen frequencies go into the matching iMin_* array,
        /// and the first of them goes into the matching iSuggest* field.
        /// </summary>
        public override void vfNoiseFreFindTheMinValue(Version ver)
        {
            // From AP_601 on, each selected data type (Max, Avg, FrCnt) gets its own minimum
            // search. Older versions search only the Max lists.
            if (ver >= Ver.AP_601)
            {
                // Max results go into iMin_Fre and iSuggestFre, which vfNoiseFreSetTXPWValue later
                // reads for Sine.
                if (LocalVariable.NoiseFrqVar.SelectDataType.HasFlag(NoiseFrqVariable.enDataType.Maximum))
                {
                    FindTheMinValue(m_FlowClass.LocalVariable.NoiseFrqVar.Sine.m_listMax, enFrqDataType.EN_SEL_SENSE,
                        m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iMinSignal, ref m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iMin_Fre,
                        ref m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iSuggestFre);
                    FindTheMinValue(m_FlowClass.LocalVariable.NoiseFrqVar.SWCap.m_listMax, enFrqDataType.EN_SEL_DRIVE,
                        m_FlowClass.LocalVariable.NoiseFrqVar.SWCap._params.iMinSignal, ref m_FlowClass.LocalVariable.NoiseFrqVar.SWCap.iMin_Fre,
                        ref m_FlowClass.LocalVariable.NoiseFrqVar.SWCap.iSuggestFre);
                    FindTheMinValue(m_FlowClass.LocalVariable.NoiseFrqVar.Self.m_listMax, enFrqDataType.EN_DRIVE_SEL,
                        m_FlowClass.LocalVariable.NoiseFrqVar.Self._params.iMinSignal, ref m_FlowClass.LocalVariable.NoiseFrqVar.Self.iMin_Fre,
                        ref m_FlowClass.LocalVariable.NoiseFrqVar.Self.iSuggestFre);
                }

                // Avg results go to iMin_Avg and iSuggestAvg, so they never overwrite the choice
                // made from the Max lists.
                if (LocalVariable.NoiseFrqVar.SelectDataType.HasFlag(NoiseFrqVariable.enDataType.Average))
                {
                    /*Summary the min values to array*/
                    FindTheMinValue(m_FlowClass.LocalVariable.NoiseFrqVar.Sine.m_listAvg, enFrqDataType.EN_SEL_SENSE,
        m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iMinSignal, ref m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iMin_Avg,
        ref m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iSuggestAvg);
                    FindTheMinValue(m_FlowClass.LocalVariable.NoiseFrqVar.SWCap.m_listAvg, enFrqDataType.EN_SEL_DRIVE,
                        m_FlowClass.LocalVariable.NoiseFrqVar.SWCap._params.iMinSignal, ref m_FlowClass.LocalVariable.NoiseFrqVar.SWCap.iMin_Avg,
                        ref m_FlowClass.LocalVariable.NoiseFrqVar.SWCap.iSuggestAvg);
                    FindTheMinValue(m_FlowClass.LocalVariable.NoiseFrqVar.Self.m_listAvg, enFrqDataType.EN_DRIVE_SEL,
                        m_FlowClass.LocalVariable.NoiseFrqVar.Self._params.iMinSignal, ref m_FlowClass.LocalVariable.NoiseFrqVar.Self.iMin_Avg,
                        ref m_FlowClass.LocalVariable.NoiseFrqVar.Self.iSuggestAvg);
                }

                // FrCnt results go to iMin_FrCnt and iSuggestFrCnt. The three flags are tested
                // independently, so any combination of the searches can run, including none.
                if (LocalVariable.NoiseFrqVar.SelectDataType.HasFlag(NoiseFrqVariable.enDataType.FrequencyCnts))
                {
                    FindTheMinValue(m_FlowClass.LocalVariable.NoiseFrqVar.Sine.m_listFrCnt, enFrqDataType.EN_SEL_SENSE,
                        m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iMinSignal, ref m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iMin_FrCnt,
                        ref m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iSuggestFrCnt);
                    FindTheMinValue(m_FlowClass.LocalVariable.NoiseFrqVar.SWCap.m_listFrCnt, enFrqDataType.EN_SEL_DRIVE,
                        m_FlowClass.LocalVariable.NoiseFrqVar.SWCap._params.iMinSignal, ref m_FlowClass.LocalVariable.NoiseFrqVar.SWCap.iMin_FrCnt,
                        ref m_FlowClass.LocalVariable.NoiseFrqVar.SWCap.iSuggestFrCnt);
                    FindTheMinValue(m_FlowClass.LocalVariable.NoiseFrqVar.Self.m_listFrCnt, enFrqDataType.EN_DRIVE_SEL,
                        m_FlowClass.LocalVariable.NoiseFrqVar.Self._params.iMinSignal, ref m_FlowClass.LocalVariable.NoiseFrqVar.Self.iMin_FrCnt,
                        ref m_FlowClass.LocalVariable.NoiseFrqVar.Self.iSuggestFrCnt);
                }
            }
            else
            {
                // Older protocols search the Max lists whatever SelectDataType holds.
                FindTheMinValue(m_FlowClass.LocalVariable.NoiseFrqVar.Sine.m_listMax, enFrqDataType.EN_SEL_SENSE,
                        m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iMinSignal, ref m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iMin_Fre,
                        ref m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iSuggestFre);
                FindTheMinValue(m_FlowClass.LocalVariable.NoiseFrqVar.SWCap.m_listMax, enFrqDataType.EN_SEL_DRIVE,
                    m_FlowClass.LocalVariable.NoiseFrqVar.SWCap._params.iMinSignal, ref m_FlowClass.LocalVariable.NoiseFrqVar.SWCap.iMin_Fre,
                    ref m_FlowClass.LocalVariable.NoiseFrqVar.SWCap.iSuggestFre);
                FindTheMinValue(m_FlowClass.LocalVariable.NoiseFrqVar.Self.m_listMax, enFrqDataType.EN_DRIVE_SEL,
                    m_FlowClass.LocalVariable.NoiseFrqVar.Self._params.iMinSignal, ref m_FlowClass.LocalVariable.NoiseFrqVar.Self.iMin_Fre,
                    ref m_FlowClass.LocalVariable.NoiseFrqVar.Self.iSuggestFre);
            }
        }
        /*Modify for "Descending Order", for same values*/
        void FindTheMinValue(List<NoiseFrqVariable._NoiseData_> _data, enFrqDataType SelectType, int iMinSignal, ref int[] iMin, ref int iSuggest)
        {
            // Ranks the frequencies of one list from quietest to loudest and copies the first
            // iMin.Length of them into iMin, with the quietest also stored in iSuggest. Sorting a
            // separate copy leaves the caller's list in the frequency order that
            // InitNoiseFreqBuffer built.
            List<NoiseFrqVariable._NoiseData_> _List = new List<NoiseFrqVariable._NoiseData_>();
            _List.Clear();

            // An empty list leaves iMin and iSuggest unchanged. This happens when a range
            // collapsed to one frequency and InitNoiseFreqBuffer built no entries.
            if (_data.Count == 0)
                return;

            // Worked example: entries 50:3, 51:9 and 52:5 with iMinSignal 7 compare as 7, 9 and 7.
            // For Sine the tie puts 52 before 50, giving 52, 50, 51. For SWCap or Self the order
            // is 50, 52, 51. With an iMin of length 2, the Sine result is {52, 50} and iSuggest is
            // 52.
            _List.AddRange(_data);
            /*For equal value orders as Decending*/
            _List.Sort((x, y) =>
            {
                // Values at or below iMinSignal are clamped to iMinSignal, so every reading under
                // the floor ties. Ties are then ordered by frequency alone. With iMinSignal 7,
                // readings 3 and 6 both compare as 7.
                int intX = x.iValue <= iMinSignal ? iMinSignal : x.iValue, intY = y.iValue <= iMinSignal ? iMinSignal : y.iValue;
                // Ascending order puts the lowest clamped value first, so the quietest frequencies
                // lead the list.
                int ret = intX.CompareTo(intY);
                if (ret == 0) // for same values
                {
                    // On ties the sense (Sine) list is ordered by descending frequency, so the
                    // highest quiet frequency is picked. Every other type is ordered ascending, so
                    // the lowest is picked.
                    if (SelectType == enFrqDataType.EN_SEL_SENSE)
                        return -x.iFrequency.CompareTo(y.iFrequency);
                    else
                        return x.iFrequency.CompareTo(y.iFrequency);
                }
                // Because ties always fall back to frequency, the result does not depend on
                // List.Sort being unstable, as long as the frequencies in the list are distinct.
                return ret;
            });

            // Copies the first iMin.Length frequencies from the sorted list, so iMin[0] is the
            // quietest frequency. The caller sizes iMin; a list shorter than iMin throws
            // ArgumentOutOfRangeException.
            for (int i = 0; i < iMin.Length; iMin[i] = _List[i].iFrequency, i++) ;
            // An iMin of length 0 copies nothing and then throws IndexOutOfRangeException here,
            // since iMin[0] does not exist.
            iSuggest = iMin[0];
        }


        /// <summary>
        /// Builds a range parameter set in one of two forms. Four or more values give an explicit
        /// Start, End, Step, MinSignal and optional Dump. Fewer values mean a pen range, where
        /// Start and End come from m_FrequencyLimit for the given pen type and objs[0] carries the
        /// pen signal list.
        /// </summary>
        public override NoiseFrqVariable.FrqParams Set_FreqData(Pen_CDC_Format.enPenType _PenType, params object[] objs)
        {
            NoiseFrqVariable.FrqParams _FrqParams = new NoiseFrqVariable.FrqParams();

            // With four or more arguments the values are read as Start, End, Step, MinSignal and
            // an optional Dump. Dump is parsed as hexadecimal. Each value is converted to Int16,
            // so anything outside −32768..32767 throws OverflowException.
            if (objs.Length >= 4)
            {
                // Indexes past 4 are read but ignored, and with exactly four values iDump is not
                // assigned here. Example: "50", "250", "1", "7", "1A" gives Start 50, End 250,
                // Step 1, MinSignal 7 and Dump 26. A null value throws NullReferenceException from
                // ToString.
                for (int i = 0; i < objs.Length; i++)
                {
                    if (i == 0)
                        _FrqParams.iStart = Convert.ToInt16(objs[i].ToString());
                    else if (i == 1)
                        _FrqParams.iEnd = Convert.ToInt16(objs[i].ToString());
                    else if (i == 2)
                        _FrqParams.iStep = Convert.ToInt16(objs[i].ToString());
                    else if (i == 3)
                        _FrqParams.iMinSignal = Convert.ToInt16(objs[i].ToString());
                    else if (i == 4)
                        _FrqParams.iDump = Convert.ToInt16(objs[i].ToString(), 16);
                }
            }
            else
            {
                // The pen branch stores the pen type as an int and does not set MinSignal or Dump.
                // An empty objs throws IndexOutOfRangeException when objs[0] is read below.
                _FrqParams.iPenProtocol = (int)_PenType;

                // Pen types not listed here keep Start and End at their defaults.
                switch (_PenType)
                {
                    // UpdateFrqRangeVar fills m_FrequencyLimit from the INI, so it must run first
                    // for these limits to reflect the settings.
                    case Pen_CDC_Format.enPenType.USI_WGP_ONLY:
                        _FrqParams.iStart = m_FrequencyLimit.Pen_WGP_Start;
                        _FrqParams.iEnd = m_FrequencyLimit.Pen_WGP_End;
                        break;

                    case Pen_CDC_Format.enPenType.USI_ONLY:
                        _FrqParams.iStart = m_FrequencyLimit.Pen_USI_Start;
                        _FrqParams.iEnd = m_FrequencyLimit.Pen_USI_End;
                        break;
                    case Pen_CDC_Format.enPenType.MPP_ONLY:
                        _FrqParams.iStart = m_FrequencyLimit.Pen_MPP_Start;
                        _FrqParams.iEnd = m_FrequencyLimit.Pen_MPP_End;
                        break;
                }

                    _FrqParams.iStep = 1; // default freq step is 1 for pen_type
                    // objs[0] must be a List of PenSingalFormat or null; any other type throws
                    // InvalidCastException. A null list makes UpdateJudgement skip the pen
                    // judgement line.
                    _FrqParams.ls_PenSignal = (List<NoiseFrqVariable.PenSingalFormat>)objs[0];
            }

            return _FrqParams;
        }

        /// <summary>
        /// Collects the selected Max, Avg and FrCnt values of every source into one array per
        /// source, writes the range headers and threshold lines to the GenLog handle, and then asks
        /// GenLog to judge the arrays. Returns true only if every judgement made for the current
        /// mode passes.
        /// </summary>
        public override bool UpdateJudgement()
        {
            // _TotalIndex is a bit mask of the selected data types: Max adds 1, Avg adds 2 and
            // FrCnt adds 4. Example: Max plus Avg gives 3. The pen mask never includes FrCnt,
            // because the pen list gets no FrCnt values.
            int _TotalIndex = 0; int _Pen_TotalIndex = 0;
            // Each list gathers one source across all selected data types. Dump1 and Dump2 are
            // kept apart here and judged together at the end.
            List<int> _iMax = new List<int>(); List<int> _iAvg = new List<int>(); List<int> _iFrq = new List<int>();
            List<int> _iPenMax = new List<int>(); List<int> _iDump1 = new List<int>(); List<int> _iDump2 = new List<int>();

            if (LocalVariable.NoiseFrqVar.SelectDataType.HasFlag(NoiseFrqVariable.enDataType.Maximum))
            {
                // Both masks start with the Max bit, so the pen header and the other headers agree
                // unless FrCnt is selected.
                _TotalIndex++; _Pen_TotalIndex++;
                // The lists are named _iMax, _iAvg and _iFrq, but they actually hold Sine, SWCap
                // and Self data. Within each list, values are concatenated in Max, then Avg, then
                // FrCnt order, in step with _TotalIndex.
                _iMax.AddRange(LocalVariable.NoiseFrqVar.Sine.m_listMax.Select(x => x.iValue));
                _iAvg.AddRange(LocalVariable.NoiseFrqVar.SWCap.m_listMax.Select(x => x.iValue));
                _iFrq.AddRange(LocalVariable.NoiseFrqVar.Self.m_listMax.Select(x => x.iValue));
                _iPenMax.AddRange(LocalVariable.NoiseFrqVar.Pen.m_listMax.Select(x => x.iValue));
                // The dump lists are empty unless the new-scan flag sized them, so these calls may
                // add nothing.
                _iDump1.AddRange(LocalVariable.NoiseFrqVar.Dump1.m_listMax.Select(x => x.iValue));
                _iDump2.AddRange(LocalVariable.NoiseFrqVar.Dump2.m_listMax.Select(x => x.iValue));

            }

            // Avg and FrCnt values are judged only from AP_601 on. Earlier versions log the Max
            // values only.
            if (LocalVariable.Var_Multi.Protocol_VerNum >= Ver.AP_601)
            {
                // This check reads Protocol_VerNum from Var_Multi, while InitNoiseFreqBuffer and
                // vfNoiseFreFindTheMinValue use the version passed to them.
                if (LocalVariable.NoiseFrqVar.SelectDataType.HasFlag(NoiseFrqVariable.enDataType.Average))
                {
                    _TotalIndex += 2; _Pen_TotalIndex += 2;
                    _iMax.AddRange(LocalVariable.NoiseFrqVar.Sine.m_listAvg.Select(x => x.iValue));
                    _iAvg.AddRange(LocalVariable.NoiseFrqVar.SWCap.m_listAvg.Select(x => x.iValue));
                    _iFrq.AddRange(LocalVariable.NoiseFrqVar.Self.m_listAvg.Select(x => x.iValue));
                    _iPenMax.AddRange(LocalVariable.NoiseFrqVar.Pen.m_listAvg.Select(x => x.iValue));
                    _iDump1.AddRange(LocalVariable.NoiseFrqVar.Dump1.m_listAvg.Select(x => x.iValue));
                    _iDump2.AddRange(LocalVariable.NoiseFrqVar.Dump2.m_listAvg.Select(x => x.iValue));
                }

                if (LocalVariable.NoiseFrqVar.SelectDataType.HasFlag(NoiseFrqVariable.enDataType.FrequencyCnts))
                {
                    _TotalIndex += 4;
                    // Example: with all three types selected and 201 Sine frequencies, _iMax ends
                    // with 603 values: 201 Max, then 201 Avg, then 201 FrCnt.
                    _iMax.AddRange(LocalVariable.NoiseFrqVar.Sine.m_listFrCnt.Select(x => x.iValue));
                    _iAvg.AddRange(LocalVariable.NoiseFrqVar.SWCap.m_listFrCnt.Select(x => x.iValue));
                    _iFrq.AddRange(LocalVariable.NoiseFrqVar.Self.m_listFrCnt.Select(x => x.iValue));
                    _iDump1.AddRange(LocalVariable.NoiseFrqVar.Dump1.m_listFrCnt.Select(x => x.iValue));
                    _iDump2.AddRange(LocalVariable.NoiseFrqVar.Dump2.m_listFrCnt.Select(x => x.iValue));
                }
            }

            //- update freqLog && freqJudgement

            string data = string.Format("{0},{1},{2},{3}",
                LocalVariable.NoiseFrqVar.Sine._params.iStart,
                LocalVariable.NoiseFrqVar.Sine._params.iEnd,
                LocalVariable.NoiseFrqVar.Sine._params.iStep,
                _TotalIndex);

            // Range headers are appended in the order Sine, SWCap, Self, Dump1, Dump2, Pen. The
            // log reads them by tag.
            string str = GenLog.format_str_helper(
                    GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_SINE,
                   data);

            // Each header is Start, End, Step and the data-type mask joined by commas, then
            // wrapped with its source tag by format_str_helper.
            data = string.Format("{0},{1},{2},{3}",
                LocalVariable.NoiseFrqVar.SWCap._params.iStart,
                LocalVariable.NoiseFrqVar.SWCap._params.iEnd,
                LocalVariable.NoiseFrqVar.SWCap._params.iStep,
                 _TotalIndex);

            str += GenLog.format_str_helper(
                    GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_MC_SWCAP,
                   data);

            data = string.Format("{0},{1},{2},{3}",
                LocalVariable.NoiseFrqVar.Self._params.iStart,
                LocalVariable.NoiseFrqVar.Self._params.iEnd,
                LocalVariable.NoiseFrqVar.Self._params.iStep,
                 _TotalIndex);

            str += GenLog.format_str_helper(
                    GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_SC_SWCAP,
                   data);

            // Dump lines put the hexadecimal Dump value first, then Start, End and Step.
            data = string.Format("{0},{1},{2},{3},{4}",
              LocalVariable.NoiseFrqVar.Dump1._params.iDump,
              LocalVariable.NoiseFrqVar.Dump1._params.iStart,
              LocalVariable.NoiseFrqVar.Dump1._params.iEnd,
              LocalVariable.NoiseFrqVar.Dump1._params.iStep,
                _TotalIndex);

            str += GenLog.format_str_helper(
                    GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_DUMP1,
                   data);

            data = string.Format("{0},{1},{2},{3},{4}",
              LocalVariable.NoiseFrqVar.Dump2._params.iDump,
              LocalVariable.NoiseFrqVar.Dump2._params.iStart,
              LocalVariable.NoiseFrqVar.Dump2._params.iEnd,
              LocalVariable.NoiseFrqVar.Dump2._params.iStep,
                _TotalIndex);


            str += GenLog.format_str_helper(
                    GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_DUMP2,
                   data);

            // The pen header uses _Pen_TotalIndex. With all three types selected, the other
            // headers show 7 while the pen header shows 3.
            data = string.Format("{0},{1},{2},{3}",
                LocalVariable.NoiseFrqVar.Pen._params.iStart,
                LocalVariable.NoiseFrqVar.Pen._params.iEnd,
                LocalVariable.NoiseFrqVar.Pen._params.iStep,
                 _Pen_TotalIndex);

            str += GenLog.format_str_helper(
                    GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_PEN,
                   data);

            // All six headers are sent in one call, with the string length passed alongside the
            // text.
            GenLog.NoiseFrequence.UpdateFreqItem(
                LocalVariable.NoiseFrqVar.handle,
                str,
                str.Length);

            // strJudgement gathers one tagged threshold line per source. strItem is reset before
            // each source so that items do not carry over.
            string strJudgement = string.Empty; string strItem = string.Empty;
            // Each judgement line lists the range start and the range end, each paired with the
            // same MinSignal and ending in "/". That is the "freq:value/" form that PickSpecData
            // parses back with its ":(\d+)/" pattern.
            strItem += string.Format("{0}:{1}/", LocalVariable.NoiseFrqVar.Sine._params.iStart.ToString(), LocalVariable.NoiseFrqVar.Sine._params.iMinSignal.ToString());
            strItem += string.Format("{0}:{1}/", LocalVariable.NoiseFrqVar.Sine._params.iEnd.ToString(), LocalVariable.NoiseFrqVar.Sine._params.iMinSignal.ToString());
            // Each threshold line uses the same source tag as that source's header above.
            strJudgement += GenLog.format_str_helper(
                    GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_SINE, strItem);

            strItem = string.Empty;
            strItem += string.Format("{0}:{1}/", LocalVariable.NoiseFrqVar.SWCap._params.iStart.ToString(), LocalVariable.NoiseFrqVar.SWCap._params.iMinSignal.ToString());
            strItem += string.Format("{0}:{1}/", LocalVariable.NoiseFrqVar.SWCap._params.iEnd.ToString(), LocalVariable.NoiseFrqVar.SWCap._params.iMinSignal.ToString());
            strJudgement += GenLog.format_str_helper(
                    GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_MC_SWCAP, strItem);

            strItem = string.Empty;
            strItem += string.Format("{0}:{1}/", LocalVariable.NoiseFrqVar.Self._params.iStart.ToString(), LocalVariable.NoiseFrqVar.Self._params.iMinSignal.ToString());
            strItem += string.Format("{0}:{1}/", LocalVariable.NoiseFrqVar.Self._params.iEnd.ToString(), LocalVariable.NoiseFrqVar.Self._params.iMinSignal.ToString());
            strJudgement += GenLog.format_str_helper(
                    GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_SC_SWCAP, strItem);

            strItem = string.Empty;
            // Dump threshold lines are written even when the dump lists are empty.
            strItem += string.Format("{0}:{1}/", LocalVariable.NoiseFrqVar.Dump1._params.iStart.ToString(), LocalVariable.NoiseFrqVar.Dump1._params.iMinSignal.ToString());
            strItem += string.Format("{0}:{1}/", LocalVariable.NoiseFrqVar.Dump1._params.iEnd.ToString(), LocalVariable.NoiseFrqVar.Dump1._params.iMinSignal.ToString());
            strJudgement += GenLog.format_str_helper(
                    GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_DUMP1, strItem);

            strItem = string.Empty;
            strItem += string.Format("{0}:{1}/", LocalVariable.NoiseFrqVar.Dump2._params.iStart.ToString(), LocalVariable.NoiseFrqVar.Dump2._params.iMinSignal.ToString());
            strItem += string.Format("{0}:{1}/", LocalVariable.NoiseFrqVar.Dump2._params.iEnd.ToString(), LocalVariable.NoiseFrqVar.Dump2._params.iMinSignal.ToString());
            strJudgement += GenLog.format_str_helper(
                    GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_DUMP2, strItem);

            strItem = string.Empty;
            // A pen line is written only when a pen signal list exists, with one "freq:value/"
            // item per entry.
            if (LocalVariable.NoiseFrqVar.Pen._params.ls_PenSignal != null)
            {
                // Each pen item takes sFreq and sValue from the signal list as they are, so an
                // empty list still writes a pen line with no items.
                for (int i = 0; i < LocalVariable.NoiseFrqVar.Pen._params.ls_PenSignal.Count; i++)
                {
                    strItem += string.Format("{0}:{1}/", LocalVariable.NoiseFrqVar.Pen._params.ls_PenSignal[i].sFreq,
                        LocalVariable.NoiseFrqVar.Pen._params.ls_PenSignal[i].sValue);
                }

                strJudgement += GenLog.format_str_helper(
                       GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_PEN, strItem);
            }

            // As with the headers, all judgement lines go to GenLog in one call together with
            // their length.
            GenLog.NoiseFrequence.UpdateFreqJudgement(
                LocalVariable.NoiseFrqVar.handle,
                strJudgement,
                strJudgement.Length
                );

            // bPass starts true and ends false as soon as any one check fails. Every call still
            // runs, because &= on bool does not short-circuit.
            bool bPass = true;
            // A normal run judges Sine (0), SWCap (1), Self (2) and both dumps, and drops the pen
            // data. A pen run judges only the pen data (3). All checks are combined with AND.
            if (!isForPenTest)
            {
                _iPenMax = new List<int>();
                // Each is_Freq_Data_Pass call gets the handle, the series index, the values as a
                // fresh array and their count.
                bPass &= GenLog.NoiseFrequence.is_Freq_Data_Pass(LocalVariable.NoiseFrqVar.handle,
                    0,
                    _iMax.ToArray(), _iMax.Count);
                bPass &= GenLog.NoiseFrequence.is_Freq_Data_Pass(LocalVariable.NoiseFrqVar.handle,
                    1,
                    _iAvg.ToArray(), _iAvg.Count);
                bPass &= GenLog.NoiseFrequence.is_Freq_Data_Pass(LocalVariable.NoiseFrqVar.handle,
                    2,
                    _iFrq.ToArray(), _iFrq.Count);
                // Both dump arrays go into one check, each with its own count.
                bPass &= GenLog.NoiseFrequence.is_Dump_Data_Pass(LocalVariable.NoiseFrqVar.handle,
                    1,
                    10,
                    _iDump1.ToArray(), _iDump1.Count,
                    _iDump2.ToArray(), _iDump2.Count);
            }
            else
            {
                bPass &= GenLog.NoiseFrequence.is_Freq_Data_Pass(
                    LocalVariable.NoiseFrqVar.handle,
                    3,
                    _iPenMax.ToArray(), _iPenMax.Count);
            }

            return bPass;
        }

        /// <summary>
        /// The value returned by the base start is not used. The result comes from
        /// NoiseFreTool_Start_API, which also receives isForPenTest. strError is passed by
        /// reference to both calls, so the base call can write to it before the API call runs.
        /// </summary>
        public override bool NoiseFreTool_Start(ref string strError)
        {
            // The base start runs first, then the flow API starts the scan in pen or normal mode.
            base.NoiseFreTool_Start(ref strError);
            return m_FlowClass.NoiseFreTool_Start_API(ref strError, isForPenTest);
        }

        /// <summary>
        /// Replaces m_FrequencyLimit with a new FrqValue on each call, so limits from an earlier
        /// call are not carried over. It also sets the countdown and the step choice lists.
        /// </summary>
        public override void UpdateFrqRangeVar()
        {
            // Ranges are read from the NoiseFrqRange_V6 section of the settings INI. The numbers
            // given are the values used when a key is missing.
            ThirdPartyTools.INI_Tool _INI_Tool = new ThirdPartyTools.INI_Tool(ITS_Directory.Setting_INI);
            this.m_FrequencyLimit = new FrqValue();

            // A missing CountDown key gives 0.
            this.ProtectShowCountDown = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "CountDown", 0);

            // Example: with no Sine keys present, the limit range is 20 to 1000.
            this.m_FrequencyLimit.Sine_Start = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Sine_Start", 20);
            this.m_FrequencyLimit.Sine_End = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Sine_End", 1000);

            this.m_FrequencyLimit.Swcap_Start = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "SWCap_Start", 4);
            this.m_FrequencyLimit.Swcap_End = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "SWCap_End", 300);

            this.m_FrequencyLimit.Self_Start = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Self_Start", 4);
            this.m_FrequencyLimit.Self_End = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Self_End", 300);

            this.m_FrequencyLimit.Dump1_Start = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Dump1_Start", 4);
            this.m_FrequencyLimit.Dump1_End = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Dump1_End", 300);

            this.m_FrequencyLimit.Dump2_Start = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Dump2_Start", 4);
            this.m_FrequencyLimit.Dump2_End = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Dump2_End", 300);

            // Each pen default is 30 to 30, a single frequency. With Step 1 the pen count per type
            // is 1, so InitNoiseFreqBuffer builds no pen entries for such a range.
            this.m_FrequencyLimit.Pen_WGP_Start = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Pen_WGP_Start", 30);
            this.m_FrequencyLimit.Pen_WGP_End = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Pen_WGP_End", 30);

            this.m_FrequencyLimit.Pen_USI_Start = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Pen_USI_Start", 30);
            this.m_FrequencyLimit.Pen_USI_End = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Pen_USI_End", 30);
           
            this.m_FrequencyLimit.Pen_MPP_Start = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Pen_MPP_Start", 30);
            this.m_FrequencyLimit.Pen_MPP_End = _INI_Tool.IniReadInt("NoiseFrqRange_V6", "Pen_MPP_End", 30);
                      

            // These step choices are strings, the same form as the FreqStep fields.
            this.ls_SineFreqStep = new string[5] { "1", "2", "3", "4", "5" };
            // SWCap, Self and both dumps share the even steps 2 to 10, while Sine offers 1 to 5.
            this.ls_SWCapStep = new string[5] { "2", "4", "6", "8", "10" };
            this.ls_SelfStepFre = new string[5] { "2", "4", "6", "8", "10" };

            this.ls_Dump1StepFre = new string[5] { "2", "4", "6", "8", "10" };
            this.ls_Dump2StepFre = new string[5] { "2", "4", "6", "8", "10" };
        }

        /// <summary>
        /// Fills m_FrequencyDefault with fixed values and sets the pen default range. Unlike
        /// UpdateFrqRangeVar, nothing is read from the INI here.
        /// </summary>
        public override void SetFrqDefaultVar()
        {
            this.m_FrequencyDefault = new FrqValue();

            // With Start 50, End 250 and Step "1", a Sine range covers 201 frequencies.
            this.m_FrequencyDefault.Sine_Start = 50;
            this.m_FrequencyDefault.Sine_End = 250;
            this.m_FrequencyDefault.Sine_FreqStep = "1";
            this.m_FrequencyDefault.Sine_MinSignalLevel = 7;
            this.m_FrequencyDefault.Swcap_Start = 4;
            // SWCap Start and End are both 4, a single frequency, and the dump defaults further
            // down are the same.
            this.m_FrequencyDefault.Swcap_End = 4;
            this.m_FrequencyDefault.Swcap_FreqStep = "2";
            this.m_FrequencyDefault.Swcap_MinSignalLevel = 7;
            // Frame counts are 10 for the mutual, self and dump reads. PickSpecData reads these
            // same three fields back from a log's frame-count lines.
            this.m_FrequencyDefault.MC_FrameCount = 10;
            this.m_FrequencyDefault.Self_Start = 4;
            this.m_FrequencyDefault.Self_End = 300;
            this.m_FrequencyDefault.Self_FreqStep = "4";
            this.m_FrequencyDefault.Self_MinSignalLevel = 7;
            this.m_FrequencyDefault.SC_FrameCount = 10;
            this.m_FrequencyDefault.Dump1_Start = 4;
            this.m_FrequencyDefault.Dump1_End = 4;
            this.m_FrequencyDefault.Dump1_FreqStep="4";
            this.m_FrequencyDefault.Dump1_MinSignalLevel = 7;
             this.m_FrequencyDefault.Dump2_Start = 4;
            this.m_FrequencyDefault.Dump2_End = 4;
            this.m_FrequencyDefault.Dump2_FreqStep = "4";
            this.m_FrequencyDefault.Dump2_MinSignalLevel = 7;
            this.m_FrequencyDefault.Dump_FrameCount = 10;

            this.m_FrequencyDefault.Pen_WGP_Start = 30;
            this.m_FrequencyDefault.Pen_WGP_End = 30;

            this.m_FrequencyDefault.Pen_USI_Start = 30;
            this.m_FrequencyDefault.Pen_USI_End = 30;

            this.m_FrequencyDefault.Pen_MPP_Start = 30;
            this.m_FrequencyDefault.Pen_MPP_End = 30;

            // This pen default range of 10 to 300 is separate from the per-type pen values of 30
            // above.
            this.iPenDefaultStartFreq = 10;
            this.iPenDefaultEndFreq = 300;
        }

        /// <summary>
        /// Rebuilds m_FrequencyReplay from the spec block of a log: frame counts, thresholds,
        /// intervals and the selected data types. Checks run in if/else order, so each line is
        /// matched by the first key it contains, and a line holding two keys is read only for the
        /// earlier one.
        /// </summary>
        public override void PickSpecData(List<string> Log)
        {
            // Replay values start from defaults. If there is no "(Spec.)" line they stay that way.
            this.m_FrequencyReplay = new FrqValue("Set Default Value");
            // Only the first line containing "(Spec.)" is used as the start of the block.
            int _index = Log.FindIndex(x => x.Contains("(Spec.)"));

            if (_index == -1)
                return;

            // Scanning starts at the "(Spec.)" line and stops at the first empty line, which ends
            // the spec block.
            foreach (string str in Log.GetRange(_index, (Log.Count - _index)))
            {
                // A null line also ends the scan, since IsNullOrEmpty covers null.
                if (String.IsNullOrEmpty(str))
                    break;

                // Frame-count lines take the second comma field. A line with no comma throws
                // IndexOutOfRangeException. A non-numeric field gives 0.
                if (str.Contains("MC_Frame_Count"))
                    int.TryParse(str.Trim().Split(',')[1], out this.m_FrequencyReplay.MC_FrameCount);

                    else if (str.Contains("SC_Frame_Count"))
                    int.TryParse(str.Trim().Split(',')[1], out this.m_FrequencyReplay.SC_FrameCount);

                else if (str.Contains("Dump_Frame_Count"))
                    int.TryParse(str.Trim().Split(',')[1], out this.m_FrequencyReplay.Dump_FrameCount);

                else if (str.Contains("Sine_Threshold"))
                {
                    // Only the first "freq:value/" pair is used, which is the value logged for the
                    // range start. With no match the threshold becomes 0.
                    System.Text.RegularExpressions.Regex _RuleStr = new System.Text.RegularExpressions.Regex(@":(\d+)\/");
                    // Example: a line containing "50:7/250:7/" gives 7, taken from the first pair.
                    System.Text.RegularExpressions.Match _Match = _RuleStr.Match(str);
                    int.TryParse(_Match.Groups[1].Value, out this.m_FrequencyReplay.Sine_MinSignalLevel);
                }
                else if (str.Contains("Mutual_SW_Cap_Threshold"))
                {
                    System.Text.RegularExpressions.Regex _RuleStr = new System.Text.RegularExpressions.Regex(@":(\d+)\/");
                    System.Text.RegularExpressions.Match _Match = _RuleStr.Match(str);
                    int.TryParse(_Match.Groups[1].Value, out this.m_FrequencyReplay.Swcap_MinSignalLevel);
                }
                else if (str.Contains("Self_SW_Cap_Threshold"))
                {
                    System.Text.RegularExpressions.Regex _RuleStr = new System.Text.RegularExpressions.Regex(@":(\d+)\/");
                    System.Text.RegularExpressions.Match _Match = _RuleStr.Match(str);
                    int.TryParse(_Match.Groups[1].Value, out this.m_FrequencyReplay.Self_MinSignalLevel);
                }
                else if (str.Contains("Short_Dump1_Threshold"))
                {
                    System.Text.RegularExpressions.Regex _RuleStr = new System.Text.RegularExpressions.Regex(@":(\d+)\/");
                    System.Text.RegularExpressions.Match _Match = _RuleStr.Match(str);
                    int.TryParse(_Match.Groups[1].Value, out this.m_FrequencyReplay.Dump1_MinSignalLevel);
                }
                else if (str.Contains("Short_Dump2_Threshold"))
                {
                    System.Text.RegularExpressions.Regex _RuleStr = new System.Text.RegularExpressions.Regex(@":(\d+)\/");
                    System.Text.RegularExpressions.Match _Match = _RuleStr.Match(str);
                    int.TryParse(_Match.Groups[1].Value, out this.m_FrequencyReplay.Dump2_MinSignalLevel);
                }

                else if (str.Contains("Sine_Interval"))
                {

                    // This pattern needs a trailing comma after End. Without a match, Start and
                    // End become 0 and the step becomes an empty string.
                    System.Text.RegularExpressions.Regex _RuleStr = new System.Text.RegularExpressions.Regex(@"Start:(\d+),Step:(\d+),End:(\d+),");
                    // Example: "Start:50,Step:1,End:250," gives Sine_Start 50, Sine_FreqStep "1"
                    // and Sine_End 250.
                    System.Text.RegularExpressions.Match _Match = _RuleStr.Match(str);
                    int.TryParse(_Match.Groups[1].Value, out this.m_FrequencyReplay.Sine_Start);
                    this.m_FrequencyReplay.Sine_FreqStep = _Match.Groups[2].Value;
                    int.TryParse(_Match.Groups[3].Value, out this.m_FrequencyReplay.Sine_End);
                }
                else if (str.Contains("Mutual_SW_Cap_Interval"))
                {
                    System.Text.RegularExpressions.Regex _RuleStr = new System.Text.RegularExpressions.Regex(@"Start:(\d+),Step:(\d+),End:(\d+),");
                    System.Text.RegularExpressions.Match _Match = _RuleStr.Match(str);
                    int.TryParse(_Match.Groups[1].Value, out this.m_FrequencyReplay.Swcap_Start);
                    this.m_FrequencyReplay.Swcap_FreqStep = _Match.Groups[2].Value;
                    int.TryParse(_Match.Groups[3].Value, out this.m_FrequencyReplay.Swcap_End);
                }
                else if (str.Contains("Self_SW_Cap_Interval"))
                {
                    System.Text.RegularExpressions.Regex _RuleStr = new System.Text.RegularExpressions.Regex(@"Start:(\d+),Step:(\d+),End:(\d+),");
                    System.Text.RegularExpressions.Match _Match = _RuleStr.Match(str);
                    int.TryParse(_Match.Groups[1].Value, out this.m_FrequencyReplay.Self_Start);
                    this.m_FrequencyReplay.Self_FreqStep = _Match.Groups[2].Value;
                    int.TryParse(_Match.Groups[3].Value, out this.m_FrequencyReplay.Self_End);
                }
                else if (str.Contains("Short_Dump1_Interval"))
                {
                    System.Text.RegularExpressions.Regex _RuleStr = new System.Text.RegularExpressions.Regex(@"Start:(\d+),Step:(\d+),End:(\d+),");
                    System.Text.RegularExpressions.Match _Match = _RuleStr.Match(str);
                    int.TryParse(_Match.Groups[1].Value, out this.m_FrequencyReplay.Dump1_Start);
                    this.m_FrequencyReplay.Dump1_FreqStep= _Match.Groups[2].Value;
                    int.TryParse(_Match.Groups[3].Value, out this.m_FrequencyReplay.Dump1_End);
                }
                else if (str.Contains("Short_Dump2_Interval"))
                {
                    System.Text.RegularExpressions.Regex _RuleStr = new System.Text.RegularExpressions.Regex(@"Start:(\d+),Step:(\d+),End:(\d+),");
                    System.Text.RegularExpressions.Match _Match = _RuleStr.Match(str);
                    int.TryParse(_Match.Groups[1].Value, out this.m_FrequencyReplay.Dump2_Start);
                    this.m_FrequencyReplay.Dump2_FreqStep = _Match.Groups[2].Value;
                    int.TryParse(_Match.Groups[3].Value, out this.m_FrequencyReplay.Dump2_End);
                }
                else if (str.Contains("DataType_Spec"))
                {
                    // iValue stays 0 when the field does not parse, and the step below then clears
                    // every flag.
                    int iValue = 0;
                    int.TryParse(str.Trim().Split(',')[1], out iValue);

                    // A value of 0 clears every flag. The checks below then set or clear each of
                    // Max, Avg and FrCnt so that they match the logged value exactly.
                    if (iValue == 0)
                        LocalVariable.NoiseFrqVar.SelectDataType = (NoiseFrqVariable.enDataType)0;

                    // Example: if the logged value holds Maximum and Average but not
                    // FrequencyCnts, the first two are set and FrequencyCnts is cleared. Any other
                    // flag already in SelectDataType stays, unless the value was 0.
                    if (((NoiseFrqVariable.enDataType)iValue).HasFlag(NoiseFrqVariable.enDataType.Maximum))
                        LocalVariable.NoiseFrqVar.SelectDataType |= NoiseFrqVariable.enDataType.Maximum;
                    else
                        LocalVariable.NoiseFrqVar.SelectDataType &= ~NoiseFrqVariable.enDataType.Maximum;

                    if (((NoiseFrqVariable.enDataType)iValue).HasFlag(NoiseFrqVariable.enDataType.Average))
                        LocalVariable.NoiseFrqVar.SelectDataType |= NoiseFrqVariable.enDataType.Average;
                    else
                        LocalVariable.NoiseFrqVar.SelectDataType &= ~NoiseFrqVariable.enDataType.Average;

                    if (((NoiseFrqVariable.enDataType)iValue).HasFlag(NoiseFrqVariable.enDataType.FrequencyCnts))
                        LocalVariable.NoiseFrqVar.SelectDataType |= NoiseFrqVariable.enDataType.FrequencyCnts;
                    else
                        LocalVariable.NoiseFrqVar.SelectDataType &= ~NoiseFrqVariable.enDataType.FrequencyCnts;
                }
            }
        }
        #endregion
    }
}
