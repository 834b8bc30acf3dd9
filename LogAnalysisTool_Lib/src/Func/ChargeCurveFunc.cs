/*
 * Scans the steps of the selected charge-curve entry and returns the first step value where some
 * valid log's percent bias reaches suggest_value. At each step, each log contributes its largest
 * bias over six fixed row pairs of data[0]. The step passes when the largest contribution across
 * logs meets the threshold; 0 means no step did.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace LogAnalysisTool_Lib.Func
{
    public class ChargeCurveFunc
    {
        StatisticsFunc m_st;
        public ChargeCurveFunc(StatisticsFunc st)
        {
            m_st = st;
        }
        /// <summary>
        /// Returns the step value itself, not its index; e.g. istart 10, istep 5 and a hit at index
        /// 2 returns 20.
        /// </summary>
        public int GetResult(double suggest_value)
        {
            int i = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istart;
            int s = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istep;
            int e = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].iend;
            for (int item = i; item <= e; item += s)
            {
                // Turns the step value back into a column index, so each data row needs at least
                // (iend - istart) / istep + 1 entries.
                int item_idx = (item - i) / s;
                List<double> over_all_thr = new List<double>();
                foreach (KeyValuePair<String, LogContent> log in m_st.m_AllLogs)
                {
                    if (!log.Value._ChargeCurve.valid || !log.Value.isValidFile)
                        continue;
                    // Rows 1, 4 and 7 each serve as the reference for two other rows; after
                    // sorting, the last entry is this log's largest bias.
                    List<double> bias_klasses = new List<double>();
                    bias_klasses.Add(Bias(log.Value._ChargeCurve.data[0][0][item_idx], log.Value._ChargeCurve.data[0][1][item_idx]));
                    bias_klasses.Add(Bias(log.Value._ChargeCurve.data[0][2][item_idx], log.Value._ChargeCurve.data[0][1][item_idx]));
                    bias_klasses.Add(Bias(log.Value._ChargeCurve.data[0][3][item_idx], log.Value._ChargeCurve.data[0][4][item_idx]));
                    bias_klasses.Add(Bias(log.Value._ChargeCurve.data[0][5][item_idx], log.Value._ChargeCurve.data[0][4][item_idx]));
                    bias_klasses.Add(Bias(log.Value._ChargeCurve.data[0][6][item_idx], log.Value._ChargeCurve.data[0][7][item_idx]));
                    bias_klasses.Add(Bias(log.Value._ChargeCurve.data[0][8][item_idx], log.Value._ChargeCurve.data[0][7][item_idx]));
                    bias_klasses.Sort();
                    over_all_thr.Add(bias_klasses[bias_klasses.Count() - 1]);
                }
                
                over_all_thr.Sort();

                // Skipped if no log is valid at this step, because over_all_thr is then empty.
                if (over_all_thr.Count() > 0 && over_all_thr[over_all_thr.Count() - 1] >= suggest_value)
                {
                    return item;
                }
            }
            return 0;
        }
        /// <summary>
        /// Percent difference relative to the smaller value, e.g. a 90, b 100 gives 10/90*100 ≈
        /// 11.11, while a 110, b 100 gives 10.
        /// </summary>
        private double Bias(int a, int b)
        {
            if (a < b)
                return ((double)(b - a) / a) * 100;
            else
                return ((double)(a - b) / b) * 100;
        }
    }
}
