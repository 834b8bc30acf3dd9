/*
 * Converts post-idle values seen in the logs into frequencies, and converts frequencies back into
 * post-idle values for the short modes. The constructor creates one result entry for each of four
 * scan modes and fills the default charge and dump counts for each IC series. _GetFreq then walks
 * every valid log's NoiseFreq data and stores one Formula result per post-idle key in m_FreqRet.
 * Formula and Short_Formula_Invert2Postidle both pick the series again from the IC type text of
 * the current log-info entry on every call. They use that series as the index into the parameter
 * arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LogAnalysisTool_Lib.Func
{
    public class FrequencyConvertFunc
    {
        /// <summary>
        /// Each value doubles as the index into m_FreqParas and m_ShortParas, so the order of the
        /// members must match the order in which Parse_Default fills those arrays.
        /// </summary>
        public enum series
        { 
            _Lego = 0x0,
            _213x = 0x1,
            _29xx = 0x2,
            _2501x = 0x3
        }
        /// <summary>
        /// Overwritten on every Formula or Short_Formula_Invert2Postidle call, so it holds the
        /// series chosen by the most recent call.
        /// </summary>
        public series m_ictype;
        /// <summary>
        /// Indexed by (int)series, so only _Lego, _213x and _29xx have entries; _2501x would be out
        /// of range.
        /// </summary>
        public Convert2Freq_Params[] m_FreqParas = new Convert2Freq_Params[3];
        /// <summary>
        /// Only the four modes added in the constructor have keys. For each mode, data maps a noise
        /// data kind to a dictionary from post-idle key to Formula result.
        /// </summary>
        public Dictionary<Enum_NoiseScanMode, NFData> m_FreqRet;
        public StatisticsFunc m_st;
        /// <summary>
        /// Indexed by (int)series like m_FreqParas, with the same three entries.
        /// </summary>
        public Short_Params[] m_ShortParas = new Short_Params[3];
        public FrequencyConvertFunc(StatisticsFunc st)
        {
            m_st = st;
            m_FreqRet = new Dictionary<Enum_NoiseScanMode, NFData>();
            m_FreqRet.Add(Enum_NoiseScanMode.Mutual_SW_Cap, new NFData());
            m_FreqRet.Add(Enum_NoiseScanMode.Self_SW_Cap, new NFData());
            m_FreqRet.Add(Enum_NoiseScanMode.Short_Dump1, new NFData());
            m_FreqRet.Add(Enum_NoiseScanMode.Short_Dump2, new NFData());
            // Defaults must be filled before Formula or Short_Formula_Invert2Postidle index these
            // arrays.
            Parse_Default();
        }
        /// <summary>
        /// Index 0 (_Lego) gets mc_charge 0x1E and the other series get 0x17. Index 2 (_29xx) gets
        /// sc_dump 0x10 and the others get 0x14. sc_charge and mc_dump are the same for all three.
        /// </summary>
        void Parse_Default()
        {
            for (int i = 0; i < 3; i++)
            {
                m_FreqParas[i] = new Convert2Freq_Params();
                m_FreqParas[i].sc_charge = 0x17;
                if (i == 0)
                {
                    m_FreqParas[i].mc_charge = 0x1E;
                }
                else
                {
                    m_FreqParas[i].mc_charge = 0x17;
                }
                if (i != 2)
                {
                    m_FreqParas[i].sc_dump = 0x14;
                }
                else
                {
                    m_FreqParas[i].sc_dump = 0x10;
                }
                m_FreqParas[i].mc_dump = 0x14;
            }

            // Index 2 (_29xx) gets dump1 0x15 and dump2 0x10. _Lego and _213x get dump1 0x75 and
            // dump2 0x15. Both charges are 0x17 everywhere.
            for (int i = 0; i < 3; i++)
            {
                m_ShortParas[i] = new Short_Params();
                m_ShortParas[i].charge1 = 0x17;
                m_ShortParas[i].charge2 = 0x17;
                if (i == 2)
                {
                    m_ShortParas[i].dump1 = 0x15;
                    m_ShortParas[i].dump2 = 0x10;
                }
                else
                {
                    m_ShortParas[i].dump1 = 0x75;
                    m_ShortParas[i].dump2 = 0x15;
                }
            }
        }
        /// <summary>
        /// Rebuilds, per mode and noise data kind, a map from each post-idle value seen in valid
        /// logs to its frequency. Sine, Pen and Short_Dump are skipped; every other mode must have
        /// an entry in m_FreqRet or the lookup throws.
        /// </summary>
        public void _GetFreq()
        {
            Enum_NoiseScanMode[] modes = EnumTool_LAT.EnumToList<Enum_NoiseScanMode>().ToArray();
            foreach (Enum_NoiseScanMode mode in modes)
            {
                switch (mode)
                {
                    case Enum_NoiseScanMode.Sine:
                    case Enum_NoiseScanMode.Pen:
                        break;
                    case Enum_NoiseScanMode.Short_Dump:
                        break;
                    default:
                        // Clearing drops the results of an earlier run for this mode, so keys from
                        // logs that are no longer loaded do not remain.
                        if (m_FreqRet[mode].data.Count() != 0)
                        {
                            m_FreqRet[mode].data.Clear();
                        }

                        
                        foreach (Enum_NoiseData iq in Enum.GetValues(typeof(Enum_NoiseData)))
                        {
                            foreach (KeyValuePair<String, LogContent> log in m_st.m_AllLogs)
                            {
                                if (log.Value.isValidFile == false)
                                    continue;
                                if (log.Value.NoiseFreq.ContainsKey(mode) == false)
                                    continue;
                                // The inner map is created even when no log holds this data kind,
                                // so every kind reached here ends up present.
                                if (!m_FreqRet[mode].data.ContainsKey(iq))
                                {
                                    m_FreqRet[mode].data.Add(iq, new Dictionary<int, int>());
                                }
                                if (log.Value.NoiseFreq[mode].data.ContainsKey(iq))
                                {
                                    foreach (KeyValuePair<int, int> pair in log.Value.NoiseFreq[mode].data[iq])
                                    {
                                        // Each post-idle value is converted only once; a later log
                                        // with the same key keeps the first result.
                                        if (!m_FreqRet[mode].data[iq].ContainsKey(pair.Key))
                                        {
                                            int post_idle = 0;
                                            // The dictionary key is the post-idle value from the
                                            // log. The stored value is whatever Formula returns
                                            // for that key and mode.
                                            post_idle = Formula(pair.Key, mode);
                                            if (!m_FreqRet[mode].data[iq].ContainsKey(pair.Key))
                                            {
                                                m_FreqRet[mode].data[iq].Add(pair.Key, post_idle);
                                            }
                                        }
                                    }
                                }
                            }

                        }

                        break;
                }
            }
        }
        /// <summary>
        /// Invert Postidle to Frequency
        /// </summary>
        public int Formula(int PostIdle, Enum_NoiseScanMode mode)
        {
            Console.WriteLine("[Formula]");
            // "213" is tested first, so an IC type text that contains both "213" and "29" is
            // treated as _213x. Text that matches none of the substrings falls back to _Lego.
            if (m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("213"))
            {
                m_ictype = series._213x;
            }
            else if (m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("29") || m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("2531") || m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("2532"))
            {
                m_ictype = series._29xx;
            }
            else
            {
                m_ictype = series._Lego;
            }

            // _Lego and _213x share the 30000000 numerator and the smaller offsets. _29xx uses the
            // 0x1e84800 numerator with its own offsets. All divisions are integer divisions, so
            // results are truncated.
            if (mode == Enum_NoiseScanMode.Mutual_SW_Cap)
            {
                if (m_ictype == series._213x || m_ictype == series._Lego)
                {
                    // Example for Lego with PostIdle 0: 4*(0x1E+0x14)=200, plus 0x11 gives 217,
                    // times 2 gives 434, and 30000000/434 = 69124.
                    return ((30000000 / ((((4 * (m_FreqParas[(int)m_ictype].mc_charge + m_FreqParas[(int)m_ictype].mc_dump)) + PostIdle) + 0x11) * 2)));
                }
                else
                {
                    // Example for _29xx with PostIdle 0: 4*(0x17+0x14)=172, plus 0x15 gives 193,
                    // and times 2 gives a divisor of 386.
                    return ((0x1e84800 / ((((4 * (m_FreqParas[(int)m_ictype].mc_charge + m_FreqParas[(int)m_ictype].mc_dump)) + PostIdle) + 0x15) * 2)));
                }
            }
            else if (mode == Enum_NoiseScanMode.Self_SW_Cap)
            {
                if (m_ictype == series._213x || m_ictype == series._Lego)
                {
                    // Example for _Lego with PostIdle 0: 4*(0x17+0x14)=172, plus 0x1b gives 199,
                    // times 2 gives 398, and 30000000/398 = 75376.
                    return ((30000000 / ((((4 * (m_FreqParas[(int)m_ictype].sc_charge + m_FreqParas[(int)m_ictype].sc_dump)) + PostIdle) + 0x1b) * 2)));
                }
                else
                {
                    return ((0x1e84800 / ((((4 * (m_FreqParas[(int)m_ictype].sc_charge + m_FreqParas[(int)m_ictype].sc_dump)) + PostIdle) + 30) * 2)));
                }
            }
            else if (mode == Enum_NoiseScanMode.Short_Dump1)
            {
                // Example for _Lego dump1 with PostIdle 0: 4*(0x17+0x75)=560, plus 0x1b gives 587,
                // and 30000000/587 = 51107.
                if (m_ictype == series._213x || m_ictype == series._Lego)
                {
                    // Short modes have no factor 2 in the divisor, unlike the mutual and self
                    // formulas.
                    return (30000000 / ((4 * (m_ShortParas[(int)m_ictype].charge1 + m_ShortParas[(int)m_ictype].dump1)) + PostIdle + 0x1b));
                }
                else
                {
                    return (0x1e84800 / ((4 * (m_ShortParas[(int)m_ictype].charge1 + m_ShortParas[(int)m_ictype].dump1)) + PostIdle + 30));
                }
            }
            else if (mode == Enum_NoiseScanMode.Short_Dump2)
            {
                if (m_ictype == series._213x || m_ictype == series._Lego)
                {
                    return (30000000 / ((4 * (m_ShortParas[(int)m_ictype].charge2 + m_ShortParas[(int)m_ictype].dump2)) + PostIdle + 0x1b));
                }
                else
                {
                    return (0x1e84800 / ((4 * (m_ShortParas[(int)m_ictype].charge2 + m_ShortParas[(int)m_ictype].dump2)) + PostIdle + 30));
                }
            }
            else
            {
                // Any other mode, such as Sine or Pen, has no formula and gets -1.
                return -1;
            }
        }
        /// <summary>
        /// Inverse of the short-mode formula: it returns the post-idle value for a given frequency.
        /// A frequency of 0 throws DivideByZeroException.
        /// </summary>
        public int Short_Formula_Invert2Postidle(int frequency, bool isdump1)
        {
            Console.WriteLine("[Short_Formula_Invert2Postidle]");
            // Chooses the series by the same substring tests as Formula, so both methods index the
            // same parameter entry for a given log-info entry.
            if (m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("213"))
            {
                m_ictype = series._213x;
            }
            else if (m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("29") || m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("2531") || m_st.m_loginfo_db[m_st.m_loginfo_db_id].IC_type.Contains("2532"))
            {
                m_ictype = series._29xx;
            }
            else
            {
                m_ictype = series._Lego;
            }

            // Example for _Lego dump1 at 51107 Hz: 30000000/51107 truncates to 587, and 587-26-560
            // gives 1. Formula turned PostIdle 0 into 51107, so this round trip comes back 1
            // higher.
            if (m_ictype == series._213x || m_ictype == series._Lego)
            {
                if (isdump1)
                {
                    // 0x1c9c380 equals 30000000, the constant of the forward short formula. The
                    // constant subtracted here is 0x1a, while Formula adds 0x1b, so a round trip
                    // is not exact.
                    Console.WriteLine("dump1 : {0}", (0x1c9c380 / frequency) - 0x1a - 4 * (m_ShortParas[(int)m_ictype].charge1 + m_ShortParas[(int)m_ictype].dump1));
                    return ((0x1c9c380 / frequency) - 0x1a - 4 * (m_ShortParas[(int)m_ictype].charge1 + m_ShortParas[(int)m_ictype].dump1));
                }
                else
                {
                    Console.WriteLine("dump2 : {0}", (0x1c9c380 / frequency) - 0x1a - 4 * (m_ShortParas[(int)m_ictype].charge2 + m_ShortParas[(int)m_ictype].dump2));
                    return ((0x1c9c380 / frequency) - 0x1a - 4 * (m_ShortParas[(int)m_ictype].charge2 + m_ShortParas[(int)m_ictype].dump2));
                }
            }
            else
            {
                // In this branch the subtracted 30 matches the 30 that Formula adds, so a round
                // trip can differ only through the truncation of the two integer divisions.
                if (isdump1)
                {
                    Console.WriteLine("dump1 : {0}", (0x1e84800 / frequency) - 30 - 4 * (m_ShortParas[(int)m_ictype].charge1 + m_ShortParas[(int)m_ictype].dump1));
                    return ((0x1e84800 / frequency) - 30 - 4 * (m_ShortParas[(int)m_ictype].charge1 + m_ShortParas[(int)m_ictype].dump1));
                }
                else
                {
                    Console.WriteLine("dump2 : {0}", (0x1e84800 / frequency) - 30 - 4 * (m_ShortParas[(int)m_ictype].charge2 + m_ShortParas[(int)m_ictype].dump2));
                    return ((0x1e84800 / frequency) - 30 - 4 * (m_ShortParas[(int)m_ictype].charge2 + m_ShortParas[(int)m_ictype].dump2));
                }
            }

        }

        /// <summary>
        /// Charge and dump counts of one series. mc_* feed the Mutual_SW_Cap formula and sc_* feed
        /// the Self_SW_Cap formula, each as 4*(charge+dump) in the divisor.
        /// </summary>
        public class Convert2Freq_Params
        {
            public int sc_charge;
            public int sc_dump;
            public int mc_charge;
            public int mc_dump;
        }
        /// <summary>
        /// charge1 and dump1 feed the Short_Dump1 formula and its inverse; charge2 and dump2 feed
        /// Short_Dump2.
        /// </summary>
        public class Short_Params
        {
            public int charge1;
            public int charge2;
            public int dump1;
            public int dump2;
        }
    }
}
