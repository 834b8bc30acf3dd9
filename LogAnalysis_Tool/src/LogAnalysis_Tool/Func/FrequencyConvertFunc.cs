/*
 * Converts post-idle values found in loaded logs into frequencies for each noise scan mode. The
 * constructor creates result slots for four modes and fills default charge and dump tables, with
 * one row per IC series. _GetFreq collects the post-idle keys of every valid log in the shared
 * StatisticsFunc and calls Formula on each of them. Formula picks a table row from the IC type
 * text of the current log-info entry. Short_Formula_Invert2Postidle runs the other way for the
 * short modes and turns a frequency into a post-idle value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdPartyTools;
 
namespace LogAnalysis_Tool.Func
{
    public class FrequencyConvertFunc
    {
        /// <summary>
        /// Both tables are indexed by (int)series, so they need exactly one row for each value in
        /// series.
        /// </summary>
        public Convert2Freq_Params[] m_FreqParas = new Convert2Freq_Params[3];
        public Short_Params[] m_ShortParas = new Short_Params[3];
        public series m_ictype;
        /// <summary>
        /// Maps each mode to its noise-data kinds, and each kind maps post-idle to frequency.
        /// _GetFreq reads this map by indexer for every mode it does not skip, so each such mode
        /// needs an entry here.
        /// </summary>
        public Dictionary<GlobeVariable.Enum_NoiseScanMode, NFData> m_FreqRet;

        public StatisticsFunc m_st;

        public FrequencyConvertFunc(StatisticsFunc st)
        {
            m_st = st;

            m_FreqRet = new Dictionary<GlobeVariable.Enum_NoiseScanMode, NFData>();
            m_FreqRet.Add(GlobeVariable.Enum_NoiseScanMode.Mutual_SW_Cap, new NFData());
            m_FreqRet.Add(GlobeVariable.Enum_NoiseScanMode.Self_SW_Cap, new NFData());
            m_FreqRet.Add(GlobeVariable.Enum_NoiseScanMode.Short_Dump1, new NFData());
            m_FreqRet.Add(GlobeVariable.Enum_NoiseScanMode.Short_Dump2, new NFData());

            this.Parse_Default();
        }

        /// <summary>
        /// Row 0 (_Lego) uses mutual charge 30 where the other rows use 23, and row 2 (_29xx) uses
        /// self dump 16 and short dumps 21 and 16 where the other rows use 20, 117 and 21.
        /// </summary>
        private void Parse_Default()
        {
            int i;
            for (i = 0; i < 3; i++)
            {
                m_FreqParas[i] = new Convert2Freq_Params();
                m_FreqParas[i].sc_charge = 23;
                if (i == 0)
                    m_FreqParas[i].mc_charge = 30;
                else
                    m_FreqParas[i].mc_charge = 23;
                if (i == 2)
                    m_FreqParas[i].sc_dump = 16;
                else
                    m_FreqParas[i].sc_dump = 20;
                m_FreqParas[i].mc_dump = 20;
            }

            for (i = 0; i < 3; i++)
            {
                m_ShortParas[i] = new Short_Params();
                m_ShortParas[i].charge1 = 23;
                m_ShortParas[i].charge2 = 23;
                if (i == 2)
                {
                    m_ShortParas[i].dump1 = 21;
                    m_ShortParas[i].dump2 = 16;
                }
                else
                {
                    m_ShortParas[i].dump1 = 117;
                    m_ShortParas[i].dump2 = 21;
                }
            }
        }

        /// <summary>
        /// Clears and rebuilds the results for each mode that is not skipped. An inner dictionary
        /// is added for every noise-data kind as soon as any valid log has the mode, so a kind can
        /// end up empty. The first log to hold a post-idle key sets its frequency, and repeats are
        /// ignored, because Formula depends only on the key and the mode.
        /// </summary>
        public void _GetFreq()
        {
            foreach (var type in ThirdPartyTools.EnumTool.EnumToList<GlobeVariable.Enum_NoiseScanMode>())
            {
                switch (type)
                {
                    case GlobeVariable.Enum_NoiseScanMode.Sine:
                    case GlobeVariable.Enum_NoiseScanMode.Pen:
                    case GlobeVariable.Enum_NoiseScanMode.Short_Dump:
                        continue;
                }

                int freq = 0;
                if (m_FreqRet[type].data.Count() != 0)
                    m_FreqRet[type].data.Clear();

                foreach (GlobeVariable.Enum_NoiseData nf_keyindex in Enum.GetValues(typeof(GlobeVariable.Enum_NoiseData)))
                {
                    foreach (var log in m_st.m_AllLogs)
                    {
                        if (log.Value.isValidFile && log.Value.NoiseFreq.ContainsKey(type))
                        {
                            if (!m_FreqRet[type].data.ContainsKey(nf_keyindex))
                            {
                                m_FreqRet[type].data.Add(nf_keyindex, new Dictionary<int, int>());
                            }

                            if (log.Value.NoiseFreq[type].data.ContainsKey(nf_keyindex))
                            {
                                foreach (var item in log.Value.NoiseFreq[type].data[nf_keyindex])
                                {
                                    if (!m_FreqRet[type].data[nf_keyindex].ContainsKey(item.Key))
                                    {
                                        freq = 0;
                                        freq = this.Formula(item.Key, type);

                                        if (!m_FreqRet[type].data[nf_keyindex].ContainsKey(item.Key))
                                            m_FreqRet[type].data[nf_keyindex].Add(item.Key, freq);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The series is chosen again on every call: a type containing "213" wins first, then one
        /// containing "29", "2531" or "2532", and anything else counts as _Lego. Division is
        /// integer, and any mode outside the four handled returns -1.
        /// </summary>
        public int Formula(int PostIdle, GlobeVariable.Enum_NoiseScanMode mode)
        {
            Console.WriteLine("[Formula]");
            if (m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("213"))
                m_ictype = series._213x;
            else if (m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("29") || m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("2531") || m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("2532"))
                m_ictype = series._29xx;
            else
                m_ictype = series._Lego;

            if (mode == GlobeVariable.Enum_NoiseScanMode.Mutual_SW_Cap)
            {
                if (m_ictype == series._213x || m_ictype == series._Lego)
                {
                    // Example for _Lego with PostIdle 10: 4*(30+20) = 200, plus 10 plus 17 gives
                    // 227, doubled gives 454, and 30000000/454 = 66079.
                    return 30000000 / (((4 * (m_FreqParas[(int)m_ictype].mc_charge + m_FreqParas[(int)m_ictype].mc_dump)) + PostIdle + 17) * 2);
                }
                else
                {
                    return 32000000 / (((4 * (m_FreqParas[(int)m_ictype].mc_charge + m_FreqParas[(int)m_ictype].mc_dump)) + PostIdle + 21) * 2);
                }
            }
            else if (mode == GlobeVariable.Enum_NoiseScanMode.Self_SW_Cap)
            {
                if (m_ictype == series._213x || m_ictype == series._Lego)
                {
                    return 30000000 / (((4 * (m_FreqParas[(int)m_ictype].sc_charge + m_FreqParas[(int)m_ictype].sc_dump)) + PostIdle + 27) * 2);
                }
                else
                {
                    return 32000000 / (((4 * (m_FreqParas[(int)m_ictype].sc_charge + m_FreqParas[(int)m_ictype].sc_dump)) + PostIdle + 30) * 2);
                }
            }
            else if (mode == GlobeVariable.Enum_NoiseScanMode.Short_Dump1)
            {
                // The short modes leave out the doubling used above. Example for _29xx Short_Dump1
                // with PostIdle 4: 4*(23+21) = 176, plus 4 plus 30 gives 210, and 32000000/210 =
                // 152380.
                if (m_ictype == series._213x || m_ictype == series._Lego)
                {
                    return (30000000 / ((4 * (m_ShortParas[(int)m_ictype].charge1 + m_ShortParas[(int)m_ictype].dump1)) + PostIdle + 27));
                }
                else
                {
                    return (32000000 / ((4 * (m_ShortParas[(int)m_ictype].charge1 + m_ShortParas[(int)m_ictype].dump1)) + PostIdle + 30));
                }
            }
            else if (mode == GlobeVariable.Enum_NoiseScanMode.Short_Dump2)
            {
                if (m_ictype == series._213x || m_ictype == series._Lego)
                {
                    return (30000000 / ((4 * (m_ShortParas[(int)m_ictype].charge2 + m_ShortParas[(int)m_ictype].dump2)) + PostIdle + 27));
                }
                else
                {
                    return (32000000 / ((4 * (m_ShortParas[(int)m_ictype].charge2 + m_ShortParas[(int)m_ictype].dump2)) + PostIdle + 30));
                }
            }
            return -1;
        }

        /// <summary>
        /// Picks the series with the same substring rules as Formula. The frequency must be
        /// nonzero, and because the division truncates, the result can be off by the remainder.
        /// </summary>
        public int Short_Formula_Invert2Postidle(int frequency, bool isdump1)
        {
            Console.WriteLine("[Short_Formula_Invert2Postidle]");
            if (m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("213"))
                m_ictype = series._213x;
            else if (m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("29") || m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("2531") || m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("2532"))
                m_ictype = series._29xx;
            else
                m_ictype = series._Lego;
            if (m_ictype == series._213x || m_ictype == series._Lego)
            {
                if (isdump1)
                {
                    Console.WriteLine("dump1 : {0}", 30000000 / frequency - 26 - (4 * (m_ShortParas[(int)m_ictype].charge1 + m_ShortParas[(int)m_ictype].dump1)));
                    // Example for _Lego dump1 at 50000: 30000000/50000=600, and 600-26-560=14.
                    return (30000000 / frequency) - 26 - (4 * (m_ShortParas[(int)m_ictype].charge1 + m_ShortParas[(int)m_ictype].dump1));
                }
                else
                {
                    Console.WriteLine("dump2 : {0}", 30000000 / frequency - 26 - (4 * (m_ShortParas[(int)m_ictype].charge2 + m_ShortParas[(int)m_ictype].dump2)));
                    return (30000000 / frequency) - 26 - (4 * (m_ShortParas[(int)m_ictype].charge2 + m_ShortParas[(int)m_ictype].dump2));
                }
            }
            else
            {
                // Example for _29xx dump2 at 160000: 32000000/160000 = 200, 4*(23+16) = 156, and
                // 200 - 30 - 156 = 14.
                if (isdump1)
                {
                    Console.WriteLine("dump1 : {0}", 32000000 / frequency - 30 - (4 * (m_ShortParas[(int)m_ictype].charge1 + m_ShortParas[(int)m_ictype].dump1)));
                    return (32000000 / frequency) - 30 - (4 * (m_ShortParas[(int)m_ictype].charge1 + m_ShortParas[(int)m_ictype].dump1));
                }
                else
                {
                    Console.WriteLine("dump2 : {0}", 32000000 / frequency - 30 - (4 * (m_ShortParas[(int)m_ictype].charge2 + m_ShortParas[(int)m_ictype].dump2)));
                    return (32000000 / frequency) - 30 - (4 * (m_ShortParas[(int)m_ictype].charge2 + m_ShortParas[(int)m_ictype].dump2));
                }
            }
        }

        public class Convert2Freq_Params
        {
            public int sc_charge;
            public int sc_dump;
            public int mc_charge;
            public int mc_dump;
        }

        /// <summary>
        /// charge1 and dump1 serve Short_Dump1, while charge2 and dump2 serve Short_Dump2.
        /// </summary>
        public class Short_Params
        {
            public int charge1;
            public int charge2;
            public int dump1;
            public int dump2;
        }

        /// <summary>
        /// Each value here is also the row index into m_FreqParas and m_ShortParas.
        /// </summary>
        public enum series
        {
            _Lego = 0,
            _213x = 1,
            _29xx = 2
        }
    }
}
