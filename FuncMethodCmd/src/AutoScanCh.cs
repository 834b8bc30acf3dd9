/*
 * Picks the active Tx and Rx channel ranges of a panel from the mutual data frame held in the
 * shared flow variables. A reference level is first taken from per-line medians of cells past a
 * protocol-dependent floor, or, when that yields 0, from the most frequent such cell value. Each
 * line is then marked when enough of its cells fall inside a band around that level, and the first
 * long enough run of marked lines becomes the range. ScanTX writes its range to bytes 0 and 1 and
 * ScanRX to bytes 2 and 3 of the caller's array, the four-byte layout AutoScanChannel also
 * allocates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdPartyTools;
using CommonExt;
using FuncMethodCmd.CommandFlow;

namespace FuncMethodCmd
{
    /// <summary>
    /// Holds references into the shared GBV flow state, so every scan reads whatever MutualData
    /// frame LocalVariable holds when the scan method runs.
    /// </summary>
    public class AutoScanCh
    {
        //Threshold
        public const double m_dies_up_limit = 1.5;
        /// <summary>
        /// Band factors applied to the reference level: a cell counts when it is strictly between
        /// reference times the down factor and reference times the up factor. Panels with more than
        /// one die use the wider 0.5 to 1.5 band, others 0.7 to 1.3.
        /// </summary>
        public const double m_1die_up_limit = 1.3;
        public const double m_1die_down_limit = 0.7;
        public const double m_dies_down_limit = 0.5;
        #region sub enum
        /// <summary>
        /// The mode thresholds are floors below which cells are ignored when finding the reference
        /// level; only V6 uses the V6 value, every other protocol takes the V3 value.
        /// Find_Group_Gap_Thr is the step between consecutive line medians that ends a group.
        /// </summary>
        public enum en_Define
        {
            //0x3 Detect threshold.
            V6_Mode_Thr = 500,
            V3_Mode_Thr = 200,
            Find_Group_Gap_Thr = 500
        }
        #endregion
        #region Protected parameter
        /// <summary>
        /// Minimum count used for cells per line, for medians per group in Get_ScanCh_Val and for
        /// the run length in ScanRX; read from the AutoScanChannel section, defaulting to 5.
        /// </summary>
        private int m_InSpecCount;
        protected GBV m_GBV;
        protected FlowClass m_FlowClass;
        protected NotStaticVar LocalVariable;
        protected DynamicTool MyTool = new DynamicTool();
        #endregion

        /// <summary>
        /// Takes the flow object and its LocalVariable from the passed GBV and reads InSpecCount
        /// from the CDC tool INI file once per instance.
        /// </summary>
        public AutoScanCh(int inIndex, ref GBV _GBV)
        {
            m_FlowClass = _GBV.Globe_Multi.m_Flow;
            LocalVariable = _GBV.Globe_Multi.m_Flow.LocalVariable;
            m_GBV = _GBV;
            //Load ini file
            INI_Tool INI = new INI_Tool(ITS_Directory.CDCTool_INI);
            m_InSpecCount = INI.IniReadInt("AutoScanChannel", "InSpecCount", 5);
        }

        /// <summary>
        /// Base version allocates a zeroed four-byte result and reports success without scanning.
        /// </summary>
        public virtual bool AutoScanChannel(INI_Tool INI, out byte[] channel_ret)
        {
            channel_ret = new byte[4];
            return true;
        }

        /// <summary>
        /// 找出大於門檻值數量最多的那個數值
        /// </summary>
        /// <param name="listValue"></param>
        /// <returns></returns>
        private int GetModeNum(List<int> listValue)
        {
            // listNum and listCount are parallel: each distinct qualifying value once, with how
            // often it occurs in the whole list. Example with the V3 floor 200: {150, 300, 300,
            // 450, 450} gives counts 2 and 2, so 300, seen first, is returned and 150 is ignored.
            List<int> listNum = new List<int>();
            List<int> listCount = new List<int>();
            int Count = 0;
            int Mould_Thr = LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V6 ? (int)en_Define.V6_Mode_Thr : (int)en_Define.V3_Mode_Thr;
            #region First, gel all kind of data
            foreach (int a in listValue)
            {
                if (a >= Mould_Thr)
                {
                    int num = 0;
                    if (!listNum.Contains(a))
                    {
                        foreach (int i in listValue)
                        {
                            if (a == i)
                            {
                                num++;
                            }
                        }
                        listNum.Add(a);
                        listCount.Add(num);
                        Count++;
                    }
                }
            }
            #endregion
            #region Find max value of numbers
            // a1 ends as the highest count and b as the first index holding it, so ties go to the
            // earliest value; an empty listNum makes the method return 0.
            int a1 = 0;
            int b = 0;
            for (int i = 0; i < Count; i++)
            {
                a1 = a1 > listCount[i] ? a1 : listCount[i];
            }
            for (int i = 0; i < Count; i++)
            {
                if (a1 == listCount[i])
                {
                    b = i;
                    break;
                }
            }
            #endregion
            if (listNum.Count != 0)
            {
                return listNum[b];
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 取Channel中位數
        /// </summary>
        /// <param name="ys"></param>
        /// <returns></returns>
        private int Median(int[] ys)
        {
            // Sorts the given array in place and returns the element at Length/2, so for an even
            // length the upper middle value is taken: {5, 1, 9, 3} sorts to {1, 3, 5, 9} and gives
            // 5. The caller passes a fresh array from ToArray.
            Array.Sort(ys);
            return ys[ys.Length / 2];
        }
        /// <summary>
        /// 與Table Open Data Time渠道數最大值做比較找出Channel Group
        /// </summary>
        /// <param name="Rx_Start"></param>
        /// <param name="Rx_End"></param>
        /// <param name="Tx_Start"></param>
        /// <param name="Tx_End"></param>
        /// <param name="iMutualRawData"></param>
        /// <returns></returns>
        public int Get_ScanCh_Val(int Rx_Start, int Rx_End, int Tx_Start, int Tx_End, int[,] iMutualRawData)
        {

            // For each index j of the second range, cells above the floor are gathered along the
            // first range, and a median is kept only when at least m_InSpecCount such cells exist,
            // so sparse lines drop out of the grouping.
            int Mould_Thr = LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V6 ? (int)en_Define.V6_Mode_Thr : (int)en_Define.V3_Mode_Thr;
            List<int> tmp_List = new List<int>();
            List<int> tmp_List2 = new List<int>();
            //===Get Median Value each Line
            for (int j = Tx_Start; j <= Tx_End; j++)
            {
                tmp_List.Clear();
                for (int i = Rx_Start; i <= Rx_End; i++)
                {
                    if (LocalVariable.VarCDCTool_Multi.MutualData[i, j] > Mould_Thr)
                    {
                        tmp_List.Add(LocalVariable.VarCDCTool_Multi.MutualData[i, j]);
                    }
                }
                if (tmp_List.Count() >= m_InSpecCount)
                {
                    tmp_List2.Add(Median(tmp_List.ToArray()));
                }
            }

            //===Find Group
            int Chagne_Threshold = (int)en_Define.Find_Group_Gap_Thr;
            int Max_Value = -1;
            int Second_Value = -1;
            int sum = 0;
            int num = 1;
            int result = 0;

            // Max_Value holds the previous median and Second_Value the current one; sum and num
            // cover the medians since the last restart, num including the current one. A rise of
            // more than 500, or a drop after too short a run, restarts the group at the current
            // median. A drop of more than 500 after at least m_InSpecCount medians returns that
            // run's integer average; otherwise the result stays 0.
            foreach (int i in tmp_List2)
            {
                if (Max_Value == -1)
                {
                    Max_Value = i;
                    sum += Max_Value;
                }
                else if (Second_Value == -1)
                {
                    Second_Value = i;
                    sum += Second_Value;
                    if (Math.Abs(Max_Value - Second_Value) > Chagne_Threshold)
                    {
                        if (Max_Value > Second_Value)
                        {
                            if (num > m_InSpecCount)
                            {
                                // Example with InSpecCount 5: medians 1000, 1010, 990, 1000, 1005,
                                // 1000, 300 reach the drop with num 7 and sum 6305, so the result
                                // is (6305 - 300) / 6 = 1000.
                                result = (sum - Second_Value) / (num - 1);
                                break;
                            }
                            else
                            {
                                result = 0;
                                // num is incremented at the end of this pass, so the next median
                                // is counted as the second of the new group.
                                num = 1;
                            }
                        }
                        else
                        {
                            result = 0;
                            num = 1;
                        }
                        sum = Second_Value;
                        Max_Value = Second_Value;
                        Second_Value = -1;

                    }
                    else
                    {
                        Max_Value = Second_Value;
                        Second_Value = -1;
                    }
                }
                else
                {
                    sum += i;
                    result = sum / num;
                }
                num++;
            }

            return result;
        }
        /// <summary>
        /// 根據Reg內容AutoScan RX
        /// </summary>
        /// <param name="PinRange"></param>
        /// <param name="ch_ret"></param>
        /// <param name="strErrorMSG"></param>
        /// <returns></returns>
        public bool ScanRX(byte[] PinRange, ref byte[] ch_ret, ref string strErrorMSG)
        {
            // Marks lines along the Tx range (the first MutualData index) and stores the first
            // long enough run in ch_ret[2] and ch_ret[3]. strErrorMSG is appended to on a size
            // mismatch, replaced on a run failure and cleared on success.
            List<int> listValue = new List<int>();
            byte Rx_Start = 0;
            byte Rx_End = 0;
            byte Tx_Start = 0;
            byte Tx_End = 0;
            // For V3 the ranges sit at offsets 18 to 21 of PinRange, otherwise at 0 to 3, both
            // ordered Rx start, Rx end, Tx start, Tx end.
            if (LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3)
            {
                Rx_Start = PinRange[18];
                Rx_End = PinRange[19];
                Tx_Start = PinRange[20];
                Tx_End = PinRange[21];
            }
            else
            {
                //Rx_Start string range
                Rx_Start = PinRange[0];
                Rx_End = PinRange[1];
                Tx_Start = PinRange[2];
                Tx_End = PinRange[3];
            }
            //Init
            int[] tmp_Ondie = Enumerable.Repeat(0, Tx_End * Rx_End).ToArray();
            byte temp_start = 0;
            byte temp_end = 0;
            bool Find_group = false;
            //===Funtion 分析出渠道要開幾顆
            int MixValueChannel = Get_ScanCh_Val(Tx_Start, Tx_End, Rx_Start, Rx_End, LocalVariable.VarCDCTool_Multi.MutualData);
            // A 0 means no group was found, so the most frequent qualifying value over the whole
            // Tx by Rx block becomes the reference. That can be 0 as well, which empties the band
            // so no line is marked.
            if (MixValueChannel == 0)
            {
                for (int j = Tx_Start; j <= Tx_End; j++)
                {
                    for (int i = Rx_Start; i <= Rx_End; i++)
                    {
                        listValue.Add(LocalVariable.VarCDCTool_Multi.MutualData[j, i]);
                    }
                }
                MixValueChannel = GetModeNum(listValue);
            }
            int Numcount = 0;
            int Count_thr = m_InSpecCount;
            //===AA Size Check
            if (LocalVariable.Var_Multi.DevPanelInfo.iDieNum == 2)
            {
                // For two dies, AA_X and AA_Y must be twice the Tx and Rx spans, for example Tx 0
                // to 19 needs AA_X 40. The check runs after the reference is found but before any
                // line is marked.
                if (LocalVariable.Var_Multi.DevPanelInfo.iAA_X != ((Tx_End - Tx_Start + 1) * 2) || LocalVariable.Var_Multi.DevPanelInfo.iAA_Y != ((Rx_End - Rx_Start + 1) * 2))
                {
                    strErrorMSG += "Mututal Data Channel size and Sacning channel size are not match (die is 2)\n";
                    return false;
                }
            }
            else
            {
                // For any other die count the ends are compared instead of the spans: Tx_End 19
                // needs AA_X 20.
                if (LocalVariable.Var_Multi.DevPanelInfo.iAA_X != (Tx_End + 1) || LocalVariable.Var_Multi.DevPanelInfo.iAA_Y != (Rx_End + 1))
                {
                    strErrorMSG += "Mututal Data Channel size and Sacning channel size are not match\n";
                    return false;
                }
            }
            double Up_limit = LocalVariable.Var_Multi.DevPanelInfo.iDieNum > 1 ? m_dies_up_limit : m_1die_up_limit;
            double Down_limit = LocalVariable.Var_Multi.DevPanelInfo.iDieNum > 1 ? m_dies_down_limit : m_1die_down_limit;
            // A Tx line is marked once Count_thr of its cells lie strictly inside the band, and
            // those cells need not be adjacent. Example, single die, reference 1000: the band is
            // 700 to 1300 exclusive, so 1299 counts and 1300 does not.
            for (int j = Tx_Start; j <= Tx_End; j++)
            {
                Numcount = 0;
                for (int i = Rx_Start; i <= Rx_End; i++)
                {
                    if (LocalVariable.VarCDCTool_Multi.MutualData[j, i] < MixValueChannel * Up_limit && LocalVariable.VarCDCTool_Multi.MutualData[j, i] > MixValueChannel * Down_limit)
                    {

                        Numcount++;
                        if (Numcount == Count_thr)
                        {
                            tmp_Ondie[j] = 1;
                            Find_group = true;
                        }
                    }
                }
            }
            // Finds the first run of at least m_InSpecCount marked lines; a shorter run is dropped
            // at the next unmarked line, while a long enough run is closed there at i - 1 and the
            // loop stops.
            bool BstartCH = false;  //是否有啟動link
            int Chcount = 0;
            for (byte i = Tx_Start; i <= Tx_End; i++)
            {
                if (tmp_Ondie[i] == 1)
                {
                    if (!BstartCH)
                    {
                        BstartCH = true;
                        temp_start = i;
                    }
                    Chcount++;
                }
                else
                {
                    if (Chcount < m_InSpecCount)   //表示連續個數不足 初始化參數
                    {
                        BstartCH = false;
                        Chcount = 0;
                    }
                    else
                    {
                        if (BstartCH) // 因為公式跳出 開始判斷賦值
                        {
                            BstartCH = false;
                            temp_end = (byte)(i - 1);
                            break;
                        }
                    }

                }


            }
            if (BstartCH && Chcount >= m_InSpecCount) //v舊有回圈沒跳出  
            {
                temp_end = Tx_End;
            }
            // Both ends are written before the check below, so after a failure ch_ret[2] may hold
            // the start of a run that was too short.
            ch_ret[2] = temp_start;
            ch_ret[3] = temp_end;
            // Failure when no channel was marked or no run of at least m_InSpecCount channels was kept.
            if (Chcount < m_InSpecCount || (!Find_group && temp_start == 0 && temp_end == 0))
            {
                strErrorMSG = string.Format("[ERROR] Scan Rx info: The number of consecutive channels doesn't exceed {0}\n", m_InSpecCount);
                return false;
            }
            // Success clears any message left from earlier steps.
            strErrorMSG = "";
            return true;
        }
        /// <summary>
        /// 根據Reg內容AutoScan TX
        /// </summary>
        /// <param name="ch_max"></param>
        /// <param name="ch_ret"></param>
        /// <param name="strErrorMSG"></param>
        /// <returns></returns>
        public bool ScanTX(byte[] ch_max, ref byte[] ch_ret, ref string strErrorMSG)
        {
            // Same range layout as ScanRX, but marks indices of the Rx range (the second
            // MutualData index), needs only two consecutive marked indices and writes to ch_ret[0]
            // and ch_ret[1].
            byte Rx_Start = 0;
            byte Rx_End = 0;
            byte Tx_Start = 0;
            byte Tx_End = 0;
            if (LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3)
            {
                Rx_Start = ch_max[18];
                Rx_End = ch_max[19];
                Tx_Start = ch_max[20];
                Tx_End = ch_max[21];
            }
            else
            {
                //Rx_Start string range
                Rx_Start = ch_max[0];
                Rx_End = ch_max[1];
                Tx_Start = ch_max[2];
                Tx_End = ch_max[3];
            }
            // Marks indexed by Rx position, sized 1024 regardless of the range.
            int[] tmp_Ondie = new int[1024];
            int Numcount = 0;
            int Count_thr = m_InSpecCount;
            ushort TX_Start = 0;
            ushort TX_End = 0;
            int num = 0;
            bool Retried = false;
            // Runs at most twice: a pass leaving both ends at 0 sets Retried and repeats, and the
            // second pass always breaks out.
            do
            {
                int MixValueChannel = Get_ScanCh_Val(Tx_Start, Tx_End, Rx_Start, Rx_End, LocalVariable.VarCDCTool_Multi.MutualData);
                if (MixValueChannel == 0)
                {
                    List<int> listValue = new List<int>();
                    for (int j = Rx_Start; j <= Rx_End; j++)
                    {
                        // Marks are cleared only on this fallback path; when the group average is
                        // non-zero, marks from an earlier pass are kept.
                        tmp_Ondie[j] = 0;
                        for (int i = Tx_Start; i <= Tx_End; i++)
                        {
                            listValue.Add(LocalVariable.VarCDCTool_Multi.MutualData[i, j]);
                        }
                    }
                    MixValueChannel = GetModeNum(listValue);
                }
                //===AA Size Check
                if (LocalVariable.Var_Multi.DevPanelInfo.iDieNum == 2)
                {
                    if (LocalVariable.Var_Multi.DevPanelInfo.iAA_X != ((Tx_End - Tx_Start + 1) * 2) || LocalVariable.Var_Multi.DevPanelInfo.iAA_Y != ((Rx_End - Rx_Start + 1) * 2))
                    {
                        strErrorMSG += "Mututal Data Channel size and Sacning channel size are not match (die is 2)\n";
                        return false;
                    }
                }
                else
                {
                    if (LocalVariable.Var_Multi.DevPanelInfo.iAA_X != (Tx_End + 1) || LocalVariable.Var_Multi.DevPanelInfo.iAA_Y != (Rx_End + 1))
                    {
                        strErrorMSG += "Mututal Data Channel size and Sacning channel size are not match\n";
                        return false;
                    }
                }
                double Up_limit = LocalVariable.Var_Multi.DevPanelInfo.iDieNum > 1 ? m_dies_up_limit : m_1die_up_limit;
                double Down_limit = LocalVariable.Var_Multi.DevPanelInfo.iDieNum > 1 ? m_dies_down_limit : m_1die_down_limit;
                // Same band rule as ScanRX, but counted down each Rx column across the Tx rows.
                for (int j = Rx_Start; j <= Rx_End; j++)
                {
                    Numcount = 0;
                    for (int i = Tx_Start; i <= Tx_End; i++)
                    {
                        if (LocalVariable.VarCDCTool_Multi.MutualData[i, j] < MixValueChannel * Up_limit && LocalVariable.VarCDCTool_Multi.MutualData[i, j] > MixValueChannel * Down_limit)
                        {
                            Numcount++;
                            if (Numcount == Count_thr)
                            {
                                tmp_Ondie[j] = 1;
                            }
                        }
                    }
                }
                bool BstartCH = false;
                int Chcount = 0;
                for (int i = Rx_Start; i <= Rx_End; i++)
                {
                    if (tmp_Ondie[i] == 1)
                    {
                        if (!BstartCH)
                        {
                            BstartCH = true;
                            TX_Start = (ushort)i;
                        }
                        Chcount++;
                    }
                    else
                    {
                        // Here a run needs only 2 marked columns rather than m_InSpecCount.
                        if (Chcount < 2)
                        {
                            BstartCH = false;
                            Chcount = 0;
                        }
                        else
                        {
                            if (BstartCH)
                            {
                                BstartCH = false;
                                TX_End = (ushort)(i - 1);
                                break;
                            }
                        }

                    }
                }
                // A run of 2 or more still open at the end of the range closes at Rx_End.
                if (BstartCH && Chcount >= 2)
                {
                    TX_End = (ushort)Rx_End;
                }
                if (TX_Start != 0 || TX_End != 0 || Retried)
                    break;
                num = 1;
                Retried = true;
            } while (num != 0);
            ch_ret[0] = (byte)TX_Start;
            ch_ret[1] = (byte)TX_End;
            // Only TX_End is tested, so a run starting at index 0 still passes while an end of 0
            // fails.
            if (TX_End == 0)
            {
                strErrorMSG = string.Format("[ERROR] Scanning TX info: The number of consecutive channels does not exceed {0}\n", m_InSpecCount);
                return false;
            }

            strErrorMSG = "";
            return true;
        }

    }
}
