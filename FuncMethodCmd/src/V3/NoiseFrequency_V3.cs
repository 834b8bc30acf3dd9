/*
 * Builds the sine-mode noise frequency scan for V3 panels and turns its results into a suggested
 * frequency and a pass/fail verdict. InitNoiseFreqBuffer fills Sine.m_listMax with one zero-valued
 * entry per scanned frequency. vfNoiseFreFindTheMinValue ranks that list by iValue and sets
 * iMin_Fre and iSuggestFre, which vfNoiseFreSetTXPWValue then divides by. UpdateJudgement sends
 * the scan range, threshold and values to GenLog under the shared handle. Range limits come from
 * the setting INI or fixed defaults, and PickSpecData reads range, step and threshold back from a
 * saved log.
 */
using CommonExt;
using FuncMethodCmd.CommandFlow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ThirdPartyTools;

namespace FuncMethodCmd.V3
{
    public class NoiseFrequency_V3 : NoiseFrequency
    {
        /// <summary>
        /// Keeps the device index, the flow class and its LocalVariable for the overrides below;
        /// the ref parameter is also passed on to the base constructor.
        /// </summary>
        public NoiseFrequency_V3(int inIndex, ref FlowClass _FlowClass)
            : base(inIndex, ref _FlowClass)
        {
            m_iDev = inIndex;
            m_FlowClass = _FlowClass;
            LocalVariable = _FlowClass.LocalVariable;
        }

        // Sine mode Initial
        public override void InitNoiseFreqBuffer(Version ver)
        {
            // Start and end are multiplied by 10 before the span is divided, so iStep is on the
            // ×10 scale; e.g. iStart 30, iEnd 90, iStep 5 gives (900 − 300) / 5 + 1 = 121 points.
            // Integer division drops any remainder, so the last point can fall short of iEnd × 10,
            // and an iStep of 0 throws.
            m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iTotalCount =
                            ((m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iEnd * 10) - (m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iStart * 10)) / m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iStep + 1;

            // Clearing first keeps entries from an earlier scan from being appended after the new
            // ones.
            m_FlowClass.LocalVariable.NoiseFrqVar.Sine.m_listMax.Clear();

            for (int i = 0; i < m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iTotalCount; i++)
            {
                // Entry i sits at iStart × 10 + i × iStep with value 0, giving 300, 305, … 900 in
                // the example above.
                m_FlowClass.LocalVariable.NoiseFrqVar.Sine.m_listMax.Add(new NoiseFrqVariable._NoiseData_(m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iStart * 10 + (i * m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iStep), 0, string.Empty));
            }
        }

        // Set TPW Time
        public override void vfNoiseFreSetTXPWValue()
        {
            if (EnumTool.IsEnumDefined<OldV3_MCU>(LocalVariable.Var_Multi.DevPanelInfo.MCU))
            {
                // The dividend depends only on whether the panel's MCU is a member of OldV3_MCU:
                // e.g. iSuggestFre 600 gives 300 here and 800 otherwise. An iSuggestFre of 0
                // throws.
                m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iTXPW = 180000 / m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iSuggestFre;
            }
            else
            {
                m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iTXPW = 480000 / m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iSuggestFre;
            }
        }

        // 找到最小雜訊值
        public override void vfNoiseFreFindTheMinValue(Version ver)
        {
            // Sorting a copy leaves m_listMax in scan order for UpdateJudgement.
            List<NoiseFrqVariable._NoiseData_> listNoiseData = new List<NoiseFrqVariable._NoiseData_>();
            listNoiseData.AddRange(m_FlowClass.LocalVariable.NoiseFrqVar.Sine.m_listMax);

            // 如果只有一筆資料直接返回
            if (listNoiseData.Count == 1)
            {
                // With a single entry, iMin_Fre and iSuggestFre keep whatever values they already
                // had.
                return;
            }
            // Ascending by iValue, but any value at or below iMinSignal counts as iMinSignal, so
            // all such quiet points tie and the higher frequency wins the tie; e.g. iMinSignal 7
            // and (300,5), (305,3), (310,9) sort as 305, 300, 310.
            listNoiseData.Sort(new Comparison<NoiseFrqVariable._NoiseData_>((x, y) =>
                                                       {
                                                           Int32 xData = x.iValue <= m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iMinSignal ? m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iMinSignal : x.iValue;
                                                           Int32 yData = y.iValue <= m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iMinSignal ? m_FlowClass.LocalVariable.NoiseFrqVar.Sine._params.iMinSignal : y.iValue;
                                                           Int32 compare = xData.CompareTo(yData);
                                                           if (compare == 0)
                                                           {
                                                               // value 值一樣的情況下, 頻率大者, 優先度高;return -xFre.CompareTo(yFre) 負號表示由大排到小, 沒加負號由為小到大
                                                               return -x.iFrequency.CompareTo(y.iFrequency);
                                                           }
                                                           else
                                                           {
                                                               return compare;
                                                           }
                                                       }));


            // Update suggest .ini setting
            for (int i = 0; i < m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iMin_Fre.Length; i++)
            {
                // The first iMin_Fre.Length ranked frequencies are copied, so the list must hold
                // at least that many entries or indexing throws.
                m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iMin_Fre[i] = listNoiseData[i].iFrequency;
            }

            // The best-ranked frequency becomes the divisor used by vfNoiseFreSetTXPWValue.
            m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iSuggestFre = m_FlowClass.LocalVariable.NoiseFrqVar.Sine.iMin_Fre[0];
        }

        // GenLog 回報模式測試數值與判斷
        public override bool UpdateJudgement()
        {
            // Only SINE is checked here, so detailNums is 0 or 1, and listDetail stays empty when
            // SINE is not selected.
            int detailNums = 0;
            List<int> listDetail = new List<int>();

            if (LocalVariable.NoiseFrqVar.SelectDataType.HasFlag(NoiseFrqVariable.enDataType.SINE))
            {
                detailNums++;
                listDetail.AddRange(LocalVariable.NoiseFrqVar.Sine.m_listMax.Select(x => x.iValue));
            }

            // Range fields use the same ×10 scale as InitNoiseFreqBuffer, e.g. "300,900,5,1".
            string strNoiseData = string.Format("{0},{1},{2},{3}", LocalVariable.NoiseFrqVar.Sine._params.iStart * 10, LocalVariable.NoiseFrqVar.Sine._params.iEnd * 10, LocalVariable.NoiseFrqVar.Sine._params.iStep, detailNums);

            string log = GenLog.format_str_helper(GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_SINE, strNoiseData);

            GenLog.NoiseFrequence.UpdateFreqItem(LocalVariable.NoiseFrqVar.handle, log, log.Length);

            string MinPass_Str = string.Empty;
            string strNoiseJudge = string.Empty;

            // Both range ends carry the same iMinSignal threshold, e.g. "300:7/900:7/", a form the
            // Sine_Threshold regex in PickSpecData matches.
            strNoiseJudge += string.Format("{0}:{1}/", (LocalVariable.NoiseFrqVar.Sine._params.iStart * 10).ToString(), LocalVariable.NoiseFrqVar.Sine._params.iMinSignal);
            strNoiseJudge += string.Format("{0}:{1}/", (LocalVariable.NoiseFrqVar.Sine._params.iEnd * 10).ToString(), LocalVariable.NoiseFrqVar.Sine._params.iMinSignal);

            MinPass_Str += GenLog.format_str_helper(GenLog.NoiseFrequence.FREQ_ITEM_TAG.FREQ_ITEM_SINE, strNoiseJudge);

            GenLog.NoiseFrequence.UpdateFreqJudgement(LocalVariable.NoiseFrqVar.handle, MinPass_Str, MinPass_Str.Length);

            // The verdict comes from GenLog, given the raw scan values in scan order and their
            // count.
            return GenLog.NoiseFrequence.is_Freq_Data_Pass(LocalVariable.NoiseFrqVar.handle, 0, listDetail.ToArray(), listDetail.Count);
        }

        public override bool NoiseFreTool_Start(ref string strError)
        {
            // The base start runs first, but the returned result comes from the flow class's start
            // API.
            base.NoiseFreTool_Start(ref strError);
            return m_FlowClass.NoiseFreTool_Start_API(ref strError);
        }

        public override void UpdateFrqRangeVar()
        {
            INI_Tool _ini_tool = new INI_Tool(ITS_Directory.Setting_INI);

            m_FrequencyLimit = new FrqValue();
            // Missing INI keys fall back to CountDown 0 and a sine range of 30 to 90.
            ProtectShowCountDown = _ini_tool.IniReadInt("NoiseFrqRange_V3", "CountDown", 0);
            m_FrequencyLimit.Sine_Start = _ini_tool.IniReadInt("NoiseFrqRange_V3", "Sine_Start", 30);
            m_FrequencyLimit.Sine_End = _ini_tool.IniReadInt("NoiseFrqRange_V3", "Sine_End", 90);
            // Only the sine step has choices; every other mode gets an empty list.
            ls_SineFreqStep = new string[] { "0.1", "0.2", "0.3", "0.4", "0.5" };
            ls_SWCapStep = new string[] { };
            ls_SelfStepFre = new string[] { };
            ls_Dump1StepFre = new string[] { };
            ls_Dump2StepFre = new string[] { };
        }

        public override void SetFrqDefaultVar()
        {
            m_FrequencyDefault = new FrqValue();
            // The sine fields get 30 to 90, step "0.5" and minimum signal 7; every other start,
            // end, frame count, level and step ends up 0 or empty.
            m_FrequencyDefault.Sine_Start = 30;
            m_FrequencyDefault.Sine_End = 90;
            m_FrequencyDefault.Sine_FreqStep = "0.5";
            m_FrequencyDefault.SC_FrameCount = 10;
            m_FrequencyDefault.Sine_MinSignalLevel = 7;
            m_FrequencyDefault.Swcap_Start = 0;
            m_FrequencyDefault.Swcap_End = 0;
            m_FrequencyDefault.MC_FrameCount = 0;
            m_FrequencyDefault.Swcap_MinSignalLevel = 0;
            m_FrequencyDefault.Swcap_FreqStep = string.Empty;
            m_FrequencyDefault.Self_Start = 0;
            m_FrequencyDefault.Self_End = 0;
            m_FrequencyDefault.SC_FrameCount = 0;
            m_FrequencyDefault.Self_MinSignalLevel = 0;
            m_FrequencyDefault.Self_FreqStep = string.Empty;
            m_FrequencyDefault.Dump1_Start = 0;
            m_FrequencyDefault.Dump1_End = 0;
            m_FrequencyDefault.Dump1_MinSignalLevel = 0;
            m_FrequencyDefault.Dump1_FreqStep = string.Empty;
            m_FrequencyDefault.Dump2_Start = 0;
            m_FrequencyDefault.Dump2_End = 0;
            m_FrequencyDefault.Dump_FrameCount = 0;
            m_FrequencyDefault.Dump2_MinSignalLevel = 0;
            m_FrequencyDefault.Dump2_FreqStep = string.Empty;
            m_FrequencyDefault.Pen_WGP_Start = 0;
            m_FrequencyDefault.Pen_WGP_End = 0;
            m_FrequencyDefault.Pen_USI_Start = 0;
            m_FrequencyDefault.Pen_USI_End = 0;
            m_FrequencyDefault.Pen_MPP_Start = 0;
            m_FrequencyDefault.Pen_MPP_End = 0;
            iPenDefaultStartFreq = 0;
            iPenDefaultEndFreq = 0;
        }

        public override void PickSpecData(List<string> Log)
        {
            // The replay values are reset before searching, so a log without a spec section leaves
            // them freshly constructed.
            m_FrequencyReplay = new FrqValue("Set Default Value");

            // The "(Spec.)" line itself is included in the lines parsed below.
            int specStart = Log.FindIndex(x => x.Contains("(Spec.)"));

            if (specStart == -1)
            {
                return;
            }

            foreach (string strline in Log.GetRange(specStart, Log.Count - specStart))
            {
                if (string.IsNullOrEmpty(strline))
                {
                    // A null or empty line ends the spec section.
                    break;
                }

                if (strline.Contains("Frame_Count"))
                {
                    // Takes the second comma-separated field, e.g. "Frame_Count,10" gives 10; a
                    // line without a comma throws.
                    Int32.TryParse(strline.Trim().Split(',')[1], out m_FrequencyReplay.SC_FrameCount);
                }
                else if (strline.Contains("Sine_Threshold"))
                {
                    // Reads the first digits between a colon and a slash, e.g. "300:7/" gives 7.
                    Regex sineSignalLevel = new Regex(@":(\d+)\/");
                    Match match = sineSignalLevel.Match(strline);
                    Int32.TryParse(match.Groups[1].Value, out m_FrequencyReplay.Sine_MinSignalLevel);
                }
                else if (strline.Contains("Sine_Interval"))
                {
                    // Values are on the ×10 scale and divided back: "Start:300,Step:5,End:900,"
                    // gives start 30, step "0.5", end 90. Start and end use integer division, so
                    // 305 becomes 30, and a line that does not match yields 0 for each field.
                    Regex sineIntevel = new Regex(@"Start:(\d+),Step:(\d+),End:(\d+),");
                    Match match = sineIntevel.Match(strline);
                    Int32 ret;

                    Int32.TryParse(match.Groups[1].Value, out ret);
                    m_FrequencyReplay.Sine_Start = ret / 10; // 預設顯示為 Real_Sine >> Def.value = Tool_Sine
                    Int32.TryParse(match.Groups[2].Value, out ret);

                    m_FrequencyReplay.Sine_FreqStep = string.Format("{0}", ret / 10.0f); // 預設顯示為 Real_Sine >> Def.value = Tool_Sine
                    Int32.TryParse(match.Groups[3].Value, out ret);

                    m_FrequencyReplay.Sine_End = ret / 10; // 預設顯示為 Real_Sine >> Def.value = Tool_Sine
                }
                else if (strline.Contains("DataType_Spec"))
                {
                    // This replaces the whole flag set with SINE alone.
                    LocalVariable.NoiseFrqVar.SelectDataType = NoiseFrqVariable.enDataType.SINE;
                }
            }
        }
    }
}
